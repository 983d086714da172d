namespace NorleRio.Orion.UIMessageEditor
{
	partial class ElementPropertyContainerForm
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
			this.containerTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.cancelButton = new System.Windows.Forms.Button();
			this.undoButton = new System.Windows.Forms.Button();
			this.redoButton = new System.Windows.Forms.Button();
			this.propertyTabControl = new System.Windows.Forms.TabControl();
			this.generalTabPage = new System.Windows.Forms.TabPage();
			this.containerTableLayoutPanel.SuspendLayout();
			this.buttonTableLayoutPanel.SuspendLayout();
			this.propertyTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// containerTableLayoutPanel
			// 
			this.containerTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
			this.containerTableLayoutPanel.ColumnCount = 1;
			this.containerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.containerTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 0);
			this.containerTableLayoutPanel.Controls.Add(this.propertyTabControl, 0, 1);
			this.containerTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.containerTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.containerTableLayoutPanel.Name = "containerTableLayoutPanel";
			this.containerTableLayoutPanel.Padding = new System.Windows.Forms.Padding(8, 12, 8, 10);
			this.containerTableLayoutPanel.RowCount = 2;
			this.containerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			this.containerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.containerTableLayoutPanel.Size = new System.Drawing.Size(421, 381);
			this.containerTableLayoutPanel.TabIndex = 0;
			// 
			// buttonTableLayoutPanel
			// 
			this.buttonTableLayoutPanel.ColumnCount = 4;
			this.buttonTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
			this.buttonTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
			this.buttonTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.buttonTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
			this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 3, 0);
			this.buttonTableLayoutPanel.Controls.Add(this.undoButton, 0, 0);
			this.buttonTableLayoutPanel.Controls.Add(this.redoButton, 1, 0);
			this.buttonTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonTableLayoutPanel.Location = new System.Drawing.Point(8, 12);
			this.buttonTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
			this.buttonTableLayoutPanel.RowCount = 1;
			this.buttonTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.buttonTableLayoutPanel.Size = new System.Drawing.Size(405, 45);
			this.buttonTableLayoutPanel.TabIndex = 0;
			// 
			// cancelButton
			// 
			this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cancelButton.Location = new System.Drawing.Point(298, 3);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(104, 39);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Close";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// undoButton
			// 
			this.undoButton.BackColor = System.Drawing.SystemColors.Control;
			this.undoButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.undoButton.Image = global::NorleRio.Orion.UIMessageEditor.Properties.Resources.Undo_24;
			this.undoButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.undoButton.Location = new System.Drawing.Point(3, 3);
			this.undoButton.Name = "undoButton";
			this.undoButton.Size = new System.Drawing.Size(104, 39);
			this.undoButton.TabIndex = 0;
			this.undoButton.Text = "Undo";
			this.undoButton.UseVisualStyleBackColor = true;
			this.undoButton.Click += new System.EventHandler(this.undoButton_Click);
			// 
			// redoButton
			// 
			this.redoButton.BackColor = System.Drawing.SystemColors.Control;
			this.redoButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redoButton.Image = global::NorleRio.Orion.UIMessageEditor.Properties.Resources.Redo_24;
			this.redoButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.redoButton.Location = new System.Drawing.Point(113, 3);
			this.redoButton.Name = "redoButton";
			this.redoButton.Size = new System.Drawing.Size(104, 39);
			this.redoButton.TabIndex = 1;
			this.redoButton.Text = "Redo";
			this.redoButton.UseVisualStyleBackColor = true;
			this.redoButton.Click += new System.EventHandler(this.redoButton_Click);
			// 
			// propertyTabControl
			// 
			this.propertyTabControl.Controls.Add(this.generalTabPage);
			this.propertyTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyTabControl.ItemSize = new System.Drawing.Size(80, 32);
			this.propertyTabControl.Location = new System.Drawing.Point(11, 67);
			this.propertyTabControl.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
			this.propertyTabControl.Name = "propertyTabControl";
			this.propertyTabControl.SelectedIndex = 0;
			this.propertyTabControl.Size = new System.Drawing.Size(399, 304);
			this.propertyTabControl.TabIndex = 1;
			// 
			// generalTabPage
			// 
			this.generalTabPage.AutoScroll = true;
			this.generalTabPage.Location = new System.Drawing.Point(4, 36);
			this.generalTabPage.Margin = new System.Windows.Forms.Padding(0);
			this.generalTabPage.Name = "generalTabPage";
			this.generalTabPage.Size = new System.Drawing.Size(391, 264);
			this.generalTabPage.TabIndex = 0;
			this.generalTabPage.Text = "General";
			// 
			// ElementPropertyContainerForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(421, 381);
			this.Controls.Add(this.containerTableLayoutPanel);
			this.Font = new System.Drawing.Font("Segoe UI Light", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ElementPropertyContainerForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "{0} Properties";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ElementPropertyContainerForm_FormClosed);
			this.containerTableLayoutPanel.ResumeLayout(false);
			this.buttonTableLayoutPanel.ResumeLayout(false);
			this.propertyTabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel containerTableLayoutPanel;
		private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
		private System.Windows.Forms.TabControl propertyTabControl;
		private System.Windows.Forms.TabPage generalTabPage;
		private System.Windows.Forms.Button undoButton;
		private System.Windows.Forms.Button redoButton;
		private System.Windows.Forms.Button cancelButton;
	}
}
