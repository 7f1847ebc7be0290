using System.Drawing;

namespace OutlookFileManager
{
    /// <summary>
    /// Icons for the FileManager's list.
    /// </summary>
    public class IconUtil
    {
        /// <summary>
        /// The icon of the program associated with the file.
        /// </summary>
        public static Icon GetFileIcon(string path)
        {
            return Icon.ExtractAssociatedIcon(path);
        }
    }
}
