/*
 * Provides a folder browser inside Outlook that lists one folder at a time and ties the listing to
 * the mail item CommonUtil.GetCurrentMailItem returns, showing files attached to that mail under
 * the same name in orange. RefreshListView is the one place where the list is rebuilt; the combo
 * box, the Return and Back keys, double-click, the menu actions and a FileSystemWatcher on the
 * listed folder all lead to it. The context menu attaches files, zips files or folders through
 * ZipUtil and attaches the archives, optionally with a password sent in a second mail. It also
 * removes attachments, opens a file or writes names into the body, and the selection handler
 * decides which of its items are shown. Load must run first, because it attaches the event
 * handlers and makes the first listing of the Desktop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace OutlookFileManager
{
    /// <summary>
    /// A WinForms user control whose event handlers are attached in FileManager_Load, except the
    /// body-writing menu item's, which InitializeComponent attaches.
    /// </summary>
    public class FileManager : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Characters of the keys released in the list since the last Return or selection change;
        /// lvw_FolderView_KeyUp compares it with CommonUtil.MAGIC_WORD to open the settings list.
        /// </summary>
        private string strCommand = string.Empty;
        /// <summary>
        /// Read from ZipUtil.Enabled once in FileManager_Load; while it is false both archive menu
        /// items are kept disabled.
        /// </summary>
        private bool isZipEnabled = false;

        public FileManager()
        {
            // Builds the controls only; handlers for the list, combo, menu and watcher events are
            // attached later, in FileManager_Load.
            this.InitializeComponent();
        }

        private void FileManager_Load(object sender, EventArgs e)
        {
            // Repeats settings the designer already made, then attaches handlers; until Load has
            // run, nothing reacts to keys, clicks or file changes.
            this.cmb_PathText.FormattingEnabled = true;
            this.cmb_PathText.Name = "cmb_PathText";
            this.cmb_PathText.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cmb_PathText_KeyUp);

            this.lvw_FolderView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvw_FolderView.Name = "lvw_FolderView";
            this.lvw_FolderView.UseCompatibleStateImageBehavior = false;
            this.lvw_FolderView.SelectedIndexChanged += new System.EventHandler(this.lvw_FolderView_SelectedIndexChanged);
            this.lvw_FolderView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvw_FolderView_KeyUp);
            this.lvw_FolderView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvw_FolderView_MouseDoubleClick);

            // The body-writing item is the one menu handler attached in InitializeComponent
            // instead of here.
            this.AttachmentsToolStripMenuItem.Click += new EventHandler(this.AttachmentsToolStripMenuItem_Click);
            this.ArchiveAttachmentsToolStripMenuItem.Click += new EventHandler(this.ArchiveAttachmentsToolStripMenuItem_Click);

            this.AddPassWordArchiveAttachmentsToolStripMenuItem.Click += new EventHandler(this.AddPassWordArchiveAttachmentsToolStripMenuItem_Click);

            this.UnAttachmentstoolStripMenuItem.Click += new EventHandler(this.UnAttachmentstoolStripMenuItem_Click);

            this.ExecuteToolStripMenuItem.Click += new EventHandler(this.ExecuteToolStripMenuItem_Click);

            this.fileSystemWatcher1.EnableRaisingEvents = true;
            // Makes the watcher raise its events on the control's UI thread, so its handlers can
            // rebuild the ListView directly.
            this.fileSystemWatcher1.SynchronizingObject = this;
            this.fileSystemWatcher1.Changed += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Changed);
            this.fileSystemWatcher1.Created += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Created);
            this.fileSystemWatcher1.Deleted += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Deleted);
            this.fileSystemWatcher1.Renamed += new System.IO.RenamedEventHandler(this.fileSystemWatcher1_Renamed);

            lvw_FolderView.AllowDrop = true;

            string defaultPath;

            // With no configured list the combo gets the single entry "Desktop", the enum member's
            // name, which the KeyUp handlers map back to the real Desktop path.
            if (string.IsNullOrEmpty(ConfigUtil.DefaultPathListForFileManager))
            {
                this.cmb_PathText.Items.Add(Environment.SpecialFolder.Desktop.ToString());
            }
            else
            {
                string bookMarkList = ConfigUtil.DefaultPathListForFileManager;
                // Semicolon-separated, e.g. "C:\Work;D:\Share" gives two entries; entries are
                // added as written with no existence check, and an empty segment such as one after
                // a trailing ';' becomes an empty entry.
                string[] bookMarks = bookMarkList.Split(';');
                foreach (var bookMark in bookMarks)
                {
                    this.cmb_PathText.Items.Add(bookMark);
                }
            }

            this.pnl_Infomation.BackColor = Color.WhiteSmoke;
            this.lbl_Infomation.BackColor = Color.WhiteSmoke;

            this.lvw_FolderView.LargeImageList = this.iml_LargeImageList;
            this.lvw_FolderView.SmallImageList = this.iml_SmallImageList;

            this.lvw_FolderView.DragDrop += new DragEventHandler(this.lvw_FolderView_DragDrop);

            // The first listing is always the Desktop; the configured DefaultPathForFileManager is
            // used only by RefleshView.
            defaultPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            this.BackColor = Color.White;

            RefreshListView(defaultPath);

            // The disable is repeated in lvw_FolderView_SelectedIndexChanged, because that handler
            // makes these items visible again.
            isZipEnabled = OutlookFileManager.ZipUtil.Enabled;
            if (!isZipEnabled)
            {
                this.ArchiveAttachmentsToolStripMenuItem.Enabled = false;
                this.AddPassWordArchiveAttachmentsToolStripMenuItem.Enabled = false;
            }
        }

        private void lvw_FolderView_DragDrop(object sender, DragEventArgs e)
        {
            MessageBox.Show(e.Data.ToString());
        }

        /// <summary>
        /// Public entry for reloading from outside the control: lists DefaultPathForFileManager
        /// when that folder exists, otherwise the Desktop.
        /// </summary>
        public void RefleshView()
        {
            try
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                if (Directory.Exists(ConfigUtil.DefaultPathForFileManager))
                {
                    path = ConfigUtil.DefaultPathForFileManager;
                }

                RefreshListView(path);
            }
            catch (Exception ex)
            {
                OutlookFileManager.CommonUtil.ShowSystemErrorMessange(ex, false);
            }
        }

        #region System File event

        /// <summary>
        /// All four watcher handlers ignore the event details and reload the watched folder, not
        /// the text in the combo, which the user may be editing.
        /// </summary>
        private void fileSystemWatcher1_Changed(object sender, FileSystemEventArgs e)
        {
            // The watched Path is the folder last listed in full, because RefreshListView sets it
            // only after a complete listing.
            string path = this.fileSystemWatcher1.Path;

            this.RefreshListView(path);
        }

        private void fileSystemWatcher1_Created(object sender, FileSystemEventArgs e)
        {
            string path = this.fileSystemWatcher1.Path;

            this.RefreshListView(path);
        }

        private void fileSystemWatcher1_Deleted(object sender, FileSystemEventArgs e)
        {
            string path = this.fileSystemWatcher1.Path;

            this.RefreshListView(path);
        }

        private void fileSystemWatcher1_Renamed(object sender, RenamedEventArgs e)
        {
            string path = this.fileSystemWatcher1.Path;

            this.RefreshListView(path);
        }
        #endregion

        /// <summary>
        /// Folder entries use image index 0, the "Folder.png" image the designer puts first in both
        /// image lists; the DirectoryInfo kept in Tag is what other handlers test with "is" to tell
        /// folders from files.
        /// </summary>
        private ListViewItem CreateListViewItem(System.IO.DirectoryInfo dirInfo)
        {
            try
            {
                ListViewItem lvi = null;

                // Set up the ListView items and insert them into the ListView:
                lvi = new ListViewItem();

                lvi.Text = dirInfo.Name;

                lvi.ImageIndex = 0;

                lvi.Tag = dirInfo;

                return lvi;
            }
            catch (Exception ex)
            {
                OutlookFileManager.CommonUtil.ShowSystemErrorMessange(ex, true);
                return null;
            }
        }

        /// <summary>
        /// True when at least one attachment's FileName equals the Name of at least one given file;
        /// only bare names are compared with case-sensitive ==, so "a.txt" from any folder matches
        /// an attachment "a.txt" and "A.TXT" does not. A null mail or an empty array gives false.
        /// </summary>
        private bool IsAttach(FileInfo[] files, Microsoft.Office.Interop.Outlook.MailItem mailItem)
        {
            try
            {
                bool retb = false;

                if (mailItem != null)
                {
                    foreach (Microsoft.Office.Interop.Outlook.Attachment att in mailItem.Attachments)
                    {
                        foreach (FileInfo fileInfo in files)
                        {
                            if (att.FileName == fileInfo.Name)
                            {
                                retb = true;
                                // Leaves only the inner loop; the outer loop keeps scanning, but
                                // retb can no longer go back to false.
                                break;
                            }
                        }
                    }
                }

                return retb;
            }
            catch (Exception ex)
            {
                OutlookFileManager.CommonUtil.ShowSystemErrorMessange(ex, true);
                return false;
            }
        }

        /// <summary>
        /// File entries get an icon cached per extension in iml_LargeImageList and a DarkOrange
        /// background when the open mail has an attachment of the same name.
        /// </summary>
        private ListViewItem CreateListViewItem(System.IO.FileInfo fileInfo, Microsoft.Office.Interop.Outlook.MailItem mailItem)
        {
            try
            {
                ListViewItem lvi = null;

                try
                {
                    //Extensions(拡張子)単位でチェック。
                    //なければ追加。
                    if (this.iml_LargeImageList.Images.ContainsKey(fileInfo.Extension) == false)
                    {
                        // The first ".pdf" file met fetches that file's icon and stores it under
                        // the key ".pdf"; later ".pdf" files reuse it. A failed fetch is reported
                        // and the item is still built.
                        this.iml_LargeImageList.Images.Add(fileInfo.Extension, OutlookFileManager.IconUtil.GetFileIcon(fileInfo.FullName));
                    }
                }
                catch (Exception ex)
                {
                    OutlookFileManager.CommonUtil.ShowSystemErrorMessange(ex, false);
                }

                // IndexOfKey gives -1 when no icon was stored for the extension, which leaves the
                // item without an image.
                int imageindex = this.iml_LargeImageList.Images.IndexOfKey(fileInfo.Extension);

                // Set up the ListView items and insert them into the ListView:
                lvi = new ListViewItem();

                lvi.Text = fileInfo.Name;

                lvi.ImageIndex = imageindex;

                lvi.Tag = fileInfo;

                // Same name-only comparison as IsAttach.
                if (mailItem != null)
                {
                    foreach (Microsoft.Office.Interop.Outlook.Attachment att in mailItem.Attachments)
                    {
                        if (att.FileName == fileInfo.Name)
                        {
                            lvi.BackColor = Color.DarkOrange;
                            break;
                        }
                    }
                }

                return lvi;
            }
            catch (Exception ex)
            {
                OutlookFileManager.CommonUtil.ShowSystemErrorMessange(ex, true);
                return null;
            }
        }

        /// <summary>
        /// Recomputes the context menu and the information label for the new selection. Any
        /// selection change empties strCommand, so the magic word must be typed without moving the
        /// selection.
        /// </summary>
        private void lvw_FolderView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.strCommand = string.Empty;

            try
            {
                this.lbl_Infomation.Text = "";

                // With nothing selected the menu is detached from the list, so a right-click shows
                // no menu.
                if (this.lvw_FolderView.SelectedItems.Count == 0)
                {
                    contextMenuStrip1.Enabled = false;
                    lvw_FolderView.ContextMenuStrip = null;
                    return;
                }

                contextMenuStrip1.Enabled = true;
                lvw_FolderView.ContextMenuStrip = contextMenuStrip1;

                Microsoft.Office.Interop.Outlook.MailItem currentMailItem = OutlookFileManager.CommonUtil.GetCurrentMailItem();

                List<System.IO.FileInfo> flist = new List<FileInfo>();

                foreach (ListViewItem lvi in this.lvw_FolderView.SelectedItems)
                {
                    if (lvi.Tag is System.IO.FileInfo)
                    {
                        flist.Add(((System.IO.FileInfo)lvi.Tag));
                    }
                }

                // If any selected file is already attached, the menu switches to remove-only;
                // otherwise the three attach entries show, with the two archive ones still
                // disabled when zipping is off.
                if (IsAttach(flist.ToArray(), currentMailItem))
                {
                    UnAttachmentstoolStripMenuItem.Visible = true;

                    AttachmentsToolStripMenuItem.Visible = false;
                    ArchiveAttachmentsToolStripMenuItem.Visible = false;
                    AddPassWordArchiveAttachmentsToolStripMenuItem.Visible = false;
                }
                else
                {
                    UnAttachmentstoolStripMenuItem.Visible = false;

                    AttachmentsToolStripMenuItem.Visible = true;
                    ArchiveAttachmentsToolStripMenuItem.Visible = true;
                    AddPassWordArchiveAttachmentsToolStripMenuItem.Visible = true;

                    if (!isZipEnabled)
                    {
                        this.ArchiveAttachmentsToolStripMenuItem.Enabled = false;
                        this.AddPassWordArchiveAttachmentsToolStripMenuItem.Enabled = false;
                    }
                }

                // With several items selected, Execute and the separator keep the visibility the
                // last single selection left; the Execute click handler returns unless exactly one
                // item is selected.
                if (this.lvw_FolderView.SelectedItems.Count == 1)
                {
                    ListViewItem lvi_Selected = this.lvw_FolderView.SelectedItems[0];

                    if (lvi_Selected.Tag is System.IO.DirectoryInfo)
                    {
                        // Folders can't be attached directly or executed, but the archive items
                        // stay visible since a folder can be zipped.
                        AttachmentsToolStripMenuItem.Visible = false;
                        ExecuteToolStripMenuItem.Visible = false;
                        toolStripSeparator1.Visible = false;
                    }
                    else if (lvi_Selected.Tag is System.IO.FileInfo)
                    {
                        AttachmentsToolStripMenuItem.Visible = true;
                        ExecuteToolStripMenuItem.Visible = true;
                        toolStripSeparator1.Visible = true;

                        System.IO.FileInfo info = (System.IO.FileInfo)lvi_Selected.Tag;

                        // Two lines after a leading line break: the last write time in
                        // CommonUtil.DATE_FORMAT_YMDHMS1 and the size as CommonUtil.GetSize
                        // formats it.
                        string infomationText = System.Environment.NewLine + string.Format("LastWriteTime:{0}", info.LastWriteTime.ToString(OutlookFileManager.CommonUtil.DATE_FORMAT_YMDHMS1)) +
                            System.Environment.NewLine + string.Format("Size:{0}", OutlookFileManager.CommonUtil.GetSize(info.Length));

                        if (currentMailItem != null)
                        {
                            bool isAttachmentFile = false;

                            foreach (Microsoft.Office.Interop.Outlook.Attachment att in currentMailItem.Attachments)
                            {
                                if (att.FileName == info.Name)
                                {
                                    isAttachmentFile = true;
                                    break;
                                }
                            }

                            // Recolours the item here too, since the attachment may have been
                            // added or removed after the list was built.
                            if (isAttachmentFile)
                            {
                                infomationText = infomationText + System.Environment.NewLine + @"<<Attachment File>>";

                                lvi_Selected.BackColor = Color.DarkOrange;

                                AttachmentsToolStripMenuItem.Visible = false;
                                ExecuteToolStripMenuItem.Visible = false;
                                toolStripSeparator1.Visible = false;
                            }
                            else
                            {
                                lvi_Selected.BackColor = Color.White;
                            }
                        }

                        lbl_Infomation.Text = infomationText;
                    }
                }
            }
            catch (Exception ex)
            {
                OutlookFileManager.CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        /// <summary>
        /// Lists one folder into the ListView, folders first and then visible files, and moves the
        /// combo text and the watcher to it; every navigation, the watcher events and several menu
        /// actions end here.
        /// </summary>
        private void RefreshListView(string path)
        {
            try
            {
                // Off while the list is rebuilt and the watcher Path is changed; it is switched
                // back on at the end of a full reload, or on the folder shown before when this one
                // can't be read.
                fileSystemWatcher1.EnableRaisingEvents = false;

                // Refresh repaints the emptied label at once, before the folder is read.
                lbl_Infomation.Text = "";
                lbl_Infomation.Refresh();

                lvw_FolderView.Items.Clear();

                Microsoft.Office.Interop.Outlook.MailItem currentMailItem = null;

                try
                {
                    currentMailItem = OutlookFileManager.CommonUtil.GetCurrentMailItem();

                    // A sent mail leaves the list empty and the watcher off: this return comes
                    // before the listing and before the watcher is switched back on, and also
                    // before BeginUpdate, so no EndUpdate is owed.
                    if (currentMailItem != null && currentMailItem.Sent)
                    {
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // A failure to get the mail is reported and the listing goes on with
                    // currentMailItem null, so nothing gets highlighted.
                    OutlookFileManager.CommonUtil.ShowSystemErrorMessange(ex, false);
                }

                // A missing folder falls back to the Desktop without a message, and the combo then
                // shows the Desktop path, not what was typed.
                if (Directory.Exists(path) == false)
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }

                lvw_FolderView.BeginUpdate();

                try
                {
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(path);
                    //フォルダを取得して、リスト作成
                    foreach (System.IO.DirectoryInfo dinfo in di.GetDirectories())
                    {
                        lvw_FolderView.Items.Add(CreateListViewItem(dinfo));
                    }

                    foreach (System.IO.FileInfo fileInfo in di.GetFiles())
                    {
                        // Hidden files and shortcuts are left out; ToLower makes ".LNK" match too.
                        // Folders are listed whatever their attributes.
                        if ((fileInfo.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden &&
                            !(fileInfo.Extension.ToLower() == ".lnk"))
                        {
                            lvw_FolderView.Items.Add(CreateListViewItem(fileInfo, currentMailItem));
                        }
                    }
                }
                finally
                {
                    // Also when a folder can't be listed, e.g. access denied.
                    this.lvw_FolderView.EndUpdate();
                }

                // The combo text moves only after a complete listing, so a failed listing leaves
                // it on the previous folder's path.
                cmb_PathText.Text = path;

                this.fileSystemWatcher1.Path = path;
                // Changes inside subfolders trigger no reload; only the listed folder itself is
                // watched.
                this.fileSystemWatcher1.IncludeSubdirectories = false;

                this.fileSystemWatcher1.EnableRaisingEvents = true;
            }
            catch (Exception ex)
            {
                // Path.Length > 0 is false only before any listing has succeeded, because the
                // watcher's Path starts empty, and then the watcher stays off.
                OutlookFileManager.CommonUtil.ShowSystemErrorMessange(ex, true);

                // A folder that can't be listed leaves the watcher on the folder shown before.
                this.fileSystemWatcher1.EnableRaisingEvents = this.fileSystemWatcher1.Path.Length > 0;
            }
        }

        /// <summary>
        /// Keyboard commands of the list: Return opens the selected folder, Back goes to the parent
        /// of the combo path, Delete removes selected attachments from the mail; other keys only
        /// feed strCommand.
        /// </summary>
        private void lvw_FolderView_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Return && this.strCommand.ToLower() == CommonUtil.MAGIC_WORD)
                {
                    this.strCommand = string.Empty;

                    ConfigList setting = new ConfigList();
                    setting.Show();
                    return;
                }

                if (e.KeyCode == System.Windows.Forms.Keys.Return)
                {
                    this.strCommand = string.Empty;
                }
                else
                {
                    // KeyValue is the key code, so letter keys add upper-case letters, e.g. A adds
                    // 'A' (65), and the ToLower above makes case irrelevant; Back and Delete are
                    // appended too.
                    this.strCommand = this.strCommand + (char)(e.KeyValue);
                }

                // Only Return, Back and Delete go on to the path handling below.
                if (e.KeyCode != System.Windows.Forms.Keys.Return &&
                    e.KeyCode != System.Windows.Forms.Keys.Back &&
                    e.KeyCode != System.Windows.Forms.Keys.Delete)
                { return; }

                // Here the combo text, not the watcher Path, is taken as the current folder, so a
                // path the user has typed but not confirmed is used as it stands.
                string path = this.cmb_PathText.Text.Trim();

                // Maps the names that these three SpecialFolder members give with ToString, as
                // bookmarks may hold them, to their real paths; any other text is taken as a path.
                if (path == System.Environment.SpecialFolder.Desktop.ToString())
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }

                if (path == System.Environment.SpecialFolder.Personal.ToString())
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                if (path == System.Environment.SpecialFolder.Recent.ToString())
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Recent);
                }

                // Checked for all three keys, so an invalid combo text also blocks Back and
                // Delete.
                if (Directory.Exists(path) == false)
                {
                    CommonUtil.ShowErrorMessange("Not found. [" + path + "]", "Error");
                    return;
                }

                if (e.KeyCode == System.Windows.Forms.Keys.Return)
                {
                    // Return acts only when exactly one item is selected and it is a folder; a
                    // selected file is ignored.
                    if (this.lvw_FolderView.SelectedItems.Count == 0)
                    {
                        return;
                    }

                    if (this.lvw_FolderView.SelectedItems.Count != 1)
                    {
                        return;
                    }

                    ListViewItem lvi_Selected = this.lvw_FolderView.SelectedItems[0];

                    if (lvi_Selected.Tag is System.IO.DirectoryInfo)
                    {
                        System.IO.DirectoryInfo work = (System.IO.DirectoryInfo)lvi_Selected.Tag;

                        path = work.FullName;

                        if (Directory.Exists(path) == false)
                        {
                            CommonUtil.ShowErrorMessange("Not found. [" + path + "]", "Error");
                            return;
                        }

                        RefreshListView(path);
                    }
                }

                if (e.KeyCode == System.Windows.Forms.Keys.Back)
                {
                    // E.g. "C:\Users\me" goes to "C:\Users"; at a drive root Parent is null and
                    // nothing happens.
                    System.IO.DirectoryInfo info = new System.IO.DirectoryInfo(path);

                    if (info.Parent == null)
                    {
                        return;
                    }

                    path = info.Parent.FullName;

                    RefreshListView(path);
                }

                // Delete never touches files on disk; it only removes mail attachments whose
                // FileName equals a selected item's text.
                if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                {
                    Microsoft.Office.Interop.Outlook.MailItem currentMailItem = OutlookFileManager.CommonUtil.GetCurrentMailItem();

                    // Without an open mail there is nothing to delete.
                    if (currentMailItem == null || currentMailItem.Attachments.Count == 0)
                    {
                        return;
                    }

                    // The first pass only decides whether any selected item is attached, so the
                    // confirmation appears only when there is something to delete.
                    bool isFind = false;
                    foreach (ListViewItem lvi_Selected in this.lvw_FolderView.SelectedItems)
                    {
                        if (currentMailItem.Attachments.Count == 0)
                        {
                            break;
                        }

                        foreach (Microsoft.Office.Interop.Outlook.Attachment att in currentMailItem.Attachments)
                        {
                            if (lvi_Selected.Text == att.FileName)
                            {
                                isFind = true;
                                break;
                            }
                        }

                        if (isFind)
                        {
                            break;
                        }
                    }

                    if (isFind)
                    {
                        DialogResult result = MessageBox.Show("Delete Attachments ?", "Conform", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

                        if (result == DialogResult.OK)
                        {
                            foreach (ListViewItem lvi_Selected in this.lvw_FolderView.SelectedItems)
                            {
                                if (currentMailItem.Attachments.Count == 0)
                                {
                                    break;
                                }

                                foreach (Microsoft.Office.Interop.Outlook.Attachment att in currentMailItem.Attachments.Cast<Microsoft.Office.Interop.Outlook.Attachment>().ToList())
                                {
                                    if (lvi_Selected.Text == att.FileName)
                                    {
                                        // Deletes every attachment with that name, so duplicates
                                        // attached twice both go: a copy is walked, since each
                                        // deletion shifts the collection.
                                        att.Delete();
                                    }
                                }
                            }
                        }

                        // Runs whenever a match was found, after OK or Cancel; after OK it clears
                        // the orange background of the removed attachments.
                        RefreshListView(path);
                    }
                }
            }
            catch (Exception ex)
            {
                OutlookFileManager.CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        /// <summary>
        /// Double-click enters a folder; on a file it does nothing, so opening a file needs the
        /// Execute menu item.
        /// </summary>
        private void lvw_FolderView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (this.lvw_FolderView.SelectedItems.Count == 0)
                {
                    return;
                }

                if (this.lvw_FolderView.SelectedItems.Count != 1)
                {
                    return;
                }

                ListViewItem lvi_Selected = this.lvw_FolderView.SelectedItems[0];

                if (lvi_Selected.Tag is System.IO.FileInfo)
                {
                    return;
                }

                // Every item that isn't a FileInfo was built by the DirectoryInfo overload, so the
                // cast holds for items from RefreshListView.
                System.IO.DirectoryInfo work = (System.IO.DirectoryInfo)lvi_Selected.Tag;

                string path = work.FullName;

                if (Directory.Exists(path) == false)
                {
                    CommonUtil.ShowErrorMessange("Not found. [" + path + "]", "Error");
                    return;
                }

                RefreshListView(path);
            }
            catch (Exception ex)
            {
                OutlookFileManager.CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        /// <summary>
        /// Return in the combo jumps to the typed path after the same special-folder mapping as
        /// lvw_FolderView_KeyUp.
        /// </summary>
        private void cmb_PathText_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode != System.Windows.Forms.Keys.Return)
                { return; }

                string path = this.cmb_PathText.Text.Trim();

                if (path == System.Environment.SpecialFolder.Desktop.ToString())
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }

                if (path == System.Environment.SpecialFolder.Personal.ToString())
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                if (path == System.Environment.SpecialFolder.Recent.ToString())
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Recent);
                }

                if (Directory.Exists(path) == false)
                {
                    CommonUtil.ShowErrorMessange("Not found. [" + path + "]", "Error");
                    return;
                }

                // RefreshListView writes the full path back into the combo, so the entry "Desktop"
                // is replaced by the real Desktop path.
                RefreshListView(path);
            }
            catch (Exception ex)
            {
                OutlookFileManager.CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        /// <summary>
        /// Opens the one selected file with the program associated with it.
        /// </summary>
        private void ExecuteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.lvw_FolderView.SelectedItems.Count == 0)
                {
                    return;
                }

                if (this.lvw_FolderView.SelectedItems.Count != 1)
                {
                    return;
                }

                ListViewItem lvi_Selected = this.lvw_FolderView.SelectedItems[0];

                System.IO.FileInfo work = (System.IO.FileInfo)lvi_Selected.Tag;

                // 10485760 bytes is 10 × 1024 × 1024, so files over 10 MiB are refused; a file of
                // exactly 10485760 bytes is still opened.
                if (work.Length > 10485760L)
                {
                    CommonUtil.ShowErrorMessange("File size is big.", "Error");
                    return;
                }

                System.Diagnostics.Process p = new System.Diagnostics.Process();

                // A document path as FileName starts its associated program through the shell,
                // which relies on UseShellExecute being true, its default on .NET Framework.
                p.StartInfo.FileName = work.FullName;

                // Mono's shell execute does not hand a document to xdg-open, so there it is
                // handed over directly.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    p.StartInfo.FileName = "xdg-open";
                    p.StartInfo.Arguments = "\"" + work.FullName + "\"";
                }

                p.Start();
                // Disposing releases only this Process object; the started program keeps running.
                p.Dispose();
            }
            catch (Exception ex)
            {
                OutlookFileManager.CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        /// <summary>
        /// Zips each selected file or folder separately under one password, attaches every archive
        /// to the open unsent mail, then opens a second mail carrying the password to the same
        /// recipients.
        /// </summary>
        private void AddPassWordArchiveAttachmentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Microsoft.Office.Interop.Outlook.MailItem currentMailItem = OutlookFileManager.CommonUtil.GetCurrentMailItem();
                if (currentMailItem == null || currentMailItem.Sent)
                {
                    return;
                }

                string password = string.Empty;

                // The password comes from ZipUtil.CreatePassword given the subject, or an empty
                // string when there is no subject.
                if (string.IsNullOrEmpty(currentMailItem.Subject))
                {
                    password = ZipUtil.CreatePassword(string.Empty);
                }
                else
                {
                    password = ZipUtil.CreatePassword(currentMailItem.Subject);
                }

                string fileName = string.Empty;

                foreach (ListViewItem lvi_Selected in this.lvw_FolderView.SelectedItems)
                {
                    if (lvi_Selected.Tag != null)
                    {
                        if (lvi_Selected.Tag is System.IO.FileInfo)
                        {
                            List<System.IO.FileInfo> fileList = new List<FileInfo>();

                            fileList.Add((System.IO.FileInfo)lvi_Selected.Tag);

                            // The archive is written beside its source, e.g. "C:\docs\a.txt"
                            // becomes "C:\docs\a.txt.zi_", and is not deleted here after
                            // attaching.
                            fileName = ((System.IO.FileInfo)lvi_Selected.Tag).FullName + ".zi_";

                            ZipUtil.CreateZipFile(fileName, fileList.ToArray(), password);

                            currentMailItem.Attachments.Add(fileName, Missing.Value, Missing.Value, Missing.Value);
                        }
                        else if (lvi_Selected.Tag is System.IO.DirectoryInfo)
                        {
                            System.IO.DirectoryInfo work = (System.IO.DirectoryInfo)lvi_Selected.Tag;

                            // A folder "C:\docs\proj" is archived to "C:\docs\proj.zi_", a sibling
                            // of the folder.
                            fileName = work.FullName.Trim() + ".zi_";

                            ZipUtil.CreateZipFile(fileName, work, password);

                            currentMailItem.Attachments.Add(fileName, Missing.Value, Missing.Value, Missing.Value);
                        }
                    }
                }


                // fileName holds only the last archive made, so the note names that one file even
                // when several were attached; with nothing selected it is empty, the FileInfo
                // constructor throws and the catch reports it.
                System.IO.FileInfo info = new FileInfo(fileName);

                Microsoft.Office.Interop.Outlook.MailItem noteMail = (Microsoft.Office.Interop.Outlook.MailItem)Globals.ThisAddIn.Application.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);

                noteMail.Subject = "Password:" + currentMailItem.Subject;
                noteMail.Body = "Password=[" + password + "]" + System.Environment.NewLine + "File=[" + info.Name + "]";

                Microsoft.Office.Interop.Outlook.Recipients recipients = currentMailItem.Recipients;
                foreach (Microsoft.Office.Interop.Outlook.Recipient r in recipients)
                {
                    Microsoft.Office.Interop.Outlook.Recipient recipient = null;

                    // A recipient whose display name already contains the address, e.g. one shown
                    // as the address itself, and Exchange users are added by name; others are
                    // added as "Name <Address>" so the address resolves.
                    if (r.Name.Contains(r.Address))
                    {
                        recipient = noteMail.Recipients.Add(r.Name);
                    }
                    else if (r.AddressEntry.AddressEntryUserType == Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olExchangeUserAddressEntry)
                    {
                        recipient = noteMail.Recipients.Add(r.Name);
                    }
                    else
                    {
                        recipient = noteMail.Recipients.Add(r.Name + " <" + r.Address + ">");
                    }

                    recipient.AddressEntry.Address = r.Address; //MAILADDRESS
                    // Keeps each recipient's To, CC or BCC type from the original mail before
                    // resolving.
                    recipient.Type = r.Type;
                    recipient.Resolve();

                }
                // 新しいアイテムの表示
                noteMail.Display(false);
            }
            catch (Exception ex)
            {
                OutlookFileManager.CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        /// <summary>
        /// Attaches the selected files by full path; selected folders are skipped, since only the
        /// archive items handle folders.
        /// </summary>
        private void AttachmentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Microsoft.Office.Interop.Outlook.MailItem currentMailItem = OutlookFileManager.CommonUtil.GetCurrentMailItem();

                foreach (ListViewItem lvi_Selected in this.lvw_FolderView.SelectedItems)
                {
                    if (lvi_Selected.Tag != null)
                    {
                        if (lvi_Selected.Tag is System.IO.FileInfo)
                        {
                            System.IO.FileInfo work = (System.IO.FileInfo)lvi_Selected.Tag;

                            currentMailItem.Attachments.Add(work.FullName);
                        }
                    }
                }

                // The reload shows the new attachments in orange; it lists the combo text, which
                // may differ from the watched folder if the user has edited it.
                string path = this.cmb_PathText.Text.Trim();

                RefreshListView(path);
            }
            catch (Exception ex)
            {
                OutlookFileManager.CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        /// <summary>
        /// Same per-item archiving as the password variant, with a null password and no note mail.
        /// </summary>
        private void ArchiveAttachmentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Microsoft.Office.Interop.Outlook.MailItem currentMailItem = OutlookFileManager.CommonUtil.GetCurrentMailItem();
                if (currentMailItem == null || currentMailItem.Sent)
                {
                    return;
                }

                string fileName = string.Empty;

                foreach (ListViewItem lvi_Selected in this.lvw_FolderView.SelectedItems)
                {
                    if (lvi_Selected.Tag != null)
                    {
                        if (lvi_Selected.Tag is System.IO.FileInfo)
                        {
                            List<System.IO.FileInfo> fileList = new List<FileInfo>();

                            fileList.Add((System.IO.FileInfo)lvi_Selected.Tag);

                            fileName = ((System.IO.FileInfo)lvi_Selected.Tag).FullName + ".zi_";

                            ZipUtil.CreateZipFile(fileName, fileList.ToArray(), null);

                            // No reload follows here; the new .zi_ file in the listed folder
                            // normally fires the watcher, whose handler reloads the list.
                            currentMailItem.Attachments.Add(fileName);
                        }
                        else if (lvi_Selected.Tag is System.IO.DirectoryInfo)
                        {
                            System.IO.DirectoryInfo work = (System.IO.DirectoryInfo)lvi_Selected.Tag;

                            fileName = work.FullName.Trim() + ".zi_";

                            ZipUtil.CreateZipFile(fileName, work, null);

                            currentMailItem.Attachments.Add(fileName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                OutlookFileManager.CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        /// <summary>
        /// Removes from the open mail every attachment whose FileName equals a selected item's
        /// text, without asking first.
        /// </summary>
        private void UnAttachmentstoolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.lvw_FolderView.SelectedItems.Count == 0)
                {
                    return;
                }

                Microsoft.Office.Interop.Outlook.MailItem currentMailItem = OutlookFileManager.CommonUtil.GetCurrentMailItem();

                if (currentMailItem == null || currentMailItem.Attachments.Count == 0)
                {
                    return;
                }

                foreach (ListViewItem lvi_Selected in this.lvw_FolderView.SelectedItems)
                {
                    if (currentMailItem.Attachments.Count == 0)
                    {
                        break;
                    }

                    // A copy is walked, since each deletion shifts the collection.
                    foreach (Microsoft.Office.Interop.Outlook.Attachment att in currentMailItem.Attachments.Cast<Microsoft.Office.Interop.Outlook.Attachment>().ToList())
                    {
                        if (lvi_Selected.Text == att.FileName)
                        {
                            att.Delete();
                        }
                    }
                }

                // Reloads so removed attachments lose their orange background.
                string path = this.cmb_PathText.Text.Trim();

                RefreshListView(path);
            }
            catch (Exception ex)
            {
                OutlookFileManager.CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }
        /// <summary>
        /// Puts each selected name on its own line before the current body, so the last one ends up
        /// first: selecting a and then b gives "b", "a", then the old body.
        /// </summary>
        private void writeFileListInBodyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            try
            {
                if (this.lvw_FolderView.SelectedItems.Count == 0)
                {
                    return;
                }

                Microsoft.Office.Interop.Outlook.MailItem currentMailItem = OutlookFileManager.CommonUtil.GetCurrentMailItem();

                foreach (ListViewItem lvi_Selected in this.lvw_FolderView.SelectedItems)
                {
                    currentMailItem.Body = lvi_Selected.Text + System.Environment.NewLine + currentMailItem.Body;
                }
            }
            catch (Exception ex)
            {
                OutlookFileManager.CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The watcher is created with new, not added to components, so it is disposed here
            // separately.
            if (disposing && (components != null))
            {
                components.Dispose();
                fileSystemWatcher1.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Method required for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileManager));
            this.panel2 = new System.Windows.Forms.Panel();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.cmb_PathText = new System.Windows.Forms.ComboBox();
            this.lvw_FolderView = new System.Windows.Forms.ListView();
            this.pnl_Infomation = new System.Windows.Forms.Panel();
            this.lbl_Infomation = new System.Windows.Forms.Label();
            this.iml_LargeImageList = new System.Windows.Forms.ImageList(this.components);
            this.iml_SmallImageList = new System.Windows.Forms.ImageList(this.components);
            this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AttachmentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ArchiveAttachmentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AddPassWordArchiveAttachmentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UnAttachmentstoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ExecuteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeFileListInBodyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.pnl_Infomation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.splitContainer3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(235, 479);
            this.panel2.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.splitContainer4);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.pnl_Infomation);
            this.splitContainer3.Size = new System.Drawing.Size(235, 479);
            this.splitContainer3.SplitterDistance = 399;
            this.splitContainer3.TabIndex = 0;
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.Location = new System.Drawing.Point(0, 0);
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.cmb_PathText);
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.Controls.Add(this.lvw_FolderView);
            this.splitContainer4.Size = new System.Drawing.Size(235, 399);
            this.splitContainer4.SplitterDistance = 25;
            this.splitContainer4.TabIndex = 0;
            // 
            // cmb_PathText
            // 
            this.cmb_PathText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmb_PathText.FormattingEnabled = true;
            this.cmb_PathText.Location = new System.Drawing.Point(0, 0);
            this.cmb_PathText.Name = "cmb_PathText";
            this.cmb_PathText.Size = new System.Drawing.Size(235, 20);
            this.cmb_PathText.TabIndex = 0;
            // 
            // lvw_FolderView
            // 
            this.lvw_FolderView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvw_FolderView.Location = new System.Drawing.Point(0, 0);
            this.lvw_FolderView.Name = "lvw_FolderView";
            this.lvw_FolderView.Size = new System.Drawing.Size(235, 370);
            this.lvw_FolderView.TabIndex = 0;
            this.lvw_FolderView.UseCompatibleStateImageBehavior = false;
            // 
            // pnl_Infomation
            // 
            this.pnl_Infomation.Controls.Add(this.lbl_Infomation);
            this.pnl_Infomation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_Infomation.Location = new System.Drawing.Point(0, 0);
            this.pnl_Infomation.Name = "pnl_Infomation";
            this.pnl_Infomation.Size = new System.Drawing.Size(235, 76);
            this.pnl_Infomation.TabIndex = 0;
            // 
            // lbl_Infomation
            // 
            this.lbl_Infomation.AutoSize = true;
            this.lbl_Infomation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_Infomation.Location = new System.Drawing.Point(0, 0);
            this.lbl_Infomation.Name = "lbl_Infomation";
            this.lbl_Infomation.Size = new System.Drawing.Size(35, 12);
            this.lbl_Infomation.TabIndex = 0;
            this.lbl_Infomation.Text = "label1";
            // 
            // iml_LargeImageList
            // 
            this.iml_LargeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml_LargeImageList.ImageStream")));
            this.iml_LargeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.iml_LargeImageList.Images.SetKeyName(0, "Folder.png");
            // 
            // iml_SmallImageList
            // 
            this.iml_SmallImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml_SmallImageList.ImageStream")));
            this.iml_SmallImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.iml_SmallImageList.Images.SetKeyName(0, "Folder.png");
            // 
            // fileSystemWatcher1
            // 
            this.fileSystemWatcher1.EnableRaisingEvents = true;
            this.fileSystemWatcher1.SynchronizingObject = this;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AttachmentsToolStripMenuItem,
            this.ArchiveAttachmentsToolStripMenuItem,
            this.AddPassWordArchiveAttachmentsToolStripMenuItem,
            this.UnAttachmentstoolStripMenuItem,
            this.toolStripSeparator1,
            this.ExecuteToolStripMenuItem,
            this.writeFileListInBodyToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(273, 142);
            this.contextMenuStrip1.Text = "添付";
            // 
            // AttachmentsToolStripMenuItem
            // 
            this.AttachmentsToolStripMenuItem.Name = "AttachmentsToolStripMenuItem";
            this.AttachmentsToolStripMenuItem.Size = new System.Drawing.Size(272, 22);
            this.AttachmentsToolStripMenuItem.Text = "Attachments";
            // 
            // ArchiveAttachmentsToolStripMenuItem
            // 
            this.ArchiveAttachmentsToolStripMenuItem.Name = "ArchiveAttachmentsToolStripMenuItem";
            this.ArchiveAttachmentsToolStripMenuItem.Size = new System.Drawing.Size(272, 22);
            this.ArchiveAttachmentsToolStripMenuItem.Text = "ArchiveAttachments";
            // 
            // AddPassWordArchiveAttachmentsToolStripMenuItem
            // 
            this.AddPassWordArchiveAttachmentsToolStripMenuItem.Name = "AddPassWordArchiveAttachmentsToolStripMenuItem";
            this.AddPassWordArchiveAttachmentsToolStripMenuItem.Size = new System.Drawing.Size(272, 22);
            this.AddPassWordArchiveAttachmentsToolStripMenuItem.Text = "AddPassWordArchiveAttachments";
            // 
            // UnAttachmentstoolStripMenuItem
            // 
            this.UnAttachmentstoolStripMenuItem.Name = "UnAttachmentstoolStripMenuItem";
            this.UnAttachmentstoolStripMenuItem.Size = new System.Drawing.Size(272, 22);
            this.UnAttachmentstoolStripMenuItem.Text = "UnAttachments";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(269, 6);
            // 
            // ExecuteToolStripMenuItem
            // 
            this.ExecuteToolStripMenuItem.Name = "ExecuteToolStripMenuItem";
            this.ExecuteToolStripMenuItem.Size = new System.Drawing.Size(272, 22);
            this.ExecuteToolStripMenuItem.Text = "Execute";
            // 
            // writeFileListInBodyToolStripMenuItem
            // 
            this.writeFileListInBodyToolStripMenuItem.Name = "writeFileListInBodyToolStripMenuItem";
            this.writeFileListInBodyToolStripMenuItem.Size = new System.Drawing.Size(272, 22);
            this.writeFileListInBodyToolStripMenuItem.Text = "WriteFileListInBody";
            this.writeFileListInBodyToolStripMenuItem.Click += new System.EventHandler(this.writeFileListInBodyToolStripMenuItem_Click);
            // 
            // FileManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Name = "FileManager";
            this.Size = new System.Drawing.Size(235, 479);
            this.Load += new System.EventHandler(this.FileManager_Load);
            this.panel2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            this.splitContainer4.ResumeLayout(false);
            this.pnl_Infomation.ResumeLayout(false);
            this.pnl_Infomation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.ComboBox cmb_PathText;
        private System.Windows.Forms.ListView lvw_FolderView;
        private System.Windows.Forms.Panel pnl_Infomation;
        private System.Windows.Forms.Label lbl_Infomation;
        /// <summary>
        /// Index 0 is the folder image from resources; file icons are added at run time, keyed by
        /// extension.
        /// </summary>
        private System.Windows.Forms.ImageList iml_LargeImageList;
        /// <summary>
        /// Holds the folder image only; file icons are added to the large list alone.
        /// </summary>
        private System.Windows.Forms.ImageList iml_SmallImageList;
        /// <summary>
        /// Watches the folder last listed in full; its events reload the list.
        /// </summary>
        private System.IO.FileSystemWatcher fileSystemWatcher1;
        /// <summary>
        /// Attached to lvw_FolderView only while at least one item is selected.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem AttachmentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ArchiveAttachmentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AddPassWordArchiveAttachmentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ExecuteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UnAttachmentstoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem writeFileListInBodyToolStripMenuItem;
    }
}
