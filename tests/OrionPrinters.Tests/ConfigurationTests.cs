using System.IO;
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using Xunit;
using static NorleRio.Orion.Printers.Tests.OrionFixture;

namespace NorleRio.Orion.Printers.Tests
{
    [Collection("Orion printers")]
    public class ConfigurationTests
    {
        private readonly OrionFixture _o;

        public ConfigurationTests(OrionFixture o)
        {
            _o = o;
        }

        [Fact]
        public void O8_ConfigurationIsDownloadedEditedOnTheNetworkAndProductPagesAppliedAndSaved()
        {
            PrinterModel printer = _o.Printer(1);
            Assert.True(_o.Run(() => _o.PrintNodes.ConfigurePrinter(printer)));
            _o.Run(() =>
            {
                Field<TextBox>(Descendants(_o.MainWindow).OfType<PrinterConfiguratorNetworkChildForm>().Single(), "prettyNameTextBox").Text = "Line 42";
                Field<NumericUpDown>(Descendants(_o.MainWindow).OfType<PrinterConfiguratorCoPilotChildForm>().Single(), "speedNumericUpDown").Value = 60;
                printer.Save();
            });
            Assert.Contains("Line 42", File.ReadAllText(printer.GetConfigurationFile()));
            Assert.True(_o.Run(() => _o.Connections.ApplyConfig(printer)));
            string config = File.ReadAllText(_o.PrinterFile(1, "FLASH0/CONFIG.XML"));
            Assert.Contains("\"Line 42\"", config);
            Assert.Contains("name=\"speed\" value=\"60\"", config);
            Assert.Equal("Line 42", _o.StandIn.Printers[1].PrinterName);
        }
    }
}
