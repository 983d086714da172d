/*
 * Lets an administrator pick which advanced features an operator may use, working on a list of
 * enabled features. SetData turns a stored string of disabled features into that enabled list
 * before the dialog is shown. On Load, each feature in UserModel.OperatorModeAdvancedFeatureList
 * becomes a check-box item, and the stored selection is applied. Check changes keep the three
 * printhead features dependent on the previous-print-mode feature. OK copies the checked items
 * back, and GetData turns the result into a disabled-feature string again.
 */
#define DEBUG_ON

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.UI
{
    public partial class OperatorModeUserFeatureForm : OrionFormBase
    {
        /// <summary>
        /// Enabled (allowed) features, not disabled ones; written by SetData and by OK, read when
        /// the check boxes are filled and by GetData.
        /// </summary>
        private List<UserFeatureEnum> _userFeatureList = new List<UserFeatureEnum>();

        public OperatorModeUserFeatureForm()
        {
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Takes the complement of the disabled list within the advanced list: with advanced
        /// {A,B,C} and disabled {B}, the enabled list is {A,C}. Disabled entries outside the
        /// advanced list are dropped here, so they are absent from GetData's result.
        /// </summary>
        public void SetData(string disabledFeatures)
        {
            // All advanced features except the disabled ones are enabled for operator
            IList<UserFeatureEnum> disabledFeatureList = UserModel.ParseUserFeatureString(disabledFeatures);
            List<UserFeatureEnum> featureList = new List<UserFeatureEnum>();
            foreach (UserFeatureEnum feature in UserModel.OperatorModeAdvancedFeatureList)
            {
                if (disabledFeatureList.IndexOf(feature) < 0) featureList.Add(feature);
            }
            SetData(featureList);
        }

        /// <summary>
        /// Inverse of SetData(string): with advanced {A,B,C} and checked {C}, the disabled list is
        /// {A,B}. Until OK succeeds, this reflects the list given to SetData, not the on-screen
        /// check boxes.
        /// </summary>
        public string GetData()
        {
            // All advanced features that are not selected are disabled for operator
            List<UserFeatureEnum> disabledFeatureList = new List<UserFeatureEnum>();
            foreach (UserFeatureEnum feature in UserModel.OperatorModeAdvancedFeatureList)
            {
                if (_userFeatureList.IndexOf(feature) < 0) disabledFeatureList.Add(feature);
            }
            return UserModel.GenerateUserFeatureString(disabledFeatureList.ToArray());
        }

        /// <summary>
        /// Refills the existing list rather than replacing it, so the field keeps one instance for
        /// the form's lifetime.
        /// </summary>
        private void SetData(IList<UserFeatureEnum> features)
        {
            _userFeatureList.Clear();
            _userFeatureList.AddRange(features);
        }

        #endregion

        #region Events

        private void OperatorModeUserFeatureForm_Load(object sender, EventArgs e)
        {
            InitializeUI();
            SetUIData();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void selectAllButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in featureListView.Items)
            {
                item.Checked = true;
            }
        }

        private void selectNoneButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in featureListView.Items)
            {
                item.Checked = false;
            }
        }

        /// <summary>
        /// Unchecking previous print mode unchecks and greys the three printhead items. Checking it
        /// restores their colour from the print-mode item. Checking any printhead item turns
        /// previous print mode back on, so a printhead feature is never left checked without it.
        /// </summary>
        private void featureListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (e.Item != null)
            {
                UserFeatureEnum curUserFeature = (UserFeatureEnum)e.Item.Tag;
                UserFeatureEnum[] printHeadFeatures = new UserFeatureEnum[]
                {
                    UserFeatureEnum.ACCESS_PRINTHEAD_WAVEFORM,
                    UserFeatureEnum.ACCESS_PRINTHEAD_TEMPERATURE,
                    UserFeatureEnum.ACCESS_PRINTHEAD_VOLTAGE
                };
                if (curUserFeature == UserFeatureEnum.ACCESS_PREVIOUS_PRINT_MODE)
                {
                    foreach (ListViewItem item in featureListView.Items)
                    {
                        if (Array.IndexOf(printHeadFeatures, (UserFeatureEnum)item.Tag) >= 0)
                        {
                            if (e.Item.Checked)
                            {
                                item.ForeColor = e.Item.ForeColor;
                            }
                            else
                            {
                                // Greying is only visual; the item can still be checked, and doing
                                // so re-checks previous print mode through the branch below.
                                item.Checked = false;
                                item.ForeColor = Color.Gray;
                            }
                        }
                    }
                }
                else if (Array.IndexOf(printHeadFeatures, curUserFeature) >= 0 && e.Item.Checked)
                {
                    // The !item.Checked test avoids setting Checked on an item that is already
                    // checked.
                    foreach (ListViewItem item in featureListView.Items)
                    {
                        if ((UserFeatureEnum)item.Tag == UserFeatureEnum.ACCESS_PREVIOUS_PRINT_MODE && !item.Checked)
                        {
                            item.Checked = true;
                        }
                    }
                }
            }

            // Runs for every check change, including those made by the dependency rule and the
            // select buttons, so the buttons stay in step.
            UpdateUIControlStatus();
        }

        #endregion

        #region Private Methods

        private void InitializeUI()
        {
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");

            LoadFeatureList();
        }

        private void LoadFeatureList()
        {
            List<UserFeatureEnum> list = new List<UserFeatureEnum>();
            list.AddRange(UserModel.OperatorModeAdvancedFeatureList);

            featureListView.Items.Clear();
            foreach (UserFeatureEnum feature in list)
            {
                ListViewItem item = new ListViewItem();
                item.Text = UserModel.GetUserFeatureDescription(feature);
                item.Tag = feature;
                featureListView.Items.Add(item);
            }
        }

        private IList<UserFeatureEnum> GetUIData_SelectedFeatures()
        {
            List<UserFeatureEnum> selectedFeatures = new List<UserFeatureEnum>();
            foreach (ListViewItem item in featureListView.CheckedItems)
            {
                selectedFeatures.Add((UserFeatureEnum)item.Tag);
            }

            return selectedFeatures;
        }

        /// <summary>
        /// A null list checks every item. Any exception while applying the selection is swallowed,
        /// leaving the items as they are.
        /// </summary>
        private void SetUIData_SelectedFeatures(IList<UserFeatureEnum> selectedFeatures)
        {
            try
            {
                foreach (ListViewItem item in featureListView.Items)
                {
                    item.Checked = selectedFeatures == null ? true : selectedFeatures.IndexOf((UserFeatureEnum)item.Tag) >= 0;
                }
            }
            catch { }
        }

        /// <summary>
        /// With an empty list both buttons are disabled, since 0 &lt; 0 and 0 &gt; 0 are both
        /// false.
        /// </summary>
        private void UpdateUIControlStatus()
        {
            selectAllButton.Enabled = featureListView.CheckedItems.Count < featureListView.Items.Count;
            selectNoneButton.Enabled = featureListView.CheckedItems.Count > 0;
        }

        /// <summary>
        /// The items must exist before their check state is set from _userFeatureList, and the
        /// buttons are updated last from the resulting check state.
        /// </summary>
        private void SetUIData()
        {
            LoadFeatureList();

            SetUIData_SelectedFeatures(this._userFeatureList);

            UpdateUIControlStatus();
        }

        /// <summary>
        /// On failure the message is shown if displayError is set, and false keeps the dialog open.
        /// </summary>
        private bool GetUIData(bool displayError)
        {
            Control failedControl = null;
            try
            {
                this._userFeatureList.Clear();
                this._userFeatureList.AddRange(GetUIData_SelectedFeatures());

                return true;
            }
            catch (Exception exp)
            {
                if (displayError)
                    GeneralUtility.ShowError(this, exp.Message);
                if (failedControl != null && failedControl.CanFocus)
                    failedControl.Focus();

                return false;
            }
        }
        #endregion
    }
}
