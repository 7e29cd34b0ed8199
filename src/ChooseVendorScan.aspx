<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.ChooseVendorScan" %>
<html>
<head><title>Choose Vendor</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="Label1" runat="server" Text="Vendor" /><br>
<asp:PlaceHolder id="ButtonPlaceHolder" runat="server" />
</form>
</body>
</html>
