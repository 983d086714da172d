/*
 * Pins down the behaviour of the static GeneralUtility helpers, with each xUnit fact grouping
 * related helpers: parsing with fallbacks, splitting and joining delimited text, character and key
 * checks, version comparison, IP address text, string encryption and byte searches. Each assertion
 * pairs an input with its exact result or fallback, so the cases double as worked examples of
 * empty input, bad tokens and range limits. The facts share no state.
 */
using System;
using System.Drawing;
using System.Text;
using NorleRio.Orion.Utility;
using Xunit;

namespace NorleRio.Orion.Utility.Tests
{
    public class GeneralUtilityTests
    {
        [Fact]
        public void NumbersParseInvariantlyAndBadTextKeepsTheFallback()
        {
            int i;
            Assert.True(GeneralUtility.TryParseStringToInt32("-42", out i));
            Assert.Equal(-42, i);
            // Partly numeric text and null both return false.
            Assert.False(GeneralUtility.TryParseStringToInt32("4x", out i));
            Assert.False(GeneralUtility.TryParseStringToInt32(null, out i));

            long l;
            // This value is beyond the Int32 range, so it needs the long parser.
            Assert.True(GeneralUtility.TryParseStringToLong("9999999999", out l));
            Assert.Equal(9999999999L, l);

            float f = 7f;
            // The float goes by ref, so a failed parse leaves it at its previous value of 7.
            Assert.False(GeneralUtility.TryParseStringToFloat("abc", ref f));
            Assert.Equal(7f, f);
            Assert.True(GeneralUtility.TryParseStringToFloat("2.5", ref f));
            Assert.Equal(2.5f, f);

            Assert.Equal(1.25, GeneralUtility.StringToDouble("1.25", -1));
            // Text that is not wholly a number yields the fallback, here -1.
            Assert.Equal(-1, GeneralUtility.StringToDouble("1,25x", -1));
            Assert.Equal(3.5m, GeneralUtility.StringToDecimal("3.5", 0));

            // "Yes" and "-1" count as true and "0" as false; unrecognised text such as "maybe"
            // returns the given default.
            Assert.True(GeneralUtility.StringToBool("Yes", false));
            Assert.True(GeneralUtility.StringToBool("-1", false));
            Assert.False(GeneralUtility.StringToBool("0", true));
            Assert.True(GeneralUtility.StringToBool("maybe", true));

            // Spaces after the comma are accepted; a single number is not a point, so the fallback
            // comes back unchanged.
            Assert.Equal(new Point(12, -3), GeneralUtility.StringToPoint("12, -3", Point.Empty));
            Assert.Equal(new Point(-1, -1), GeneralUtility.StringToPoint("12", new Point(-1, -1)));
        }

        [Fact]
        public void DelimitedListsSplitQuotedTextAndJoinItems()
        {
            // A bad token is replaced by the fallback in its own slot, so "1,x,3" keeps three
            // entries, while an empty string gives an empty array rather than one fallback.
            Assert.Equal(new[] { 1, -1, 3 }, GeneralUtility.DelimitedStringToIntArray("1,x,3", ",", -1));
            Assert.Equal(new[] { 96, 128 }, GeneralUtility.DelimitedStringToIntArray("96:128", ":", -1));
            Assert.Empty(GeneralUtility.DelimitedStringToIntArray("", ",", 0));
            Assert.Equal(new[] { 35.5f, -100f }, GeneralUtility.DelimitedStringToFloatArray("35.5,?", ",", -100f));

            Assert.Equal(new[] { "REMOTE_MESSAGE", "Line 1 printer", "" },
                GeneralUtility.SplitString("REMOTE_MESSAGE \"Line 1 printer\" ", ' ', '"', false));
            // With true, the empty pieces from ";;" and the trailing ";" are dropped.
            Assert.Equal(new[] { "system", "sys" }, GeneralUtility.SplitString("system;;sys;", ';', '"', true));

            // Each kept item gets the "* " prefix and items are joined by "\n"; the empty middle
            // item is skipped under true.
            Assert.Equal("* a\n* b", GeneralUtility.ConcatMultiItems(new[] { "a", "", "b" }, "* ", "\n", true));
            Assert.Equal("a, b", GeneralUtility.ConcatMultiItems(new[] { "a", "b" }));

            Assert.Equal(0, GeneralUtility.GetTextLines(""));
            Assert.Equal(1, GeneralUtility.GetTextLines("ABC"));
            // Both "\r\n" and "\n" end a line, so three pieces count as 3, while empty text counts
            // as 0.
            Assert.Equal(3, GeneralUtility.GetTextLines("A\r\nB\nC"));
        }

