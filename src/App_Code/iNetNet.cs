/*
 * Exposes appSettings values as static properties and keeps the signed-in user in ASP.NET session
 * state. Other code reads the user's profile database connection string from that session entry.
 */
using System.Configuration;
using System.Web;

namespace FT.iNetNet
{
    public class ConfigManager
    {
        /// <summary>
        /// Each property reads the setting again on every access and yields null when the key is
        /// missing from configuration.
        /// </summary>
        public static string BACKOFFICE_LD_ADDITIONAL_PARAMETER { get { return ConfigurationManager.AppSettings["BACKOFFICE_LD_ADDITIONAL_PARAMETER"]; } }
        public static string MELMENIX_BACKOFFICE_URL { get { return ConfigurationManager.AppSettings["MELMENIX_BACKOFFICE_URL"]; } }
        public static string MELMENIX_BACKOFFICE2_URL { get { return ConfigurationManager.AppSettings["MELMENIX_BACKOFFICE2_URL"]; } }
        public static string MELMENIX_BACKOFFICE3_URL { get { return ConfigurationManager.AppSettings["MELMENIX_BACKOFFICE3_URL"]; } }
        public static string BACKOFFICE_URL_CONSTANT { get { return ConfigurationManager.AppSettings["BACKOFFICE_URL_CONSTANT"]; } }
        public static string LD_BACKOFFICE_ENCRYPTION { get { return ConfigurationManager.AppSettings["LD_BACKOFFICE_ENCRYPTION"]; } }
        public static string LD_BACKOFFICE_DATAINITIAL { get { return ConfigurationManager.AppSettings["LD_BACKOFFICE_DATAINITIAL"]; } }
        public static string LD_BACKOFFICE_CLIENTTYPE { get { return ConfigurationManager.AppSettings["LD_BACKOFFICE_CLIENTTYPE"]; } }
        public static string LD_BACKOFFICE_DATASERVERIP { get { return ConfigurationManager.AppSettings["LD_BACKOFFICE_DATASERVERIP"]; } }
    }

    public class UserInfo
    {
        /// <summary>
        /// Both fields start as empty strings rather than null until other code assigns them.
        /// </summary>
        public string UserId = string.Empty;
        public string OCProfileDBConString = string.Empty;
    }

    public class LoggedinUser
    {
        public UserInfo UserInfo = new UserInfo();
    }

    public class SessionManager
    {
        // The signed-in user, kept in the ASP.NET session; null for a visitor who has not signed in.
        public static LoggedinUser GetLoggedinUser
        {
            // This needs a current request with session state enabled, and the cast throws if
            // another type is stored under this key.
            get { return (LoggedinUser)HttpContext.Current.Session["LoggedinUser"]; }
            // Assigning null leaves the key in place but makes the getter report no signed-in
            // user.
            set { HttpContext.Current.Session["LoggedinUser"] = value; }
        }
    }
}
