<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.Login" %>
<html>
<head><title>Sign In</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="lblUserName" runat="server" Text="User Name" /><br>
<asp:TextBox id="txtUserName" runat="server" /><br>
<asp:Label id="lblPassword" runat="server" Text="Password" /><br>
<asp:TextBox id="txtPassword" runat="server" TextMode="Password" /><br>
<asp:Button id="btnLogin" runat="server" Text="Sign In" /><br>
<asp:Label id="Msg" runat="server" />
</form>
</body>
</html>
