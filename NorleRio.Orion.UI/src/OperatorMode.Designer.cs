namespace NorleRio.Orion.UI
{
    partial class OperatorMode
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OperatorMode));
            this.label_PrintNode = new System.Windows.Forms.Label();
            this.comboBox_PrintNodeList = new System.Windows.Forms.ComboBox();
            this.label_Message = new System.Windows.Forms.Label();
            this.comboBox_MessageList = new System.Windows.Forms.ComboBox();
            this.button_Print = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.substrateComboBox = new System.Windows.Forms.ComboBox();
            this.previewPictureBox = new System.Windows.Forms.PictureBox();
            this.substrateLabel = new System.Windows.Forms.Label();
            this.selectionTimer = new System.Windows.Forms.Timer(this.components);
            this.button_LogOut = new System.Windows.Forms.Button();
            this.errorLabel = new System.Windows.Forms.Label();
            this.refreshPreviewBmpCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.previewPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // label_PrintNode
            // 
            resources.ApplyResources(this.label_PrintNode, "label_PrintNode");
            this.label_PrintNode.Name = "label_PrintNode";
            // 
            // comboBox_PrintNodeList
            // 
            this.comboBox_PrintNodeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_PrintNodeList, "comboBox_PrintNodeList");
            this.comboBox_PrintNodeList.FormattingEnabled = true;
            this.comboBox_PrintNodeList.Name = "comboBox_PrintNodeList";
            this.comboBox_PrintNodeList.SelectedIndexChanged += new System.EventHandler(this.comboBox_PrintNodeList_SelectedIndexChanged);
            // 
            // label_Message
            // 
            resources.ApplyResources(this.label_Message, "label_Message");
            this.label_Message.Name = "label_Message";
            // 
            // comboBox_MessageList
            // 
            this.comboBox_MessageList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_MessageList, "comboBox_MessageList");
            this.comboBox_MessageList.FormattingEnabled = true;
            this.comboBox_MessageList.Name = "comboBox_MessageList";
            this.comboBox_MessageList.SelectedIndexChanged += new System.EventHandler(this.comboBox_MessageList_SelectedIndexChanged);
            // 
            // button_Print
            // 
            this.button_Print.Image = global::NorleRio.Orion.UI.Properties.Resources.print_go32;
            resources.ApplyResources(this.button_Print, "button_Print");
            this.button_Print.Name = "button_Print";
            this.button_Print.UseVisualStyleBackColor = true;
            this.button_Print.Click += new System.EventHandler(this.button_Print_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::NorleRio.Orion.UI.Properties.Resources.AboutOrion;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // substrateComboBox
            // 
            this.substrateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.substrateComboBox, "substrateComboBox");
            this.substrateComboBox.FormattingEnabled = true;
            this.substrateComboBox.Name = "substrateComboBox";
            this.substrateComboBox.SelectedIndexChanged += new System.EventHandler(this.substrateComboBox_SelectedIndexChanged);
            // 
            // previewPictureBox
            // 
            this.previewPictureBox.BackColor = System.Drawing.Color.White;
            this.previewPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.previewPictureBox, "previewPictureBox");
            this.previewPictureBox.Name = "previewPictureBox";
            this.previewPictureBox.TabStop = false;
            // 
            // substrateLabel
            // 
            resources.ApplyResources(this.substrateLabel, "substrateLabel");
            this.substrateLabel.Name = "substrateLabel";
            // 
            // selectionTimer
            // 
            this.selectionTimer.Interval = 250;
            this.selectionTimer.Tick += new System.EventHandler(this.selectionTimer_Tick);
            // 
            // button_LogOut
            // 
            resources.ApplyResources(this.button_LogOut, "button_LogOut");
            this.button_LogOut.Name = "button_LogOut";
            this.button_LogOut.UseVisualStyleBackColor = true;
            this.button_LogOut.Click += new System.EventHandler(this.button_Logout_Click);
            // 
            // errorLabel
            // 
            this.errorLabel.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.errorLabel, "errorLabel");
            this.errorLabel.Name = "errorLabel";
            // 
            // refreshPreviewBmpCheckBox
            // 
            resources.ApplyResources(this.refreshPreviewBmpCheckBox, "refreshPreviewBmpCheckBox");
            this.refreshPreviewBmpCheckBox.Name = "refreshPreviewBmpCheckBox";
            this.refreshPreviewBmpCheckBox.UseVisualStyleBackColor = true;
            this.refreshPreviewBmpCheckBox.CheckedChanged += new System.EventHandler(this.refreshPreviewBmpCheckBox_CheckedChanged);
            // 
            // OperatorMode
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.refreshPreviewBmpCheckBox);
            this.Controls.Add(this.errorLabel);
            this.Controls.Add(this.substrateLabel);
            this.Controls.Add(this.substrateComboBox);
            this.Controls.Add(this.previewPictureBox);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.button_LogOut);
            this.Controls.Add(this.button_Print);
            this.Controls.Add(this.comboBox_MessageList);
            this.Controls.Add(this.label_Message);
            this.Controls.Add(this.comboBox_PrintNodeList);
            this.Controls.Add(this.label_PrintNode);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OperatorMode";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OperatorMode_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OperatorMode_FormClosed);
            this.Load += new System.EventHandler(this.OperatorMode_Load);
            this.Shown += new System.EventHandler(this.OperatorMode_Shown);
            this.SizeChanged += new System.EventHandler(this.OperatorMode_SizeChanged);
            this.Controls.SetChildIndex(this.label_PrintNode, 0);
            this.Controls.SetChildIndex(this.comboBox_PrintNodeList, 0);
            this.Controls.SetChildIndex(this.label_Message, 0);
            this.Controls.SetChildIndex(this.comboBox_MessageList, 0);
            this.Controls.SetChildIndex(this.button_Print, 0);
            this.Controls.SetChildIndex(this.button_LogOut, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.previewPictureBox, 0);
            this.Controls.SetChildIndex(this.substrateComboBox, 0);
            this.Controls.SetChildIndex(this.substrateLabel, 0);
            this.Controls.SetChildIndex(this.errorLabel, 0);
            this.Controls.SetChildIndex(this.refreshPreviewBmpCheckBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.previewPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_PrintNode;
        private System.Windows.Forms.ComboBox comboBox_PrintNodeList;
        private System.Windows.Forms.Label label_Message;
        private System.Windows.Forms.ComboBox comboBox_MessageList;
        private System.Windows.Forms.Button button_Print;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ComboBox substrateComboBox;
        private System.Windows.Forms.PictureBox previewPictureBox;
        private System.Windows.Forms.Label substrateLabel;
        private System.Windows.Forms.Timer selectionTimer;
        private System.Windows.Forms.Button button_LogOut;
        private System.Windows.Forms.Label errorLabel;
        private System.Windows.Forms.CheckBox refreshPreviewBmpCheckBox;
    }
}
