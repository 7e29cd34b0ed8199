<%@ Page Language="C#" AutoEventWireup="false" Inherits="norvalor.FilterVendor" %>
<html>
<head><title>Choose Vendor</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="Label1" runat="server" Text="First letter of the vendor" /><br>
<asp:PlaceHolder id="ButtonPlaceHolder" runat="server" /><br>
<asp:Button id="ButtonHome" runat="server" Text="Back" OnClick="ButtonHome_Click1" />
</form>
</body>
</html>
