namespace NorleRio.Orion.UIMessageEditor
{
    partial class ElementPropertyBarcodeExtendedChildForm
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropertyBarcodeExtendedChildForm));
            this.gs1128Panel = new System.Windows.Forms.Panel();
            this.gs1128FormatLabel = new System.Windows.Forms.Label();
            this.gs1128FormatComboBox = new System.Windows.Forms.ComboBox();
            this.dataMatrixPanel = new System.Windows.Forms.Panel();
            this.dataMatrixMirrorCheckBox = new System.Windows.Forms.CheckBox();
            this.dataMatrixSizeLabel = new System.Windows.Forms.Label();
            this.dataMatrixFormatComboBox = new System.Windows.Forms.ComboBox();
            this.dataMatrixEncodingLabel = new System.Windows.Forms.Label();
            this.dataMatrixEncodingComboBox = new System.Windows.Forms.ComboBox();
            this.qrPanel = new System.Windows.Forms.Panel();
            this.qrECLevelLabel = new System.Windows.Forms.Label();
            this.qrECLevelComboBox = new System.Windows.Forms.ComboBox();
            this.qrVersionLabel = new System.Windows.Forms.Label();
            this.qrVersionComboBox = new System.Windows.Forms.ComboBox();
            this.qrEncodingLabel = new System.Windows.Forms.Label();
            this.qrEncodingComboBox = new System.Windows.Forms.ComboBox();
            this.gs1DBExpStackedSegPerRowComboBox = new System.Windows.Forms.ComboBox();
            this.gs1DatabarExpStackedSegmentPerRowLabel = new System.Windows.Forms.Label();
            this.gs1DatabarExpStackedPanel = new System.Windows.Forms.Panel();
            this.pdf417Panel = new System.Windows.Forms.Panel();
            this.pdf417FileIDTextBox = new System.Windows.Forms.TextBox();
            this.pdf417FileIDLabel = new System.Windows.Forms.Label();
            this.pdf417TruncateCheckBox = new System.Windows.Forms.CheckBox();
            this.pdf417SegmentIndexNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.pdf417SegmentCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.pdf417SegmentIndexLabel = new System.Windows.Forms.Label();
            this.pdf417SegmentCountLabel = new System.Windows.Forms.Label();
            this.pdf417RowsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.pdf417ColsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.pdf417RowsLabel = new System.Windows.Forms.Label();
            this.pdf417ColsLabel = new System.Windows.Forms.Label();
            this.pdf417ECLevelLabel = new System.Windows.Forms.Label();
            this.pdf417ECLevelComboBox = new System.Windows.Forms.ComboBox();
            this.pdf417VersionLabel = new System.Windows.Forms.Label();
            this.pdf417VersionComboBox = new System.Windows.Forms.ComboBox();
            this.pdf417EncodingLabel = new System.Windows.Forms.Label();
            this.pdf417EncodingComboBox = new System.Windows.Forms.ComboBox();
            this.code128Panel = new System.Windows.Forms.Panel();
            this.code128SuppressCodeCCheckBox = new System.Windows.Forms.CheckBox();
            this.gs1128Panel.SuspendLayout();
            this.dataMatrixPanel.SuspendLayout();
            this.qrPanel.SuspendLayout();
            this.gs1DatabarExpStackedPanel.SuspendLayout();
            this.pdf417Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pdf417SegmentIndexNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pdf417SegmentCountNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pdf417RowsNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pdf417ColsNumericUpDown)).BeginInit();
            this.code128Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // gs1128Panel
            // 
            this.gs1128Panel.Controls.Add(this.gs1128FormatLabel);
            this.gs1128Panel.Controls.Add(this.gs1128FormatComboBox);
            resources.ApplyResources(this.gs1128Panel, "gs1128Panel");
            this.gs1128Panel.Name = "gs1128Panel";
            // 
            // gs1128FormatLabel
            // 
            resources.ApplyResources(this.gs1128FormatLabel, "gs1128FormatLabel");
            this.gs1128FormatLabel.Name = "gs1128FormatLabel";
            // 
            // gs1128FormatComboBox
            // 
            this.gs1128FormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gs1128FormatComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.gs1128FormatComboBox, "gs1128FormatComboBox");
            this.gs1128FormatComboBox.Name = "gs1128FormatComboBox";
            this.gs1128FormatComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // dataMatrixPanel
            // 
            this.dataMatrixPanel.Controls.Add(this.dataMatrixMirrorCheckBox);
            this.dataMatrixPanel.Controls.Add(this.dataMatrixSizeLabel);
            this.dataMatrixPanel.Controls.Add(this.dataMatrixFormatComboBox);
            this.dataMatrixPanel.Controls.Add(this.dataMatrixEncodingLabel);
            this.dataMatrixPanel.Controls.Add(this.dataMatrixEncodingComboBox);
            resources.ApplyResources(this.dataMatrixPanel, "dataMatrixPanel");
            this.dataMatrixPanel.Name = "dataMatrixPanel";
            // 
            // dataMatrixMirrorCheckBox
            // 
            resources.ApplyResources(this.dataMatrixMirrorCheckBox, "dataMatrixMirrorCheckBox");
            this.dataMatrixMirrorCheckBox.Name = "dataMatrixMirrorCheckBox";
            this.dataMatrixMirrorCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // dataMatrixSizeLabel
            // 
            resources.ApplyResources(this.dataMatrixSizeLabel, "dataMatrixSizeLabel");
            this.dataMatrixSizeLabel.Name = "dataMatrixSizeLabel";
            // 
            // dataMatrixFormatComboBox
            // 
            this.dataMatrixFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataMatrixFormatComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.dataMatrixFormatComboBox, "dataMatrixFormatComboBox");
            this.dataMatrixFormatComboBox.Name = "dataMatrixFormatComboBox";
            this.dataMatrixFormatComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // dataMatrixEncodingLabel
            // 
            resources.ApplyResources(this.dataMatrixEncodingLabel, "dataMatrixEncodingLabel");
            this.dataMatrixEncodingLabel.Name = "dataMatrixEncodingLabel";
            // 
            // dataMatrixEncodingComboBox
            // 
            this.dataMatrixEncodingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataMatrixEncodingComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.dataMatrixEncodingComboBox, "dataMatrixEncodingComboBox");
            this.dataMatrixEncodingComboBox.Name = "dataMatrixEncodingComboBox";
            this.dataMatrixEncodingComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // qrPanel
            // 
            this.qrPanel.Controls.Add(this.qrECLevelLabel);
            this.qrPanel.Controls.Add(this.qrECLevelComboBox);
            this.qrPanel.Controls.Add(this.qrVersionLabel);
            this.qrPanel.Controls.Add(this.qrVersionComboBox);
            this.qrPanel.Controls.Add(this.qrEncodingLabel);
            this.qrPanel.Controls.Add(this.qrEncodingComboBox);
            resources.ApplyResources(this.qrPanel, "qrPanel");
            this.qrPanel.Name = "qrPanel";
            // 
            // qrECLevelLabel
            // 
            resources.ApplyResources(this.qrECLevelLabel, "qrECLevelLabel");
            this.qrECLevelLabel.Name = "qrECLevelLabel";
            // 
            // qrECLevelComboBox
            // 
            this.qrECLevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.qrECLevelComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.qrECLevelComboBox, "qrECLevelComboBox");
            this.qrECLevelComboBox.Name = "qrECLevelComboBox";
            this.qrECLevelComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // qrVersionLabel
            // 
            resources.ApplyResources(this.qrVersionLabel, "qrVersionLabel");
            this.qrVersionLabel.Name = "qrVersionLabel";
            // 
            // qrVersionComboBox
            // 
            this.qrVersionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.qrVersionComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.qrVersionComboBox, "qrVersionComboBox");
            this.qrVersionComboBox.Name = "qrVersionComboBox";
            this.qrVersionComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // qrEncodingLabel
            // 
            resources.ApplyResources(this.qrEncodingLabel, "qrEncodingLabel");
            this.qrEncodingLabel.Name = "qrEncodingLabel";
            // 
            // qrEncodingComboBox
            // 
            this.qrEncodingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.qrEncodingComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.qrEncodingComboBox, "qrEncodingComboBox");
            this.qrEncodingComboBox.Name = "qrEncodingComboBox";
            this.qrEncodingComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // gs1DBExpStackedSegPerRowComboBox
            // 
            this.gs1DBExpStackedSegPerRowComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gs1DBExpStackedSegPerRowComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.gs1DBExpStackedSegPerRowComboBox, "gs1DBExpStackedSegPerRowComboBox");
            this.gs1DBExpStackedSegPerRowComboBox.Name = "gs1DBExpStackedSegPerRowComboBox";
            this.gs1DBExpStackedSegPerRowComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // gs1DatabarExpStackedSegmentPerRowLabel
            // 
            resources.ApplyResources(this.gs1DatabarExpStackedSegmentPerRowLabel, "gs1DatabarExpStackedSegmentPerRowLabel");
            this.gs1DatabarExpStackedSegmentPerRowLabel.Name = "gs1DatabarExpStackedSegmentPerRowLabel";
            // 
            // gs1DatabarExpStackedPanel
            // 
            this.gs1DatabarExpStackedPanel.Controls.Add(this.gs1DatabarExpStackedSegmentPerRowLabel);
            this.gs1DatabarExpStackedPanel.Controls.Add(this.gs1DBExpStackedSegPerRowComboBox);
            resources.ApplyResources(this.gs1DatabarExpStackedPanel, "gs1DatabarExpStackedPanel");
            this.gs1DatabarExpStackedPanel.Name = "gs1DatabarExpStackedPanel";
            // 
            // pdf417Panel
            // 
            this.pdf417Panel.Controls.Add(this.pdf417FileIDTextBox);
            this.pdf417Panel.Controls.Add(this.pdf417FileIDLabel);
            this.pdf417Panel.Controls.Add(this.pdf417TruncateCheckBox);
            this.pdf417Panel.Controls.Add(this.pdf417SegmentIndexNumericUpDown);
            this.pdf417Panel.Controls.Add(this.pdf417SegmentCountNumericUpDown);
            this.pdf417Panel.Controls.Add(this.pdf417SegmentIndexLabel);
            this.pdf417Panel.Controls.Add(this.pdf417SegmentCountLabel);
            this.pdf417Panel.Controls.Add(this.pdf417RowsNumericUpDown);
            this.pdf417Panel.Controls.Add(this.pdf417ColsNumericUpDown);
            this.pdf417Panel.Controls.Add(this.pdf417RowsLabel);
            this.pdf417Panel.Controls.Add(this.pdf417ColsLabel);
            this.pdf417Panel.Controls.Add(this.pdf417ECLevelLabel);
            this.pdf417Panel.Controls.Add(this.pdf417ECLevelComboBox);
            this.pdf417Panel.Controls.Add(this.pdf417VersionLabel);
            this.pdf417Panel.Controls.Add(this.pdf417VersionComboBox);
            this.pdf417Panel.Controls.Add(this.pdf417EncodingLabel);
            this.pdf417Panel.Controls.Add(this.pdf417EncodingComboBox);
            resources.ApplyResources(this.pdf417Panel, "pdf417Panel");
            this.pdf417Panel.Name = "pdf417Panel";
            // 
            // pdf417FileIDTextBox
            // 
            resources.ApplyResources(this.pdf417FileIDTextBox, "pdf417FileIDTextBox");
            this.pdf417FileIDTextBox.Name = "pdf417FileIDTextBox";
            this.pdf417FileIDTextBox.Validated += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // pdf417FileIDLabel
            // 
            resources.ApplyResources(this.pdf417FileIDLabel, "pdf417FileIDLabel");
            this.pdf417FileIDLabel.Name = "pdf417FileIDLabel";
            // 
            // pdf417TruncateCheckBox
            // 
            resources.ApplyResources(this.pdf417TruncateCheckBox, "pdf417TruncateCheckBox");
            this.pdf417TruncateCheckBox.Name = "pdf417TruncateCheckBox";
            this.pdf417TruncateCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // pdf417SegmentIndexNumericUpDown
            // 
            resources.ApplyResources(this.pdf417SegmentIndexNumericUpDown, "pdf417SegmentIndexNumericUpDown");
            this.pdf417SegmentIndexNumericUpDown.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.pdf417SegmentIndexNumericUpDown.Name = "pdf417SegmentIndexNumericUpDown";
            this.pdf417SegmentIndexNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // pdf417SegmentCountNumericUpDown
            // 
            resources.ApplyResources(this.pdf417SegmentCountNumericUpDown, "pdf417SegmentCountNumericUpDown");
            this.pdf417SegmentCountNumericUpDown.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.pdf417SegmentCountNumericUpDown.Name = "pdf417SegmentCountNumericUpDown";
            this.pdf417SegmentCountNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // pdf417SegmentIndexLabel
            // 
            resources.ApplyResources(this.pdf417SegmentIndexLabel, "pdf417SegmentIndexLabel");
            this.pdf417SegmentIndexLabel.Name = "pdf417SegmentIndexLabel";
            // 
            // pdf417SegmentCountLabel
            // 
            resources.ApplyResources(this.pdf417SegmentCountLabel, "pdf417SegmentCountLabel");
            this.pdf417SegmentCountLabel.Name = "pdf417SegmentCountLabel";
            // 
            // pdf417RowsNumericUpDown
            // 
            resources.ApplyResources(this.pdf417RowsNumericUpDown, "pdf417RowsNumericUpDown");
            this.pdf417RowsNumericUpDown.Name = "pdf417RowsNumericUpDown";
            this.pdf417RowsNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // pdf417ColsNumericUpDown
            // 
            resources.ApplyResources(this.pdf417ColsNumericUpDown, "pdf417ColsNumericUpDown");
            this.pdf417ColsNumericUpDown.Name = "pdf417ColsNumericUpDown";
            this.pdf417ColsNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // pdf417RowsLabel
            // 
            resources.ApplyResources(this.pdf417RowsLabel, "pdf417RowsLabel");
            this.pdf417RowsLabel.Name = "pdf417RowsLabel";
            // 
            // pdf417ColsLabel
            // 
            resources.ApplyResources(this.pdf417ColsLabel, "pdf417ColsLabel");
            this.pdf417ColsLabel.Name = "pdf417ColsLabel";
            // 
            // pdf417ECLevelLabel
            // 
            resources.ApplyResources(this.pdf417ECLevelLabel, "pdf417ECLevelLabel");
            this.pdf417ECLevelLabel.Name = "pdf417ECLevelLabel";
            // 
            // pdf417ECLevelComboBox
            // 
            this.pdf417ECLevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pdf417ECLevelComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.pdf417ECLevelComboBox, "pdf417ECLevelComboBox");
            this.pdf417ECLevelComboBox.Name = "pdf417ECLevelComboBox";
            this.pdf417ECLevelComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // pdf417VersionLabel
            // 
            resources.ApplyResources(this.pdf417VersionLabel, "pdf417VersionLabel");
            this.pdf417VersionLabel.Name = "pdf417VersionLabel";
            // 
            // pdf417VersionComboBox
            // 
            this.pdf417VersionComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.pdf417VersionComboBox, "pdf417VersionComboBox");
            this.pdf417VersionComboBox.Name = "pdf417VersionComboBox";
            this.pdf417VersionComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // pdf417EncodingLabel
            // 
            resources.ApplyResources(this.pdf417EncodingLabel, "pdf417EncodingLabel");
            this.pdf417EncodingLabel.Name = "pdf417EncodingLabel";
            // 
            // pdf417EncodingComboBox
            // 
            this.pdf417EncodingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pdf417EncodingComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.pdf417EncodingComboBox, "pdf417EncodingComboBox");
            this.pdf417EncodingComboBox.Name = "pdf417EncodingComboBox";
            this.pdf417EncodingComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // code128Panel
            // 
            this.code128Panel.Controls.Add(this.code128SuppressCodeCCheckBox);
            resources.ApplyResources(this.code128Panel, "code128Panel");
            this.code128Panel.Name = "code128Panel";
            // 
            // code128SuppressCodeCCheckBox
            // 
            resources.ApplyResources(this.code128SuppressCodeCCheckBox, "code128ForceCodeBCheckBox");
            this.code128SuppressCodeCCheckBox.Name = "code128ForceCodeBCheckBox";
            this.code128SuppressCodeCCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // ElementPropertyBarcodeExtendedChildForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.code128Panel);
            this.Controls.Add(this.pdf417Panel);
            this.Controls.Add(this.gs1DatabarExpStackedPanel);
            this.Controls.Add(this.qrPanel);
            this.Controls.Add(this.dataMatrixPanel);
            this.Controls.Add(this.gs1128Panel);
            this.Name = "ElementPropertyBarcodeExtendedChildForm";
            this.gs1128Panel.ResumeLayout(false);
            this.gs1128Panel.PerformLayout();
            this.dataMatrixPanel.ResumeLayout(false);
            this.dataMatrixPanel.PerformLayout();
            this.qrPanel.ResumeLayout(false);
            this.qrPanel.PerformLayout();
            this.gs1DatabarExpStackedPanel.ResumeLayout(false);
            this.gs1DatabarExpStackedPanel.PerformLayout();
            this.pdf417Panel.ResumeLayout(false);
            this.pdf417Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pdf417SegmentIndexNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pdf417SegmentCountNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pdf417RowsNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pdf417ColsNumericUpDown)).EndInit();
            this.code128Panel.ResumeLayout(false);
            this.code128Panel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel gs1128Panel;
        private System.Windows.Forms.Label gs1128FormatLabel;
        private System.Windows.Forms.ComboBox gs1128FormatComboBox;
        private System.Windows.Forms.Panel dataMatrixPanel;
        private System.Windows.Forms.Label dataMatrixEncodingLabel;
        private System.Windows.Forms.ComboBox dataMatrixEncodingComboBox;
        private System.Windows.Forms.Label dataMatrixSizeLabel;
        private System.Windows.Forms.ComboBox dataMatrixFormatComboBox;
        private System.Windows.Forms.CheckBox dataMatrixMirrorCheckBox;
        private System.Windows.Forms.Panel qrPanel;
        private System.Windows.Forms.Label qrVersionLabel;
        private System.Windows.Forms.ComboBox qrVersionComboBox;
        private System.Windows.Forms.Label qrEncodingLabel;
        private System.Windows.Forms.ComboBox qrEncodingComboBox;
        private System.Windows.Forms.Label qrECLevelLabel;
        private System.Windows.Forms.ComboBox qrECLevelComboBox;
        private System.Windows.Forms.ComboBox gs1DBExpStackedSegPerRowComboBox;
        private System.Windows.Forms.Label gs1DatabarExpStackedSegmentPerRowLabel;
        private System.Windows.Forms.Panel gs1DatabarExpStackedPanel;
        private System.Windows.Forms.Panel pdf417Panel;
        private System.Windows.Forms.Label pdf417ECLevelLabel;
        private System.Windows.Forms.ComboBox pdf417ECLevelComboBox;
        private System.Windows.Forms.Label pdf417VersionLabel;
        private System.Windows.Forms.ComboBox pdf417VersionComboBox;
        private System.Windows.Forms.Label pdf417EncodingLabel;
        private System.Windows.Forms.ComboBox pdf417EncodingComboBox;
        private System.Windows.Forms.Label pdf417RowsLabel;
        private System.Windows.Forms.Label pdf417ColsLabel;
        private System.Windows.Forms.NumericUpDown pdf417ColsNumericUpDown;
        private System.Windows.Forms.NumericUpDown pdf417RowsNumericUpDown;
        private System.Windows.Forms.NumericUpDown pdf417SegmentIndexNumericUpDown;
        private System.Windows.Forms.NumericUpDown pdf417SegmentCountNumericUpDown;
        private System.Windows.Forms.Label pdf417SegmentIndexLabel;
        private System.Windows.Forms.Label pdf417SegmentCountLabel;
        private System.Windows.Forms.CheckBox pdf417TruncateCheckBox;
        private System.Windows.Forms.Label pdf417FileIDLabel;
        private System.Windows.Forms.TextBox pdf417FileIDTextBox;
        private System.Windows.Forms.Panel code128Panel;
        private System.Windows.Forms.CheckBox code128SuppressCodeCCheckBox;
    }
}
