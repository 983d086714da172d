/*
 * Shows rows of one data source and passes the chosen row to a printer data as preview values.
 * Initialize supplies the data source, message, printer data and view before the form loads.
 * LoadData reads column info and a capped number of rows, then ApplyFilter binds them through the
 * data source's preview filter. SelectPreviewRow reselects the row matching the printer data's
 * current preview, falling back to the first row. Selection changes write that row as XML into
 * PreviewData. The _loading flag keeps rebinding from writing a row the user did not pick.
 */
using System;
using System.Data;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Database field preview of a message (one window per data source, kept by MessageEditorForm): lists the
    /// data source's rows (up to the DBPreviewRowCount setting, through the data source's preview filter) and puts the
    /// selected row into the printer data's PreviewData, which the editor shows in its database elements.
    /// </summary>
    public partial class DBDataPreviewForm : OrionFormBase
    {
        private DataSourceModel _dataSource = null;
        private MessageModel _message = null;
        private MessageModel.PrinterData _printerData = null;
        private MessageViewChildForm _messageView = null;
        private XmlSetting _columns = null;
        private DataTable _dataTable = null;
        /// <summary>
        /// True while the grid is being rebound, so SelectionChanged ignores selections made by
        /// binding.
        /// </summary>
        private bool _loading = false;

        public DBDataPreviewForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must run before Load, because Load reads the data source's Table.
        /// </summary>
        public void Initialize(DataSourceModel dataSource, MessageModel message, MessageModel.PrinterData printerData,
            MessageViewChildForm messageView)
        {
            _dataSource = dataSource;
            _message = message;
            _printerData = printerData;
            _messageView = messageView;
        }

        private void DBDataPreviewForm_Load(object sender, EventArgs e)
        {
            // The table name is appended to the designer's title.
            Text = Text + " - " + _dataSource.Table;
            LoadData();
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        private void filterButton_Click(object sender, EventArgs e)
        {
            using (DBDataPreviewFilterForm form = new DBDataPreviewFilterForm())
            {
                if (form.SelectDataUI(this, _columns, _dataSource.PreviewFilter))
                {
                    // A null or non-string result becomes an empty filter, which shows every
                    // loaded row.
                    _dataSource.PreviewFilter = form.GetData() as string ?? string.Empty;
                    // the filter is kept with the printer's data source
                    _printerData.DataSource = _dataSource;
                    ApplyFilter();
                }
            }
        }

        private void LoadData()
        {
            _loading = true;
            try
            {
                // Column info is refreshed on each load and handed to the filter dialog.
                _columns = _dataSource.GetColumnsInfo(true);
                using (DataSourceDBHelper helper = _dataSource.GetDBHelper())
                {
                    // The row count is capped by the setting, and the filter is applied later to
                    // the loaded rows only. A filter can therefore show fewer rows than the cap,
                    // but never rows beyond it.
                    _dataTable = helper.GetDataSourceDataTable(null, Host.Settings.DBPreviewRowCount);
                }
            }
            catch (Exception ex)
            {
                // With no table, ApplyFilter binds a null view and the grid empties.
                _dataTable = null;
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("DBFIELDPREVIEW_ERROR_GETDATA") + "\n" + ex.Message);
            }
            finally
            {
                _loading = false;
            }
            ApplyFilter();
        }

        private void ApplyFilter()
        {
            _loading = true;
            string filter = _dataSource.PreviewFilter;
            filterLabel.Text = filter;
            try
            {
                DataView view = null;
                if (_dataTable != null)
                {
                    view = new DataView(_dataTable);
                    // A filter expression that DataView cannot parse throws here and is handled
                    // below.
                    view.RowFilter = filter;
                }
                dataGridView.DataSource = view;
            }
            catch (Exception ex)
            {
                // Falls back to all loaded rows, while the label still shows the failing filter.
                dataGridView.DataSource = (_dataTable != null) ? new DataView(_dataTable) : null;
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("DBFIELDPREVIEW_ERROR_DATAERROR") + "\n" + ex.Message);
            }
            finally
            {
                _loading = false;
            }
            // Counts grid rows after filtering.
            rowCountLabel.Text = dataGridView.Rows.Count.ToString();
            SelectPreviewRow();
        }

        /// <summary>
        /// Selects the row that the printer data previews now, else the first row.
        /// </summary>
        private void SelectPreviewRow()
        {
            PropertyList previewData = _printerData.PreviewDataList;
            // Example: if the stored preview matches row 4, row 4 is selected; with no match, row
            // 0; with an empty grid, nothing.
            int select = dataGridView.Rows.Count > 0 ? 0 : -1;
            if (previewData != null)
            {
                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    // Compares the stored preview properties with the row's text values built by
                    // GetRowData.
                    if (previewData.ContainsSameProperties(GetRowData(row)))
                    {
                        select = row.Index;
                        break;
                    }
                }
            }
            if (select >= 0)
            {
                dataGridView.ClearSelection();
                dataGridView.Rows[select].Selected = true;
                dataGridView.CurrentCell = dataGridView.Rows[select].Cells[0];
            }
            // Called directly, now that _loading is false, so PreviewData is synced even when the
            // selection itself did not change.
            dataGridView_SelectionChanged(this, EventArgs.Empty);
        }

        private PropertyList GetRowData(DataGridViewRow row)
        {
            PropertyList data = new PropertyList("previewdata");
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                object value = row.Cells[column.Index].Value;
                // Keys are the bound column names. Null and DBNull become empty strings, and other
                // values use ToString, so 3 becomes "3".
                data.SetProperty(column.DataPropertyName, (value == null || value == DBNull.Value) ? string.Empty : value.ToString());
            }
            return data;
        }

        private void dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (_loading || dataGridView.SelectedRows.Count == 0)
                return;
            // MultiSelect is off, so the first selected row is the only one.
            string previewData = GetRowData(dataGridView.SelectedRows[0]).SaveXml();
            // Assigning only on a difference avoids rewriting PreviewData when the same row is
            // reselected.
            if (previewData != _printerData.PreviewData)
                _printerData.PreviewData = previewData;
        }
    }
}
