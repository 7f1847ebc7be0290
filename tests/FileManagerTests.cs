/*
 * Drives the file pane of a compose window against real folders and files. It checks listing,
 * navigation, folder watching, attaching, zipping, password notices, opening files and writing
 * names into the body. Each test first writes files under the fixture's Files folder and then
 * calls Open, which points the default path there and composes a mail, so the pane starts in that
 * folder. Controls are reached by their designer names and read or clicked through fixture.Ui.
 * Actions that raise a message box go through fixture.Answer, which returns the text of the box it
 * answered and null when none appeared, as the Execute test relies on.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Ionic.Zip;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace OutlookFileManager.Tests
{
    /// <summary>
    /// The FileManager pane in a compose window opened as the host example opens it, shown at a new
    /// folder of files through DefaultPathForFileManager.
    /// </summary>
    [Collection("AddIn")]
    public class FileManagerTests
    {
        private readonly AddInFixture fixture;
        /// <summary>
        /// The mail, pane, list and combo fields are set only by Open, so any helper that uses them
        /// must run after Open.
        /// </summary>
        private MailItem mail;
        private FileManager pane;
        private ListView list;
        private ComboBox combo;

        public FileManagerTests(AddInFixture fixture)
        {
            this.fixture = fixture;
            fixture.Reset();
        }

        private string Files
        {
            get { return this.fixture.Files; }
        }

        /// <summary>
        /// Writes size bytes of 'x'; the default of 3 is what makes the "xxx" check after password
        /// extraction hold. The name may include a subfolder, as long as that folder already
        /// exists.
        /// </summary>
        private string File(string name, int size = 3)
        {
            string path = Path.Combine(this.Files, name);
            System.IO.File.WriteAllBytes(path, Enumerable.Repeat((byte)'x', size).ToArray());
            return path;
        }

        private void Open(string subject = "Files", params string[] recipients)
        {
            // This must be set before Compose, because the pane reads the default path when it is
            // created; setting it afterwards would leave the pane on the previous folder.
            ConfigUtil.DefaultPathForFileManager = this.Files;
            this.mail = this.fixture.Compose(subject, recipients);
            this.pane = this.fixture.Pane<FileManager>(this.mail);
            this.list = AddInFixture.Find<ListView>(this.pane, "lvw_FolderView");
            this.combo = AddInFixture.Find<ComboBox>(this.pane, "cmb_PathText");
        }

        private string[] Names()
        {
            return this.fixture.Names(this.list);
        }

        private void Select(params string[] names)
        {
            this.fixture.Select(this.list, names);
        }

        private ToolStripItem Menu(string name)
        {
            // The actions live in the list's context menu and are found by item name; a missing
            // name gives null and the next call fails.
            return this.fixture.Ui(() => this.list.ContextMenuStrip.Items[name]);
        }

        private void Click(string name)
        {
            ToolStripItem item = this.Menu(name);
            this.fixture.Ui(() => item.PerformClick());
        }

        private string[] Attached(MailItem item)
        {
            // Only file names are compared, so attaching the same file twice shows up as a
            // repeated name.
            return item.Attachments.Cast<Attachment>().Select(a => a.FileName).ToArray();
        }

        [Fact]
        public void BrowseListsFoldersFirstWithoutHiddenFilesOrLinksAndWalksTheFolders()
        {
            Directory.CreateDirectory(Path.Combine(this.Files, "z"));
            this.File(Path.Combine("z", "inner.txt"));
            this.File("a.txt");
            this.File(".hidden");
            this.File("x.lnk");
            this.Open();
            // Folders come before files, and both the dot-file and the .lnk file are left out of
            // the listing.
            Assert.Equal(new[] { "z", "a.txt" }, this.Names());

            this.Select("z");
            // Return on a selected folder enters it, and the combo then shows the full path of
            // that folder.
            this.fixture.Ui(() => AddInFixture.Type(this.list, Keys.Return));
            Assert.Equal(new[] { "inner.txt" }, this.Names());
            Assert.Equal(Path.Combine(this.Files, "z"), this.fixture.Ui(() => this.combo.Text));

            // Back returns to the parent folder; double-click below must behave like Return.
            this.fixture.Ui(() => AddInFixture.Type(this.list, Keys.Back));
            Assert.Equal(new[] { "z", "a.txt" }, this.Names());

            this.Select("z");
            this.fixture.DoubleClick(this.list);
            Assert.Equal(new[] { "inner.txt" }, this.Names());
        }

        [Fact]
        public void TheComboGoesToATypedPathOrSpecialFolderOffersTheBookmarksAndSaysWhatIsNotFound()
        {
            // A file is placed on the fixture's Desktop so that typing the special folder name
            // "Desktop" can be proved to land there.
            System.IO.File.WriteAllText(Path.Combine(this.fixture.Desktop, "desk.txt"), "d");
            // The bookmark setting is split on ';' and offered as combo items in the same order.
            ConfigUtil.DefaultPathListForFileManager = "/a;/b";
            this.Open();
            Assert.Equal(new object[] { "/a", "/b" }, this.fixture.Ui(() => this.combo.Items.Cast<object>().ToArray()));

            // Navigation happens on key-up of Return in the combo, so the test raises OnKeyUp
            // directly after setting the text.
            this.fixture.Ui(() => { this.combo.Text = "Desktop"; AddInFixture.Raise(this.combo, "OnKeyUp", new KeyEventArgs(Keys.Return)); });
            Assert.Contains("desk.txt", this.Names());

            this.File("b.txt");
            this.fixture.Ui(() => { this.combo.Text = this.Files; AddInFixture.Raise(this.combo, "OnKeyUp", new KeyEventArgs(Keys.Return)); });
            Assert.Equal(new[] { "b.txt" }, this.Names());

            string missing = Path.Combine(this.Files, "missing");
            string message = this.fixture.Answer(DialogResult.OK, () => { this.combo.Text = missing; AddInFixture.Raise(this.combo, "OnKeyUp", new KeyEventArgs(Keys.Return)); });
            // A path that does not exist produces "Not found. [path]" and leaves the list on the
            // folder it showed before.
            Assert.Equal("Not found. [" + missing + "]", message);
            Assert.Equal(new[] { "b.txt" }, this.Names());
        }

        /// <summary>
        /// setfsuid is a Linux libc call that changes the filesystem user of the calling thread
        /// only, so it affects the pane only if Answer runs the action on the thread that lists
        /// folders.
        /// </summary>
        [DllImport("libc")]
        private static extern int setfsuid(int fsuid);

        [DllImport("libc")]
        private static extern int chmod(string path, int mode);

        [Fact]
        public void AFileCreatedInTheShownFolderAppearsByItselfWhileAPathIsTypedAndAfterAFolderFailedToOpen()
        {
            string locked = Path.Combine(this.Files, "locked");
            Directory.CreateDirectory(locked);
            // Mode 0 takes every permission away, but the test runs as root, which can still list
            // the folder; that is why listing is later done under another user.
            chmod(locked, 0);
            this.Open();
            this.File("new.txt");
            // The file is created after the pane is open, so it can appear only through the pane
            // watching its folder; Wait must return true before it gives up.
            Assert.True(this.fixture.Wait(() => this.Names().Contains("new.txt")));

            // Half-typed text in the combo must not stop the watcher from refreshing the list.
            this.fixture.Ui(() => this.combo.Text = "half typed");
            this.File("typed.txt");
            Assert.True(this.fixture.Wait(() => this.Names().Contains("typed.txt")));

            // The UI thread reads files as a user without rights, so the folder can't be listed;
            // the log goes to a folder that user may write.
            string logFolder = ConfigUtil.FilePath;
            ConfigUtil.FilePath = this.Files;
            // 511 is octal 777, so every user may enter and write this folder, which lets the log
            // be written while the lower-rights user is active.
            chmod(this.Files, 511);
            this.Select("locked");
            string message = this.fixture.Answer(DialogResult.OK, () =>
            {
                // Both the double-click and the folder listing it triggers happen under user
                // 65534, and the finally block restores root even if the click throws, so later
                // steps and tests keep full rights.
                setfsuid(65534);
                try
                {
                    this.fixture.DoubleClick(this.list);
                }
                finally
                {
                    setfsuid(0);
                }
            });
            // The log path and the locked folder's mode (493 is octal 755) are put back before the
            // asserts, so a failing assert cannot leave them changed.
            ConfigUtil.FilePath = logFolder;
            chmod(locked, 493);
            Assert.Contains("denied", message);
            // Watching must carry on after a folder failed to open, still showing files created in
            // the folder shown before.
            this.File("after.txt");
            Assert.True(this.fixture.Wait(() => this.Names().Contains("after.txt")));
        }

        [Fact]
        public void SelectingAFileShowsItsInformationAndAnAttachedFileIsMarked()
        {
            // The two sizes exercise the unit choice: 512 bytes shows as "512.0 Byte", and 2048
            // bytes is 2048 / 1024 = 2, shown as "2.0 KB".
            this.File("a.txt", 512);
            this.File("b.txt", 2048);
            this.Open();

            this.Select("a.txt");
            // The expected label is a blank line, then the last write time in yyyy/MM/dd HH:mm:ss,
            // then the size, each on its own line.
            string date = System.IO.File.GetLastWriteTime(Path.Combine(this.Files, "a.txt")).ToString("yyyy/MM/dd HH:mm:ss");
            Assert.Equal(Environment.NewLine + "LastWriteTime:" + date + Environment.NewLine + "Size:512.0 Byte", this.fixture.Ui(() => AddInFixture.Find<Label>(this.pane, "lbl_Infomation").Text));
            // For a file that is not attached, only the attach action is offered; un-attach is
            // hidden.
            Assert.True(this.Menu("AttachmentsToolStripMenuItem").Available);
            Assert.False(this.Menu("UnAttachmentstoolStripMenuItem").Available);

            // The attachment is added through Outlook rather than the pane, so the marking below
            // shows that the pane checks the mail's attachments when a file is selected.
            this.mail.Attachments.Add(Path.Combine(this.Files, "b.txt"));
            this.Select("b.txt");
            string text = this.fixture.Ui(() => AddInFixture.Find<Label>(this.pane, "lbl_Infomation").Text);
            Assert.Contains("Size:2.0 KB", text);
            Assert.EndsWith("<<Attachment File>>", text);
            Assert.Equal(Color.DarkOrange, this.fixture.Ui(() => this.list.SelectedItems[0].BackColor));
            Assert.True(this.Menu("UnAttachmentstoolStripMenuItem").Available);
            Assert.False(this.Menu("AttachmentsToolStripMenuItem").Available);
            // An attached file swaps attach for un-attach and also hides the archive action.
            Assert.False(this.Menu("ArchiveAttachmentsToolStripMenuItem").Available);
        }

        [Fact]
        public void AttachmentsPutsTheSelectedFilesOnTheOpenMail()
        {
            this.File("a.txt");
            this.File("b.txt");
            this.Open();
            this.Select("a.txt", "b.txt");
            this.Click("AttachmentsToolStripMenuItem");
            Assert.Equal(new[] { "a.txt", "b.txt" }, this.Attached(this.mail).OrderBy(n => n));
            // Row 0 is a.txt; after attaching, its row turns dark orange just like a file that was
            // attached from outside.
            Assert.Equal(Color.DarkOrange, this.fixture.Ui(() => this.list.Items[0].BackColor));
        }

        [Fact]
        public void ArchiveAttachmentsZipsEachFileAndFolderBesideItWithShiftJisNamesAndAttachesThem()
        {
            // A non-ASCII file name and a folder are used, so both the name encoding and the
            // zipping of a folder are checked.
            this.File("日本.txt");
            Directory.CreateDirectory(Path.Combine(this.Files, "d"));
            this.File(Path.Combine("d", "inner.txt"));
            this.Open();
            this.Select("日本.txt", "d");
            this.Click("ArchiveAttachmentsToolStripMenuItem");

            // Each archive is written beside its source as name plus ".zi_". Ordinal ordering
            // keeps "d" ahead of the non-ASCII name whatever the culture.
            Assert.Equal(new[] { "d.zi_", "日本.txt.zi_" }, this.Attached(this.mail).OrderBy(n => n, StringComparer.Ordinal));
            Encoding shiftJis = Encoding.GetEncoding("Shift_JIS");
            using (ZipFile zip = ZipFile.Read(Path.Combine(this.Files, "d.zi_")))
            {
                // The folder's archive holds its contents at the root, as "inner.txt" with no "d/"
                // prefix.
                Assert.Equal(new[] { "inner.txt" }, zip.EntryFileNames);
            }
            // The entry name comes back right only when the archive is read as Shift_JIS, and the
            // raw-byte check below confirms that the stored name bytes are Shift_JIS.
            using (ZipFile zip = ZipFile.Read(Path.Combine(this.Files, "日本.txt.zi_"), new ReadOptions { Encoding = shiftJis }))
            {
                Assert.Equal(new[] { "日本.txt" }, zip.EntryFileNames);
            }
            string raw = shiftJis.GetString(System.IO.File.ReadAllBytes(Path.Combine(this.Files, "日本.txt.zi_")));
            Assert.Contains("日本.txt", raw);
        }

        [Fact]
        public void APasswordArchiveOpensOnlyWithThePasswordThatANewNoticeMailToTheSameRecipientsCarries()
        {
            // The rule key "invoice" must match the subject "Invoice 12" despite the different
            // case. It gives a password of the date as yyyyMMdd, a '-', and ten more characters.
            ConfigUtil.PasswordListForFileManager = "invoice=#ymd#-#rnd#";
            this.File("a.txt");
            this.Open("Invoice 12", "Ann Baker <ann@example.net>");
            // The CC recipient is added after composing, to show that the notice copies recipients
            // as they are when the action runs.
            this.mail.Recipients.Add("bob@example.com").Type = (int)OlMailRecipientType.olCC;
            this.Select("a.txt");
            this.Click("AddPassWordArchiveAttachmentsToolStripMenuItem");

            Assert.Equal(new[] { "a.txt.zi_" }, this.Attached(this.mail));
            // The password action attaches the archive to this mail and then opens a second,
            // unsent mail, which becomes the active inspector.
            MailItem notice = this.fixture.Ui(() => (MailItem)this.fixture.Outlook.ActiveInspector().CurrentItem);
            Assert.NotSame(this.mail, notice);
            Assert.Equal("Password:Invoice 12", notice.Subject);
            Assert.False(notice.Sent);
            // The To field shows only the display name, while the recipient keeps the original
            // address.
            Assert.Equal("Ann Baker", notice.To);
            Assert.Equal("bob@example.com", notice.CC);
            Assert.Equal("ann@example.net", notice.Recipients.Cast<Recipient>().First().Address);
            // The body must be exactly two lines, the password in brackets and then the archive
            // name in brackets, with either line ending accepted.
            Match body = Regex.Match(notice.Body, @"^Password=\[(.*)\]\r?\nFile=\[a\.txt\.zi_\]$");
            Assert.True(body.Success, notice.Body);
            string password = body.Groups[1].Value;
            Assert.Matches("^" + DateTime.Now.ToString("yyyyMMdd") + "-.{10}$", password);

            using (ZipFile zip = ZipFile.Read(Path.Combine(this.Files, "a.txt.zi_")))
            {
                // Extracting without a password must fail with BadPasswordException, which proves
                // the entry is encrypted.
                Assert.Throws<BadPasswordException>(() => zip[0].Extract(new MemoryStream()));
                MemoryStream content = new MemoryStream();
                zip[0].ExtractWithPassword(content, password);
                Assert.Equal("xxx", Encoding.ASCII.GetString(content.ToArray()));
            }
        }

        [Fact]
        public void UnAttachmentsAndTheDeleteKeyAfterOkRemoveTheSelectedFilesAttachments()
        {
            this.File("a.txt");
            this.File("b.txt");
            this.Open();
            this.mail.Attachments.Add(Path.Combine(this.Files, "a.txt"));
            this.mail.Attachments.Add(Path.Combine(this.Files, "b.txt"));
            // a.txt is attached twice, so removing it must take out every attachment with that
            // name, not only the first one.
            this.mail.Attachments.Add(Path.Combine(this.Files, "a.txt"));

            this.Select("a.txt");
            this.Click("UnAttachmentstoolStripMenuItem");
            Assert.Equal(new[] { "b.txt" }, this.Attached(this.mail));

            this.Select("b.txt");
            // The Delete key asks for confirmation, and Cancel leaves the attachments untouched.
            Assert.Equal("Delete Attachments ?", this.fixture.Answer(DialogResult.Cancel, () => AddInFixture.Type(this.list, Keys.Delete)));
            Assert.Equal(new[] { "b.txt" }, this.Attached(this.mail));

            this.Select("b.txt");
            Assert.Equal("Delete Attachments ?", this.fixture.Answer(DialogResult.OK, () => AddInFixture.Type(this.list, Keys.Delete)));
            Assert.Empty(this.Attached(this.mail));
        }

        [Fact]
        public void ExecuteOpensTheFileWithItsProgramUnlessItIsOverTenMebibytes()
        {
            // A fake xdg-open placed first on PATH writes the path it receives into "opened", so
            // the test sees which file the pane asked the system to open.
            string bin = Path.Combine(this.Files, "bin");
            Directory.CreateDirectory(bin);
            string opened = Path.Combine(this.Files, "opened");
            System.IO.File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > '" + opened + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                string small = this.File("small.txt");
                // 10485761 bytes is 10 × 1048576 + 1, one byte over 10 MiB and the smallest size
                // that must be refused.
                this.File("big.bin", 10485761);
                this.Open();

                this.Select("big.bin");
                Assert.Equal("File size is big.", this.fixture.Answer(DialogResult.OK, () => this.Menu("ExecuteToolStripMenuItem").PerformClick()));

                this.Select("small.txt");
                // No message box appears for a file under the limit; the fake opener runs in its
                // own process, so its output is waited for.
                Assert.Null(this.fixture.Answer(DialogResult.OK, () => this.Menu("ExecuteToolStripMenuItem").PerformClick()));
                Assert.True(this.fixture.Wait(() => System.IO.File.Exists(opened)));
                Assert.Equal(small, System.IO.File.ReadAllText(opened).Trim());
            }
            finally
            {
                // PATH is restored in finally so a failed assert does not leave the fake opener in
                // place for other tests.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void WriteFileListInBodyPutsTheSelectedNamesBeforeTheBody()
        {
            this.File("a.txt");
            this.File("b.txt");
            this.Open();
            this.mail.Body = "old";
            this.Select("a.txt", "b.txt");
            this.Click("writeFileListInBodyToolStripMenuItem");
            string[] lines = this.mail.Body.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // The names come one per line ahead of the old body. Only the first two lines are
            // sorted, because the test does not fix the order in which selected names are written.
            Assert.Equal(new[] { "a.txt", "b.txt", "old" }, lines.Take(2).OrderBy(n => n).Concat(lines.Skip(2)));
        }
    }
}
