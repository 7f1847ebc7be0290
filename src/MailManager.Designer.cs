using System.Windows.Forms;
namespace OutlookFileManager
{
    partial class MailManager
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailManager));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.OutlookFolderPath = new System.Windows.Forms.ComboBox();
            this.OutlookItemsView = new System.Windows.Forms.ListView();
            this.OutlookItemDetail = new System.Windows.Forms.ListBox();
            this.IconLargeImageList = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addCcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addBccToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.OutlookItemDetail);
            this.splitContainer1.Size = new System.Drawing.Size(280, 457);
            this.splitContainer1.SplitterDistance = 277;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.OutlookFolderPath);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.OutlookItemsView);
            this.splitContainer2.Size = new System.Drawing.Size(280, 277);
            this.splitContainer2.SplitterDistance = 25;
            this.splitContainer2.TabIndex = 0;
            // 
            // OutlookFolderPath
            // 
            this.OutlookFolderPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OutlookFolderPath.FormattingEnabled = true;
            this.OutlookFolderPath.Location = new System.Drawing.Point(0, 0);
            this.OutlookFolderPath.Name = "OutlookFolderPath";
            this.OutlookFolderPath.Size = new System.Drawing.Size(280, 20);
            this.OutlookFolderPath.TabIndex = 0;
            // 
            // OutlookItemsView
            // 
            this.OutlookItemsView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OutlookItemsView.Location = new System.Drawing.Point(0, 0);
            this.OutlookItemsView.Name = "OutlookItemsView";
            this.OutlookItemsView.Size = new System.Drawing.Size(280, 248);
            this.OutlookItemsView.TabIndex = 0;
            this.OutlookItemsView.UseCompatibleStateImageBehavior = false;
            this.OutlookItemsView.SelectedIndexChanged += new System.EventHandler(this.OutlookItemsView_SelectedIndexChanged);
            this.OutlookItemsView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OutlookItemsView_KeyUp);
            this.OutlookItemsView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OutlookItemsView_MouseDoubleClick);
            // 
            // OutlookItemDetail
            // 
            this.OutlookItemDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OutlookItemDetail.FormattingEnabled = true;
            this.OutlookItemDetail.ItemHeight = 12;
            this.OutlookItemDetail.Location = new System.Drawing.Point(0, 0);
            this.OutlookItemDetail.Name = "OutlookItemDetail";
            this.OutlookItemDetail.Size = new System.Drawing.Size(280, 176);
            this.OutlookItemDetail.TabIndex = 0;
            this.OutlookItemDetail.SelectedIndexChanged += new System.EventHandler(this.OutlookItemDetail_SelectedIndexChanged);
            // 
            // IconLargeImageList
            // 
            this.IconLargeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IconLargeImageList.ImageStream")));
            this.IconLargeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.IconLargeImageList.Images.SetKeyName(0, "Folder.png");
            this.IconLargeImageList.Images.SetKeyName(1, "base_envelope_32.png");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToToolStripMenuItem,
            this.addCcToolStripMenuItem,
            this.addBccToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(117, 70);
            // 
            // addToToolStripMenuItem
            // 
            this.addToToolStripMenuItem.Name = "addToToolStripMenuItem";
            this.addToToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.addToToolStripMenuItem.Text = "AddTo";
            this.addToToolStripMenuItem.Click += new System.EventHandler(this.addToToolStripMenuItem_Click);
            // 
            // addCcToolStripMenuItem
            // 
            this.addCcToolStripMenuItem.Name = "addCcToolStripMenuItem";
            this.addCcToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.addCcToolStripMenuItem.Text = "AddCc";
            this.addCcToolStripMenuItem.Click += new System.EventHandler(this.addCcToolStripMenuItem_Click);
            // 
            // addBccToolStripMenuItem
            // 
            this.addBccToolStripMenuItem.Name = "addBccToolStripMenuItem";
            this.addBccToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.addBccToolStripMenuItem.Text = "AddBcc";
            this.addBccToolStripMenuItem.Click += new System.EventHandler(this.addBccToolStripMenuItem_Click);
            // 
            // MailManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "MailManager";
            this.Size = new System.Drawing.Size(280, 457);
            this.Load += new System.EventHandler(this.MailManager_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private ComboBox OutlookFolderPath;
        private ListView OutlookItemsView;
        private ListBox OutlookItemDetail;
        private ImageList IconLargeImageList;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem addToToolStripMenuItem;
        private ToolStripMenuItem addCcToolStripMenuItem;
        private ToolStripMenuItem addBccToolStripMenuItem;
    }
}
