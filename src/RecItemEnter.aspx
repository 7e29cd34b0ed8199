<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.RecItemEnter" %>
<html>
<head><title>Receive by Entry</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="lblPOSelected" runat="server" /><br>
<asp:Label id="lblScan" runat="server" Text="Scan an item code" /><br>
<asp:TextBox id="txtItemCode" runat="server" />
<asp:Button id="Button1" runat="server" Text="Find" OnClick="Button1_Click1" /><br>
<asp:Label id="lblErrorMessage" runat="server" /><br>
<asp:Label id="lbItemData" runat="server" Visible="false" /><br>
<asp:Label id="lblRecQty" runat="server" Text="Received" Enabled="false" />
<asp:Label id="lblRecQtyValue" runat="server" Visible="false" /><br>
<asp:Label id="lbQtyRcvd" runat="server" Text="Qty" Enabled="false" />
<asp:TextBox id="tbQtyRcvd" runat="server" Enabled="false" /><br>
<asp:Label id="lbCost" runat="server" Text="Cost" Enabled="false" />
<asp:TextBox id="tbCost" runat="server" Enabled="false" /><br>
<asp:Button id="ButtonAdd" runat="server" Text="Add" Enabled="false" OnClick="ButtonAdd_Click1" />
<asp:Button id="ButtonFinish" runat="server" Text="Finish" OnClick="ButtonFinish_Click1" />
</form>
</body>
</html>
