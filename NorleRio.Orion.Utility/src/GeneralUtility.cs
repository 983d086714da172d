/*
 * Static helpers for a Windows Forms program. They cover wrap-aware tick arithmetic, string and
 * number parsing and formatting tied to the en-US number format, conversion of IPv4 address text
 * to and from 32-bit numbers, version-string comparison, byte-pattern search, string encryption
 * with TripleDES under an MD5-derived key, message boxes titled with the product name, applying
 * localized resources to forms and menus, filling and reading combo boxes, and clamping
 * NumericUpDown values. The en-US culture fields are the only state the methods share; the parsing
 * and formatting helpers read them. Many helpers are built from others: the IP range parser uses
 * IsValidIpAddress and InternetStringToNumber, the version comparer uses the version-part
 * splitter, and the combo box loaders share one selection routine.
 */
namespace NorleRio.Orion.Utility
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Text;
    using System.Net;
    using System.Windows.Forms;
    using System.Globalization;
    using System.Drawing;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Management;

    /// <summary>
    /// Every member is static. The methods whose first parameter is marked with this extend
    /// IWin32Window, NumericUpDown and ComboBox, so callers can write them as instance calls on
    /// those types.
    /// </summary>
    public static class GeneralUtility
    {
        public static string GenerateGUID()
        {
            // The "B" format wraps the 32 hex digits and four hyphens in braces, giving a
            // 38-character string.
            return Guid.NewGuid().ToString("B");
        }

        public static long CalculateTickCount(int startTickCount)
        {
            // The current Environment.TickCount is used as the end, so the result is the
            // milliseconds elapsed since startTickCount, which should itself come from
            // Environment.TickCount.
            return CalculateTickCount(startTickCount, Environment.TickCount);
        }

        public static long CalculateTickCount(int startTickCount, int endTickCount)
        {
            // Environment.TickCount is a signed int that wraps from int.MaxValue to int.MinValue,
            // so a start above the end is read as one wrap and 2^32 is added. Example: start
            // 2147483000 and end -2147483000 give -2147483000 + 4294967296 - 2147483000 = 1296.
            // Working in long keeps the sum from overflowing.
            long tickCount = endTickCount;

            if (startTickCount > endTickCount)
                tickCount += (0x100000000);

            return tickCount - startTickCount;
        }

        public static string DateTimeToSortableString(DateTime dateTime)
        {
            // In a custom format the '/' is replaced by the current culture's date separator. The
            // order is month, day, four-digit year, then a 24-hour time.
            return dateTime.ToString(@"MM/dd/yyyy HH:mm:ss");
        }

        public static bool StringArrayContains(string[] array, string str, StringComparison comparisonType)
        {
            // A null or empty str returns false before the search, so an empty string is never
            // reported as found, even when the array holds one.
            if (array == null || array.Length == 0 || str == null || str.Length == 0)
                return false;

            for (int i = 0; i < array.Length; ++i)
            {
                // A null array element never equals a non-empty str, so null elements are passed
                // over.
                if (str.Equals(array[i], comparisonType))
                {
                    return true;
                }
            }

            return false;
        }

        public static int StringToInt32(string str, int defaultValue)
        {
            int result = 0;

            // The parse uses the current culture with integer rules: surrounding white space and a
            // leading sign are accepted, while "12.0" or a null string return defaultValue.
            if (Int32.TryParse(str, out result))
            {
                return result;
            }
            else
            {
                return defaultValue;
            }
        }

        public static int Log2(ulong data)
        {
            // Gives the floor of the base-2 logarithm by counting right shifts until nothing is
            // left. For 8 the value becomes 4, 2, 1, 0 over four shifts, so the result is -1 + 4 =
            // 3; 9 also gives 3, and 0 gives -1 because the loop never runs.
            int result = -1;

            while (data > 0)
            {
                data >>= 1;
                result++;
            }
            return result;
        }

        // Replace a string with another string, ignore case in find pattern
        public static string ReplaceStringIgnoreCase(string sourceString, string findString, string replaceString)
        {
            // A null or empty source or find string returns the source unchanged. A null or empty
            // replaceString removes each match.
            if (sourceString == null || sourceString == String.Empty || findString == null || findString == String.Empty)
                return sourceString;

            // The search runs backward over the unchanged sourceString while the edits go into the
            // builder. Each edit lies after the next match found, so offsets in the original still
            // hold in the builder. Example: "aXbx" with find "x" and replace "yy" matches at 3,
            // giving "aXbyy", then at 1, giving "ayybyy".
            StringBuilder str = new StringBuilder(sourceString);
            int pos = sourceString.Length;
            while (pos >= 0)
            {
                pos = sourceString.LastIndexOf(findString, pos, StringComparison.OrdinalIgnoreCase);
                if (pos >= 0)
                {
                    str.Remove(pos, findString.Length);
                    if (replaceString != null && replaceString != String.Empty)
                        str.Insert(pos, replaceString);
                    // LastIndexOf only finds a match that lies wholly at or before its start
                    // index, so stepping back one places the next match before this one and
                    // matches never overlap.
                    pos--;
                }
            }
            return str.ToString();
        }

        // Get file size string
        public static string GetFileSizeString(long numBytes)
        {
            string fileSize = "";

            // The thresholds are strict, so exactly 1024 bytes gives "1024 B". 5000 bytes gives "5
            // K" and 1536000 gives "1.46 M". The decimal separator comes from the current culture.
            if (numBytes > (1024 * 1024 * 1024))
                fileSize = String.Format("{0:0.00} G", (double)numBytes / (1024.0 * 1024 * 1024));
            else if (numBytes > (1024 * 1024))
                fileSize = String.Format("{0:0.00} M", (double)numBytes / (1024.0 * 1024));
            else if (numBytes > 1024)
                fileSize = String.Format("{0:0} K", (double)numBytes / 1024);
            else
                fileSize = String.Format("{0} B", numBytes);
            return fileSize;
        }

        public static bool IsStringAllDigits(string str, int length = -1)
        {
            // A length of -1 accepts any length; any other length that doesn't match returns false
            // before the characters are checked. str must not be null. With -1, an empty string
            // returns true.
            if (length == -1 || length == str.Length)
            {
                for (int i = 0; i < str.Length; i++)
                {
                    // Only the ASCII digits '0' to '9' pass, so other Unicode digits that
                    // char.IsDigit accepts are rejected here. Example: "123" with length 3 is
                    // true, "12a" is false.
                    if (str[i] < '0' || str[i] > '9')
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <param name="hourMinuteTime">Format: HH:MM</param>
        /// <param name="datetime">DateTime result</param>
        /// <returns>true: input string is valid</returns>
        public static bool TryParseHourMinuteTime(string hourMinuteTime, out DateTime datetime)
        {
            // The text is split at the first colon. Int32.TryParse accepts surrounding white
            // space, so " 7 : 05" gives 07:05, and "9:5" gives 09:05. "1:2:3" fails because the
            // minute part "2:3" doesn't parse, and "24:00" fails the range check.
            int mid = hourMinuteTime.IndexOf(':');

            int hour;
            int minute;
            if (mid >= 0 &&
                Int32.TryParse(hourMinuteTime.Substring(0, mid), out hour) &&
                Int32.TryParse(hourMinuteTime.Substring(mid + 1), out minute) &&
                hour >= 0 && hour <= 23 &&
                minute >= 0 && minute <= 59)
            {
                // The date part is fixed, so only the time of day carries the result.
                datetime = new DateTime(2000, 1, 1, hour, minute, 0);
                return true;
            }

            // On failure the out value is midnight of the same fixed day.
            datetime = new DateTime(2000, 1, 1, 0, 0, 0);
            return false;
        }

        /// <summary>
        /// Check whether year/month is valid
        /// </summary>
        /// <param name="yyMM">Format:  YYMM; YY: 13-99; MM: 01-12</param>
        /// <returns>true: yyMM is valid</returns>
        public static bool IsValidYYMM(string yyMM)
        {
            DateTime dt;
            // Applies the same rules as TryParseYYMMDate and discards the parsed date.
            return TryParseYYMMDate(yyMM, out dt);
        }

        /// <summary>
        /// Parse string of YYMM
        /// </summary>
        /// <param name="yyMM">Format:  YYMM; YY: 13-99; MM: 01-12</param>
        /// <param name="datetime">value: 2000 + YY 01 00:00:00.000</param>
        /// <returns>true: parsing success</returns>
        public static bool TryParseYYMMDate(string yyMM, out DateTime datetime)
        {
            // Set first so that the out value is assigned on every path.
            datetime = new DateTime(2000, 1, 1, 0, 0, 0);

            int year;
            int month;
            // The text must be exactly four characters. Each half goes through Int32.TryParse,
            // which allows leading white space, so "13 7" passes as well as "1307". Both give the
            // first day of July 2013, because the year is 2000 + YY.
            if (yyMM.Length == 4 &&
                Int32.TryParse(yyMM.Substring(0, 2), out year) &&
                Int32.TryParse(yyMM.Substring(2, 2), out month) &&
                year >= 13 && year <= 99 && month >= 1 && month <= 12)
            {
                datetime = new DateTime(2000 + year, month, 1, 0, 0, 0);
                return true;
            }

            return false;
        }

        public static void SetControlDoubleBuffered(Control c)
        {
            // In a terminal server (Remote Desktop) session the control is left unchanged.
            if (SystemInformation.TerminalServerSession)
                return;

            // DoubleBuffered is a protected property of Control, so reflection is needed to set it
            // from outside. It is set on this control only, not on its children.
            PropertyInfo aProp = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);
            aProp.SetValue(c, true, null);
        }

        public static DialogResult ShowYesNoCancel(IWin32Window ownerWindow, string message, string caption = null)
        {
            // Only a null caption falls back to the product name; an empty caption gives an empty
            // title.
            string title = (caption == null ? Application.ProductName : caption);
            // Button3 is Cancel, so pressing Enter at once cancels. Closing the box also returns
            // Cancel.
            return MessageBox.Show(ownerWindow, message, title,
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3);
        }

        public static void ShowInformation(this IWin32Window ownerWindow, string message, string caption = null)
        {
            string title = (caption == null ? Application.ProductName : caption);
            MessageBox.Show(ownerWindow, message, title, 
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowError(this IWin32Window ownerWindow, string message, string caption = null)
        {
            string title = (caption == null ? Application.ProductName : caption);
            MessageBox.Show(ownerWindow, message, title,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowWarning(this IWin32Window ownerWindow, string message, string caption = null)
        {
            string title = (caption == null ? Application.ProductName : caption);
            MessageBox.Show(ownerWindow, message, title, 
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static bool YesToPrompt(this IWin32Window ownerWindow, string message, bool warningIcon = false, string caption = null)
        {
            string title = (caption == null ? Application.ProductName : caption);   
            // The default button is No, so only an explicit Yes makes the method return true.
            DialogResult ret = MessageBox.Show(ownerWindow, message, title,
                MessageBoxButtons.YesNo,
                warningIcon ? MessageBoxIcon.Warning : MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2);
            if (ret == DialogResult.Yes)
                return true;
            else
                return false;
        }

        public static void ShowNotImplementedMessage(IWin32Window ownerWindow, string functionName = null)
        {
            if (functionName == null || functionName == String.Empty)
            {
                // The extension method is called as a plain static method, so the title falls back
                // to the product name.
                ShowInformation(ownerWindow, "Function not implemented yet.");
                return;
            }
            ShowInformation(ownerWindow, String.Format("{0} - Function not implemented yet.", functionName));
        }

        public static string GenerateEncryptionKey(string dataId = null)
        {
            // Passes a built-in default key, which is used whenever dataId is null or empty.
            return GenerateEncryptionKey(dataId, "DEFAULT_KEY_PLACEHOLDER");
        }

        /// <summary>
        /// As above, with the caller's own key in place of the default one when dataId is empty.
        /// </summary>
        public static string GenerateEncryptionKey(string dataId, string defaultKey)
        {
            // The five parts are cycled over the characters of the key.
            string[] list = new string[]{"KEY_PART_1", "KEY_PART_2", "KEY_PART_3", "KEY_PART_4", "KEY_PART_5"};
            string key = defaultKey;
            if (dataId != null && dataId != String.Empty)
            {
                key = dataId;
            }
            // insert an item in front of every character of the keyword, cycling through the list
            StringBuilder ekey = new StringBuilder();
            ekey.Append(key);
            // The loop walks from the last character to the first. Inserting at i pushes the
            // character that was at i to the right, so each part lands just before its character.
            // The last character gets list[0], the one before it list[1], and the count wraps
            // after list[4]. Example: key "abc" becomes list[2] + "a" + list[1] + "b" + list[0] +
            // "c". An empty key gives an empty result.
            for (int i = key.Length - 1, m = 0; i >= 0; i--)
            {
                ekey.Insert(i, list[m]);
                if (++m == list.Length)
                    m = 0;
            }
            return ekey.ToString();
         }

        /// <summary>
        /// Returns Base64 text. DecryptString with the same Key reverses it.
        /// </summary>
        public static string EncryptString(string Password, string Key)
        {
            byte[] encrypted;
            UTF8Encoding UTF8 = new UTF8Encoding();

            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                // Whatever its length, the key text is hashed to the 16-byte MD5 digest, which
                // TripleDES accepts as a two-part key.
                byte[] bkey = md5.ComputeHash(UTF8.GetBytes(Key));
                // ECB mode uses no IV, so the same Password and Key always produce the same
                // output. PKCS7 padding lets inputs of any length be encrypted.
                using (TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider { Key = bkey, Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 })
                {
                    byte[] dataBytes = UTF8.GetBytes(Password);
                    try
                    {
                        ICryptoTransform cryptoTransform = tdes.CreateEncryptor();
                        // One TransformFinalBlock call processes the whole buffer and pads it to a
                        // multiple of 8 bytes. Example: 5 UTF-8 bytes become 8 bytes (12 Base64
                        // characters), and exactly 8 bytes become 16, because a full block of
                        // padding is added.
                        encrypted = cryptoTransform.TransformFinalBlock(dataBytes, 0, dataBytes.Length);
                    }
                    finally
                    {
                        // Clear releases the key material held by both providers, and the finally
                        // makes it run even when the transform throws.
                        tdes.Clear();
                        md5.Clear();
                    }
                }
            }
            return Convert.ToBase64String(encrypted);
        }

        /// <summary>
        /// Password is the Base64 text from EncryptString. Text that isn't Base64 throws
        /// FormatException. A different key usually fails the padding check with a
        /// CryptographicException; otherwise it returns garbled text.
        /// </summary>
        public static string DecryptString(string Password, string Key)
        {
            byte[] decrypted;
            UTF8Encoding UTF8 = new UTF8Encoding();

            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                byte[] bkey = md5.ComputeHash(UTF8.GetBytes(Key));
                using (TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider { Key = bkey, Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 })
                {
                    byte[] encryptedBytes = Convert.FromBase64String(Password);
                    try
                    {
                        ICryptoTransform cryptoTransform = tdes.CreateDecryptor();
                        decrypted = cryptoTransform.TransformFinalBlock(encryptedBytes, 0, encryptedBytes.Length);
                    }
                    finally
                    {
                        tdes.Clear();
                        md5.Clear();
                    }
                }
            }
            // The bytes are decoded as UTF-8, the same encoding EncryptString used.
            return UTF8.GetString(decrypted);
        }

        public static string Left(string text, int length)
        {
            // Example: "abcdef" with 3 gives "abc". A length at or beyond the text's length
            // returns the text itself. text must not be null.
            if (length < 0)
            {
                throw new ArgumentOutOfRangeException("length", length, "length must be > 0");
            }
            else if (length == 0 || text.Length == 0)
            {
                return String.Empty;
            }
            else if (text.Length <= length)
            {
                return text;
            }
            else
            {
                return text.Substring(0, length);
            }
        }

        public static bool IsValidIpAddress(string address)
        {
            //test whether the IP address is correct
            try
            {
                uint number = InternetStringToNumber(address);
                if (number != 0)
                    return true;
            }
            catch
            {}
            return false;
        }

        public static uint InternetStringToNumber(string Address)
        {
            uint number = 0;

            // These inputs return 0 without parsing. "..." is the text of a dotted address with no
            // digits.
            if (Address == null || Address == string.Empty || Address == @"0.0.0.0" || Address == @"...")
                return 0;

            try
            { 
                byte[] byteIP = IPAddress.Parse(Address).GetAddressBytes();
                number = ((uint)byteIP[0] << 24) + ((uint)byteIP[1] << 16) + ((uint)byteIP[2] << 8) + (uint) byteIP[3];
            }
            catch (Exception e)
            {
                // Any parse error is rethrown as a plain Exception with the innermost exception
                // attached, so a caller catching FormatException won't catch it here.
                throw new Exception(e.Message, e.GetBaseException());
            }
            return number;
        }

        public static int[] ConvertVersionStringToVersionParts(string versionString)
        {
            // The array starts as four zeros, so missing parts read as 0.
            int[] versionParts = {0, 0, 0, 0};
            try 
            {
                // '-' is a separator, so no part can carry a minus sign and every value stays
                // non-negative. Example: "1.2-3" gives [1, 2, 3, 0].
                string[] sv = versionString.Split(new char[] { '.', '-' });
                for (int i = 0; i < sv.Length; i++)
                {
                    // A part that fails to parse has 0 written into its slot, so "2.x" gives [2,
                    // 0, 0, 0]. A fifth part throws IndexOutOfRangeException, which the catch
                    // swallows, keeping the first four. A null string also lands in the catch and
                    // yields zeros.
                    Int32.TryParse(sv[i], out versionParts[i]);
                }
            }
            catch
            { }
            return versionParts;
        }

        public static Version ConvertVersionStringToNumbers(string versionString)
        {
            int[] versionParts = ConvertVersionStringToVersionParts(versionString);
            return new Version(versionParts[0], versionParts[1], versionParts[2], versionParts[3]);
        }

        public static int CompareVersionString(string version1, string version2)
        {
            var v1 = ConvertVersionStringToNumbers(version1);
            var v2 = ConvertVersionStringToNumbers(version2);
            // The result is negative when version1 is older, 0 when both are equal and positive
            // when it is newer. Parts compare as numbers, so "1.10" is newer than "1.9".
            return v1.CompareTo(v2);
        }

        public static string InternetNumberToString(uint Number)
        {
            int[] IP = {0, 0, 0, 0};

            IP[0] = (int) Math.Max(Number >> 24, 0);
	        Number -= (uint)(IP[0] << 24);
	        IP[1] = (int) Math.Max(Number >> 16, 0);
	        Number -= (uint)(IP[1] << 16);
	        IP[2] = (int)Math.Max(Number >> 8, 0);
	        Number -= (uint)(IP[2] << 8);
	        IP[3] = (int) Math.Max(Number, 0);
            return String.Format("{0}.{1}.{2}.{3}", IP[0], IP[1], IP[2], IP[3]);
        }

        public static void ApplyLangugageResourceForForm(Form form, string formName, ComponentResourceManager rm)
        {
            object res = null;
            // The keys follow the designer's "<name>.<Property>" naming. A missing key returns
            // null and leaves that property unchanged.
            res = rm.GetObject(formName + ".Text");
            if (res != null)
                form.Text = res.ToString();

            res = rm.GetObject(formName + ".Font");
            if (res != null)
            {
                Font newFont = res as Font;
                form.Font = newFont;
            }
        }

        public static void ApplyLangugageResourceForControls(Control.ControlCollection controls, ComponentResourceManager rm, bool textAndFontOnly, bool processComboBoxList)
        {
            // The first loop handles every control at this level and the second recurses into
            // child collections, so a parent is localized before its children.
            if (controls != null)
            {
                object res = null;
                foreach (Control c in controls)
                {
                    if (textAndFontOnly)
                    {
                        // Text boxes and list controls keep their Text, because there it holds the
                        // content or the selected item, not a caption; they still get the Font.
                        if (!(c is TextBoxBase || c is ListControl))
                        {
                            // GetString returns null for a missing key, so the control keeps its
                            // current text.
                            res = rm.GetString(c.Name + ".Text");
                            if (res != null)
                                c.Text = res.ToString();
                        }
                        res = rm.GetObject(c.Name + ".Font");
                        if (res != null)
                            c.Font = res as Font;
                    }
                    else
                    {
                        // ApplyResources sets every property stored under the control's name,
                        // which can include size and location as well as text. Combo box lists are
                        // reloaded only in this branch, and only when processComboBoxList is set.
                        rm.ApplyResources(c, c.Name);

                        if (processComboBoxList && c is ComboBox)
                            ApplyLanguageResourceForComboBox(c as ComboBox, rm);
                    }
                }

                foreach (Control c in controls)
                {
                    if (c.Controls != null && c.Controls.Count > 0)
                        ApplyLangugageResourceForControls(c.Controls, rm, textAndFontOnly, processComboBoxList);
                }
            }
        }

        public static void ApplyLanguageResourceForComboBox(ComboBox box, ComponentResourceManager rm)
        {
            // If the first item key is missing, the combo box keeps its current items.
            string test = rm.GetString(box.Name + ".Items");
            if (test != null)
            {
                // Clearing the items resets the selection, so the index is saved first and set
                // again afterwards. The item at the same position is then selected in the new
                // language, and that index must still be in range after the reload.
                int selectedIndex = box.SelectedIndex;
                box.Items.Clear();
                int index = 0;
                while (true)
                {
                    string item;
                    string itemName;
                    // The first item uses "<Name>.Items" and later ones "<Name>.Items1",
                    // "<Name>.Items2" and so on. Reading stops at the first missing key.
                    if (index == 0)
                        itemName = String.Format("{0}.Items", box.Name);
                    else
                        itemName = String.Format("{0}.Items{1}", box.Name, index);
                    item = rm.GetString(itemName);
                    if (item == null)
                        break;
                    box.Items.Add(item);
                    ++index;
                }
                box.SelectedIndex = selectedIndex;
            }
        }

        public static void ApplyLangugageResourceForFormComponents(ComponentCollection components, ComponentResourceManager rm)
        {
            if (components != null)
            {
                foreach (Component c in components)
                {
                    // Only ContextMenuStrip components are localized here; other components are
                    // skipped.
                    if (c is ContextMenuStrip)
                    {
                        ContextMenuStrip cms = c as ContextMenuStrip;
                        rm.ApplyResources(cms, cms.Name);
                        foreach (ToolStripItem tsItem in cms.Items)
                        {
                            ApplyLanguageResourceForToolStripItem(tsItem, rm);
                        }
                    }
                }
            }
        }

        public static void ApplyLanguageResourceForToolStripItem(ToolStripItem toolStripItem, ComponentResourceManager rm)
        {
            // Applies the resources to the item, then recurses depth-first through its drop-down
            // items, so nested submenus are localized too.
            rm.ApplyResources(toolStripItem, toolStripItem.Name);
            ToolStripDropDownItem dropDownItem = toolStripItem as ToolStripDropDownItem;
            if (dropDownItem != null)
            {
                if (dropDownItem.HasDropDownItems)
                {
                    foreach (ToolStripItem item in dropDownItem.DropDownItems)
                    {
                        ApplyLanguageResourceForToolStripItem(item, rm);
                    }
                }
            }
        }

        /// <summary>
        /// The en-US culture gives '.' as the decimal separator and ',' as the group separator, so
        /// numbers written and read through these helpers look the same under any user locale.
        /// </summary>
        public static CultureInfo EnglishUSCultureInfo = CultureInfo.CreateSpecificCulture(@"en-US");
        /// <summary>
        /// Taken once, when the class is initialized; the parsing and formatting helpers all read
        /// it.
        /// </summary>
        public static NumberFormatInfo EnglishUSNumberFormat = EnglishUSCultureInfo.NumberFormat;

        public static string DoubleToString(double value, int decimals)
        {
            // Negative decimals use the general format. Otherwise "F" fixes the count of decimals
            // and adds no group separators, so 1234.567 with 1 gives "1234.6".
            if (decimals < 0)
                return value.ToString(EnglishUSNumberFormat);
            else
                return value.ToString("F" + decimals, EnglishUSNumberFormat);
        }

        public static string FloatToString(float value, int decimals)
        {
            if (decimals < 0)
                return value.ToString(EnglishUSNumberFormat);
            else
                return value.ToString("F" + decimals, EnglishUSNumberFormat);
        }

        public static bool DoubleValueEqual(double value1, double value2, int decimals)
        {
            // The values are compared as rounded text. With 2 decimals, 1.231 and 1.234 both give
            // "1.23" and are equal, while 1.234 and 1.236 give "1.23" and "1.24" and are not,
            // although they are closer together.
            return DoubleToString(value1, decimals).Equals(DoubleToString(value2, decimals));
        }

        /// <summary>
        /// The extension includes its leading dot.
        /// </summary>
        public const string OrionFileExtension = ".orion";

        #region String parsing

        public static bool TryParseStringToInt32(string str, out int value)
        {
            // Integer style allows surrounding white space and a leading sign but no group
            // separators or decimal point, so " -42 " parses and "1,000" fails. value is 0 on
            // failure.
            return Int32.TryParse(str, NumberStyles.Integer, EnglishUSNumberFormat, out value);
        }

        public static bool TryParseStringToLong(string str, out long value)
        {
            return Int64.TryParse(str, NumberStyles.Integer, EnglishUSNumberFormat, out value);
        }

        /// <summary>
        /// The value is changed only when the string parses, so a caller's preset value survives a
        /// bad string.
        /// </summary>
        public static bool TryParseStringToFloat(string str, ref float value)
        {
            float result;
            // Float style accepts a decimal point and an exponent, so "1.5e3" gives 1500, but it
            // rejects group separators.
            if (float.TryParse(str, NumberStyles.Float, EnglishUSNumberFormat, out result))
            {
                value = result;
                return true;
            }
            return false;
        }

        public static double StringToDouble(string str, double defaultValue)
        {
            double result;
            // Uses the same rules as the float parser: "2.75" gives 2.75, while "1,000" returns
            // defaultValue.
            if (double.TryParse(str, NumberStyles.Float, EnglishUSNumberFormat, out result))
                return result;
            return defaultValue;
        }

        public static decimal StringToDecimal(string str, decimal defaultValue)
        {
            decimal result;
            // Number style allows group separators and a decimal point but no exponent, so
            // "1,234.5" gives 1234.5 and "1e3" returns defaultValue.
            if (decimal.TryParse(str, NumberStyles.Number, EnglishUSNumberFormat, out result))
                return result;
            return defaultValue;
        }

        /// <summary>
        /// Accepts true/false, Yes/No (any case) and integers, where non-zero is true.
        /// </summary>
        public static bool StringToBool(string str, bool defaultValue)
        {
            bool result;
            if (str == null)
                return defaultValue;
            // The trimmed text is tried in order: true/false in any case, then Yes/No, then an
            // integer. So " YES " is true, "2" is true, "0" is false and "maybe" returns
            // defaultValue.
            str = str.Trim();
            if (bool.TryParse(str, out result))
                return result;
            if (str.Equals("Yes", StringComparison.OrdinalIgnoreCase))
                return true;
            if (str.Equals("No", StringComparison.OrdinalIgnoreCase))
                return false;
            int iResult;
            if (Int32.TryParse(str, NumberStyles.Integer, EnglishUSNumberFormat, out iResult))
                return iResult != 0;
            return defaultValue;
        }

        /// <param name="str">Format: X,Y</param>
        public static Point StringToPoint(string str, Point defaultValue)
        {
            if (str == null)
                return defaultValue;
            // Example: "10, 20" gives (10, 20), because each half is trimmed. "10,20,30" has three
            // parts and returns defaultValue.
            string[] xy = str.Split(',');
            int x, y;
            if (xy.Length == 2 && TryParseStringToInt32(xy[0].Trim(), out x) && TryParseStringToInt32(xy[1].Trim(), out y))
                return new Point(x, y);
            return defaultValue;
        }

        /// <summary>
        /// Items that don't parse take defaultValue; a null or empty string gives an empty array.
        /// </summary>
        public static int[] DelimitedStringToIntArray(string str, string delimiter, int defaultValue)
        {
            if (str == null || str == String.Empty)
                return new int[0];

            // Empty items between delimiters are kept. With ";" and default -1, "1;x;;3" gives [1,
            // -1, -1, 3].
            string[] items = str.Split(new string[] { delimiter }, StringSplitOptions.None);
            int[] result = new int[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                // A failed TryParse writes 0 into result[i], so the default is assigned after it.
                if (!TryParseStringToInt32(items[i].Trim(), out result[i]))
                    result[i] = defaultValue;
            }
            return result;
        }

        public static float[] DelimitedStringToFloatArray(string str, string delimiter, float defaultValue)
        {
            if (str == null || str == String.Empty)
                return new float[0];

            string[] items = str.Split(new string[] { delimiter }, StringSplitOptions.None);
            float[] result = new float[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                // The default is set first; TryParseStringToFloat changes it only when the item
                // parses.
                result[i] = defaultValue;
                TryParseStringToFloat(items[i].Trim(), ref result[i]);
            }
            return result;
        }

        /// <summary>
        /// Joins the items, each one preceded by itemPrefix. For example ("a", "b") with "* " and "\n"
        /// gives "* a\n* b".
        /// </summary>
        public static string ConcatMultiItems(IEnumerable<string> items, string itemPrefix = "", string separator = ", ", bool skipEmptyItems = false)
        {
            StringBuilder str = new StringBuilder();
            if (items != null)
            {
                foreach (string item in items)
                {
                    if (skipEmptyItems && (item == null || item == String.Empty))
                        continue;
                    // The separator is written only once something has been written. Example:
                    // ("a", "", "b") gives "a, , b", or "a, b" when skipEmptyItems is set.
                    if (str.Length > 0)
                        str.Append(separator);
                    str.Append(itemPrefix);
                    str.Append(item);
                }
            }
            return str.ToString();
        }

        /// <summary>
        /// Splits on separator outside of quotes; the quote characters themselves are dropped, so
        /// a "two words" part comes back as one item without its quotes.
        /// </summary>
        public static string[] SplitString(string str, char separator, char quote, bool removeEmptyEntries)
        {
            List<string> list = new List<string>();
            // A null string gives an empty array.
            if (str == null)
                return list.ToArray();

            StringBuilder item = new StringBuilder();
            bool inQuote = false;
            foreach (char c in str)
            {
                if (c == quote)
                {
                    // Each quote character toggles quoting and is dropped. Example: a,"b,c",,d
                    // with ',' and '"' gives a, b,c, an empty item and d; with removeEmptyEntries
                    // the empty item is dropped. A doubled quote turns quoting off and on again
                    // and leaves nothing. Quoting left open runs to the end of the string.
                    inQuote = !inQuote;
                }
                else if (c == separator && !inQuote)
                {
                    if (!removeEmptyEntries || item.Length > 0)
                        list.Add(item.ToString());
                    item.Clear();
                }
                else
                {
                    item.Append(c);
                }
            }
            // The last item has no separator after it, so it is added here. An empty string gives
            // one empty item, or none with removeEmptyEntries.
            if (!removeEmptyEntries || item.Length > 0)
                list.Add(item.ToString());
            return list.ToArray();
        }

        /// <summary>
        /// Counts the lines of a text: "a" is one line, "a\nb" and "a\r\nb" are two, an empty text none.
        /// </summary>
        public static int GetTextLines(string text)
        {
            if (text == null || text == String.Empty)
                return 0;

            // Only '\n' is counted, so a lone '\r' doesn't start a line, and a trailing newline
            // counts: "a\n" gives 2.
            int lines = 1;
            foreach (char c in text)
            {
                if (c == '\n')
                    lines++;
            }
            return lines;
        }

        /// <param name="decimals">digits after the decimal point</param>
        public static string GetTemperatureWithUnit(float temperature, int decimals = 1)
        {
            // The number is formatted in en-US, so 21.46 with 1 decimal gives "21.5°C".
            return FloatToString(temperature, decimals) + "°C";
        }

        #endregion

        #region Character tests

        public static bool IsAlphaChar(char c)
        {
            // ASCII letters only, so accented letters give false, unlike char.IsLetter.
            return (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z');
        }

        public static bool IsDigitChar(char c)
        {
            return c >= '0' && c <= '9';
        }

        public static bool IsOctalDigitChar(char c)
        {
            return c >= '0' && c <= '7';
        }

        public static bool IsHexChar(char c)
        {
            // 'G' and other letters past 'F' fail in either case.
            return IsDigitChar(c) || (c >= 'A' && c <= 'F') || (c >= 'a' && c <= 'f');
        }

        public static bool IsAlphaNumericChar(char c)
        {
            return IsAlphaChar(c) || IsDigitChar(c);
        }

        private static bool IsAllChars(string str, Func<char, bool> test)
        {
            // Null and empty strings give false, unlike IsStringAllDigits, which returns true for
            // an empty string with length -1.
            if (str == null || str.Length == 0)
                return false;
            foreach (char c in str)
            {
                if (!test(c))
                    return false;
            }
            return true;
        }

        public static bool IsAllAlphaChar(string str)
        {
            return IsAllChars(str, IsAlphaChar);
        }

        public static bool IsAllDigitChar(string str)
        {
            return IsAllChars(str, IsDigitChar);
        }

        public static bool IsAllOctalDigitChar(string str)
        {
            return IsAllChars(str, IsOctalDigitChar);
        }

        public static bool IsAllHexChar(string str)
        {
            return IsAllChars(str, IsHexChar);
        }

        public static bool IsAllAlphaNumericChar(string str)
        {
            return IsAllChars(str, IsAlphaNumericChar);
        }

        /// <summary>
        /// Control characters such as backspace, Ctrl+C, Ctrl+V or Ctrl+X.
        /// </summary>
        public static bool IsSystemShortcutChar(char keyChar)
        {
            // Char.IsControl accepts U+0000 to U+001F and U+007F to U+009F. In a KeyPress event,
            // backspace arrives as 8 and Ctrl+C as 3.
            return Char.IsControl(keyChar);
        }

        /// <param name="decimalSeparator">also accepted when not null, e.g. "."</param>
        public static bool IsNumericKeyCharOrShortcutChar(char keyChar, string decimalSeparator = null)
        {
            if (IsDigitChar(keyChar) || IsSystemShortcutChar(keyChar))
                return true;
            // Each character of decimalSeparator is accepted, so ".," allows both. A minus sign
            // passes only if it is in that string.
            return decimalSeparator != null && decimalSeparator.IndexOf(keyChar) >= 0;
        }

        #endregion

        #region IP address ranges

        /// <summary>
        /// An address with no digits at all, e.g. "..." or "   .   .   .   " from an empty address box.
        /// </summary>
        public static bool IsBlankIPAddress(string address)
        {
            // Null and empty count as blank. Any character other than '.' or white space, such as
            // the '1' in "1...", makes the address non-blank.
            if (address == null)
                return true;
            foreach (char c in address)
            {
                if (c != '.' && !Char.IsWhiteSpace(c))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Reads "a.b.c.d" (ip2 empty) or a range "a.b.c.d-e.f.g.h" whose start is not above its end.
        /// </summary>
        public static bool ParseIPAddressOrRange(string text, out string ip1, out string ip2)
        {
            // Both outputs are emptied first, so every failure leaves them empty; ip1 is assigned
            // only once all checks pass.
            ip1 = String.Empty;
            ip2 = String.Empty;
            if (text == null)
                return false;

            string[] parts = text.Split('-');
            if (parts.Length > 2)
                return false;

            string start = parts[0].Trim();
            if (!IsValidIpAddress(start))
                return false;

            if (parts.Length == 2)
            {
                string end = parts[1].Trim();
                if (!IsValidIpAddress(end) || InternetStringToNumber(start) > InternetStringToNumber(end))
                    return false;
                ip2 = end;
            }
            ip1 = start;
            return true;
        }

        public static bool IsValidIPAddressOrRange(string text)
        {
            string ip1, ip2;
            // Only the success result is kept; the parsed addresses are discarded.
            return ParseIPAddressOrRange(text, out ip1, out ip2);
        }

        #endregion

        #region Byte search

        /// <returns>index of the first value at or after startIndex, or -1</returns>
        public static int SearchByteInArray(byte[] array, byte value, int startIndex)
        {
            // A startIndex at or past the end skips the loop and returns -1.
            if (array == null || startIndex < 0)
                return -1;
            for (int i = startIndex; i < array.Length; i++)
            {
                if (array[i] == value)
                    return i;
            }
            return -1;
        }

        /// <param name="count">bytes to search from startIndex; -1 searches to the end</param>
        /// <returns>index of the first pattern found wholly inside the range, or -1</returns>
        public static int SearchBytePatternInArray(byte[] array, byte[] pattern, int startIndex, int count)
        {
            // Example: array length 10, pattern length 3, startIndex 2, count 5. The range ends at
            // 7, so the last start is 4 and the candidates are 2, 3 and 4. A pattern longer than
            // the range puts end below startIndex and returns -1.
            int end = GetSearchEnd(array, pattern, startIndex, count);
            for (int i = startIndex; i <= end; i++)
            {
                if (IsBytePatternAt(array, pattern, i))
                    return i;
            }
            return -1;
        }

        /// <returns>index of the last pattern found wholly inside the range, or -1</returns>
        public static int SearchBytePatternInArrayReverse(byte[] array, byte[] pattern, int startIndex, int count)
        {
            // Checks the same candidates as the forward search, from the highest down, so it finds
            // the last occurrence.
            int end = GetSearchEnd(array, pattern, startIndex, count);
            for (int i = end; i >= startIndex; i--)
            {
                if (IsBytePatternAt(array, pattern, i))
                    return i;
            }
            return -1;
        }

        // last index at which the pattern may start, or -1 when nothing can be searched
        private static int GetSearchEnd(byte[] array, byte[] pattern, int startIndex, int count)
        {
            if (array == null || pattern == null || pattern.Length == 0 || startIndex < 0)
                return -1;
            // A count of -1, or a range past the end of the array, is clamped to the array's
            // length.
            int rangeEnd = (count < 0 || startIndex + count > array.Length) ? array.Length : startIndex + count;
            return rangeEnd - pattern.Length;
        }

        private static bool IsBytePatternAt(byte[] array, byte[] pattern, int index)
        {
            // The callers' bounds keep index plus the pattern's length within the array, so no
            // index check is needed here.
            for (int j = 0; j < pattern.Length; j++)
            {
                if (array[index + j] != pattern[j])
                    return false;
            }
            return true;
        }

        #endregion

        /// <returns>MD5 of the file's content as lower-case hex</returns>
        public static string CreateMD5ForFile(string file)
        {
            // The whole file is streamed through the hash. The result is 32 hex characters.
            // File.OpenRead throws if the file can't be opened, and that exception reaches the
            // caller.
            using (MD5 md5 = MD5.Create())
            using (System.IO.FileStream stream = System.IO.File.OpenRead(file))
            {
                byte[] hash = md5.ComputeHash(stream);
                StringBuilder str = new StringBuilder();
                foreach (byte b in hash)
                    str.Append(b.ToString("x2"));
                return str.ToString();
            }
        }

        #region Touch keyboard

        /// <returns>process id of the on-screen keyboard, or -1 when it can't be started</returns>
        public static int OpenTouchKeyboard()
        {
            try
            {
                // Process.Start can return null when no new process is started. That case and any
                // exception both return -1.
                System.Diagnostics.Process process = System.Diagnostics.Process.Start("osk.exe");
                if (process != null)
                    return process.Id;
            }
            catch
            { }
            return -1;
        }

        /// <param name="processId">as returned by OpenTouchKeyboard; -1 does nothing</param>
        public static void CloseTouchKeyboard(int processId)
        {
            // Ids of 0 or below do nothing. A process that no longer exists makes GetProcessById
            // throw, and the catch swallows it.
            if (processId <= 0)
                return;
            try
            {
                System.Diagnostics.Process process = System.Diagnostics.Process.GetProcessById(processId);
                if (!process.HasExited)
                    process.Kill();
            }
            catch
            { }
        }

        #endregion

        #region Windows and controls

        /// <summary>
        /// Moves a form that lies outside every screen (e.g. after a resolution change) to the
        /// top left of the primary screen's working area.
        /// </summary>
        public static void EnsureWindowInScreenBound(Form form)
        {
            foreach (Screen screen in Screen.AllScreens)
            {
                // Any overlap, even partial, with a screen's working area counts as visible, so
                // only a form that lies fully off every screen is moved.
                if (screen.WorkingArea.IntersectsWith(form.Bounds))
                    return;
            }
            form.Location = Screen.PrimaryScreen.WorkingArea.Location;
        }

        /// <summary>
        /// Centres control over parent: a top-level form in screen co-ordinates, a child control in
        /// the parent's client area.
        /// </summary>
        public static void CenterControl(Control control, Control parent)
        {
            if (control == null || parent == null)
                return;

            Rectangle parentRect;
            // A top-level form is placed in screen co-ordinates, so the parent's client area is
            // converted to screen co-ordinates. A child control is placed in the parent's client
            // area, whose origin is (0, 0).
            if (control is Form && ((Form)control).TopLevel)
                parentRect = parent.RectangleToScreen(parent.ClientRectangle);
            else
                parentRect = parent.ClientRectangle;

            // Example: a 400x300 parent and a 100x50 control give (150, 125) from the parent's
            // corner. Integer division drops half pixels, and a control larger than the parent
            // gets a negative offset.
            control.Location = new Point(parentRect.Left + (parentRect.Width - control.Width) / 2,
                parentRect.Top + (parentRect.Height - control.Height) / 2);
        }

        /// <param name="fontSizeRatio">the control's font size relative to the parent's</param>
        public static void UpdateBackColorAndFontAsParent(Control control, Control parent, float fontSizeRatio)
        {
            if (control == null || parent == null)
                return;
            control.BackColor = parent.BackColor;
            // A 10-point parent font with ratio 0.8 gives 8 points, with the same family and
            // style. A new Font object is made on each call.
            control.Font = new Font(parent.Font.FontFamily, parent.Font.Size * fontSizeRatio, parent.Font.Style);
        }

        /// <summary>
        /// Sizes every column to the larger of its header and its content; the fill column then
        /// takes what is left of the list's width.
        /// </summary>
        /// <param name="fillColumnIndex">-1 for none</param>
        public static void AutoResizeListViewColumns(ListView listView, int fillColumnIndex = -1)
        {
            if (listView == null || listView.Columns.Count == 0)
                return;

            int totalWidth = 0;
            foreach (ColumnHeader column in listView.Columns)
            {
                // Each column is first sized to its header, then to its content when the list has
                // items, and the wider of the two widths is kept.
                column.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                int headerWidth = column.Width;
                if (listView.Items.Count > 0)
                {
                    column.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                    if (column.Width < headerWidth)
                        column.Width = headerWidth;
                }
                totalWidth += column.Width;
            }

            if (fillColumnIndex >= 0 && fillColumnIndex < listView.Columns.Count)
            {
                // Example: a client width of 500 with columns totalling 420 widens the fill column
                // by 80. When the columns already overflow, nothing shrinks.
                int freeWidth = listView.ClientSize.Width - totalWidth;
                if (freeWidth > 0)
                    listView.Columns[fillColumnIndex].Width += freeWidth;
            }
        }

        #endregion

        #region NumericUpDown

        /// <summary>
        /// The value is kept within the control's Minimum and Maximum.
        /// </summary>
        public static void SetNumericUpDownValue(this NumericUpDown numericUpDown, decimal value)
        {
            // Setting Value outside Minimum and Maximum throws ArgumentOutOfRangeException, so the
            // value is clamped first. With a range of 0 to 100, 150 becomes 100.
            if (value < numericUpDown.Minimum)
                value = numericUpDown.Minimum;
            else if (value > numericUpDown.Maximum)
                value = numericUpDown.Maximum;
            numericUpDown.Value = value;
        }

        public static void SetNumericUpDownIntValue(this NumericUpDown numericUpDown, int value)
        {
            SetNumericUpDownValue(numericUpDown, (decimal)value);
        }

        public static void SetNumericUpDownIntValueRange(NumericUpDown numericUpDown, int minimum, int maximum)
        {
            numericUpDown.Minimum = minimum;
            numericUpDown.Maximum = maximum;
            // After the range changes, the current value is set again through the clamp.
            SetNumericUpDownValue(numericUpDown, numericUpDown.Value);
        }

        /// <summary>
        /// Limits typing in the control's text box to the length of its longest value, so
        /// a Maximum of 9999 allows 4 characters.
        /// </summary>
        public static void SetNumericUpDownMaxLength(this NumericUpDown numericUpDown)
        {
            // The extremes are formatted with the current culture as they appear in the control.
            // Maximum 9999 with no decimals gives "9999", 4 characters, or "9,999", 5 characters,
            // with thousands separators in en-US. A Minimum of -100 gives "-100", 4 characters.
            // Maximum 100 with two decimal places gives "100.00", 6 characters.
            string format = "N" + numericUpDown.DecimalPlaces;
            string maxText = numericUpDown.ThousandsSeparator ? numericUpDown.Maximum.ToString(format) : numericUpDown.Maximum.ToString("F" + numericUpDown.DecimalPlaces);
            string minText = numericUpDown.ThousandsSeparator ? numericUpDown.Minimum.ToString(format) : numericUpDown.Minimum.ToString("F" + numericUpDown.DecimalPlaces);
            int maxLength = Math.Max(maxText.Length, minText.Length);

            // The control's editing area is a TextBox among its child controls, and each one found
            // gets the limit.
            foreach (Control c in numericUpDown.Controls)
            {
                TextBox textBox = c as TextBox;
                if (textBox != null)
                    textBox.MaxLength = maxLength;
            }
        }

        #endregion

        #region ComboBox

        // Items text selected before a reload, or null
        private static string GetSelectedItemText(ComboBox comboBox)
        {
            // Returns the selected item's text, or null when nothing is selected.
            return comboBox.SelectedItem != null ? comboBox.SelectedItem.ToString() : null;
        }

        private static void SelectItemOrDefault(ComboBox comboBox, int index, int defaultIndex)
        {
            // A negative index is replaced by defaultIndex. -1 then clears the selection, while a
            // default past the last item or below -1 leaves the selection unchanged. Example: with
            // 3 items and default 5, nothing changes.
            if (index < 0)
                index = defaultIndex;
            if (index >= -1 && index < comboBox.Items.Count)
                comboBox.SelectedIndex = index;
        }

        /// <summary>
        /// Loads the enum's names as the items.
        /// </summary>
        /// <param name="keepSelection">selects the item selected before, if it is still there</param>
        /// <param name="clearList">removes the items already there first</param>
        public static void LoadComboBoxEnumList(ComboBox comboBox, Type enumType, bool keepSelection, bool clearList, int defaultIndex = -1)
        {
            // The items are the enum's names as strings, ordered by their underlying values, so a
            // kept selection is matched by name.
            LoadComboBoxItems(comboBox, Enum.GetNames(enumType), keepSelection, clearList, defaultIndex);
        }

        /// <summary>
        /// Loads the numbers as the items (boxed ints, as the callers read them back).
        /// </summary>
        public static void LoadComboBoxIntValueList(ComboBox comboBox, int minValue, int maxValue, bool keepSelection, bool clearList, int defaultIndex = -1)
        {
            // When minValue is above maxValue, no items are added.
            List<object> items = new List<object>();
            for (int i = minValue; i <= maxValue; i++)
                items.Add(i);
            LoadComboBoxItems(comboBox, items, keepSelection, clearList, defaultIndex);
        }

        public static void LoadComboBoxIntValueList(this ComboBox comboBox, int[] values, bool keepSelection, bool clearList, int defaultIndex = -1)
        {
            List<object> items = new List<object>();
            foreach (int value in values)
                items.Add(value);
            LoadComboBoxItems(comboBox, items, keepSelection, clearList, defaultIndex);
        }

        private static void LoadComboBoxItems(ComboBox comboBox, IEnumerable<object> items, bool keepSelection, bool clearList, int defaultIndex)
        {
            // Read before Clear, which drops the selection.
            object selected = comboBox.SelectedItem;
            // BeginUpdate and EndUpdate suspend redrawing while the items are added.
            comboBox.BeginUpdate();
            if (clearList)
                comboBox.Items.Clear();
            foreach (object item in items)
                comboBox.Items.Add(item);
            comboBox.EndUpdate();

            // Items.IndexOf matches by Equals, so a boxed int finds a new boxed int with the same
            // number and a string finds equal text. Without clearList the new items are appended
            // after the old ones, and IndexOf returns the first match.
            int index = (keepSelection && selected != null) ? comboBox.Items.IndexOf(selected) : -1;
            SelectItemOrDefault(comboBox, index, defaultIndex);
        }

        /// <summary>
        /// Loads StringValueComboBoxItem items: the combo box shows Desc, Value is read back.
        /// </summary>
        public static void LoadComboBoxStringValueList(this ComboBox comboBox, IEnumerable<StringValueComboBoxItem> items, bool keepSelection, bool clearList, int defaultIndex = -1)
        {
            StringValueComboBoxItem selected = comboBox.SelectedItem as StringValueComboBoxItem;
            comboBox.BeginUpdate();
            if (clearList)
                comboBox.Items.Clear();
            foreach (StringValueComboBoxItem item in items)
                comboBox.Items.Add(item);
            comboBox.EndUpdate();

            // The reloaded items are new objects, so the old selection is found again by its
            // Value, not by reference.
            int index = (keepSelection && selected != null) ? IndexOfStringValue(comboBox, selected.Value) : -1;
            SelectItemOrDefault(comboBox, index, defaultIndex);
        }

        private static int IndexOfStringValue(ComboBox comboBox, object value)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                StringValueComboBoxItem item = comboBox.Items[i] as StringValueComboBoxItem;
                // Object.Equals copes with null Values and uses the value type's Equals, so a
                // boxed int 5 doesn't match a boxed long 5.
                if (item != null && Object.Equals(item.Value, value))
                    return i;
            }
            return -1;
        }

        public static object GetStringValueComboBoxSelectedValue(ComboBox comboBox, object defaultValue)
        {
            StringValueComboBoxItem item = comboBox.SelectedItem as StringValueComboBoxItem;
            // The selected item's Value may itself be null and is returned as is.
            return item != null ? item.Value : defaultValue;
        }

        public static int GetStringValueComboBoxSelectedIntValue(ComboBox comboBox, int defaultValue)
        {
            StringValueComboBoxItem item = comboBox.SelectedItem as StringValueComboBoxItem;
            if (item == null || item.Value == null)
                return defaultValue;
            try
            {
                // Convert.ToInt32 turns the string "12" into 12 and the double 2.5 into 2,
                // rounding half to even. A value that can't be converted returns defaultValue.
                return Convert.ToInt32(item.Value);
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <param name="defaultIndex">selected when no item has the value; -1 selects none</param>
        public static void SetStringValueComboBoxSelectedValue(ComboBox comboBox, object value, int defaultIndex)
        {
            SelectItemOrDefault(comboBox, IndexOfStringValue(comboBox, value), defaultIndex);
        }

        public static string GetComboBoxSelectedStringValue(ComboBox comboBox, string defaultValue)
        {
            string selected = GetSelectedItemText(comboBox);
            // Uses the selected item's text; when nothing is selected, the result is defaultValue.
            return selected ?? defaultValue;
        }

        public static void SetComboBoxSelectedStringValue(ComboBox comboBox, string value, int defaultIndex)
        {
            int index = -1;
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                // Items are matched by their text, ignoring case, and the first match wins.
                if (String.Equals(comboBox.Items[i].ToString(), value, StringComparison.OrdinalIgnoreCase))
                {
                    index = i;
                    break;
                }
            }
            SelectItemOrDefault(comboBox, index, defaultIndex);
        }

        /// <summary>
        /// Reads the combo box's text, so a value typed into an editable box counts too.
        /// </summary>
        public static int GetComboBoxSelectedIntValue(this ComboBox comboBox, int defaultValue)
        {
            int value;
            // The box's text is parsed with the en-US integer rules, so empty or non-numeric text
            // returns defaultValue.
            if (TryParseStringToInt32(comboBox.Text.Trim(), out value))
                return value;
            return defaultValue;
        }

        /// <param name="addIfNotFound">adds the value as a new item when no item has it</param>
        public static void SetComboBoxSelectedIntValue(this ComboBox comboBox, int value, bool addIfNotFound)
        {
            // Matches only int items equal to the value, so a string item "5" is not found.
            // Items.Add returns the new item's index. When nothing is found and addIfNotFound is
            // false, the selection is unchanged.
            int index = comboBox.Items.IndexOf(value);
            if (index < 0 && addIfNotFound)
                index = comboBox.Items.Add(value);
            if (index >= 0)
                comboBox.SelectedIndex = index;
        }

        /// <summary>
        /// Selects the item with the value; an editable box that has no such item shows the value as its text.
        /// </summary>
        public static void SetComboBoxSelectedIntValue(this ComboBox comboBox, int value)
        {
            SetComboBoxSelectedIntValue(comboBox, value, false);
            // A DropDownList box can't show text outside its items, so only editable boxes get the
            // value as text.
            if (comboBox.Items.IndexOf(value) < 0 && comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
                comboBox.Text = value.ToString();
        }

        /// <summary>
        /// Reads the combo box's text as a number (items hold doubles).
        /// </summary>
        public static double GetComboBoxSelectedDoubleValue(this ComboBox comboBox, double defaultValue)
        {
            double value;
            // Unlike the int reader, this parse uses the current culture, so the decimal separator
            // follows the user's settings.
            if (Double.TryParse(comboBox.Text.Trim(), out value))
                return value;
            return defaultValue;
        }

        /// <param name="addIfNotFound">adds the value as a new item when no item has it</param>
        public static void SetComboBoxSelectedDoubleValue(this ComboBox comboBox, double value, bool addIfNotFound)
        {
            // Matches only double items with the same value; an item stored as an int or float
            // isn't found.
            int index = comboBox.Items.IndexOf(value);
            if (index < 0 && addIfNotFound)
                index = comboBox.Items.Add(value);
            if (index >= 0)
                comboBox.SelectedIndex = index;
        }

        /// <summary>
        /// Selects the item with the value, or (an editable box) shows the value rounded to the decimals as its text.
        /// </summary>
        public static void SetComboBoxSelectedDoubleValue(this ComboBox comboBox, double value, int decimals)
        {
            // Math.Round rounds half to even, so 2.5 with 0 decimals gives 2. Rounding before the
            // lookup lets 1.249999 with 2 decimals select an item 1.25. When no item matches, the
            // text is set with the current culture.
            value = Math.Round(value, decimals);
            SetComboBoxSelectedDoubleValue(comboBox, value, false);
            if (comboBox.Items.IndexOf(value) < 0)
                comboBox.Text = value.ToString();
        }

        /// <returns>the largest item value, or 0 when no item is a number</returns>
        public static int GetComboBoxMaxIntValue(ComboBox comboBox)
        {
            int max = 0;
            bool found = false;
            foreach (object item in comboBox.Items)
            {
                int value;
                // Each item is read through its text with the en-US integer rules, so a double
                // item such as 2.5 is skipped. Items "5", "x" and "12" give 12. The found flag
                // lets all-negative lists such as "-3" and "-7" return -3, while a list with no
                // numbers returns 0.
                if (item != null && TryParseStringToInt32(item.ToString(), out value) && (!found || value > max))
                {
                    max = value;
                    found = true;
                }
            }
            return max;
        }

        #endregion
    }
}
