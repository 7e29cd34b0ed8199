/*
 * Drives the one-page receiving forms, where choosing an order, finding an item, receiving it and
 * entering serial numbers are panels of a single page, so the tests follow button captions rather
 * than page names. Each receipt is checked against the newest asndtl row. Lines from another user
 * are simulated with a trigger that inserts a row right after the test's own insert.
 */
namespace norvalor.Tests
{
    using Xunit;

    /// <summary>
    /// One-page receiving: Receive (by entry, with serial numbers) and ReceiveScan, whose steps are
    /// the panels of a single form.
    /// </summary>
    [Collection("site")]
    public class ReceiveOnePageTests
    {
        private readonly Site site;

        public ReceiveOnePageTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Reads the newest asndtl row as "order id|itemcode|recvqty|cost|xref"; an empty last
        /// field means the line has no cross reference.
        /// </summary>
        private string LastLine()
        {
            return site.Sql("select id_asnctlg, itemcode, recvqty, cost, xref from asndtl where id_asndtl = (select max(id_asndtl) from asndtl);");
        }

        [Fact]
        public void ReceiveFindsAnItemAndReceivesItsSerialNumbers()
        {
            Browser browser = site.SignIn().Click("Receive One Page");
            Assert.Equal("Use | New", browser.Buttons);
            // The list entry is picked by its text, which has two spaces before PO#.
            browser.Click("Use", "ListBox", "ACME  PO#: PO1001").Click("Find", "txtItemCode", "3001");
            Assert.Contains("Item 3001 Gun Oil 4 oz Cross Ref # Package Qty 1 Unit Package 1 Qty Cost", browser.Text);
            browser.Click("Receive", "tbQtyRcvd", "4", "tbCost", "2.5");
            // Order 1, item 3001, 4 received at 2.5, and no cross reference.
            Assert.Equal("1|3001|4|2.5|", LastLine());

            // Another user's line is inserted right after this one; the quantity has a leading zero.
            site.Sql("create trigger other_user after insert on asndtl when new.id_asnctlg <> 99 begin insert into asndtl (id_asnctlg, id_item) values (99, 9); end;");
            browser.Click("Find", "txtItemCode", "2001").Click("Receive", "tbQtyRcvd", "02", "tbCost", "600");
            site.Sql("drop trigger other_user;");
            // Item 2001 is serialized, so receiving it first asks whether serial numbers will be
            // entered.
            Assert.Equal("Yes | No", browser.Buttons);
            browser.Click("Yes");
            // The quantity is shown as typed, 02, and no serial number has been entered yet.
            Assert.Contains("Serial number 0 of 02 Rifle .308", browser.Text);
            browser.Click("Enter", "tbSerialNumber", "R-1").Click("Enter", "tbSerialNumber", "R-2");
            Assert.Equal("Find | Finish", browser.Buttons);
            // The trigger's row for order 99 is newer than this line, so the line is found by
            // order 1 and item 3; both serial numbers must be stored on it.
            string line = site.Sql("select max(id_asndtl) from asndtl where id_asnctlg = 1 and id_item = 3;");
            Assert.Equal("R-1\nR-2", site.Sql("select serial from asnsrl where id_asndtl = " + line + ";"));

            Assert.Equal("Use | New", browser.Click("Finish").Buttons);
        }

