<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.RecItemScan" %>
<html>
<head><title>Receive by Scan</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="lblPOSelected" runat="server" /><br>
<asp:Label id="lblScan" runat="server" Text="Scan an item code" /><br>
<asp:TextBox id="txtItemCode" runat="server" />
<asp:Button id="ButtonAdd" runat="server" Text="Add" OnClick="ButtonAdd_Click1" /><br>
<asp:Label id="lblErrorMessage" runat="server" /><br>
<asp:Label id="lbItemData" runat="server" Visible="false" /><br>
<asp:Label id="lblRecQty" runat="server" Text="Received" Visible="false" />
<asp:Label id="lblRecQtyValue" runat="server" Visible="false" /><br>
<asp:Button id="ButtonFinish" runat="server" Text="Finish" OnClick="ButtonFinish_Click1" />
</form>
</body>
</html>
