/*
 * Drives the settings window as a user does. Typing "magic" and Enter in either pane's list opens
 * a ConfigList. Tests edit its grid's Value cells and click Save, which writes typed values into
 * the storage item's user properties. Each test resets the shared fixture and reloads ConfigUtil,
 * so it starts from the stored defaults. The tests then check that Load reads the saved values
 * back, that the next compose window follows them, that an unparsable value stores nothing, and
 * that errors and Load write time-stamped lines to the log.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace OutlookFileManager.Tests
{
    /// <summary>The settings window, the settings in the storage item, and the log.</summary>
    [Collection("AddIn")]
    public class SettingsTests
    {
        private readonly AddInFixture fixture;

        public SettingsTests(AddInFixture fixture)
        {
            this.fixture = fixture;
            fixture.Reset();
            // Load runs after Reset so that ConfigUtil's static values match the freshly reset
            // storage item.
            ConfigUtil.Load();
        }

        /// <summary>Types magic and Enter in the list, as the pane's KeyUp handler reads them.</summary>
        private ConfigList Magic(Control list)
        {
            return this.fixture.Ui(() =>
            {
                AddInFixture.Type(list, Keys.M, Keys.A, Keys.G, Keys.I, Keys.C, Keys.Return);
                // Returns the most recently opened ConfigList, or null if the keys opened none.
                return System.Windows.Forms.Application.OpenForms.OfType<ConfigList>().LastOrDefault();
            });
        }

        private ConfigList OpenSettings()
        {
            MailItem mail = this.fixture.Compose("Settings");
            return this.Magic(AddInFixture.Find<ListView>(this.fixture.Pane<FileManager>(mail), "lvw_FolderView"));
        }

        /// <summary>Edits the grid's Value cells as a user does; returns the save button.</summary>
        private Button Edit(ConfigList settings, params string[] keyValues)
        {
            return this.fixture.Ui(() =>
            {
                DataGridView grid = AddInFixture.Find<DataGridView>(settings, "ConfigGridView");
                for (int i = 0; i < keyValues.Length; i += 2)
                {
                    // Single throws unless exactly one row has this key, so keys must match the
                    // row names exactly.
                    DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[ConfigUtil.KEY].Value == keyValues[i]);
                    // The edit goes through the grid's editing control and is committed by
                    // EndEdit, the same path a typed edit takes, instead of setting the cell value
                    // directly.
                    grid.CurrentCell = row.Cells[ConfigUtil.VALUE];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = keyValues[i + 1];
                    grid.EndEdit();
                }
                return AddInFixture.Find<Button>(settings, "SaveButton");
            });
        }

        private object Stored(string name)
        {
            return this.fixture.Storage.UserProperties.Find(name).Value;
        }

        [Fact]
        public void MagicAndEnterInEitherPaneOpenTheSixSettings()
        {
            MailItem mail = this.fixture.Compose("Settings");
            // Covers both the FileManager folder list and the MailManager items view.
            foreach (Control list in new Control[] { AddInFixture.Find<ListView>(this.fixture.Pane<FileManager>(mail), "lvw_FolderView"), AddInFixture.Find<ListView>(this.fixture.Pane<MailManager>(mail), "OutlookItemsView") })
            {
                ConfigList settings = this.Magic(list);
                Assert.NotNull(settings);
                // Fixes the order and defaults of the six rows. The default path is the fixture's
                // desktop, and both lists start empty.
                Assert.Equal(
                    new[] { "IsUseFileManager=True", "IsUseMailManager=True", "DefaultPathForFileManager=" + this.fixture.Desktop, "MaxItemCountForMailManager=50", "DefaultPathListForFileManager=", "PasswordListForFileManager=" },
                    this.fixture.Ui(() => AddInFixture.Find<DataGridView>(settings, "ConfigGridView").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "=" + r.Cells[1].Value).ToArray()));
                // Closing the window here means the next pass finds its own new window with
                // LastOrDefault.
                this.fixture.Ui(() => settings.Close());
            }
        }

        [Fact]
        public void SavedSettingsAreStoredReadBackAndFollowedByTheNextComposeWindow()
        {
            Button save = this.Edit(this.OpenSettings(), ConfigUtil.MAX_ITEM_COUNT_FOR_MAILMANAGER, "2", ConfigUtil.PASSWORD_LIST_FOR_FILEMANAGER, "invoice=#ymd#", ConfigUtil.IS_USE_MAILMANAGER, "False", ConfigUtil.DEFAULT_PATH_FOR_FILEMANAGER, this.fixture.Files);
            this.fixture.Ui(() => save.PerformClick());
            Assert.True(this.fixture.Storage.Saved);
            // The count is stored as the int 2 and the flag as the bool false, not as the text
            // that was typed.
            Assert.Equal(new object[] { 2, "invoice=#ymd#", false, this.fixture.Files }, new[] { ConfigUtil.MAX_ITEM_COUNT_FOR_MAILMANAGER, ConfigUtil.PASSWORD_LIST_FOR_FILEMANAGER, ConfigUtil.IS_USE_MAILMANAGER, ConfigUtil.DEFAULT_PATH_FOR_FILEMANAGER }.Select(this.Stored));

            // These lines overwrite the statics with other values first, so the asserts after Load
            // pass only if Load reads from storage.
            ConfigUtil.MaxItemCountForMailManager = 50;
            ConfigUtil.PasswordListForFileManager = string.Empty;
            ConfigUtil.IsUseMailManager = true;
            ConfigUtil.DefaultPathForFileManager = string.Empty;
            ConfigUtil.Load();
            Assert.Equal(2, ConfigUtil.MaxItemCountForMailManager);
            Assert.Equal("invoice=#ymd#", ConfigUtil.PasswordListForFileManager);

            MailItem next = this.fixture.Compose("Next");
            // With IsUseMailManager saved as False, a new compose window gets only the file
            // manager pane.
            Assert.Equal(new[] { CommonUtil.NAME_FILEMANAGER }, this.fixture.Panes(next).Select(p => p.Title));
            // The path box of the new pane starts at the saved default path.
            Assert.Equal(this.fixture.Files, this.fixture.Ui(() => AddInFixture.Find<ComboBox>(this.fixture.Pane<FileManager>(next), "cmb_PathText").Text));
        }

        [Fact]
        public void AValueThatDoesNotParseShowsTheErrorAndStoresNothing()
        {
            // The password edit is valid but "abc" cannot be parsed as a count. Answer clicks OK
            // on the error dialog and returns its text, which includes the stack trace.
            Button save = this.Edit(this.OpenSettings(), ConfigUtil.PASSWORD_LIST_FOR_FILEMANAGER, "x=#rnd#", ConfigUtil.MAX_ITEM_COUNT_FOR_MAILMANAGER, "abc");
            string message = this.fixture.Answer(DialogResult.OK, () => save.PerformClick());
            Assert.Contains("StackTrace", message);
            // The item reports itself saved, yet both keys keep their defaults, so the valid
            // password edit is not stored either.
            Assert.True(this.fixture.Storage.Saved);
            Assert.Equal(50, this.Stored(ConfigUtil.MAX_ITEM_COUNT_FOR_MAILMANAGER));
            Assert.Equal(string.Empty, this.Stored(ConfigUtil.PASSWORD_LIST_FOR_FILEMANAGER));
        }

        [Fact]
        public void TheLogGetsTimeStampedLinesFromLoadAndFromEveryReportedError()
        {
            string log = Path.Combine(ConfigUtil.FilePath, LogUtil.LOG_FILE_NAME);
            // The GUIDs make these lines unique, so matches cannot come from earlier runs.
            string quiet = "quiet " + Guid.NewGuid();
            string shown = "shown " + Guid.NewGuid();
            // Passing false shows no dialog, which is why nothing is answered here, but the error
            // is still logged.
            CommonUtil.ShowSystemErrorMessange(new InvalidOperationException(quiet), false);
            Assert.StartsWith(shown, this.fixture.Answer(DialogResult.OK, () => CommonUtil.ShowSystemErrorMessange(new InvalidOperationException(shown))));

            string[] lines = File.ReadAllLines(log);
            // This line comes from the Load in the constructor: a "yyyy/MM/dd HH:mm:ss" stamp,
            // then ConfigUtil.FilePath.
            Assert.Contains(lines, l => Regex.IsMatch(l, @"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d " + Regex.Escape(ConfigUtil.FilePath) + "$"));
            Assert.Contains(lines, l => Regex.IsMatch(l, @"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d " + quiet + "$"));
            // For the error that was shown, only the end of the line is checked.
            Assert.Contains(lines, l => l.EndsWith(" " + shown));
        }
    }
}
