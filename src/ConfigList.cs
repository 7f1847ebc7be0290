/*
 * Shows the settings from ConfigUtil.GetTables in a grid, lets only their values be edited, and
 * passes the edited table to ConfigUtil.Save.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace OutlookFileManager
{
    /// <summary>
    /// 設定画面: ConfigUtil.GetTables の Key/Value を編集して ConfigUtil.Save で保存する
    /// </summary>
    public partial class ConfigList : Form
    {
        public ConfigList()
        {
            InitializeComponent();
        }

        private void ConfigList_Load(object sender, EventArgs e)
        {
            //現在の設定を表示
            this.ConfigGridView.DataSource = ConfigUtil.GetTables();
            // The column is looked up by ConfigUtil.KEY, so the table must have a column of that
            // name; locking it leaves only values editable.
            this.ConfigGridView.Columns[ConfigUtil.KEY].ReadOnly = true;
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            //編集中の値を確定して保存
            this.ConfigGridView.EndEdit();
            ConfigUtil.Save((DataTable)this.ConfigGridView.DataSource);
        }
    }
}
