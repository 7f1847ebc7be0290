// The host example: it does Outlook's part on the stand-in in stubs/. It builds a small mailbox,
// loads the add-in as Outlook's add-in runtime does, and opens a new mail's compose window with
// the add-in's panes until that window closes.
using System;
using System.IO;
using System.Text;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using OutlookFileManager;

internal static class Program
{
    private const string INTERNET_HEADER = "http://schemas.microsoft.com/mapi/proptag/0x007D001E";

    [STAThread]
    private static void Main()
    {
        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));

        Application outlook = new Application();
        MAPIFolder inbox = outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
        Receive(outlook, inbox.Folders.Add("Projects"), -9, "Kim Lee", "kim@example.org", "Kickoff", "The project starts on Monday.\nAgenda attached.");
        Receive(outlook, inbox, -3, "山田 太郎", "yamada@example.jp", "Invoice 2026-12", "Hello,\nthe invoice for December follows.\nRegards,\nYamada");
        Receive(outlook, inbox, -2, "Carol White", "carol@example.com", "Lunch", "Shall we meet at noon?\n-- Carol");
        MailItem notes = Receive(outlook, inbox, -1, "Sato Hanako", "sato@example.com", "Meeting notes", "Notes of today's meeting:\n1. Budget\n2. Schedule");
        notes.Sender = new AddressEntry("Sato Hanako", "/O=EXAMPLE/OU=EXCHANGE/CN=RECIPIENTS/CN=SATO");
        notes.Sender.AddressEntryUserType = OlAddressEntryUserType.olExchangeUserAddressEntry;

        AppointmentItem review = (AppointmentItem)outlook.CreateItem(OlItemType.olAppointmentItem);
        review.Subject = "Design review";
        review.Start = DateTime.Today.AddDays(1).AddHours(10);
        review.Body = "Room 4\nBring the drafts.";
        review.Move(outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar));

        outlook.ActiveExplorer().CurrentFolder = inbox;
        new AddInRuntime(outlook).Load(typeof(ThisAddIn));

        MailItem mail = (MailItem)outlook.CreateItem(OlItemType.olMailItem);
        mail.Subject = "Invoice for December";
        mail.Recipients.Add("Ann Baker <ann@example.net>");
        mail.Recipients.Add("bob@example.com").Type = (int)OlMailRecipientType.olCC;
        mail.Display();
        System.Windows.Forms.Application.Run(System.Windows.Forms.Application.OpenForms[0]);
    }

    /// <summary>
    /// A received mail to me and Ann, with Bob in Cc, and its internet headers; a name that is not
    /// ASCII is encoded in them as mail headers do.
    /// </summary>
    private static MailItem Receive(Application outlook, MAPIFolder folder, int days, string name, string address, string subject, string body)
    {
        MailItem mail = (MailItem)outlook.CreateItem(OlItemType.olMailItem);
        mail.Subject = subject;
        mail.Body = body;
        mail.Sender = new AddressEntry(name, address);
        mail.Recipients.Add("Me <me@example.com>");
        mail.Recipients.Add("Ann Baker <ann@example.net>");
        mail.Recipients.Add("Bob Stone <bob@example.com>").Type = (int)OlMailRecipientType.olCC;
        mail.Sent = true;
        mail.LastModificationTime = DateTime.Now.AddDays(days);
        string from = Encoding.UTF8.GetByteCount(name) == name.Length ? name : "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(name)) + "?=";
        mail.PropertyAccessor.SetProperty(INTERNET_HEADER, "From: " + from + " <" + address + ">\r\nTo: Me <me@example.com>,\r\n Ann Baker <ann@example.net>\r\nCc: Bob Stone <bob@example.com>\r\nSubject: " + subject + "\r\n");
        mail.Move(folder);
        return mail;
    }
}
