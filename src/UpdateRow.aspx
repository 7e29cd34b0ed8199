<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.UpdateRow" %>
<html>
<head><title>Update Line</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="lblItemcode" runat="server" /><br>
<asp:Label id="lblDesc" runat="server" /><br>
<asp:Label id="lblPrice" runat="server" /><br>
Qty <asp:TextBox id="txtQty" runat="server" /><br>
<asp:Button id="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
<asp:Button id="btnRemove" runat="server" Text="Remove" OnClick="btnRemove_Click" />
</form>
</body>
</html>
