/*
 * Lets the user pick records from a data source in a dialog and reports the picks as a 1-based
 * range string such as "1-3,5". The caller passes the data source and the mode through SetData
 * before showing the form. When the form is shown, the Shown handler loads the columns and rows
 * into a read-only grid, which is where the data is read from. After the dialog closes, the caller
 * reads the selection through GetSelectedRecords and GetTotalSelectedRecords. In single-pick mode
 * the grid allows only one selected row and the select-all box is hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.UIAutoDataServer
{
    public class AutoDataServerRecordSelector : OrionFormBase
    {
        private Button button_Cancel;
        private Button button_OK;
        private DataGridView dataGridView_DatabaseTable;
        private CheckBox checkBox_SelectAllRecords;
        private Label label_Loading;
        /// <summary>
        /// Set by SetData and read by the Shown handler; if SetData was never called, the load
        /// fails inside the try block and an error message is shown instead of rows.
        /// </summary>
        private DataSourceModel _DataSource;

        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AutoDataServerRecordSelector));
            this.button_Cancel = new Button();
            this.button_OK = new Button();
            this.dataGridView_DatabaseTable = new DataGridView();
            this.checkBox_SelectAllRecords = new CheckBox();
            this.label_Loading = new Label();
            ((ISupportInitialize)(this.dataGridView_DatabaseTable)).BeginInit();
            this.SuspendLayout();
            // 
            // button_Cancel
            // 
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // button_OK
            // 
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.DialogResult = DialogResult.OK;
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // dataGridView_DatabaseTable
            // 
            this.dataGridView_DatabaseTable.AllowUserToAddRows = false;
            this.dataGridView_DatabaseTable.AllowUserToDeleteRows = false;
            this.dataGridView_DatabaseTable.AllowUserToResizeColumns = false;
            this.dataGridView_DatabaseTable.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGridView_DatabaseTable, "dataGridView_DatabaseTable");
            this.dataGridView_DatabaseTable.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView_DatabaseTable.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView_DatabaseTable.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            this.dataGridView_DatabaseTable.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dataGridView_DatabaseTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_DatabaseTable.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dataGridView_DatabaseTable.EnableHeadersVisualStyles = false;
            this.dataGridView_DatabaseTable.Name = "dataGridView_DatabaseTable";
            this.dataGridView_DatabaseTable.ReadOnly = true;
            this.dataGridView_DatabaseTable.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dataGridView_DatabaseTable.RowHeadersVisible = false;
            this.dataGridView_DatabaseTable.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView_DatabaseTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_DatabaseTable.ShowCellErrors = false;
            this.dataGridView_DatabaseTable.ShowCellToolTips = false;
            this.dataGridView_DatabaseTable.DataError += new DataGridViewDataErrorEventHandler(this.dataGridView_DatabaseTable_DataError);
            // 
            // checkBox_SelectAllRecords
            // 
            resources.ApplyResources(this.checkBox_SelectAllRecords, "checkBox_SelectAllRecords");
            this.checkBox_SelectAllRecords.Name = "checkBox_SelectAllRecords";
            this.checkBox_SelectAllRecords.UseVisualStyleBackColor = true;
            this.checkBox_SelectAllRecords.CheckedChanged += new EventHandler(this.checkBox_SelectAllRecords_CheckedChanged);
            // 
            // label_Loading
            // 
            resources.ApplyResources(this.label_Loading, "label_Loading");
            this.label_Loading.Name = "label_Loading";
            // 
            // AutoDataServerRecordSelector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.label_Loading);
            this.Controls.Add(this.checkBox_SelectAllRecords);
            this.Controls.Add(this.dataGridView_DatabaseTable);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoDataServerRecordSelector";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new EventHandler(this.AutoDataServerRecordSelector_Shown);
            ((ISupportInitialize)(this.dataGridView_DatabaseTable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 初始化变量
        /// </summary>
        private bool _bTemplateOneShotMode = false;
        /// <summary>
        /// 构造函数
        /// </summary>
        public AutoDataServerRecordSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="dataSource">数据源</param>
        /// <param name="bTemplateOneShotMode">单选模式</param>
        public void SetData(DataSourceModel dataSource, bool bTemplateOneShotMode)
        {
            //初始化变量
            _DataSource = dataSource;
            _bTemplateOneShotMode = bTemplateOneShotMode;
        }

        private void AutoDataServerRecordSelector_Shown(object sender, EventArgs e)
        {
            //在对话框显示之前再绑定数据库记录列表，以防数据库连接失败时列表为空
            try
            {
                //界面变量
                this.Cursor = Cursors.WaitCursor;
                // Update and DoEvents let the wait cursor and the loading label paint before the
                // blocking database read starts.
                this.Update();
                //显示数据
                dataGridView_DatabaseTable.Visible = false;
                label_Loading.Visible = true;
                Application.DoEvents();
                //设置单选模式
                dataGridView_DatabaseTable.MultiSelect = !_bTemplateOneShotMode;
                checkBox_SelectAllRecords.Visible = !_bTemplateOneShotMode;
                //关闭自动调整 禁用自动适应 加快显示速度 大数据量显示更明显
                dataGridView_DatabaseTable.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                dataGridView_DatabaseTable.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;


                //从DataSource获取数据操作对象
                using (DataSourceDBHelper dbDataSource = this._DataSource.GetDBHelper())
                {
                    XmlSetting infoXmlSetting = dbDataSource.GetTableColumns();

                    // The column info read from the helper is stored back on the data source model
                    // before the rows are fetched.
                    this._DataSource.SetColumnsInfo(infoXmlSetting);


                    // The helper is disposed at the end of the using block, after the table has
                    // been bound to the grid.
                    dataGridView_DatabaseTable.DataSource =   dbDataSource.GetDataSourceDataTable(null, 0);

                }
                //禁用所有列的排序功能
                for (int i = 0; i < dataGridView_DatabaseTable.Columns.Count; i++)
                {
                    // Sorting stays off so that row positions, which GetSelectedRecords turns into
                    // record numbers, follow the order the rows were loaded in.
                    dataGridView_DatabaseTable.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                }



            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("AUTODATA_SERVER_ERROR_GETDATA", ex.Message), null);
            }
            finally
            {
                //显示列表界面或者显示错误信息
                dataGridView_DatabaseTable.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                dataGridView_DatabaseTable.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
                // Clears any selection made while binding, so nothing is picked until the user
                // clicks.
                dataGridView_DatabaseTable.ClearSelection();
                label_Loading.Visible = false;
                dataGridView_DatabaseTable.Visible = true;
                //刷新界面
                this.Cursor = Cursors.Default;
                this.Update();
            }
        }

        /// <summary>
        /// Having a handler at all stops DataGridView from showing its default error dialog;
        /// leaving the body empty discards the error silently.
        /// </summary>
        private void dataGridView_DatabaseTable_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            //不响应任何错误信息 例如不显示神通数据源连接超时错误
        }

        /// <summary>
        /// Checking selects every row and unchecking clears them all; the box is only visible in
        /// multi-select mode.
        /// </summary>
        private void checkBox_SelectAllRecords_CheckedChanged(object sender, EventArgs e)
        {
            //全部选定/全部取消选定
            if (checkBox_SelectAllRecords.Checked)
            {
                //全部选定
                dataGridView_DatabaseTable.SelectAll();
            }
            else
            {
                //全部取消选定
                dataGridView_DatabaseTable.ClearSelection();
            }
        }

        /// <summary>
        /// Builds a 1-based range string from the selected rows. No rows gives "". All N rows gives
        /// "1-N". Otherwise indices are sorted and runs of consecutive rows collapse into "a-b".
        /// For example, indices 0,1,2,4 give "1", then "-" at index 1, then "3" when the run ends
        /// at index 2, then ",5", so the result is "1-3,5".
        /// </summary>
        public string GetSelectedRecords()
        {
            //获取列表中所选中的记录
            DataGridViewSelectedRowCollection rows = dataGridView_DatabaseTable.SelectedRows;
            StringBuilder strSelectedRecords = new StringBuilder();

            //判断记录个数
            if (rows.Count == 0)
            {
                return strSelectedRecords.ToString();
            }
            else if (rows.Count == dataGridView_DatabaseTable.Rows.Count)
            {
                //判断是否全部打印
                strSelectedRecords.Append(string.Format("1-{0}", dataGridView_DatabaseTable.Rows.Count.ToString()));
                return strSelectedRecords.ToString();
            }
            else
            {
                //获取非全部打印的字符串
                bool bBetween = false;
                List<int> rowIndexes = new List<int>();
                for (int i = 0; i < rows.Count; i++)
                {
                    // SelectedRows comes back in no guaranteed order, which is why the indices are
                    // sorted before the scan.
                    rowIndexes.Add(dataGridView_DatabaseTable.SelectedRows[i].Index);
                }
                rowIndexes = rowIndexes.OrderBy(i => i).ToList();
                for (int i = 0; i < rowIndexes.Count; i++)
                {
                    if (i == 0)
                    {
                        strSelectedRecords.Append((rowIndexes[i] + 1).ToString());
                    }
                    else
                    {
                        // The first consecutive step opens a run by writing "-"; later steps
                        // inside the same run add nothing.
                        if (rowIndexes[i] == rowIndexes[i - 1] + 1)
                        {
                            if (!bBetween)
                            {
                                strSelectedRecords.Append("-");
                                bBetween = true;
                            }
                        }
                        else
                        {
                            strSelectedRecords.Append(string.Format(",{0}", (rowIndexes[i] + 1).ToString()));
                        }

                        if (bBetween)
                        {
                            // A run is closed by writing its last number, either at the end of the
                            // list or when the next index breaks the sequence.
                            if (i == rowIndexes.Count - 1)
                            {
                                strSelectedRecords.Append((rowIndexes[i] + 1).ToString());
                                bBetween = false;
                            }
                            else
                            {
                                if (rowIndexes[i + 1] != rowIndexes[i] + 1)
                                {
                                    strSelectedRecords.Append((rowIndexes[i] + 1).ToString());
                                    bBetween = false;
                                }
                            }
                        }
                    }
                }
                return strSelectedRecords.ToString();
            }
        }

        /// <summary>
        /// Returns the number of selected rows, which is 0 when nothing is selected and at most 1
        /// in single-pick mode.
        /// </summary>
        public int GetTotalSelectedRecords()
        {
            //获取列表中所选中的记录
            int count = dataGridView_DatabaseTable.SelectedRows.Count;

            return count;
        }
    }
}
