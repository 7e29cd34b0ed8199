<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.SrlVerify" %>
<html>
<head><title>Serial Verify</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="lblScan" runat="server" /><br>
<asp:TextBox id="txtLogNo" runat="server" />
<asp:Button id="btnVerify" runat="server" Text="Verify" OnClick="btnVerify_Click1" />
<asp:Button id="btnQuit" runat="server" Text="Quit" OnClick="btnQuit_Click1" /><br>
<asp:Label id="lblMessage" runat="server" />
<asp:DataList id="dlItem" runat="server">
<ItemTemplate>Log # <%# Eval("logno") %> Serial <%# Eval("serial") %><br>
<%# Eval("itemcode") %> <%# Eval("desc1") %> <%# Eval("desc2") %></ItemTemplate>
</asp:DataList>
</form>
</body>
</html>
