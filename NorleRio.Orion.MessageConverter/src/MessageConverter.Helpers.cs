/*
 * Provides MessageConverter helpers that read settings files and turn an encoded hex string back
 * into text. One method reads MONTHS.INI from a folder into the shared customMonthStrings array.
 * Another scans a file for a value in its [GLOBAL DATA] section by calling GetItemDataValue. A
 * third decodes hex digits with s_HexCharToByte and XORs them with the key that
 * GenerateEncryptionKey builds. The static fields at the end hold folder paths and flags that
 * every instance shares.
 */
#region MessageConverter's Using Libraries

using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.IO;
using NorleRio.Orion.Model;
using NorleRio.Orion.MessageConverter.Properties;

#endregion

namespace NorleRio.Orion.MessageConverter
{
    public partial class MessageConverter
    {
        /// <summary>
        /// Returns false, leaving customMonthStrings untouched, when the folder has no MONTHS.INI;
        /// otherwise reads every line and returns true even if no line matched.
        /// </summary>
        private bool LoadCustomMonthStrings(string pathname)
        {
            if (!File.Exists(Path.Combine(pathname, "MONTHS.INI")))
            {
                return false;
            }
            List<string> lines = new List<string>();
            try
            {
                using (StreamReader reader = new StreamReader(Path.Combine(pathname, "MONTHS.INI")))
                {
                    string lineText;
                    while ((lineText = reader.ReadLine()) != null)
                    {
                        lines.Add(lineText);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Convert lines data to our collection
            foreach (string line in lines)
            {
                string lineText = line;
                // Takes the text after the first '='. A line with no '=' gives IndexOf -1, so the
                // whole line is kept, but such a line matches no month prefix below.
                string monthString = lineText.Substring(lineText.IndexOf('=') + 1);
                if (monthString.Length > 20)
                {
                    monthString = monthString.Substring(0, 20);
                }
                // The value is computed before this check, which is harmless since Substring on an
                // empty line yields an empty string.
                if (string.IsNullOrEmpty(lineText))
                {
                    continue; // ignore empty line
                }
                else if (lineText.ToUpperInvariant().StartsWith("JAN="))
                {
                    customMonthStrings[0] = monthString;
                }
                else if (lineText.ToUpperInvariant().StartsWith("FEB="))
                {
                    customMonthStrings[1] = monthString;
                }
                else if (lineText.ToUpperInvariant().StartsWith("MAR="))
                {
                    customMonthStrings[2] = monthString;
                }
                else if (lineText.ToUpperInvariant().StartsWith("APR="))
                {
                    customMonthStrings[3] = monthString;
                }
                else if (lineText.ToUpperInvariant().StartsWith("MAY="))
                {
                    customMonthStrings[4] = monthString;
                }
                else if (lineText.ToUpperInvariant().StartsWith("JUN="))
                {
                    customMonthStrings[5] = monthString;
                }
                else if (lineText.ToUpperInvariant().StartsWith("JUL="))
                {
                    customMonthStrings[6] = monthString;
                }
                else if (lineText.ToUpperInvariant().StartsWith("AUG="))
                {
                    customMonthStrings[7] = monthString;
                }
                else if (lineText.ToUpperInvariant().StartsWith("SEP="))
                {
                    customMonthStrings[8] = monthString;
                }
                else if (lineText.ToUpperInvariant().StartsWith("OCT="))
                {
                    customMonthStrings[9] = monthString;
                }
                else if (lineText.ToUpperInvariant().StartsWith("NOV="))
                {
                    customMonthStrings[10] = monthString;
                }
                else if (lineText.ToUpperInvariant().StartsWith("DEC="))
                {
                    customMonthStrings[11] = monthString;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns an empty string when no [GLOBAL DATA] header or no matching entry is found; read
        /// errors are rethrown to the caller.
        /// </summary>
        public string GetPrettyName(string filename)
        {
            string prettyname = string.Empty;
            try
            {
                using (StreamReader reader = new StreamReader(filename))
                {
                    string lineText;
                    string currentSection = string.Empty;
                    // The header must equal "[GLOBAL DATA]" exactly, including case; lines before
                    // it are skipped. Once it is found, every later line is passed to
                    // GetItemDataValue, including lines in any following section.
                    while ((lineText = reader.ReadLine()) != null && prettyname == string.Empty)
                    {
                        if (currentSection == string.Empty)
                        {
                            if (lineText == "[GLOBAL DATA]")
                            {
                                // First section found is 'Global Data'
                                currentSection = "Global Data";
                                continue;
                            }
                        }
                        if (currentSection == "Global Data")
                        {
                            // We wait until we get into this section
                            // We loop through each entry until we hit our pretty name. When we hit that we break, the prettyname is now set
                            if (GetItemDataValue(lineText, "Pretty File Name", 32, out string dataValue, true))
                            {
                                prettyname = dataValue;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return prettyname;
        }

        private string DecryptIMPassword(string DataIn)
        {
            string sDataOut = DataIn;
            string sKey = GenerateEncryptionKey();
            // Each four hex characters yield one byte, and only the third and fourth characters of
            // each group are read. A 16-character input fills bytes 0 to 3 of an 8-byte array,
            // leaving bytes 4 to 7 zero.
            byte[] bDataOut = new byte[sDataOut.Length / 2];
            int j = 0;
            for (int i = 0; i < sDataOut.Length / 4; i++)
            {
                // Put hex bytes into a byte array
                bDataOut[i] = (byte)((s_HexCharToByte(Convert.ToByte(sDataOut[i * 4 + 2])) << 4) + s_HexCharToByte(Convert.ToByte(sDataOut[i * 4 + 3])));

                // XOR with encryption key (we know actual data is 1-byte chars with 1 byte of zeros after
                bDataOut[i] = (byte)(bDataOut[i] ^ sKey[j++]);
                // The key index wraps, so a key shorter than the data is reused cyclically.
                if (j >= sKey.Length)
                {
                    j = 0;
                }
            }
            string sPassword = string.Empty;
            // This loop runs to Length/2, so the zero bytes past the decoded part become '\0'
            // characters that the length prefix below trims off.
            for (int i = 0; i < sDataOut.Length / 2; i++)
            {
                sPassword += (char)bDataOut[i];
            }

            // Let's make sure we password length is accurate
            int iDelimiterLocation = sPassword.IndexOf(':');
            if (iDelimiterLocation >= 0)
            {
                // Text before ':' gives the real length, so "5:hello\0\0" yields "hello". If the
                // prefix is not a number, TryParse leaves the length 0 and the result is empty.
                int.TryParse(sPassword.Substring(0, iDelimiterLocation), out int iPwLength);
                sPassword = sPassword.Substring(iDelimiterLocation + 1, iPwLength);
            }
            return sPassword;
        }

        private string GenerateEncryptionKey()
        {
            string sKey = "<ENCRYPTION_KEY>";
            List<string> sVideologoList = new List<string>();
            sVideologoList.Add("<KEY_PART_1>");
            sVideologoList.Add("<KEY_PART_2>");
            sVideologoList.Add("<KEY_PART_3>");
            sVideologoList.Add("<KEY_PART_4>");
            sVideologoList.Add("<KEY_PART_5>");

            string sEncryptionKey = sKey;
            int j = 0;

            // Going from the last index down keeps earlier positions unchanged, so each part lands
            // just before one original character. With a three-character base "abc" and parts P1
            // to P5, the result is "P3aP2bP1c", and the parts cycle again after the fifth.
            for (int i = sKey.Length - 1; i >= 0; i--)
            {
                sEncryptionKey = sEncryptionKey.Insert(i, sVideologoList[j++]);
                if (j == sVideologoList.Count)
                {
                    j = 0;
                }
            }

            return sEncryptionKey;
        }

        /// <summary>
        /// Any byte outside 0-9, A-F and a-f maps to 0 rather than failing.
        /// </summary>
        private static byte s_HexCharToByte(byte ch)
        {
            byte bByte = 0;
            if (ch >= '0' && ch <= '9')       // 0-9
            {
                bByte = (byte)(ch - '0');
            }
            else if (ch >= 'A' && ch <= 'F') // A-F
            {
                bByte = (byte)(ch - 'A' + 10);
            }
            else if (ch >= 'a' && ch <= 'f') // a-f
            {
                bByte = (byte)(ch - 'a' + 10);
            }
            return bByte;
        }

        /// <summary>
        /// These are static, so the paths are shared by every MessageConverter in the process and
        /// start empty.
        /// </summary>
        static string _mainGraphicsFolder = string.Empty;

        static string _alternateGraphicsFolder = string.Empty;

        static string _userSelectedFolder = string.Empty;

        /// <summary>
        /// Static flags shared across instances, all starting false.
        /// </summary>
        static bool _bPDFWarning = false;
        static bool _bMaxicodeWarning = false;
        static bool _bPostnetWarning = false;
        static bool _bMissingOriginalGraphicWhenTinting = false;


        /// <summary>
        /// Starts at -1, which is distinct from the values 0 and 1.
        /// </summary>
        static int _IgnoreGraphicImportErrors = -1;

    }
}
