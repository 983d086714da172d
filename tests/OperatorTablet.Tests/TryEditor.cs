// SCRATCH (not committed): tries with screenshots.
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UIMessageEditor;
using Xunit;
using Xunit.Abstractions;

namespace NorleRio.Orion.UIOperatorTablet.Tests
{
    [Collection("Operator tablet")]
    public class TryEditor
    {
        readonly TabletFixture _f; readonly ITestOutputHelper _out;
        public TryEditor(TabletFixture f, ITestOutputHelper o) { _f = f; _out = o; }

        void Shot(string name)
        {
            Thread.Sleep(800);
            Process.Start("import", "-window root /tmp/tries/" + name + ".png").WaitForExit();
        }

        public static OperatorTabletForm Open(TabletFixture f, object ribbon, string serial)
        {
            OperatorTabletForm tablet = null;
            f.Press(() => { tablet = new OperatorTabletForm(ribbon); tablet.SetLastConnectedPrinter(null, false); tablet.ShowDialog(f.MainWindow); });
            PrinterSelectorForm sel = f.WaitForm<PrinterSelectorForm>();
            ListView list = TabletFixture.Field<ListView>(sel, "printersListView");
            f.WaitUntil(() => list.Items.Count >= 2, "printers listed", 40);
            f.Run(() => { foreach (ListViewItem i in list.Items) i.Selected = false; list.Items.Cast<ListViewItem>().First(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(x => x.Text == serial)).Selected = true; TabletFixture.Call(sel, "okButton_Click", null, EventArgs.Empty); });
            f.WaitUntil(() => TabletFixture.Field<PrinterModel>(tablet, "_printer") != null && TabletFixture.Field<System.Windows.Forms.Timer>(tablet, "mainTimer").Enabled, "connected", 60);
            return tablet;
        }

        [Fact]
        public void TryNew()
        {
            object ribbon = _f.Run(() => TabletFixture.Field<object>(new NorleRio.Orion.MainForm(), "mainRibbon"));
            OperatorTabletForm tablet = Open(_f, ribbon, TabletFixture.CoPilotSerial);
            Thread.Sleep(2000);
            _f.Press(() => TabletFixture.Call(tablet, "newMessageToolStripMenuItem_Click", null, EventArgs.Empty));
            MessageNameEditorForm name = _f.WaitForm<MessageNameEditorForm>();
            Shot("e1-name");
            _f.Run(() => { TabletFixture.Field<TextBox>(name, "messageNameTextBox").Text = "Fresh"; TabletFixture.Call(name, "okButton_Click", null, EventArgs.Empty); });
            MessageEditorContainerForm ed = _f.WaitForm<MessageEditorContainerForm>();
            Thread.Sleep(3000);
            Shot("e2-editor");
            var editor = TabletFixture.Field<NorleRio.Orion.UI.MessageEditorForm>(ed, "_editor");
            _f.Run(() => TabletFixture.Call(ed, "ribbonButton_Element_Text_Click", null, EventArgs.Empty));
            Thread.Sleep(2000);
            _f.Run(() => { var t = editor.GetActiveElement() as TextElementModel; _out.WriteLine("active " + (t == null ? "none" : t.GetType().Name + " " + t.Data)); if (t != null) t.Data = "HELLO 123"; });
            Thread.Sleep(1500);
            Shot("e3-text");
            _f.Run(() => TabletFixture.Call(ed, "ribbonButton_File_Save_Click", null, EventArgs.Empty));
            Thread.Sleep(3000);
            _out.WriteLine("prompts " + string.Join(" | ", _f.Prompts));
            string onPrinter = System.IO.Path.Combine(_f.StandInPrinter(TabletFixture.CoPilotSerial).Folder, "messages", "Fresh.orion");
            _out.WriteLine("on printer: " + System.IO.File.Exists(onPrinter));
            _f.Run(() => ed.Close());
            _f.WaitUntil(() => !ed.Visible, "editor closed");
            // edit it
            _f.Run(() => TabletFixture.Call(tablet, "navigatorRadioButton_Clicked", TabletFixture.Field<RadioButton>(tablet, "messageRadioButton"), EventArgs.Empty));
            ListView list = TabletFixture.Field<ListView>(tablet, "messageListView");
            _f.WaitUntil(() => list.Items.Count > 0, "list");
            _f.Run(() => list.Items[0].Selected = true);
            _f.Press(() => TabletFixture.Call(tablet, "editMesageToolStripMenuItem_Click", null, EventArgs.Empty));
            MessageEditorContainerForm ed2 = _f.WaitForm<MessageEditorContainerForm>();
            Thread.Sleep(3000);
            Shot("e4-edit");
            var editor2 = TabletFixture.Field<NorleRio.Orion.UI.MessageEditorForm>(ed2, "_editor");
            _f.Run(() => { var doc = editor2.GetDocument(); foreach (var p in doc.PrintersData) foreach (var h in p.PrintheadData) foreach (var el in h.GetElementList()) { _out.WriteLine("element " + el.GetType().Name + " " + el.Data); if (el is TextElementModel) el.Data = "EDITED 456"; } });
            _f.Run(() => TabletFixture.Call(ed2, "ribbonButton_File_Save_Click", null, EventArgs.Empty));
            Thread.Sleep(3000);
            _f.Run(() => ed2.Close());
            _out.WriteLine("prompts " + string.Join(" | ", _f.Prompts));
            using (var z = System.IO.Compression.ZipFile.OpenRead(onPrinter)) using (var r = new System.IO.StreamReader(z.GetEntry("message.xml").Open())) _out.WriteLine("printer copy has EDITED: " + r.ReadToEnd().Contains("EDITED 456"));
        }
    }
}
