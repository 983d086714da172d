/*
 * A modal dialog that builds a new virtual printer record from a chosen printer type, printhead
 * type, head count and name. The caller opens it through AddDataUI and passes the PrinterManager
 * first. The Load handler fills the lists only when a manager is set, and the serial number is
 * built from that manager's printers. Picking a printer type reloads the compatible printheads,
 * and selecting the first of them raises the printhead handler, which sets the allowed head range,
 * the jet count and a new serial number. OK copies the choices into the record that GetData
 * returns.
 */
using System;
using System.Windows.Forms;

namespace NorleRio.PrintMonitor
{
    using Model;
    using Orion.Utility;
    using System.ComponentModel;
    public class VirtualPrinterEditorForm : FormBase
    {
        #region "Data Members"

        /// <summary>
        /// Created with default types and two heads; GetUIData overwrites the type, printhead,
        /// serial, head count and name when OK succeeds.
        /// </summary>
        private PrinterModel _data;
        /// <summary>
        /// Set only by AddDataUI from its first argument; while it is null the form opens with
        /// empty lists.
        /// </summary>
        private PrinterManager _printerManager;

        #endregion

        public VirtualPrinterEditorForm()
        {
            InitializeComponent();
            
            InitializeData();
        }

        private void PrinterEditorForm_Load(object sender, EventArgs e)
        {
            // Without a manager no list is loaded, so both combos stay empty and no printer can be
            // chosen.
            if (_printerManager == null)
            {
                return;
            }

            InitializeUI();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The dialog closes only when validation succeeds; otherwise it stays open with the
            // error shown.
            if (GetUIData(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void SetMaxHeadCountByPrinterPrintheadType(PrinterTypeModel printerType, PrintheadTypeModel printheadType)
        {
            // The range runs from 1 to the maximum for the pair, and when the maximum is also 1
            // the control is disabled because there is nothing to choose. NumericUpDown pulls its
            // Value down if the new maximum is below it.
            totalHeadsUpDown.Minimum = 1;

            totalHeadsUpDown.Maximum = PrinterModel.GetMaxHeadCount(printheadType, printerType);
            totalHeadsUpDown.Enabled = (totalHeadsUpDown.Minimum != totalHeadsUpDown.Maximum);
        }

        private void printerTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            PrinterTypeModel printerType = printerTypeCombo.SelectedItem as PrinterTypeModel;
            // No printhead is chosen yet, so the range is first set from the printer type alone;
            // LoadPrintheadTypeList then selects a printhead, whose handler sets it again.
            SetMaxHeadCountByPrinterPrintheadType(printerType, null);
            LoadPrintheadTypeList(printerType);
        }

        private void printheadTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            PrinterTypeModel printerType = printerTypeCombo.SelectedItem as PrinterTypeModel;
            PrintheadTypeModel printheadType = printheadTypeCombo.SelectedItem as PrintheadTypeModel;

            SetMaxHeadCountByPrinterPrintheadType(printerType, printheadType);

            // With an empty printhead list the jet count keeps its previous text.
            if (printheadType != null)
            {
                jetsTextBox.Text = printheadType.Jets.ToString();
            }

            // Recalculate the serial number.
            CreateVirtualPrinterSerialNo();
        }

        private void InitializeData()
        {
            _data = new VirtualPrinterModel();

            _data.PrinterType = Host.PrinterTypeManagerInstance.GetItem("CoPilot");
            _data.PrintheadType = Host.PrintheadTypeManagerInstance.GetItem("CPT500P");

            _data.Heads = 2;
        }

        private void InitializeUI()
        {
            // Serial numbers are limited to the longest length the printer type manager reports.
            serialNoTextBox.MaxLength = Host.PrinterTypeManagerInstance.GetMaxSNLength();

            // Starts the whole chain: selecting a printer type loads printheads, which fills the
            // head range, jets and serial number.
            LoadPrinterTypeList();

            GeneralUtility.SetNumericUpDownMaxLength(totalHeadsUpDown);
        }

        private void LoadPrinterTypeList()
        {
            printerTypeCombo.BeginUpdate();

            // The previous selection is remembered, so a reload keeps it if that type is still
            // enabled.
            PrinterTypeModel printerType = printerTypeCombo.SelectedItem as PrinterTypeModel;
            printerTypeCombo.Items.Clear();

            foreach (PrinterTypeModel pt in Host.PrinterTypeManagerInstance.PrinterTypes)
            {
                if (pt.Enabled)
                {
                    printerTypeCombo.Items.Add(pt);
                }
            }

            if (printerType != null)
            {
                printerTypeCombo.SelectedItem = printerType;
            }

            // On the first load there is no previous selection, so the first enabled type is
            // picked.
            if ((printerTypeCombo.SelectedItem == null) && (printerTypeCombo.Items.Count > 0))
            {
                printerTypeCombo.SelectedIndex = 0;
            }

            // Disabled when there is only one type or none to choose from.
            printerTypeCombo.Enabled = (printerTypeCombo.Items.Count > 1);

            printerTypeCombo.EndUpdate();
        }

        private void LoadPrintheadTypeList(PrinterTypeModel printerType)
        {
            printheadTypeCombo.BeginUpdate();
            printheadTypeCombo.Items.Clear();
            
            if (printerType != null)
            {
                string[] ids = printerType.CompatiblePrintheadTypes;
                foreach (string id in ids)
                {
                    // Ids the printhead manager doesn't know are skipped.
                    PrintheadTypeModel printheadType = Host.PrintheadTypeManagerInstance.GetItem(id);
                    if (printheadType == null)
                    {
                        continue;
                    }

                    //  Hide all printheads that has a new id alias
                    if (string.IsNullOrEmpty(printheadType.NewId))
                    {
                        printheadTypeCombo.Items.Add(printheadType);
                    }
                }

                if (printheadTypeCombo.Items.Count > 0)
                {
                    // Clear left no selection, so this change raises the printhead handler.
                    printheadTypeCombo.SelectedIndex = 0;
                }
            }
            if (printheadTypeCombo.Items.Count == 0)
            {
                // Clears any text left from the previous list.
                printheadTypeCombo.Text = string.Empty;
            }
            printheadTypeCombo.Enabled = (printheadTypeCombo.Items.Count > 1);
            printheadTypeCombo.EndUpdate();
            // OK is usable only when both a printer type and a printhead are selected.
            okButton.Enabled = (printerType != null) && (printheadTypeCombo.SelectedItem != null);
        }

        private void CreateVirtualPrinterSerialNo()
        {
            PrintheadTypeModel printheadType = printheadTypeCombo.SelectedItem as PrintheadTypeModel;
            PrinterTypeModel printerType = printerTypeCombo.SelectedItem as PrinterTypeModel;

            // Skipped while the serial box has focus, so text there is not replaced.
            if ((printerType != null) && (printheadType != null) && !serialNoTextBox.Focused)
            {
                // Built from both selected types and the manager's current printers.
                string sn = PrinterTypeManager.CreateVirtualPrinterSerialNo(printerType, printheadType, _printerManager.Printers);

                serialNoTextBox.Text = sn;
            }
        }

        private bool GetUIData(bool displayError)
        {
            string msg;
            Control errorCtrl = null;

            // Each failed check throws with a resource message, so one catch block shows it and
            // moves focus to the control at fault.
            try
            {
                PrinterTypeModel printerType = printerTypeCombo.SelectedItem as PrinterTypeModel;
                if (printerType == null)
                {
                    errorCtrl = printerTypeCombo;
                    msg = ThisUtils.GetResourceString("PRINTEREDITORR_NOPRINTERTYPESELECTED");
                    throw new Exception(msg);
                }

                PrintheadTypeModel printheadType = printheadTypeCombo.SelectedItem as PrintheadTypeModel;
                if (printheadType == null)
                {
                    errorCtrl = printheadTypeCombo;
                    msg = ThisUtils.GetResourceString("PRINTEREDITOR_NOPRINTHEADTYPESELECTED");
                    throw new Exception(msg);
                }

                string prettyName = printerNameTextBox.Text.Trim();
                // A blank name falls back to the serial number.
                if (string.IsNullOrEmpty(prettyName))
                {
                    prettyName = serialNoTextBox.Text;
                }

                _data.PrinterType = printerType;
                _data.PrintheadType = printheadType;
                _data.SerialNo = serialNoTextBox.Text;
                _data.Heads = (int)totalHeadsUpDown.Value;
                _data.PrettyName = prettyName;

                return true;
            }
            catch (Exception ex)
            {
                // An empty message shows no box, but focus still moves to the control at fault.
                if ((ex.Message != null) && (ex.Message != string.Empty))
                {
                    GeneralUtility.ShowError(this, ex.Message, null);
                }
                if ((errorCtrl != null) && errorCtrl.Enabled)
                {
                    errorCtrl.Focus();
                }
            }

            return false;
        }

        #region IDialogInterface

        public void SetData(object data)
        {
        }

        public object GetData()
        {
            return _data;
        }

        /// <summary>
        /// args[0] must be the PrinterManager; anything else leaves it null. Returns true only when
        /// the dialog closed with OK, since the Cancel button maps to Cancel.
        /// </summary>
        public bool AddDataUI(IWin32Window parent, params object[] args)
        {
            if (args.Length > 0)
            {
                _printerManager = args[0] as PrinterManager;
            }

            System.Windows.Forms.DialogResult dr = ShowDialog(parent);
            Close();

            return dr == System.Windows.Forms.DialogResult.OK;
        }

        #endregion //IDialogInterface

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: texts and positions come from the form's resources. The serial
        /// and jet boxes are read-only, the head count starts at a 1..1 range until a printhead is
        /// chosen, and Enter and Esc map to the OK and Cancel buttons.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VirtualPrinterEditorForm));
            this.serialNoTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.jetsTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.totalHeadsUpDown = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.printheadTypeCombo = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.printerTypeCombo = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.printerNameTextBox = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.totalHeadsUpDown)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // serialNoTextBox
            // 
            resources.ApplyResources(this.serialNoTextBox, "serialNoTextBox");
            this.serialNoTextBox.Name = "serialNoTextBox";
            this.serialNoTextBox.ReadOnly = true;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // jetsTextBox
            // 
            resources.ApplyResources(this.jetsTextBox, "jetsTextBox");
            this.jetsTextBox.Name = "jetsTextBox";
            this.jetsTextBox.ReadOnly = true;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // totalHeadsUpDown
            // 
            resources.ApplyResources(this.totalHeadsUpDown, "totalHeadsUpDown");
            this.totalHeadsUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.totalHeadsUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.totalHeadsUpDown.Name = "totalHeadsUpDown";
            this.totalHeadsUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // printheadTypeCombo
            // 
            this.printheadTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printheadTypeCombo.FormattingEnabled = true;
            resources.ApplyResources(this.printheadTypeCombo, "printheadTypeCombo");
            this.printheadTypeCombo.Name = "printheadTypeCombo";
            this.printheadTypeCombo.SelectedIndexChanged += new System.EventHandler(this.printheadTypeCombo_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // printerTypeCombo
            // 
            this.printerTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printerTypeCombo.FormattingEnabled = true;
            resources.ApplyResources(this.printerTypeCombo, "printerTypeCombo");
            this.printerTypeCombo.Name = "printerTypeCombo";
            this.printerTypeCombo.SelectedIndexChanged += new System.EventHandler(this.printerTypeCombo_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.jetsTextBox);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.totalHeadsUpDown);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.printheadTypeCombo);
            this.groupBox1.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // printerNameTextBox
            // 
            resources.ApplyResources(this.printerNameTextBox, "printerNameTextBox");
            this.printerNameTextBox.Name = "printerNameTextBox";
            // 
            // nameLabel
            // 
            this.nameLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.nameLabel, "nameLabel");
            this.nameLabel.Name = "nameLabel";
            // 
            // VirtualPrinterEditorForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.printerNameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.serialNoTextBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.printerTypeCombo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VirtualPrinterEditorForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.PrinterEditorForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.totalHeadsUpDown)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox serialNoTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox jetsTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown totalHeadsUpDown;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox printheadTypeCombo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox printerTypeCombo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox printerNameTextBox;
        private System.Windows.Forms.Label nameLabel;
    }
}
