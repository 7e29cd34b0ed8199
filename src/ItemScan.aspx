<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.ItemScan" %>
<html>
<head><title>Count by Scan</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="lblScan" runat="server" Text="Scan an item code" /><br>
<asp:TextBox id="txtItemCode" runat="server" OnTextChanged="txtItemCode_TextChanged" />
<asp:Button id="btnAdd" runat="server" Text="Find" OnClick="btnAdd_Click1" /><br>
<asp:Label id="lblErrorMessage" runat="server" /><br>
<asp:Label id="lblQuantity" runat="server" /><br>
<asp:Label id="lbItemData" runat="server" Visible="false" /><br>
Count <asp:TextBox id="txtCount" runat="server" Enabled="false" OnTextChanged="txtCount_TextChanged" />
<asp:Button id="btnCommit" runat="server" Text="Commit" Enabled="false" OnClick="btnCommit_Click" /><br>
<asp:Button id="btnQuit" runat="server" Text="Quit" OnClick="btnQuit_Click1" />
</form>
</body>
</html>
