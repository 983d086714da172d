namespace NorleRio.Orion.UIMessageEditor
{
    partial class ElementPropertyDynaDataChildForm
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropertyDynaDataChildForm));
            this.userDataPromptFromOrionCheckBox = new System.Windows.Forms.CheckBox();
            this.dynaUserDataRadioButton = new System.Windows.Forms.RadioButton();
            this.dynaAutoDataRadioButton = new System.Windows.Forms.RadioButton();
            this.dynaDbFieldRadioButton = new System.Windows.Forms.RadioButton();
            this.userDataPanel = new System.Windows.Forms.Panel();
            this.userDataDropDownValueButton = new System.Windows.Forms.Button();
            this.userDataSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.userDataSizeLabel = new System.Windows.Forms.Label();
            this.userDataDefaultDataTextBox = new System.Windows.Forms.TextBox();
            this.userDataDefaultDataLabel = new System.Windows.Forms.Label();
            this.userDataNumericOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.userDataAllowBlankCheckBox = new System.Windows.Forms.CheckBox();
            this.userDataPromptTextBox = new System.Windows.Forms.TextBox();
            this.userDataPromptLabel = new System.Windows.Forms.Label();
            this.autoDataPanel = new System.Windows.Forms.Panel();
            this.autoDataIndexNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.autoDataIndexLabel = new System.Windows.Forms.Label();
            this.autoDataSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.autoDataSizeLabel = new System.Windows.Forms.Label();
            this.autoDataDefaultDataTextBox = new System.Windows.Forms.TextBox();
            this.autoDataDefaultDataLabel = new System.Windows.Forms.Label();
            this.dbFieldPanel = new System.Windows.Forms.Panel();
            this.dbFieldKeepOriginalSizeCheckBox = new System.Windows.Forms.CheckBox();
            this.dbFieldTrimSpaceCheckBox = new System.Windows.Forms.CheckBox();
            this.dbFieldDataFormatButton = new System.Windows.Forms.Button();
            this.dbFieldComboBox = new System.Windows.Forms.ComboBox();
            this.dbFieldLabel = new System.Windows.Forms.Label();
            this.dbFieldDefaultDataTextBox = new System.Windows.Forms.TextBox();
            this.dbFieldDefaultDataLabel = new System.Windows.Forms.Label();
            this.dynaOffRadioButton = new System.Windows.Forms.RadioButton();
            this.userDataPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userDataSizeNumericUpDown)).BeginInit();
            this.autoDataPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoDataIndexNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoDataSizeNumericUpDown)).BeginInit();
            this.dbFieldPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // userDataPromptFromOrionCheckBox
            // 
            resources.ApplyResources(this.userDataPromptFromOrionCheckBox, "userDataPromptFromOrionCheckBox");
            this.userDataPromptFromOrionCheckBox.Name = "userDataPromptFromOrionCheckBox";
            this.userDataPromptFromOrionCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // dynaUserDataRadioButton
            // 
            resources.ApplyResources(this.dynaUserDataRadioButton, "dynaUserDataRadioButton");
            this.dynaUserDataRadioButton.Name = "dynaUserDataRadioButton";
            this.dynaUserDataRadioButton.CheckedChanged += new System.EventHandler(this.dynaDataTypeRadioButton_CheckedChanged);
            // 
            // dynaAutoDataRadioButton
            // 
            resources.ApplyResources(this.dynaAutoDataRadioButton, "dynaAutoDataRadioButton");
            this.dynaAutoDataRadioButton.Name = "dynaAutoDataRadioButton";
            this.dynaAutoDataRadioButton.CheckedChanged += new System.EventHandler(this.dynaDataTypeRadioButton_CheckedChanged);
            // 
            // dynaDbFieldRadioButton
            // 
            resources.ApplyResources(this.dynaDbFieldRadioButton, "dynaDbFieldRadioButton");
            this.dynaDbFieldRadioButton.Name = "dynaDbFieldRadioButton";
            this.dynaDbFieldRadioButton.CheckedChanged += new System.EventHandler(this.dynaDataTypeRadioButton_CheckedChanged);
            // 
            // userDataPanel
            // 
            resources.ApplyResources(this.userDataPanel, "userDataPanel");
            this.userDataPanel.Controls.Add(this.userDataDropDownValueButton);
            this.userDataPanel.Controls.Add(this.userDataSizeNumericUpDown);
            this.userDataPanel.Controls.Add(this.userDataSizeLabel);
            this.userDataPanel.Controls.Add(this.userDataDefaultDataTextBox);
            this.userDataPanel.Controls.Add(this.userDataDefaultDataLabel);
            this.userDataPanel.Controls.Add(this.userDataNumericOnlyCheckBox);
            this.userDataPanel.Controls.Add(this.userDataAllowBlankCheckBox);
            this.userDataPanel.Controls.Add(this.userDataPromptFromOrionCheckBox);
            this.userDataPanel.Controls.Add(this.userDataPromptTextBox);
            this.userDataPanel.Controls.Add(this.userDataPromptLabel);
            this.userDataPanel.Name = "userDataPanel";
            // 
            // userDataDropDownValueButton
            // 
            resources.ApplyResources(this.userDataDropDownValueButton, "userDataDropDownValueButton");
            this.userDataDropDownValueButton.Name = "userDataDropDownValueButton";
            this.userDataDropDownValueButton.UseVisualStyleBackColor = true;
            this.userDataDropDownValueButton.Click += new System.EventHandler(this.userDataDropDownValueButton_Click);
            // 
            // userDataSizeNumericUpDown
            // 
            resources.ApplyResources(this.userDataSizeNumericUpDown, "userDataSizeNumericUpDown");
            this.userDataSizeNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.userDataSizeNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.userDataSizeNumericUpDown.Name = "userDataSizeNumericUpDown";
            this.userDataSizeNumericUpDown.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.userDataSizeNumericUpDown.ValueChanged += new System.EventHandler(this.userDataSizeNumericUpDown_ValueChanged);
            // 
            // userDataSizeLabel
            // 
            resources.ApplyResources(this.userDataSizeLabel, "userDataSizeLabel");
            this.userDataSizeLabel.Name = "userDataSizeLabel";
            // 
            // userDataDefaultDataTextBox
            // 
            resources.ApplyResources(this.userDataDefaultDataTextBox, "userDataDefaultDataTextBox");
            this.userDataDefaultDataTextBox.Name = "userDataDefaultDataTextBox";
            this.userDataDefaultDataTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.generalTextBoxKeyUpEventHandler);
            this.userDataDefaultDataTextBox.Validated += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // userDataDefaultDataLabel
            // 
            resources.ApplyResources(this.userDataDefaultDataLabel, "userDataDefaultDataLabel");
            this.userDataDefaultDataLabel.Name = "userDataDefaultDataLabel";
            // 
            // userDataNumericOnlyCheckBox
            // 
            resources.ApplyResources(this.userDataNumericOnlyCheckBox, "userDataNumericOnlyCheckBox");
            this.userDataNumericOnlyCheckBox.Name = "userDataNumericOnlyCheckBox";
            this.userDataNumericOnlyCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // userDataAllowBlankCheckBox
            // 
            resources.ApplyResources(this.userDataAllowBlankCheckBox, "userDataAllowBlankCheckBox");
            this.userDataAllowBlankCheckBox.Name = "userDataAllowBlankCheckBox";
            this.userDataAllowBlankCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // userDataPromptTextBox
            // 
            resources.ApplyResources(this.userDataPromptTextBox, "userDataPromptTextBox");
            this.userDataPromptTextBox.Name = "userDataPromptTextBox";
            this.userDataPromptTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.generalTextBoxKeyUpEventHandler);
            this.userDataPromptTextBox.Validated += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // userDataPromptLabel
            // 
            resources.ApplyResources(this.userDataPromptLabel, "userDataPromptLabel");
            this.userDataPromptLabel.Name = "userDataPromptLabel";
            // 
            // autoDataPanel
            // 
            resources.ApplyResources(this.autoDataPanel, "autoDataPanel");
            this.autoDataPanel.Controls.Add(this.autoDataIndexNumericUpDown);
            this.autoDataPanel.Controls.Add(this.autoDataIndexLabel);
            this.autoDataPanel.Controls.Add(this.autoDataSizeNumericUpDown);
            this.autoDataPanel.Controls.Add(this.autoDataSizeLabel);
            this.autoDataPanel.Controls.Add(this.autoDataDefaultDataTextBox);
            this.autoDataPanel.Controls.Add(this.autoDataDefaultDataLabel);
            this.autoDataPanel.Name = "autoDataPanel";
            // 
            // autoDataIndexNumericUpDown
            // 
            resources.ApplyResources(this.autoDataIndexNumericUpDown, "autoDataIndexNumericUpDown");
            this.autoDataIndexNumericUpDown.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.autoDataIndexNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.autoDataIndexNumericUpDown.Name = "autoDataIndexNumericUpDown";
            this.autoDataIndexNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.autoDataIndexNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // autoDataIndexLabel
            // 
            resources.ApplyResources(this.autoDataIndexLabel, "autoDataIndexLabel");
            this.autoDataIndexLabel.Name = "autoDataIndexLabel";
            // 
            // autoDataSizeNumericUpDown
            // 
            resources.ApplyResources(this.autoDataSizeNumericUpDown, "autoDataSizeNumericUpDown");
            this.autoDataSizeNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.autoDataSizeNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.autoDataSizeNumericUpDown.Name = "autoDataSizeNumericUpDown";
            this.autoDataSizeNumericUpDown.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.autoDataSizeNumericUpDown.ValueChanged += new System.EventHandler(this.autoDataSizeNumericUpDown_ValueChanged);
            // 
            // autoDataSizeLabel
            // 
            resources.ApplyResources(this.autoDataSizeLabel, "autoDataSizeLabel");
            this.autoDataSizeLabel.Name = "autoDataSizeLabel";
            // 
            // autoDataDefaultDataTextBox
            // 
            resources.ApplyResources(this.autoDataDefaultDataTextBox, "autoDataDefaultDataTextBox");
            this.autoDataDefaultDataTextBox.Name = "autoDataDefaultDataTextBox";
            this.autoDataDefaultDataTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.generalTextBoxKeyUpEventHandler);
            this.autoDataDefaultDataTextBox.Validated += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // autoDataDefaultDataLabel
            // 
            resources.ApplyResources(this.autoDataDefaultDataLabel, "autoDataDefaultDataLabel");
            this.autoDataDefaultDataLabel.Name = "autoDataDefaultDataLabel";
            // 
            // dbFieldPanel
            // 
            resources.ApplyResources(this.dbFieldPanel, "dbFieldPanel");
            this.dbFieldPanel.Controls.Add(this.dbFieldKeepOriginalSizeCheckBox);
            this.dbFieldPanel.Controls.Add(this.dbFieldTrimSpaceCheckBox);
            this.dbFieldPanel.Controls.Add(this.dbFieldDataFormatButton);
            this.dbFieldPanel.Controls.Add(this.dbFieldComboBox);
            this.dbFieldPanel.Controls.Add(this.dbFieldLabel);
            this.dbFieldPanel.Controls.Add(this.dbFieldDefaultDataTextBox);
            this.dbFieldPanel.Controls.Add(this.dbFieldDefaultDataLabel);
            this.dbFieldPanel.Name = "dbFieldPanel";
            // 
            // dbFieldKeepOriginalSizeCheckBox
            // 
            resources.ApplyResources(this.dbFieldKeepOriginalSizeCheckBox, "dbFieldKeepOriginalSizeCheckBox");
            this.dbFieldKeepOriginalSizeCheckBox.Name = "dbFieldKeepOriginalSizeCheckBox";
            this.dbFieldKeepOriginalSizeCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // dbFieldTrimSpaceCheckBox
            // 
            resources.ApplyResources(this.dbFieldTrimSpaceCheckBox, "dbFieldTrimSpaceCheckBox");
            this.dbFieldTrimSpaceCheckBox.Name = "dbFieldTrimSpaceCheckBox";
            this.dbFieldTrimSpaceCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // dbFieldDataFormatButton
            // 
            resources.ApplyResources(this.dbFieldDataFormatButton, "dbFieldDataFormatButton");
            this.dbFieldDataFormatButton.Name = "dbFieldDataFormatButton";
            this.dbFieldDataFormatButton.UseVisualStyleBackColor = true;
            this.dbFieldDataFormatButton.Click += new System.EventHandler(this.dbFieldDataFormatButton_Click);
            // 
            // dbFieldComboBox
            // 
            resources.ApplyResources(this.dbFieldComboBox, "dbFieldComboBox");
            this.dbFieldComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dbFieldComboBox.FormattingEnabled = true;
            this.dbFieldComboBox.Name = "dbFieldComboBox";
            this.dbFieldComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // dbFieldLabel
            // 
            resources.ApplyResources(this.dbFieldLabel, "dbFieldLabel");
            this.dbFieldLabel.Name = "dbFieldLabel";
            // 
            // dbFieldDefaultDataTextBox
            // 
            resources.ApplyResources(this.dbFieldDefaultDataTextBox, "dbFieldDefaultDataTextBox");
            this.dbFieldDefaultDataTextBox.Name = "dbFieldDefaultDataTextBox";
            this.dbFieldDefaultDataTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.generalTextBoxKeyUpEventHandler);
            this.dbFieldDefaultDataTextBox.Validated += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // dbFieldDefaultDataLabel
            // 
            resources.ApplyResources(this.dbFieldDefaultDataLabel, "dbFieldDefaultDataLabel");
            this.dbFieldDefaultDataLabel.Name = "dbFieldDefaultDataLabel";
            // 
            // dynaOffRadioButton
            // 
            resources.ApplyResources(this.dynaOffRadioButton, "dynaOffRadioButton");
            this.dynaOffRadioButton.Checked = true;
            this.dynaOffRadioButton.Name = "dynaOffRadioButton";
            this.dynaOffRadioButton.TabStop = true;
            this.dynaOffRadioButton.CheckedChanged += new System.EventHandler(this.dynaDataTypeRadioButton_CheckedChanged);
            // 
            // ElementPropertyDynaDataChildForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.dynaOffRadioButton);
            this.Controls.Add(this.dbFieldPanel);
            this.Controls.Add(this.autoDataPanel);
            this.Controls.Add(this.userDataPanel);
            this.Controls.Add(this.dynaDbFieldRadioButton);
            this.Controls.Add(this.dynaAutoDataRadioButton);
            this.Controls.Add(this.dynaUserDataRadioButton);
            this.Name = "ElementPropertyDynaDataChildForm";
            this.userDataPanel.ResumeLayout(false);
            this.userDataPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userDataSizeNumericUpDown)).EndInit();
            this.autoDataPanel.ResumeLayout(false);
            this.autoDataPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoDataIndexNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoDataSizeNumericUpDown)).EndInit();
            this.dbFieldPanel.ResumeLayout(false);
            this.dbFieldPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox userDataPromptFromOrionCheckBox;
        private System.Windows.Forms.RadioButton dynaUserDataRadioButton;
        private System.Windows.Forms.RadioButton dynaAutoDataRadioButton;
        private System.Windows.Forms.RadioButton dynaDbFieldRadioButton;
        private System.Windows.Forms.Panel userDataPanel;
        private System.Windows.Forms.Label userDataPromptLabel;
        private System.Windows.Forms.TextBox userDataPromptTextBox;
        private System.Windows.Forms.TextBox userDataDefaultDataTextBox;
        private System.Windows.Forms.Label userDataDefaultDataLabel;
        private System.Windows.Forms.NumericUpDown userDataSizeNumericUpDown;
        private System.Windows.Forms.Label userDataSizeLabel;
        private System.Windows.Forms.CheckBox userDataNumericOnlyCheckBox;
        private System.Windows.Forms.CheckBox userDataAllowBlankCheckBox;
        private System.Windows.Forms.Button userDataDropDownValueButton;
        private System.Windows.Forms.Panel autoDataPanel;
        private System.Windows.Forms.NumericUpDown autoDataIndexNumericUpDown;
        private System.Windows.Forms.Label autoDataIndexLabel;
        private System.Windows.Forms.NumericUpDown autoDataSizeNumericUpDown;
        private System.Windows.Forms.Label autoDataSizeLabel;
        private System.Windows.Forms.TextBox autoDataDefaultDataTextBox;
        private System.Windows.Forms.Label autoDataDefaultDataLabel;
        private System.Windows.Forms.Panel dbFieldPanel;
        private System.Windows.Forms.Label dbFieldLabel;
        private System.Windows.Forms.TextBox dbFieldDefaultDataTextBox;
        private System.Windows.Forms.Label dbFieldDefaultDataLabel;
        private System.Windows.Forms.ComboBox dbFieldComboBox;
        private System.Windows.Forms.Button dbFieldDataFormatButton;
        private System.Windows.Forms.CheckBox dbFieldTrimSpaceCheckBox;
        private System.Windows.Forms.RadioButton dynaOffRadioButton;
        private System.Windows.Forms.CheckBox dbFieldKeepOriginalSizeCheckBox;
    }
}
