/*
 * Loads ThisAddIn once, through AddInRuntime, into an in-memory Outlook Application, with Windows
 * Forms running on a separate STA thread. Every call that touches controls or the add-in goes
 * through Ui, which marshals it to that thread via a hidden form. Reset must run before each test:
 * it closes open windows, replaces the mailbox, restores the ConfigUtil settings and makes a fresh
 * folder of files. Receive and Compose build mails, Panes and Pane find the task panes of a mail's
 * window, and Select, DoubleClick, Type and Answer drive controls and message boxes. Dispose ends
 * the UI thread and deletes everything under Root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Outlook;
using Xunit;
using Application = Microsoft.Office.Interop.Outlook.Application;

namespace OutlookFileManager.Tests
{
    /// <summary>
    /// Tests that name the "AddIn" collection share a single AddInFixture instance, and xUnit does
    /// not run tests of one collection in parallel.
    /// </summary>
    [CollectionDefinition("AddIn")]
    public class AddInCollection : ICollectionFixture<AddInFixture>
    {
    }

    /// <summary>
    /// One add-in for the whole run (Globals can be set once), started as the host example starts
    /// it, on a UI thread of its own. Reset gives each test a new mailbox, the default settings and
    /// a new folder of files.
    /// </summary>
    public class AddInFixture : IDisposable
    {
        /// <summary>
        /// Receive stores a mail's internet headers under this schema name, so code that reads the
        /// headers must use the same string.
        /// </summary>
        public const string INTERNET_HEADER = "http://schemas.microsoft.com/mapi/proptag/0x007D001E";

        /// <summary>
        /// Created on the UI thread and never closed by Reset; every Ui call invokes through it, so
        /// it must have a handle before the first call.
        /// </summary>
        private Form marshal;

        public AddInFixture()
        {
            this.Root = Path.Combine(Path.GetTempPath(), "ofm-tests-" + Guid.NewGuid().ToString("N"));
            this.Desktop = Path.Combine(this.Root, "Desktop");
            Directory.CreateDirectory(this.Desktop);
            // Set before the add-in loads, so anything that reads the desktop path from this
            // variable sees the Desktop folder under Root.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", this.Desktop);

            ManualResetEventSlim ready = new ManualResetEventSlim();
            Thread thread = new Thread(() =>
            {
                this.marshal = new Form();
                // Reading Handle creates the window on this thread, and Invoke then runs delegates
                // on the thread that created the handle.
                IntPtr handle = this.marshal.Handle;
                // The constructor waits on this, so its first Ui call cannot run before the handle
                // exists.
                ready.Set();
                // Runs with no main form, so the loop keeps going until ExitThread in Dispose.
                System.Windows.Forms.Application.Run();
            });
            // A background thread does not keep the process alive if Dispose never runs.
            thread.IsBackground = true;
            // Windows Forms needs a single-threaded apartment for its controls.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();

            this.Outlook = new Application();
            this.StartSession = this.Outlook.Session;
            // Set before Load, so the add-in already has a current folder when it starts up.
            this.Outlook.ActiveExplorer().CurrentFolder = this.Inbox;
            // Startup runs on the UI thread, so any controls that the add-in makes then belong to
            // that thread.
            this.AddIn = this.Ui(() => (ThisAddIn)new AddInRuntime(this.Outlook).Load(typeof(ThisAddIn)));
        }

        public Application Outlook { get; private set; }

        public ThisAddIn AddIn { get; private set; }

        /// <summary>The mailbox the add-in started on.</summary>
        public NameSpace StartSession { get; private set; }

        public string Root { get; private set; }

        public string Desktop { get; private set; }

        /// <summary>A new empty folder for each test.</summary>
        public string Files { get; private set; }

        public MAPIFolder Inbox
        {
            get { return this.Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox); }
        }

        public StorageItem Storage
        {
            // GetStorage returns the same item for the same subject, so this is the item that any
            // Inbox lookup with this key gets; after Reset it belongs to the new, empty mailbox.
            get { return this.Inbox.GetStorage(ConfigUtil.OUTLOOK_FILEMANAGER_CONFIG, OlStorageIdentifierType.olIdentifyBySubject); }
        }

        public void Reset()
        {
            this.Ui(() =>
            {
                // The list is copied first because closing a form removes it from OpenForms while
                // the loop is running.
                foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form != this.marshal)
                    {
                        form.Close();
                    }
                }
            });
            // The new NameSpace creates a fresh Inbox on the next lookup, so CurrentFolder has to
            // be set again after this line.
            this.Outlook.Session = new NameSpace();
            this.Outlook.ActiveExplorer().CurrentFolder = this.Inbox;
            // Every setting goes back to one fixed value, so changes made by one test do not carry
            // into the next.
            ConfigUtil.IsUseFileManager = true;
            ConfigUtil.IsUseMailManager = true;
            ConfigUtil.DefaultPathForFileManager = string.Empty;
            ConfigUtil.MaxItemCountForMailManager = 50;
            ConfigUtil.DefaultPathListForFileManager = string.Empty;
            ConfigUtil.PasswordListForFileManager = string.Empty;
            // A fresh folder under Root per test keeps earlier files out of sight; nothing is
            // deleted until Dispose.
            this.Files = Path.Combine(this.Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.Files);
        }

        public void Ui(Action action)
        {
            // Invoke blocks until the action has run on the UI thread and rethrows any exception
            // it raises.
            this.marshal.Invoke(action);
        }

        public T Ui<T>(Func<T> function)
        {
            return (T)this.marshal.Invoke(function);
        }

        /// <summary>Polls on the UI thread until the condition holds, for at most ten seconds.</summary>
        public bool Wait(Func<bool> condition)
        {
            // 100 tries at 100 ms each gives the ten-second limit; the sleep happens on the test
            // thread, so the UI thread keeps handling messages in between.
            for (int i = 0; i < 100; i++)
            {
                if (this.Ui(condition))
                {
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>A received mail in the folder, with its internet headers.</summary>
        public MailItem Receive(MAPIFolder folder, string subject, string sender, params string[] recipients)
        {
            MailItem mail = (MailItem)this.Outlook.CreateItem(OlItemType.olMailItem);
            mail.Subject = subject;
            mail.Body = "line 1\nline 2";
            mail.Sender = new AddressEntry(sender, sender);
            foreach (string recipient in recipients)
            {
                mail.Recipients.Add(recipient);
            }
            mail.Sent = true;
            // For example, sender s and recipients a@x and b@y give "From: s\r\nTo: a@x,\r\n
            // b@y\r\n", each further recipient on a continuation line that starts with a space.
            mail.PropertyAccessor.SetProperty(INTERNET_HEADER, "From: " + sender + "\r\nTo: " + string.Join(",\r\n ", recipients) + "\r\n");
            // Move appends the mail to the folder's Items, so the most recently received mail is
            // the one that GetLast returns.
            mail.Move(folder);
            return mail;
        }

        /// <summary>A new mail displayed in its compose window, the active one, as the host example does.</summary>
        public MailItem Compose(string subject, params string[] recipients)
        {
            MailItem mail = (MailItem)this.Outlook.CreateItem(OlItemType.olMailItem);
            mail.Subject = subject;
            foreach (string recipient in recipients)
            {
                mail.Recipients.Add(recipient);
            }
            // Display creates the window and raises NewInspector, so the add-in adds its panes on
            // the UI thread.
            this.Ui(() => mail.Display());
            // This waits until every pane's control has been created; with no panes at all, All is
            // true at once.
            Assert.True(this.Wait(() => this.Panes(mail).All(p => p.Control.Created)));
            // An empty call returns only after the UI thread has handled the messages queued ahead
            // of it.
            this.Ui(() => { });
            return mail;
        }

        /// <summary>The task panes of the mail's window.</summary>
        public List<CustomTaskPane> Panes(MailItem mail)
        {
            // Panes are matched by reference on the window's CurrentItem, so only the same
            // MailItem object counts.
            return this.AddIn.CustomTaskPanes.Where(p => ((Inspector)p.Window).CurrentItem == mail).ToList();
        }

        public T Pane<T>(MailItem mail) where T : UserControl
        {
            // Single throws unless exactly one pane of the mail's window holds a control of type
            // T.
            return (T)this.Panes(mail).Single(p => p.Control is T).Control;
        }

        public string[] Names(ListView list)
        {
            return this.Ui(() => list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
        }

        /// <summary>Selects exactly the named items of the list.</summary>
        public void Select(ListView list, params string[] names)
        {
            this.Ui(() =>
            {
                foreach (ListViewItem item in list.Items)
                {
                    // Items that are not named get deselected, and names that are not in the list
                    // are ignored.
                    item.Selected = names.Contains(item.Text);
                }
            });
        }

        public void DoubleClick(ListView list)
        {
            // Calls the protected OnMouseDoubleClick directly with a left-button double click at
            // (5, 5), so MouseDoubleClick handlers run without real mouse input.
            this.Ui(() => Raise(list, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0)));
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants of parent; Single throws unless exactly one control has
            // that name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static T Field<T>(object owner, string name)
        {
            // Only fields declared on the object's own runtime type are found, not private fields
            // of its base classes; a missing field throws NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>Raises a control's event as Windows Forms does, e.g. Raise(list, "OnKeyUp", args).</summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            // The method is looked up on Control, and reflection invokes it virtually, so an
            // override in the control's own class runs.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        /// <summary>Types the keys into the control, each as a KeyUp.</summary>
        public static void Type(Control control, params Keys[] keys)
        {
            foreach (Keys key in keys)
            {
                // Only KeyUp is raised, so handlers of KeyDown or KeyPress see none of these keys.
                Raise(control, "OnKeyUp", new KeyEventArgs(key));
            }
        }

        /// <summary>
        /// Runs the action on the UI thread and answers the message box that it shows; returns the
        /// box's text, or null when none was shown.
        /// </summary>
        public string Answer(DialogResult answer, Action action)
        {
            string text = null;
            this.Ui(() =>
            {
                // A Windows Forms timer ticks on the UI thread, even while action sits in the
                // message box's modal loop, and that is how the box gets answered.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    // The box is found only if it is a form whose type is named MessageBoxForm and
                    // which has a private msgbox_text field; otherwise nothing is answered and
                    // null is returned.
                    Form box = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    // text also serves as a flag, so only the first box found is read and
                    // answered.
                    if (box != null && text == null)
                    {
                        text = Field<string>(box, "msgbox_text");
                        // Setting DialogResult on a modal form closes it, and the box returns this
                        // answer to the code that showed it.
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
                timer.Dispose();
            });
            return text;
        }

        public void Dispose()
        {
            // ExitThread ends the message loop that Application.Run started, which lets the UI
            // thread finish before the test folders are deleted.
            this.Ui(() => System.Windows.Forms.Application.ExitThread());
            Directory.Delete(this.Root, true);
        }
    }
}
