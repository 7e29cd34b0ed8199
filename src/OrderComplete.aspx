<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.OrderComplete" %>
<html>
<head><title>Order Complete</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="lblGoToReg" runat="server" Text="The order is suspended to the register." /><br>
<asp:Button id="btnStartOver" runat="server" Text="Start Over" OnClick="btnStartOver_Click1" />
<asp:Button id="ButtonHome" runat="server" Text="Home" OnClick="ButtonHome_Click1" />
</form>
</body>
</html>
