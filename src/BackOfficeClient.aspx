<%@ Page Language="C#" Src="BackOfficeClient.aspx.cs" Inherits="BackOfficeClient" %>
<%@ Register TagPrefix="uc" TagName="PopupHeader" Src="UserControls/PopupHeader.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Back Office</title>
    <%= strCSS %>
</head>
<body>
    <form id="frmBckOfficeRedirect" runat="server">
        <uc:PopupHeader ID="PopupHeader1" runat="server" />
        <input type="hidden" id="hidBackOffice" runat="server" />
        <input type="hidden" id="hidUserId" runat="server" />
        <input type="hidden" id="hidSessionId" runat="server" />
        <input type="hidden" id="hidKey" runat="server" />
        <input type="hidden" id="hidBckUrlConstant" runat="server" />
        <input type="hidden" id="hidProductType" runat="server" />
        <input type="hidden" id="hidDietSessionKey" runat="server" />
        <input type="hidden" id="hidOdinDB" runat="server" />
        <input type="hidden" id="hidDietSession" runat="server" />
        <input type="hidden" id="hidGroupID" runat="server" />
        <input type="hidden" id="hidAllowExtraParam" runat="server" />
        <input type="hidden" id="hidParam1" runat="server" />
        <input type="hidden" id="hidParam2" runat="server" />
        <input type="hidden" id="hidLdBackOfficeEncryption" runat="server" />
        <input type="hidden" id="hidLDBackOfficeDataInitial" runat="server" />
        <input type="hidden" id="hidLDBackOfficeClientType" runat="server" />
        <input type="hidden" id="hidLDBackOfficeDataServerIP" runat="server" />
        <div class="PopupBody">
            <ft:FTWebLabel ID="FTWebLabel1" runat="server" Text="Product" AssociatedControlID="cmbProduct" />
            <asp:DropDownList ID="cmbProduct" runat="server" />
            <ft:FTWebLabel ID="FTWebLabel2" runat="server" Text="Financial Year" AssociatedControlID="cmbFY" />
            <asp:DropDownList ID="cmbFY" runat="server" />
            <ft:FTWebButton ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
        </div>
    </form>
</body>
</html>
