/*
 * Finds the Orion update packages already on disk and lets the user pick one to install. The
 * static GetAvailableUpdates reads the updates folder's version file, takes the release entry and,
 * when asked, the test entry, and keeps only those that pass its filters. The caller hands that
 * list to SetData before showing the dialog. The Load handler builds one row per update in list
 * order, and after an OK result GetData returns the chosen package's local file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion
{
    /// <summary>
    /// Lists the downloaded Orion updates (release and, if shown, test version) and returns the
    /// local file of the one the user picks. GetAvailableUpdates finds them in the local Version.xml
    /// of the updates folder, where the update check records each downloaded package.
    /// </summary>
    public partial class SelectOrionUpdateForm : OrionFormBase
    {
        /// <summary>
        /// Rows are added in this list's order, so a ListView row index is also the index of its
        /// update here, which okButton_Click relies on.
        /// </summary>
        List<ProductItemUpdateDataModel> _updates = new List<ProductItemUpdateDataModel>();
        /// <summary>
        /// Stays empty unless OK was taken with a row selected, so the dialog result has to be
        /// checked before GetData is used.
        /// </summary>
        string _selectedFile = string.Empty;

        public SelectOrionUpdateForm()
        {
            InitializeComponent();
        }

        public void SetData(List<ProductItemUpdateDataModel> updates)
        {
            // Replaces rather than appends; it has to run before the form loads, because the Load
            // handler is where the rows are built from this list.
            _updates.Clear();
            _updates.AddRange(updates);
        }

        public string GetData()
        {
            return _selectedFile;
        }

        /// <summary>
        /// Downloaded Orion packages newer than currentVersion whose file exists and matches its MD5.
        /// </summary>
        public static List<ProductItemUpdateDataModel> GetAvailableUpdates(bool includeTestVersion, string currentVersion)
        {
            List<ProductItemUpdateDataModel> updates = new List<ProductItemUpdateDataModel>();

            ProductVersionDataModel versionData = new ProductVersionDataModel();
            string versionXmlFile = ProductVersionDataModel.GetVersionXmlFile();
            // Without the file, versionData is never loaded and no exception is raised here.
            if (File.Exists(versionXmlFile))
            {
                versionData.LoadData(versionXmlFile, null, false);
            }

            List<string> ids = new List<string>() { ProductVersionDataModel.SOFTWAREID_ORION };
            if (includeTestVersion)
                ids.Add(ProductVersionDataModel.SOFTWAREID_ORIONTEST);

            foreach (string id in ids)
            {
                ProductItemUpdateDataModel update = new ProductItemUpdateDataModel(id);
                // The release entry shows its id as its description; the test entry gets a
                // localized text instead.
                update.Description = (id == ProductVersionDataModel.SOFTWAREID_ORION) ? id : ThisUtils.GetResourceString("CHECKUPDATE_ITEMDESC_ORIONTEST");
                update.DetailedVersionData = versionData.GetProductItemVersionData(id);

                // Filters run in turn: no entry or no local file, then a version not newer than
                // currentVersion (a result of 0 drops equal versions too), then a recorded MD5
                // that differs from the file's hash, ignoring case. An empty MD5 skips the hash
                // check.
                if (update.DetailedVersionData == null || !update.UpdateFileExists())
                    continue;
                if (GeneralUtility.CompareVersionString(update.Version, currentVersion) <= 0)
                    continue;
                if (!string.IsNullOrEmpty(update.MD5) && !update.MD5.Equals(GeneralUtility.CreateMD5ForFile(update.LocalFilename), StringComparison.OrdinalIgnoreCase))
                    continue;

                updates.Add(update);
            }

            return updates;
        }

        void SelectOrionUpdateForm_Load(object sender, EventArgs e)
        {
            updatesListView.Items.Clear();
            foreach (ProductItemUpdateDataModel update in _updates)
            {
                // The release date is shown as year/month/day and 24-hour time.
                ListViewItem item = new ListViewItem(new string[] { update.Description, update.Version, update.ReleaseDateTime.ToString("yyyy/MM/dd HH:mm") });
                updatesListView.Items.Add(item);
            }
            // Preselecting the first row lets OK or Enter accept at once; with no rows nothing is
            // selected and OK does nothing.
            if (updatesListView.Items.Count > 0)
                updatesListView.Items[0].Selected = true;
            GeneralUtility.AutoResizeListViewColumns(updatesListView, 0);
        }

        void okButton_Click(object sender, EventArgs e)
        {
            if (updatesListView.SelectedIndices.Count == 0)
                return;
            // MultiSelect is off, so index 0 is the only selection; a double-click on the list
            // also lands here.
            _selectedFile = _updates[updatesListView.SelectedIndices[0]].LocalFilename;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