        [Fact]
        public void CharacterAndKeyTests()
        {
            Assert.True(GeneralUtility.IsAllHexChar("0aF9"));
            Assert.False(GeneralUtility.IsAllHexChar("0G"));
            Assert.True(GeneralUtility.IsAllOctalDigitChar("0717"));
            Assert.False(GeneralUtility.IsAllOctalDigitChar("78"));
            Assert.True(GeneralUtility.IsAllAlphaChar("AbZ"));
            Assert.False(GeneralUtility.IsAllAlphaNumericChar("A-1"));
            // An empty string does not pass the all-digit test.
            Assert.False(GeneralUtility.IsAllDigitChar(""));

            Assert.True(GeneralUtility.IsNumericKeyCharOrShortcutChar('7'));
            // Backspace passes as a shortcut character along with the digits.
            Assert.True(GeneralUtility.IsNumericKeyCharOrShortcutChar('\b'));
            Assert.False(GeneralUtility.IsNumericKeyCharOrShortcutChar('.'));
            // The second argument lists extra allowed characters, so '.' passes only when it is
            // listed.
            Assert.True(GeneralUtility.IsNumericKeyCharOrShortcutChar('.', "."));
            Assert.False(GeneralUtility.IsNumericKeyCharOrShortcutChar('a', ","));
        }

        [Fact]
        public void VersionsCompareByNumberNotByText()
        {
            // Parts compare as numbers, so 10 beats 9 even though "1.10" sorts below "1.9" as
            // text.
            Assert.True(GeneralUtility.CompareVersionString("1.10.0.0", "1.9.5") > 0);
            // Missing trailing parts count as zero.
            Assert.Equal(0, GeneralUtility.CompareVersionString("2.1", "2.1.0.0"));
            Assert.True(GeneralUtility.CompareVersionString("3.3.107-2", "3.3.107.10") < 0);
            Assert.Equal(new Version(1, 7, 2, 760), GeneralUtility.ConvertVersionStringToNumbers("1.7.2.760"));
        }

        [Fact]
        public void IPAddressesAndRanges()
        {
            string ip1, ip2;
            // Surrounding spaces are trimmed, and a single address leaves the second output empty.
            Assert.True(GeneralUtility.ParseIPAddressOrRange(" 10.0.0.5 ", out ip1, out ip2));
            Assert.Equal("10.0.0.5", ip1);
            Assert.Equal(string.Empty, ip2);
            Assert.True(GeneralUtility.ParseIPAddressOrRange("10.0.0.5 - 10.0.0.20", out ip1, out ip2));
            Assert.Equal("10.0.0.20", ip2);

            // A reversed range, three addresses, the all-zero address and a non-numeric octet are
            // each rejected.
            Assert.False(GeneralUtility.IsValidIPAddressOrRange("10.0.0.20-10.0.0.5"));
            Assert.False(GeneralUtility.IsValidIPAddressOrRange("10.0.0.1-10.0.0.2-10.0.0.3"));
            Assert.False(GeneralUtility.IsValidIPAddressOrRange("0.0.0.0"));
            Assert.False(GeneralUtility.IsValidIPAddressOrRange("10.0.0.x"));

            // Only text whose four octets are all blank counts as blank; "10" in the first octet
            // makes it not blank.
            Assert.True(GeneralUtility.IsBlankIPAddress("   .   .   .   "));
            Assert.False(GeneralUtility.IsBlankIPAddress("10. . . "));

            uint n = GeneralUtility.InternetStringToNumber("192.168.1.254");
            // The first octet lands in the highest byte: 192, 168, 1 and 254 give C0, A8, 01 and
            // FE, and converting back gives the same text.
            Assert.Equal(0xC0A801FEu, n);
            Assert.Equal("192.168.1.254", GeneralUtility.InternetNumberToString(n));
        }

