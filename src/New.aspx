<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.New" %>
<html>
<head><title>New Purchase Order</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="Label1" runat="server" Text="Vendor" />
<asp:Label id="lbVendor" runat="server" /><br>
<asp:Label id="Label2" runat="server" Text="PO #" />
<asp:TextBox id="tbPONum" runat="server" /><br>
<asp:Label id="Label3" runat="server" Text="Reference #" />
<asp:TextBox id="tbRefNum" runat="server" /><br>
<asp:Label id="Label4" runat="server" Text="Invoice #" />
<asp:TextBox id="tbIVNum" runat="server" /><br>
<asp:Button id="ButtonAdd" runat="server" Text="Add" OnClick="ButtonAdd_Click1" />
<asp:Button id="ButtonHome" runat="server" Text="Back" OnClick="ButtonHome_Click1" />
</form>
</body>
</html>
