<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.ItemChk" %>
<html>
<head><title>Item Check</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="lblScan" runat="server" Text="Scan an item code" /><br>
<asp:TextBox id="txtItemCode" runat="server" OnTextChanged="txtItemCode_TextChanged" />
<asp:Button id="btnChk" runat="server" Text="Check" /><br>
<asp:Label id="lblErrorMessage" runat="server" /><br>
<asp:Label id="lbItemData" runat="server" Visible="false" /><br>
<asp:Button id="ButtonHome" runat="server" Text="Home" OnClick="ButtonHome_Click" />
</form>
</body>
</html>
