/*
 * Drives receiving against purchase orders page by page, checking the page name after each step
 * and the asndtl, asnctlg and asnsrl rows written. Each test first deletes or sets the rows it
 * relies on, so it starts the same whatever earlier tests left behind. OpenSampleOrder takes a
 * menu entry straight to order PO1001.
 */
namespace norvalor.Tests
{
    using Xunit;

    /// <summary>
    /// Receiving against purchase orders through Receiving and ItemInfo: by entry (Recvg,
    /// RecItemEnter, serial numbers), by scan (RecvgScan, RecItemScan) and new orders (FilterVendor,
    /// ChooseVendor, New). The sample order PO1001 (id 1) is ACME's.
    /// </summary>
    [Collection("site")]
    public class ReceivingTests
    {
        /// <summary>
        /// The sample order's text in the order list, with two spaces before PO#.
        /// </summary>
        private const string SampleOrder = "ACME  PO#: PO1001";
        private readonly Site site;

        public ReceivingTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Signs in, opens the given receiving menu entry and uses the sample order; which page
        /// comes next depends on the entry.
        /// </summary>
        private Browser OpenSampleOrder(string menuEntry)
        {
            return site.SignIn().Click(menuEntry).Click("Use", "ListBox", SampleOrder);
        }

        [Fact]
        public void ReceiveByEntryAddsALineThenAddsToIt()
        {
            // Item 1 gets one line of 2 at cost 45, so the page has a received quantity and a cost
            // to show, and item 4 (code 3001) has no line, so it can be added.
            site.Sql("delete from asndtl where id_asnctlg = 1 and id_item = 1; insert into asndtl (id_asnctlg, id_item, id_xref, xref, itemcode, recvqty, cost) values (1, 1, 1, 'AC-1001', '1001', 2, 45);"
                + "delete from asndtl where id_asnctlg = 1 and id_item = 4;");
            Browser browser = OpenSampleOrder("Receiving");
            Assert.Equal("RecItemEnter.aspx", browser.Page);

            browser.Click("Find", "txtItemCode", "1001");
            Assert.Contains("Item 1001 Desc Hunting Boot Cross Ref AC-1001 QOH 12 Season Fall 2026 Received 2", browser.Text);
            // The stored cost, 45, is put in the cost box.
            Assert.Contains("value=\"45\" name=\"tbCost\"", browser.Html);

            browser.Click("Find", "txtItemCode", "3001").Click("Add", "tbQtyRcvd", "5", "tbCost", "3.5");
            // A new line stores today's date as SQLite gives it, with id_xref 0 and an empty xref,
            // since this item has no cross reference.
            Assert.Equal("3001|Gun Oil|5|3.5|0||" + site.Sql("select date('now','localtime');"),
                site.Sql("select itemcode, desc1, recvqty, cost, id_xref, xref, fdate from asndtl where id_asnctlg = 1 and id_item = 4;"));
            browser.Click("Find", "txtItemCode", "3001");
            Assert.Contains("Received 5", browser.Text);
            // On an existing line the quantity is added, 5 + 2 = 7, while the cost is replaced by
            // 4.25.
            browser.Enter("tbQtyRcvd", "2", "tbCost", "4.25");
            Assert.Equal("7|4.25", site.Sql("select recvqty, cost from asndtl where id_asnctlg = 1 and id_item = 4;"));

            Assert.Equal("Recvg.aspx", browser.Click("Finish").Page);
        }

        [Fact]
        public void ASerializedItemStoresOneSerialNumberAUnit()
        {
            site.Sql("delete from asndtl where id_asnctlg = 1 and id_item = 3;");
            Browser browser = OpenSampleOrder("Receiving").Click("Find", "txtItemCode", "2001");
            // Another user's line is inserted right after this one.
            site.Sql("create trigger other_user after insert on asndtl when new.id_asnctlg <> 99 begin insert into asndtl (id_asnctlg, id_item) values (99, 9); end;");
            browser.Click("Add", "tbQtyRcvd", "2", "tbCost", "610");
            site.Sql("drop trigger other_user;");
            Assert.Equal("RecSerialChooseEnter.aspx", browser.Page);
            browser.Click("Yes");
            Assert.Contains("Serial number 1 of 2 Rifle .308Bolt Action", browser.Text);
            // An empty serial number is refused and not counted, because after SN-A1 the page asks
            // for 2 of 2.
            Assert.Contains("Error: No serial number was entered.", browser.Click("Enter", "tbSerialNumber", "").Text);
            browser.Click("Enter", "tbSerialNumber", "SN-A1");
            Assert.Contains("2 of 2", browser.Text);
            browser.Click("Enter", "tbSerialNumber", "SN-A2");
            // After the second of the 2 serial numbers, the page returns to item entry.
            Assert.Equal("RecItemEnter.aspx", browser.Page);

            // The line is found by order and item, since the trigger's row is the newest; each
            // serial number is stored with id_serial and logno 0.
            string line = site.Sql("select id_asndtl from asndtl where id_asnctlg = 1 and id_item = 3;");
            Assert.Equal("SN-A1|0|0\nSN-A2|0|0", site.Sql("select serial, id_serial, logno from asnsrl where id_asndtl = " + line + ";"));
        }

