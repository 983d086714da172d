using NorleRio.Orion.UIRESTApiServer.Properties;

namespace NorleRio.Orion.UIRESTApiServer
{
    partial class RESTApiServerForm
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
            this.serverStatusLabel = new System.Windows.Forms.Label();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.serverLogTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.serverLogRichTextBox = new NorleRio.Orion.UI.RichTextBox50W();
            this.serverOperationTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.startServerButton = new System.Windows.Forms.Button();
            this.stopServerButton = new System.Windows.Forms.Button();
            this.serverSettingsButton = new System.Windows.Forms.Button();
            this.serverStatusStrip = new System.Windows.Forms.StatusStrip();
            this.statusToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.serverStatusToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.requestCountToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.datetimeToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainTimer = new System.Windows.Forms.Timer(this.components);
            this.mainTableLayoutPanel.SuspendLayout();
            this.serverLogTableLayoutPanel.SuspendLayout();
            this.serverOperationTableLayoutPanel.SuspendLayout();
            this.serverStatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // serverStatusLabel
            // 
            this.serverStatusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverStatusLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.serverStatusLabel.Location = new System.Drawing.Point(0, 5);
            this.serverStatusLabel.Margin = new System.Windows.Forms.Padding(0);
            this.serverStatusLabel.Name = "serverStatusLabel";
            this.serverStatusLabel.Size = new System.Drawing.Size(855, 22);
            this.serverStatusLabel.TabIndex = 0;
            this.serverStatusLabel.Text = "Server Status:";
            this.serverStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Controls.Add(this.serverLogTableLayoutPanel, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.serverStatusLabel, 0, 0);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.mainTableLayoutPanel.RowCount = 2;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(855, 599);
            this.mainTableLayoutPanel.TabIndex = 4;
            // 
            // serverLogTableLayoutPanel
            // 
            this.serverLogTableLayoutPanel.ColumnCount = 2;
            this.serverLogTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.serverLogTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 198F));
            this.serverLogTableLayoutPanel.Controls.Add(this.serverLogRichTextBox, 0, 0);
            this.serverLogTableLayoutPanel.Controls.Add(this.serverOperationTableLayoutPanel, 1, 0);
            this.serverLogTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverLogTableLayoutPanel.Location = new System.Drawing.Point(3, 30);
            this.serverLogTableLayoutPanel.Name = "serverLogTableLayoutPanel";
            this.serverLogTableLayoutPanel.RowCount = 1;
            this.serverLogTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.serverLogTableLayoutPanel.Size = new System.Drawing.Size(849, 566);
            this.serverLogTableLayoutPanel.TabIndex = 1;
            // 
            // serverLogRichTextBox
            // 
            this.serverLogRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverLogRichTextBox.Location = new System.Drawing.Point(1, 1);
            this.serverLogRichTextBox.Margin = new System.Windows.Forms.Padding(1);
            this.serverLogRichTextBox.Name = "serverLogRichTextBox";
            this.serverLogRichTextBox.ReadOnly = true;
            this.serverLogRichTextBox.Size = new System.Drawing.Size(649, 564);
            this.serverLogRichTextBox.TabIndex = 0;
            this.serverLogRichTextBox.Text = "";
            this.serverLogRichTextBox.WordWrap = false;
            // 
            // serverOperationTableLayoutPanel
            // 
            this.serverOperationTableLayoutPanel.ColumnCount = 1;
            this.serverOperationTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.serverOperationTableLayoutPanel.Controls.Add(this.startServerButton, 0, 0);
            this.serverOperationTableLayoutPanel.Controls.Add(this.stopServerButton, 0, 1);
            this.serverOperationTableLayoutPanel.Controls.Add(this.serverSettingsButton, 0, 3);
            this.serverOperationTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverOperationTableLayoutPanel.Location = new System.Drawing.Point(663, 0);
            this.serverOperationTableLayoutPanel.Margin = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.serverOperationTableLayoutPanel.Name = "serverOperationTableLayoutPanel";
            this.serverOperationTableLayoutPanel.RowCount = 4;
            this.serverOperationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 54F));
            this.serverOperationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 54F));
            this.serverOperationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.serverOperationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 54F));
            this.serverOperationTableLayoutPanel.Size = new System.Drawing.Size(186, 566);
            this.serverOperationTableLayoutPanel.TabIndex = 0;
            // 
            // startServerButton
            // 
            this.startServerButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.startServerButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.startServerButton.Location = new System.Drawing.Point(0, 0);
            this.startServerButton.Margin = new System.Windows.Forms.Padding(0, 0, 2, 9);
            this.startServerButton.Name = "startServerButton";
            this.startServerButton.Size = new System.Drawing.Size(184, 45);
            this.startServerButton.TabIndex = 0;
            this.startServerButton.Text = "&Start Server";
            this.startServerButton.UseVisualStyleBackColor = true;
            this.startServerButton.Click += new System.EventHandler(this.startServerButton_Click);
            // 
            // stopServerButton
            // 
            this.stopServerButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stopServerButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.stopServerButton.Location = new System.Drawing.Point(0, 54);
            this.stopServerButton.Margin = new System.Windows.Forms.Padding(0, 0, 2, 9);
            this.stopServerButton.Name = "stopServerButton";
            this.stopServerButton.Size = new System.Drawing.Size(184, 45);
            this.stopServerButton.TabIndex = 1;
            this.stopServerButton.Text = "St&op Server";
            this.stopServerButton.UseVisualStyleBackColor = true;
            this.stopServerButton.Click += new System.EventHandler(this.stopServerButton_Click);
            // 
            // serverSettingsButton
            // 
            this.serverSettingsButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverSettingsButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.serverSettingsButton.Location = new System.Drawing.Point(0, 512);
            this.serverSettingsButton.Margin = new System.Windows.Forms.Padding(0, 0, 2, 9);
            this.serverSettingsButton.Name = "serverSettingsButton";
            this.serverSettingsButton.Size = new System.Drawing.Size(184, 45);
            this.serverSettingsButton.TabIndex = 2;
            this.serverSettingsButton.Text = "Server Se&ttings...";
            this.serverSettingsButton.UseVisualStyleBackColor = true;
            this.serverSettingsButton.Click += new System.EventHandler(this.serverSettingsButton_Click);
            // 
            // serverStatusStrip
            // 
            this.serverStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusToolStripStatusLabel,
            this.serverStatusToolStripStatusLabel,
            this.requestCountToolStripStatusLabel,
            this.datetimeToolStripStatusLabel});
            this.serverStatusStrip.Location = new System.Drawing.Point(0, 599);
            this.serverStatusStrip.Name = "serverStatusStrip";
            this.serverStatusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.serverStatusStrip.ShowItemToolTips = true;
            this.serverStatusStrip.Size = new System.Drawing.Size(855, 24);
            this.serverStatusStrip.TabIndex = 5;
            this.serverStatusStrip.Text = "statusStrip1";
            // 
            // statusToolStripStatusLabel
            // 
            this.statusToolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.statusToolStripStatusLabel.Name = "statusToolStripStatusLabel";
            this.statusToolStripStatusLabel.Size = new System.Drawing.Size(424, 19);
            this.statusToolStripStatusLabel.Spring = true;
            // 
            // serverStatusToolStripStatusLabel
            // 
            this.serverStatusToolStripStatusLabel.AutoSize = false;
            this.serverStatusToolStripStatusLabel.BackColor = System.Drawing.Color.Green;
            this.serverStatusToolStripStatusLabel.ForeColor = System.Drawing.Color.White;
            this.serverStatusToolStripStatusLabel.Name = "serverStatusToolStripStatusLabel";
            this.serverStatusToolStripStatusLabel.Size = new System.Drawing.Size(200, 19);
            this.serverStatusToolStripStatusLabel.Text = "SERVER RUNNING";
            // 
            // requestCountToolStripStatusLabel
            // 
            this.requestCountToolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.requestCountToolStripStatusLabel.Name = "requestCountToolStripStatusLabel";
            this.requestCountToolStripStatusLabel.Size = new System.Drawing.Size(105, 19);
            this.requestCountToolStripStatusLabel.Text = "Total Requests: 10";
            // 
            // datetimeToolStripStatusLabel
            // 
            this.datetimeToolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.datetimeToolStripStatusLabel.Name = "datetimeToolStripStatusLabel";
            this.datetimeToolStripStatusLabel.Size = new System.Drawing.Size(109, 19);
            this.datetimeToolStripStatusLabel.Text = "9:49 AM 6/11/2015";
            // 
            // mainTimer
            // 
            this.mainTimer.Interval = 1000;
            this.mainTimer.Tick += new System.EventHandler(this.mainTimer_Tick);
            // 
            // RESTApiServerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(855, 623);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Controls.Add(this.serverStatusStrip);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(464, 320);
            this.Name = "RESTApiServerForm";
            this.Text = "RESTFul API Server";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RESTApiServerForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RESTApiServerForm_FormClosed);
            this.Load += new System.EventHandler(this.RESTApiServerForm_Load);
            this.Shown += new System.EventHandler(this.RESTApiServerForm_Shown);
            this.Resize += new System.EventHandler(this.RESTApiServerForm_Resize);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.serverLogTableLayoutPanel.ResumeLayout(false);
            this.serverOperationTableLayoutPanel.ResumeLayout(false);
            this.serverStatusStrip.ResumeLayout(false);
            this.serverStatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label serverStatusLabel;
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel serverLogTableLayoutPanel;
        private NorleRio.Orion.UI.RichTextBox50W serverLogRichTextBox;
        private System.Windows.Forms.TableLayoutPanel serverOperationTableLayoutPanel;
        private System.Windows.Forms.Button startServerButton;
        private System.Windows.Forms.Button stopServerButton;
        private System.Windows.Forms.Button serverSettingsButton;
        private System.Windows.Forms.StatusStrip serverStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusToolStripStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel serverStatusToolStripStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel requestCountToolStripStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel datetimeToolStripStatusLabel;
        private System.Windows.Forms.Timer mainTimer;
    }
}
