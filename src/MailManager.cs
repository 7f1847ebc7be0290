/*
 * A user control that browses Outlook folders and lets the user copy sender and recipient lines
 * from a viewed message into the To, Cc or Bcc field of the mail item returned by
 * CommonUtil.GetCurrentMailItem. A refresh fills the top list with a folder's subfolders followed
 * by a capped number of its items, and stores the shown folder in _currentFolder, which Backspace
 * later uses to climb to the parent. Selecting entries in the top list writes text lines into the
 * lower detail list. Only lines prefixed From:, To: or Cc: enable the context menu and are taken
 * by its handlers. Typed keys collect in strCommand, which selection changes reset and Enter
 * compares with CommonUtil.MAGIC_WORD to open ConfigList.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace OutlookFileManager
{
    public partial class MailManager : UserControl
    {
        //現在のフォルダ情報を保持
        private Folder _currentFolder = null;

        //キー入力の文字列
        private string strCommand = string.Empty;

        /// <summary>
        /// InitializeComponent creates the split layout, the two lists and the context menu, and
        /// wires every event handler below. The image list is attached to the view later, in
        /// MailManager_Load.
        /// </summary>
        public MailManager()
        {
            InitializeComponent();
        }

        //画面を再描画する
        public void RefleshView()
        {
            // Refreshes from whatever folder the active Outlook explorer shows; the private
            // overload does the same for a given folder. Subfolders and items are read in separate
            // try blocks, so a failure in one still leaves the other's entries. Only a failure
            // outside them reaches the outer catch, which passes true instead of false.
            try
            {
                // Both lists are cleared first so a refresh never appends to the previous folder's
                // entries or details.
                this.OutlookItemsView.Items.Clear();
                this.OutlookItemDetail.Items.Clear();

                //初期情報
                Explorer explorer = Globals.ThisAddIn.Application.ActiveExplorer();
                string path = explorer.CurrentFolder.FolderPath;
                this.OutlookFolderPath.Text = path;

                //フォルダ情報をセット
                this._currentFolder = (Folder)explorer.CurrentFolder;

                //子フォルダ
                try
                {
                    // Subfolders are added before any item and get icon 0, so they appear ahead of
                    // the items in the view.
                    foreach (Folder obj in explorer.CurrentFolder.Folders)
                    {
                        ListViewItem lvItem = this.CreateListViewItem(obj);
                        this.OutlookItemsView.Items.Add(lvItem);
                    }
                }
                catch (System.Exception ex)
                {
                    CommonUtil.ShowSystemErrorMessange(ex, false);
                }

                //子アイテム
                try
                {
                    List<ListViewItem> itemsAry = new List<ListViewItem>();
                    //表示件数分
                    int no = 0;

                    // Items are walked backwards: GetLast first, then GetPrevious. The first entry
                    // collected is the collection's last item, and the walk ends when GetPrevious
                    // returns null.
                    Items outlookItems = explorer.CurrentFolder.Items;
                    dynamic item = outlookItems.GetLast();
                    // The counter rises on every step, including steps whose item could not be
                    // turned into an entry, so the cap counts items read rather than entries
                    // shown. Example: with a cap of 50 and a folder of 10 items, the loop ends on
                    // the null after the tenth item; with 200 items it stops after 50.
                    for (; no < ConfigUtil.MaxItemCountForMailManager; no++)
                    {
                        if (item == null)
                        {
                            break;
                        }

                        ListViewItem lvItem = this.CreateListViewItem(item);
                        // CreateListViewItem returns null when reading the item fails; such items
                        // are left out but still counted.
                        if (lvItem != null)
                        {
                            itemsAry.Add(lvItem);
                        }

                        //次　※ここで該当なしで抜ける
                        item = outlookItems.GetPrevious();
                    }

                    //逆順で入れる
                    foreach (ListViewItem item1 in itemsAry)
                    {
                        // Entries go into the view in the order they were collected, so they start
                        // from the collection's last item and run backwards.
                        this.OutlookItemsView.Items.Add(item1);
                    }
                }
                catch (System.Exception ex)
                {
                    CommonUtil.ShowSystemErrorMessange(ex, false);
                }
            }
            catch (System.Exception ex)
            {
                //システムエラー
                CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        //画面を再描画する
        private void RefleshView(Folder folder)
        {
            // Same steps as the public overload, but for a folder chosen in this control by
            // double-click, Enter or Backspace instead of the explorer's current folder.
            try
            {
                this.OutlookItemsView.Items.Clear();
                this.OutlookItemDetail.Items.Clear();

                //初期情報
                this._currentFolder = folder;
                // _currentFolder is set before any listing, so Backspace climbs from this folder
                // even if listing its contents fails.
                this.OutlookFolderPath.Text = folder.FolderPath;

                //子フォルダ
                try
                {
                    foreach (Folder obj in folder.Folders)
                    {
                        ListViewItem lvItem = this.CreateListViewItem(obj);
                        this.OutlookItemsView.Items.Add(lvItem);
                    }
                }
                catch (System.Exception ex)
                {
                    CommonUtil.ShowSystemErrorMessange(ex, false);
                }

                //子アイテム
                try
                {
                    List<ListViewItem> itemsAry = new List<ListViewItem>();
                    //表示件数分
                    int no = 0;

                    Items outlookItems = folder.Items;
                    dynamic item = outlookItems.GetLast();
                    for (; no < ConfigUtil.MaxItemCountForMailManager; no++)
                    {
                        if (item == null)
                        {
                            break;
                        }

                        ListViewItem lvItem = this.CreateListViewItem(item);
                        if (lvItem != null)
                        {
                            itemsAry.Add(lvItem);
                        }

                        //次　※ここで該当なしで抜ける
                        item = outlookItems.GetPrevious();
                    }

                    //逆順で入れる
                    foreach (ListViewItem item1 in itemsAry)
                    {
                        this.OutlookItemsView.Items.Add(item1);
                    }
                }
                catch (System.Exception ex)
                {
                    CommonUtil.ShowSystemErrorMessange(ex, false);
                }
            }
            catch (System.Exception ex)
            {
                //システムエラー
                CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        /// <summary>
        /// Runs when the control loads. The image list attached here has Folder.png at index 0 and
        /// base_envelope_32.png at index 1, the two ImageIndex values the CreateListViewItem
        /// overloads set. The refresh is skipped while the control is hidden, leaving the view
        /// empty until RefleshView is called.
        /// </summary>
        private void MailManager_Load(object sender, EventArgs e)
        {
            //アイコンを設定
            this.OutlookItemsView.LargeImageList = this.IconLargeImageList;

            //画面を再描画
            if (this.Visible)
            {
                this.RefleshView();
            }

            //見た目調整
            this.BackColor = System.Drawing.Color.White;
            this.OutlookItemsView.BorderStyle = BorderStyle.None;
            // The detail list is then set to single selection and given the context menu, so the
            // add handlers see at most one selected line.
            this.OutlookItemDetail.BorderStyle = BorderStyle.None;

            //単一選択
            this.OutlookItemDetail.SelectionMode = SelectionMode.One;
            //Add Menu
            this.OutlookItemDetail.ContextMenuStrip = this.contextMenuStrip1;

            //色
            this.OutlookItemDetail.BackColor = System.Drawing.Color.WhiteSmoke;
        }

        //Folderアイテム作成
        private ListViewItem CreateListViewItem(Folder folder)
        {
            // Builds a folder entry with the folder name as text and icon index 0. The Folder
            // object goes in Tag, where the double-click and Enter handlers look for it to
            // navigate.
            ListViewItem lvItem = null;

            //アイコン(0=Folderアイコン)
            const int itemIconId = 0;

            //Lvアイテム生成
            lvItem = new ListViewItem();

            //ファイル名
            lvItem.Text = folder.Name;

            //Lvアイテムタグへ格納
            lvItem.Tag = folder;

            //Lvアイテムアイコン指定
            lvItem.ImageIndex = itemIconId;

            //返却
            return lvItem;
        }

        //アイテム作成
        private ListViewItem CreateListViewItem(dynamic outlookItem)
        {
            // Builds an item entry through late binding, so any item type that exposes Subject can
            // be listed; a null subject leaves the text empty. The item itself goes into Tag,
            // where the selection and double-click handlers read it back.
            ListViewItem lvItem = null;
            try
            {
                //アイコン(1=アイテムアイコン)
                const int itemIconId = 1;

                //Lvアイテム生成
                lvItem = new ListViewItem();

                //件名
                if (outlookItem.Subject != null)
                {
                    //Lvアイテムへテキスト設定
                    lvItem.Text = outlookItem.Subject;
                }

                //Lvアイテムタグへ格納
                lvItem.Tag = outlookItem;

                //Lvアイテムアイコン指定
                lvItem.ImageIndex = itemIconId;
            }
            catch (System.Exception ex)
            {
                CommonUtil.ShowSystemErrorMessange(ex, true);
                // Returning null here means the caller leaves this item out of the list view.
                return null;
            }

            //返却
            return lvItem;
        }

        //アイテム詳細を追加
        private void AddItems(dynamic outlookItem)
        {
            //NG
            if (outlookItem is Folder)
            {
                // Folder tags are skipped, so selecting a folder leaves the detail list with only
                // the lines already added.
                return;
            }

            try
            {
                string[] ary;
                // Appointments get an extra <From> line with the start time. An all-day event uses
                // the date-only format, any other appointment the date-and-time format.
                if (outlookItem is _AppointmentItem)
                {

                    this.OutlookItemDetail.Items.Add(" ");

                    if (outlookItem.AllDayEvent)
                    {
                        //終日イベント
                        this.OutlookItemDetail.Items.Add("<From>" + outlookItem.Start.ToString(CommonUtil.DATE_FORMAT_YMD1));
                    }
                    else
                    {
                        this.OutlookItemDetail.Items.Add("<From>" + outlookItem.Start.ToString(CommonUtil.DATE_FORMAT_YMDHM));
                    }

                }
                // Every non-folder item then gets its last modification time and its body, each
                // after a blank spacer line and a bracketed header.
                this.OutlookItemDetail.Items.Add(" ");
                this.OutlookItemDetail.Items.Add("<LastModificationTime>");
                this.OutlookItemDetail.Items.Add(outlookItem.LastModificationTime.ToString(CommonUtil.DATE_FORMAT_YMDHM));
                this.OutlookItemDetail.Items.Add(" ");
                this.OutlookItemDetail.Items.Add("<Body>");
                // Splitting on '\n' makes each body line a separate list entry. If Body cannot be
                // read, the catch reports it and the lines already added stay.
                ary = outlookItem.Body.Split('\n');
                foreach (string item in ary)
                {
                    this.OutlookItemDetail.Items.Add(item);
                }
            }
            catch (System.Exception ex)
            {
                //システムエラー
                CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        /// <summary>
        /// 「ListView」の選択変更イベント処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutlookItemsView_SelectedIndexChanged(object sender, EventArgs e)
        {
            //クリアしとく
            this.strCommand = string.Empty;
            // Any selection change clears strCommand first, so the key word must be typed without
            // moving the selection.
            try
            {
                //選択してなければ終わる
                if (this.OutlookItemsView.SelectedItems.Count == 0)
                {
                    // With nothing selected, the previous details are left in place rather than
                    // cleared.
                    return;
                }

                this.OutlookItemDetail.Items.Clear();

                string type = string.Empty;

                // Every selected entry is appended in turn, so with several selected their details
                // follow one another in one list.
                foreach (ListViewItem lvItem in this.OutlookItemsView.SelectedItems)
                {

                    // Each tagged entry gets sender and recipient lines only if it is a MailItem.
                    // AddItems then appends the common details for any non-folder tag.
                    if (lvItem.Tag != null)
                    {
                        //メールの情報を表示
                        if (lvItem.Tag is MailItem)
                        {
                            //差出人(SenderEmailAddress)
                            MailItem item = (MailItem)lvItem.Tag;

                            //差出人
                            if (item.SenderEmailAddress != null && item.SenderEmailAddress.Trim().Length != 0)
                            {
                                // For an Exchange sender the display name is shown, otherwise
                                // SenderEmailAddress. Either way the line starts with From:, which
                                // the context-menu handlers look for; a sender with an empty
                                // address gets no From line.
                                if (item.Sender.AddressEntryUserType == OlAddressEntryUserType.olExchangeUserAddressEntry)
                                {
                                    //Exchangeユーザの場合表示名指定
                                    this.OutlookItemDetail.Items.Add("From:" + item.Sender.Name.Trim());
                                }
                                else
                                {
                                    this.OutlookItemDetail.Items.Add("From:" + item.SenderEmailAddress.Trim());
                                }
                            }

                            //空行
                            this.OutlookItemDetail.Items.Add("");

                            //宛先
                            this.OutlookItemDetail.Items.Add("<Recipients>");

                            //宛先
                            foreach (Recipient recipient in item.Recipients)
                            {
                                //To/CC/BCC の文字列で判定
                                type = string.Empty;

                                // A recipient's kind is found by checking whether its Name occurs
                                // as a substring of the To, then CC, then BCC strings. The first
                                // match wins, and a recipient found in none gets no prefix.
                                // Example: a name found in both To and CC is listed once, as To:.
                                if (!string.IsNullOrEmpty(item.To) && item.To.Contains(recipient.Name))
                                {
                                    type = "To:";
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(item.CC) && item.CC.Contains(recipient.Name))
                                    {
                                        type = "Cc:";
                                    }
                                    // The empty-type check keeps a Cc match from being replaced by
                                    // Bcc.
                                    if (!string.IsNullOrEmpty(item.BCC) && string.IsNullOrEmpty(type) && item.BCC.Contains(recipient.Name))
                                    {
                                        type = "Bcc:";
                                    }
                                }

                                // Exchange users, and names that already contain the address, show
                                // just the prefix and name. Others show the prefix, the name and
                                // the address in angle brackets, as in To:Name <address>.
                                if (recipient.AddressEntry.AddressEntryUserType == OlAddressEntryUserType.olExchangeUserAddressEntry)
                                {
                                    //Exchangeユーザの場合表示名指定
                                    this.OutlookItemDetail.Items.Add(string.Format("{0}{1}", type, recipient.Name));
                                }
                                else
                                {
                                    if (recipient.Name.Contains(recipient.Address))
                                    {
                                        this.OutlookItemDetail.Items.Add(string.Format("{0}{1}", type, recipient.Name));
                                    }
                                    else
                                    {
                                        // Bcc: lines are written here too, but only From:, To: and
                                        // Cc: lines enable the add menu and are taken by its
                                        // handlers.
                                        this.OutlookItemDetail.Items.Add(string.Format("{0}{1} <{2}>", type, recipient.Name, recipient.Address));
                                    }
                                }
                            }
                        }

                        //詳細情報
                        this.AddItems(lvItem.Tag);
                    }
                }
            }
            catch (System.Exception ex)
            {
                //システムエラー
                CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        /// <summary>
        /// Double-click acts only when exactly one entry is selected. A folder is opened in this
        /// control; anything else is opened in its own Outlook window through a late-bound Display
        /// call.
        /// </summary>
        private void OutlookItemsView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                //選択してなければ終わる
                if (this.OutlookItemsView.SelectedItems.Count == 0)
                {
                    return;
                }

                //単一選択のみ
                if (this.OutlookItemsView.SelectedItems.Count != 1)
                {
                    return;
                }

                ListViewItem lvItem = this.OutlookItemsView.SelectedItems[0];

                //ダブルクリック
                if (lvItem.Tag is Folder)
                {
                    //フォルダが含まれていたら移動
                    Folder folder = (Folder)lvItem.Tag;
                    this.RefleshView(folder);
                }
                else
                {
                    //メールなどは表示
                    dynamic item = lvItem.Tag;
                    item.Display();
                }
            }
            catch (System.Exception ex)
            {
                //システムエラー
                CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        /// <summary>
        /// キーボード入力
        //  Enterでフォルダ中へは入る
        //　バックスペースで一つ前へ戻る(ディレクトリ移動を想定)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutlookItemsView_KeyUp(object sender, KeyEventArgs e)
        {
            // Handles key releases in the top list. Three paths share this handler: Enter with the
            // key word, Backspace to the parent folder, and Enter on a selected folder.
            try
            {
                // strCommand holds key codes cast to char, which for letter keys are upper-case
                // letters (Keys.A is 65, 'A'), hence the ToLower. The word is compared only on
                // Enter, and a match ends the handler before any folder navigation.
                if (e.KeyCode == Keys.Return && this.strCommand.ToLower() == CommonUtil.MAGIC_WORD)
                {
                    //設定画面を表示
                    //クリアしておく
                    this.strCommand = string.Empty;
                    // Opens ConfigList as a modeless window. strCommand was cleared first, so the
                    // next word starts fresh.
                    ConfigList configList = new ConfigList();
                    configList.Show();
                    return;
                }

                //入力文字を追加
                if (e.KeyCode == Keys.Return)
                {
                    // Enter without a match clears the buffer. Every other key, Backspace and
                    // arrow keys included, is appended as its key code, so a non-letter key
                    // pressed inside the word stops it from matching.
                    this.strCommand = string.Empty;
                }
                else
                {
                    this.strCommand += (char)e.KeyValue;
                }

                //バックスペースで一つ前へ戻る
                if (e.KeyCode == Keys.Back)
                {
                    //選択してなければ終わる
                    if (this._currentFolder == null)
                    {
                        // _currentFolder stays null until a refresh sets it, for instance when the
                        // control was hidden at load.
                        return;
                    }

                    // The default item type is logged for the current folder here, and for the
                    // parent below before moving.
                    LogUtil.WriteLog(string.Format("{0}={1}", "DefaultItemType", _currentFolder.DefaultItemType.ToString()));

                    // Moves up only when Parent is a Folder. When the parent is anything else,
                    // such as the object above a store's top folder, Backspace does nothing.
                    if (this._currentFolder.Parent is Folder)
                    {
                        //親Folder
                        Folder folder = (Folder)this._currentFolder.Parent;

                        LogUtil.WriteLog(string.Format("{0}={1}", "DefaultItemType", folder.DefaultItemType.ToString()));

                        //フォルダが含まれていたら移動
                        this.RefleshView(folder);
                    }

                }

                //Enter
                if (e.KeyCode == Keys.Return)
                {
                    //単一選択のみ
                    if (this.OutlookItemsView.SelectedItems.Count != 1)
                    {
                        // Enter opens a subfolder only when exactly one entry is selected. On an
                        // item, Enter does nothing, unlike a double-click.
                        return;
                    }

                    ListViewItem lvItem = this.OutlookItemsView.SelectedItems[0];

                    if (lvItem.Tag is Folder)
                    {
                        //フォルダが含まれていたら移動
                        Folder folder = (Folder)lvItem.Tag;
                        this.RefleshView(folder);
                    }
                }

            }
            catch (System.Exception ex)
            {
                //システムエラー
                CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        /// <summary>
        /// Adds the selected From/To/Cc line to the To field of the mail item returned by
        /// CommonUtil.GetCurrentMailItem. The Cc and Bcc handlers below repeat these steps for
        /// their own field.
        /// </summary>
        private void addToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                //選択してなければ終わる
                if (this.OutlookItemDetail.SelectedItems.Count == 0)
                {
                    return;
                }

                MailItem currentMailItem = CommonUtil.GetCurrentMailItem();

                //送信済みは状態不整合になるので処理NG
                if (currentMailItem == null || currentMailItem.Sent)
                {
                    return;
                }

                //フォーマット整形
                string selectedAddresses = string.Empty;
                // The detail list allows one selection, so at most one line is processed. Its
                // prefix is stripped and a semicolon appended. Example: "Cc:Name <address>"
                // becomes "Name <address>;". Lines without these prefixes contribute nothing,
                // leaving selectedAddresses empty.
                foreach (string str in this.OutlookItemDetail.SelectedItems)
                {
                    if (str.StartsWith("From:") || str.StartsWith("To:") || str.StartsWith("Cc:"))
                    {
                        string str2 = str;
                        str2 = str2.Replace("From:", "");
                        str2 = str2.Replace("To:", "");
                        str2 = str2.Replace("Cc:", "");
                        selectedAddresses += string.Format("{0};", str2);
                    }
                }

                //重複修正
                currentMailItem.To = GetMailAddresses(currentMailItem, currentMailItem.To);

                // The field is first rewritten by GetMailAddresses, whose result begins with a
                // semicolon. The new address is then appended after another semicolon. Example: To
                // "A" with selection "B" is assigned ";A", then that value read back, plus ";",
                // plus "B;". ResolveAll then has Outlook resolve the entries.
                currentMailItem.To = currentMailItem.To + ";" + selectedAddresses;
                //たまに不正扱いになるので解決コードを入れておく
                currentMailItem.Recipients.ResolveAll();
            }
            catch (System.Exception ex)
            {
                //システムエラー
                CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        /// <summary>
        /// Same steps as the To handler, applied to CC.
        /// </summary>
        private void addCcToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                //選択してなければ終わる
                if (this.OutlookItemDetail.SelectedItems.Count == 0)
                {
                    return;
                }

                MailItem currentMailItem = CommonUtil.GetCurrentMailItem();

                //送信済みは状態不整合になるので処理NG
                if (currentMailItem == null || currentMailItem.Sent)
                {
                    return;
                }

                //フォーマット整形
                string selectedAddresses = string.Empty;
                foreach (string str in this.OutlookItemDetail.SelectedItems)
                {
                    if (str.StartsWith("From:") || str.StartsWith("To:") || str.StartsWith("Cc:"))
                    {
                        string str2 = str;
                        str2 = str2.Replace("From:", "");
                        str2 = str2.Replace("To:", "");
                        str2 = str2.Replace("Cc:", "");
                        selectedAddresses += string.Format("{0};", str2);
                    }
                }

                //重複修正
                currentMailItem.CC = GetMailAddresses(currentMailItem, currentMailItem.CC);

                currentMailItem.CC = currentMailItem.CC + ";" + selectedAddresses;
                //たまに不正扱いになるので解決コードを入れておく
                currentMailItem.Recipients.ResolveAll();
            }
            catch (System.Exception ex)
            {
                //システムエラー
                CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        /// <summary>
        /// Same steps, applied to BCC; the accepted prefixes are still From:, To: and Cc:.
        /// </summary>
        private void addBccToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                //選択してなければ終わる
                if (this.OutlookItemDetail.SelectedItems.Count == 0)
                {
                    return;
                }

                MailItem currentMailItem = CommonUtil.GetCurrentMailItem();

                //送信済みは状態不整合になるので処理NG
                if (currentMailItem == null || currentMailItem.Sent)
                {
                    return;
                }

                //フォーマット整形
                string selectedAddresses = string.Empty;
                foreach (string str in this.OutlookItemDetail.SelectedItems)
                {
                    if (str.StartsWith("From:") || str.StartsWith("To:") || str.StartsWith("Cc:"))
                    {
                        string str2 = str;
                        str2 = str2.Replace("From:", "");
                        str2 = str2.Replace("To:", "");
                        str2 = str2.Replace("Cc:", "");
                        selectedAddresses += string.Format("{0};", str2);
                    }
                }

                //重複修正
                currentMailItem.BCC = GetMailAddresses(currentMailItem, currentMailItem.BCC);

                currentMailItem.BCC = currentMailItem.BCC + ";" + selectedAddresses;
                //たまに不正扱いになるので解決コードを入れておく
                currentMailItem.Recipients.ResolveAll();
            }
            catch (System.Exception ex)
            {
                //システムエラー
                CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        //表示用のアドレスにした文字列を返す
        private string GetMailAddresses(MailItem item, string addressesstring)
        {
            // Rewrites a semicolon-separated recipient field using the mail item's current
            // recipients of every type. Each token is replaced by the form of the first recipient
            // whose display string contains the trimmed token. Tokens with no match are kept as
            // written.
            string addresses = string.Empty;

            Recipients recipients = item.Recipients;
            List<MailAddressEx> mailAddressExAry = new List<MailAddressEx>();
            List<Recipient> recipientAry = new List<Recipient>();
            foreach (Recipient recipient in recipients)
            {
                //短縮してるかで判定
                MailAddressEx mailAddress = null;
                // A recipient whose Name already contains its Address is built from the address
                // alone. Others get "Name <Address>" as the display string, with the address also
                // passed separately.
                if (recipient.Name.Contains(recipient.Address))
                {
                    mailAddress = new MailAddressEx(recipient.Address, recipient.Type);
                }
                else
                {
                    mailAddress = new MailAddressEx(recipient.Name + " <" + recipient.Address + ">", recipient.Address, recipient.Type);
                }

                mailAddressExAry.Add(mailAddress);
                recipientAry.Add(recipient);
            }

            if (string.IsNullOrEmpty(addressesstring))
            {
                // An empty or null field yields an empty string, so the caller ends up with just a
                // semicolon and the new address, such as ";B;".
                addresses = string.Empty;
            }
            else
            {
                string temp = string.Empty;
                string[] aryTemp = addressesstring.Split(';');
                foreach (string t1 in aryTemp)
                {
                    temp = string.Empty;
                    foreach (MailAddressEx m1 in mailAddressExAry)
                    {
                        // Containment is tested with the trimmed token against DisplayName, and
                        // the first match in recipient order wins.
                        if (m1.DisplayName.Contains(t1.Trim()))
                        {
                            // If the display string already holds the address, it is used as is;
                            // otherwise the address is added in angle brackets.
                            if (m1.DisplayName.Contains(m1.Address))
                            {
                                temp = m1.DisplayName;
                                break;
                            }
                            temp = m1.DisplayName + " <" + m1.Address + ">";
                            break;
                        }
                    }
                    // Unmatched tokens are kept untrimmed.
                    if (string.IsNullOrEmpty(temp))
                    {
                        temp = t1;
                    }

                    //追加
                    addresses += ";" + temp;
                }
            }

            // Every token is preceded by a semicolon, so a non-empty result starts with one.
            // Example: "A; B" with both matched gives ";" plus A's form plus ";" plus B's form.
            return addresses;
        }

        /// <summary>
        /// Enables the three add items only when the selected detail line starts with From:, To: or
        /// Cc:, the same prefixes the add handlers accept. Blank lines, headers, body text and Bcc:
        /// lines disable them. Selecting a line also clears strCommand.
        /// </summary>
        private void OutlookItemDetail_SelectedIndexChanged(object sender, EventArgs e)
        {
            //クリアしとく
            this.strCommand = string.Empty;

            //選択してなければ終わる
            if (this.OutlookItemDetail.SelectedItems.Count == 0)
            {
                // With nothing selected, the menu items keep their last state.
                return;
            }

            //先頭文字を見る
            string str = this.OutlookItemDetail.SelectedItems[0].ToString();

            bool isOn = false;
            if (str.StartsWith("From:"))
            {
                isOn = true;
            }
            if (str.StartsWith("To:"))
            {
                isOn = true;
            }
            if (str.StartsWith("Cc:"))
            {
                isOn = true;
            }
            if (isOn == true)
            {
                this.addToToolStripMenuItem.Enabled = true;
                this.addCcToolStripMenuItem.Enabled = true;
                this.addBccToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.addToToolStripMenuItem.Enabled = false;
                this.addCcToolStripMenuItem.Enabled = false;
                this.addBccToolStripMenuItem.Enabled = false;
            }
        }
    }
}
