/*
 * Tests the settings layer. PropertyList values are written to XML and read back through typed
 * getters, and XmlSetting saves sections to a temporary file, reloads them and reports a broken or
 * missing file through TryLoad. GeneralUtility's control helpers keep NumericUpDown and ComboBox
 * values within the choices each control offers, and FileIOUtility's name check is run against
 * accepted and rejected names. The facts are independent, and the file test removes its file in a
 * finally block.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using Xunit;

namespace NorleRio.Orion.Utility.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void PropertyListValuesReadBackInTheirTypesThroughXml()
        {
            PropertyList props = new PropertyList("data", "id", "item");
            props.Id = "20240131 142501";
            // Values of several types go in here, and after the XML round trip they are read back
            // through the typed getters.
            props.SetProperty("Speed", 2.5);
            props.SetProperty("Count", 12);
            props.SetProperty("Server", "Yes");
            props.SetProperty("Legacy", -1);
            props.SetProperty("Bad", "12abc");

            PropertyList loaded = new PropertyList("data", "id", "item");
            loaded.LoadXml(props.SaveXml());

            Assert.Equal("20240131 142501", loaded.Id);
            // The 2.5 stored as a double reads back the same as both a decimal and a double.
            Assert.Equal(2.5m, loaded.GetDecProperty("Speed", 0));
            Assert.Equal(2.5, loaded.GetDoubleProperty("Speed", 0));
            Assert.Equal(12, loaded.GetIntProperty("Count"));
            Assert.True(loaded.GetBoolProperty("Server"));
            // The stored -1 reads as true, as "Yes" does.
            Assert.True(loaded.GetBoolProperty("Legacy"));
            // "12abc" is not a number, so the getter returns 0 when no default is passed.
            Assert.Equal(0, loaded.GetIntProperty("Bad"));
            Assert.Equal(7, loaded.GetIntProperty("Missing", 7));
            // A missing property reads as false, and the defaulted getters return their defaults.
            Assert.False(loaded.GetBoolProperty("Missing"));
            Assert.Equal(1.5m, loaded.GetDecProperty("Missing", 1.5m));
        }

        [Fact]
        public void XmlSettingSavesLoadsAndRefusesABrokenFile()
        {
            // A Guid in the name keeps the temporary file unique to this run.
            string file = Path.Combine(Path.GetTempPath(), "Utility.Tests." + Guid.NewGuid().ToString("N") + ".Setting");
            try
            {
                XmlSetting setting = new XmlSetting();
                setting.AddItem("General").SetProperty("Icon", "orion.ico");
                setting.AddItem("CompanyName").SetProperty("en", "Example Co");
                setting.Save(file);

                XmlSetting loaded = new XmlSetting();
                // Load replaces the existing sections rather than merging them, so the "Stale"
                // section is gone afterwards.
                loaded.AddItem("Stale");
                loaded.Load(file);
                Assert.Null(loaded.GetItem("Stale"));
                Assert.Equal("orion.ico", loaded.GetItem("General").GetProperty("Icon"));
                Assert.True(loaded.TryLoad(file, false));

                // The elements are left unclosed, so the file no longer parses.
                File.WriteAllText(file, "<settings><section id=\"General\">");
                Assert.False(loaded.TryLoad(file, false));
                Assert.Equal(2, loaded.Sections.Count);  // a file that does not parse leaves the sections alone
                // A file that does not exist also returns false with true as the second argument.
                Assert.False(loaded.TryLoad(file + ".missing", true));
            }
            finally
            {
                // The finally block deletes the file even when an assertion fails.
                File.Delete(file);
            }
        }

        [Fact]
        public void NumericAndComboBoxValuesStayWithinTheControlsChoices()
        {
            using (NumericUpDown upDown = new NumericUpDown())
            {
                GeneralUtility.SetNumericUpDownIntValueRange(upDown, 1, 8);
                // Values outside the range are clamped: 99 becomes the maximum 8 and -3 becomes
                // the minimum 1.
                GeneralUtility.SetNumericUpDownIntValue(upDown, 99);
                Assert.Equal(8m, upDown.Value);
                GeneralUtility.SetNumericUpDownValue(upDown, -3m);
                Assert.Equal(1m, upDown.Value);
            }

            using (ComboBox box = new ComboBox())
            {
                GeneralUtility.LoadComboBoxStringValueList(box, new[] {
                    new StringValueComboBoxItem("x1", 1), new StringValueComboBoxItem("x2", 2) }, true, true, -1);
                // The item is selected by its value, 2, not by its text.
                GeneralUtility.SetStringValueComboBoxSelectedValue(box, 2, 0);
                Assert.Equal(2, GeneralUtility.GetStringValueComboBoxSelectedIntValue(box, -1));

                // reloading keeps the selected value when it is still offered, else takes the default index
                GeneralUtility.LoadComboBoxStringValueList(box, new[] {
                    new StringValueComboBoxItem("x2", 2), new StringValueComboBoxItem("x3", 3) }, true, true, -1);
                Assert.Equal("x2", box.Text);
                // The value 2 is not in this list, so the default index 0 selects "x4".
                GeneralUtility.LoadComboBoxStringValueList(box, new[] { new StringValueComboBoxItem("x4", 4) }, true, true, 0);
                Assert.Equal(4, GeneralUtility.GetStringValueComboBoxSelectedValue(box, null));
                // No item has the value 9, so the default index -1 clears the selection and the
                // getter returns its fallback.
                GeneralUtility.SetStringValueComboBoxSelectedValue(box, 9, -1);
                Assert.Equal("none", GeneralUtility.GetStringValueComboBoxSelectedValue(box, "none"));

                // Loads the integers 2 to 5 as items.
                GeneralUtility.LoadComboBoxIntValueList(box, 2, 5, false, true);
                // 9 is not among the items, so nothing stays selected.
                GeneralUtility.SetComboBoxSelectedIntValue(box, 9, false);
                Assert.Equal(-1, box.SelectedIndex);
                GeneralUtility.SetComboBoxSelectedIntValue(box, 4, false);
                Assert.Equal(4, GeneralUtility.GetComboBoxSelectedIntValue(box, 0));
                // The maximum is the top of the loaded range.
                Assert.Equal(5, GeneralUtility.GetComboBoxMaxIntValue(box));
            }
        }

        [Fact]
        public void FileNamesValidOnWindowsAndLinux()
        {
            Assert.True(FileIOUtility.IsValidWindowsLinuxFileName("Line 1 - Label.v2"));
            // These cover empty and dot-only names, both path separators, reserved characters, a
            // trailing dot, and device names with or without an extension in any case.
            foreach (string name in new[] { "", "..", "a/b", "a\\b", "a:b", "what?", "trailing.", "CON", "com1.txt", "Lpt9" })
            {
                Assert.False(FileIOUtility.IsValidWindowsLinuxFileName(name), name);
            }
            // COM10 is not in the reserved COM1–COM9 set, so it is accepted.
            Assert.True(FileIOUtility.IsValidWindowsLinuxFileName("COM10"));
        }
    }
}
