<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.RcvgScan" %>
<html>
<head><title>Receiving by Scan</title></head>
<body>
<form id="Form1" runat="server">
Purchase orders<br>
<asp:ListBox id="ListBox" runat="server" Rows="8" /><br>
<asp:Button id="Button1" runat="server" Text="Use" />
<asp:Button id="Button2" runat="server" Text="New" />
<asp:Button id="ButtonHome" runat="server" Text="Home" OnClick="ButtonHome_Click1" /><br>
<asp:Label id="Msg" runat="server" />
</form>
</body>
</html>
