/*
 * Lets the user pick one removable drive from a list the caller supplies, plus an optional check
 * box whose state is returned with the drive. SetData validates the argument array, copies the
 * drives, title, prompt and check box text into fields, and builds the UI at once, so it has to be
 * called before SelectDataUI shows the dialog. One button is laid out per drive. Clicking a button
 * records its drive and the check box state and closes the dialog with OK. GetData returns the
 * drive and the flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using System.IO;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Form to be used to select the removable disk to copy contend too.
    /// </summary>
    public class RemovableDiskSelectorForm : OrionFormBase, IDataSelectorUI
    {
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label promptLabel;
        /// <summary>
        /// Template for the first drive; each further drive button copies its image, padding and
        /// size and is stacked below it.
        /// </summary>
        private System.Windows.Forms.Button removableDiskButton;
        private System.Windows.Forms.CheckBox clearBeforeExportCheckBox;
		private System.ComponentModel.IContainer components = null;

		private string _title;
		private string _prompt;
		private string _checkText = null;

		private List<DriveInfo> _removableDrives = new List<DriveInfo>();
		/// <summary>
		/// Set to the first drive in SetData, so GetData returns that drive even after Cancel;
		/// callers should check the result of SelectDataUI.
		/// </summary>
		private DriveInfo _selectedDrive = null;
		private bool _clearBeforeExport = false;

		/// <summary>
		/// Constructor
		/// </summary>
		public RemovableDiskSelectorForm()
		{
			InitializeComponent();
		}

		#region Utility Functions

		/// <summary>
		/// Utility function to initialize the user interface.
		/// </summary>
		private void InitializeUI()
		{
			this.Text = _title;
			promptLabel.Text = _prompt;

			Button diskButton ;
			for (int index = 0; index < _removableDrives.Count; index ++)
			{
				DriveInfo driveInfo = _removableDrives[index];
				if (index == 0)
				{
					diskButton = removableDiskButton;
				}
				else
				{
					diskButton = new Button();
					diskButton.Image = removableDiskButton.Image;
					diskButton.ImageAlign = removableDiskButton.ImageAlign;
					diskButton.TextImageRelation = removableDiskButton.TextImageRelation;

					int x = removableDiskButton.Left;
					// Buttons are spaced by their height plus 5 pixels. For a 40-pixel template
					// with Top at 60, index 2 lands at 60 + 45 × 2 = 150.
					int y = removableDiskButton.Top + ( removableDiskButton.Height + 5) * index;
					diskButton.Location = new System.Drawing.Point(x, y);

					diskButton.Padding = removableDiskButton.Padding;
					diskButton.Size = removableDiskButton.Size;
					diskButton.Visible = true;

					this.Controls.Add(diskButton);
				}

				// A drive with a volume label shows as label and root, such as "USB (E:\)";
				// otherwise it shows just its name, such as "E:\".
				if (driveInfo.VolumeLabel != string.Empty)
					diskButton.Text = string.Format("{0} ({1})", driveInfo.VolumeLabel, driveInfo.Name);
				else
					diskButton.Text = driveInfo.Name;

				// Tag carries the drive to diskButton_Click.
				diskButton.Tag = driveInfo;
				diskButton.Click += new System.EventHandler(this.diskButton_Click);

				// This is a reference comparison. Since SetData picks the first list entry, the
				// first button receives focus.
				if (_selectedDrive == driveInfo)
					diskButton.Focus();
			}

			// The form grows by one slot per extra drive, and the controls below move down by the
			// same amount. Three 40-pixel buttons add 90 pixels; a single drive adds nothing.
			int heightincrease = ( removableDiskButton.Height + 5 ) * ( _removableDrives.Count - 1 );
			this.Height += heightincrease;
			clearBeforeExportCheckBox.Top += heightincrease;
			cancelButton.Top += heightincrease;

			clearBeforeExportCheckBox.Text = _checkText;
			// The check box is shown only when a non-empty text was passed as the fifth argument.
			clearBeforeExportCheckBox.Visible = ( _checkText != null && _checkText != string.Empty );
			clearBeforeExportCheckBox.Checked = _clearBeforeExport;
		}
		#endregion Utility Functions

		#region Event Handling

		/// <summary>
		/// Removable Disk button click event handler.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">Event arguments associated with this event.</param>
		private void diskButton_Click(object sender, EventArgs e)
		{
			if (sender != null && sender is Button)
			{
				// The check box is read at click time, so its final state is what GetData returns.
				_selectedDrive = (sender as Button).Tag as DriveInfo;
				_clearBeforeExport = clearBeforeExportCheckBox.Checked;
				DialogResult = DialogResult.OK;
				Close();
			}
		}
		#endregion Event Handling

		#region IDataSelectorUI Members

		/// <summary>
		///			set data <see cref="IDataSelectorUI.SetData"/>
		/// </summary>
		/// <param name="data">data to configure.</param>
		public void SetData(object data)
		{
			object[] argList = data as object[];
			// Expected layout: [0] a List<DriveInfo>, [1] the initial check box state as a boxed
			// bool, [2] the title, [3] the prompt, and an optional [4] with the check box text.
			if (argList == null || argList.Length < 4 || !(argList[0] is List<DriveInfo>))
			{
				throw new ArgumentException("Invalid argument type - data.");
			}

			// Drives are copied into the form's own list. An empty list is rejected the same way
			// as a wrong type.
			_removableDrives.AddRange(argList[0] as List<DriveInfo>);
			if (_removableDrives.Count == 0)
				throw new ArgumentException("Invalid argument type - data.");

			_selectedDrive = _removableDrives[0];

			// Unboxing throws if the second entry is not a bool.
			_clearBeforeExport = (bool)argList[1];

			_title = argList[2] as string;
			_prompt = argList[3] as string;

			if (argList.Length > 4)
				_checkText = argList[4] as string;
			else
				_checkText = null;

			// The UI is built here rather than on Load, so the buttons exist before the dialog
			// opens.
			InitializeUI();
		}
		
		/// <summary>
		///			get data <see cref="IDataSelectorUI.GetData"/>
		/// </summary>
		/// <returns>Configured data.</returns>
		public object GetData()
		{
			return new object[] { _selectedDrive, _clearBeforeExport };
		}
		
		/// <summary>
		///			Data selector UI <see cref="IDataSelectorUI.SelectDataUI"/>
		/// </summary>
		/// <param name="parent">Caller to invoke the UI.</param>
		/// <param name="args">Not used; data is set by SetData.</param>
		/// <returns>Return true/false whether OK/Cancel was pressed.Return data is get by IDataSelectorUI.GetData method.</returns>
		public bool SelectDataUI(IWin32Window parent, params object[] args)
		{
			// args is ignored; everything comes from the earlier SetData call.
			DialogResult result = ShowDialog(parent);
			Close();
			return result == DialogResult.OK;
		}

		#endregion IDataSelectorUI Members

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemovableDiskSelectorForm));
            this.cancelButton = new System.Windows.Forms.Button();
            this.promptLabel = new System.Windows.Forms.Label();
            this.removableDiskButton = new System.Windows.Forms.Button();
            this.clearBeforeExportCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // promptLabel
            // 
            resources.ApplyResources(this.promptLabel, "promptLabel");
            this.promptLabel.Name = "promptLabel";
            // 
            // removableDiskButton
            // 
            this.removableDiskButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.removableDiskButton.Image = global::NorleRio.Orion.UI.Properties.Resources.ExportUsbDisk;
            resources.ApplyResources(this.removableDiskButton, "removableDiskButton");
            this.removableDiskButton.Name = "removableDiskButton";
            this.removableDiskButton.UseVisualStyleBackColor = true;
            // 
            // clearBeforeExportCheckBox
            // 
            resources.ApplyResources(this.clearBeforeExportCheckBox, "clearBeforeExportCheckBox");
            this.clearBeforeExportCheckBox.Name = "clearBeforeExportCheckBox";
            this.clearBeforeExportCheckBox.UseVisualStyleBackColor = true;
            // 
            // RemovableDiskSelectorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.clearBeforeExportCheckBox);
            this.Controls.Add(this.removableDiskButton);
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemovableDiskSelectorForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code
	}
}