        [Fact]
        public void ANewOrderGoesOnToTheReceivingPageOfItsKind()
        {
            Browser browser = site.SignIn().Click("Receiving").Click("New").Click("A").Click("Acme Outdoor");
            Assert.Equal("New.aspx", browser.Page);
            Assert.Contains("Vendor ACME", browser.Text);
            // The PO number is typed with spaces around it but stored as PO-E1.
            browser.Click("Add", "tbPONum", " PO-E1 ", "tbRefNum", "REF-E1", "tbIVNum", "INV-E1");
            Assert.Equal("RecItemEnter.aspx", browser.Page);
            Assert.Equal("1|ACME|PO-E1|REF-E1|INV-E1", site.Sql("select id_vend, vendor, pono, refno, invoiceno from asnctlg where pono = 'PO-E1';"));

            browser = site.SignIn().Click("Receiving by Scan").Click("New").Click("B").Click("Bayou Supply");
            browser.Click("Add", "tbPONum", "PO-S1", "tbRefNum", "", "tbIVNum", "");
            // The kind of receiving chosen decides the page after Add: entry goes to RecItemEnter,
            // scan to RecItemScan.
            Assert.Equal("RecItemScan.aspx", browser.Page);
            Assert.Equal("2|BAYOU", site.Sql("select id_vend, vendor from asnctlg where pono = 'PO-S1';"));
        }

        [Fact]
        public void ReceiveByScanInsertsAtOneThenAddsOne()
        {
            site.Sql("delete from asndtl where id_asnctlg = 1 and id_item = 2;");
            Browser browser = OpenSampleOrder("Receiving by Scan");
            Assert.Equal("RecItemScan.aspx", browser.Page);
            browser.Click("Add", "txtItemCode", "1002");
            // The first scan writes a line of 1 with no cross reference, and a second scan adds
            // one to it.
            Assert.Equal("1|0|", site.Sql("select recvqty, id_xref, xref from asndtl where id_asnctlg = 1 and id_item = 2;"));
            browser.Click("Add", "txtItemCode", "1002");
            Assert.Equal("2", site.Sql("select recvqty from asndtl where id_asnctlg = 1 and id_item = 2;"));
            Assert.Contains("Received 2", browser.Text);
            Assert.Contains("No item entered!", browser.Click("Add", "txtItemCode", "").Text);
            Assert.Equal("RecvgScan.aspx", browser.Click("Finish").Page);
        }

        [Fact]
        public void WrongEntriesShowTheCodesMessagesAndWriteNothing()
        {
            Browser browser = site.SignIn().Click("Receiving").Click("Use");
            Assert.Contains("Error: No entry selected.", browser.Text);
            Assert.Contains("Error: No entry selected.", site.SignIn().Click("Receiving by Scan").Click("Use").Text);

            // The count and total quantity of all asndtl rows, compared at the end to show that
            // nothing was written or changed.
            string lines = site.Sql("select count(*), sum(recvqty) from asndtl;");
            browser = OpenSampleOrder("Receiving");
            Assert.Contains("No item entered", browser.Click("Find", "txtItemCode", "").Text);
            Assert.Contains("ERROR: ItemCode 4242 does not exist in the system.", browser.Click("Find", "txtItemCode", "4242").Text);
            browser.Click("Find", "txtItemCode", "1002");
            Assert.Contains("Error: No value entered for quantity received.", browser.Click("Add", "tbQtyRcvd", "", "tbCost", "5").Text);
            // 123456 is refused as an invalid quantity, and each of the other bad entries gets its
            // own message.
            Assert.Contains("Error: Invalid Quantity Received.", browser.Click("Add", "tbQtyRcvd", "123456", "tbCost", "5").Text);
            Assert.Contains("Error: No value entered for cost.", browser.Click("Add", "tbQtyRcvd", "1", "tbCost", "").Text);
            Assert.Contains("Error: Cost and Quantity Received must be numbers.", browser.Click("Add", "tbQtyRcvd", "one", "tbCost", "5").Text);
            Assert.Equal(lines, site.Sql("select count(*), sum(recvqty) from asndtl;"));
        }
    }
}
