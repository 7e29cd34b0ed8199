/*
 * Drives Count with List, Count by Entry and Count by Scan, and checks each step by reading
 * countdetail back. Every test first sets the rows it uses, because rows persist from one test to
 * the next and other tests change them. As the groups the tests pick show, id_cntdtl 1 and 2
 * belong to Footwear and id_cntdtl 3 to Accessories.
 */
namespace norvalor.Tests
{
    using Xunit;

    /// <summary>
    /// The three physical count flows through PhysicalCount. Footwear (group 1) posts differences,
    /// so its lines show their own quantity on hand; Accessories (group 2) shows the item's.
    /// </summary>
    [Collection("site")]
    public class PhysicalCountTests
    {
        private readonly Site site;

        public PhysicalCountTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Reads one countdetail row as "qohcount|countflag"; a countflag of 1 marks the row as
        /// already counted.
        /// </summary>
        private string Line(int id)
        {
            return site.Sql("select qohcount, countflag from countdetail where id_cntdtl = " + id + ";");
        }

        [Fact]
        public void CountWithListAddsOneAScanAndTheTypedQuantity()
        {
            site.Sql("update countdetail set qohcount = 0, countflag = 0 where id_cntdtl = 1;");
            Browser browser = site.SignIn().Click("Count with List");
            Assert.Equal("Accessories | Footwear", browser.Buttons);
            browser.Click("Footwear");
            Assert.Equal("ItemCount.aspx", browser.Page);

            browser.Enter("txtItemCode", "1001");
            // Each scan adds one and sets the flag, so 0|0 becomes 1|1 and then 2|1.
            Assert.Equal("1|1", Line(1));
            Assert.Contains("1001 Hunting Boot Size 10 Count: 1", browser.Text);
            browser.Enter("txtItemCode", "1001");
            Assert.Equal("2|1", Line(1));

            // The typed 3 is added to the count, 2 + 3 = 5; dlItem$ctl00$txtCount is the count box
            // of the first item in the list.
            browser.Click("Add Qty", "dlItem$ctl00$txtCount", "3");
            Assert.Equal("5|1", Line(1));
            // A quantity that is not a number is refused and leaves the row at 5|1.
            browser.Click("Add Qty", "dlItem$ctl00$txtCount", "three");
            Assert.Contains("Error: The item quantity entered was not a valid number.", browser.Text);
            Assert.Equal("5|1", Line(1));

            Assert.Equal("ChooseGroup.aspx", browser.Click("Quit").Page);
        }

        [Fact]
        public void CountByEntryAddsToACountedLineAndReplacesAnUncountedOne()
        {
            site.Sql("update countdetail set qohcount = 4, countflag = 1 where id_cntdtl = 2;"
                + "update countdetail set qohcount = 7, countflag = 0 where id_cntdtl = 1;");
            Browser browser = site.SignIn().Click("Count by Entry").Click("Footwear");

            browser.Click("Find", "txtItemCode", "1002");
            Assert.Contains("ItemCode: 1002 Wool Socks 12\" Tall Style: WS12 Class: FOOT Price: 12.5 Qoh: 38 Count: 4", browser.Text);
            // id_cntdtl 2 was counted (flag 1, count 4), so the 3 is added: 4 + 3 = 7.
            browser.Click("Commit", "txtCount", "3");
            Assert.Equal("7|1", Line(2));
            Assert.Contains("Count: 7", browser.Text);

            // id_cntdtl 1 held 7 but was not counted (flag 0), so the typed 3 replaces it and sets
            // the flag.
            browser.Click("Find", "txtItemCode", "1001").Click("Find", "txtCount", "3");
            Assert.Equal("3|1", Line(1));

            Assert.Equal("ChooseGroupEnter.aspx", browser.Click("Quit").Page);
        }

        [Fact]
        public void CountByScanCommitsOneAtOnceAndATypedQuantityAddsMore()
        {
            site.Sql("update countdetail set qohcount = 0, countflag = 0 where id_cntdtl = 3;");
            Browser browser = site.SignIn().Click("Count by Scan").Click("Accessories");

            // A scan commits a count of 1 at once, with no Commit press.
            browser.Enter("txtItemCode", "1002");
            Assert.Equal("1|1", Line(3));
            Assert.Contains("Added 1 ItemCode: 1002 Wool Socks 12\" Tall Style: WS12 Class: FOOT Price: 12.5 Qoh: 40 Count: 1", browser.Text);

            // The typed 2 is added to the 1 already committed, giving 3.
            browser.Click("Commit", "txtCount", "2");
            Assert.Equal("3|1", Line(3));
            Assert.Contains("Added 2 More", browser.Text);

            Assert.Equal("ChooseGroupScan.aspx", browser.Click("Quit").Page);
        }

        [Fact]
        public void WrongCodesAndQuantitiesAreRefused()
        {
            site.Sql("update countdetail set qohcount = 2, countflag = 1 where id_cntdtl = 2;");
            Browser browser = site.SignIn().Click("Count by Entry").Click("Footwear");
            // Item 3001 exists but has no row in the Footwear group, while 4242 does not exist at
            // all, so the two give different messages.
            Assert.Contains("Item not in your count group.", browser.Click("Find", "txtItemCode", "3001").Text);
            Assert.Contains("ERROR: ItemCode 4242 does not exist in the system.", browser.Click("Find", "txtItemCode", "4242").Text);
            Assert.Contains("No item entered", browser.Click("Find", "txtItemCode", "").Text);

            browser.Click("Find", "txtItemCode", "1002").Click("Commit", "txtCount", "x");
            Assert.Contains("Error: The item quantity entered was not a valid number.", browser.Text);
            // 12345 is also refused, and neither refusal moves id_cntdtl 2 from 2|1.
            Assert.Contains("Invalid Quantity", browser.Click("Commit", "txtCount", "12345").Text);
            Assert.Equal("2|1", Line(2));

            browser = site.SignIn().Click("Count with List").Click("Footwear").Enter("txtItemCode", "3001");
            Assert.Contains("Item not in your count group.", browser.Text);
        }
    }
}
