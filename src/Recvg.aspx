<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.Rcvg" %>
<html>
<head><title>Receiving</title></head>
<body>
<form id="Form1" runat="server">
Purchase orders<br>
<asp:ListBox id="ListBox" runat="server" Rows="8" /><br>
<asp:Button id="Button1" runat="server" Text="Use" OnClick="Button1_Click1" />
<asp:Button id="Button2" runat="server" Text="New" OnClick="Button2_Click1" />
<asp:Button id="ButtonHome" runat="server" Text="Home" OnClick="ButtonHome_Click1" /><br>
<asp:Label id="Msg" runat="server" />
</form>
</body>
</html>
