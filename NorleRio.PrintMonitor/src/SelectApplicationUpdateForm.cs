/*
 * Lets the user choose one update from a list and hands back the local file of that update.
 * SetData must run before the form loads, because Load builds one list row per stored update and
 * keeps the model in the row's Tag. OK reads the selected row's LocalFilename into _selectedFile,
 * which GetData returns after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using NorleRio.PrintMonitor.Model;

namespace NorleRio.PrintMonitor
{
    /// <summary>
    /// Chooses which of several downloaded application updates to install; GetData returns its
    /// local file.
    /// </summary>
    public partial class SelectApplicationUpdateForm : FormBase
    {
        private List<ProductItemUpdateDataModel> _updates = new List<ProductItemUpdateDataModel>();
        /// <summary>
        /// Stays empty on Cancel.
        /// </summary>
        private string _selectedFile = string.Empty;

        public SelectApplicationUpdateForm()
        {
            InitializeComponent();
        }

        public void SetData(List<ProductItemUpdateDataModel> updates)
        {
            // Copies the items, so later changes to the caller's list don't reach the form.
            _updates.Clear();
            _updates.AddRange(updates);
        }

        public string GetData()
        {
            return _selectedFile;
        }

        private void SelectApplicationUpdateForm_Load(object sender, EventArgs e)
        {
            updatesListView.Items.Clear();
            foreach (ProductItemUpdateDataModel update in _updates)
            {
                ListViewItem item = updatesListView.Items.Add(update.Id);
                item.SubItems.Add(update.Version);
                // MinValue shows as a blank cell; other dates use the culture's short date format.
                item.SubItems.Add(update.ReleaseDateTime == DateTime.MinValue ? string.Empty : update.ReleaseDateTime.ToString("d"));
                item.Tag = update;
            }
            if (updatesListView.Items.Count > 0)
            {
                // The first row is preselected so that OK, which is also the accept button, works
                // at once.
                updatesListView.Items[0].Selected = true;
            }
            GeneralUtility.AutoResizeListViewColumns(updatesListView, 0);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // With no row selected, OK does nothing and the dialog stays open.
            if (updatesListView.SelectedItems.Count == 0)
            {
                return;
            }
            _selectedFile = ((ProductItemUpdateDataModel)updatesListView.SelectedItems[0].Tag).LocalFilename;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
