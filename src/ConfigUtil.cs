/*
 * Holds the add-in's settings in static members and moves them between three places: a two-column
 * Key/Value DataTable for editing, the statics themselves, and user properties on a hidden storage
 * item in the default Inbox. Load reads the storage item into the statics and saves it back, which
 * also persists defaults for any property created on first run. GetTables turns the statics into a
 * table. Save parses an edited table back into the statics and then writes all of them to the
 * storage item. Errors in Save are shown to the user, while errors in Load are only logged.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Data;
using System.Reflection;

using Microsoft.Office.Interop;

using Office = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookFileManager
{   
    public class ConfigUtil
    {
        /// <summary>
        /// Subject used to find the storage item in the Inbox. Load and Save use the same value, so
        /// they share one item.
        /// </summary>
        public const string OUTLOOK_FILEMANAGER_CONFIG = "OutlookFileManagerConfig";

        /// <summary>
        /// Column names for the table built by GetTables and read by Save.
        /// </summary>
        public const string KEY = "Key";
        public const string VALUE = "Value";

        /// <summary>
        /// These key strings double as the UserProperty names used in ConfigProperties.
        /// </summary>
        public const string IS_USE_FILEMANAGER = "IsUseFileManager";
        public const string IS_USE_MAILMANAGER = "IsUseMailManager";
        public const string DEFAULT_PATH_FOR_FILEMANAGER = "DefaultPathForFileManager";
        public const string MAX_ITEM_COUNT_FOR_MAILMANAGER = "MaxItemCountForMailManager";
        public const string DEFAULT_PATH_LIST_FOR_FILEMANAGER = "DefaultPathListForFileManager";
        public const string PASSWORD_LIST_FOR_FILEMANAGER = "PasswordListForFileManager";



        /// <summary>
        /// The defaults below apply until Load replaces them, and they also seed any user property
        /// that ConfigProperties has to create.
        /// </summary>
        private static bool m_IsUseFileManager = true;

        public static bool IsUseFileManager
        {
            get { return m_IsUseFileManager; }
            set {m_IsUseFileManager = value ;}
        }

        private static bool m_IsUseMailManager = true;

        public static bool IsUseMailManager
        {
            get { return m_IsUseMailManager; }
            set { m_IsUseMailManager = value; }
        }

        private static string m_DefaultPathForFileManager = string.Empty;

        public static string DefaultPathForFileManager
        {
            get 
            {
                // A null or empty stored path is replaced on read with the current user's Desktop
                // folder and cached, so this getter never returns an empty path.
                if(string.IsNullOrEmpty(m_DefaultPathForFileManager) == true)
                {
                    m_DefaultPathForFileManager = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }
                return m_DefaultPathForFileManager; 
            }
            set { m_DefaultPathForFileManager = value; }
        }

        private static int m_MaxItemCountForMailManager = 50 ;

        public static int MaxItemCountForMailManager
        {
            get { return m_MaxItemCountForMailManager; }
            set { m_MaxItemCountForMailManager = value; }
        }

        private static string _FilePath = string.Empty;

        /// <summary>
        /// Set by Load to the folder that contains the add-in assembly.
        /// </summary>
        public static string FilePath
        {
            get { return ConfigUtil._FilePath; }
            set { ConfigUtil._FilePath = value; }
        }

        private static string m_DefaultPathListForFileManager = string.Empty;

        public static string DefaultPathListForFileManager
        {
            get { return ConfigUtil.m_DefaultPathListForFileManager; }
            set { ConfigUtil.m_DefaultPathListForFileManager = value; }
        }


        private static string m_PasswordListForFileManager = string.Empty;

        public static string PasswordListForFileManager
        {
            get { return ConfigUtil.m_PasswordListForFileManager; }
            set { ConfigUtil.m_PasswordListForFileManager = value; }
        }




        /// <summary>
        /// Builds six rows in a fixed order, one per setting, with every value turned into a
        /// string. Booleans become "True" or "False", which bool.Parse in Save accepts, so an
        /// unedited table round-trips.
        /// </summary>
        public static DataTable GetTables()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn(ConfigUtil.KEY, typeof(System.String)));
            dt.Columns.Add(new DataColumn(ConfigUtil.VALUE, typeof(System.String)));

            DataRow dr1 = dt.NewRow();
            DataRow dr2 = dt.NewRow();
            DataRow dr3 = dt.NewRow();
            DataRow dr4 = dt.NewRow();
            DataRow dr5 = dt.NewRow();
            DataRow dr6 = dt.NewRow();

            dr1[ConfigUtil.KEY] = ConfigUtil.IS_USE_FILEMANAGER;
            dr1[ConfigUtil.VALUE] = ConfigUtil.IsUseFileManager.ToString();
            dr2[ConfigUtil.KEY] = ConfigUtil.IS_USE_MAILMANAGER;
            dr2[ConfigUtil.VALUE] = ConfigUtil.IsUseMailManager.ToString();
            dr3[ConfigUtil.KEY] = ConfigUtil.DEFAULT_PATH_FOR_FILEMANAGER;
            // Reading through the property means an empty path appears in the table as the Desktop
            // path.
            dr3[ConfigUtil.VALUE] = ConfigUtil.DefaultPathForFileManager.ToString();
            dr4[ConfigUtil.KEY] = ConfigUtil.MAX_ITEM_COUNT_FOR_MAILMANAGER;
            dr4[ConfigUtil.VALUE] = ConfigUtil.MaxItemCountForMailManager.ToString();
            dr5[ConfigUtil.KEY] = ConfigUtil.DEFAULT_PATH_LIST_FOR_FILEMANAGER;
            dr5[ConfigUtil.VALUE] = ConfigUtil.DefaultPathListForFileManager.ToString();
            dr6[ConfigUtil.KEY] = ConfigUtil.PASSWORD_LIST_FOR_FILEMANAGER;
            dr6[ConfigUtil.VALUE] = ConfigUtil.PasswordListForFileManager.ToString();

            dt.Rows.Add(dr1);
            dt.Rows.Add(dr2);
            dt.Rows.Add(dr3);
            dt.Rows.Add(dr4);
            dt.Rows.Add(dr5);
            dt.Rows.Add(dr6);


            return dt;
        }

        /// <summary>
        /// Expects rows shaped like the output of GetTables. Rows with other keys are ignored, and
        /// settings that have no row keep their current value.
        /// </summary>
        public static void Save(System.Data.DataTable configTable)
        {
            try
            {

                Outlook.MAPIFolder folder = Globals.ThisAddIn.Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);

                //ストレージ取得（既存あり）
                Outlook.StorageItem storage = folder.GetStorage(OUTLOOK_FILEMANAGER_CONFIG, Outlook.OlStorageIdentifierType.olIdentifyBySubject);
               
                //オブジェクトを使ってプロパティの追加
                ConfigProperties config = new ConfigProperties(storage);

                // The statics are updated row by row. If bool.Parse or int.Parse throws on bad
                // text, rows handled before it stay applied in memory, while nothing is written to
                // the storage item.
                foreach (System.Data.DataRow dr in configTable.Rows)
                {
                    if (dr[ConfigUtil.KEY].ToString() == ConfigUtil.IS_USE_FILEMANAGER)
                    {
                        ConfigUtil.IsUseFileManager = bool.Parse(dr[ConfigUtil.VALUE].ToString());
                    }
                    else if (dr[ConfigUtil.KEY].ToString() == ConfigUtil.IS_USE_MAILMANAGER)
                    {
                        ConfigUtil.IsUseMailManager = bool.Parse(dr[ConfigUtil.VALUE].ToString());
                    }
                    else if (dr[ConfigUtil.KEY].ToString() == ConfigUtil.DEFAULT_PATH_FOR_FILEMANAGER)
                    {
                        ConfigUtil.DefaultPathForFileManager = dr[ConfigUtil.VALUE].ToString();
                    }
                    else if (dr[ConfigUtil.KEY].ToString() == ConfigUtil.MAX_ITEM_COUNT_FOR_MAILMANAGER)
                    {
                        ConfigUtil.MaxItemCountForMailManager = int.Parse(dr[ConfigUtil.VALUE].ToString());
                    }
                    else if (dr[ConfigUtil.KEY].ToString() == ConfigUtil.DEFAULT_PATH_LIST_FOR_FILEMANAGER)
                    {
                        ConfigUtil.DefaultPathListForFileManager = dr[ConfigUtil.VALUE].ToString();
                    }
                    else if (dr[ConfigUtil.KEY].ToString() == ConfigUtil.PASSWORD_LIST_FOR_FILEMANAGER)
                    {
                        ConfigUtil.PasswordListForFileManager = dr[ConfigUtil.VALUE].ToString();
                    }
                }



                // Every setting is written back, not only the changed ones. ConfigProperties makes
                // sure each property exists, so none of these is null.
                config.IsUseFileManager.Value = ConfigUtil.IsUseFileManager;
                config.IsUseMailManager.Value = ConfigUtil.IsUseMailManager;
                config.DefaultPathForFileManager.Value = ConfigUtil.DefaultPathForFileManager;
                config.MaxItemCountForMailManager.Value = ConfigUtil.MaxItemCountForMailManager;

                config.DefaultPathListForFileManager.Value = ConfigUtil.DefaultPathListForFileManager;
                config.PasswordListForFileManager.Value = ConfigUtil.PasswordListForFileManager;

                // Nothing reaches the mailbox until this call.
                config.Save();
            }
            catch (Exception ex)
            {
                CommonUtil.ShowSystemErrorMessange(ex);
            }
        }

        /// <summary>
        /// Until this runs, the statics hold only their built-in defaults.
        /// </summary>
        public static void Load()
        {
            try
            {
                //ファイルパス設定
                string location = Assembly.GetExecutingAssembly().Location;
                // FilePath is taken from the assembly's location and logged before any mailbox
                // access, so it is set even if the storage lookup fails.
                FileInfo fileInfo = new FileInfo(location);
                FilePath = fileInfo.Directory.FullName;

                LogUtil.WriteLog(FilePath);


                //Load
                Outlook.MAPIFolder folder = Globals.ThisAddIn.Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
                Outlook.StorageItem storage = folder.GetStorage(OUTLOOK_FILEMANAGER_CONFIG, Outlook.OlStorageIdentifierType.olIdentifyBySubject);
                //オブジェクトを使ってプロパティの追加
                ConfigProperties config = new ConfigProperties(storage);

                // On first run these are the defaults that ConfigProperties just seeded, so the
                // statics keep the values they already had.
                ConfigUtil.IsUseFileManager = config.IsUseFileManager.Value;
                ConfigUtil.IsUseMailManager = config.IsUseMailManager.Value;
                ConfigUtil.DefaultPathForFileManager = config.DefaultPathForFileManager.Value;
                ConfigUtil.MaxItemCountForMailManager = config.MaxItemCountForMailManager.Value;
                ConfigUtil.DefaultPathListForFileManager = config.DefaultPathListForFileManager.Value;
                ConfigUtil.PasswordListForFileManager = config.PasswordListForFileManager.Value;

                // Saving after a read persists any properties created during construction, so the
                // next Load finds them instead of recreating them.
                config.Save();

            }
            catch (Exception ex)
            {
                // Failures are only logged, with no dialog. Statics not yet assigned keep their
                // previous values.
                LogUtil.WriteLog(ex.Message);
                LogUtil.WriteLog(ex.StackTrace);
            }
        }

    }


}
