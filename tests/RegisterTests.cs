/*
 * Exercises the register pages end to end through a signed-in Browser from the shared Site
 * fixture: adding items by code, changing quantities on a chosen row, removing a row, and
 * finishing a sale whose suspend file is then read back as XML. Each test signs in afresh, but all
 * classes in the "site" collection share one site and database, so the suspend files they write
 * land in the same App_Data folder. Line flattens a suspended item's attributes into one string,
 * so each assertion checks a whole line at once.
 */
namespace norvalor.Tests
{
    using System.IO;
    using System.Xml;
    using Xunit;

    /// <summary>
    /// The register through wirelessregister: lines, quantities, and the sale suspended to a file.
    /// </summary>
    [Collection("site")]
    public class RegisterTests
    {
        /// <summary>
        /// The same Site instance is handed by xUnit to every class in the "site" collection.
        /// </summary>
        private readonly Site site;

        public RegisterTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void LinesQuantitiesAndTheSuspendFile()
        {
            Browser browser = site.SignIn().Click("Register");
            Assert.Equal("Add Item | Cancel", browser.Buttons);
            browser.Click("Add Item", "txtAddItem", "1001").Click("Add Item", "txtAddItem", "1002");
            // The quantity box shown after adding applies to the item just added, so 1002 becomes
            // 3 while 1001 stays 1: 79.99 + 3 × 12.5 = 117.49.
            browser.Click("Update", "txtQty", "3");
            Assert.Contains("Order - SubTotal: $117.49 Desc Qty Price Net Sale Hunting Boot, Size 10 1 (79.99) 79.99 Update "
                + "Wool Socks, 12\" Tall 3 (12.5) 37.5 Update", browser.Text);

            browser.Click("Add Item", "txtAddItem", "3001");
            // Rows are zero-based positions, so 3001, added third, is row 2, and removing it
            // leaves the two earlier lines.
            browser.Get("UpdateRow.aspx?row=2").Click("Remove");
            browser.Get("UpdateRow.aspx?row=0");
            Assert.Contains("1001 Hunting Boot 79.99", browser.Text);
            browser.Click("Update", "txtQty", "2");
            // Updating a row returns to EnterItems.aspx, and the subtotal becomes 2 × 79.99 + 37.5
            // = 197.48.
            Assert.Equal("EnterItems.aspx", browser.Page);
            Assert.Contains("Order - SubTotal: $197.48 Desc Qty Price Net Sale Hunting Boot, Size 10 2 (79.99) 159.98 Update "
                + "Wool Socks, 12\" Tall 3 (12.5) 37.5 Update Qty", browser.Text);

            // The first Finish opens the customer-name prompt, and the second submits it; the name
            // is both the suspend file's name and its name attribute.
            browser.Click("Finish").Click("Finish", "txtCustName", "Register Test");
            Assert.Equal("OrderComplete.aspx", browser.Page);
            XmlDocument sale = new XmlDocument();
            sale.Load(Path.Combine(site.WebRoot, "App_Data", "suspend", "Register Test.sus"));
            XmlNodeList items = sale.SelectNodes("/suspendtransaction[@name='Register Test']/items/item");
            Assert.Equal(2, items.Count);
            // Each expected string lists itemcode, quantity, price, netsale and extdisc, in Line's
            // order.
            Assert.Equal("1001 2 79.99 159.98 20", Line(items[0]));
            Assert.Equal("1002 3 12.5 37.5 0", Line(items[1]));

            browser.Click("Start Over");
            Assert.Equal("EnterItems.aspx", browser.Page);
            Assert.Equal("Add Item | Cancel", browser.Buttons);
        }

        /// <summary>
        /// A missing attribute makes the indexer return null, so reading Value throws and the test
        /// fails instead of comparing a partial line.
        /// </summary>
        private static string Line(XmlNode item)
        {
            string[] names = { "itemcode", "quantity", "price", "netsale", "extdisc" };
            string[] values = new string[names.Length];
            for (int i = 0; i < names.Length; i++)
                values[i] = item.Attributes[names[i]].Value;
            return string.Join(" ", values);
        }

        [Fact]
        public void UnknownAndEmptyCodesAreRefusedAndCancelGoesHome()
        {
            Browser browser = site.SignIn().Click("Register");
            Assert.Contains("ERROR: ItemCode 4242 does not exist in the system.", browser.Click("Add Item", "txtAddItem", "4242").Text);
            Assert.Contains("No item entered", browser.Click("Add Item", "txtAddItem", "").Text);
            Assert.Equal("Add Item | Cancel", browser.Buttons);
            Assert.Equal("WirelessMain.aspx", browser.Click("Cancel").Page);
        }

        [Fact]
        public void AWrongQuantityIsRefusedAndAFractionalOneIsSuspended()
        {
            Browser browser = site.SignIn().Click("Register").Click("Add Item", "txtAddItem", "3001");
            // An empty quantity is refused and leaves the line at 1 × 6.00.
            Assert.Contains("Error: Quantity must be a number. Order - SubTotal: $6.00 Desc Qty Price Net Sale Gun Oil, 4 oz 1 (6.00) 6.00",
                browser.Click("Update", "txtQty", "").Text);
            // A non-numeric quantity keeps the row page open, still showing the item.
            Assert.Contains("3001 Gun Oil 6.00", browser.Get("UpdateRow.aspx?row=0").Click("Update", "txtQty", "one").Text);
            // A fractional quantity is accepted: 1.5 × 6.00 gives 9.000, and it keeps three
            // decimals both on the page and in the file.
            browser.Click("Update", "txtQty", "1.5");
            Assert.Contains("Gun Oil, 4 oz 1.5 (6.00) 9.000", browser.Text);

            browser.Click("Finish").Click("Finish", "txtCustName", "Fraction Test");
            XmlDocument sale = new XmlDocument();
            sale.Load(Path.Combine(site.WebRoot, "App_Data", "suspend", "Fraction Test.sus"));
            Assert.Equal("3001 1.5 6.00 9.000 0.375", Line(sale.SelectSingleNode("//item")));
        }
    }
}
