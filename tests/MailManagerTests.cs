/*
 * Drives the mail pane of a compose window over a prepared Inbox. The Inbox holds a subfolder with
 * one mail and three mails, m1 to m3, oldest first. The tests check folder browsing, the item
 * counts, the detail lines shown for mails and appointments, opening items, and adding addresses
 * from the details to the open mail. They also call MailUtil directly to check how addresses are
 * read from internet headers, including encoded names. The constructor resets the shared fixture
 * and rebuilds this mailbox before each test; Open then composes the reply and looks up the pane's
 * controls by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace OutlookFileManager.Tests
{
    /// <summary>
    /// The MailManager pane in a compose window opened as the host example opens it, on an Inbox
    /// with a subfolder and three mails, oldest first.
    /// </summary>
    [Collection("AddIn")]
    public class MailManagerTests
    {
        private readonly AddInFixture fixture;
        /// <summary>
        /// received[0] to received[2] are m1 to m3; tests change them before Open so the pane reads
        /// the changed values.
        /// </summary>
        private readonly MailItem[] received;
        private MailItem mail;
        private MailManager pane;
        private ListView list;
        private ListBox detail;

        public MailManagerTests(AddInFixture fixture)
        {
            this.fixture = fixture;
            fixture.Reset();
            fixture.Receive(fixture.Inbox.Folders.Add("Sub"), "s1", "kim@example.org", "me@example.com");
            this.received = new[]
            {
                fixture.Receive(fixture.Inbox, "m1", "carol@example.com", "Me <me@example.com>", "ann@example.net"),
                fixture.Receive(fixture.Inbox, "m2", "dave@example.com", "me@example.com"),
                fixture.Receive(fixture.Inbox, "m3", "erin@example.com", "me@example.com"),
            };
        }

        /// <summary>
        /// The composed mail starts with one To recipient, which the add-to tests build on.
        /// </summary>
        private void Open()
        {
            this.mail = this.fixture.Compose("Reply", "Ann Baker <ann@example.net>");
            this.pane = this.fixture.Pane<MailManager>(this.mail);
            this.list = AddInFixture.Find<ListView>(this.pane, "OutlookItemsView");
            this.detail = AddInFixture.Find<ListBox>(this.pane, "OutlookItemDetail");
        }

        private string[] Names()
        {
            return this.fixture.Names(this.list);
        }

        private string Path()
        {
            return this.fixture.Ui(() => AddInFixture.Find<ComboBox>(this.pane, "OutlookFolderPath").Text);
        }

        private void Select(string name)
        {
            this.fixture.Select(this.list, name);
        }

        private string[] Details()
        {
            return this.fixture.Ui(() => this.detail.Items.Cast<string>().ToArray());
        }

        private void DoubleClick(string name)
        {
            this.Select(name);
            this.fixture.DoubleClick(this.list);
        }

        /// <summary>Selects the detail line and clicks the menu item; returns whether it was enabled.</summary>
        private bool Add(string line, string menuItem)
        {
            // Selection, click and the Enabled read happen in one UI call, so nothing can change
            // the selection between them.
            return this.fixture.Ui(() =>
            {
                this.detail.SelectedIndex = this.detail.Items.IndexOf(line);
                ToolStripItem item = this.detail.ContextMenuStrip.Items[menuItem];
                item.PerformClick();
                return item.Enabled;
            });
        }

        [Fact]
        public void BrowseShowsTheCurrentFolderItsSubfoldersAndNewestItemsAndWalksTheFolders()
        {
            // With a cap of 2, only the two newest mails, m3 and m2, are listed after the
            // subfolder; the subfolder does not count toward the cap.
            ConfigUtil.MaxItemCountForMailManager = 2;
            this.Open();
            // Paths are shown as two backslashes, the store name, then one backslash before each
            // folder.
            Assert.Equal("\\\\Mailbox\\Inbox", this.Path());
            Assert.Equal(new[] { "Sub", "m3", "m2" }, this.Names());

            this.Select("Sub");
            this.fixture.Ui(() => AddInFixture.Type(this.list, Keys.Return));
            Assert.Equal("\\\\Mailbox\\Inbox\\Sub", this.Path());
            Assert.Equal(new[] { "s1" }, this.Names());

            this.fixture.Ui(() => AddInFixture.Type(this.list, Keys.Back));
            Assert.Equal(new[] { "Sub", "m3", "m2" }, this.Names());
            this.DoubleClick("Sub");
            Assert.Equal(new[] { "s1" }, this.Names());

            // Two Backs from Sub reach the store root. A further Back there stays put, and the
            // root lists only Inbox.
            this.fixture.Ui(() => AddInFixture.Type(this.list, Keys.Back, Keys.Back));
            Assert.Equal("\\\\Mailbox", this.Path());
            this.fixture.Ui(() => AddInFixture.Type(this.list, Keys.Back));
            Assert.Equal("\\\\Mailbox", this.Path());
            Assert.Equal(new[] { "Inbox" }, this.Names());
        }

        [Fact]
        public void SelectingAMailListsItsSenderRecipientsTimeAndBody()
        {
            MailItem m1 = this.received[0];
            m1.Recipients.Add("Bob <bob@example.com>").Type = (int)OlMailRecipientType.olCC;
            m1.Recipients.Add("Dan <dan@example.com>").Type = (int)OlMailRecipientType.olBCC;
            m1.LastModificationTime = new DateTime(2026, 12, 1, 9, 30, 0);
            // m2's sender is marked as an Exchange user with its own name, to show that such
            // senders are listed by name rather than by address.
            this.received[1].Sender.AddressEntryUserType = OlAddressEntryUserType.olExchangeUserAddressEntry;
            this.received[1].Sender.Name = "Dave Exchange";
            this.Open();

            this.Select("m1");
            // Details run in order: From, a blank line, a recipients heading with To, Cc and Bcc
            // lines in recipient order, a " " separator, the modification time as yyyy/MM/dd
            // HH:mm, a " " separator, then a body heading and the body split into lines. To
            // entries keep the form they were given in.
            Assert.Equal(
                new[] { "From:carol@example.com", string.Empty, "<Recipients>", "To:Me <me@example.com>", "To:ann@example.net", "Cc:Bob <bob@example.com>", "Bcc:Dan <dan@example.com>", " ", "<LastModificationTime>", "2026/12/01 09:30", " ", "<Body>", "line 1", "line 2" },
                this.Details());

            this.Select("m2");
            Assert.Equal("From:Dave Exchange", this.Details()[0]);
        }

        [Fact]
        public void SelectingAnAppointmentListsItsStartDateOnlyWhenItLastsAllDay()
        {
            // Both appointments start at the same moment and differ only in AllDayEvent, so any
            // difference in their From line comes from the all-day flag.
            MAPIFolder calendar = this.fixture.Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar);
            foreach (bool allDay in new[] { false, true })
            {
                AppointmentItem appointment = (AppointmentItem)this.fixture.Outlook.CreateItem(OlItemType.olAppointmentItem);
                appointment.Subject = allDay ? "holiday" : "review";
                appointment.Start = new DateTime(2026, 12, 15, 10, 0, 0);
                appointment.AllDayEvent = allDay;
                appointment.Move(calendar);
            }
            // The pane opens on the explorer's current folder, so the calendar is made current
            // before Open.
            this.fixture.Outlook.ActiveExplorer().CurrentFolder = calendar;
            this.Open();

            this.Select("review");
            // Appointments have no sender or recipient lines; a " " line and the start time
            // labelled "<From>" come first, and the time is dropped for all-day events.
            Assert.Equal(new[] { " ", "<From>2026/12/15 10:00", " ", "<LastModificationTime>" }, this.Details().Take(4));
            this.Select("holiday");
            Assert.Equal("<From>2026/12/15", this.Details()[1]);
        }

        [Fact]
        public void DoubleClickDisplaysAMailOrAnAppointmentInItsOwnWindow()
        {
            // The appointment is moved into the Inbox so that one folder mixes mails and
            // appointments.
            AppointmentItem appointment = (AppointmentItem)this.fixture.Outlook.CreateItem(OlItemType.olAppointmentItem);
            appointment.Subject = "review";
            appointment.Move(this.fixture.Inbox);
            this.Open();

            this.DoubleClick("m2");
            Assert.Same(this.received[1], this.fixture.Ui(() => (object)this.fixture.Outlook.ActiveInspector().CurrentItem));
            this.DoubleClick("review");
            Assert.Same(appointment, this.fixture.Ui(() => (object)this.fixture.Outlook.ActiveInspector().CurrentItem));
            // Three inspectors remain open: the compose window, the mail and the appointment, each
            // in its own window.
            Assert.Equal(3, this.fixture.Outlook.Inspectors.Count);
        }

        [Fact]
        public void AddToCcAndBccAddTheAddressOfAFromToOrCcLineToTheOpenMail()
        {
            this.received[0].Recipients.Add("Bob <bob@example.com>").Type = (int)OlMailRecipientType.olCC;
            this.Open();
            this.Select("m1");

            // A From line can be added to To; the mail's To text then joins the existing display
            // name and the new address with "; ".
            Assert.True(this.Add("From:carol@example.com", "addToToolStripMenuItem"));
            Assert.Equal("Ann Baker; carol@example.com", this.mail.To);
            Assert.True(this.Add("Cc:Bob <bob@example.com>", "addCcToolStripMenuItem"));
            Assert.True(this.Add("To:Me <me@example.com>", "addBccToolStripMenuItem"));
            // The numbers are OlMailRecipientType values, 1 To, 2 CC and 3 BCC. Any line type can
            // go to any field, and an address given without a name uses the address as its name.
            Assert.Equal(
                new[] { "1 Ann Baker <ann@example.net>", "1 carol@example.com <carol@example.com>", "2 Bob <bob@example.com>", "3 Me <me@example.com>" },
                this.mail.Recipients.Cast<Recipient>().Select(r => r.Type + " " + r.Name + " <" + r.Address + ">").OrderBy(r => r));

            // A heading line holds no address, so the menu item is disabled, the helper returns
            // false and To is unchanged.
            Assert.False(this.Add("<Recipients>", "addToToolStripMenuItem"));
            Assert.Equal("Ann Baker; carol@example.com", this.mail.To);

            // Once the mail counts as sent, adding an address leaves it unchanged.
            this.mail.Sent = true;
            this.Add("To:ann@example.net", "addToToolStripMenuItem");
            Assert.Equal("Ann Baker; carol@example.com", this.mail.To);
        }

        [Fact]
        public void HeaderAddressesComeFromTheInternetHeadersWithTheEncodedNamesDecoded()
        {
            MailItem item = this.received[0];
            // The header mixes a From line, a To line folded onto a continuation line, a Cc line
            // and other headers. The encoded-word names are expected to come back decoded, as the
            // asserts below state.
            item.PropertyAccessor.SetProperty(
                AddInFixture.INTERNET_HEADER,
                "Received: from mx\r\nFrom: =?utf-8?B?5bGx55SwIOWkqumDjg==?= <yamada@example.jp>\r\nTo: Me <me@example.com>,\r\n =?iso-2022-jp?B?GyRCTmtMWhsoQiAbJEIwbE86GyhC?= <suzuki@example.jp>\r\nCc: carol@example.com\r\nSubject: hi\r\n");

            Assert.Equal(new List<string> { "山田 太郎 <yamada@example.jp>" }, MailUtil.GetMailAddressFrom(item));
            // The plain "Me" display name is dropped, leaving only the address, while a decoded
            // encoded name is kept in "name <address>" form; the folded line still counts as part
            // of To.
            Assert.Equal(new List<string> { "me@example.com", "鈴木 一郎 <suzuki@example.jp>" }, MailUtil.GetMailAddressTo(item));
            Assert.Equal(new List<string> { "carol@example.com" }, MailUtil.GetMailAddressCc(item));

            // Several addresses on one line, a name in a charset nobody knows, and a header after the section.
            item.PropertyAccessor.SetProperty(AddInFixture.INTERNET_HEADER, "To: ann@example.net, =?x-unknown?B?abc?= <bob@example.com>\r\nReply-To: list@example.org\r\n");
            // Comma-separated addresses are split, a name in an unknown charset leaves only the
            // bare address, and the Reply-To header after the To section is not read as part of
            // it.
            Assert.Equal(new List<string> { "ann@example.net", "bob@example.com" }, MailUtil.GetMailAddressTo(item));
            // Encode and decode must round-trip through iso-2022-jp.
            Assert.Equal("鈴木 一郎", MailUtil.Base64Decode("iso-2022-jp", MailUtil.Base64Encode("iso-2022-jp", "鈴木 一郎")));
        }
    }
}
