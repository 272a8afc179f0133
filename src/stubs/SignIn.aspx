<%-- Stand-in for the trading site's sign-in, which is not part of this project: it signs in the user named in the query,
     with no password or other check, and opens the back-office popup with the same query string. --%>
<%@ Page Language="C#" %>
<%@ Import Namespace="FT.iNetNet" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        LoggedinUser objUser = new LoggedinUser();
        objUser.UserInfo.UserId = Convert.ToString(Request.QueryString["UserId"]);
        objUser.UserInfo.OCProfileDBConString = ConfigurationManager.ConnectionStrings["OdinProfileDB"].ConnectionString;
        SessionManager.GetLoggedinUser = objUser;
        Response.Redirect("../BackOfficeClient.aspx" + Request.Url.Query);
    }
</script>
