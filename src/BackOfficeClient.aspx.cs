/*
 * Reads the caller's user, group, product, key and link choice from the query string or, when
 * there is none, from posted form fields, and copies them into hidden inputs that the page markup
 * reads. It then picks one of three back-office URLs from the link number and gets a session id
 * through CommonMethods. It binds the product and financial-year dropdowns from a DataSet loaded
 * with the logged-in user's OCProfileDBConString, and copies several LD back-office settings into
 * hidden fields. GetLdAdditionalParameters is called only on the query-string path. Outside the
 * session-id lookup, an exception stops the rest of Page_Load and is only logged.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FT;
using FT.iNetNet;
using FT.TradingBL;
using FT.GenericBL;
using FTWebControl;
using System.Text;

public class BackOfficeClient : FT.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlHead Head1;
    protected HtmlInputHidden hidBackOffice;
    protected HtmlInputHidden hidUserId;
    protected HtmlInputHidden hidSessionId;
    protected HtmlInputHidden hidKey;
    protected HtmlInputHidden hidBckUrlConstant;
    protected HtmlInputHidden hidProductType;
    protected HtmlInputHidden hidDietSessionKey;
    protected HtmlInputHidden hidOdinDB;
    protected HtmlInputHidden hidDietSession;
    protected HtmlInputHidden hidGroupID;
    protected HtmlInputHidden hidAllowExtraParam;
    protected HtmlInputHidden hidParam1;
    protected HtmlInputHidden hidParam2;
    protected HtmlInputHidden hidLdBackOfficeEncryption;
    protected HtmlInputHidden hidLDBackOfficeDataInitial;
    protected HtmlInputHidden hidLDBackOfficeClientType;
    protected HtmlInputHidden hidLDBackOfficeDataServerIP;
    protected UserControls_PopupHeader PopupHeader1;
    protected FTWebLabel FTWebLabel1;
    protected DropDownList cmbProduct;
    protected FTWebLabel FTWebLabel2;
    protected DropDownList cmbFY;
    protected FTWebButton btnReset;
    protected HtmlForm frmBckOfficeRedirect;

    protected string strCSS = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            strCSS = FT.Utility.IncludeCSS("NetNet");
            // Each request-fed hidden value is cleared first, so a field this request omits is
            // sent back to the page empty.
            hidUserId.Value = string.Empty;
            hidGroupID.Value = string.Empty;
            hidProductType.Value = string.Empty;
            hidKey.Value = string.Empty;
            hidParam1.Value = string.Empty;
            hidParam2.Value = string.Empty;
            hidAllowExtraParam.Value = string.Empty;
            // Defaults to 1, which selects MELMENIX_BACKOFFICE_URL below whenever no Link arrives.
            int intLink = 1;
            NameValueCollection submitColl = new NameValueCollection();
            // The query string takes precedence. Form fields are read only when it is empty, so a
            // POST to a URL with any query parameter ignores every posted field.
            if (Request.QueryString.Count > 0)
            {
                if (Request.QueryString["UserId"] != null)
                {
                    hidUserId.Value = Convert.ToString(Request.QueryString["UserId"]);
                }
                if (Request.QueryString["GroupID"] != null)
                {
                    hidGroupID.Value = Convert.ToString(Request.QueryString["GroupID"]);
                }
                if (Request.QueryString["Product"] != null)
                {
                    hidProductType.Value = Convert.ToString(Request.QueryString["Product"]).Trim();
                }
                // Key wins over SessionId when both are present. hidKey stays empty if neither is
                // sent.
                if (Request.QueryString["Key"] != null || Request.QueryString["SessionId"] != null)
                {
                    if (Request.QueryString["Key"] != null)
                    {
                        hidKey.Value = Convert.ToString(Request.QueryString["Key"]);
                    }
                    else if (Request.QueryString["SessionId"] != null)
                    {
                        hidKey.Value = Convert.ToString(Request.QueryString["SessionId"]);
                    }
                }
                // The setting is also copied into a hidden field for the page. Extra parameters
                // are read only when it equals "ON" exactly, which is a case-sensitive match.
                hidAllowExtraParam.Value = ConfigManager.BACKOFFICE_LD_ADDITIONAL_PARAMETER;
                if (hidAllowExtraParam.Value == "ON")
                {
                    GetLdAdditionalParameters();
                }
                if (Request.QueryString["Link"] != null)
                {
                    // Convert.ToInt32 throws on a non-numeric Link. That exception reaches the
                    // outer catch, which skips the URL choice, the session lookup and the dropdown
                    // binding.
                    intLink = Convert.ToInt32(Request.QueryString["Link"]);
                }
            }
            else if (Request.Form != null && Request.Form.Keys.Count > 0)
            {
                submitColl = Request.Form;
                // Only the posted key names are logged here, not their values.
                ErrorLog.WriteLog("BackOfficeClient.aspx", "Page_Load", "Request: " + String.Join("|", submitColl.AllKeys));
                if (submitColl["UserId"] != null)
                {
                    hidUserId.Value = Convert.ToString(submitColl["UserId"]);
                }
                if (submitColl["GroupID"] != null)
                {
                    hidGroupID.Value = Convert.ToString(submitColl["GroupID"]);
                }
                if (submitColl["Product"] != null)
                {
                    hidProductType.Value = Convert.ToString(submitColl["Product"]).Trim();
                }
                if (submitColl["Key"] != null || submitColl["SessionId"] != null)
                {
                    if (submitColl["Key"] != null)
                    {
                        hidKey.Value = Convert.ToString(submitColl["Key"]);
                    }
                    else if (submitColl["SessionId"] != null)
                    {
                        hidKey.Value = Convert.ToString(submitColl["SessionId"]);
                    }
                }
                hidAllowExtraParam.Value = ConfigManager.BACKOFFICE_LD_ADDITIONAL_PARAMETER;
                if (hidAllowExtraParam.Value == "ON")
                {
                    // Extra parameters are taken by position in the posted collection. The fourth
                    // and fifth form fields, whatever their names, become hidParam1 and hidParam2.
                    // With only four fields posted, hidParam2 stays empty.
                    if (submitColl.Count > 3)
                    {
                        hidParam1.Value = Convert.ToString(submitColl[3]);
                    }
                    if (submitColl.Count > 4)
                    {
                        hidParam2.Value = Convert.ToString(submitColl[4]);
                    }
                    ErrorLog.WriteLog("BackOfficeClient.aspx", "Page_Load", "Request: " + hidParam1.Value + "," + hidParam2.Value);
                }
                if (submitColl["Link"] != null)
                {
                    intLink = Convert.ToInt32(submitColl["Link"]);
                }
            }

            // Link 3 and Link 2 each select their own URL setting. Any other number, including 0
            // or a negative value, falls to the default URL.
            if (intLink == 3)
            {
                hidBackOffice.Value = ConfigManager.MELMENIX_BACKOFFICE3_URL.Trim();
            }
            else if (intLink == 2)
            {
                hidBackOffice.Value = ConfigManager.MELMENIX_BACKOFFICE2_URL.Trim();
            }
            else
            {
                hidBackOffice.Value = ConfigManager.MELMENIX_BACKOFFICE_URL.Trim();
            }

            hidBckUrlConstant.Value = ConfigManager.BACKOFFICE_URL_CONSTANT.Trim();
            // The logged-in user comes from the session. This connection string is what the
            // dropdown data below is loaded from.
            string strOdinDB = SessionManager.GetLoggedinUser.UserInfo.OCProfileDBConString;
            // The lookup has its own catch, so a failure here leaves hidDietSession unset but
            // still lets the dropdowns and LD settings load.
            try
            {
                hidDietSession.Value = CommonMethods.GetSessionId(hidUserId.Value, hidGroupID.Value, 0);  
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("BackOfficeClient.aspx", "Load", ex.Message);

            }

            // Table 0 must carry sProductName and sProductValue columns, and table 1 must carry
            // sFinYr. A missing table or column throws into the outer handler and leaves the
            // remaining hidden fields unset.
            DataSet ds = Reports.BindBackOfficeData(strOdinDB);
            DataTable dtProduct = ds.Tables[0];
            DataTable dtYear = ds.Tables[1];
            cmbProduct.DataSource = dtProduct;
            cmbProduct.DataTextField = "sProductName";
            cmbProduct.DataValueField = "sProductValue";
            cmbProduct.DataBind();
            // Focus puts the cursor on the product list when the page renders.
            cmbProduct.Focus();

            cmbFY.DataSource = dtYear;
            cmbFY.DataTextField = "sFinYr";
            cmbFY.DataValueField = "sFinYr";
            cmbFY.DataBind();

            hidLdBackOfficeEncryption.Value = ConfigManager.LD_BACKOFFICE_ENCRYPTION;
            hidLDBackOfficeDataInitial.Value = (ConfigManager.LD_BACKOFFICE_DATAINITIAL != "") ? ConfigManager.LD_BACKOFFICE_DATAINITIAL : "";
            hidLDBackOfficeClientType.Value = (ConfigManager.LD_BACKOFFICE_CLIENTTYPE != "") ? ConfigManager.LD_BACKOFFICE_CLIENTTYPE : "";
            hidLDBackOfficeDataServerIP.Value = (ConfigManager.LD_BACKOFFICE_DATASERVERIP != "") ? ConfigManager.LD_BACKOFFICE_DATASERVERIP : "";
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("BackOfficeClient.aspx", "Page_Load", ex.ToString());
        }
    }
    /// <summary>
    /// Takes the fourth and fifth query-string entries by position rather than by name, mirroring
    /// the positional read done for posted forms in Page_Load.
    /// </summary>
    private void GetLdAdditionalParameters()
    {
        try
        {
            // Converting Request.QueryString to a string gives its URL-encoded
            // "name=value&name=value" form. After the split, each element is a whole pair. For
            // example, "UserId=a&GroupID=b&Product=c&x=5&y=6" puts "x=5" in hidParam1 and "y=6" in
            // hidParam2, not just 5 and 6.
            string queryString = Convert.ToString(Request.QueryString);
            string[] parameterList = queryString.Split('&');
            if (parameterList.Length > 3)
            {
                hidParam1.Value = Convert.ToString(parameterList[3]);
            }
            if (parameterList.Length > 4)
            {
                hidParam2.Value = Convert.ToString(parameterList[4]);
            }
        }
        catch (Exception ex)
        {
            // A failure here is logged with its full exception text, and Page_Load then continues
            // with the Link value.
            LogWriter.WriteLog("BackOfficeClient.aspx", "GetLdAdditionalParameters", ex.ToString());
        }
    }

    private string Encrypt(string strUserId)
    {
        string encryptedText = string.Empty;
        for (int i = 0; i < strUserId.Length; i++)
        {
            byte[] charBytes = System.Text.Encoding.ASCII.GetBytes(strUserId.Substring(i, 1));
            Int32 intText = charBytes[0];
            Int32 intKey = 111;

            Int32 intEncrypted = intText ^ intKey;
            encryptedText += ToHexadecimal(intEncrypted);
        }
        return encryptedText;
    }
    private string ToHexadecimal(int n)
    {
        string sHex = string.Empty;
        if (n == 0)
        {
            return "";
        }
        Int32 mod = n % 16;
        n = n / 16;
        ToHexadecimal(n);

        switch (mod)
        {
            case 10: sHex = n.ToString() + "A"; break;
            case 11: sHex = n.ToString() + "B"; break;
            case 12: sHex = n.ToString() + "C"; break;
            case 13: sHex = n.ToString() + "D"; break;
            case 14: sHex = n.ToString() + "E"; break;
            case 15: sHex = n.ToString() + "F"; break;
            default: sHex = n.ToString() + mod; break;
        }
        return sHex;
    }
    
    /// <summary>
    /// Returns both dropdowns to their first bound entry, which for cmbFY is the first row of table
    /// 1. Any exception is logged with its message only, and the selections are left as they were.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        try
        {
            cmbProduct.SelectedIndex = 0;
            cmbFY.SelectedIndex = 0;
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("BackOfficeClient.aspx", "btnReset_Click", ex.Message);
        }
    }
}
