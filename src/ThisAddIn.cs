using System;
using Microsoft.Office.Tools;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookFileManager
{
    /// <summary>
    /// The add-in's start: reads the settings and gives every new mail window its side panes.
    /// </summary>
    public partial class ThisAddIn
    {
        /// <summary>
        /// Held in a field so that the NewInspector handler stays attached.
        /// </summary>
        private Outlook.Inspectors inspectors;

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            ConfigUtil.Load();

            this.inspectors = this.Application.Inspectors;
            this.inspectors.NewInspector += new Outlook.InspectorsEvents_NewInspectorEventHandler(this.Inspectors_NewInspector);
        }

        /// <summary>
        /// A mail window gets the FileManager and the MailManager pane while their settings are on.
        /// </summary>
        private void Inspectors_NewInspector(Outlook.Inspector inspector)
        {
            if (!(inspector.CurrentItem is Outlook.MailItem))
            {
                return;
            }

            if (ConfigUtil.IsUseFileManager)
            {
                FileManager fileManager = new FileManager();
                this.AddPane(fileManager, CommonUtil.NAME_FILEMANAGER, inspector, fileManager.RefleshView);
            }

            if (ConfigUtil.IsUseMailManager)
            {
                MailManager mailManager = new MailManager();
                this.AddPane(mailManager, CommonUtil.NAME_MAILMANAGER, inspector, mailManager.RefleshView);
            }
        }

        /// <summary>
        /// Shows the pane, and redraws it each time it is shown.
        /// </summary>
        private void AddPane(System.Windows.Forms.UserControl control, string title, Outlook.Inspector inspector, Action refleshView)
        {
            CustomTaskPane pane = this.CustomTaskPanes.Add(control, title, inspector);
            pane.VisibleChanged += (sender, e) => { if (pane.Visible) refleshView(); };
            pane.Visible = true;
        }

        #region VSTO で生成されたコード

        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
        }

        #endregion
    }
}
