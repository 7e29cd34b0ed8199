/*
 * Checks item lookup on the Item Check and Label Check pages: the fields shown for a known code,
 * the label type, a code typed in lowercase, and the error for a code that does not exist.
 */
namespace norvalor.Tests
{
    using Xunit;

    /// <summary>
    /// Item check (ItemChk) and label check (QueueLabel), both through ItemCheck.CheckItem.
    /// </summary>
    [Collection("site")]
    public class ItemCheckTests
    {
        private readonly Site site;

        public ItemCheckTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void ItemCheckShowsTheConfiguredFields()
        {
            Browser browser = site.SignIn().Click("Item Check");
            browser.Click("Check", "txtItemCode", "1001");
            Assert.Contains("Item 1001 Desc Hunting Boot Price 89.99 Season Fall 2026 Date 1 03/15/2026 Date 2 / /", browser.Text);
            // QOH is not one of the fields this page shows, so its label must be absent.
            Assert.DoesNotContain("QOH", browser.Text);

            Assert.Equal("WirelessMain.aspx", browser.Click("Home").Page);
        }

        [Fact]
        public void LabelCheckShowsTheLabelTypeAndFindsALowercaseCode()
        {
            Browser browser = site.SignIn().Click("Label Check");
            browser.Click("Check", "txtItemCode", "upc0001001");
            Assert.Contains("SHELF Item 1001 Desc Hunting Boot", browser.Text);
        }

        [Fact]
        public void AnUnknownCodeShowsTheError()
        {
            Browser browser = site.SignIn().Click("Item Check");
            browser.Click("Check", "txtItemCode", "9999");
            Assert.Contains("ERROR: ItemCode 9999 does not exist in the system.", browser.Text);

            // The leading space is kept, so " 1001" matches no item; the message is checked in
            // Html, where the two spaces before 1001 are kept as they are.
            browser = site.SignIn().Click("Label Check").Click("Check", "txtItemCode", " 1001");
            Assert.Contains("ERROR: ItemCode  1001 does not exist in the system.", browser.Html);
        }
    }
}
