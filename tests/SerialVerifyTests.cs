/*
 * Checks serial verification against the shared site database; each test first sets the rows it
 * needs with site.Sql, so earlier tests in the collection don't decide the outcome. A verify posts
 * a log number on SrlVerify.aspx for the chosen group. The test then reads serialverify, serial
 * and auditserial back through sqlite3 to see what was stamped. Expected dates are built from
 * DateTime.Today in the format each store uses: yyyy-MM-dd in the tables and MM/dd/yyyy for the
 * audit's new value.
 */
namespace norvalor.Tests
{
    using System;
    using Xunit;

    /// <summary>
    /// Serial verification through SerialVerify: group Rifles holds log numbers 101 (not counted),
    /// 102 (counted before) and 103 (sold); 201 belongs to Handguns.
    /// </summary>
    [Collection("site")]
    public class SerialVerifyTests
    {
        private readonly Site site;

        public SerialVerifyTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void AFirstCountStampsTheSerialTablesAndTheAudit()
        {
            // Resets 101 to uncounted with an old count date in both tables and clears the audit
            // rows with id_serial 1, so the one audit row read below is the one this count writes.
            site.Sql("update serialverify set countflag = 0, cntdate = '2026-01-10' where logno = 101;"
                + "update serial set cntdate = '2026-01-10' where logno = 101; delete from auditserial where id_serial = 1;");
            Browser browser = site.SignIn().Click("Serial Verify").Click("Rifles");
            Assert.Equal("SrlVerify.aspx", browser.Page);

            browser.Click("Verify", "txtLogNo", "101");
            Assert.EndsWith("Enter the log number Log # 101 Serial SN-101 2001 Rifle .308 Bolt Action", browser.Text);
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            Assert.Equal("1|" + today, site.Sql("select countflag, cntdate from serialverify where logno = 101;"));
            Assert.Equal(today, site.Sql("select cntdate from serial where logno = 101;"));
            // The previous value is asserted unpadded (M/d/yyyy), while the new one uses
            // MM/dd/yyyy, matching how each is written.
            Assert.Equal("LantaLor|CNTDATE|Counted Date|C|1/10/2026|" + DateTime.Today.ToString("MM/dd/yyyy"),
                site.Sql("select user, field, fieldcap, fieldtype, prevvalue, newvalue from auditserial where id_serial = 1;"));

            Assert.Equal("ChooseSerialGroup.aspx", browser.Click("Quit").Page);
        }

        [Fact]
        public void ANeverCountedSerialGetsItsFirstCountDate()
        {
            // A null count date yields an audit row with an empty previous value, which shows as
            // nothing before the '|'.
            site.Sql("update serialverify set countflag = 0, cntdate = null where logno = 101; delete from auditserial where id_serial = 1;");
            Browser browser = site.SignIn().Click("Serial Verify").Click("Rifles").Click("Verify", "txtLogNo", "101");
            Assert.EndsWith("Enter the log number Log # 101 Serial SN-101 2001 Rifle .308 Bolt Action", browser.Text);
            Assert.Equal("1|" + DateTime.Today.ToString("yyyy-MM-dd"), site.Sql("select countflag, cntdate from serialverify where logno = 101;"));
            Assert.Equal("|" + DateTime.Today.ToString("MM/dd/yyyy"), site.Sql("select prevvalue, newvalue from auditserial where id_serial = 1;"));
        }

        [Fact]
        public void CountedSoldAndUnknownLogNumbersAreTold()
        {
            // 102 and 103 are given different count dates, so each message can be told apart by
            // its date.
            site.Sql("update serialverify set countflag = 1, cntdate = '2026-06-01' where logno = 102;"
                + "update serialverify set countflag = 1, cntdate = '2026-02-01' where logno = 103;");
            Browser browser = site.SignIn().Click("Serial Verify").Click("Rifles");
            Assert.Contains("Log # 102 has already been counted on 6/1/2026", browser.Click("Verify", "txtLogNo", "102").Text);
            Assert.Contains("Log # 103 has already been counted on 2/1/2026 and is marked sold", browser.Click("Verify", "txtLogNo", "103").Text);
            Assert.Contains("ERROR: Log Number 201 does not exist in this serial group.", browser.Click("Verify", "txtLogNo", "201").Text);
            // 201 belongs to another group; its count date staying at the value set up for it
            // shows the refused verify wrote nothing.
            Assert.Equal("2026-01-10", site.Sql("select cntdate from serialverify where logno = 201;"));
            Assert.Contains("No log number entered", browser.Click("Verify", "txtLogNo", "").Text);
            // A letter O in place of a zero must fail the whole-number check rather than be read
            // as 101.
            Assert.Contains("ERROR: Log Number must be a whole number.", browser.Click("Verify", "txtLogNo", "1O1").Text);

            // With the count flag cleared, 103 is reported only as sold, without the
            // already-counted text.
            site.Sql("update serialverify set countflag = 0 where logno = 103;");
            Assert.Contains("Log # 103 is marked sold", browser.Click("Verify", "txtLogNo", "103").Text);
        }
    }
}
