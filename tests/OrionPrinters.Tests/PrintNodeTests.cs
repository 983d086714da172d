/*
 * Drives the print-node panel of the shared OrionFixture through a whole station lifecycle, then
 * checks what a freshly loaded PrintNodeManager reads from storage. Each editor dialog gets its
 * answer queued with WhenShown, and only then is the panel command that opens it run on the
 * fixture's UI thread through Run. On selects a tree node by its tag before each command. The
 * order of steps matters: the duplicate is deleted again, so only the edited original may be found
 * on disk.
 */
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using Xunit;
using static NorleRio.Orion.Printers.Tests.OrionFixture;

namespace NorleRio.Orion.Printers.Tests
{
    /// <summary>
    /// Shares one OrionFixture with the other classes of the "Orion printers" collection; xUnit
    /// runs the tests of one collection one after another against the same host and printers.
    /// </summary>
    [Collection("Orion printers")]
    public class PrintNodeTests
    {
        private readonly OrionFixture _o;

        public PrintNodeTests(OrionFixture o)
        {
            _o = o;
        }

        /// <summary>
        /// Selects the tree node tagged `tag` under `node` by calling the panel's non-public
        /// three-parameter SelectNodeByTagObject through reflection, then runs `step`. Both happen
        /// inside one Run call, so the command in `step` sees the selection. Returns what `step`
        /// returns.
        /// </summary>
        private bool On(object tag, PrintNodeModel node, System.Func<bool> step)
        {
            return _o.Run(() =>
            {
                _o.PrintNodes.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .First(m => m.Name == "SelectNodeByTagObject" && m.GetParameters().Length == 3).Invoke(_o.PrintNodes, new[] { tag, node, true });
                return step();
            });
        }

        /// <summary>
        /// Queues the answer for the next PrintNodeEditorForm: the name, the width in inches, then
        /// OK. It must be called before the command that shows the editor.
        /// </summary>
        private void Station(string name, double width)
        {
            _o.WhenShown<PrintNodeEditorForm>(f =>
            {
                Field<TextBox>(f, "nameTextBox").Text = name;
                Field<UcMeasureUnit>(f, "widthMeasureUnit").InchesValue = width;
                Field<Button>(f, "okButton").PerformClick();
            });
        }

        [Fact]
        public void O2_StationSubstratePrinterAndHeadsAreAddedEditedDuplicatedDeletedAndKeptOnDisk()
        {
            PrinterModel printer = _o.Printer(0);
            Station("Station 41", 10);
            // AddPrintNode shows the editor answered by Station above, so the new station can then
            // be looked up by its name.
            Assert.True(_o.Run(() => _o.PrintNodes.AddPrintNode()));
            PrintNodeModel node = Host.PrintNodeManagerInstance.GetItemByName("Station 41");
            _o.WhenShown<SubstrateEditorForm>(f =>
            {
                Field<TextBox>(f, "nameTextBox").Text = "Back side";
                Field<Button>(f, "okButton").PerformClick();
            });
            // This substrate is added after the one the new station already has, which the reload
            // below expects to be named "Front".
            Assert.True(On(node, node, () => _o.PrintNodes.AddSubstrate()));
            _o.WhenShown<PrinterheadSelectorForm>(f =>
            {
                // Ticks only the printer's row in the selector tree and calls the private OK
                // handler directly rather than clicking.
                Field<TreeView>(f, "printerTreeView").Nodes.Cast<TreeNode>().First(n => n.Tag == printer).Checked = true;
                Call(f, "okButton_Click", null, System.EventArgs.Empty);
            });
            Assert.True(On(node.Substrates[0], node, () => _o.PrintNodes.AddPrinter()));
            Assert.Equal(printer.SerialNo, node.Substrates[0].Printheads.Single().Printer.SerialNo);

            // A second editor answer, used by ShowPrintNodeProperties: the width goes from 10 to
            // 12, which the reload checks to three decimal places.
            Station("Station 41", 12);
            Assert.True(On(node, node, () => _o.PrintNodes.ShowPrintNodeProperties()));
            // The duplicate is taken as the last station in the manager's list. Its printhead,
            // then its second substrate, then the station itself are deleted, each selected first.
            Assert.True(On(node, node, () => _o.PrintNodes.DuplicatePrintNode()));
            PrintNodeModel copy = Host.PrintNodeManagerInstance.PrintNodes.Last();
            Assert.Single(copy.Substrates[0].Printheads);
            Assert.True(On(copy.Substrates[0].Printheads[0], copy, () => _o.PrintNodes.DeletePrinthead()));
            Assert.True(On(copy.Substrates[1], copy, () => _o.PrintNodes.DeleteSubstrate()));
            Assert.True(On(copy, copy, () => _o.PrintNodes.DeletePrintNode()));

            // What a restart reads back.
            PrintNodeManager restarted = (PrintNodeManager)System.Activator.CreateInstance(typeof(PrintNodeManager), true);
            restarted.Load(new System.Collections.Generic.List<PrinterModel>(), null);
            var stored = restarted.PrintNodes;
            PrintNodeModel kept = stored.Single(n => n.Name == "Station 41");
            Assert.Equal(12, kept.Width, 3);
            Assert.Equal(new[] { "Front", "Back side" }, kept.Substrates.Select(s => s.Name));
            Assert.Equal(printer.SerialNo, kept.Substrates[0].Printheads.Single().Printer.SerialNo);
            // The deleted duplicate must not have been written back.
            Assert.DoesNotContain(stored, n => n.Id == copy.Id);
            // The printer definition file must still list the printer that the kept station refers
            // to.
            Assert.Contains(PrinterManager.LoadPrinterList(PrinterManager.StorageAgent.GetPrinterDefinitionFile(), null), p => p.SerialNo == printer.SerialNo);
        }
    }
}
