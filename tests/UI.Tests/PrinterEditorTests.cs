/*
 * Tests the printer editor's add flow. RegisterPrinter is also used by other test classes: it
 * builds a printer and stores it directly in the printer manager. The editor tests open
 * PrinterEditorForm through AddDataUI while a driver fills its fields, then read the resulting
 * model through GetData. One test types a serial number and the other creates virtual printers.
 */
using System.Windows.Forms;
using NorleRio.Orion.Model;
using Xunit;

namespace NorleRio.Orion.UI.Tests
{
    [Collection("Orion UI")]
    public class PrinterEditorTests
    {
        private readonly UiFixture _ui;

        public PrinterEditorTests(UiFixture ui)
        {
            _ui = ui;
        }

        /// <summary>
        /// Id and SerialNo are both the serial. The printer type is derived from the serial before
        /// printheads and the default configuration file are set up, and the printer is stored
        /// last.
        /// </summary>
        internal static PrinterModel RegisterPrinter(string serialNo, string ip)
        {
            PrinterModel printer = new PrinterModel();
            printer.Id = printer.SerialNo = serialNo;
            printer.IP = ip;
            printer.PrinterType = PrinterModel.RetrievePrinterType(serialNo, null);
            printer.UpdatePrinterPrintheadJetsAndType(0, null);
            Host.PrinterManagerInstance.CopyDefaultConfigurationFile(printer, true);
            Host.PrinterManagerInstance.UpdateItem(printer, true);
            return printer;
        }

        [Fact]
        public void SpecifiedPrinterTakesItsTypesFromTheSerialNumberAndIsRefusedWithoutThem()
        {
            PrinterModel result = null;
            bool okForUnknownSerial = true;
            _ui.WhenShown<PrinterEditorForm>(f =>
            {
                Button ok = UiFixture.Field<Button>(f, "okButton");
                TextBox serialNo = UiFixture.Field<TextBox>(f, "serialNoTextBox");
                serialNo.Focus();
                serialNo.Text = "XX2401060";
                // The OK state is read while the unknown prefix is in the box; the test expects it
                // to be disabled.
                okForUnknownSerial = ok.Enabled;
                // The lowercase serial must be accepted without a prompt. The stored Id must be
                // uppercase "CP2401060", with the CoPilot type and a CP256 printhead.
                serialNo.Text = "cp2401060";
                ok.PerformClick();
            });
            bool added = _ui.Run(() =>
            {
                using (PrinterEditorForm editor = new PrinterEditorForm())
                {
                    bool ok = editor.AddDataUI(_ui.MainWindow, Host.PrinterManagerInstance, null);
                    // GetData is read before the using block disposes the editor.
                    result = editor.GetData() as PrinterModel;
                    return ok;
                }
            });

            Assert.False(okForUnknownSerial);
            Assert.Empty(_ui.Prompts);
            Assert.True(added);
            Assert.Equal("CP2401060", result.Id);
            Assert.Equal("CoPilot", result.PrinterTypeId);
            Assert.Equal("CP256", result.Printheads[0].PrintheadTypeId);
        }

        [Fact]
        public void VirtualPrintersGetSerialNumbersNoRegisteredPrinterHas()
        {
            PrinterModel first = AddVirtualPrinter();
            // The first printer is marked virtual and stored again before the second is created.
            // The second serial must therefore differ from a printer that is already registered.
            first.IsVirtual = true;
            Host.PrinterManagerInstance.UpdateItem(first, true);
            PrinterModel second = AddVirtualPrinter();

            Assert.Empty(_ui.Prompts);
            foreach (PrinterModel printer in new[] { first, second })
            {
                Assert.Equal("CoPilot", printer.PrinterTypeId);
                // The generated serials must map back to the very CoPilot type instance held by
                // the type manager.
                Assert.Same(Host.PrinterTypeManagerInstance.GetItem("CoPilot"), Host.PrinterTypeManagerInstance.GetPrinterTypeFromSerialNo(printer.SerialNo));
            }
            Assert.NotEqual(first.SerialNo, second.SerialNo);
        }

        /// <summary>
        /// Registers the driver first, then opens the editor on the UI thread. A refused add fails
        /// the assertion there, and the exception comes back to the test.
        /// </summary>
        private PrinterModel AddVirtualPrinter()
        {
            _ui.WhenShown<PrinterEditorForm>(f =>
            {
                CheckBox isVirtual = UiFixture.Field<CheckBox>(f, "virtualPrinterCheckBox");
                isVirtual.Focus();
                isVirtual.Checked = true;
                // The selected item is the type manager's own CoPilot object, the same instance
                // the combo box compares against.
                UiFixture.Field<ComboBox>(f, "printerTypeCombo").SelectedItem = Host.PrinterTypeManagerInstance.GetItem("CoPilot");
                UiFixture.Field<Button>(f, "okButton").PerformClick();
            });
            return _ui.Run(() =>
            {
                using (PrinterEditorForm editor = new PrinterEditorForm())
                {
                    Assert.True(editor.AddDataUI(_ui.MainWindow, Host.PrinterManagerInstance, null));
                    return editor.GetData() as PrinterModel;
                }
            });
        }
    }
}
