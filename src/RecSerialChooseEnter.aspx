<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.recSerialChooseEnter" %>
<html>
<head><title>Serial Numbers</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="Label1" runat="server" Text="Enter the serial numbers now?" /><br>
<asp:Button id="buttonYes" runat="server" Text="Yes" />
<asp:Button id="buttonNo" runat="server" Text="No" />
</form>
</body>
</html>
