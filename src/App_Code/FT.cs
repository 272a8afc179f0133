/*
 * Builds a stylesheet link tag for a named file in the site CSS folder; BasePage adds nothing.
 */
using System.Web;

namespace FT
{
    public class BasePage : System.Web.UI.Page
    {
    }

    public class Utility
    {
        public static string IncludeCSS(string strName)
        {
            return "<link rel=\"stylesheet\" type=\"text/css\" href=\"" + VirtualPathUtility.ToAbsolute("~/CSS/" + strName + ".css") + "\" />";
        }
    }
}
