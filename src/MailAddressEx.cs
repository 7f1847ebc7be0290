namespace OutlookFileManager
{
    using Microsoft.Office.Interop.Outlook;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Net.Mail;

    /// <summary>
    /// Outlook Address
    /// </summary>
    public class MailAddressEx
    {
        /// <summary>
        /// Outlook.AddressEntry
        /// </summary>
        public AddressEntry AddressEntry;

        /// <summary>
        /// AddressEntry.Address
        /// </summary>
        public string Address = string.Empty;

        /// <summary>
        /// AddressEntry.Name
        /// </summary>
        public string DisplayName = string.Empty;

        /// <summary>
        /// OlMailRecipientType
        /// </summary>
        public int Type = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="MailAddressEx"/> class.
        /// </summary>
        /// <param name="recipient">
        /// The recipient.
        /// </param>
        public MailAddressEx(Recipient recipient)
        {
            // Only AddressEntry is filled here. Address and DisplayName stay empty and Type stays
            // -1.
            this.AddressEntry = recipient.AddressEntry;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MailAddressEx"/> class.
        /// </summary>
        /// <param name="address">
        /// The address.
        /// </param>
        /// <param name="type">
        /// The type.
        /// </param>
        public MailAddressEx(string address, int type)
        {
            this.Address = address;
            // No separate name is given, so the address doubles as the display name.
            this.DisplayName = address;
            this.Type = type;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MailAddressEx"/> class.
        /// </summary>
        /// <param name="displayname">
        /// The displayname.
        /// </param>
        /// <param name="address">
        /// The address.
        /// </param>
        /// <param name="type">
        /// The type.
        /// </param>
        public MailAddressEx(string displayname, string address, int type)
        {
            this.Address = address;
            this.DisplayName = displayname;
            this.Type = type;
        }
    }

    /// <summary>
    /// The mail util.
    /// </summary>
    public class MailUtil
    {
        /// <summary>
        /// The from.
        /// </summary>
        public const string FROM = "From:";

        /// <summary>
        /// The to.
        /// </summary>
        public const string TO = "To:";

        /// <summary>
        /// The cc.
        /// </summary>
        public const string CC = "Cc:";

        /// <summary>
        /// The bcc.
        /// </summary>
        public const string BCC = "Bcc:";

        /// <summary>
        /// The message id.
        /// </summary>
        public const string MESSAGE_ID = "Message-Id:";

        /// <summary>
        /// The subject.
        /// </summary>
        public const string SUBJECT = "Subject:";

        /// <summary>
        /// The in reply to.
        /// </summary>
        public const string IN_REPLY_TO = "In-Reply-To:";

        /// <summary>
        /// The references.
        /// </summary>
        public const string REFERENCES = "References:";

        /// <summary>
        /// The internet header.
        /// </summary>
        private const string INTERNET_HEADER = "http://schemas.microsoft.com/mapi/proptag/0x007D001E";

        /// <summary>
        /// The get internet header.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns>
        /// The get internet header.
        /// </returns>
        public static string GetInternetHeader(MailItem item)
        {
            // Reads the raw header block through the property tag in INTERNET_HEADER and returns
            // it as a string. Every address lookup below parses this text.
            return (string)item.PropertyAccessor.GetProperty(INTERNET_HEADER);
        }

        private static char[] GetSeparator()
        {
            // Splitting on '\r' and '\n' separately turns each CRLF into an extra empty entry. For
            // example, "To: a\r\n b" gives "To: a", "", " b". Empty entries hold no address and
            // add nothing to the lists. ',' splits a line that lists several addresses into one
            // entry per address.
            return new[] { '\r', '\n', ',' };
        }

        /// <summary>
        /// The get mail address to.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns>
        /// The get mail address to.
        /// </returns>
        public static List<string> GetMailAddressTo(MailItem item)
        {
            List<string> list = new List<string>();

            // Lines are read as a small state machine. isTo turns on at a line starting with "To:"
            // and stays on for the folded continuation lines after it, because those start with
            // whitespace and match no header name.
            string[] lines = GetInternetHeader(item).Split(GetSeparator());
            bool isTo = false;

            string address = string.Empty;
            string displayname = string.Empty;

            string tmp = string.Empty;
            int found1 = -1;
            int found2 = -1;

            string charset = string.Empty;
            string base64 = string.Empty;

            foreach (var line in lines)
            {
                // This test is case-sensitive, so a line starting "TO:" never opens the section.
                if (line.StartsWith(TO))
                {
                    isTo = true;
                }
                else
                {
                    if (!isTo)
                    {
                        continue;
                    }
                }

                // The section ends at any other header line, such as "Cc:", "Reply-To:" or
                // "Subject:". The "To:" line itself passes the test and is parsed for an address
                // in the else branch.
                if (!line.StartsWith(TO) && IsHeaderLine(line))
                {
                    isTo = false;
                }
                else
                {
                    // Per-line values are reset so nothing from the previous line carries into
                    // this one.
                    address = string.Empty;
                    displayname = string.Empty;

                    tmp = string.Empty;
                    found1 = -1;
                    found2 = -1;

                    charset = string.Empty;
                    base64 = string.Empty;

                    // IsMailAddress yields the last address on the line; lines are split at commas,
                    // so each listed address comes on its own line. The duplicate test compares
                    // that bare address with the stored entries, with or without a name.
                    if (IsMailAddress(line, out address) && !IsListed(list, address))
                    {
                        // Replace removes every "To:" in the line, and Trim drops the leading
                        // whitespace of folded lines. An encoded name is therefore found on the
                        // header line and on continuation lines alike.
                        tmp = line.Replace(TO, "").Trim();
                        if (tmp.StartsWith("=?"))
                        {
                            found1 = tmp.IndexOf("?B?");
                            found2 = tmp.IndexOf("?=");

                            if (found1 > 0 && found2 > 0)
                            {
                                charset = tmp.Substring(2, found1 - 2);
                                base64 = tmp.Substring(found1 + 3, found2 - found1 - 3);
                                // An unknown charset name or malformed base64 gives an empty
                                // name, so the address is stored without one.
                                displayname = DecodeName(charset, base64);
                            }
                        }

                        // An empty displayname stores the bare address; otherwise the entry reads
                        // "Name <address>".
                        MailAddress mailaddress = new MailAddress(address, displayname);
                        if (string.IsNullOrEmpty(displayname))
                        {
                            list.Add(mailaddress.Address);
                        }
                        else
                        {
                            list.Add(mailaddress.DisplayName + " <" + mailaddress.Address + ">");
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// The get mail address cc.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns>
        /// The get mail address cc.
        /// </returns>
        public static List<string> GetMailAddressCc(MailItem item)
        {
            List<string> list = new List<string>();

            // Same parsing as GetMailAddressTo, except that "Cc:" opens the section and "To:" is
            // among the headers that close it.
            string[] lines = GetInternetHeader(item).Split(GetSeparator());
            bool isCc = false;

            string address = string.Empty;
            string displayname = string.Empty;

            string tmp = string.Empty;
            int found1 = -1;
            int found2 = -1;

            string charset = string.Empty;
            string base64 = string.Empty;

            foreach (var line in lines)
            {
                // Case-sensitive like the "To:" test, so a line starting "CC:" does not open the
                // section.
                if (line.StartsWith(CC))
                {
                    isCc = true;
                }
                else
                {
                    if (!isCc)
                    {
                        continue;
                    }
                }

                if (!line.StartsWith(CC) && IsHeaderLine(line))
                {
                    isCc = false;
                }
                else
                {
                    address = string.Empty;
                    displayname = string.Empty;

                    tmp = string.Empty;
                    found1 = -1;
                    found2 = -1;

                    charset = string.Empty;
                    base64 = string.Empty;

                    if (IsMailAddress(line, out address) && !IsListed(list, address))
                    {
                        // Only "Cc:" is stripped before looking for an encoded name at the start
                        // of the line.
                        tmp = line.Replace(CC, "").Trim();
                        if (tmp.StartsWith("=?"))
                        {
                            found1 = tmp.IndexOf("?B?");
                            found2 = tmp.IndexOf("?=");

                            if (found1 > 0 && found2 > 0)
                            {
                                charset = tmp.Substring(2, found1 - 2);
                                base64 = tmp.Substring(found1 + 3, found2 - found1 - 3);
                                displayname = DecodeName(charset, base64);
                            }
                        }

                        MailAddress mailaddress = new MailAddress(address, displayname);
                        if (string.IsNullOrEmpty(displayname))
                        {
                            list.Add(mailaddress.Address);
                        }
                        else
                        {
                            list.Add(mailaddress.DisplayName + " <" + mailaddress.Address + ">");
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// The get mail address from.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns>
        /// The get mail address from.
        /// </returns>
        public static List<string> GetMailAddressFrom(MailItem item)
        {
            List<string> list = new List<string>();

            // Same parsing as GetMailAddressTo with "From:" opening the section. The result is a
            // list, and every distinct address found before a closing header is added.
            string[] lines = GetInternetHeader(item).Split(GetSeparator());
            bool isFrom = false;

            string address = string.Empty;
            string displayname = string.Empty;

            string tmp = string.Empty;
            int found1 = -1;
            int found2 = -1;

            string charset = string.Empty;
            string base64 = string.Empty;

            foreach (var line in lines)
            {
                if (line.StartsWith(FROM))
                {
                    isFrom = true;
                }
                else
                {
                    if (!isFrom)
                    {
                        continue;
                    }
                }

                if (!line.StartsWith(FROM) && IsHeaderLine(line))
                {
                    isFrom = false;
                }
                else
                {
                    address = string.Empty;
                    displayname = string.Empty;

                    tmp = string.Empty;
                    found1 = -1;
                    found2 = -1;

                    charset = string.Empty;
                    base64 = string.Empty;

                    if (IsMailAddress(line, out address) && !IsListed(list, address))
                    {
                        // Only "From:" is stripped before looking for an encoded name at the start
                        // of the line.
                        tmp = line.Replace(FROM, "").Trim();
                        if (tmp.StartsWith("=?"))
                        {
                            found1 = tmp.IndexOf("?B?");
                            found2 = tmp.IndexOf("?=");

                            if (found1 > 0 && found2 > 0)
                            {
                                charset = tmp.Substring(2, found1 - 2);
                                base64 = tmp.Substring(found1 + 3, found2 - found1 - 3);
                                displayname = DecodeName(charset, base64);
                            }
                        }

                        MailAddress mailaddress = new MailAddress(address, displayname);
                        if (string.IsNullOrEmpty(displayname))
                        {
                            list.Add(mailaddress.Address);
                        }
                        else
                        {
                            list.Add(mailaddress.DisplayName + " <" + mailaddress.Address + ">");
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// The base 64 encode.
        /// </summary>
        /// <param name="encStr">
        /// The enc str.
        /// </param>
        /// <param name="str">
        /// The str.
        /// </param>
        /// <returns>
        /// The base 64 encode.
        /// </returns>
        public static string Base64Encode(string encStr, string str)
        {
            // Encoding.GetEncoding throws ArgumentException for a name it does not know.
            Encoding enc = Encoding.GetEncoding(encStr);
            return Convert.ToBase64String(enc.GetBytes(str));
        }

        /// <summary>
        /// The base 64 decode.
        /// </summary>
        /// <param name="encStr">
        /// The enc str.
        /// </param>
        /// <param name="str">
        /// The str.
        /// </param>
        /// <returns>
        /// The base 64 decode.
        /// </returns>
        public static string Base64Decode(string encStr, string str)
        {
            Encoding enc = Encoding.GetEncoding(encStr);
            return enc.GetString(Convert.FromBase64String(str));
        }

        /// <summary>
        /// The decoded name, or an empty one when the charset is unknown or the base64 malformed.
        /// </summary>
        private static string DecodeName(string charset, string base64)
        {
            try
            {
                return Base64Decode(charset, base64);
            }
            catch (System.Exception ex) when (ex is ArgumentException || ex is FormatException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// A header line that names its field, e.g. "Reply-To:"; folded lines start with whitespace.
        /// </summary>
        private static bool IsHeaderLine(string line)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(line, @"^[!-9;-~]+:");
        }

        /// <summary>
        /// True when the list holds the address, bare or as "Name &lt;address&gt;".
        /// </summary>
        private static bool IsListed(List<string> list, string address)
        {
            return list.Exists(s => s == address || s.EndsWith("<" + address + ">"));
        }

        /// <summary>
        /// The is mail address.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="address">
        /// The address.
        /// </param>
        /// <returns>
        /// The is mail address.
        /// </returns>
        private static bool IsMailAddress(string value, out string address)
        {
            bool result = false;

            // The pattern is case-insensitive and needs a final label of at least 2 letters after
            // the last dot.
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"\b[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,}\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Match m = r.Match(value);
            string tmp = string.Empty;
            // Walks all matches and keeps the last. The result is true when at least one match
            // exists; with none, address comes back empty.
            while (m.Success)
            {
                tmp = m.Value;
                m = m.NextMatch();
                result = true;
            }

            address = tmp;
            return result;
        }
    }
}
