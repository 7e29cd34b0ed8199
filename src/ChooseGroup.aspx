<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.ChooseGroup" %>
<html>
<head><title>Count with List</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="lblMessage" runat="server" /><br>
<asp:Panel id="ButtonPlaceHolder" runat="server" />
</form>
</body>
</html>
