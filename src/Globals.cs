/*
 * Holds the add-in's shared objects as static properties. The add-in instance and the Office tools
 * factory are each assigned once. The ribbon and form-region collections are built from them on
 * first read and then cached. So Factory must be set before Ribbons is first read, and ThisAddIn
 * must be set before FormRegions is first read. ThisRibbonCollection narrows the ribbon set to a
 * single Outlook inspector or explorer window.
 */
namespace OutlookFileManager
{
    using Microsoft.Office.Tools;
    using Microsoft.Office.Tools.Outlook;
    using Microsoft.Office.Tools.Ribbon;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// 各コードファイルのグローバルなオブジェクトへのアクセスを提供します。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "11.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed partial class Globals
    {
        #region Private Constructors
        private Globals() { }
        #endregion

        #region Internal Properties
        internal static ThisAddIn ThisAddIn
        {
            get
            {
                return Globals._ThisAddIn;
            }
            // Write-once: the first assignment is kept, and any later one throws
            // NotSupportedException, even if it passes the same object again.
            set
            {
                if (Globals._ThisAddIn == null)
                {
                    Globals._ThisAddIn = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static global::Microsoft.Office.Tools.Outlook.Factory Factory
        {
            get
            {
                return global::OutlookFileManager.Globals._factory;
            }
            // Same write-once rule as ThisAddIn; Ribbons reads this factory to build its
            // collection.
            set
            {
                if ((global::OutlookFileManager.Globals._factory == null))
                {
                    global::OutlookFileManager.Globals._factory = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static ThisRibbonCollection Ribbons
        {
            get
            {
                // Reading this before Factory is assigned calls GetRibbonFactory on null and
                // throws NullReferenceException; after the first successful read the same
                // collection is returned every time.
                if (Globals._ThisRibbonCollection == null)
                {
                    Globals._ThisRibbonCollection = new ThisRibbonCollection(global::OutlookFileManager.Globals._factory.GetRibbonFactory());
                }
                return Globals._ThisRibbonCollection;
            }
        }

        internal static ThisFormRegionCollection FormRegions
        {
            get
            {
                // Built from the add-in's own form regions on first read, so it depends on
                // ThisAddIn already being assigned.
                if (Globals._ThisFormRegionCollection == null)
                {
                    Globals._ThisFormRegionCollection = new ThisFormRegionCollection(global::OutlookFileManager.Globals.ThisAddIn.GetFormRegions());
                }
                return Globals._ThisFormRegionCollection;
            }
        }
        #endregion

        #region Private Static Fields
        private static ThisRibbonCollection _ThisRibbonCollection;
        #endregion
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "11.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed partial class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
        /// <summary>
        /// Returns the ribbons of one inspector window, typed as ThisRibbonCollection so the same
        /// members can be used per window.
        /// </summary>
        internal ThisRibbonCollection this[global::Microsoft.Office.Interop.Outlook.Inspector inspector]
        {
            get
            {
                return this.GetRibbonContextCollection<ThisRibbonCollection>(inspector);
            }
        }

        /// <summary>
        /// Same as the inspector indexer, but for one explorer window.
        /// </summary>
        internal ThisRibbonCollection this[global::Microsoft.Office.Interop.Outlook.Explorer explorer]
        {
            get
            {
                return this.GetRibbonContextCollection<ThisRibbonCollection>(explorer);
            }
        }
    }
}
