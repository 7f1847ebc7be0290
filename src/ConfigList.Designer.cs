using System.Windows.Forms;
namespace OutlookFileManager
{
    partial class ConfigList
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.ConfigGridView = new System.Windows.Forms.DataGridView();
            this.SaveButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // ConfigGridView
            // 
            this.ConfigGridView.AllowUserToAddRows = false;
            this.ConfigGridView.AllowUserToDeleteRows = false;
            this.ConfigGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ConfigGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ConfigGridView.Location = new System.Drawing.Point(0, 0);
            this.ConfigGridView.Name = "ConfigGridView";
            this.ConfigGridView.Size = new System.Drawing.Size(584, 238);
            this.ConfigGridView.TabIndex = 0;
            // 
            // SaveButton
            // 
            this.SaveButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.SaveButton.Location = new System.Drawing.Point(0, 238);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(584, 23);
            this.SaveButton.TabIndex = 1;
            this.SaveButton.Text = "Save";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // ConfigList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 261);
            this.Controls.Add(this.ConfigGridView);
            this.Controls.Add(this.SaveButton);
            this.Name = "ConfigList";
            this.Text = "ConfigList";
            this.Load += new System.EventHandler(this.ConfigList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ConfigGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DataGridView ConfigGridView;
        private Button SaveButton;
    }
}
