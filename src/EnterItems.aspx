<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.EnterItems" %>
<html>
<head><title>Register</title></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox id="txtAddItem" runat="server" />
<asp:Button id="btnAddItem" runat="server" Text="Add Item" OnClick="btnAddItem_Click1" /><br>
<asp:Label id="lblReturnMessage" runat="server" /><br>
<asp:Label id="lblSubTotal" runat="server" /><br>
<asp:Label id="lblGrid" runat="server" /><br>
<asp:Label id="lblQty" runat="server" Text="Qty" Visible="false" />
<asp:TextBox id="txtQty" runat="server" Visible="false" />
<asp:Button id="btnUpdate" runat="server" Text="Update" Visible="false" OnClick="btnUpdate_Click1" /><br>
<asp:Button id="btnFinish" runat="server" OnClick="btnFinish_Click1" />
</form>
</body>
</html>
