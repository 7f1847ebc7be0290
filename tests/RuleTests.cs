/*
 * Checks three rules in the add-in's static helpers: how byte sizes are formatted, how a zip
 * password is picked from the configured list, and when there is no open mail to return. The class
 * belongs to the "AddIn" xUnit collection, so it shares one fixture with the other classes in that
 * collection and does not run in parallel with them.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace OutlookFileManager.Tests
{
    /// <summary>The rules that the panes' jobs rest on.</summary>
    [Collection("AddIn")]
    public class RuleTests
    {
        private readonly AddInFixture fixture;

        public RuleTests(AddInFixture fixture)
        {
            this.fixture = fixture;
            // xUnit builds a new instance for every test, so this reset runs before each test.
            fixture.Reset();
        }

        [Fact]
        public void SizesSwitchUnitAtAThousandOfTheLowerUnit()
        {
            Assert.Equal(string.Empty, CommonUtil.GetSize(0));
            Assert.Equal("999.0 Byte", CommonUtil.GetSize(999));
            Assert.Equal("1.0 KB", CommonUtil.GetSize(1000));
            // 1024000 is 1000 × 1024, so the unit switches to MB at a thousand KB, not at 1024 KB.
            Assert.Equal("1.0 MB", CommonUtil.GetSize(1024000));
            Assert.Equal("1.0 GB", CommonUtil.GetSize(1048576000));
        }

        [Fact]
        public void ThePasswordFollowsTheFirstMatchingWellFormedEntryElseTheDate()
        {
            // "x" has no '=' and "=a" has an empty key, so both are skipped. "Monthly REPORT"
            // matches "report" with case ignored, and that entry wins over "rep" because it comes
            // first. "a x" matches no key, so the date is used.
            ConfigUtil.PasswordListForFileManager = "x;=a;report=#YMDHMS#;rep=#ymd#;twice=#rnd#-#rnd#";
            Assert.Matches(@"^\d{14}$", ZipUtil.CreatePassword("Monthly REPORT"));
            Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), ZipUtil.CreatePassword("rep"));
            Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), ZipUtil.CreatePassword("a x"));
            string[] random = ZipUtil.CreatePassword("twice").Split('-');
            Assert.Equal(10, random[0].Length);
            // Both #rnd# tokens are replaced with the same 10-character string.
            Assert.Equal(random[0], random[1]);
        }

        [Fact]
        public void TheOpenMailIsNullWithoutAWindowOrWhenTheWindowHoldsNoMail()
        {
            Assert.Null(CommonUtil.GetCurrentMailItem());
            AppointmentItem appointment = (AppointmentItem)this.fixture.Outlook.CreateItem(OlItemType.olAppointmentItem);
            // An appointment window is open but holds no mail, so the lookup must still return
            // null.
            this.fixture.Ui(() => appointment.Display());
            Assert.Null(this.fixture.Ui(() => CommonUtil.GetCurrentMailItem()));
        }
    }
}
