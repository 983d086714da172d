/*
 * Edits an element's general properties: position, name, print flag, inverse, invert and rotation.
 * SetDataInternal copies the model into the controls. GetDataInternal writes the controls straight
 * back to _element with no staging field. Every control change, Enter in the name box and leaving
 * the name box call UpdateElementProperties. InitializeDataAndControls enables the inverse and
 * invert options only when the printer reports the matching feature.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIMessageEditor
{
	public class ElementPropertyGeneralChildForm : ElementPropertyChildFormBase
	{
        #region Private Fields

		// Windows.
		private System.Windows.Forms.Label yLabel;
		private System.Windows.Forms.Label xLabel;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.Label sizeLabel;
		/// <summary>
		/// Read-only; it shows the bound as "width x height" and is never read back.
		/// </summary>
		private System.Windows.Forms.TextBox sizeTextBox;
		/// <summary>
		/// The four rotation buttons map to 0, 90, 180 and 270 degrees in both GetControlData and
		/// SetControlData.
		/// </summary>
		private System.Windows.Forms.RadioButton rotation0RadioButton;
		private System.Windows.Forms.RadioButton rotation90RadioButton;
		private System.Windows.Forms.RadioButton rotation180RadioButton;
		private System.Windows.Forms.RadioButton rotation270RadioButton;
		/// <summary>
		/// Checked means the element's Visible is false.
		/// </summary>
		private System.Windows.Forms.CheckBox doNotPrintCheckBox;
		private System.Windows.Forms.CheckBox inverseCheckBox;
		private System.Windows.Forms.CheckBox invertCheckBox;
		private System.Windows.Forms.GroupBox rotationGroupBox;
        /// <summary>
        /// The designer sets a range of -10000 to 10000000 on X.
        /// </summary>
        private System.Windows.Forms.NumericUpDown xNumericUpDown;
        /// <summary>
        /// The designer sets a range of -10000 to 100000 on Y, a lower maximum than X.
        /// </summary>
        private System.Windows.Forms.NumericUpDown yNumericUpDown;
        private System.ComponentModel.IContainer components = null;

		#endregion
        
		
		#region Constructors And Destructor

		public ElementPropertyGeneralChildForm()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		#endregion
		
		
        #region Event Handlers

		// The UI data changed handler for textboxes, need this because Enter key up and 
		// keyboard focus events are not captured by th UI changed handlers.
		private void generalTextBoxKeyUpEventHandler(object sender, KeyEventArgs e)
		{
			// Only Return commits; other keys wait for Validated.
			if (e.KeyCode == Keys.Return)
			{
				this.generalUIDataChangedEventHandler(sender, e);
			}
		}

		// The UI data changed handler.
		private void generalUIDataChangedEventHandler(object sender, EventArgs e)
		{
			this.UpdateElementProperties();
		}

		#endregion
		
        #region Methods

		protected override void SetDataInternal()
        {
			this.SetControlData();
		}

		protected override void GetDataInternal()
		{
			this.GetControlData();
		}
		
		protected override void InitializeDataAndControls()
		{
			// The feature checks run through the element's printhead to its printer.
			PrinterModel printer = _element.PrintheadData.Printhead.Printer;
			this.inverseCheckBox.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.Inverse);
			this.invertCheckBox.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.Invert);
		}

		#region Helper Methods

        protected void GetControlData()
        {
            // The (int) cast drops any fractional part of the decimal Value.
            Point location = new Point((int)this.xNumericUpDown.Value, (int)this.yNumericUpDown.Value);
            // If no rotation button is checked, or the 0 button is, the rotation is 0.
            int rotation = 0;
            if (this.rotation90RadioButton.Checked)
            {
                rotation = 90;
            }
            else if (this.rotation180RadioButton.Checked)
            {
                rotation = 180;
            }
            else if (this.rotation270RadioButton.Checked)
            {
                rotation = 270;
            }
            else
            {
                rotation = 0;
            }

            _element.Location = location;
            // Leading and trailing spaces are trimmed, so " Logo " is stored as "Logo".
            _element.Name = this.nameTextBox.Text.Trim();
            _element.Visible = !this.doNotPrintCheckBox.Checked;
            _element.Inverse = this.inverseCheckBox.Checked;
            _element.Invert = this.invertCheckBox.Checked;
            _element.Rotation = rotation;
        }
        
        protected void SetControlData()
        {
            this.BeginSettingData();
            // NumericUpDown throws ArgumentOutOfRangeException when a location lies outside its
            // Minimum to Maximum range.
            this.xNumericUpDown.Value = _element.Location.X;
            this.yNumericUpDown.Value = _element.Location.Y;
			this.nameTextBox.Text = _element.Name;
			// For a 120 by 40 bound this shows "120 x 40".
			this.sizeTextBox.Text = string.Format("{0} x {1}", _element.Bound.Width, _element.Bound.Height);
			this.doNotPrintCheckBox.Checked = !_element.Visible;
			this.inverseCheckBox.Checked = _element.Inverse;
			this.invertCheckBox.Checked = _element.Invert;
			// Any rotation other than 90, 180 or 270 selects the 0 button, so a value like 45 is
			// saved as 0 by the next GetControlData.
			switch(_element.Rotation)
			{
				case 90:
					this.rotation90RadioButton.Checked = true;
					break;
				case 180:
					this.rotation180RadioButton.Checked = true;
					break;
				case 270:
					this.rotation270RadioButton.Checked = true;
					break;
				default:
					this.rotation0RadioButton.Checked = true;
					break;
			}
			this.EndSettingData();
        }

		#endregion

		#region Disposable Members

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code
		
		/// <summary>
		/// Switching rotation raises CheckedChanged on both the button being cleared and the one
		/// being checked, so the change handler runs twice.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropertyGeneralChildForm));
            this.rotationGroupBox = new System.Windows.Forms.GroupBox();
            this.rotation0RadioButton = new System.Windows.Forms.RadioButton();
            this.rotation90RadioButton = new System.Windows.Forms.RadioButton();
            this.rotation180RadioButton = new System.Windows.Forms.RadioButton();
            this.rotation270RadioButton = new System.Windows.Forms.RadioButton();
            this.invertCheckBox = new System.Windows.Forms.CheckBox();
            this.inverseCheckBox = new System.Windows.Forms.CheckBox();
            this.doNotPrintCheckBox = new System.Windows.Forms.CheckBox();
            this.sizeTextBox = new System.Windows.Forms.TextBox();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.sizeLabel = new System.Windows.Forms.Label();
            this.nameLabel = new System.Windows.Forms.Label();
            this.yLabel = new System.Windows.Forms.Label();
            this.xLabel = new System.Windows.Forms.Label();
            this.xNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.yNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.rotationGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.yNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // rotationGroupBox
            // 
            resources.ApplyResources(this.rotationGroupBox, "rotationGroupBox");
            this.rotationGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.rotationGroupBox.Controls.Add(this.rotation0RadioButton);
            this.rotationGroupBox.Controls.Add(this.rotation90RadioButton);
            this.rotationGroupBox.Controls.Add(this.rotation180RadioButton);
            this.rotationGroupBox.Controls.Add(this.rotation270RadioButton);
            this.rotationGroupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.rotationGroupBox.Name = "rotationGroupBox";
            this.rotationGroupBox.TabStop = false;
            // 
            // rotation0RadioButton
            // 
            resources.ApplyResources(this.rotation0RadioButton, "rotation0RadioButton");
            this.rotation0RadioButton.Name = "rotation0RadioButton";
            this.rotation0RadioButton.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // rotation90RadioButton
            // 
            resources.ApplyResources(this.rotation90RadioButton, "rotation90RadioButton");
            this.rotation90RadioButton.Name = "rotation90RadioButton";
            this.rotation90RadioButton.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // rotation180RadioButton
            // 
            resources.ApplyResources(this.rotation180RadioButton, "rotation180RadioButton");
            this.rotation180RadioButton.Name = "rotation180RadioButton";
            this.rotation180RadioButton.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // rotation270RadioButton
            // 
            resources.ApplyResources(this.rotation270RadioButton, "rotation270RadioButton");
            this.rotation270RadioButton.Name = "rotation270RadioButton";
            this.rotation270RadioButton.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // invertCheckBox
            // 
            resources.ApplyResources(this.invertCheckBox, "invertCheckBox");
            this.invertCheckBox.Name = "invertCheckBox";
            this.invertCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // inverseCheckBox
            // 
            resources.ApplyResources(this.inverseCheckBox, "inverseCheckBox");
            this.inverseCheckBox.Name = "inverseCheckBox";
            this.inverseCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // doNotPrintCheckBox
            // 
            resources.ApplyResources(this.doNotPrintCheckBox, "doNotPrintCheckBox");
            this.doNotPrintCheckBox.Name = "doNotPrintCheckBox";
            this.doNotPrintCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // sizeTextBox
            // 
            resources.ApplyResources(this.sizeTextBox, "sizeTextBox");
            this.sizeTextBox.Name = "sizeTextBox";
            this.sizeTextBox.ReadOnly = true;
            // 
            // nameTextBox
            // 
            resources.ApplyResources(this.nameTextBox, "nameTextBox");
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.generalTextBoxKeyUpEventHandler);
            this.nameTextBox.Validated += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // sizeLabel
            // 
            resources.ApplyResources(this.sizeLabel, "sizeLabel");
            this.sizeLabel.Name = "sizeLabel";
            // 
            // nameLabel
            // 
            resources.ApplyResources(this.nameLabel, "nameLabel");
            this.nameLabel.Name = "nameLabel";
            // 
            // yLabel
            // 
            resources.ApplyResources(this.yLabel, "yLabel");
            this.yLabel.Name = "yLabel";
            // 
            // xLabel
            // 
            resources.ApplyResources(this.xLabel, "xLabel");
            this.xLabel.Name = "xLabel";
            // 
            // xNumericUpDown
            // 
            resources.ApplyResources(this.xNumericUpDown, "xNumericUpDown");
            this.xNumericUpDown.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.xNumericUpDown.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.xNumericUpDown.Name = "xNumericUpDown";
            this.xNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // yNumericUpDown
            // 
            resources.ApplyResources(this.yNumericUpDown, "yNumericUpDown");
            this.yNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.yNumericUpDown.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.yNumericUpDown.Name = "yNumericUpDown";
            this.yNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // ElementPropertyGeneralChildForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.yNumericUpDown);
            this.Controls.Add(this.xNumericUpDown);
            this.Controls.Add(this.rotationGroupBox);
            this.Controls.Add(this.invertCheckBox);
            this.Controls.Add(this.inverseCheckBox);
            this.Controls.Add(this.doNotPrintCheckBox);
            this.Controls.Add(this.sizeTextBox);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.sizeLabel);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.yLabel);
            this.Controls.Add(this.xLabel);
            this.Name = "ElementPropertyGeneralChildForm";
            this.rotationGroupBox.ResumeLayout(false);
            this.rotationGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.yNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#endregion
	}
}