        [Fact]
        public void ANewOrderThroughTheVendorButtonsIsReceivedOn()
        {
            Browser browser = site.SignIn().Click("Receive One Page").Click("New");
            // Here the vendors are buttons at once, with no letter filter first.
            Assert.Equal("AcmeOutdoor | Bayou Supply | ZephyrArms", browser.Buttons);
            browser.Click("ZephyrArms");
            Assert.Contains("Vendor ZEPHYR", browser.Text);
            browser.Click("Add", "tbPONum", "PO-R1", "tbRefNum", "REF-R1", "tbIVNum", "INV-R1");
            string order = site.Sql("select id_asnctlg from asnctlg where pono = 'PO-R1';");
            // The ZephyrArms button gives vendor id 3 and code ZEPHYR, and the reference and
            // invoice numbers are stored as typed.
            Assert.Equal("3|ZEPHYR|REF-R1|INV-R1", site.Sql("select id_vend, vendor, refno, invoiceno from asnctlg where pono = 'PO-R1';"));
            // No skips serial numbers, and the line still gets item 2001's cross reference,
            // ZR-308.
            browser.Click("Find", "txtItemCode", "2001").Click("Receive", "tbQtyRcvd", "1", "tbCost", "600").Click("No");
            Assert.Equal(order + "|2001|1|600|ZR-308", LastLine());

            // After Finish, the new order is in the list and can be used again.
            browser.Click("Finish").Click("Use", "ListBox", "ZEPHYR  PO#: PO-R1");
            browser.Click("Find", "txtItemCode", "3001").Click("Receive", "tbQtyRcvd", "3", "tbCost", "6");
            Assert.Equal(order + "|3001|3|6|", LastLine());
        }

        [Fact]
        public void ReceiveScanReceivesEachScanOnOneLine()
        {
            Browser browser = site.SignIn().Click("Receive One Page by Scan").Click("New").Click("ZephyrArms");
            browser.Click("Add", "tbPONum", "PO-RS1", "tbRefNum", "", "tbIVNum", "");
            string order = site.Sql("select id_asnctlg from asnctlg where pono = 'PO-RS1';");
            browser.Click("Find", "txtItemCode", "2001");
            // The first scan writes a line of 1 at cost 600, and the second adds to that same line
            // instead of writing another.
            Assert.Equal(order + "|2001|1|600|ZR-308", LastLine());
            browser.Click("Find", "txtItemCode", "2001");
            Assert.Equal(order + "|2001|2|600|ZR-308", LastLine());
            Assert.Contains("Received 2", browser.Text);

            Assert.Contains("ERROR: ItemCode 4242 does not exist in the system.", browser.Click("Find", "txtItemCode", "4242").Text);
            // The & in B&W is HTML-encoded in the message, so the check reads Html.
            Assert.Contains("ERROR: ItemCode B&amp;W does not exist", browser.Click("Find", "txtItemCode", "B&W").Html);
            Assert.Contains("No item entered", browser.Click("Find", "txtItemCode", "").Text);
            Assert.Equal(order + "|2001|2|600|ZR-308", LastLine());
            // None of the failed scans wrote anything, so the order still has one line.
            Assert.Equal("1", site.Sql("select count(*) from asndtl where id_asnctlg = " + order + ";"));
        }

        [Fact]
        public void WrongEntriesShowTheCodesMessagesAndWriteNothing()
        {
            Assert.Contains("Error: No entry selected.", site.SignIn().Click("Receive One Page by Scan").Click("Use").Text);
            Browser browser = site.SignIn().Click("Receive One Page").Click("Use");
            Assert.Contains("Error: No entry selected.", browser.Text);

            string lines = site.Sql("select count(*) from asndtl;");
            browser.Click("Use", "ListBox", "ACME  PO#: PO1001");
            Assert.Contains("No item entered", browser.Click("Find", "txtItemCode", "").Text);
            Assert.Contains("ERROR: ItemCode 4242 does not exist in the system.", browser.Click("Find", "txtItemCode", "4242").Text);
            browser.Click("Find", "txtItemCode", "1001");
            Assert.Contains("Error: No value entered for quantity received.", browser.Click("Receive", "tbQtyRcvd", "", "tbCost", "45").Text);
            Assert.Contains("Error: No value entered for cost.", browser.Click("Receive", "tbQtyRcvd", "1", "tbCost", "").Text);
            Assert.Contains("Error: Cost and Quantity Received must be numbers.", browser.Click("Receive", "tbQtyRcvd", "x", "tbCost", "45").Text);
            // None of the refused entries added an asndtl row.
            Assert.Equal(lines, site.Sql("select count(*) from asndtl;"));
        }
    }
}