        [Fact]
        public void EncryptionRoundTripsOnlyWithTheSameKey()
        {
            // The key is derived from the id string passed in.
            string key = GeneralUtility.GenerateEncryptionKey("CPU-0001");
            string secret = "<data><item id=\"1\"><code>ABC-123</code></item></data>";
            string encrypted = GeneralUtility.EncryptString(secret, key);

            Assert.NotEqual(secret, encrypted);
            Assert.Equal(secret, GeneralUtility.DecryptString(encrypted, key));
            // A key derived from a different id makes decryption throw instead of returning wrong
            // text.
            Assert.ThrowsAny<Exception>(() => GeneralUtility.DecryptString(encrypted, GeneralUtility.GenerateEncryptionKey("CPU-0002")));

            // without an id, the key comes from the caller's default key
            Assert.NotEqual(GeneralUtility.GenerateEncryptionKey(null, "PrintMonitor"), GeneralUtility.GenerateEncryptionKey(null));
            // Once an id is given, the second argument does not change the key.
            Assert.Equal(GeneralUtility.GenerateEncryptionKey("x", "PrintMonitor"), GeneralUtility.GenerateEncryptionKey("x"));
        }

        [Fact]
        public void BytePatternsAreFoundInsideTheGivenRangeOnly()
        {
            // Byte layout: 0 escape, 1–2 "##", 3 0x01, 4–6 "^XA", 7 '1', 8–10 "^XZ", 11–13 "^XA",
            // 14 '2', 15–17 "^XZ", 18 0x01.
            byte[] data = Encoding.ASCII.GetBytes("\x1b##\x01^XA1^XZ^XA2^XZ\x01");
            byte[] start = Encoding.ASCII.GetBytes("^XA");
            byte[] end = Encoding.ASCII.GetBytes("^XZ");

            Assert.Equal(3, GeneralUtility.SearchByteInArray(data, 0x01, 0));
            // Starting at index 4 skips the 0x01 at 3 and finds the one at 18.
            Assert.Equal(18, GeneralUtility.SearchByteInArray(data, 0x01, 4));
            Assert.Equal(-1, GeneralUtility.SearchByteInArray(data, 0x02, 0));

            Assert.Equal(4, GeneralUtility.SearchBytePatternInArray(data, start, 0, -1));
            // Starting at 5 passes the "^XA" at 4 and finds the one at 11; -1 searches to the end
            // of the array.
            Assert.Equal(11, GeneralUtility.SearchBytePatternInArray(data, start, 5, -1));
            Assert.Equal(-1, GeneralUtility.SearchBytePatternInArray(data, start, 5, 8));  // "^XA" would end past the range

            // The result 15 lies past 14, so the last argument is not an end index; read as a
            // length, 4 and 14 cover indexes 4 to 17, and the search from the back finds the "^XZ"
            // at 15 first.
            Assert.Equal(15, GeneralUtility.SearchBytePatternInArrayReverse(data, end, 4, 14));
            // Indexes 4 to 13 hold only the "^XZ" at 8–10.
            Assert.Equal(8, GeneralUtility.SearchBytePatternInArrayReverse(data, end, 4, 10));
        }
    }
}
