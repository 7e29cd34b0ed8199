<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.Receive" %>
<html>
<head><title>Receive</title></head>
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
<asp:Label id="lbQtyRcvd" runat="server" Text="Qty" Visible="false" />
<asp:TextBox id="tbQtyRcvd" runat="server" Visible="false" /><br>
<asp:Label id="lbCost" runat="server" Text="Cost" Visible="false" />
<asp:TextBox id="tbCost" runat="server" Visible="false" /><br>
<asp:Button id="cmdUpdate" runat="server" Text="Receive" Visible="false" />
<asp:Button id="ButtonFinish" runat="server" Text="Finish" />
</asp:Panel>
<asp:Panel id="Panel5" runat="server">
<asp:Label id="Label6" runat="server" Text="Enter the serial numbers now?" /><br>
<asp:Button id="buttonYes" runat="server" Text="Yes" />
<asp:Button id="buttonNo" runat="server" Text="No" />
</asp:Panel>
<asp:Panel id="Panel6" runat="server">
<asp:Label id="Label7" runat="server" Text="Serial number" />
<asp:Label id="lblCount" runat="server" />
<asp:Label id="Label8" runat="server" Text="of" />
<asp:Label id="lblTotal" runat="server" /><br>
<asp:Label id="lblDescription" runat="server" /><br>
<asp:TextBox id="tbSerialNumber" runat="server" />
<asp:Button id="ButtonEnter" runat="server" Text="Enter" />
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
