/*
 * Runs the message editor against the shared database and printer. Each test creates a message
 * with one text element, opens the printer data-source dialog with a chosen type, fills its
 * private controls and calls its click handlers by name, then binds the element to a column and
 * checks the preview rows. Actions that open a modal form go through _orion.Press and are followed
 * by WaitForm or WaitUntil, while the rest go through _orion.Run. Prompts shown along the way are
 * collected in _orion.Prompts, which the tests use both in failure messages and to check error
 * text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using Xunit;

namespace NorleRio.Orion.DataSource.Tests
{
    /// <summary>
    /// The collection shares one DatabaseFixture, while OrionFixture is shared by the tests of this
    /// class.
    /// </summary>
    [Collection("Database")]
    public class MessageFieldTests : IClassFixture<OrionFixture>
    {
        private readonly DatabaseFixture _db;
        private readonly OrionFixture _orion;

        public MessageFieldTests(DatabaseFixture db, OrionFixture orion)
        {
            _db = db;
            _orion = orion;
        }

        /// <summary>A new message of the print station, opened in the editor, with one text element.</summary>
        private MessageEditorForm NewMessage(string name, out TextElementModel text)
        {
            TextElementModel element = null;
            MessageEditorForm editor = _orion.Run(() =>
            {
                // The newest open editor form is taken as the one CreateMessage just opened.
                Assert.True(((PrintNodesPanelChildForm)Host.PrintNodePanelInstance).CreateMessage(_orion.Station.Id, name));
                MessageEditorForm form = Application.OpenForms.OfType<MessageEditorForm>().Last();
                MessageModel.PrintheadData head = form.GetCurrentPrintheadData();
                element = new TextElementModel(head);
                element.SetFontData(Host.FontManagerInstance.CreateFontData(Host.FontManagerInstance.GetTrueTypeFont("DejaVu Sans"), 40));
                element.Data = "TEXT";
                // The element goes into the current print head, so its PrintheadData later leads
                // to the printer data that the data source is set on.
                head.AddElement(element, false);
                return form;
            });
            text = element;
            return editor;
        }

        /// <summary>The printer data-source dialog (ribbon Printer > Database) with the given type chosen.</summary>
        private DataSourceSelectorForm OpenSelector(MessageEditorForm editor, string type, out bool[] result)
        {
            // Both callers and the Press action share this array: index 1 holds what
            // ChangePrinterDataSource returned and index 0 turns true only after that, so callers
            // wait on index 0 before reading index 1.
            bool[] done = result = new bool[2];
            _orion.Press(() => { done[1] = editor.ChangePrinterDataSource(); done[0] = true; });
            DataSourceSelectorForm selector = _orion.WaitForm<DataSourceSelectorForm>();
            _orion.Run(() =>
            {
                ComboBox types = OrionFixture.Field<ComboBox>(selector, "databaseTypeComboBox");
                // The type is picked as the first item whose text contains the given word, such as
                // DSN or Text.
                types.SelectedItem = types.Items.Cast<object>().First(i => i.ToString().Contains(type));
            });
            return selector;
        }

        /// <summary>Types a DSN and the test user on the ODBC DSN page and lists the tables.</summary>
        private static void ListDsnTables(DataSourceSelectorForm selector, string dsnName)
        {
            // The page for the chosen type is kept in the selector's _collector field and is
            // itself a form.
            Form dsn = (Form)OrionFixture.Field<IDbConnectStringCollector>(selector, "_collector");
            OrionFixture.Field<ComboBox>(dsn, "dsnComboBox").Text = dsnName;
            OrionFixture.Field<TextBox>(dsn, "userIDTextBox").Text = "orion";
            OrionFixture.Field<TextBox>(dsn, "passwordTextBox").Text = "orion";
            // The handler is called directly with a null sender to list the tables of the typed
            // DSN.
            OrionFixture.Call(selector, "refreshTableButton_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void DsnColumnBoundToATextIsPreviewedAndSentToThePrinter()
        {
            TextElementModel text;
            MessageEditorForm editor = NewMessage("DbLabel", out text);
            bool[] result;
            DataSourceSelectorForm selector = OpenSelector(editor, "DSN", out result);
            _orion.Run(() =>
            {
                // The DSNs of the user's odbc.ini are offered.
                Form dsn = (Form)OrionFixture.Field<IDbConnectStringCollector>(selector, "_collector");
                // The fixture's DSN must be offered, which shows that the odbc.ini named by
                // ODBCINI was read.
                Assert.Contains(DatabaseFixture.Dsn, OrionFixture.Field<ComboBox>(dsn, "dsnComboBox").Items.Cast<string>());
                ListDsnTables(selector, DatabaseFixture.Dsn);
                // Tables are listed with their schema, so ds_items appears as public.ds_items.
                OrionFixture.Field<ComboBox>(selector, "tableComboBox").SelectedItem = "public.ds_items";
                OrionFixture.Call(selector, "okButton_Click", null, EventArgs.Empty);
            });
            _orion.WaitUntil(() => result[0], "the data source chosen");
            // The collected prompts form the failure message, so a refused source shows why.
            Assert.True(result[1], string.Join(" | ", _orion.Prompts));

            MessageModel.PrinterData printerData = text.PrintheadData.PrinterData;
            DataSourceModel dataSource = printerData.DataSource;
            _orion.Run(() => editor.SetElementDBField(new DataSourceColumnInfo(_orion.Printer, dataSource, dataSource.GetColumnsInfo(true).GetItem("code")), text));
            Assert.Equal(ElementTypeEnum.DatabaseField, text.ElementType);

            _orion.Run(() => editor.DatabaseFieldPreviewMode());
            DBDataPreviewForm preview = _orion.WaitForm<DBDataPreviewForm>();
            _orion.Run(() =>
            {
                DataGridView rows = OrionFixture.Field<DataGridView>(preview, "dataGridView");
                // All three fixture rows are listed; selecting index 1 makes its code B2 the
                // preview value of both the printer data and the element.
                Assert.Equal(3, rows.Rows.Count);
                rows.ClearSelection();
                rows.Rows[1].Selected = true;
            });
            Assert.Equal("B2", printerData.PreviewDataList.GetProperty("code"));
            Assert.Equal("B2", text.GetDisplayData(ElementDisplayFormatEnum.RealData));

            // Sent as PrintNodesPanelChildForm.SendMessageToPrinter sends it behind its licence check (the trial refuses):
            // the printer's message binds the element to the column of the data source; the DB message server gives each print its row.
            MessageModel message = editor.GetDocument();
            // The printer must be connected before the message can be sent.
            Assert.True(_orion.Run(() => Host.PrinterConnectionPanelInstance.ConnectToPrinter(_orion.Printer)), string.Join(" | ", _orion.Prompts));
            _orion.Press(() =>
            {
                message.Save();
                // The saved message's files are listed for the printer in a new temp folder, and
                // the monitor form is shown only when Initialize accepts them.
                PrinterCopyingFilesList files = new PrinterCopyingFilesList(new List<MessageModel> { message }, _orion.Printer);
                files.GenerateSendingToPrinterFileList(_orion.Printer.Id, PrintNodeManager.StorageAgent.CreateMessageTempFolder());
                using (SendMessagePrinterJobMonitorForm monitor = new SendMessagePrinterJobMonitorForm())
                    if (monitor.Initialize(new List<PrinterCopyingFilesList> { files }, message, null, null, false)) monitor.ShowUI(_orion.MainWindow);
            });
            string file = Path.Combine(_orion.StandIn.Printers[0].Folder, "messages", "DbLabel.orion");
            _orion.WaitUntil(() => File.Exists(file) && _orion.StandIn.Printers[0].LastBuiltMessage.StartsWith("DbLabel"), "the message built on the printer", 60);
            using (ZipArchive zip = ZipFile.OpenRead(file))
            using (StreamReader reader = new StreamReader(zip.GetEntry("message.xml").Open()))
            {
                string xml = reader.ReadToEnd();
                // The printer's copy keeps the binding, not a value: the element names the code
                // column and the source names its table.
                Assert.Contains("<prop name=\"Database Field\" value=\"code\" />", xml);
                Assert.Contains("<prop name=\"table\" value=\"public.ds_items\" />", xml);
            }
        }

        [Fact]
        public void RandomCodesWrittenFromTheTextPageBecomeTheTextSourceOfAField()
        {
            TextElementModel text;
            MessageEditorForm editor = NewMessage("CodeLabel", out text);
            bool[] result;
            DataSourceSelectorForm selector = OpenSelector(editor, "Text", out result);
            Form page = (Form)OrionFixture.Field<IDbConnectStringCollector>(selector, "_collector");
            _orion.Press(() => OrionFixture.Call(page, "genRandomCodeButton_Click", null, EventArgs.Empty));
            DBRandomCodeForm codes = _orion.WaitForm<DBRandomCodeForm>();
            _orion.Run(() =>
            {
                // Twenty codes with a fixed length of 3 and the format L-??? are expected to come
                // out as L- followed by three digits.
                OrionFixture.Field<NumericUpDown>(codes, "totalCodesNumericUpDown").Value = 20;
                OrionFixture.Field<NumericUpDown>(codes, "minCharCountNumericUpDown").Value = 3;
                OrionFixture.Field<NumericUpDown>(codes, "maxCharCountNumericUpDown").Value = 3;
                OrionFixture.Field<CheckBox>(codes, "ucaseCheckBox").Checked = false;
                OrionFixture.Field<TextBox>(codes, "outputFormatTextBox").Text = "L-???";
            });
            _orion.Press(() => OrionFixture.Call(codes, "okButton_Click", null, EventArgs.Empty));
            string file = Path.Combine(_db.Folder, "lot-codes.txt");
            // PickFile answers the file dialog with a path in the database fixture's temp folder.
            _orion.PickFile(file);
            _orion.WaitUntil(() => !codes.Visible, "the codes written");
            // The text page takes the written file as its source.
            Assert.Equal(file, _orion.Run(() => OrionFixture.Field<TextBox>(page, "fileNameTextBox").Text));

            _orion.Run(() => OrionFixture.Call(selector, "okButton_Click", null, EventArgs.Empty));
            _orion.WaitUntil(() => result[0], "the data source chosen");
            Assert.True(result[1], string.Join(" | ", _orion.Prompts));
            DataSourceModel dataSource = text.PrintheadData.PrinterData.DataSource;
            Assert.Equal(DBMSTypeEnum.Text, dataSource.DBMS);
            // The column of a text source is named F1.
            _orion.Run(() => editor.SetElementDBField(new DataSourceColumnInfo(_orion.Printer, dataSource, dataSource.GetColumnsInfo(true).GetItem("F1")), text));

            _orion.Run(() => editor.DatabaseFieldPreviewMode());
            DBDataPreviewForm preview = _orion.WaitForm<DBDataPreviewForm>();
            // A byte order mark at the start of a line is trimmed before the codes are compared.
            string[] lines = File.ReadAllLines(file).Select(l => l.TrimStart('\uFEFF')).ToArray();
            Assert.Equal(20, lines.Distinct().Count());
            Assert.All(lines, l => Assert.Matches("^L-[0-9]{3}$", l));
            _orion.Run(() =>
            {
                DataGridView rows = OrionFixture.Field<DataGridView>(preview, "dataGridView");
                Assert.Equal(20, rows.Rows.Count);
                rows.ClearSelection();
                rows.Rows[5].Selected = true;
            });
            Assert.Equal(lines[5], text.GetDisplayData(ElementDisplayFormatEnum.RealData));
        }

        [Fact]
        public void WrongDsnOrTableIsReportedAndKeepsTheDialogOpen()
        {
            TextElementModel text;
            MessageEditorForm editor = NewMessage("BadSource", out text);
            bool[] result;
            DataSourceSelectorForm selector = OpenSelector(editor, "DSN", out result);
            // Prompts are cleared so the counts below refer only to this test.
            _orion.Prompts.Clear();
            _orion.Run(() => ListDsnTables(selector, "no_such_dsn"));
            // An unknown DSN must give exactly one prompt, carrying the driver manager's "not
            // found" text.
            _orion.WaitUntil(() => _orion.Prompts.Count == 1, "the table list error");
            Assert.Contains("Data source name not found", _orion.Prompts[0]);

            _orion.Run(() =>
            {
                ListDsnTables(selector, DatabaseFixture.Dsn);
                // The table name is typed rather than chosen from the list, so OK fails when its
                // columns are read.
                OrionFixture.Field<ComboBox>(selector, "tableComboBox").Text = "public.no_such_table";
                OrionFixture.Call(selector, "okButton_Click", null, EventArgs.Empty);
            });
            _orion.WaitUntil(() => _orion.Prompts.Count == 2, "the column error");
            Assert.Contains("no_such_table", _orion.Prompts[1]);
            // The selector stays open after the error; closing it makes ChangePrinterDataSource
            // return false and leaves the printer data without a source.
            Assert.True(_orion.Run(() => selector.Visible));
            _orion.Run(() => selector.Close());
            _orion.WaitUntil(() => result[0], "the dialog closed");
            Assert.False(result[1]);
            Assert.Null(text.PrintheadData.PrinterData.DataSource);
        }
    }
}
