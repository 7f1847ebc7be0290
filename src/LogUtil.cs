using System;
using System.IO;

namespace OutlookFileManager
{
    /// <summary>
    /// Appends time-stamped lines to the add-in's log file.
    /// </summary>
    public class LogUtil
    {
        public const string LOG_FILE_NAME = "OutlookFileManager.log";

        /// <summary>
        /// The file lies in ConfigUtil.FilePath, the add-in's folder once ConfigUtil.Load has set it.
        /// </summary>
        public static void WriteLog(string message)
        {
            string line = DateTime.Now.ToString(CommonUtil.DATE_FORMAT_YMDHMS1) + " " + message + Environment.NewLine;
            File.AppendAllText(Path.Combine(ConfigUtil.FilePath, LOG_FILE_NAME), line);
        }
    }
}
