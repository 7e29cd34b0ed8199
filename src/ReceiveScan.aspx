<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.ReceiveScan" %>
<html>
<head><title>Receive by Scan</title></head>
<body>
<form id="Form1" runat="server">
<asp:Panel id="Panel1" runat="server">
<asp:Label id="Label1" runat="server" Text="Purchase orders" /><br>
<asp:ListBox id="ListBox" runat="server" Rows="8" /><br>
<asp:Button id="cmdUse" runat="server" Text="Use" />
<asp:Button id="cmdNew" runat="server" Text="New" /><br>
<asp:Label id="Msg" runat="server" />
</asp:Panel>
<asp:Panel id="Panel2" runat="server">
Vendor<br>
<asp:PlaceHolder id="ButtonPlaceHolder" runat="server" />
</asp:Panel>
<asp:Panel id="Panel3" runat="server">
<asp:Label id="Label2" runat="server" Text="Vendor" />
<asp:Label id="lbVendor" runat="server" /><br>
<asp:Label id="Label3" runat="server" Text="PO #" />
<asp:TextBox id="tbPONum" runat="server" /><br>
<asp:Label id="Label4" runat="server" Text="Reference #" />
<asp:TextBox id="tbRefNum" runat="server" /><br>
<asp:Label id="Label5" runat="server" Text="Invoice #" />
<asp:TextBox id="tbIVNum" runat="server" /><br>
<asp:Button id="ButtonAdd" runat="server" Text="Add" />
</asp:Panel>
<asp:Panel id="Panel4" runat="server">
<asp:Label id="lblScan" runat="server" Text="Scan an item code" /><br>
<asp:TextBox id="txtItemCode" runat="server" />
<asp:Button id="cmdFind" runat="server" Text="Find" /><br>
<asp:Label id="lbItemCode" runat="server" Text="Item" Visible="false" />
<asp:Label id="lbItemCodeValue" runat="server" Visible="false" /><br>
<asp:Label id="lbDescription" runat="server" Visible="false" />
<asp:Label id="lbDescription2" runat="server" /><br>
<asp:Label id="lbXRef" runat="server" Text="Cross Ref #" Visible="false" />
<asp:Label id="lbXRefValue" runat="server" Visible="false" /><br>
<asp:Label id="lbPkgQty" runat="server" Text="Package Qty" Visible="false" />
<asp:Label id="lbPkgQtyValue" runat="server" Visible="false" /><br>
<asp:Label id="lbUnitPkg" runat="server" Text="Unit Package" Visible="false" />
<asp:Label id="lbUnitPkgValue" runat="server" Visible="false" /><br>
<asp:Label id="lbQtyRcvd" runat="server" Text="Received" Visible="false" />
<asp:Label id="lblRecvQtyValue" runat="server" Visible="false" /><br>
<asp:Label id="lbCost" runat="server" Text="Cost" Visible="false" />
<asp:Label id="lbCostValue" runat="server" Visible="false" /><br>
<asp:Button id="ButtonFinish" runat="server" Text="Finish" />
</asp:Panel>
<asp:Label id="lblErrorMessage" runat="server" />
<asp:Label id="id_asnctlg" runat="server" Visible="false" />
<asp:Label id="id_item" runat="server" Visible="false" />
<asp:Label id="id_xref" runat="server" Visible="false" />
<asp:Label id="style" runat="server" Visible="false" />
<asp:Label id="id_serialg" runat="server" Visible="false" />
<asp:Label id="id_asndtl" runat="server" Visible="false" />
</form>
</body>
</html>
