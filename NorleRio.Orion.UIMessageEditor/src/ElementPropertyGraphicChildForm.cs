/*
 * Edits one graphic element's source file, size, tint and grayscale settings in a WinForms panel.
 * SetControlData loads the model into the controls and builds the size ranges through
 * UpdateGraphicScaleRange. GetControlData writes the controls back, and the base class reaches
 * both through SetDataInternal and GetDataInternal. Width, height and aspect-ratio edits recompute
 * the shared _sizeInPixel and adjust the paired control, and every handler except the file
 * button's ends in UpdateElementProperties. Code that sets controls itself runs between
 * BeginSettingData and EndSettingData, and the size and ratio handlers return at once while
 * IsInSettingData is true, so those changes do not loop back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIMessageEditor
{
    /// <summary>
    /// Property panel for one graphic element. The pixel size being edited is kept in _sizeInPixel
    /// and written to the model only in GetControlData.
    /// </summary>
    public class ElementPropertyGraphicChildForm : ElementPropertyChildFormBase
    {
	    #region Windows Form Designer generated code
	    /// <summary>
	    /// Disposes the components container only when called from Dispose(true), then lets the
	    /// base class release the rest.
	    /// </summary>
	    protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	    
		/// <summary>
		/// Creates the controls, applies each one's layout from the form's resources, and wires
		/// their events to the handlers below. The pixel and percent ranges set here are starting
		/// values that UpdateGraphicScaleRange replaces once data is loaded.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropertyGraphicChildForm));
			this.graphicTintNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.graphicTintLabel = new System.Windows.Forms.Label();
			this.percentageHeightLabel = new System.Windows.Forms.Label();
			this.percentageWidthLabel = new System.Windows.Forms.Label();
			this.percentageHeightNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.percentageWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.resizeByPercentageRadioButton = new System.Windows.Forms.RadioButton();
			this.keepAspectRatioCheckBox = new System.Windows.Forms.CheckBox();
			this.resizeByPixelRadioButton = new System.Windows.Forms.RadioButton();
			this.pixelHeightNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.pixelWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.pixelHeightLabel = new System.Windows.Forms.Label();
			this.pixelWidthLabel = new System.Windows.Forms.Label();
			this.thresholdNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.thresholdLabel = new System.Windows.Forms.Label();
			this.autoGrayscaleCheckBox = new System.Windows.Forms.CheckBox();
			this.grahpicFileLabel = new System.Windows.Forms.Label();
			this.grahpicFileTextBox = new System.Windows.Forms.TextBox();
			this.changeGraphicFileButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.graphicTintNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.percentageHeightNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.percentageWidthNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pixelHeightNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pixelWidthNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.thresholdNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// graphicTintNumericUpDown
			// 
			resources.ApplyResources(this.graphicTintNumericUpDown, "graphicTintNumericUpDown");
			this.graphicTintNumericUpDown.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.graphicTintNumericUpDown.Name = "graphicTintNumericUpDown";
			this.graphicTintNumericUpDown.Value = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.graphicTintNumericUpDown.ValueChanged += new System.EventHandler(this.graphicTintNumericUpDown_ValueChanged);
			// 
			// graphicTintLabel
			// 
			resources.ApplyResources(this.graphicTintLabel, "graphicTintLabel");
			this.graphicTintLabel.Name = "graphicTintLabel";
			// 
			// percentageHeightLabel
			// 
			resources.ApplyResources(this.percentageHeightLabel, "percentageHeightLabel");
			this.percentageHeightLabel.Name = "percentageHeightLabel";
			// 
			// percentageWidthLabel
			// 
			resources.ApplyResources(this.percentageWidthLabel, "percentageWidthLabel");
			this.percentageWidthLabel.Name = "percentageWidthLabel";
			// 
			// percentageHeightNumericUpDown
			// 
			this.percentageHeightNumericUpDown.DecimalPlaces = 2;
			resources.ApplyResources(this.percentageHeightNumericUpDown, "percentageHeightNumericUpDown");
			this.percentageHeightNumericUpDown.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			131072});
			this.percentageHeightNumericUpDown.Name = "percentageHeightNumericUpDown";
			this.percentageHeightNumericUpDown.Value = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.percentageHeightNumericUpDown.ValueChanged += new System.EventHandler(this.heightNumericUpDown_ValueChanged);
			// 
			// percentageWidthNumericUpDown
			// 
			this.percentageWidthNumericUpDown.DecimalPlaces = 2;
			resources.ApplyResources(this.percentageWidthNumericUpDown, "percentageWidthNumericUpDown");
			this.percentageWidthNumericUpDown.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			131072});
			this.percentageWidthNumericUpDown.Name = "percentageWidthNumericUpDown";
			this.percentageWidthNumericUpDown.Value = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.percentageWidthNumericUpDown.ValueChanged += new System.EventHandler(this.widthNumericUpDown_ValueChanged);
			// 
			// resizeByPercentageRadioButton
			// 
			resources.ApplyResources(this.resizeByPercentageRadioButton, "resizeByPercentageRadioButton");
			this.resizeByPercentageRadioButton.Name = "resizeByPercentageRadioButton";
			this.resizeByPercentageRadioButton.UseVisualStyleBackColor = true;
			this.resizeByPercentageRadioButton.CheckedChanged += new System.EventHandler(this.resizeByRadioButton_CheckedChanged);
			// 
			// keepAspectRatioCheckBox
			// 
			resources.ApplyResources(this.keepAspectRatioCheckBox, "keepAspectRatioCheckBox");
			this.keepAspectRatioCheckBox.Name = "keepAspectRatioCheckBox";
			this.keepAspectRatioCheckBox.CheckedChanged += new System.EventHandler(this.keepAspectRatioCheckBox_CheckedChanged);
			// 
			// resizeByPixelRadioButton
			// 
			resources.ApplyResources(this.resizeByPixelRadioButton, "resizeByPixelRadioButton");
			this.resizeByPixelRadioButton.Checked = true;
			this.resizeByPixelRadioButton.Name = "resizeByPixelRadioButton";
			this.resizeByPixelRadioButton.TabStop = true;
			this.resizeByPixelRadioButton.UseVisualStyleBackColor = true;
			this.resizeByPixelRadioButton.CheckedChanged += new System.EventHandler(this.resizeByRadioButton_CheckedChanged);
			// 
			// pixelHeightNumericUpDown
			// 
			resources.ApplyResources(this.pixelHeightNumericUpDown, "pixelHeightNumericUpDown");
			this.pixelHeightNumericUpDown.Maximum = new decimal(new int[] {
			99999,
			0,
			0,
			0});
			this.pixelHeightNumericUpDown.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.pixelHeightNumericUpDown.Name = "pixelHeightNumericUpDown";
			this.pixelHeightNumericUpDown.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.pixelHeightNumericUpDown.ValueChanged += new System.EventHandler(this.heightNumericUpDown_ValueChanged);
			// 
			// pixelWidthNumericUpDown
			// 
			resources.ApplyResources(this.pixelWidthNumericUpDown, "pixelWidthNumericUpDown");
			this.pixelWidthNumericUpDown.Maximum = new decimal(new int[] {
			99999,
			0,
			0,
			0});
			this.pixelWidthNumericUpDown.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.pixelWidthNumericUpDown.Name = "pixelWidthNumericUpDown";
			this.pixelWidthNumericUpDown.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.pixelWidthNumericUpDown.ValueChanged += new System.EventHandler(this.widthNumericUpDown_ValueChanged);
			// 
			// pixelHeightLabel
			// 
			resources.ApplyResources(this.pixelHeightLabel, "pixelHeightLabel");
			this.pixelHeightLabel.Name = "pixelHeightLabel";
			// 
			// pixelWidthLabel
			// 
			resources.ApplyResources(this.pixelWidthLabel, "pixelWidthLabel");
			this.pixelWidthLabel.Name = "pixelWidthLabel";
			// 
			// thresholdNumericUpDown
			// 
			resources.ApplyResources(this.thresholdNumericUpDown, "thresholdNumericUpDown");
			this.thresholdNumericUpDown.Maximum = new decimal(new int[] {
			255,
			0,
			0,
			0});
			this.thresholdNumericUpDown.Name = "thresholdNumericUpDown";
			this.thresholdNumericUpDown.ValueChanged += new System.EventHandler(this.thresholdNumericUpDown_ValueChanged);
			// 
			// thresholdLabel
			// 
			resources.ApplyResources(this.thresholdLabel, "thresholdLabel");
			this.thresholdLabel.Name = "thresholdLabel";
			// 
			// autoGrayscaleCheckBox
			// 
			resources.ApplyResources(this.autoGrayscaleCheckBox, "autoGrayscaleCheckBox");
			this.autoGrayscaleCheckBox.Name = "autoGrayscaleCheckBox";
			this.autoGrayscaleCheckBox.CheckedChanged += new System.EventHandler(this.autoGrayscaleCheckBox_CheckedChanged);
			// 
			// grahpicFileLabel
			// 
			resources.ApplyResources(this.grahpicFileLabel, "grahpicFileLabel");
			this.grahpicFileLabel.Name = "grahpicFileLabel";
			// 
			// grahpicFileTextBox
			// 
			resources.ApplyResources(this.grahpicFileTextBox, "grahpicFileTextBox");
			this.grahpicFileTextBox.Name = "grahpicFileTextBox";
			this.grahpicFileTextBox.ReadOnly = true;
			// 
			// changeGraphicFileButton
			// 
			resources.ApplyResources(this.changeGraphicFileButton, "changeGraphicFileButton");
			this.changeGraphicFileButton.Name = "changeGraphicFileButton";
			this.changeGraphicFileButton.UseVisualStyleBackColor = true;
			this.changeGraphicFileButton.Click += new System.EventHandler(this.changeGraphicFileButton_Click);
			// 
			// ElementPropertyGraphicChildForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.changeGraphicFileButton);
			this.Controls.Add(this.grahpicFileTextBox);
			this.Controls.Add(this.grahpicFileLabel);
			this.Controls.Add(this.thresholdNumericUpDown);
			this.Controls.Add(this.thresholdLabel);
			this.Controls.Add(this.autoGrayscaleCheckBox);
			this.Controls.Add(this.percentageHeightLabel);
			this.Controls.Add(this.percentageWidthLabel);
			this.Controls.Add(this.percentageHeightNumericUpDown);
			this.Controls.Add(this.percentageWidthNumericUpDown);
			this.Controls.Add(this.resizeByPercentageRadioButton);
			this.Controls.Add(this.keepAspectRatioCheckBox);
			this.Controls.Add(this.resizeByPixelRadioButton);
			this.Controls.Add(this.pixelHeightNumericUpDown);
			this.Controls.Add(this.pixelWidthNumericUpDown);
			this.Controls.Add(this.pixelHeightLabel);
			this.Controls.Add(this.pixelWidthLabel);
			this.Controls.Add(this.graphicTintNumericUpDown);
			this.Controls.Add(this.graphicTintLabel);
			this.Name = "ElementPropertyGraphicChildForm";
			((System.ComponentModel.ISupportInitialize)(this.graphicTintNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.percentageHeightNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.percentageWidthNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pixelHeightNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pixelWidthNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.thresholdNumericUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// The pixel and percent boxes for one side share a handler, so
		/// widthNumericUpDown_ValueChanged and heightNumericUpDown_ValueChanged serve both sizing
		/// modes.
		/// </summary>
		private System.Windows.Forms.NumericUpDown graphicTintNumericUpDown;
		private System.Windows.Forms.Label graphicTintLabel;
		private System.Windows.Forms.Label percentageHeightLabel;
		private System.Windows.Forms.Label percentageWidthLabel;
		/// <summary>
		/// The percent boxes show two decimals. The designer Minimum is 0.01, encoded in the
		/// decimal's scale field.
		/// </summary>
		private System.Windows.Forms.NumericUpDown percentageHeightNumericUpDown;
		private System.Windows.Forms.NumericUpDown percentageWidthNumericUpDown;
		private System.Windows.Forms.RadioButton resizeByPercentageRadioButton;
		private System.Windows.Forms.CheckBox keepAspectRatioCheckBox;
		private System.Windows.Forms.RadioButton resizeByPixelRadioButton;
		private System.Windows.Forms.NumericUpDown pixelHeightNumericUpDown;
		private System.Windows.Forms.NumericUpDown pixelWidthNumericUpDown;
		private System.Windows.Forms.Label pixelHeightLabel;
		private System.Windows.Forms.Label pixelWidthLabel;
		/// <summary>
		/// Accepts 0 to 255, and UpdateUIStatus enables it only while automatic grayscale is off.
		/// </summary>
		private System.Windows.Forms.NumericUpDown thresholdNumericUpDown;
		private System.Windows.Forms.Label thresholdLabel;
		private System.Windows.Forms.CheckBox autoGrayscaleCheckBox;
		private System.Windows.Forms.Label grahpicFileLabel;
		private System.Windows.Forms.TextBox grahpicFileTextBox;
		private System.Windows.Forms.Button changeGraphicFileButton;
		
		#endregion

	    #region Variables
		/// <summary>
		/// InitializeComponent never assigns it, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Set by InitializeDataAndControls through an 'as' cast, so it is null if the element is
		/// not a GraphicElementModel. Every handler and data method dereferences it.
		/// </summary>
		private GraphicElementModel _graphicElement = null;
		/// <summary>
		/// Current size in pixels. It is clamped in UpdateGraphicScaleRange and rebuilt by the
		/// width and height update methods.
		/// </summary>
		private Size _sizeInPixel = Size.Empty;
		#endregion
		
		public ElementPropertyGraphicChildForm()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// The file name hint is the only thing changed here. The text box is refilled only by
		/// SetControlData.
		/// </summary>
		private void changeGraphicFileButton_Click(object sender, EventArgs e)
		{
			// An empty result means the dialog was cancelled, and nothing changes.
			string filename = MessageEditorForm.BrowseGraphicFile(this, this._graphicElement.SourceGraphicFileNameHint, this._graphicElement.PrintheadData.Printhead);
			if (!string.IsNullOrEmpty(filename))
			{
				// bugfix, force the return action!
				this._graphicElement.SourceGraphicFileNameHint = string.Empty;
				// Clearing first makes this assignment a change from the prior value even when the
				// same file is chosen again.
				this._graphicElement.SourceGraphicFileNameHint = filename;
			}
		}
		
		/// <summary>
		/// Both radio buttons share this handler, so one switch of mode runs it for the button
		/// being unchecked and again for the one being checked.
		/// </summary>
		private void resizeByRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (IsInSettingData()) return;

			UpdateUIStatus();
			generalUIDataChangedEventHandler(sender, e);
		}

		/// <summary>
		/// The Begin/EndSettingData pair stops the paired control, which is set inside the update,
		/// from re-entering this handler.
		/// </summary>
		private void widthNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (IsInSettingData()) return;

			// Entering setting mode before the update means the paired box, set inside it, returns
			// early from its own handler.
			this.BeginSettingData();
			
			UpdateGraphicSizeForWidthChanged();

			this.EndSettingData();
			
			// Runs after EndSettingData, so the element is updated once per user edit, not once
			// per adjusted control.
			generalUIDataChangedEventHandler(sender, e);
		}

		private void heightNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (IsInSettingData()) return;
			this.BeginSettingData();
			UpdateGraphicSizeForHeightChanged();
			this.EndSettingData();
			generalUIDataChangedEventHandler(sender, e);
		}
		
		/// <summary>
		/// Toggling the ratio changes the allowed ranges, so the ranges are rebuilt before the size
		/// is recomputed from the width.
		/// </summary>
		private void keepAspectRatioCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Called by SetControlData's Checked assignment too, and returns here so that loading
			// data does not recompute the size.
			if (IsInSettingData()) return;

			this.BeginSettingData();
			UpdateGraphicScaleRange();
			// The width is the side kept, and the height follows it when the ratio is now locked.
			UpdateGraphicSizeForWidthChanged();
			this.EndSettingData();
			
			generalUIDataChangedEventHandler(sender, e);
		}
		
		private void graphicTintNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			generalUIDataChangedEventHandler(sender, e);
		}

		private void autoGrayscaleCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			generalUIDataChangedEventHandler(sender, e);
		}
		
		private void thresholdNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			generalUIDataChangedEventHandler(sender, e);
		}
		
		private void generalUIDataChangedEventHandler(object sender, EventArgs e)
		{
			// Every user edit funnels here. UpdateElementProperties belongs to the base class.
			this.UpdateElementProperties();
		}
		
		#region Overridden methods
	    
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
	    	// Must run before any other member, since all of them read _graphicElement.
	    	this._graphicElement = this._element as GraphicElementModel;
	    }
	    
	    protected override void UpdateUIStatus()
	    {
	    	bool visible;
	    	// Only the group that matches the checked radio button is shown, so exactly one of the
	    	// pixel or percent box pairs is visible.
	    	percentageHeightLabel.Visible = percentageHeightNumericUpDown.Visible = percentageWidthLabel.Visible = percentageWidthNumericUpDown.Visible = visible = this.resizeByPercentageRadioButton.Checked;
	    	pixelHeightLabel.Visible = pixelHeightNumericUpDown.Visible = pixelWidthLabel.Visible = pixelWidthNumericUpDown.Visible = visible = this.resizeByPixelRadioButton.Checked;
	    	thresholdLabel.Enabled = thresholdNumericUpDown.Enabled = !autoGrayscaleCheckBox.Checked;

	    }
	    #endregion

		#region protected methods
		/// <summary>
		/// A threshold of -1 stores automatic grayscale. Any other value is the manual threshold
		/// from 0 to 255.
		/// </summary>
		protected void GetControlData()
		{
			// Writes the tracked size, not the box values. This is the size after the last clamp
			// or update, whichever mode is shown.
			this._graphicElement.GraphicSize = _sizeInPixel;
			this._graphicElement.Tint = (int)graphicTintNumericUpDown.Value;
			this._graphicElement.KeepAspectRatio = this.keepAspectRatioCheckBox.Checked;
			if (autoGrayscaleCheckBox.Checked) this._graphicElement.GrayLevelThreshold = -1;
			else this._graphicElement.GrayLevelThreshold = (int)thresholdNumericUpDown.Value;
			this._graphicElement.ResizeByPixel = this.resizeByPixelRadioButton.Checked;
		}
		
		/// <summary>
		/// Runs inside Begin/EndSettingData so that setting the controls does not fire the change
		/// handlers back into the model.
		/// </summary>
		protected void SetControlData()
		{
			this.BeginSettingData();
			
			grahpicFileTextBox.Text = this._graphicElement.SourceGraphicFileNameHint;
			this.resizeByPixelRadioButton.Checked = this._graphicElement.ResizeByPixel;
			this.resizeByPercentageRadioButton.Checked = !this._graphicElement.ResizeByPixel;
			// The tint box has Minimum 1 and the default Maximum of 100, so a Tint outside 1..100
			// makes this direct Value assignment throw.
			this.graphicTintNumericUpDown.Value = (decimal)this._graphicElement.Tint;
			this.keepAspectRatioCheckBox.Checked = this._graphicElement.KeepAspectRatio;
			
			int threshold = this._graphicElement.GrayLevelThreshold;
			// Checking the box here reaches autoGrayscaleCheckBox_CheckedChanged, which has no
			// IsInSettingData guard.
			this.autoGrayscaleCheckBox.Checked = threshold == -1;
			thresholdNumericUpDown.Enabled = (threshold != -1);
			// In automatic mode the box shows the model's computed AutoGrayLevelThreshold, so the
			// user sees the value in use.
			GeneralUtility.SetNumericUpDownValue(thresholdNumericUpDown, threshold == -1 ? this._graphicElement.AutoGrayLevelThreshold : threshold);
			
			_sizeInPixel = this._graphicElement.GraphicSize;
			// Must run after _sizeInPixel is loaded, because it clamps that size to the ranges it
			// builds.
			UpdateGraphicScaleRange();
			
			this.EndSettingData();
		}
		
		/// <summary>
		/// Sets the pixel and percent ranges from the printable area and the rotation, then clamps
		/// the current size into them. Here maxWidth and maxHeight hold the lower bounds, and
		/// minWidth and minHeight hold the upper bounds.
		/// </summary>
		private void UpdateGraphicScaleRange()
		{
			bool keepAspectRatio = this.keepAspectRatioCheckBox.Checked;
			int maxWidth, minWidth, maxHeight, minHeight, width, height, temp;
			decimal maxWidthPercent, minWidthPercent, maxHeightPercent, minHeightPercent, widthPercent, heightPercent;
			Size originalSize = this._graphicElement.SourceGraphicSize;
			// An empty source size becomes 1x1, so the ratio and percent divisions never divide by
			// zero.
			if (originalSize == Size.Empty) originalSize = new Size(1, 1);
			// The height limit is the jet area height as adjusted by GetAllowedMaxElementHeight.
			Size maxSize = this._graphicElement.PrintheadData.GetSubstrateJetBound().Size;
			// The width limit is the raw jet area width.
			maxSize.Height = _graphicElement.GetAllowedMaxElementHeight(maxSize.Height);
			int rotation = this._graphicElement.Rotation;
			width = _sizeInPixel.Width;
			height = _sizeInPixel.Height;
			
			if (keepAspectRatio)
			{
				Size size = originalSize;
				// At 90 or 270 degrees the source's width and height trade places before the ratio
				// is applied.
				if (rotation == 90 || rotation == 270)
				{
					size.Width = originalSize.Height;
					size.Height = originalSize.Width;
				}

				// The lowest width is the ratio itself, at least 1. The highest is the width that
				// fills the area height. For example, a 200x100 source in a 500x80 area gives
				// width 2..160 and height 1..80.
				maxWidth = Math.Max(1, (int)Math.Round(size.Width * 1.0d / size.Height, 0));
				// The lower width bound can never exceed the area width, even for a very wide
				// source.
				if (maxWidth > maxSize.Width) maxWidth = maxSize.Width;
				// A 200x100 source in an 80-pixel-high area gives 200*80/100 = 160, capped at the
				// area width.
				minWidth = Math.Min(maxSize.Width, (int)Math.Round((double)size.Width * maxSize.Height /  size.Height, 0));
				if (minWidth < 1) minWidth = 1;
				
				// For the 200x100 example, 100/200 = 0.5 rounds to 0 under banker's rounding, and
				// Math.Max lifts it to 1.
				maxHeight = Math.Max(1, (int)Math.Round(size.Height * 1.0d / size.Width, 0));
				if (maxHeight > maxSize.Height) maxHeight = maxSize.Height;
				minHeight = Math.Min(maxSize.Height, (int)Math.Round((double)size.Height * maxSize.Width / size.Width, 0));
				if (minHeight < 1) minHeight = 1;
			}
			else
			{
				// Without a locked ratio, each side may range from 1 up to the full area on that
				// side.
				maxWidth = 1;
				minWidth = maxSize.Width;
				
				maxHeight = 1;
				minHeight = maxSize.Height;
			}
			
			// The bounds go back to unrotated axes, because the controls edit the unrotated size.
			if (rotation == 90 || rotation == 270)
			{
				temp = maxWidth;
				maxWidth = maxHeight;
				maxHeight = temp;
				temp = minWidth;
				minWidth = minHeight;
				minHeight = temp;
			}
			
			// The lower bound is applied first, so if the bounds ever cross, the upper bound wins.
			if (width < maxWidth) width = maxWidth;
			if (width > minWidth) width = minWidth;
			if (height < maxHeight) height = maxHeight;
			if (height > minHeight) height = minHeight;
			_sizeInPixel.Width = width;
			_sizeInPixel.Height = height;
			
			// Each Minimum and Maximum is set before its Value, so the value is always inside the
			// new range.
			pixelWidthNumericUpDown.Minimum = maxWidth;
			pixelWidthNumericUpDown.Maximum = minWidth;
			pixelWidthNumericUpDown.Value = width;
			pixelHeightNumericUpDown.Minimum = maxHeight;
			pixelHeightNumericUpDown.Maximum = minHeight;
			pixelHeightNumericUpDown.Value = height;
			
			// The percent bounds are taken relative to the unrotated source size.
			maxWidthPercent = (decimal)(maxWidth * 100.0d / originalSize.Width);
			minWidthPercent = (decimal)(minWidth * 100.0d / originalSize.Width);
			maxHeightPercent = (decimal)(maxHeight * 100.0d / originalSize.Height);
			minHeightPercent = (decimal)(minHeight * 100.0d / originalSize.Height);
			
			// force same percentage if needed!
			if (keepAspectRatio)
			{
				// With a locked ratio, both percent ranges become their intersection, so one
				// percent fits both sides. In the example that is 1% to 80%.
				maxHeightPercent = maxWidthPercent = Math.Max(maxWidthPercent, maxHeightPercent);
				minHeightPercent = minWidthPercent = Math.Min(minWidthPercent, minHeightPercent);
			}
			
			// The current size gets the same clamping as percents, so a 150x75 size on the 200x100
			// source gives 75% on both sides.
			widthPercent = (decimal)((float)width * 100.0f / originalSize.Width);
			heightPercent = (decimal)((float)height * 100.0f / originalSize.Height);
			
			if (widthPercent < maxWidthPercent) widthPercent = maxWidthPercent;
			if (widthPercent > minWidthPercent) widthPercent = minWidthPercent;
			if (heightPercent < maxHeightPercent) heightPercent = maxHeightPercent;
			if (heightPercent > minHeightPercent) heightPercent = minHeightPercent;
			
			
			percentageWidthNumericUpDown.Minimum = maxWidthPercent;
			percentageWidthNumericUpDown.Maximum = minWidthPercent;
			percentageWidthNumericUpDown.Value = widthPercent;
			percentageHeightNumericUpDown.Minimum = maxHeightPercent;
			percentageHeightNumericUpDown.Maximum = minHeightPercent;
			percentageHeightNumericUpDown.Value = heightPercent;

		}
		
		
		/// <summary>
		/// Recomputes _sizeInPixel after a height edit. With a locked ratio the width follows the
		/// height and is clamped to the pixel width range. Otherwise the width is kept.
		/// </summary>
		private void UpdateGraphicSizeForHeightChanged()
		{
			Size originalSize = this._graphicElement.SourceGraphicSize;
			int width, height;
			double factor;
			// An empty source size becomes 1x1, so the ratio math never divides by zero.
			if (originalSize == Size.Empty) originalSize = new Size(1, 1);
			// Both branches take the new height from the box of the mode in use. Pixel mode reads
			// it directly, and percent mode scales the source height.
			if (this.keepAspectRatioCheckBox.Checked)
			{
				if (resizeByPixelRadioButton.Checked)
				{
					height = (int)pixelHeightNumericUpDown.Value;
					// A 200x100 source at height 50 gives width 200*50/100 = 100.
					width = (int)Math.Round((double)originalSize.Width * height / originalSize.Height, 0);
					if ((decimal)width < this.pixelWidthNumericUpDown.Minimum) width = (int)this.pixelWidthNumericUpDown.Minimum;
					if ((decimal)width > this.pixelWidthNumericUpDown.Maximum) width = (int)this.pixelWidthNumericUpDown.Maximum;
					GeneralUtility.SetNumericUpDownValue(pixelWidthNumericUpDown , width);
				}
				else
				{
					// At 50%, a 200x100 source gives width 100 and height 50, because both sides
					// use one factor.
					factor = (double)percentageHeightNumericUpDown.Value / 100.0d;
					width = (int)Math.Round(originalSize.Width * factor, 0);
					height = (int)Math.Round(originalSize.Height * factor, 0);
					// The width is kept inside the pixel width range even though the pixel boxes
					// are hidden in this mode.
					if ((decimal)width < this.pixelWidthNumericUpDown.Minimum) width = (int)this.pixelWidthNumericUpDown.Minimum;
					if ((decimal)width > this.pixelWidthNumericUpDown.Maximum) width = (int)this.pixelWidthNumericUpDown.Maximum;
					// In percent mode the width percent is set to the height percent, keeping both
					// sides at the same scale.
					GeneralUtility.SetNumericUpDownValue(percentageWidthNumericUpDown , percentageHeightNumericUpDown.Value);
				}
			}
			else
			{
				// Without a locked ratio the width is left as it was, and only the edited side
				// changes.
				width = _sizeInPixel.Width;
				if (resizeByPixelRadioButton.Checked)
				{
					height = (int)pixelHeightNumericUpDown.Value;
				}
				else
				{
					factor = (double)percentageHeightNumericUpDown.Value / 100.0d;
					height = (int)Math.Round(originalSize.Height * factor, 0);
				}
			}
			
			_sizeInPixel.Width = width;
			_sizeInPixel.Height = height;
		}
		
		/// <summary>
		/// Mirror of the height version. The height follows the width when the ratio is locked, and
		/// the height is kept otherwise.
		/// </summary>
		private void UpdateGraphicSizeForWidthChanged()
		{
			Size originalSize = this._graphicElement.SourceGraphicSize;
			int width, height;
			double factor;
			if (originalSize == Size.Empty) originalSize = new Size(1, 1);
			if (this.keepAspectRatioCheckBox.Checked)
			{
				if (resizeByPixelRadioButton.Checked)
				{
					width = (int)pixelWidthNumericUpDown.Value;
					// A 200x100 source at width 160 gives height 100*160/200 = 80.
					height = (int)Math.Round((double)originalSize.Height * width / originalSize.Width, 0);
					if ((decimal)height < this.pixelHeightNumericUpDown.Minimum) height = (int)this.pixelHeightNumericUpDown.Minimum;
					if ((decimal)height > this.pixelHeightNumericUpDown.Maximum) height = (int)this.pixelHeightNumericUpDown.Maximum;
					GeneralUtility.SetNumericUpDownValue(pixelHeightNumericUpDown , height);
				}
				else
				{
					// The height percent box is set to the width percent, so the shown scale stays
					// the same on both sides.
					factor = (double)percentageWidthNumericUpDown.Value / 100.0d;
					width = (int)Math.Round(originalSize.Width * factor, 0);
					height = (int)Math.Round(originalSize.Height * factor, 0);
					if ((decimal)height < this.pixelHeightNumericUpDown.Minimum) height = (int)this.pixelHeightNumericUpDown.Minimum;
					if ((decimal)height > this.pixelHeightNumericUpDown.Maximum) height = (int)this.pixelHeightNumericUpDown.Maximum;
					GeneralUtility.SetNumericUpDownValue(percentageHeightNumericUpDown , percentageWidthNumericUpDown.Value);
				}
			}
			else
			{
				// Without a locked ratio the height is left as it was, and only the width changes.
				height = _sizeInPixel.Height;
				if (resizeByPixelRadioButton.Checked)
				{
					width = (int)pixelWidthNumericUpDown.Value;
				}
				else
				{
					factor = (double)percentageWidthNumericUpDown.Value / 100.0d;
					width = (int)Math.Round(originalSize.Width * factor, 0);
				}
			}
			
			_sizeInPixel.Width = width;
			_sizeInPixel.Height = height;
		}

		#endregion
    }
}
