/*
 * Builds zip archives of given files or of a folder's contents with DotNetZip, optionally with a
 * password. It also derives that password from a mail subject. CreatePassword reads keyword=format
 * pairs through GetPasswordFormatList, takes the first pair whose keyword occurs in the subject,
 * and expands date and random placeholders in its format. Enabled reports whether the DotNetZip
 * assembly can be loaded. Both CreateZipFile overloads write entry names in Shift_JIS through the
 * shared enc field, and they report failures through CommonUtil instead of throwing.
 */
namespace OutlookFileManager
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// The zip util.
    /// </summary>
    public class ZipUtil
    {
        /// <summary>
        /// The encoding.
        /// </summary>
        private static System.Text.Encoding enc = System.Text.Encoding.GetEncoding("Shift_JIS");

        /// <summary>
        /// Gets a value indicating whether enabled.
        /// </summary>
        public static bool Enabled
        {
            get
            {
                bool enabled = false;
                // The assembly load is tried again on every read, and any exception, of whatever
                // type, just leaves the result false.
                try
                {
                    Assembly.Load("DotNetZip");
                    enabled = true;
                }
                catch
                {
                }

                return enabled;
            }
        }

        /// <summary>
        /// The get password format list.
        /// </summary>
        /// <returns>
        /// </returns>
        private static List<PasswordFormat> GetPasswordFormatList()
        {
            List<PasswordFormat> result = new List<PasswordFormat>();

            // The whole setting is lowercased here, so keywords, formats and their placeholder
            // tokens are all kept in lower case.
            string value = ConfigUtil.PasswordListForFileManager.ToLower();

            if (string.IsNullOrEmpty(value))
            {
                return result;
            }

            int found = -1;
            string key = string.Empty;
            string format = string.Empty;

            // Each entry is split at its first '='. For example, "invoice=#ymd#abc;x" gives key
            // "invoice" with format "#ymd#abc", and "x" is dropped because it has no '='. Entries
            // that start with '=' (found is 0) or that have nothing after '=' are dropped too.
            foreach (var v in value.Split(';'))
            {
                found = v.IndexOf("=");
                if (found > 0)
                {
                    key = v.Substring(0, found);
                    format = v.Substring(found + 1);
                    if (key.Length > 0 && format.Length > 0)
                    {
                        PasswordFormat pf = new PasswordFormat();
                        pf.Key = key;
                        pf.Format = format;
                        result.Add(pf);
                    }
                }

                found = -1;
                key = string.Empty;
                format = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// The get random string.
        /// </summary>
        /// <param name="len">
        /// The len.
        /// </param>
        /// <returns>
        /// The get random string.
        /// </returns>
        private static string GetRandomString(int len)
        {
            string result = string.Empty;

            // The alphabet has 65 characters, and each output character is drawn from it
            // independently.
            string source = "abcdefghkmnprstuvwxyzABCDEFGHKLMNPRSTUVWXYZ123456789!$%&/()=?*+#_";

            using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < len; i++)
                {
                    rng.GetBytes(buffer);
                    // A random 32-bit value is reduced modulo the alphabet length. For example,
                    // 130 % 65 gives index 0 ('a'), and 67 % 65 gives index 2 ('c').
                    int index = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)source.Length);
                    result += source.Substring(index, 1);
                }
            }

            return result;
        }

        /// <summary>
        /// The create password.
        /// </summary>
        /// <param name="subject">
        /// The subject.
        /// </param>
        /// <returns>
        /// The create password.
        /// </returns>
        public static string CreatePassword(string subject)
        {
            string result = string.Empty;

            // Both the subject and each key are lowercased, so keywords match regardless of case;
            // list order decides which pair wins when several keys occur.
            subject = subject.ToLower();

            List<PasswordFormat> pfx = GetPasswordFormatList();
            foreach (var pf in pfx)
            {
                if (subject.Contains(pf.Key.ToLower()))
                {
                    result = pf.Format;
                    break;
                }
            }

            // With no configured pairs or no matching key, the password falls back to the bare
            // date placeholder.
            if (string.IsNullOrEmpty(result))
            {
                result = PasswordFormat.YMD;
            }

            // Any literal text in the format ends up lowercased, but values inserted afterwards
            // keep their own case. "#ymd#" is not a substring of "#ymdhms#", so replacing it first
            // leaves the longer token intact. A single 10-character random string fills every
            // "#rnd#" in the format.
            result = result.ToLower();
            result = result.Replace(PasswordFormat.YMD.ToLower(), DateTime.Now.ToString(CommonUtil.DATE_FORMAT_YMD2));
            result = result.Replace(PasswordFormat.YMDHMS.ToLower(), DateTime.Now.ToString(CommonUtil.DATE_FORMAT_YMDHMS2));
            result = result.Replace(PasswordFormat.RND.ToLower(), GetRandomString(10));
            return result;
        }

        /// <summary>
        /// The create zip file.
        /// </summary>
        /// <param name="zipFile">
        /// The zip file.
        /// </param>
        /// <param name="files">
        /// The files.
        /// </param>
        public static void CreateZipFile(string zipFile, FileInfo[] files, string password = null)
        {
            // Any exception is shown through CommonUtil and then swallowed, so a caller cannot
            // tell from this method whether zipFile was written.
            try
            {
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(enc))
                {
                    zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;

                    // パスワードをセット
                    if (!string.IsNullOrEmpty(password))
                    {
                        // A null or empty password leaves the archive unencrypted.
                        zip.Password = password;
                    }

                    foreach (FileInfo file in files)
                    {
                        // The empty archive directory puts each file at the root under its bare
                        // file name, so source folders are not kept.
                        zip.AddFile(file.FullName, "");
                    }

                    zip.Save(zipFile);
                }
            }
            catch (Exception ex)
            {
                CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }

        /// <summary>
        /// The create zip file.
        /// </summary>
        /// <param name="zipFile">
        /// The zip file.
        /// </param>
        /// <param name="dir">
        /// The dir.
        /// </param>
        public static void CreateZipFile(string zipFile, DirectoryInfo dir, string password = null)
        {
            try
            {
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(enc))
                {
                    zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;

                    // パスワードをセット
                    if (!string.IsNullOrEmpty(password))
                    {
                        zip.Password = password;
                    }

                    // The folder's contents, including subfolders, go at the archive root without
                    // the folder's own name.
                    zip.AddDirectory(dir.FullName, "");

                    zip.Save(zipFile);
                }
            }
            catch (Exception ex)
            {
                CommonUtil.ShowSystemErrorMessange(ex, true);
            }
        }
    }
}
