namespace NorleRio.TcpUtility.Utility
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

    public static class GeneralUtility
    {
        public static string GenerateGUID()
        {
            return Guid.NewGuid().ToString("B");
        }

        public static long CalculateTickCount(int startTickCount)
        {
            return CalculateTickCount(startTickCount, Environment.TickCount);
        }

        public static long CalculateTickCount(int startTickCount, int endTickCount)
        {
            long tickCount = endTickCount;

            if (startTickCount > endTickCount)
                tickCount += (0x100000000);

            return tickCount - startTickCount;
        }

        public static string DateTimeToSortableString(DateTime dateTime)
        {
            return dateTime.ToString(@"MM/dd/yyyy HH:mm:ss");
        }

        public static bool StringArrayContains(string[] array, string str, StringComparison comparisonType)
        {
            if (array == null || array.Length == 0 || str == null || str.Length == 0)
                return false;

            for (int i = 0; i < array.Length; ++i)
            {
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
            if (sourceString == null || sourceString == String.Empty || findString == null || findString == String.Empty)
                return sourceString;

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
                    pos--;
                }
            }
            return str.ToString();
        }

        // Get file size string
        public static string GetFileSizeString(long numBytes)
        {
            string fileSize = "";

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
            if (length == -1 || length == str.Length)
            {
                for (int i = 0; i < str.Length; i++)
                {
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
            int mid = hourMinuteTime.IndexOf(':');

            int hour;
            int minute;
            if (mid >= 0 &&
                Int32.TryParse(hourMinuteTime.Substring(0, mid), out hour) &&
                Int32.TryParse(hourMinuteTime.Substring(mid + 1), out minute) &&
                hour >= 0 && hour <= 23 &&
                minute >= 0 && minute <= 59)
            {
                datetime = new DateTime(2000, 1, 1, hour, minute, 0);
                return true;
            }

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
            datetime = new DateTime(2000, 1, 1, 0, 0, 0);

            int year;
            int month;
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
            if (SystemInformation.TerminalServerSession)
                return;

            PropertyInfo aProp = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);
            aProp.SetValue(c, true, null);
        }

        public static DialogResult ShowYesNoCancel(IWin32Window ownerWindow, string message, string caption = null)
        {
            string title = (caption == null ? Application.ProductName : caption);
            return MessageBox.Show(ownerWindow, message, title,
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3);
        }

        public static void ShowInformation(IWin32Window ownerWindow, string message, string caption = null)
        {
            string title = (caption == null ? Application.ProductName : caption);
            MessageBox.Show(ownerWindow, message, title, 
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowError(IWin32Window ownerWindow, string message, string caption = null)
        {
            string title = (caption == null ? Application.ProductName : caption);
            MessageBox.Show(ownerWindow, message, title,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowWarning(IWin32Window ownerWindow, string message, string caption = null)
        {
            string title = (caption == null ? Application.ProductName : caption);
            MessageBox.Show(ownerWindow, message, title, 
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static bool YesToPrompt(IWin32Window ownerWindow, string message, bool warningIcon = false, string caption = null)
        {
            string title = (caption == null ? Application.ProductName : caption);   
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
                ShowInformation(ownerWindow, "Function not implemented yet.");
                return;
            }
            ShowInformation(ownerWindow, String.Format("{0} - Function not implemented yet.", functionName));
        }

        public static string GenerateEncryptionKey(string dataId = null)
        {
            string[] list = new string[]{"KEY_PART_1", "KEY_PART_2", "KEY_PART_3", "KEY_PART_4", "KEY_PART_5"};
            string key = "DEFAULT_KEY_PLACEHOLDER";
            if (dataId != null && dataId != String.Empty)
            {
                key = dataId;
            }
            // insert an item in front of every character of the keyword, cycling through the list
            StringBuilder ekey = new StringBuilder();
            ekey.Append(key);
            for (int i = key.Length - 1, m = 0; i >= 0; i--)
            {
                ekey.Insert(i, list[m]);
                if (++m == list.Length)
                    m = 0;
            }
            return ekey.ToString();
         }

        public static string EncryptString(string Password, string Key)
        {
            byte[] encrypted;
            UTF8Encoding UTF8 = new UTF8Encoding();

            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                byte[] bkey = md5.ComputeHash(UTF8.GetBytes(Key));
                using (TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider { Key = bkey, Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 })
                {
                    byte[] dataBytes = UTF8.GetBytes(Password);
                    try
                    {
                        ICryptoTransform cryptoTransform = tdes.CreateEncryptor();
                        encrypted = cryptoTransform.TransformFinalBlock(dataBytes, 0, dataBytes.Length);
                    }
                    finally
                    {
                        tdes.Clear();
                        md5.Clear();
                    }
                }
            }
            return Convert.ToBase64String(encrypted);
        }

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
            return UTF8.GetString(decrypted);
        }

        public static string Left(string text, int length)
        {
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

            if (Address == null || Address == string.Empty || Address == @"0.0.0.0" || Address == @"...")
                return 0;

            try
            { 
                byte[] byteIP = IPAddress.Parse(Address).GetAddressBytes();
                number = ((uint)byteIP[0] << 24) + ((uint)byteIP[1] << 16) + ((uint)byteIP[2] << 8) + (uint) byteIP[3];
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.GetBaseException());
            }
            return number;
        }

        public static int[] ConvertVersionStringToVersionParts(string versionString)
        {
            int[] versionParts = {0, 0, 0, 0};
            try 
            {
                string[] sv = versionString.Split(new char[] { '.', '-' });
                for (int i = 0; i < sv.Length; i++)
                {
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
            if (controls != null)
            {
                object res = null;
                foreach (Control c in controls)
                {
                    if (textAndFontOnly)
                    {
                        if (!(c is TextBoxBase || c is ListControl))
                        {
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
            string test = rm.GetString(box.Name + ".Items");
            if (test != null)
            {
                int selectedIndex = box.SelectedIndex;
                box.Items.Clear();
                int index = 0;
                while (true)
                {
                    string item;
                    string itemName;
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

        static void ApplyLanguageResourceForToolStripItem(ToolStripItem toolStripItem, ComponentResourceManager rm)
        {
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

        public static CultureInfo EnglishUSCultureInfo = CultureInfo.CreateSpecificCulture(@"en-US");
        public static NumberFormatInfo EnglishUSNumberFormat = EnglishUSCultureInfo.NumberFormat;

        public static string DoubleToString(double value, int decimals)
        {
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
            return DoubleToString(value1, decimals).Equals(DoubleToString(value2, decimals));
        }
    }
}
