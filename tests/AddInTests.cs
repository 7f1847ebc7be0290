/*
 * Checks what the add-in leaves behind at startup and what it adds to a new compose window. The
 * settings item is saved in the Inbox, and the window gets two panes. The fixture is shared
 * through the "AddIn" collection, so these tests never run alongside the other pane tests.
 */
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace OutlookFileManager.Tests
{
    [Collection("AddIn")]
    public class AddInTests
    {
        private readonly AddInFixture fixture;

        public AddInTests(AddInFixture fixture)
        {
            this.fixture = fixture;
            // xUnit builds a new instance for every test, so this Reset runs before each test and
            // every test starts from the same Outlook state.
            fixture.Reset();
        }

        [Fact]
        public void StartupStoresTheDefaultSettingsAndANewMailGetsBothPanes()
        {
            // The settings live in a storage item of the Inbox that is looked up by subject, and
            // Saved being true shows that startup has already persisted it.
            StorageItem storage = this.fixture.StartSession.GetDefaultFolder(OlDefaultFolders.olFolderInbox).GetStorage(ConfigUtil.OUTLOOK_FILEMANAGER_CONFIG, OlStorageIdentifierType.olIdentifyBySubject);
            Assert.True(storage.Saved);
            // Each expected value matches the property name at the same position: both panes
            // switched on, the fixture's Desktop as default path, 50 as item cap, and empty
            // bookmark and password lists.
            Assert.Equal(
                new object[] { true, true, this.fixture.Desktop, 50, string.Empty, string.Empty },
                new[] { ConfigUtil.IS_USE_FILEMANAGER, ConfigUtil.IS_USE_MAILMANAGER, ConfigUtil.DEFAULT_PATH_FOR_FILEMANAGER, ConfigUtil.MAX_ITEM_COUNT_FOR_MAILMANAGER, ConfigUtil.DEFAULT_PATH_LIST_FOR_FILEMANAGER, ConfigUtil.PASSWORD_LIST_FOR_FILEMANAGER }.Select(name => (object)storage.UserProperties.Find(name).Value));

            MailItem mail = this.fixture.Compose("Hello", "ann@example.net");

            // Order is asserted too: the file pane must come before the mail pane.
            Assert.Equal(new[] { CommonUtil.NAME_FILEMANAGER, CommonUtil.NAME_MAILMANAGER }, this.fixture.Panes(mail).Select(p => p.Title));
            Assert.True(this.fixture.Ui(() => this.fixture.Panes(mail).All(p => p.Visible && p.Control.Visible)));
        }
    }
}
