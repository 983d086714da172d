/*
 * Exercises the print-stations panel: duplicating, moving and deleting stations, adding substrates
 * and replacing a printer across stations. Stations are built in the model through AddStation and
 * stored in the print node manager. The panel is then driven on the UI thread through its methods,
 * menu items and, where needed, reflection. Results are checked in both the tree view and the
 * manager.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using Xunit;

namespace NorleRio.Orion.UI.Tests
{
    [Collection("Orion UI")]
    public class PrintNodesPanelTests
    {
        private readonly UiFixture _ui;

        public PrintNodesPanelTests(UiFixture ui)
        {
            _ui = ui;
        }

        /// <summary>
        /// Builds an 8 by 4 by 2 station of the default substrate type. SyncSubstrateSurfaces runs
        /// after Surfaces is set, so the substrates match the chosen surfaces before each printer's
        /// first printhead is placed on Substrates[0]. The station is stored last and returned.
        /// </summary>
        internal static PrintNodeModel AddStation(string name, SubstrateSurfaceEnum surfaces, params PrinterModel[] printers)
        {
            PrintNodeModel node = new PrintNodeModel();
            node.Name = name;
            node.SubstrateType = SubstrateTypeManager.GetDefaultType();
            node.Width = 8;
            node.Height = 4;
            node.Depth = 2;
            node.Surfaces = surfaces;
            node.SyncSubstrateSurfaces();
            foreach (PrinterModel printer in printers) node.Substrates[0].AddPrinthead(printer.Printheads[0], 0, -1);
            Host.PrintNodeManagerInstance.AddItem(node);
            return node;
        }

        /// <summary>
        /// Only top-level tree nodes tagged with a PrintNodeModel count as stations, in tree order.
        /// </summary>
        private List<string> StationsInTree()
        {
            TreeView tree = UiFixture.Field<TreeView>(_ui.PrintNodes, "printNodesTreeView");
            return tree.Nodes.Cast<TreeNode>().Where(n => n.Tag is PrintNodeModel).Select(n => ((PrintNodeModel)n.Tag).Name).ToList();
        }

        [Fact]
        public void StationsAreDuplicatedUnderFreeNamesMovedAndDeletedWithABackup()
        {
            PrintNodeModel source = AddStation("Tree A", SubstrateSurfaceEnum.Front);
            // The expected name of copy i is the source name followed by the localized suffix
            // formatted with i.
            string Copy(int i) { return "Tree A " + string.Format(ThisUtilsText.Get("PRINTNODEPANEL_DUP_PRINTNODENAME_SUFFIX"), i); }

            _ui.Run(() =>
            {
                _ui.PrintNodes.SetCurrentPrintNode(source.Id);
                Assert.True(_ui.PrintNodes.DuplicatePrintNode());
                // The source is selected again before the second duplicate, so both copies come
                // from Tree A. The second must get the next free number, 2.
                _ui.PrintNodes.SetCurrentPrintNode(source.Id);
                Assert.True(_ui.PrintNodes.DuplicatePrintNode());
            });
            PrintNodeModel second = Host.PrintNodeManagerInstance.GetItemByName(Copy(2));
            Assert.NotNull(Host.PrintNodeManagerInstance.GetItemByName(Copy(1)));
            Assert.NotEqual(source.Id, second.Id);
            Assert.Equal(source.Substrates.Count, second.Substrates.Count);
            List<string> tree = StationsInTree();
            // Only the three entries from Tree A onward are compared, because the shared host's
            // tree also holds stations from other tests.
            Assert.Equal(new[] { "Tree A", Copy(1), Copy(2) }, tree.Skip(tree.IndexOf("Tree A")).Take(3));

            _ui.Run(() =>
            {
                _ui.PrintNodes.SetCurrentPrintNode(second.Id);
                // Moving copy 2 up puts it directly under Tree A. The manager's order must then
                // equal the tree's order.
                UiFixture.Field<ToolStripMenuItem>(_ui.PrintNodes, "printNodeMoveUpMenuItem").PerformClick();
            });
            tree = StationsInTree();
            Assert.Equal(new[] { "Tree A", Copy(2), Copy(1) }, tree.Skip(tree.IndexOf("Tree A")).Take(3));
            Assert.Equal(tree, Host.PrintNodeManagerInstance.PrintNodes.Select(n => n.Name).ToList());

            // The queued No answers the delete confirmation. The first delete therefore returns
            // false and the manager still holds the same instance.
            _ui.Answers.Enqueue(DialogResult.No);
            Assert.False(_ui.Run(() => { _ui.PrintNodes.SetCurrentPrintNode(second.Id); return _ui.PrintNodes.DeleteCurrentSelectedData(); }));
            Assert.Same(second, Host.PrintNodeManagerInstance.GetItem(second.Id));
            // With no answer queued, the fixture answers Yes and the station is removed from the
            // manager and the tree.
            Assert.True(_ui.Run(() => { _ui.PrintNodes.SetCurrentPrintNode(second.Id); return _ui.PrintNodes.DeleteCurrentSelectedData(); }));
            Assert.Null(Host.PrintNodeManagerInstance.GetItem(second.Id));
            Assert.DoesNotContain(Copy(2), StationsInTree());
            // The deleted station must be found by Id in the PrintNodes.Setting file inside the
            // deleted-print-node backup folder.
            string backup = Host.PrintNodeStorageAgentInstance.GetDeletedPrintNodeBackupFolder() + "PrintNodes.Setting";
            Assert.Contains(PrintNodeManager.LoadPrintNodeList(backup, null), n => n.Id == second.Id);
        }

        [Fact]
        public void SubstrateIsAddedOnlyOnAFreeSurfaceUnderAFreeName()
        {
            PrintNodeModel node = AddStation("Substrates", SubstrateSurfaceEnum.Front);
            // No file is created at this path, so the bitmap check finds it missing.
            string missing = Path.Combine(Host.TempFolder, "no such.bmp");
            _ui.WhenShown<SubstrateEditorForm>(f =>
            {
                Button ok = UiFixture.Field<Button>(f, "okButton");
                TextBox name = UiFixture.Field<TextBox>(f, "nameTextBox");
                // A blank name, the name "front" and a missing bitmap are refused in turn.
                // Clearing the bitmap option lets the fourth OK through.
                name.Text = " ";
                ok.PerformClick();
                name.Text = "front";
                ok.PerformClick();
                name.Text = "Back side";
                UiFixture.Field<CheckBox>(f, "bitmapCheckBox").Checked = true;
                UiFixture.Field<TextBox>(f, "bitmapTextBox").Text = missing;
                ok.PerformClick();
                UiFixture.Field<CheckBox>(f, "bitmapCheckBox").Checked = false;
                ok.PerformClick();
            });
            Assert.True(_ui.Run(() => { _ui.PrintNodes.SetCurrentPrintNode(node.Id); return _ui.PrintNodes.AddSubstrate(); }));

            Assert.Equal(new[] { ThisUtilsText.Get("SUBSTRATEEDITOR_ERROR_NOSURFACENAME"), ThisUtilsText.Get("SUBSTRATEEDITOR_ERROR_SURFACENAMEEXISTING", "front"),
                ThisUtilsText.Get("SUBSTRATEEDITOR_ERROR_BITMAPFILENOTFOUND") }, _ui.Prompts);
            // The new substrate follows the front one and takes the back surface.
            SubstrateModel added = node.Substrates[1];
            Assert.Equal("Back side", added.Name);
            Assert.Equal(SubstrateSurfaceEnum.Back, added.Surface);

            // The editor offers the first surface the box type has free; with all six taken nothing opens.
            PrintNodeModel full = AddStation("Full box", SubstrateSurfaceEnum.Front | SubstrateSurfaceEnum.Back | SubstrateSurfaceEnum.Top |
                SubstrateSurfaceEnum.Bottom | SubstrateSurfaceEnum.Left | SubstrateSurfaceEnum.Right);
            // With no surface left the editor never opens: exactly one prompt is shown and
            // AddSubstrate returns false.
            Assert.False(_ui.Run(() => { _ui.PrintNodes.SetCurrentPrintNode(full.Id); return _ui.PrintNodes.AddSubstrate(); }));
            Assert.Equal(new[] { ThisUtilsText.Get("PRINTNODEPANEL_NOSUBSTRATESURFACEAVAILABLE") }, _ui.Prompts);
        }

        [Fact]
        public void PrinterIsReplacedInEveryStationWhenTheUserAppliesItToAll()
        {
            PrinterModel old = PrinterEditorTests.RegisterPrinter("CP2401080", "127.0.0.1");
            PrinterModel replacement = PrinterEditorTests.RegisterPrinter("CP2401081", "127.0.0.2");
            // Both stations hold the old printer, so applying the replacement to all must change
            // both.
            PrintNodeModel first = AddStation("Replace A", SubstrateSurfaceEnum.Front, old), second = AddStation("Replace B", SubstrateSurfaceEnum.Front, old);
            _ui.WhenShown<PrintersSelectorForm>(f =>
            {
                // The replacement is found by serial number, and the option box is checked so that
                // it applies to every station.
                UiFixture.Field<ListView>(f, "printersListView").Items.Cast<ListViewItem>().First(i => ((PrinterModel)i.Tag).SerialNo == replacement.SerialNo).Selected = true;
                UiFixture.Field<CheckBox>(f, "optionCheckBox").Checked = true;
                UiFixture.Field<Button>(f, "okButton").PerformClick();
            });
            _ui.Run(() =>
            {
                // SelectNodeByTagObject is non-public and overloaded, so the three-parameter
                // version is picked by name and parameter count. It selects the old printer under
                // the first station before the replace menu item is clicked.
                _ui.PrintNodes.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .First(m => m.Name == "SelectNodeByTagObject" && m.GetParameters().Length == 3).Invoke(_ui.PrintNodes, new object[] { old, first, true });
                UiFixture.Field<ToolStripMenuItem>(_ui.PrintNodes, "replacePrinterToolStripMenuItem").PerformClick();
            });

            // A single warning names both printers and is answered Yes by the fixture.
            Assert.Equal(new[] { ThisUtilsText.Get("PRINTNODEPANEL_REPLACEPRINTER_WARNING_ALL", old.DisplayInfoName, replacement.DisplayInfoName) }, _ui.Prompts);
            // Each station, read back from the manager, holds exactly one printhead, and that
            // printhead belongs to the replacement.
            foreach (PrintNodeModel node in new[] { first, second })
                Assert.Equal(replacement.SerialNo, Host.PrintNodeManagerInstance.GetItem(node.Id).Substrates[0].Printheads.Single().Printer.SerialNo);
            // The panel's current printer follows the replacement.
            Assert.Equal(replacement.SerialNo, _ui.Run(() => _ui.PrintNodes.GetCurrentPrinter()).SerialNo);
        }
    }
}
