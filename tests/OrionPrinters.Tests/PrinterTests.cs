/*
 * Exercises the connections panel against printers registered by address. Select marks the
 * printer's list row, and Menu calls one of the panel's private menu handlers. Both run on the UI
 * thread through Run and reach private members with Field and Call. The connection state, the log
 * box, the row's ink text and the disconnection change after the handlers return, so the test
 * polls them with WaitUntil instead of asserting once.
 */
using System;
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
    public class PrinterTests
    {
        private readonly OrionFixture _o;

        public PrinterTests(OrionFixture o)
        {
            _o = o;
        }

        /// <summary>
        /// Selects every row whose subitems show the printer's serial number and clears the
        /// selection on all other rows, so the next menu handler acts on that printer alone.
        /// </summary>
        private void Select(PrinterModel printer)
        {
            ListView list = Field<ListView>(_o.Connections, "printerListView");
            _o.Run(() => { foreach (ListViewItem item in list.Items) item.Selected = item.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text == printer.SerialNo); });
        }

        private void Menu(string handler)
        {
            _o.Run(() => Call(_o.Connections, handler, null, EventArgs.Empty));
        }

        [Fact]
        public void O6_PrintersFoundByAddressRangeAreRegisteredConnectedLoggedAndDisconnected()
        {
            // The fixture registered the printers of the address range 127.0.0.41-42; one more by its address.
            Assert.Null(_o.Printer(2));
            // Before this call the printer at index 2 is unknown; once three addresses are
            // registered, every serial in OrionFixture.Serials must be known to the printer
            // manager.
            _o.Register("127.0.0.41", "127.0.0.42", "127.0.0.43");
            Assert.All(OrionFixture.Serials, s => Assert.NotNull(Host.PrinterManagerInstance.GetItem(s)));
            PrinterModel printer = _o.Printer(0);
            Assert.Equal("127.0.0.41", printer.IP);
            Assert.Equal("CoPilot", printer.PrinterTypeId);

            Select(printer);
            Menu("connectMenuItem_Click");
            _o.WaitUntil(() => printer.PrinterConnection.IsConnected(), "the connection");
            Menu("communicationLogMenuItem_Click");
            RichTextBox log = null;
            // Polls for a visible rich text box under the panel that holds text, and keeps that
            // box for the final log check.
            _o.WaitUntil(() => (log = Descendants(_o.Connections).OfType<RichTextBox>().FirstOrDefault(r => r.Visible && r.Text.Length > 0)) != null, "the log");
            ListViewItem row = _o.Run(() => Field<ListView>(_o.Connections, "printerListView").Items.Cast<ListViewItem>().First(i => i.Tag == printer));
            // A connected printer's row must show the connectedPrinter image key.
            Assert.Equal("connectedPrinter", _o.Run(() => row.ImageKey));
            // The ink level appears in the row only after a later update, so it is polled until a
            // subitem contains "100%".
            _o.WaitUntil(() => row.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text.Contains("100%")), "the ink level");
            Menu("disconnectMenuItem_Click");
            _o.WaitUntil(() => !printer.PrinterConnection.IsConnected(), "the disconnection");
            // The log box kept above must by now hold the connect line for the printer's address.
            Assert.Contains("Connect 127.0.0.41", _o.Run(() => log.Text));
        }
    }
}
