namespace OutlookFileManager
{
    /// <summary>
    /// The password format.
    /// </summary>
    public class PasswordFormat
    {
        /// <summary>
        /// The ymd.
        /// </summary>
        public const string YMD = "#YMD#";

        /// <summary>
        /// The ymdhms.
        /// </summary>
        public const string YMDHMS = "#YMDHMS#";

        /// <summary>
        /// The rnd.
        /// </summary>
        public const string RND = "#RND#";

        /// <summary>
        /// The key.
        /// </summary>
        public string Key = string.Empty;

        /// <summary>
        /// The format.
        /// </summary>
        public string Format = string.Empty;
    }
}
