namespace NorleRio.Orion.UIOperatorTablet
{
    partial class PrinterSetting_CIJStatusDataChildForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_CIJStatusDataChildForm));
            this.statusGroupBox = new System.Windows.Forms.GroupBox();
            this.statusTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.printheadTempValueLabel = new System.Windows.Forms.Label();
            this.printheadTempLabel = new System.Windows.Forms.Label();
            this.modulationLabel = new System.Windows.Forms.Label();
            this.modulationValueLabel = new System.Windows.Forms.Label();
            this.pressureSetValueLabel = new System.Windows.Forms.Label();
            this.viscositySetValueLabel = new System.Windows.Forms.Label();
            this.pressureSetLabel = new System.Windows.Forms.Label();
            this.viscositySetLabel = new System.Windows.Forms.Label();
            this.viscosityLabel = new System.Windows.Forms.Label();
            this.viscosityValueLabel = new System.Windows.Forms.Label();
            this.pressureLabel = new System.Windows.Forms.Label();
            this.pressureValueLabel = new System.Windows.Forms.Label();
            this.pumpSpeedLabel = new System.Windows.Forms.Label();
            this.pumpSpeedValueLabel = new System.Windows.Forms.Label();
            this.airTempLabel = new System.Windows.Forms.Label();
            this.airTempValueLabel = new System.Windows.Forms.Label();
            this.elecTempLabel = new System.Windows.Forms.Label();
            this.elecTempValueLabel = new System.Windows.Forms.Label();
            this.inkTempLabel = new System.Windows.Forms.Label();
            this.inkTempValueLabel = new System.Windows.Forms.Label();
            this.printheadStatusLabel = new System.Windows.Forms.Label();
            this.printheadStatusValueLabel = new System.Windows.Forms.Label();
            this.gutterLabel = new System.Windows.Forms.Label();
            this.gutterValueLabel = new System.Windows.Forms.Label();
            this.highVoltageLabel = new System.Windows.Forms.Label();
            this.highVoltageValueLabel = new System.Windows.Forms.Label();
            this.inkStatusLabel = new System.Windows.Forms.Label();
            this.inkStatusValueLabel = new System.Windows.Forms.Label();
            this.solventStatusLabel = new System.Windows.Forms.Label();
            this.solventStatusValueLabel = new System.Windows.Forms.Label();
            this.mixStatusLabel = new System.Windows.Forms.Label();
            this.mixStatusValueLabel = new System.Windows.Forms.Label();
            this.mixRefillStatusLabel = new System.Windows.Forms.Label();
            this.mixRefillStatusValueLabel = new System.Windows.Forms.Label();
            this.inkHoursLabel = new System.Windows.Forms.Label();
            this.inkHoursValueLabel = new System.Windows.Forms.Label();
            this.statusGroupBox.SuspendLayout();
            this.statusTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusGroupBox
            // 
            this.statusGroupBox.Controls.Add(this.statusTableLayoutPanel);
            resources.ApplyResources(this.statusGroupBox, "statusGroupBox");
            this.statusGroupBox.Name = "statusGroupBox";
            this.statusGroupBox.TabStop = false;
            // 
            // statusTableLayoutPanel
            // 
            resources.ApplyResources(this.statusTableLayoutPanel, "statusTableLayoutPanel");
            this.statusTableLayoutPanel.Controls.Add(this.printheadTempValueLabel, 3, 5);
            this.statusTableLayoutPanel.Controls.Add(this.printheadTempLabel, 2, 5);
            this.statusTableLayoutPanel.Controls.Add(this.modulationLabel, 4, 0);
            this.statusTableLayoutPanel.Controls.Add(this.modulationValueLabel, 5, 0);
            this.statusTableLayoutPanel.Controls.Add(this.pressureSetValueLabel, 3, 0);
            this.statusTableLayoutPanel.Controls.Add(this.viscositySetValueLabel, 1, 0);
            this.statusTableLayoutPanel.Controls.Add(this.pressureSetLabel, 2, 0);
            this.statusTableLayoutPanel.Controls.Add(this.viscositySetLabel, 0, 0);
            this.statusTableLayoutPanel.Controls.Add(this.viscosityLabel, 0, 1);
            this.statusTableLayoutPanel.Controls.Add(this.viscosityValueLabel, 1, 1);
            this.statusTableLayoutPanel.Controls.Add(this.pressureLabel, 2, 1);
            this.statusTableLayoutPanel.Controls.Add(this.pressureValueLabel, 3, 1);
            this.statusTableLayoutPanel.Controls.Add(this.pumpSpeedLabel, 4, 1);
            this.statusTableLayoutPanel.Controls.Add(this.pumpSpeedValueLabel, 5, 1);
            this.statusTableLayoutPanel.Controls.Add(this.airTempLabel, 4, 5);
            this.statusTableLayoutPanel.Controls.Add(this.airTempValueLabel, 5, 5);
            this.statusTableLayoutPanel.Controls.Add(this.elecTempLabel, 2, 2);
            this.statusTableLayoutPanel.Controls.Add(this.elecTempValueLabel, 3, 2);
            this.statusTableLayoutPanel.Controls.Add(this.inkTempLabel, 4, 2);
            this.statusTableLayoutPanel.Controls.Add(this.inkTempValueLabel, 5, 2);
            this.statusTableLayoutPanel.Controls.Add(this.printheadStatusLabel, 0, 3);
            this.statusTableLayoutPanel.Controls.Add(this.printheadStatusValueLabel, 1, 3);
            this.statusTableLayoutPanel.Controls.Add(this.gutterLabel, 2, 3);
            this.statusTableLayoutPanel.Controls.Add(this.gutterValueLabel, 3, 3);
            this.statusTableLayoutPanel.Controls.Add(this.highVoltageLabel, 4, 3);
            this.statusTableLayoutPanel.Controls.Add(this.highVoltageValueLabel, 5, 3);
            this.statusTableLayoutPanel.Controls.Add(this.inkStatusLabel, 0, 4);
            this.statusTableLayoutPanel.Controls.Add(this.inkStatusValueLabel, 1, 4);
            this.statusTableLayoutPanel.Controls.Add(this.solventStatusLabel, 2, 4);
            this.statusTableLayoutPanel.Controls.Add(this.solventStatusValueLabel, 3, 4);
            this.statusTableLayoutPanel.Controls.Add(this.mixStatusLabel, 4, 4);
            this.statusTableLayoutPanel.Controls.Add(this.mixStatusValueLabel, 5, 4);
            this.statusTableLayoutPanel.Controls.Add(this.mixRefillStatusLabel, 0, 5);
            this.statusTableLayoutPanel.Controls.Add(this.mixRefillStatusValueLabel, 1, 5);
            this.statusTableLayoutPanel.Controls.Add(this.inkHoursLabel, 0, 2);
            this.statusTableLayoutPanel.Controls.Add(this.inkHoursValueLabel, 1, 2);
            this.statusTableLayoutPanel.Name = "statusTableLayoutPanel";
            // 
            // printheadTempValueLabel
            // 
            resources.ApplyResources(this.printheadTempValueLabel, "printheadTempValueLabel");
            this.printheadTempValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.printheadTempValueLabel.Name = "printheadTempValueLabel";
            // 
            // printheadTempLabel
            // 
            resources.ApplyResources(this.printheadTempLabel, "printheadTempLabel");
            this.printheadTempLabel.Name = "printheadTempLabel";
            // 
            // modulationLabel
            // 
            resources.ApplyResources(this.modulationLabel, "modulationLabel");
            this.modulationLabel.Name = "modulationLabel";
            // 
            // modulationValueLabel
            // 
            resources.ApplyResources(this.modulationValueLabel, "modulationValueLabel");
            this.modulationValueLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.modulationValueLabel.Name = "modulationValueLabel";
            // 
            // pressureSetValueLabel
            // 
            resources.ApplyResources(this.pressureSetValueLabel, "pressureSetValueLabel");
            this.pressureSetValueLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.pressureSetValueLabel.Name = "pressureSetValueLabel";
            // 
            // viscositySetValueLabel
            // 
            resources.ApplyResources(this.viscositySetValueLabel, "viscositySetValueLabel");
            this.viscositySetValueLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.viscositySetValueLabel.Name = "viscositySetValueLabel";
            // 
            // pressureSetLabel
            // 
            resources.ApplyResources(this.pressureSetLabel, "pressureSetLabel");
            this.pressureSetLabel.Name = "pressureSetLabel";
            // 
            // viscositySetLabel
            // 
            resources.ApplyResources(this.viscositySetLabel, "viscositySetLabel");
            this.viscositySetLabel.Name = "viscositySetLabel";
            // 
            // viscosityLabel
            // 
            resources.ApplyResources(this.viscosityLabel, "viscosityLabel");
            this.viscosityLabel.Name = "viscosityLabel";
            // 
            // viscosityValueLabel
            // 
            resources.ApplyResources(this.viscosityValueLabel, "viscosityValueLabel");
            this.viscosityValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.viscosityValueLabel.Name = "viscosityValueLabel";
            // 
            // pressureLabel
            // 
            resources.ApplyResources(this.pressureLabel, "pressureLabel");
            this.pressureLabel.Name = "pressureLabel";
            // 
            // pressureValueLabel
            // 
            resources.ApplyResources(this.pressureValueLabel, "pressureValueLabel");
            this.pressureValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.pressureValueLabel.Name = "pressureValueLabel";
            // 
            // pumpSpeedLabel
            // 
            resources.ApplyResources(this.pumpSpeedLabel, "pumpSpeedLabel");
            this.pumpSpeedLabel.Name = "pumpSpeedLabel";
            // 
            // pumpSpeedValueLabel
            // 
            resources.ApplyResources(this.pumpSpeedValueLabel, "pumpSpeedValueLabel");
            this.pumpSpeedValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.pumpSpeedValueLabel.Name = "pumpSpeedValueLabel";
            // 
            // airTempLabel
            // 
            resources.ApplyResources(this.airTempLabel, "airTempLabel");
            this.airTempLabel.Name = "airTempLabel";
            // 
            // airTempValueLabel
            // 
            resources.ApplyResources(this.airTempValueLabel, "airTempValueLabel");
            this.airTempValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.airTempValueLabel.Name = "airTempValueLabel";
            // 
            // elecTempLabel
            // 
            resources.ApplyResources(this.elecTempLabel, "elecTempLabel");
            this.elecTempLabel.Name = "elecTempLabel";
            // 
            // elecTempValueLabel
            // 
            resources.ApplyResources(this.elecTempValueLabel, "elecTempValueLabel");
            this.elecTempValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.elecTempValueLabel.Name = "elecTempValueLabel";
            // 
            // inkTempLabel
            // 
            resources.ApplyResources(this.inkTempLabel, "inkTempLabel");
            this.inkTempLabel.Name = "inkTempLabel";
            // 
            // inkTempValueLabel
            // 
            resources.ApplyResources(this.inkTempValueLabel, "inkTempValueLabel");
            this.inkTempValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.inkTempValueLabel.Name = "inkTempValueLabel";
            // 
            // printheadStatusLabel
            // 
            resources.ApplyResources(this.printheadStatusLabel, "printheadStatusLabel");
            this.printheadStatusLabel.Name = "printheadStatusLabel";
            // 
            // printheadStatusValueLabel
            // 
            resources.ApplyResources(this.printheadStatusValueLabel, "printheadStatusValueLabel");
            this.printheadStatusValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.printheadStatusValueLabel.Name = "printheadStatusValueLabel";
            // 
            // gutterLabel
            // 
            resources.ApplyResources(this.gutterLabel, "gutterLabel");
            this.gutterLabel.Name = "gutterLabel";
            // 
            // gutterValueLabel
            // 
            resources.ApplyResources(this.gutterValueLabel, "gutterValueLabel");
            this.gutterValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.gutterValueLabel.Name = "gutterValueLabel";
            // 
            // highVoltageLabel
            // 
            resources.ApplyResources(this.highVoltageLabel, "highVoltageLabel");
            this.highVoltageLabel.Name = "highVoltageLabel";
            // 
            // highVoltageValueLabel
            // 
            resources.ApplyResources(this.highVoltageValueLabel, "highVoltageValueLabel");
            this.highVoltageValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.highVoltageValueLabel.Name = "highVoltageValueLabel";
            // 
            // inkStatusLabel
            // 
            resources.ApplyResources(this.inkStatusLabel, "inkStatusLabel");
            this.inkStatusLabel.Name = "inkStatusLabel";
            // 
            // inkStatusValueLabel
            // 
            resources.ApplyResources(this.inkStatusValueLabel, "inkStatusValueLabel");
            this.inkStatusValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.inkStatusValueLabel.Name = "inkStatusValueLabel";
            // 
            // solventStatusLabel
            // 
            resources.ApplyResources(this.solventStatusLabel, "solventStatusLabel");
            this.solventStatusLabel.Name = "solventStatusLabel";
            // 
            // solventStatusValueLabel
            // 
            resources.ApplyResources(this.solventStatusValueLabel, "solventStatusValueLabel");
            this.solventStatusValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.solventStatusValueLabel.Name = "solventStatusValueLabel";
            // 
            // mixStatusLabel
            // 
            resources.ApplyResources(this.mixStatusLabel, "mixStatusLabel");
            this.mixStatusLabel.Name = "mixStatusLabel";
            // 
            // mixStatusValueLabel
            // 
            resources.ApplyResources(this.mixStatusValueLabel, "mixStatusValueLabel");
            this.mixStatusValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.mixStatusValueLabel.Name = "mixStatusValueLabel";
            // 
            // mixRefillStatusLabel
            // 
            resources.ApplyResources(this.mixRefillStatusLabel, "mixRefillStatusLabel");
            this.mixRefillStatusLabel.Name = "mixRefillStatusLabel";
            // 
            // mixRefillStatusValueLabel
            // 
            resources.ApplyResources(this.mixRefillStatusValueLabel, "mixRefillStatusValueLabel");
            this.mixRefillStatusValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.mixRefillStatusValueLabel.Name = "mixRefillStatusValueLabel";
            // 
            // inkHoursLabel
            // 
            resources.ApplyResources(this.inkHoursLabel, "inkHoursLabel");
            this.inkHoursLabel.Name = "inkHoursLabel";
            // 
            // inkHoursValueLabel
            // 
            resources.ApplyResources(this.inkHoursValueLabel, "inkHoursValueLabel");
            this.inkHoursValueLabel.ForeColor = System.Drawing.Color.Blue;
            this.inkHoursValueLabel.Name = "inkHoursValueLabel";
            // 
            // PrinterSetting_CIJStatusDataChildForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PrinterSetting_CIJStatusDataChildForm";
            this.Load += new System.EventHandler(this.PrinterSetting_CIJStatusDataChildForm_Load);
            this.statusGroupBox.ResumeLayout(false);
            this.statusTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox statusGroupBox;
        private System.Windows.Forms.TableLayoutPanel statusTableLayoutPanel;
        private System.Windows.Forms.Label viscosityLabel;
        private System.Windows.Forms.Label mixRefillStatusValueLabel;
        private System.Windows.Forms.Label mixRefillStatusLabel;
        private System.Windows.Forms.Label inkHoursValueLabel;
        private System.Windows.Forms.Label inkHoursLabel;
        private System.Windows.Forms.Label gutterValueLabel;
        private System.Windows.Forms.Label gutterLabel;
        private System.Windows.Forms.Label printheadStatusValueLabel;
        private System.Windows.Forms.Label printheadStatusLabel;
        private System.Windows.Forms.Label inkTempValueLabel;
        private System.Windows.Forms.Label inkTempLabel;
        private System.Windows.Forms.Label elecTempValueLabel;
        private System.Windows.Forms.Label elecTempLabel;
        private System.Windows.Forms.Label airTempValueLabel;
        private System.Windows.Forms.Label airTempLabel;
        private System.Windows.Forms.Label solventStatusValueLabel;
        private System.Windows.Forms.Label solventStatusLabel;
        private System.Windows.Forms.Label inkStatusValueLabel;
        private System.Windows.Forms.Label inkStatusLabel;
        private System.Windows.Forms.Label highVoltageValueLabel;
        private System.Windows.Forms.Label highVoltageLabel;
        private System.Windows.Forms.Label pumpSpeedValueLabel;
        private System.Windows.Forms.Label pumpSpeedLabel;
        private System.Windows.Forms.Label pressureValueLabel;
        private System.Windows.Forms.Label pressureLabel;
        private System.Windows.Forms.Label viscosityValueLabel;
        private System.Windows.Forms.Label mixStatusValueLabel;
        private System.Windows.Forms.Label mixStatusLabel;
        private System.Windows.Forms.Label modulationLabel;
        private System.Windows.Forms.Label modulationValueLabel;
        private System.Windows.Forms.Label pressureSetValueLabel;
        private System.Windows.Forms.Label viscositySetValueLabel;
        private System.Windows.Forms.Label pressureSetLabel;
        private System.Windows.Forms.Label viscositySetLabel;
        private System.Windows.Forms.Label printheadTempValueLabel;
        private System.Windows.Forms.Label printheadTempLabel;
    }
}
