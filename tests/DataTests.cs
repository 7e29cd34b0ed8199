/*
 * Checks, through the pages, that the FoxPro-style queries give the right screens: vendor letter
 * buttons, blank dates and a missing season, and reading back a new order's own id. Each test
 * signs in through the shared Site, moves between pages with Browser clicks, and checks page
 * names, button captions, page text, or rows read back with Site.Sql.
 */
namespace norvalor.Tests
{
    using Xunit;

    /// <summary>
    /// The FoxPro dialect that the jobs rest on, through the pages and classes that use it.
    /// </summary>
    [Collection("site")]
    public class DataTests
    {
        private readonly Site site;

        public DataTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void VendorLettersJoinFirstAndLastNames()
        {
            Browser browser = site.SignIn().Click("Receiving").Click("New");
            Assert.Equal("FilterVendor.aspx", browser.Page);
            Assert.Equal("A | B | Z | Back", browser.Buttons);

            browser.Click("B");
            Assert.Equal("ChooseVendor.aspx", browser.Page);
            Assert.Equal("Bayou Supply | Back", browser.Buttons);
        }

        [Fact]
        public void BlankDatesAndAMissingSeasonShowAsBlanks()
        {
            // Season 0 matches no season, so the season shows blank, and itemudfd1 is shown as
            // 01/05/2027, while Date 2 stays empty and shows as / /.
            site.Sql("update item set id_season = 0, itemudfd1 = '2027-01-05' where id_item = 4;");
            Browser browser = site.SignIn().Click("Item Check").Click("Check", "txtItemCode", "3001");
            Assert.Contains("Price 6.25 Season Date 1 01/05/2027 Date 2 / /", browser.Text);
        }

        [Fact]
        public void ANewOrderReadsBackItsOwnId()
        {
            // Another user's order is inserted right after this one.
            site.Sql("create trigger other_user after insert on asnctlg when new.pono <> 'PO-OTHER' begin insert into asnctlg (id_vend, vendor, pono) values (1, 'ACME', 'PO-OTHER'); end;");
            Browser browser = site.SignIn().Click("Receiving").Click("New").Click("Z").Click("Zephyr Arms");
            browser.Click("Add", "tbPONum", "PO-LAST", "tbRefNum", "", "tbIVNum", "");
            site.Sql("drop trigger other_user;");
            string id = site.Sql("select id_asnctlg from asnctlg where pono = 'PO-LAST';");
            // The trigger inserts a PO-OTHER row right after PO-LAST, so the newest id is not this
            // order's, yet the page must show the id of the PO-LAST row.
            Assert.Equal(id + "|ZEPHYR|PO-LAST", site.Sql("select id_asnctlg, vendor, pono from asnctlg where pono = 'PO-LAST';"));
            Assert.Contains("Vend: ZEPHYR PO#: PO-LAST ID#: " + id, browser.Text);
        }
    }
}
