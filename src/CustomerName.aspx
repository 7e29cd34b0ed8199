<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.CustomerName" %>
<html>
<head><title>Customer Name</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="lblCustname" runat="server" Text="Customer name" /><br>
<asp:TextBox id="txtCustName" runat="server" />
<asp:Button id="btnFinish" runat="server" Text="Finish" />
</form>
</body>
</html>
