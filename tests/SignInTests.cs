/*
 * Covers the forms sign-in: an anonymous request is sent to Login.aspx with a ReturnUrl, and a
 * good sign-in lands on the menu, whose buttons list each job. Wrong names and wrong passwords
 * keep the visitor on Login.aspx, each with its own message.
 */
namespace norvalor.Tests
{
    using Xunit;

    /// <summary>
    /// Sign-in (Login, WLogin) and the main menu (WirelessMain, MainMenu).
    /// </summary>
    [Collection("site")]
    public class SignInTests
    {
        private readonly Site site;

        public SignInTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void AnonymousRequestGoesToLoginAndSignInLandsOnTheMenu()
        {
            Browser browser = new Browser(site.BaseUrl).Get("WirelessMain.aspx");
            Assert.Equal("Login.aspx", browser.Page);
            Assert.Contains("ReturnUrl", browser.Url);

            // An upper-case user name and a capitalised password still sign in, whereas
            // Site.SignIn uses lower case.
            browser.Click("Sign In", "txtUserName", "CLERK", "txtPassword", "Scan1");
            Assert.Equal("WirelessMain.aspx", browser.Page);
            Assert.Contains("Welcome to the store scanner", browser.Text);
            Assert.Equal("Count by Entry | Count by Scan | Count with List | Item Check | Label Check | Receive One Page | "
                + "Receive One Page by Scan | Receiving | Receiving by Scan | Register | Serial Verify", browser.Buttons);
        }

        [Fact]
        public void WrongUserNameOrPasswordIsRefused()
        {
            Browser browser = new Browser(site.BaseUrl).Get("Login.aspx");
            browser.Click("Sign In", "txtUserName", "nobody", "txtPassword", "scan1");
            Assert.Equal("Login.aspx", browser.Page);
            Assert.Contains("Invalid UserName", browser.Text);

            browser.Click("Sign In", "txtUserName", "clerk", "txtPassword", "scan2");
            Assert.Contains("Invalid Password", browser.Text);
            // A new Browser carries no cookie, so ItemChk.aspx still sends it to Login.aspx.
            Assert.Equal("Login.aspx", new Browser(site.BaseUrl).Get("ItemChk.aspx").Page);
        }

        [Fact]
        public void ChoosingAMenuEntryOpensItsPage()
        {
            Browser browser = site.SignIn().Click("Serial Verify");
            Assert.Equal("ChooseSerialGroup.aspx", browser.Page);
            Assert.Contains("Please select a group to verify.", browser.Text);
        }
    }
}
