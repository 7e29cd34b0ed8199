<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.WirelessMain" %>
<html>
<head><title>Main Menu</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="lblMainMessage" runat="server" /><br>
<asp:DataList id="dlMenu" runat="server" OnItemCommand="dlMenu_Button_Clicked">
<ItemTemplate><asp:Button id="btnMenu" runat="server" Text='<%# Eval("name") %>' /></ItemTemplate>
</asp:DataList>
<asp:Label id="lblErrorMessage" runat="server" />
</form>
</body>
</html>
