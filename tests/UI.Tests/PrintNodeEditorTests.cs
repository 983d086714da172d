/*
 * Drives the print-station editor through AddPrintNode. One driver submits four times: a station
 * with no surface, an empty name and a name with a slash must each be refused with a prompt before
 * the fourth submission is accepted. A second station whose name differs only in case must be
 * refused, and AddPrintNode must return false.
 */
using System.Windows.Forms;
using NorleRio.Orion.Model;
using Xunit;

namespace NorleRio.Orion.UI.Tests
{
    [Collection("Orion UI")]
    public class PrintNodeEditorTests
    {
        private readonly UiFixture _ui;

        public PrintNodeEditorTests(UiFixture ui)
        {
            _ui = ui;
        }

        private static string Text(string key)
        {
            return ThisUtilsText.Get(key);
        }

        [Fact]
        public void AddPrintNodeRefusesEachMissingInputUntilTheStationIsComplete()
        {
            // The driver runs as one block. Each refused OK click leaves the editor open and
            // raises a message box, which the fixture's answer timer closes while the driver
            // continues.
            _ui.WhenShown<PrintNodeEditorForm>(f =>
            {
                Button ok = UiFixture.Field<Button>(f, "okButton");
                CheckBox front = UiFixture.Field<CheckBox>(f, "frontCheckBox");
                TextBox name = UiFixture.Field<TextBox>(f, "nameTextBox");
                front.Checked = false;
                ok.PerformClick();
                front.Checked = true;
                name.Text = "";
                ok.PerformClick();
                name.Text = "Line/1";
                ok.PerformClick();
                name.Text = "Line 1";
                UiFixture.Field<UcMeasureUnit>(f, "widthMeasureUnit").InchesValue = 10;
                // Sizes below the editor's range are raised to its minimum (0.1 inch).
                UiFixture.Field<UcMeasureUnit>(f, "heightMeasureUnit").InchesValue = 0;
                ok.PerformClick();
            });
            bool added = _ui.Run(() => _ui.PrintNodes.AddPrintNode());

            Assert.Equal(new[] {
                Text("PRINTNODEEDITOR_ERROR_SURFACEEMPTY"), Text("PRINTNODEEDITOR_ERROR_NAMEEMPTY"), Text("PRINTNODEEDITOR_ERROR_INVALIDNAME") }, _ui.Prompts);
            Assert.True(added);
            PrintNodeModel node = Host.PrintNodeManagerInstance.GetItemByName("Line 1");
            // The width set in inches is stored unchanged, to three decimals.
            Assert.Equal(10, node.Width, 3);
            Assert.Equal(0.1, node.Height, 3);
            Assert.Equal(SubstrateSurfaceEnum.Front, node.Surfaces);
            // A station with only the front surface ends up with a single substrate.
            Assert.Single(node.Substrates);

            // A second station may not take the same name, whatever its case.
            _ui.WhenShown<PrintNodeEditorForm>(f =>
            {
                UiFixture.Field<TextBox>(f, "nameTextBox").Text = "LINE 1";
                UiFixture.Field<Button>(f, "okButton").PerformClick();
                // Cancel after the refused OK closes the editor, so AddPrintNode reports that
                // nothing was added.
                UiFixture.Field<Button>(f, "cancelButton").PerformClick();
            });
            Assert.False(_ui.Run(() => _ui.PrintNodes.AddPrintNode()));
            Assert.Equal(new[] { ThisUtilsText.Get("PRINTNODEEDITOR_ERROR_NAMEEXISTING", "LINE 1") }, _ui.Prompts);
        }
    }
}
