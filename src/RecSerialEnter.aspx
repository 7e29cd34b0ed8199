<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.RecSerialEnter" %>
<html>
<head><title>Serial Numbers</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="Label1" runat="server" Text="Serial number" />
<asp:Label id="lblCount" runat="server" /><br>
<asp:Label id="lblDescription" runat="server" /><br>
<asp:TextBox id="tbSerialNumber" runat="server" />
<asp:Button id="ButtonEnter" runat="server" Text="Enter" /><br>
<asp:Label id="lblErrorMessage" runat="server" />
</form>
</body>
</html>
