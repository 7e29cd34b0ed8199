<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.ChooseGroupEnter" %>
<html>
<head><title>Count by Entry</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="lblMessage" runat="server" /><br>
<asp:PlaceHolder id="ButtonPlaceHolder" runat="server" />
<asp:Button id="ButtonHome" runat="server" Text="Home" OnClick="ButtonHome_Click1" />
</form>
</body>
</html>
