namespace NorleRio.Orion.UIMessageEditor
{
    partial class ElementPropertyTextDataChildForm
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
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
		/// Component Designer generated code.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropertyTextDataChildForm));
            this.maskFormatLabel = new System.Windows.Forms.Label();
            this.dataToEmbedLabel = new System.Windows.Forms.Label();
            this.dataToEmbedComboBox = new System.Windows.Forms.ComboBox();
            this.embedButton = new System.Windows.Forms.Button();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.previewLabel = new System.Windows.Forms.Label();
            this.dataTextBox = new System.Windows.Forms.TextBox();
            this.maskFormatTextBox = new System.Windows.Forms.TextBox();
            this.checkMaskFormatButton = new System.Windows.Forms.Button();
            this.alignTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.alignCenterRadioButton = new System.Windows.Forms.RadioButton();
            this.alignRightRadioButton = new System.Windows.Forms.RadioButton();
            this.alignJustifyRadioButton = new System.Windows.Forms.RadioButton();
            this.alignLeftRadioButton = new System.Windows.Forms.RadioButton();
            this.previewTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.dataPreviewTextBox = new System.Windows.Forms.TextBox();
            this.originalDataTextBox = new System.Windows.Forms.TextBox();
            this.mainTableLayoutPanel.SuspendLayout();
            this.alignTableLayoutPanel.SuspendLayout();
            this.previewTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // maskFormatLabel
            // 
            resources.ApplyResources(this.maskFormatLabel, "maskFormatLabel");
            this.maskFormatLabel.Name = "maskFormatLabel";
            // 
            // dataToEmbedLabel
            // 
            resources.ApplyResources(this.dataToEmbedLabel, "dataToEmbedLabel");
            this.dataToEmbedLabel.Name = "dataToEmbedLabel";
            // 
            // dataToEmbedComboBox
            // 
            resources.ApplyResources(this.dataToEmbedComboBox, "dataToEmbedComboBox");
            this.dataToEmbedComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataToEmbedComboBox.DropDownWidth = 400;
            this.dataToEmbedComboBox.FormattingEnabled = true;
            this.dataToEmbedComboBox.Name = "dataToEmbedComboBox";
            this.dataToEmbedComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // embedButton
            // 
            resources.ApplyResources(this.embedButton, "embedButton");
            this.embedButton.Image = global::NorleRio.Orion.UIMessageEditor.Properties.Resources.Embed_24;
            this.embedButton.Name = "embedButton";
            this.embedButton.UseVisualStyleBackColor = true;
            this.embedButton.Click += new System.EventHandler(this.embedButton_Click);
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.previewLabel, 0, 3);
            this.mainTableLayoutPanel.Controls.Add(this.maskFormatLabel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.dataToEmbedLabel, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.embedButton, 2, 1);
            this.mainTableLayoutPanel.Controls.Add(this.dataToEmbedComboBox, 1, 1);
            this.mainTableLayoutPanel.Controls.Add(this.dataTextBox, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.maskFormatTextBox, 1, 2);
            this.mainTableLayoutPanel.Controls.Add(this.checkMaskFormatButton, 2, 2);
            this.mainTableLayoutPanel.Controls.Add(this.alignTableLayoutPanel, 2, 0);
            this.mainTableLayoutPanel.Controls.Add(this.previewTableLayoutPanel, 1, 3);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // previewLabel
            // 
            resources.ApplyResources(this.previewLabel, "previewLabel");
            this.previewLabel.Name = "previewLabel";
            // 
            // dataTextBox
            // 
            this.mainTableLayoutPanel.SetColumnSpan(this.dataTextBox, 2);
            resources.ApplyResources(this.dataTextBox, "dataTextBox");
            this.dataTextBox.HideSelection = false;
            this.dataTextBox.Name = "dataTextBox";
            this.dataTextBox.TextChanged += new System.EventHandler(this.dataTextBox_TextChanged);
            this.dataTextBox.Validated += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // maskFormatTextBox
            // 
            resources.ApplyResources(this.maskFormatTextBox, "maskFormatTextBox");
            this.maskFormatTextBox.Name = "maskFormatTextBox";
            this.maskFormatTextBox.TextChanged += new System.EventHandler(this.maskFormatTextBox_TextChanged);
            // 
            // checkMaskFormatButton
            // 
            resources.ApplyResources(this.checkMaskFormatButton, "checkMaskFormatButton");
            this.checkMaskFormatButton.Image = global::NorleRio.Orion.UIMessageEditor.Properties.Resources.check_24;
            this.checkMaskFormatButton.Name = "checkMaskFormatButton";
            this.checkMaskFormatButton.UseVisualStyleBackColor = true;
            this.checkMaskFormatButton.Click += new System.EventHandler(this.checkMaskFormatButton_Click);
            // 
            // alignTableLayoutPanel
            // 
            resources.ApplyResources(this.alignTableLayoutPanel, "alignTableLayoutPanel");
            this.alignTableLayoutPanel.Controls.Add(this.alignCenterRadioButton, 0, 1);
            this.alignTableLayoutPanel.Controls.Add(this.alignRightRadioButton, 0, 2);
            this.alignTableLayoutPanel.Controls.Add(this.alignJustifyRadioButton, 0, 3);
            this.alignTableLayoutPanel.Controls.Add(this.alignLeftRadioButton, 0, 0);
            this.alignTableLayoutPanel.Name = "alignTableLayoutPanel";
            // 
            // alignCenterRadioButton
            // 
            resources.ApplyResources(this.alignCenterRadioButton, "alignCenterRadioButton");
            this.alignCenterRadioButton.Name = "alignCenterRadioButton";
            this.alignCenterRadioButton.UseVisualStyleBackColor = true;
            this.alignCenterRadioButton.CheckedChanged += new System.EventHandler(this.alignRadioButton_CheckedChanged);
            // 
            // alignRightRadioButton
            // 
            resources.ApplyResources(this.alignRightRadioButton, "alignRightRadioButton");
            this.alignRightRadioButton.Name = "alignRightRadioButton";
            this.alignRightRadioButton.UseVisualStyleBackColor = true;
            this.alignRightRadioButton.CheckedChanged += new System.EventHandler(this.alignRadioButton_CheckedChanged);
            // 
            // alignJustifyRadioButton
            // 
            resources.ApplyResources(this.alignJustifyRadioButton, "alignJustifyRadioButton");
            this.alignJustifyRadioButton.Checked = true;
            this.alignJustifyRadioButton.Name = "alignJustifyRadioButton";
            this.alignJustifyRadioButton.TabStop = true;
            this.alignJustifyRadioButton.UseVisualStyleBackColor = true;
            this.alignJustifyRadioButton.CheckedChanged += new System.EventHandler(this.alignRadioButton_CheckedChanged);
            // 
            // alignLeftRadioButton
            // 
            resources.ApplyResources(this.alignLeftRadioButton, "alignLeftRadioButton");
            this.alignLeftRadioButton.Name = "alignLeftRadioButton";
            this.alignLeftRadioButton.UseVisualStyleBackColor = true;
            this.alignLeftRadioButton.CheckedChanged += new System.EventHandler(this.alignRadioButton_CheckedChanged);
            // 
            // previewTableLayoutPanel
            // 
            resources.ApplyResources(this.previewTableLayoutPanel, "previewTableLayoutPanel");
            this.previewTableLayoutPanel.Controls.Add(this.dataPreviewTextBox, 0, 1);
            this.previewTableLayoutPanel.Controls.Add(this.originalDataTextBox, 0, 0);
            this.previewTableLayoutPanel.Name = "previewTableLayoutPanel";
            // 
            // dataPreviewTextBox
            // 
            this.dataPreviewTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.dataPreviewTextBox, "dataPreviewTextBox");
            this.dataPreviewTextBox.Name = "dataPreviewTextBox";
            this.dataPreviewTextBox.ReadOnly = true;
            this.dataPreviewTextBox.TabStop = false;
            // 
            // originalDataTextBox
            // 
            this.originalDataTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.originalDataTextBox, "originalDataTextBox");
            this.originalDataTextBox.Name = "originalDataTextBox";
            this.originalDataTextBox.ReadOnly = true;
            this.originalDataTextBox.TabStop = false;
            // 
            // ElementPropertyTextDataChildForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "ElementPropertyTextDataChildForm";
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.alignTableLayoutPanel.ResumeLayout(false);
            this.previewTableLayoutPanel.ResumeLayout(false);
            this.previewTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

		}

        private System.Windows.Forms.Label maskFormatLabel;
        private System.Windows.Forms.Label dataToEmbedLabel;
        private System.Windows.Forms.ComboBox dataToEmbedComboBox;
        private System.Windows.Forms.Button embedButton;
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.TextBox dataTextBox;
        private System.Windows.Forms.TextBox maskFormatTextBox;
        private System.Windows.Forms.Button checkMaskFormatButton;
        private System.Windows.Forms.TableLayoutPanel alignTableLayoutPanel;
        private System.Windows.Forms.RadioButton alignLeftRadioButton;
        private System.Windows.Forms.RadioButton alignCenterRadioButton;
        private System.Windows.Forms.RadioButton alignRightRadioButton;
        private System.Windows.Forms.RadioButton alignJustifyRadioButton;
        private System.Windows.Forms.Label previewLabel;
        private System.Windows.Forms.TableLayoutPanel previewTableLayoutPanel;
        private System.Windows.Forms.TextBox dataPreviewTextBox;
        private System.Windows.Forms.TextBox originalDataTextBox;

	}
}
