<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.ItemCount" %>
<html>
<head><title>Count with List</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="lblScan" runat="server" Text="Scan an item code" /><br>
<asp:TextBox id="txtItemCode" runat="server" />
<asp:Button id="btnAdd" runat="server" Text="Add" />
<asp:Button id="btnQuit" runat="server" Text="Quit" /><br>
<asp:Label id="lblErrorMessage" runat="server" />
<asp:DataList id="dlItem" runat="server" OnItemCommand="dlItem_Button_Clicked">
<ItemTemplate>
<asp:Label id="lblItemCode" runat="server" Text='<%# Eval("itemcode") %>' /><br>
<%# Eval("desc1") %> <%# Eval("desc2") %><br>
Count: <%# Eval("qohcount") %><br>
<asp:TextBox id="txtCount" runat="server" />
<asp:Button id="btnCount" runat="server" Text="Add Qty" />
</ItemTemplate>
</asp:DataList>
</form>
</body>
</html>
