namespace NorleRio.PrintMonitor
{
    partial class UcMeasureUnit
    {
        /// <summary>
        /// Required designer variable.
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UcMeasureUnit));
            this.valueUpDown = new System.Windows.Forms.NumericUpDown();
            this.unitComboBox = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.valueUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // valueUpDown
            // 
            resources.ApplyResources(this.valueUpDown, "valueUpDown");
            this.valueUpDown.Name = "valueUpDown";
            this.valueUpDown.ValueChanged += new System.EventHandler(this.valueUpDown_ValueChanged);
            this.valueUpDown.Enter += new System.EventHandler(this.valueUpDown_Enter);
            this.valueUpDown.Validated += new System.EventHandler(this.valueUpDown_Validated);
            // 
            // unitComboBox
            // 
            this.unitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.unitComboBox.FormattingEnabled = true;
            this.unitComboBox.Items.AddRange(new object[] {
            resources.GetString("unitComboBox.Items"),
            resources.GetString("unitComboBox.Items1"),
            resources.GetString("unitComboBox.Items2")});
            resources.ApplyResources(this.unitComboBox, "unitComboBox");
            this.unitComboBox.Name = "unitComboBox";
            this.unitComboBox.SelectionChangeCommitted += new System.EventHandler(this.unitComboBox_SelectionChangeCommitted);
            // 
            // UcMeasureUnit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.valueUpDown);
            this.Controls.Add(this.unitComboBox);
            this.Name = "UcMeasureUnit";
            this.Load += new System.EventHandler(this.UC_MeasureUnit_Load);
            this.SizeChanged += new System.EventHandler(this.UcMeasureUnit_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.valueUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NumericUpDown valueUpDown;
        private System.Windows.Forms.ComboBox unitComboBox;
    }
}
