namespace NorleRio.Orion.UI
{
    partial class DBConnectAzureBCAPIChildForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBConnectAzureBCAPIChildForm));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.dataJsonPathTextBox = new System.Windows.Forms.TextBox();
            this.dataJsonPathLabel = new System.Windows.Forms.Label();
            this.dataFilterTextBox = new System.Windows.Forms.TextBox();
            this.previewDataTextBox = new System.Windows.Forms.TextBox();
            this.previewDataLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.apiURLTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.metaDataURLTextBox = new System.Windows.Forms.TextBox();
            this.metaDataURLLabel = new System.Windows.Forms.Label();
            this.clientIdTextBox = new System.Windows.Forms.TextBox();
            this.clientSecretTextBox = new System.Windows.Forms.TextBox();
            this.clientIdLabel = new System.Windows.Forms.Label();
            this.clientSecretLlabel = new System.Windows.Forms.Label();
            this.scopeTextBox = new System.Windows.Forms.TextBox();
            this.scopeLabel = new System.Windows.Forms.Label();
            this.authURLLabel = new System.Windows.Forms.Label();
            this.authURLTextBox = new System.Windows.Forms.TextBox();
            this.authTestButton = new System.Windows.Forms.Button();
            this.showHidePasswordButton = new System.Windows.Forms.Button();
            this.authTypeLabel = new System.Windows.Forms.Label();
            this.authTypeComboBox = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.dataJsonPathTextBox, 1, 10);
            this.tableLayoutPanel.Controls.Add(this.dataJsonPathLabel, 0, 10);
            this.tableLayoutPanel.Controls.Add(this.dataFilterTextBox, 1, 8);
            this.tableLayoutPanel.Controls.Add(this.previewDataTextBox, 1, 9);
            this.tableLayoutPanel.Controls.Add(this.previewDataLabel, 0, 9);
            this.tableLayoutPanel.Controls.Add(this.label2, 0, 8);
            this.tableLayoutPanel.Controls.Add(this.apiURLTextBox, 1, 7);
            this.tableLayoutPanel.Controls.Add(this.label1, 0, 7);
            this.tableLayoutPanel.Controls.Add(this.metaDataURLTextBox, 1, 6);
            this.tableLayoutPanel.Controls.Add(this.metaDataURLLabel, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.clientIdTextBox, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.clientSecretTextBox, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.clientIdLabel, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.clientSecretLlabel, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.scopeTextBox, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.scopeLabel, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.authURLLabel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.authURLTextBox, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.authTestButton, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.showHidePasswordButton, 2, 3);
            this.tableLayoutPanel.Controls.Add(this.authTypeLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.authTypeComboBox, 1, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // dataJsonPathTextBox
            // 
            resources.ApplyResources(this.dataJsonPathTextBox, "dataJsonPathTextBox");
            this.dataJsonPathTextBox.Name = "dataJsonPathTextBox";
            // 
            // dataJsonPathLabel
            // 
            resources.ApplyResources(this.dataJsonPathLabel, "dataJsonPathLabel");
            this.dataJsonPathLabel.Name = "dataJsonPathLabel";
            // 
            // dataFilterTextBox
            // 
            this.tableLayoutPanel.SetColumnSpan(this.dataFilterTextBox, 2);
            resources.ApplyResources(this.dataFilterTextBox, "dataFilterTextBox");
            this.dataFilterTextBox.Name = "dataFilterTextBox";
            // 
            // previewDataTextBox
            // 
            this.tableLayoutPanel.SetColumnSpan(this.previewDataTextBox, 2);
            resources.ApplyResources(this.previewDataTextBox, "previewDataTextBox");
            this.previewDataTextBox.Name = "previewDataTextBox";
            // 
            // previewDataLabel
            // 
            resources.ApplyResources(this.previewDataLabel, "previewDataLabel");
            this.previewDataLabel.Name = "previewDataLabel";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // apiURLTextBox
            // 
            this.tableLayoutPanel.SetColumnSpan(this.apiURLTextBox, 2);
            resources.ApplyResources(this.apiURLTextBox, "apiURLTextBox");
            this.apiURLTextBox.Name = "apiURLTextBox";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // metaDataURLTextBox
            // 
            this.tableLayoutPanel.SetColumnSpan(this.metaDataURLTextBox, 2);
            resources.ApplyResources(this.metaDataURLTextBox, "metaDataURLTextBox");
            this.metaDataURLTextBox.Name = "metaDataURLTextBox";
            // 
            // metaDataURLLabel
            // 
            resources.ApplyResources(this.metaDataURLLabel, "metaDataURLLabel");
            this.metaDataURLLabel.Name = "metaDataURLLabel";
            // 
            // clientIdTextBox
            // 
            this.tableLayoutPanel.SetColumnSpan(this.clientIdTextBox, 2);
            resources.ApplyResources(this.clientIdTextBox, "clientIdTextBox");
            this.clientIdTextBox.Name = "clientIdTextBox";
            // 
            // clientSecretTextBox
            // 
            resources.ApplyResources(this.clientSecretTextBox, "clientSecretTextBox");
            this.clientSecretTextBox.Name = "clientSecretTextBox";
            // 
            // clientIdLabel
            // 
            resources.ApplyResources(this.clientIdLabel, "clientIdLabel");
            this.clientIdLabel.Name = "clientIdLabel";
            // 
            // clientSecretLlabel
            // 
            resources.ApplyResources(this.clientSecretLlabel, "clientSecretLlabel");
            this.clientSecretLlabel.Name = "clientSecretLlabel";
            // 
            // scopeTextBox
            // 
            this.tableLayoutPanel.SetColumnSpan(this.scopeTextBox, 2);
            resources.ApplyResources(this.scopeTextBox, "scopeTextBox");
            this.scopeTextBox.Name = "scopeTextBox";
            // 
            // scopeLabel
            // 
            resources.ApplyResources(this.scopeLabel, "scopeLabel");
            this.scopeLabel.Name = "scopeLabel";
            // 
            // authURLLabel
            // 
            resources.ApplyResources(this.authURLLabel, "authURLLabel");
            this.authURLLabel.Name = "authURLLabel";
            // 
            // authURLTextBox
            // 
            this.tableLayoutPanel.SetColumnSpan(this.authURLTextBox, 2);
            resources.ApplyResources(this.authURLTextBox, "authURLTextBox");
            this.authURLTextBox.Name = "authURLTextBox";
            // 
            // authTestButton
            // 
            this.tableLayoutPanel.SetColumnSpan(this.authTestButton, 2);
            resources.ApplyResources(this.authTestButton, "authTestButton");
            this.authTestButton.Name = "authTestButton";
            this.authTestButton.UseVisualStyleBackColor = true;
            this.authTestButton.Click += new System.EventHandler(this.authTestButton_Click);
            // 
            // showHidePasswordButton
            // 
            resources.ApplyResources(this.showHidePasswordButton, "showHidePasswordButton");
            this.showHidePasswordButton.Name = "showHidePasswordButton";
            this.showHidePasswordButton.UseVisualStyleBackColor = true;
            this.showHidePasswordButton.Click += new System.EventHandler(this.showHidePasswordButton_Click);
            // 
            // authTypeLabel
            // 
            resources.ApplyResources(this.authTypeLabel, "authTypeLabel");
            this.authTypeLabel.Name = "authTypeLabel";
            // 
            // authTypeComboBox
            // 
            resources.ApplyResources(this.authTypeComboBox, "authTypeComboBox");
            this.authTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.authTypeComboBox.FormattingEnabled = true;
            this.authTypeComboBox.Items.AddRange(new object[] {
            resources.GetString("authTypeComboBox.Items"),
            resources.GetString("authTypeComboBox.Items1")});
            this.authTypeComboBox.Name = "authTypeComboBox";
            this.authTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.authTypeComboBox_SelectedIndexChanged);
            // 
            // DBConnectAzureBCAPIChildForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DBConnectAzureBCAPIChildForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DBConnectAzureBCAPIChildForm_Load);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label authURLLabel;
        private System.Windows.Forms.TextBox authURLTextBox;
        private System.Windows.Forms.Label scopeLabel;
        private System.Windows.Forms.TextBox scopeTextBox;
        private System.Windows.Forms.TextBox clientIdTextBox;
        private System.Windows.Forms.TextBox clientSecretTextBox;
        private System.Windows.Forms.Label clientIdLabel;
        private System.Windows.Forms.Label clientSecretLlabel;
        private System.Windows.Forms.TextBox metaDataURLTextBox;
        private System.Windows.Forms.Label metaDataURLLabel;
        private System.Windows.Forms.TextBox apiURLTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox dataFilterTextBox;
        private System.Windows.Forms.TextBox previewDataTextBox;
        private System.Windows.Forms.Label previewDataLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button authTestButton;
        private System.Windows.Forms.Button showHidePasswordButton;
        private System.Windows.Forms.Label authTypeLabel;
        private System.Windows.Forms.ComboBox authTypeComboBox;
        private System.Windows.Forms.TextBox dataJsonPathTextBox;
        private System.Windows.Forms.Label dataJsonPathLabel;
    }
}
