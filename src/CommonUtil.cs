/*
 * Shared helpers for the add-in: error reporting through the log and a message box, lookup of the
 * mail open in the active Outlook inspector window, and conversion of a byte count into a short
 * readable size string. All members are static, and GetSize reports its own failures through
 * ShowSystemErrorMessange.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using Ionic.Zip;

namespace OutlookFileManager
{
    public class CommonUtil
    {
        public static string MAGIC_WORD = "magic";

        public static string DATE_FORMAT_YMDHMS1 = "yyyy/MM/dd HH:mm:ss";
        public static string DATE_FORMAT_YMDHMS2 = "yyyyMMddHHmmss";
        public static string DATE_FORMAT_YMDHM = "yyyy/MM/dd HH:mm";
        public static string DATE_FORMAT_YMD1 = "yyyy/MM/dd";
        public static string DATE_FORMAT_YMD2 = "yyyyMMdd";

        public static string NAME_FILEMANAGER = "FileManager";
        public static string NAME_MAILMANAGER = "MailManager";

        /// <summary>
        /// Always writes the message and stack trace to the log. The error dialog, titled with
        /// ex.Source, appears only when isShowMessage is true, so callers that must not block on a
        /// dialog can pass false.
        /// </summary>
        public static void ShowSystemErrorMessange(Exception ex, bool isShowMessage = true)
        {
            string message = ex.Message + Environment.NewLine + "StackTrace" + Environment.NewLine + ex.StackTrace;
            LogUtil.WriteLog(message);
            if (isShowMessage)
            {
                MessageBox.Show(message, ex.Source, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        public static void ShowErrorMessange(string Message, string Title)
        {
            MessageBox.Show(Message, Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }



        /// <summary>
        /// Returns null when no inspector window is active or when the item it shows is not a
        /// MailItem, for example a contact or appointment.
        /// </summary>
        public static Microsoft.Office.Interop.Outlook.MailItem GetCurrentMailItem() { 
            Microsoft.Office.Interop.Outlook.MailItem retItem = null;
            dynamic inspector = Globals.ThisAddIn.Application.ActiveInspector();
            if(inspector != null)
            {
                if (inspector.CurrentItem is Microsoft.Office.Interop.Outlook.MailItem)
                {
                    retItem = (Microsoft.Office.Interop.Outlook.MailItem)inspector.CurrentItem;
                }
            }
            return retItem;
        }

        public static string GetSize(long size)
        {
            try
            {
                string val = string.Empty;

                // Zero and negative sizes give an empty string rather than "0 Byte".
                if ( size < 1 )
                {
                    return string.Empty;
                }
                // Each unit starts at 1000 of the smaller unit, not 1024. For example, 1,024,000
                // bytes gives 1,024,000 / 1,048,576 ≈ 0.98 and shows as "1.0 MB" rather than
                // "1,000.0 KB". Likewise, 1,500 bytes gives 1.46 and shows as "1.5 KB".
                if(size >= 1048576000)
                {
                    val = (size / 1073741824.0).ToString("#,##0.0") + " GB";
                }
                else if(size >= 1024000)
                {
                    val = (size / 1048576.0).ToString("#,##0.0") + " MB";
                }
                else if (size >= 1000)
                {
                    val = (size / 1024.0).ToString("#,##0.0") + " KB";
                }
                else if (size < 1000)
                {
                    val = size.ToString ("#,##0.0") + " Byte";
                }


                return val;
            }
            catch (Exception ex)
            {
                CommonUtil.ShowSystemErrorMessange(ex);
                return string.Empty;
            }
        }




    }
}
