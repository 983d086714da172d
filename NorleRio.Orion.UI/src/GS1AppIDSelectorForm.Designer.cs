namespace NorleRio.Orion.UI
{
    partial class GS1AppIDSelectorForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GS1AppIDSelectorForm));
            this.aiListView = new System.Windows.Forms.ListView();
            this.aiColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.formatColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.descColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.aiImageList = new System.Windows.Forms.ImageList(this.components);
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.aiLinkLabel = new System.Windows.Forms.LinkLabel();
            this.dataTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.noteLabel = new System.Windows.Forms.Label();
            this.dataAILabel = new System.Windows.Forms.Label();
            this.inputDataLabel = new System.Windows.Forms.Label();
            this.dataTextBox = new System.Windows.Forms.TextBox();
            this.mainTableLayoutPanel.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.dataTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // aiListView
            // 
            this.aiListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.aiColumnHeader,
            this.formatColumnHeader,
            this.descColumnHeader});
            resources.ApplyResources(this.aiListView, "aiListView");
            this.aiListView.FullRowSelect = true;
            this.aiListView.GridLines = true;
            this.aiListView.HideSelection = false;
            this.aiListView.Name = "aiListView";
            this.aiListView.SmallImageList = this.aiImageList;
            this.aiListView.UseCompatibleStateImageBehavior = false;
            this.aiListView.View = System.Windows.Forms.View.Details;
            this.aiListView.SelectedIndexChanged += new System.EventHandler(this.aiListView_SelectedIndexChanged);
            // 
            // aiColumnHeader
            // 
            resources.ApplyResources(this.aiColumnHeader, "aiColumnHeader");
            // 
            // formatColumnHeader
            // 
            resources.ApplyResources(this.formatColumnHeader, "formatColumnHeader");
            // 
            // descColumnHeader
            // 
            resources.ApplyResources(this.descColumnHeader, "descColumnHeader");
            // 
            // aiImageList
            // 
            this.aiImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.aiImageList, "aiImageList");
            this.aiImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.aiListView, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.dataTableLayoutPanel, 0, 1);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // buttonTableLayoutPanel
            // 
            resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
            this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 2, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.okButton, 1, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.aiLinkLabel, 0, 0);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // aiLinkLabel
            // 
            resources.ApplyResources(this.aiLinkLabel, "aiLinkLabel");
            this.aiLinkLabel.Name = "aiLinkLabel";
            this.aiLinkLabel.TabStop = true;
            this.aiLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.aiLinkLabel_LinkClicked);
            // 
            // dataTableLayoutPanel
            // 
            resources.ApplyResources(this.dataTableLayoutPanel, "dataTableLayoutPanel");
            this.dataTableLayoutPanel.Controls.Add(this.noteLabel, 1, 1);
            this.dataTableLayoutPanel.Controls.Add(this.dataAILabel, 0, 0);
            this.dataTableLayoutPanel.Controls.Add(this.inputDataLabel, 0, 0);
            this.dataTableLayoutPanel.Controls.Add(this.dataTextBox, 2, 0);
            this.dataTableLayoutPanel.Name = "dataTableLayoutPanel";
            // 
            // noteLabel
            // 
            resources.ApplyResources(this.noteLabel, "noteLabel");
            this.dataTableLayoutPanel.SetColumnSpan(this.noteLabel, 2);
            this.noteLabel.Name = "noteLabel";
            // 
            // dataAILabel
            // 
            resources.ApplyResources(this.dataAILabel, "dataAILabel");
            this.dataAILabel.Name = "dataAILabel";
            // 
            // inputDataLabel
            // 
            resources.ApplyResources(this.inputDataLabel, "inputDataLabel");
            this.inputDataLabel.Name = "inputDataLabel";
            // 
            // dataTextBox
            // 
            resources.ApplyResources(this.dataTextBox, "dataTextBox");
            this.dataTextBox.Name = "dataTextBox";
            // 
            // GS1AppIDSelectorForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GS1AppIDSelectorForm";
            this.Load += new System.EventHandler(this.GS1AppIDSelectorForm_Load);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.dataTableLayoutPanel.ResumeLayout(false);
            this.dataTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView aiListView;
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TableLayoutPanel dataTableLayoutPanel;
        private System.Windows.Forms.Label inputDataLabel;
        private System.Windows.Forms.Label dataAILabel;
        private System.Windows.Forms.TextBox dataTextBox;
        private System.Windows.Forms.ColumnHeader aiColumnHeader;
        private System.Windows.Forms.ColumnHeader descColumnHeader;
        private System.Windows.Forms.ColumnHeader formatColumnHeader;
        private System.Windows.Forms.ImageList aiImageList;
        private System.Windows.Forms.LinkLabel aiLinkLabel;
        private System.Windows.Forms.Label noteLabel;
    }
}
