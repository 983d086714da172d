/*
 * Feeds eight address, mask and gateway triples to the printer network page with the static-IP
 * option on, calling GetData(true) after each one. The seven faulty triples must each give null
 * and a prompt. The last must give the configuration, whose network section then holds the static
 * assignment, address and gateway.
 */
using System.Linq;
using System.Windows.Forms;
using IPAddressControlLib;
using NorleRio.Orion.Model;
using Xunit;

namespace NorleRio.Orion.UI.Tests
{
    [Collection("Orion UI")]
    public class NetworkEditorTests
    {
        /// <summary>
        /// The fixture is shared by every class in the "Orion UI" collection, so all of them run on
        /// one UI thread and main window.
        /// </summary>
        private readonly UiFixture _ui;

        public NetworkEditorTests(UiFixture ui)
        {
            _ui = ui;
        }

        [Fact]
        public void FixedAddressesAreCheckedAgainstClassMaskAndGatewayBeforeTheyReachTheConfiguration()
        {
            PrinterModel printer = PrinterEditorTests.RegisterPrinter("CP2401062", "127.0.0.1");
            // Wraps a localized error text in the fix-error prompt text, which is how the page's
            // refusal prompts are expected to read.
            string Fix(string key) { return ThisUtilsText.Get("PRINTERNETWORKCONFIG_PROMPT_FIXERROR", ThisUtilsText.Get(key)); }
            var results = _ui.Run(() =>
            {
                Panel page = new Panel();
                PrinterConfiguratorNetworkChildForm network = new PrinterConfiguratorNetworkChildForm();
                network.SetData(new object[] { printer.Configuration, printer });
                // The page is plugged into a panel that is never shown; the test only reads and
                // writes its designer fields.
                network.PlugIn(page.Controls, null);
                // The static option is chosen so that the fixed-address fields are the ones
                // validated.
                UiFixture.Field<RadioButton>(network, "staticIPRadioButton").Checked = true;
                IPAddressControl ip = UiFixture.Field<IPAddressControl>(network, "ipIpAddressControl");
                IPAddressControl mask = UiFixture.Field<IPAddressControl>(network, "subnetMaskIpAddressControl");
                IPAddressControl gateway = UiFixture.Field<IPAddressControl>(network, "defaultGatewayIpAddressControl");
                var outcomes = new System.Collections.Generic.List<object>();
                foreach (string[] input in new[] {
                    new[] { "...", "255.255.255.0", "192.168.1.1" },
                    new[] { "192.168..7", "255.255.255.0", "192.168.1.1" },
                    new[] { "127.0.0.5", "255.0.0.0", "127.0.0.1" },
                    new[] { "192.168.1.0", "255.255.255.0", "192.168.1.1" },
                    new[] { "192.168.1.255", "255.255.255.0", "192.168.1.1" },
                    new[] { "192.168.1.20", "255.255.0.0", "192.168.1.1" },
                    new[] { "192.168.1.20", "255.255.255.0", "192.168.2.1" },
                    new[] { "192.168.1.20", "255.255.255.0", "192.168.1.1" } })
                {
                    ip.Text = input[0];
                    mask.Text = input[1];
                    gateway.Text = input[2];
                    // GetData(true) validates the fields and returns null when it refuses them, so
                    // each outcome records refused or accepted.
                    outcomes.Add(network.GetData(true));
                }
                network.UnPlugIn();
                return outcomes;
            });

            // A refused field takes the focus, and the field left validates again: a prompt may come twice.
            Assert.Equal(new[] {
                ThisUtilsText.Get("PRINTERNETWORKCONFIG_ERROR_BLANKIP"), ThisUtilsText.Get("PRINTERNETWORKCONFIG_ERROR_BLANKBYTEINIP"),
                Fix("PRINTERNETWORKCONFIG_ERROR_IPLOOPBACKADDRESS"), Fix("PRINTERNETWORKCONFIG_ERROR_IPNETWORKID"),
                Fix("PRINTERNETWORKCONFIG_ERROR_IPBROADCASTIP"), Fix("PRINTERNETWORKCONFIG_ERROR_CLASSCNOTSTART255"),
                Fix("PRINTERNETWORKCONFIG_ERROR_IPOUTOFSUBNETMASK") }, _ui.Prompts.Distinct());
            // Seven nulls for the refused triples, then the configuration object itself for the
            // valid one.
            Assert.Equal(new object[] { null, null, null, null, null, null, null, printer.Configuration }, results);
            // Only the accepted triple is written, so the stored values are those of the last
            // input.
            Assert.Equal("Static", printer.Configuration.GetProperty(PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, "address_assignment", null));
            Assert.Equal("192.168.1.20", printer.Configuration.GetProperty(PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, "network_address", null));
            Assert.Equal("192.168.1.1", printer.Configuration.GetProperty(PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, "default_gateway", null));
        }
    }
}
