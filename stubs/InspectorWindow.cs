// Stand-in for Outlook's item window: shows a mail's To, Cc, Bcc, Subject, attachments and body
// (an appointment's subject, start and body) as they change, with the add-ins' visible task
// panes docked at its right side.
using System;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Outlook
{
    internal class InspectorWindow : Form
    {
        private readonly Inspector inspector;
        private readonly OutlookItem item;
        private readonly TextBox header = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Top, Height = 96 };
        private readonly TextBox body = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };

        static InspectorWindow()
        {
            System.Windows.Forms.Application.AddMessageFilter(new ClickFilter());
        }

        internal InspectorWindow(Inspector inspector, OutlookItem item)
        {
            this.inspector = inspector;
            this.item = item;
            this.Width = 1040;
            this.Height = 600;
            this.Controls.Add(this.body);
            this.Controls.Add(this.header);
            this.item.PropertyChange += this.ShowItem;
            this.ShowItem(null);
        }

        /// <summary>True from the first time the window was on the screen.</summary>
        internal bool HasShown { get; private set; }

        /// <summary>Docks a task pane's frame at the right, beside the panes already there.</summary>
        internal void AddPane(Control frame)
        {
            frame.Dock = DockStyle.Right;
            this.Controls.Add(frame);
        }

        protected override void OnShown(EventArgs e)
        {
            this.HasShown = true;
            base.OnShown(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            this.item.Application.Inspectors.Activate(this.inspector);
            base.OnActivated(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            this.item.PropertyChange -= this.ShowItem;
            this.item.Application.Inspectors.Closed(this.inspector);
            base.OnFormClosed(e);
        }

        /// <summary>
        /// A mouse button pressed in an item window makes it the active one, as a window manager
        /// does; there is none under Xvfb.
        /// </summary>
        private class ClickFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                Control control = m.Msg == 0x0201 || m.Msg == 0x0204 ? Control.FromHandle(m.HWnd) : null;
                InspectorWindow window = control == null ? null : control.FindForm() as InspectorWindow;
                if (window != null)
                {
                    window.item.Application.Inspectors.Activate(window.inspector);
                }
                return false;
            }
        }

        private void ShowItem(string name)
        {
            string nl = Environment.NewLine;
            MailItem mail = this.item as MailItem;
            if (mail != null)
            {
                string attachments = string.Empty;
                foreach (Attachment attachment in mail.Attachments)
                {
                    attachments += string.Format("{0} ({1} bytes); ", attachment.FileName, attachment.Size);
                }
                this.header.Text = "To: " + mail.To + nl + "Cc: " + mail.CC + nl + "Bcc: " + mail.BCC + nl + "Subject: " + mail.Subject + nl + "Attachments: " + attachments;
            }
            else
            {
                this.header.Text = "Subject: " + this.item.Subject + nl + "Start: " + ((AppointmentItem)this.item).Start;
            }
            this.body.Text = this.item.Body.Replace("\r\n", "\n").Replace("\n", nl);
            this.Text = this.item.Subject + (mail != null ? " - Message" : " - Appointment");
        }
    }
}
