namespace NorleRio.Orion.UI
{
    partial class UserEditorForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserEditorForm));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.checkNoneButton = new System.Windows.Forms.Button();
            this.checkAllButton = new System.Windows.Forms.Button();
            this.userPanel = new System.Windows.Forms.Panel();
            this.jetlineCheckBox = new System.Windows.Forms.CheckBox();
            this.cijCheckBox = new System.Windows.Forms.CheckBox();
            this.soloPilotCheckBox = new System.Windows.Forms.CheckBox();
            this.coPilotCheckBox = new System.Windows.Forms.CheckBox();
            this.featureListLabel = new System.Windows.Forms.Label();
            this.userRoleComboBox = new System.Windows.Forms.ComboBox();
            this.userRoleLabel = new System.Windows.Forms.Label();
            this.confirmPasswordTextBox = new System.Windows.Forms.TextBox();
            this.confirmPasswordlabel = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.loginIDTextBox = new System.Windows.Forms.TextBox();
            this.loginIDLabel = new System.Windows.Forms.Label();
            this.featureListView = new System.Windows.Forms.ListView();
            this.mainTableLayoutPanel.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.userPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList, "imageList");
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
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
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.userPanel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.featureListView, 0, 1);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // buttonTableLayoutPanel
            // 
            resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
            this.buttonTableLayoutPanel.Controls.Add(this.checkNoneButton, 1, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 4, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.okButton, 3, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.checkAllButton, 0, 0);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            // 
            // checkNoneButton
            // 
            resources.ApplyResources(this.checkNoneButton, "checkNoneButton");
            this.checkNoneButton.Name = "checkNoneButton";
            this.checkNoneButton.UseVisualStyleBackColor = true;
            this.checkNoneButton.Click += new System.EventHandler(this.checkNoneButton_Click);
            // 
            // checkAllButton
            // 
            resources.ApplyResources(this.checkAllButton, "checkAllButton");
            this.checkAllButton.Name = "checkAllButton";
            this.checkAllButton.UseVisualStyleBackColor = true;
            this.checkAllButton.Click += new System.EventHandler(this.checkAllButton_Click);
            // 
            // userPanel
            // 
            this.userPanel.Controls.Add(this.jetlineCheckBox);
            this.userPanel.Controls.Add(this.cijCheckBox);
            this.userPanel.Controls.Add(this.soloPilotCheckBox);
            this.userPanel.Controls.Add(this.coPilotCheckBox);
            this.userPanel.Controls.Add(this.featureListLabel);
            this.userPanel.Controls.Add(this.userRoleComboBox);
            this.userPanel.Controls.Add(this.userRoleLabel);
            this.userPanel.Controls.Add(this.confirmPasswordTextBox);
            this.userPanel.Controls.Add(this.confirmPasswordlabel);
            this.userPanel.Controls.Add(this.passwordTextBox);
            this.userPanel.Controls.Add(this.passwordLabel);
            this.userPanel.Controls.Add(this.loginIDTextBox);
            this.userPanel.Controls.Add(this.loginIDLabel);
            resources.ApplyResources(this.userPanel, "userPanel");
            this.userPanel.Name = "userPanel";
            // 
            // jetlineCheckBox
            // 
            resources.ApplyResources(this.jetlineCheckBox, "jetlineCheckBox");
            this.jetlineCheckBox.Name = "jetlineCheckBox";
            this.jetlineCheckBox.UseVisualStyleBackColor = true;
            this.jetlineCheckBox.CheckedChanged += new System.EventHandler(this.jetlineCheckBox_CheckedChanged);
            // 
            // cijCheckBox
            // 
            resources.ApplyResources(this.cijCheckBox, "cijCheckBox");
            this.cijCheckBox.Name = "cijCheckBox";
            this.cijCheckBox.UseVisualStyleBackColor = true;
            this.cijCheckBox.CheckedChanged += new System.EventHandler(this.cijCheckBox_CheckedChanged);
            // 
            // soloPilotCheckBox
            // 
            resources.ApplyResources(this.soloPilotCheckBox, "soloPilotCheckBox");
            this.soloPilotCheckBox.Name = "soloPilotCheckBox";
            this.soloPilotCheckBox.UseVisualStyleBackColor = true;
            this.soloPilotCheckBox.CheckedChanged += new System.EventHandler(this.soloPilotCheckBox_CheckedChanged);
            // 
            // coPilotCheckBox
            // 
            resources.ApplyResources(this.coPilotCheckBox, "coPilotCheckBox");
            this.coPilotCheckBox.Name = "coPilotCheckBox";
            this.coPilotCheckBox.UseVisualStyleBackColor = true;
            this.coPilotCheckBox.CheckedChanged += new System.EventHandler(this.coPilotCheckBox_CheckedChanged);
            // 
            // featureListLabel
            // 
            resources.ApplyResources(this.featureListLabel, "featureListLabel");
            this.featureListLabel.Name = "featureListLabel";
            // 
            // userRoleComboBox
            // 
            this.userRoleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.userRoleComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.userRoleComboBox, "userRoleComboBox");
            this.userRoleComboBox.Name = "userRoleComboBox";
            this.userRoleComboBox.SelectedIndexChanged += new System.EventHandler(this.userRoleComboBox_SelectedIndexChanged);
            // 
            // userRoleLabel
            // 
            resources.ApplyResources(this.userRoleLabel, "userRoleLabel");
            this.userRoleLabel.Name = "userRoleLabel";
            // 
            // confirmPasswordTextBox
            // 
            resources.ApplyResources(this.confirmPasswordTextBox, "confirmPasswordTextBox");
            this.confirmPasswordTextBox.Name = "confirmPasswordTextBox";
            this.confirmPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // confirmPasswordlabel
            // 
            resources.ApplyResources(this.confirmPasswordlabel, "confirmPasswordlabel");
            this.confirmPasswordlabel.Name = "confirmPasswordlabel";
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.UseSystemPasswordChar = true;
            // 
            // passwordLabel
            // 
            resources.ApplyResources(this.passwordLabel, "passwordLabel");
            this.passwordLabel.Name = "passwordLabel";
            // 
            // loginIDTextBox
            // 
            resources.ApplyResources(this.loginIDTextBox, "loginIDTextBox");
            this.loginIDTextBox.Name = "loginIDTextBox";
            // 
            // loginIDLabel
            // 
            resources.ApplyResources(this.loginIDLabel, "loginIDLabel");
            this.loginIDLabel.Name = "loginIDLabel";
            // 
            // featureListView
            // 
            this.featureListView.CheckBoxes = true;
            resources.ApplyResources(this.featureListView, "featureListView");
            this.featureListView.FullRowSelect = true;
            this.featureListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.featureListView.HideSelection = false;
            this.featureListView.Name = "featureListView";
            this.featureListView.SmallImageList = this.imageList;
            this.featureListView.UseCompatibleStateImageBehavior = false;
            this.featureListView.View = System.Windows.Forms.View.List;
            this.featureListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.featureListView_ItemChecked);
            // 
            // UserEditorForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MinimizeBox = false;
            this.Name = "UserEditorForm";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.UserEditorForm_Load);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.userPanel.ResumeLayout(false);
            this.userPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Panel userPanel;
        private System.Windows.Forms.TextBox confirmPasswordTextBox;
        private System.Windows.Forms.Label confirmPasswordlabel;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.TextBox loginIDTextBox;
        private System.Windows.Forms.Label loginIDLabel;
        private System.Windows.Forms.Label userRoleLabel;
        private System.Windows.Forms.ComboBox userRoleComboBox;
        private System.Windows.Forms.Label featureListLabel;
        private System.Windows.Forms.ListView featureListView;
        private System.Windows.Forms.CheckBox cijCheckBox;
        private System.Windows.Forms.CheckBox soloPilotCheckBox;
        private System.Windows.Forms.CheckBox coPilotCheckBox;
        private System.Windows.Forms.CheckBox jetlineCheckBox;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button checkNoneButton;
        private System.Windows.Forms.Button checkAllButton;
    }
}
