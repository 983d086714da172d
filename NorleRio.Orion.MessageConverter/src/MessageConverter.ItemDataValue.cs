/*
 * Parses a "key=value" settings line. Each overload checks that the line starts with the key and
 * returns the text after the first '=' that follows it, as a trimmed string, a length-capped
 * string or a range-checked integer.
 */
using System;

namespace NorleRio.Orion.MessageConverter
{
    public partial class MessageConverter
    {
        private bool GetItemDataValue(string line, string key, out string value)
        {
            value = null;
            if (line.StartsWith(key, StringComparison.OrdinalIgnoreCase))
            {
                // Searching from the key's end skips the key itself, but text between key and '='
                // is not checked, so key "Port" also matches "Portal=1".
                int pos = line.IndexOf('=', key.Length);
                if (pos > 0)
                {
                    value = line.Substring(pos + 1).Trim();
                    return true;
                }
            }

            return false;
        }

        private bool GetItemDataValue(string line, string key, int lengthLimit, out string value, bool trim)
        {
            value = null;
            if (line.StartsWith(key, StringComparison.OrdinalIgnoreCase))
            {
                int pos = line.IndexOf('=', key.Length);
                if (pos > 0)
                {
                    if (trim)
                    {
                        value = line.Substring(pos + 1).Trim();
                    }
                    else
                    {
                        value = line.Substring(pos + 1);
                    }

                    if (value.Length > lengthLimit)
                    {
                        // The cut comes after the optional trim and is trimmed again: limit 4 on
                        // "abc xyz" gives "abc ", then "abc".
                        value = value.Substring(0, lengthLimit).Trim();
                    }
                    return true;
                }
            }

            return false;
        }

        private bool GetItemDataValue(string line, string key, int min, int max, int defaultValue, out int value)
        {
            value = defaultValue;
            // Unlike the string overloads, this key match is case-sensitive.
            if (line.StartsWith(key))
            {
                int pos = line.IndexOf('=', key.Length);
                if (pos > 0)
                {
                    string str = line.Substring(pos + 1).Trim();

                    // Parsing as long makes values outside int range fail the range check instead
                    // of wrapping. Non-numeric text throws.
                    long l = Convert.ToInt64(str);
                    if ((l >= min) && (l <= max)) value = (int)l;

                    // An out-of-range number leaves defaultValue in place but still returns true.
                    return true;
                }
            }
            return false;
        }
    }
}
