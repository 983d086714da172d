namespace NorleRio.Orion.UIOperatorTablet
{
    partial class UserDataForm
    {
        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDataForm));
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.touchKeyboardCheckBox = new System.Windows.Forms.CheckBox();
            this.childPanel = new System.Windows.Forms.Panel();
            this.userDataTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.promptLabel1 = new System.Windows.Forms.Label();
            this.inputTextBox1 = new System.Windows.Forms.TextBox();
            this.requiredLabel1 = new System.Windows.Forms.Label();
            this.tipLabel1 = new System.Windows.Forms.Label();
            this.scannedBarcodeTextBox = new System.Windows.Forms.TextBox();
            this.mainTableLayoutPanel.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.childPanel.SuspendLayout();
            this.userDataTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.childPanel, 0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.ClientSizeChanged += new System.EventHandler(this.childPanel_ClientSizeChanged);
            // 
            // buttonTableLayoutPanel
            // 
            resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
            this.buttonTableLayoutPanel.Controls.Add(this.okButton, 2, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 3, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.touchKeyboardCheckBox, 0, 0);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_ok;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // touchKeyboardCheckBox
            // 
            resources.ApplyResources(this.touchKeyboardCheckBox, "touchKeyboardCheckBox");
            this.touchKeyboardCheckBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_keyboard;
            this.touchKeyboardCheckBox.Name = "touchKeyboardCheckBox";
            this.touchKeyboardCheckBox.UseVisualStyleBackColor = true;
            this.touchKeyboardCheckBox.CheckedChanged += new System.EventHandler(this.touchKeyboardCheckBox_CheckedChanged);
            this.touchKeyboardCheckBox.GotFocus += new System.EventHandler(this.touchKeyboardCheckBox_GotFocus);
            // 
            // childPanel
            // 
            resources.ApplyResources(this.childPanel, "childPanel");
            this.childPanel.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.childPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.childPanel.Controls.Add(this.userDataTableLayoutPanel);
            this.childPanel.Name = "childPanel";
            // 
            // userDataTableLayoutPanel
            // 
            resources.ApplyResources(this.userDataTableLayoutPanel, "userDataTableLayoutPanel");
            this.userDataTableLayoutPanel.Controls.Add(this.promptLabel1, 0, 0);
            this.userDataTableLayoutPanel.Controls.Add(this.inputTextBox1, 1, 0);
            this.userDataTableLayoutPanel.Controls.Add(this.requiredLabel1, 2, 0);
            this.userDataTableLayoutPanel.Controls.Add(this.tipLabel1, 3, 0);
            this.userDataTableLayoutPanel.Name = "userDataTableLayoutPanel";
            // 
            // promptLabel1
            // 
            resources.ApplyResources(this.promptLabel1, "promptLabel1");
            this.promptLabel1.Name = "promptLabel1";
            // 
            // inputTextBox1
            // 
            resources.ApplyResources(this.inputTextBox1, "inputTextBox1");
            this.inputTextBox1.Name = "inputTextBox1";
            // 
            // requiredLabel1
            // 
            resources.ApplyResources(this.requiredLabel1, "requiredLabel1");
            this.requiredLabel1.Name = "requiredLabel1";
            // 
            // tipLabel1
            // 
            resources.ApplyResources(this.tipLabel1, "tipLabel1");
            this.tipLabel1.Name = "tipLabel1";
            // 
            // scannedBarcodeTextBox
            // 
            resources.ApplyResources(this.scannedBarcodeTextBox, "scannedBarcodeTextBox");
            this.scannedBarcodeTextBox.Name = "scannedBarcodeTextBox";
            this.scannedBarcodeTextBox.TabStop = false;
            // 
            // UserDataForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserDataForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UserDataForm_FormClosed);
            this.Load += new System.EventHandler(this.UserDataForm_Load);
            this.Controls.SetChildIndex(this.mainTableLayoutPanel, 0);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.PerformLayout();
            this.childPanel.ResumeLayout(false);
            this.userDataTableLayoutPanel.ResumeLayout(false);
            this.userDataTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.CheckBox touchKeyboardCheckBox;
        private System.Windows.Forms.Panel childPanel;
        private System.Windows.Forms.TableLayoutPanel userDataTableLayoutPanel;
        private System.Windows.Forms.Label promptLabel1;
        private System.Windows.Forms.TextBox inputTextBox1;
        private System.Windows.Forms.Label requiredLabel1;
        private System.Windows.Forms.Label tipLabel1;
        private System.Windows.Forms.TextBox scannedBarcodeTextBox;
    }
}
