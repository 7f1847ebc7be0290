/*
 * Wraps one Outlook StorageItem and exposes six of its user properties, one for each setting kept
 * by ConfigUtil. The constructor looks up each property by name. Any property that is missing is
 * created on the storage item with the matching Outlook type and seeded from the current static
 * value in ConfigUtil. After construction every property is therefore non-null, and callers can
 * read or write .Value directly. Changes, including newly added properties, stay in memory until
 * Save is called. ConfigUtil.Load and ConfigUtil.Save each build a fresh instance per call.
 */
using System.Reflection;

using Microsoft.Office.Interop;

using Office = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookFileManager
{
    /// <summary>
    /// StorageItemのUserProperties
    /// </summary>
    public class ConfigProperties
    {
        /// <summary>
        /// The storage item whose UserProperties collection backs every property below. It must be
        /// assigned before any setter runs, because passing null to a setter makes it add a
        /// property to this collection.
        /// </summary>
        private Outlook.StorageItem m_storage = null;

        public Outlook.UserProperty IsUseFileManager
        {
            get { return m_IsUseFileManager; }
            // A null value means the property does not exist on the item yet. It is then created
            // as a yes/no property and takes ConfigUtil's current flag, which is true unless
            // changed. A non-null value is kept as it is.
            set
            {
                if(value == null)
                {
                    // The Find call in the constructor looks for the same name, so the property is
                    // added only once.
                    m_IsUseFileManager = m_storage.UserProperties.Add(ConfigUtil.IS_USE_FILEMANAGER, Outlook.OlUserPropertyType.olYesNo, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    m_IsUseFileManager.Value = ConfigUtil.IsUseFileManager;
                }
                else
                {
                    m_IsUseFileManager = value;
                }
            }
        }
        private Outlook.UserProperty m_IsUseFileManager = null;

        public Outlook.UserProperty IsUseMailManager
        {
            get { return m_IsUseMailManager; }
            set 
            {
                if (value == null)
                {
                    m_IsUseMailManager = m_storage.UserProperties.Add(ConfigUtil.IS_USE_MAILMANAGER, Outlook.OlUserPropertyType.olYesNo, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    m_IsUseMailManager.Value = ConfigUtil.IsUseMailManager;
                }
                else
                {
                    m_IsUseMailManager = value;
                }
            }
        }
        private Outlook.UserProperty m_IsUseMailManager;

        public Outlook.UserProperty DefaultPathForFileManager
        {
            get { return m_DefaultPathForFileManager; }
            set
            {
                if (value == null)
                {
                    // The seed is read through ConfigUtil.DefaultPathForFileManager's getter,
                    // which turns an empty path into the Desktop folder, so a newly created
                    // property starts with the Desktop path.
                    m_DefaultPathForFileManager = m_storage.UserProperties.Add(ConfigUtil.DEFAULT_PATH_FOR_FILEMANAGER, Outlook.OlUserPropertyType.olText, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    m_DefaultPathForFileManager.Value = ConfigUtil.DefaultPathForFileManager;
                }
                else
                {
                    m_DefaultPathForFileManager = value;
                }
            }
        }
        private Outlook.UserProperty m_DefaultPathForFileManager = null;

        public Outlook.UserProperty MaxItemCountForMailManager
        {
            get { return m_MaxItemCountForMailManager; }
            set
            {
                // Created as an Outlook integer property and seeded from
                // ConfigUtil.MaxItemCountForMailManager, which is 50 unless changed.
                if (value == null)
                {
                    m_MaxItemCountForMailManager = m_storage.UserProperties.Add(ConfigUtil.MAX_ITEM_COUNT_FOR_MAILMANAGER, Outlook.OlUserPropertyType.olInteger, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    m_MaxItemCountForMailManager.Value = ConfigUtil.MaxItemCountForMailManager;
                }
                else
                {
                    m_MaxItemCountForMailManager = value;
                }
            }
        }
        private Outlook.UserProperty m_MaxItemCountForMailManager = null;

        public Outlook.UserProperty DefaultPathListForFileManager
        {
            get { return m_DefaultPathListForFileManager; }
            set
            {
                if (value == null)
                {
                    // Created as a plain text property holding ConfigUtil's list string, which is
                    // empty by default.
                    m_DefaultPathListForFileManager = m_storage.UserProperties.Add(ConfigUtil.DEFAULT_PATH_LIST_FOR_FILEMANAGER, Outlook.OlUserPropertyType.olText, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    m_DefaultPathListForFileManager.Value = ConfigUtil.DefaultPathListForFileManager;
                }
                else
                {
                    m_DefaultPathListForFileManager = value;
                }
            }
        }
        private Outlook.UserProperty m_DefaultPathListForFileManager = null;

        /// <summary>
        /// パスワードリスト
        /// ファイル名,パスワード
        /// </summary>
        public Outlook.UserProperty PasswordListForFileManager
        {
            get { return m_PasswordListForFileManager; }
            set
            {
                if (value == null)
                {
                    // Created as one text property holding the whole list string from ConfigUtil,
                    // empty by default; nothing here splits or checks its content.
                    m_PasswordListForFileManager = m_storage.UserProperties.Add(ConfigUtil.PASSWORD_LIST_FOR_FILEMANAGER, Outlook.OlUserPropertyType.olText, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    m_PasswordListForFileManager.Value = ConfigUtil.PasswordListForFileManager;
                }
                else
                {
                    m_PasswordListForFileManager = value;
                }
            }
        }
        private Outlook.UserProperty m_PasswordListForFileManager = null;


        public ConfigProperties(Outlook.StorageItem storage)
        {
            // This assignment has to come first. Each Find result below goes through a setter, and
            // that setter uses m_storage to add the property whenever Find returned null.
            m_storage = storage;

            IsUseFileManager = storage.UserProperties.Find(ConfigUtil.IS_USE_FILEMANAGER, Missing.Value);
            IsUseMailManager = storage.UserProperties.Find(ConfigUtil.IS_USE_MAILMANAGER, Missing.Value);
            DefaultPathForFileManager = storage.UserProperties.Find(ConfigUtil.DEFAULT_PATH_FOR_FILEMANAGER, Missing.Value);
            MaxItemCountForMailManager = storage.UserProperties.Find(ConfigUtil.MAX_ITEM_COUNT_FOR_MAILMANAGER, Missing.Value);
            DefaultPathListForFileManager = storage.UserProperties.Find(ConfigUtil.DEFAULT_PATH_LIST_FOR_FILEMANAGER, Missing.Value);
            PasswordListForFileManager = storage.UserProperties.Find(ConfigUtil.PASSWORD_LIST_FOR_FILEMANAGER, Missing.Value);
        }

        /// <summary>
        /// Persists the storage item, writing any newly added properties and changed values.
        /// Without this call, both new properties and edits are lost.
        /// </summary>
        public void Save()
        {
            m_storage.Save();
        }
    }
}
