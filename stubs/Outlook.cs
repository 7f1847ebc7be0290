// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), which can't run here.
// It holds only the members that the add-in and the host example call, working on an in-memory
// mailbox; the compose window of an item is in InspectorWindow.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders { olFolderInbox = 6, olFolderCalendar = 9 }

    public enum OlItemType { olMailItem = 0, olAppointmentItem = 1 }

    public enum OlStorageIdentifierType { olIdentifyBySubject = 2 }

    public enum OlUserPropertyType { olText = 1, olYesNo = 6, olInteger = 20 }

    public enum OlAddressEntryUserType { olExchangeUserAddressEntry = 0, olSmtpAddressEntry = 30 }

    public enum OlMailRecipientType { olOriginator = 0, olTo = 1, olCC = 2, olBCC = 3 }

    public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);

    public class Application
    {
        private readonly Explorer explorer = new Explorer();

        public Application()
        {
            this.Session = new NameSpace();
            this.Inspectors = new Inspectors();
        }

        /// <summary>The mailbox; a host or test may start over with a new one.</summary>
        public NameSpace Session { get; set; }

        public Inspectors Inspectors { get; private set; }

        public Explorer ActiveExplorer()
        {
            return this.explorer;
        }

        /// <summary>The most recently displayed or activated window that is still open, else null.</summary>
        public Inspector ActiveInspector()
        {
            return this.Inspectors.Active;
        }

        /// <summary>
        /// Any item type other than olAppointmentItem gives a MailItem in this stub, whereas
        /// Outlook creates an item of the type asked for.
        /// </summary>
        public object CreateItem(OlItemType ItemType)
        {
            if (ItemType == OlItemType.olAppointmentItem)
            {
                return new AppointmentItem(this);
            }
            return new MailItem(this);
        }
    }

    public class NameSpace
    {
        private readonly Folder root;

        public NameSpace()
        {
            this.root = new Folder("Mailbox", this, OlItemType.olMailItem);
        }

        /// <summary>The default folders are made on first use under the mailbox's top folder.</summary>
        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            bool calendar = FolderType == OlDefaultFolders.olFolderCalendar;
            string name = calendar ? "Calendar" : "Inbox";
            foreach (Folder folder in this.root.Folders)
            {
                if (folder.Name == name)
                {
                    return folder;
                }
            }
            return this.root.Folders.Add(name, calendar ? OlItemType.olAppointmentItem : OlItemType.olMailItem);
        }
    }

    public class Explorer
    {
        public MAPIFolder CurrentFolder { get; set; }
    }

    public class MAPIFolder
    {
        private readonly Dictionary<string, StorageItem> storage = new Dictionary<string, StorageItem>();

        internal MAPIFolder(string name, object parent, OlItemType defaultItemType)
        {
            this.Name = name;
            this.Parent = parent;
            this.DefaultItemType = defaultItemType;
            this.Folders = new Folders(this);
            this.Items = new Items();
        }

        public string Name { get; private set; }

        /// <summary>The parent folder; the NameSpace for the mailbox's top folder.</summary>
        public object Parent { get; private set; }

        public string FolderPath
        {
            get { return this.Parent is MAPIFolder ? ((MAPIFolder)this.Parent).FolderPath + "\\" + this.Name : "\\\\" + this.Name; }
        }

        public Folders Folders { get; private set; }

        public Items Items { get; private set; }

        public OlItemType DefaultItemType { get; private set; }

        /// <summary>A hidden item, not among Items: the same one for the same subject every time.</summary>
        public StorageItem GetStorage(string StorageIdentifier, OlStorageIdentifierType StorageIdentifierType)
        {
            StorageItem item;
            if (!this.storage.TryGetValue(StorageIdentifier, out item))
            {
                item = new StorageItem();
                this.storage.Add(StorageIdentifier, item);
            }
            return item;
        }
    }

    public class Folder : MAPIFolder
    {
        internal Folder(string name, object parent, OlItemType defaultItemType)
            : base(name, parent, defaultItemType)
        {
        }
    }

    public class Folders : IEnumerable
    {
        private readonly List<Folder> list = new List<Folder>();
        private readonly MAPIFolder parent;

        internal Folders(MAPIFolder parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// A second folder with a name already present is simply added here, whereas Outlook raises
        /// an error for a duplicate folder name.
        /// </summary>
        public MAPIFolder Add(string Name, object Type = null)
        {
            Folder folder = new Folder(Name, this.parent, Type is OlItemType ? (OlItemType)Type : this.parent.DefaultItemType);
            this.list.Add(folder);
            return folder;
        }

        public IEnumerator GetEnumerator()
        {
            return this.list.ToArray().GetEnumerator();
        }
    }

    /// <summary>A folder's items, oldest first; GetLast and GetPrevious walk back from the newest.</summary>
    public class Items
    {
        internal readonly List<object> List = new List<object>();
        private int position = -1;

        public object GetLast()
        {
            this.position = this.List.Count - 1;
            return this.position >= 0 ? this.List[this.position] : null;
        }

        public object GetPrevious()
        {
            this.position--;
            return this.position >= 0 && this.position < this.List.Count ? this.List[this.position] : null;
        }
    }

    public class StorageItem
    {
        internal StorageItem()
        {
            this.UserProperties = new UserProperties(this);
        }

        public UserProperties UserProperties { get; private set; }

        /// <summary>True once Save has stored every change made to the item.</summary>
        public bool Saved { get; internal set; }

        public void Save()
        {
            this.Saved = true;
        }
    }

    public class UserProperties
    {
        private readonly List<UserProperty> list = new List<UserProperty>();
        private readonly StorageItem owner;

        internal UserProperties(StorageItem owner)
        {
            this.owner = owner;
        }

        /// <summary>Null when the item has no property of that name.</summary>
        public UserProperty Find(string Name, object Custom = null)
        {
            return this.list.Find(p => p.Name == Name);
        }

        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        {
            UserProperty property = new UserProperty(this.owner, Name, Type);
            this.list.Add(property);
            this.owner.Saved = false;
            return property;
        }
    }

    public class UserProperty
    {
        private readonly StorageItem owner;
        private object value;

        internal UserProperty(StorageItem owner, string name, OlUserPropertyType type)
        {
            this.owner = owner;
            this.Name = name;
            this.Type = type;
            this.value = type == OlUserPropertyType.olText ? string.Empty : type == OlUserPropertyType.olYesNo ? (object)false : 0;
        }

        public string Name { get; private set; }

        public OlUserPropertyType Type { get; private set; }

        /// <summary>Kept as the property's type: text, a yes/no or an integer.</summary>
        public dynamic Value
        {
            get
            {
                return this.value;
            }
            set
            {
                object given = value;
                this.value = this.Type == OlUserPropertyType.olText ? Convert.ToString(given) : this.Type == OlUserPropertyType.olYesNo ? (object)Convert.ToBoolean(given) : Convert.ToInt32(given);
                this.owner.Saved = false;
            }
        }
    }

    public class Inspectors
    {
        private readonly List<Inspector> open = new List<Inspector>();

        public event InspectorsEvents_NewInspectorEventHandler NewInspector;

        public int Count
        {
            get { return this.open.Count; }
        }

        internal Inspector Active
        {
            get { return this.open.Count == 0 ? null : this.open[this.open.Count - 1]; }
        }

        internal void Open(Inspector inspector)
        {
            this.open.Add(inspector);
            if (this.NewInspector != null)
            {
                this.NewInspector(inspector);
            }
        }

        internal void Activate(Inspector inspector)
        {
            this.open.Remove(inspector);
            this.open.Add(inspector);
        }

        internal void Closed(Inspector inspector)
        {
            this.open.Remove(inspector);
        }
    }

    /// <summary>The window of one item; on the screen once Display has run.</summary>
    public class Inspector
    {
        internal Inspector(OutlookItem item)
        {
            this.CurrentItem = item;
            this.Window = new InspectorWindow(this, item);
        }

        public dynamic CurrentItem { get; private set; }

        internal InspectorWindow Window { get; private set; }
    }

    public delegate void ItemEvents_PropertyChangeEventHandler(string Name);

    /// <summary>What mails and appointments share in the stand-in.</summary>
    public abstract class OutlookItem
    {
        protected OutlookItem(Application application)
        {
            this.Application = application;
            this.Subject = string.Empty;
            this.Body = string.Empty;
            this.LastModificationTime = DateTime.Now;
        }

        /// <summary>Raised after Subject, Body, a recipient or an attachment changes.</summary>
        public event ItemEvents_PropertyChangeEventHandler PropertyChange;

        public Application Application { get; private set; }

        public MAPIFolder Parent { get; private set; }

        public string Subject
        {
            get { return this.subject; }
            set { this.subject = value; this.OnPropertyChange("Subject"); }
        }
        private string subject;

        public string Body
        {
            get { return this.body; }
            set { this.body = value; this.OnPropertyChange("Body"); }
        }
        private string body;

        /// <summary>
        /// Settable and never updated by this stub after construction, whereas in Outlook the
        /// property is read-only and changes when the item is saved.
        /// </summary>
        public DateTime LastModificationTime { get; set; }

        /// <summary>Opens the item in its own window and tells the add-ins of it.</summary>
        public void Display(bool Modal = false)
        {
            // Modal is ignored in this stub; in Outlook a true value opens the window modally.
            Inspector inspector = new Inspector(this);
            this.Application.Inspectors.Open(inspector);
            inspector.Window.Show();
        }

        public object Move(MAPIFolder DestFldr)
        {
            if (this.Parent != null)
            {
                this.Parent.Items.List.Remove(this);
            }
            this.Parent = DestFldr;
            DestFldr.Items.List.Add(this);
            return this;
        }

        internal void OnPropertyChange(string name)
        {
            if (this.PropertyChange != null)
            {
                this.PropertyChange(name);
            }
        }
    }

    public interface _AppointmentItem
    {
    }

    public class AppointmentItem : OutlookItem, _AppointmentItem
    {
        internal AppointmentItem(Application application)
            : base(application)
        {
        }

        public DateTime Start { get; set; }

        public bool AllDayEvent { get; set; }
    }

    public class MailItem : OutlookItem
    {
        internal MailItem(Application application)
            : base(application)
        {
            this.Recipients = new Recipients(this);
            this.Attachments = new Attachments(this);
            this.PropertyAccessor = new PropertyAccessor();
        }

        public bool Sent { get; set; }

        public AddressEntry Sender { get; set; }

        public string SenderEmailAddress
        {
            get { return this.Sender == null ? string.Empty : this.Sender.Address; }
        }

        public Recipients Recipients { get; private set; }

        public Attachments Attachments { get; private set; }

        public PropertyAccessor PropertyAccessor { get; private set; }

        /// <summary>The display names of the To recipients; set, it replaces them.</summary>
        public string To
        {
            get { return this.GetRecipients(OlMailRecipientType.olTo); }
            set { this.SetRecipients(OlMailRecipientType.olTo, value); }
        }

        public string CC
        {
            get { return this.GetRecipients(OlMailRecipientType.olCC); }
            set { this.SetRecipients(OlMailRecipientType.olCC, value); }
        }

        public string BCC
        {
            get { return this.GetRecipients(OlMailRecipientType.olBCC); }
            set { this.SetRecipients(OlMailRecipientType.olBCC, value); }
        }

        private string GetRecipients(OlMailRecipientType type)
        {
            return string.Join("; ", this.Recipients.List.FindAll(r => r.Type == (int)type).ConvertAll(r => r.Name));
        }

        /// <summary>
        /// Each ';'-separated entry that names a recipient of that type already on the mail keeps
        /// it, as a resolved name does in Outlook; any other entry is added as a new recipient.
        /// </summary>
        private void SetRecipients(OlMailRecipientType type, string value)
        {
            List<Recipient> old = this.Recipients.List.FindAll(r => r.Type == (int)type);
            this.Recipients.List.RemoveAll(r => r.Type == (int)type);
            foreach (string entry in (value ?? string.Empty).Split(';'))
            {
                string text = entry.Trim();
                Recipient recipient = old.Find(r => r.Name == text || r.Name + " <" + r.Address + ">" == text);
                if (recipient != null)
                {
                    old.Remove(recipient);
                    this.Recipients.List.Add(recipient);
                }
                else if (text.Length > 0)
                {
                    this.Recipients.Add(text).Type = (int)type;
                }
            }
            this.OnPropertyChange(type.ToString());
        }
    }

    public class AddressEntry
    {
        public AddressEntry(string name, string address)
        {
            this.Name = name;
            this.Address = address;
            this.AddressEntryUserType = OlAddressEntryUserType.olSmtpAddressEntry;
        }

        public string Name { get; set; }

        public string Address { get; set; }

        public OlAddressEntryUserType AddressEntryUserType { get; set; }
    }

    public class Recipients : IEnumerable
    {
        internal readonly List<Recipient> List = new List<Recipient>();
        private readonly MailItem owner;

        internal Recipients(MailItem owner)
        {
            this.owner = owner;
        }

        /// <summary>Takes "Name &lt;address&gt;" or a bare address; the new recipient is a To.</summary>
        public Recipient Add(string Name)
        {
            string name = Name.Trim();
            string address = name;
            int open = name.LastIndexOf('<');
            if (open >= 0 && name.EndsWith(">"))
            {
                address = name.Substring(open + 1, name.Length - open - 2).Trim();
                name = name.Substring(0, open).Trim().Trim('"');
                if (name.Length == 0)
                {
                    name = address;
                }
            }
            Recipient recipient = new Recipient(this.owner, new AddressEntry(name, address));
            this.List.Add(recipient);
            this.owner.OnPropertyChange("Recipients");
            return recipient;
        }

        public bool ResolveAll()
        {
            return this.List.TrueForAll(r => r.Resolve());
        }

        public IEnumerator GetEnumerator()
        {
            return this.List.ToArray().GetEnumerator();
        }
    }

    public class Recipient
    {
        private readonly MailItem owner;
        private int type = (int)OlMailRecipientType.olTo;

        internal Recipient(MailItem owner, AddressEntry addressEntry)
        {
            this.owner = owner;
            this.AddressEntry = addressEntry;
        }

        public string Name
        {
            get { return this.AddressEntry.Name; }
        }

        public string Address
        {
            get { return this.AddressEntry.Address; }
        }

        public AddressEntry AddressEntry { get; private set; }

        /// <summary>An OlMailRecipientType value.</summary>
        public int Type
        {
            get { return this.type; }
            set { this.type = value; this.owner.OnPropertyChange("Recipients"); }
        }

        /// <summary>Resolves when the address is a mail address.</summary>
        public bool Resolve()
        {
            // This stub resolves only by looking for '@' in the address, whereas Outlook checks
            // the name against its address books.
            return this.Address.Contains("@");
        }
    }

    public class Attachments : IEnumerable
    {
        internal readonly List<Attachment> List = new List<Attachment>();
        private readonly MailItem owner;

        internal Attachments(MailItem owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return this.List.Count; }
        }

        /// <summary>Attaches a copy of the file at Source under its file name.</summary>
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            // Type, Position and DisplayName are ignored in this stub; Outlook shows DisplayName
            // as the attachment's name when it is given.
            string path = (string)Source;
            Attachment attachment = new Attachment(this, Path.GetFileName(path), File.ReadAllBytes(path));
            this.List.Add(attachment);
            this.owner.OnPropertyChange("Attachments");
            return attachment;
        }

        /// <summary>Walks a copy, so an attachment may be deleted inside a foreach.</summary>
        public IEnumerator GetEnumerator()
        {
            return this.List.ToArray().GetEnumerator();
        }

        internal void Remove(Attachment attachment)
        {
            this.List.Remove(attachment);
            this.owner.OnPropertyChange("Attachments");
        }
    }

    public class Attachment
    {
        private readonly Attachments parent;
        private readonly byte[] content;

        internal Attachment(Attachments parent, string fileName, byte[] content)
        {
            this.parent = parent;
            this.FileName = fileName;
            this.content = content;
        }

        public string FileName { get; private set; }

        public int Size
        {
            get { return this.content.Length; }
        }

        public void Delete()
        {
            this.parent.Remove(this);
        }
    }

    /// <summary>Named MAPI properties of an item, such as a received mail's internet headers.</summary>
    public class PropertyAccessor
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object GetProperty(string SchemaName)
        {
            // An unset schema name throws KeyNotFoundException in this stub, where Outlook raises
            // a COM exception.
            return this.values[SchemaName];
        }

        public void SetProperty(string SchemaName, object Value)
        {
            this.values[SchemaName] = Value;
        }
    }
}
