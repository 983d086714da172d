/*
 * Runs a modal dialog that edits one substrate surface of a print node: its surface type, name,
 * print direction, size, top margin, and an optional bitmap with a transparency color and a
 * photocell margin. The caller first passes an existing substrate, or none for a new one, to
 * SetData. It then calls EditDataUI or EditDataUIWizardMode with the print node as the first
 * argument. On Load, the form builds the allowed surfaces and size limits from both inputs and
 * fills the controls from a working copy. Previous and Next copy the controls back into that copy
 * through GetUIData and close with OK, and GetData returns the copy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UI
{
	public class SubstrateEditorChildForm : OrionFormBase
	{
		private System.ComponentModel.IContainer components = null;

		private TextBox nameTextBox;
		private ComboBox surfaceComboBox;
		private Button cancelButton;
		private GroupBox printAreaGroupBox;
		private Label photocellMarginLabel;
		private Label photocellMarginCommentLabel;
		private Label topMarginCommentLabel;
		private Label topMarginLabel;
		private GroupBox substrateSizeGroupBox;
		private Button browseButton;
		private TextBox bitmapTextBox;
		private CheckBox bitmapCheckBox;
		private Label heightLabel;
		private Label widthLabel;
		private Label surfaceLabel;
		private Label substrateSurfaceNameLabel;
		private UcMeasureUnit widthMeasureUnit;
		private UcMeasureUnit heightMeasureUnit;
		private UcMeasureUnit photocellMarginMeasureUnit;
		private UcMeasureUnit topMarginMeasureUnit;
		private ComboBox printDirectionComboBox;
		private Label printDirectionLabel;
		private Button previousButton;
		private Button nextButton;
		private Button transparencyColorButton;
		private CheckBox transparencyColorCheckBox;

		/// <summary>
		/// Working copy that the form edits and GetData returns; it starts with defaults, and
		/// SetData copies the passed substrate's properties into it.
		/// </summary>
		private SubstrateModel _data;
		/// <summary>
		/// Substrate passed to SetData, or null when creating one; it caps the size ranges, limits
		/// the available surfaces and supplies the printhead type for the top margin range.
		/// </summary>
		private SubstrateModel _oldData;
		/// <summary>
		/// Print node taken from the first argument of EditDataUI or EditDataUIWizardMode; its size
		/// sets default surface dimensions and its substrates are checked for name clashes.
		/// </summary>
		private PrintNodeModel _printNodeData;

		/// <summary>
		/// Wizard mode clears this; the surface combo is enabled only when this is set and more
		/// than one surface is available.
		/// </summary>
		private bool _enableSurfaceSelection = true;

		/// <summary>
		/// One item per designer surface string, pruned in InitializeUI to the surfaces the print
		/// node allows.
		/// </summary>
		private List<SubstrateSurfaceItem> _surfaceList = null;
		/// <summary>
		/// Records whether Previous or Next was clicked; EditDataUIWizardMode turns it into its
		/// return code.
		/// </summary>
		private string strButtonClicked = "";

		public SubstrateEditorChildForm()
		{
			InitializeComponent();
			_oldData = null;
			_data = new SubstrateModel();
			_data.Surface = SubstrateSurfaceEnum.Front;
			_data.PrintheadSide = PrintheadSideEnum.Right;
			_data.Name = String.Empty;
			_surfaceList = new List<SubstrateSurfaceItem>();
			// The position of each designer item gives its flag, so the third item gets 1 << 2 =
			// 4; the designer string order must follow the SubstrateSurfaceEnum bit order.
			for (int i = 0; i < surfaceComboBox.Items.Count; i++)
			{
				SubstrateSurfaceItem item = new SubstrateSurfaceItem();
				item.Surface = (SubstrateSurfaceEnum)(1 << i);
				item.Text = surfaceComboBox.Items[i].ToString();
				_surfaceList.Add(item);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The surface combo's designer strings are later replaced by SubstrateSurfaceItem objects,
		/// while the print direction items stay strings whose index is cast to PrintheadSideEnum.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubstrateEditorChildForm));
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.surfaceComboBox = new System.Windows.Forms.ComboBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.printAreaGroupBox = new System.Windows.Forms.GroupBox();
			this.photocellMarginMeasureUnit = new NorleRio.Orion.UI.UcMeasureUnit();
			this.topMarginMeasureUnit = new NorleRio.Orion.UI.UcMeasureUnit();
			this.photocellMarginLabel = new System.Windows.Forms.Label();
			this.photocellMarginCommentLabel = new System.Windows.Forms.Label();
			this.topMarginCommentLabel = new System.Windows.Forms.Label();
			this.topMarginLabel = new System.Windows.Forms.Label();
			this.substrateSizeGroupBox = new System.Windows.Forms.GroupBox();
			this.transparencyColorButton = new System.Windows.Forms.Button();
			this.transparencyColorCheckBox = new System.Windows.Forms.CheckBox();
			this.widthMeasureUnit = new NorleRio.Orion.UI.UcMeasureUnit();
			this.heightMeasureUnit = new NorleRio.Orion.UI.UcMeasureUnit();
			this.browseButton = new System.Windows.Forms.Button();
			this.bitmapTextBox = new System.Windows.Forms.TextBox();
			this.bitmapCheckBox = new System.Windows.Forms.CheckBox();
			this.heightLabel = new System.Windows.Forms.Label();
			this.widthLabel = new System.Windows.Forms.Label();
			this.surfaceLabel = new System.Windows.Forms.Label();
			this.substrateSurfaceNameLabel = new System.Windows.Forms.Label();
			this.printDirectionComboBox = new System.Windows.Forms.ComboBox();
			this.printDirectionLabel = new System.Windows.Forms.Label();
			this.previousButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.printAreaGroupBox.SuspendLayout();
			this.substrateSizeGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// nameTextBox
			// 
			resources.ApplyResources(this.nameTextBox, "nameTextBox");
			this.nameTextBox.Name = "nameTextBox";
			// 
			// surfaceComboBox
			// 
			this.surfaceComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.surfaceComboBox.DropDownHeight = 150;
			this.surfaceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.surfaceComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.surfaceComboBox, "surfaceComboBox");
			this.surfaceComboBox.Items.AddRange(new object[] {
            resources.GetString("surfaceComboBox.Items"),
            resources.GetString("surfaceComboBox.Items1"),
            resources.GetString("surfaceComboBox.Items2"),
            resources.GetString("surfaceComboBox.Items3"),
            resources.GetString("surfaceComboBox.Items4"),
            resources.GetString("surfaceComboBox.Items5"),
            resources.GetString("surfaceComboBox.Items6"),
            resources.GetString("surfaceComboBox.Items7"),
            resources.GetString("surfaceComboBox.Items8"),
            resources.GetString("surfaceComboBox.Items9"),
            resources.GetString("surfaceComboBox.Items10"),
            resources.GetString("surfaceComboBox.Items11")});
			this.surfaceComboBox.Name = "surfaceComboBox";
			this.surfaceComboBox.SelectedIndexChanged += new System.EventHandler(this.surfaceComboBox_SelectedIndexChanged);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// printAreaGroupBox
			// 
			this.printAreaGroupBox.Controls.Add(this.photocellMarginMeasureUnit);
			this.printAreaGroupBox.Controls.Add(this.topMarginMeasureUnit);
			this.printAreaGroupBox.Controls.Add(this.photocellMarginLabel);
			this.printAreaGroupBox.Controls.Add(this.photocellMarginCommentLabel);
			this.printAreaGroupBox.Controls.Add(this.topMarginCommentLabel);
			this.printAreaGroupBox.Controls.Add(this.topMarginLabel);
			resources.ApplyResources(this.printAreaGroupBox, "printAreaGroupBox");
			this.printAreaGroupBox.Name = "printAreaGroupBox";
			this.printAreaGroupBox.TabStop = false;
			// 
			// photocellMarginMeasureUnit
			// 
			resources.ApplyResources(this.photocellMarginMeasureUnit, "photocellMarginMeasureUnit");
			this.photocellMarginMeasureUnit.InchesValue = 0D;
			this.photocellMarginMeasureUnit.Name = "photocellMarginMeasureUnit";
			// 
			// topMarginMeasureUnit
			// 
			resources.ApplyResources(this.topMarginMeasureUnit, "topMarginMeasureUnit");
			this.topMarginMeasureUnit.InchesValue = 0D;
			this.topMarginMeasureUnit.Name = "topMarginMeasureUnit";
			// 
			// photocellMarginLabel
			// 
			resources.ApplyResources(this.photocellMarginLabel, "photocellMarginLabel");
			this.photocellMarginLabel.BackColor = System.Drawing.Color.Transparent;
			this.photocellMarginLabel.Name = "photocellMarginLabel";
			// 
			// photocellMarginCommentLabel
			// 
			resources.ApplyResources(this.photocellMarginCommentLabel, "photocellMarginCommentLabel");
			this.photocellMarginCommentLabel.BackColor = System.Drawing.Color.Transparent;
			this.photocellMarginCommentLabel.Name = "photocellMarginCommentLabel";
			// 
			// topMarginCommentLabel
			// 
			resources.ApplyResources(this.topMarginCommentLabel, "topMarginCommentLabel");
			this.topMarginCommentLabel.BackColor = System.Drawing.Color.Transparent;
			this.topMarginCommentLabel.Name = "topMarginCommentLabel";
			// 
			// topMarginLabel
			// 
			resources.ApplyResources(this.topMarginLabel, "topMarginLabel");
			this.topMarginLabel.BackColor = System.Drawing.Color.Transparent;
			this.topMarginLabel.Name = "topMarginLabel";
			// 
			// substrateSizeGroupBox
			// 
			this.substrateSizeGroupBox.Controls.Add(this.transparencyColorButton);
			this.substrateSizeGroupBox.Controls.Add(this.transparencyColorCheckBox);
			this.substrateSizeGroupBox.Controls.Add(this.widthMeasureUnit);
			this.substrateSizeGroupBox.Controls.Add(this.heightMeasureUnit);
			this.substrateSizeGroupBox.Controls.Add(this.browseButton);
			this.substrateSizeGroupBox.Controls.Add(this.bitmapTextBox);
			this.substrateSizeGroupBox.Controls.Add(this.bitmapCheckBox);
			this.substrateSizeGroupBox.Controls.Add(this.heightLabel);
			this.substrateSizeGroupBox.Controls.Add(this.widthLabel);
			resources.ApplyResources(this.substrateSizeGroupBox, "substrateSizeGroupBox");
			this.substrateSizeGroupBox.Name = "substrateSizeGroupBox";
			this.substrateSizeGroupBox.TabStop = false;
			// 
			// transparencyColorButton
			// 
			this.transparencyColorButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			resources.ApplyResources(this.transparencyColorButton, "transparencyColorButton");
			this.transparencyColorButton.Name = "transparencyColorButton";
			this.transparencyColorButton.UseVisualStyleBackColor = false;
			this.transparencyColorButton.Click += new System.EventHandler(this.transparencyColorButton_Click);
			// 
			// transparencyColorCheckBox
			// 
			resources.ApplyResources(this.transparencyColorCheckBox, "transparencyColorCheckBox");
			this.transparencyColorCheckBox.Name = "transparencyColorCheckBox";
			this.transparencyColorCheckBox.UseVisualStyleBackColor = true;
			this.transparencyColorCheckBox.CheckedChanged += new System.EventHandler(this.transparencyColorCheckBox_CheckedChanged);
			// 
			// widthMeasureUnit
			// 
			resources.ApplyResources(this.widthMeasureUnit, "widthMeasureUnit");
			this.widthMeasureUnit.InchesValue = 0D;
			this.widthMeasureUnit.Name = "widthMeasureUnit";
			this.widthMeasureUnit.Validated += new System.EventHandler(this.widthMeasureUnit_Validated);
			// 
			// heightMeasureUnit
			// 
			resources.ApplyResources(this.heightMeasureUnit, "heightMeasureUnit");
			this.heightMeasureUnit.InchesValue = 0D;
			this.heightMeasureUnit.Name = "heightMeasureUnit";
			this.heightMeasureUnit.Validated += new System.EventHandler(this.heightMeasureUnit_Validated);
			// 
			// browseButton
			// 
			resources.ApplyResources(this.browseButton, "browseButton");
			this.browseButton.Name = "browseButton";
			this.browseButton.UseVisualStyleBackColor = true;
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			// 
			// bitmapTextBox
			// 
			resources.ApplyResources(this.bitmapTextBox, "bitmapTextBox");
			this.bitmapTextBox.Name = "bitmapTextBox";
			// 
			// bitmapCheckBox
			// 
			resources.ApplyResources(this.bitmapCheckBox, "bitmapCheckBox");
			this.bitmapCheckBox.Name = "bitmapCheckBox";
			this.bitmapCheckBox.UseVisualStyleBackColor = true;
			this.bitmapCheckBox.CheckedChanged += new System.EventHandler(this.bitmapCheckBox_CheckedChanged);
			// 
			// heightLabel
			// 
			this.heightLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.heightLabel, "heightLabel");
			this.heightLabel.Name = "heightLabel";
			// 
			// widthLabel
			// 
			this.widthLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.widthLabel, "widthLabel");
			this.widthLabel.Name = "widthLabel";
			// 
			// surfaceLabel
			// 
			resources.ApplyResources(this.surfaceLabel, "surfaceLabel");
			this.surfaceLabel.BackColor = System.Drawing.Color.Transparent;
			this.surfaceLabel.Name = "surfaceLabel";
			// 
			// substrateSurfaceNameLabel
			// 
			resources.ApplyResources(this.substrateSurfaceNameLabel, "substrateSurfaceNameLabel");
			this.substrateSurfaceNameLabel.BackColor = System.Drawing.Color.Transparent;
			this.substrateSurfaceNameLabel.Name = "substrateSurfaceNameLabel";
			// 
			// printDirectionComboBox
			// 
			this.printDirectionComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.printDirectionComboBox.DropDownHeight = 150;
			this.printDirectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.printDirectionComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.printDirectionComboBox, "printDirectionComboBox");
			this.printDirectionComboBox.Items.AddRange(new object[] {
            resources.GetString("printDirectionComboBox.Items"),
            resources.GetString("printDirectionComboBox.Items1")});
			this.printDirectionComboBox.Name = "printDirectionComboBox";
			// 
			// printDirectionLabel
			// 
			resources.ApplyResources(this.printDirectionLabel, "printDirectionLabel");
			this.printDirectionLabel.BackColor = System.Drawing.Color.Transparent;
			this.printDirectionLabel.Name = "printDirectionLabel";
			// 
			// previousButton
			// 
			resources.ApplyResources(this.previousButton, "previousButton");
			this.previousButton.Name = "previousButton";
			this.previousButton.UseVisualStyleBackColor = true;
			this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
			// 
			// nextButton
			// 
			resources.ApplyResources(this.nextButton, "nextButton");
			this.nextButton.Name = "nextButton";
			this.nextButton.UseVisualStyleBackColor = true;
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// SubstrateEditorChildForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ControlBox = false;
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.previousButton);
			this.Controls.Add(this.printDirectionComboBox);
			this.Controls.Add(this.printDirectionLabel);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.surfaceComboBox);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.printAreaGroupBox);
			this.Controls.Add(this.substrateSizeGroupBox);
			this.Controls.Add(this.surfaceLabel);
			this.Controls.Add(this.substrateSurfaceNameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SubstrateEditorChildForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.SubstrateEditorChildForm_Load);
			this.printAreaGroupBox.ResumeLayout(false);
			this.printAreaGroupBox.PerformLayout();
			this.substrateSizeGroupBox.ResumeLayout(false);
			this.substrateSizeGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		#region Event Handler
		/// <summary>
		/// InitializeUI must run first, because UpdateUIData selects from the surface items it
		/// builds.
		/// </summary>
		private void SubstrateEditorChildForm_Load(object sender, EventArgs e)
		{
			// Without a print node the controls keep their designer defaults.
			if (_printNodeData == null) return;
			InitializeUI();

			UpdateUIData();
		}

		/// <summary>
		/// Closes with OK only if validation passes; otherwise the dialog stays open with the
		/// failing control focused.
		/// </summary>
		private void previousButton_Click(object sender, EventArgs e)
		{
			strButtonClicked = "Previous";
			if (GetUIData(true))
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				Close();
			}
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			strButtonClicked = "Next";
			if (GetUIData(true))
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				Close();
			}
		}

		private void bitmapCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			UpdateControlStatus();
		}

		private void transparencyColorCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			UpdateControlStatus();
			// The Focused check opens the color picker only when the user ticks the box, not when
			// UpdateUIData sets Checked in code.
			if (transparencyColorCheckBox.Focused && transparencyColorCheckBox.Checked)
			{
				transparencyColorButton_Click(sender, e);
			}
		}

		private void transparencyColorButton_Click(object sender, EventArgs e)
		{
			Color bmpTransparencyColor = transparencyColorButton.BackColor;
			// Tag holds the tolerance as a float; -1 marks that none has been chosen yet.
			float bmpTransparencyColorTollerance = (transparencyColorButton.Tag == null) ? -1 : (float)transparencyColorButton.Tag;

			string strPathName = bitmapTextBox.Text.Trim();
			// If the text still shows the stored hint, the image is read from its copy in print
			// node storage instead.
			if (_data.SubstrateBmpFileHint.Equals(strPathName, StringComparison.OrdinalIgnoreCase))
			{
				strPathName = GetSubstrateBmpFileFullPathName(_data.SubstrateBmpFileName);
			}

			// An empty path skips this check, so Image.FromFile fails below and reports an invalid
			// bitmap.
			if (strPathName != string.Empty && !CheckBitmapFile(strPathName, true)) return;

			Image img = null;
			Bitmap bitmap = null;
			try
			{
				img = Image.FromFile(strPathName);
				bitmap = new Bitmap(img);

				// With no tolerance yet, the top-left pixel made opaque becomes the starting color
				// and the tolerance starts at 10.
				if (bmpTransparencyColorTollerance < 0)
				{
					bmpTransparencyColor = Color.FromArgb(255, bitmap.GetPixel(0, 0));
					bmpTransparencyColorTollerance = 10;
				}
			}
			catch
			{
				GeneralUtility.ShowError(this, ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_INVALIDBITMAP", strPathName));
				return;
			}
			finally
			{
				// The Bitmap is a separate copy, so the Image that holds the file can be released
				// at once.
				if (img != null) img.Dispose();
			}

			if (bitmap != null)
			{
				using (SubstrateTransparencyColorSelectorForm colorSelectForm = new SubstrateTransparencyColorSelectorForm())
				{
					colorSelectForm.SetData(new object[] { bitmap, bmpTransparencyColor, bmpTransparencyColorTollerance });
					if (colorSelectForm.SelectDataUI(this))
					{
						// get the selected color
						object[] selectedData = colorSelectForm.GetData() as object[];
						bmpTransparencyColor = Color.FromArgb(255, (Color)selectedData[0]);
						bmpTransparencyColorTollerance = (float)selectedData[1];

						transparencyColorButton.BackColor = bmpTransparencyColor;
						transparencyColorButton.Tag = bmpTransparencyColorTollerance;
						// A tolerance of 12.6 displays as "+/- 13%".
						transparencyColorButton.Text = string.Format("+/- {0}%", (int)Math.Round(bmpTransparencyColorTollerance, 0));
					}
				}
				bitmap.Dispose();
				bitmap = null;
			}
		}
		private void surfaceComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			SubstrateSurfaceItem item = surfaceComboBox.SelectedItem as SubstrateSurfaceItem;
			if (item == null) return;
			// The name is replaced only when it is empty, was never auto-filled, or still equals
			// the last auto-filled text, so a name the user typed survives a surface change.
			if (nameTextBox.Tag == null || nameTextBox.Text == string.Empty || nameTextBox.Tag.ToString() == nameTextBox.Text)
			{
				nameTextBox.Text = item.Text;
				nameTextBox.Tag = nameTextBox.Text;
			}

			// default surface width and height value according to the selected surface type
			switch (item.Surface)
			{
				case SubstrateSurfaceEnum.Front:
				case SubstrateSurfaceEnum.Back:
					widthMeasureUnit.InchesValue = _printNodeData.Width;
					heightMeasureUnit.InchesValue = _printNodeData.Height;
					break;
				case SubstrateSurfaceEnum.Top:
				case SubstrateSurfaceEnum.Bottom:
					widthMeasureUnit.InchesValue = _printNodeData.Width;
					heightMeasureUnit.InchesValue = _printNodeData.Depth;
					break;
				case SubstrateSurfaceEnum.Left:
				case SubstrateSurfaceEnum.Right:
					widthMeasureUnit.InchesValue = _printNodeData.Depth;
					heightMeasureUnit.InchesValue = _printNodeData.Height;
					break;
			}
		}

		private void browseButton_Click(object sender, EventArgs e)
		{
			string filter = Host.GetSupportedImagesFilter(false, true);

			string result = FileIOUtility.OpenFileDialog(this, filter, bitmapTextBox.Text);
			if (result != null)
			{
				bitmapTextBox.Text = result;
				// A file that fails to load is reported and its path cleared.
				if (!CheckBitmapFile(result, true))
				{
					bitmapTextBox.Text = string.Empty;
				}
			}
			// Refreshes the controls, because the transparency button is shown only when a path is
			// present.
			UpdateControlStatus();
		}
		#endregion

		private void widthMeasureUnit_Validated(object sender, EventArgs e)
		{
			// The photocell margin must stay below the width; a width of 8 gives a range of 0 to
			// 7.99, never negative.
			double max = widthMeasureUnit.InchesValue - 0.01;
			if (max < 0) max = 0;
			photocellMarginMeasureUnit.SetRange(0, max, 3);
		}

		private void heightMeasureUnit_Validated(object sender, EventArgs e)
		{
			double maxMargin = heightMeasureUnit.InchesValue;
			double minMargin = 0;
			if (_oldData != null && _oldData.Printheads.Count > 0)
			{
				PrintheadTypeModel t = _oldData.Printheads[0].GetPrintheadType();
				// The top margin may go negative by the span from the first jet to the last; if
				// OrificeHeight/Jets is 0.1 and there are 5 jets, the range starts at -0.4.
				minMargin = ((t.OrificeHeight / t.Jets) * (t.Jets - 1));
			}
			topMarginMeasureUnit.SetRange(-minMargin, maxMargin, 3);
		}

		private void InitializeUI()
		{
			// Width is capped by the model maximum and the existing substrate's calculated limit;
			// height starts at 120, is capped likewise, and never exceeds the width cap, so a
			// width cap of 100 makes the height cap 100.
			double maxWidth = SubstrateModel.MaximumWidth;
			double maxHeight = 120;
			if (_oldData != null)
			{
				if (maxWidth > _oldData.MaximumCalculatedWidth) maxWidth = _oldData.MaximumCalculatedWidth;
				if (maxHeight > _oldData.MaximumCalculatedHeight) maxHeight = _oldData.MaximumCalculatedHeight;
			}
			if (maxHeight > maxWidth) maxHeight = maxWidth;
			widthMeasureUnit.SetRange(0.1, maxWidth, 3);
			heightMeasureUnit.SetRange(0.1, maxHeight, 3);

			// ajust available surface types
			SubstrateSurfaceEnum availableSurfaces = _printNodeData.GetAvailableSurfaces(_oldData);
			// Iterating backwards keeps RemoveAt from shifting items that have not yet been
			// checked.
			for (int i = _surfaceList.Count - 1; i >= 0; i--)
			{
				if (!availableSurfaces.HasFlag(_surfaceList[i].Surface))
				{
					_surfaceList.RemoveAt(i);
				}
			}

			surfaceComboBox.Items.Clear();
			for (int i = 0; i < _surfaceList.Count; i++)
			{
				surfaceComboBox.Items.Add(_surfaceList[i]);
			}
			surfaceComboBox.Enabled = surfaceComboBox.Items.Count > 1 && _enableSurfaceSelection;
			// A new substrate defaults to the first allowed surface.
			if (_oldData == null && _surfaceList.Count > 0)
			{
				_data.Surface = _surfaceList[0].Surface;
			}
			// Print direction is hidden when the host settings update the printhead side.
			printDirectionLabel.Visible = printDirectionComboBox.Visible = !NorleRio.Orion.Model.Host.Settings.UpdateSubstratePrintheadSide;
		}

		/// <summary>
		/// Returns true if the file loads as an image and converts to a Bitmap; both are disposed,
		/// and any exception counts as failure.
		/// </summary>
		private bool CheckBitmapFile(string fileName, bool promptError)
		{
			bool ret = false;
			System.Drawing.Bitmap bitmap = null;
			System.Drawing.Image org = null;
			try
			{
				org = System.Drawing.Image.FromFile(fileName);
				bitmap = new System.Drawing.Bitmap(org);
				if (bitmap != null) ret = true;
			}
			catch
			{
			}
			finally
			{
				if (bitmap != null)
				{
					bitmap.Dispose();
					bitmap = null;
				}
				if (org != null)
				{
					org.Dispose();
					org = null;
				}
			}

			if (!ret && promptError)
			{
				GeneralUtility.ShowError(this, ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_INVALIDBITMAP", fileName));
			}
			return ret;
		}

		/// <summary>
		/// Case-insensitive match against the node's other substrates; the entry whose Id matches
		/// the working copy is skipped, so a substrate keeps its own name.
		/// </summary>
		private bool SubstrateSurfaceNameExists(string name)
		{
			foreach (SubstrateModel s in _printNodeData.Substrates)
			{
				if (!s.Id.Equals(_data.Id, StringComparison.OrdinalIgnoreCase))
				{
					if (name.Equals(s.Name, StringComparison.OrdinalIgnoreCase)) return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Validates in control order and writes each value into _data as it goes; the first
		/// failure throws, and the catch shows the message and focuses the control recorded in
		/// control. Fields before the failing check stay updated.
		/// </summary>
		private bool GetUIData(bool displayError)
		{
			Control control = null;
			try
			{
				SubstrateSurfaceItem item = surfaceComboBox.SelectedItem as SubstrateSurfaceItem;
				if (item == null)
				{
					control = surfaceComboBox;
					throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_NOSURFACE"));
				}
				_data.Surface = item.Surface;

				if (printDirectionComboBox.SelectedIndex == -1)
				{
					control = printDirectionComboBox;
					throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_NOPRINTDIRECTION"));
				}
				// The combo index is cast directly, so item order must match the PrintheadSideEnum
				// values.
				_data.PrintheadSide = (PrintheadSideEnum)printDirectionComboBox.SelectedIndex;

				_data.Name =nameTextBox.Text.Trim();
				if (_data.Name == null || _data.Name.Length == 0)
				{
					control = nameTextBox;
					throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_NOSURFACENAME"));
				}
				// The name must also be usable as a file name.
				if (!FileIOUtility.IsValidFileName(_data.Name))
				{
					control = nameTextBox;
					throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_INVALIDSURFACENAME", _data.Name));
				}
				if (SubstrateSurfaceNameExists(_data.Name))
				{
					control = nameTextBox;
					throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_SURFACENAMEEXISTING", _data.Name));
				}
				_data.Width = widthMeasureUnit.InchesValue;
				if (_data.Width == 0)
				{
					control = widthMeasureUnit;
					throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_WIDTHEMPTY"));
				}
				_data.Height = heightMeasureUnit.InchesValue;
				if (_data.Height == 0)
				{
					control = heightMeasureUnit;
					throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_HEIGHTEMPTY"));
				}
				_data.ElementYOffset = topMarginMeasureUnit.InchesValue;

				// Reset first, so a substrate without a bitmap keeps neutral transparency and
				// margin values.
				_data.SubstrateBmpTransparency = false;
				_data.SubstrateBmpTransparencyColor = Color.White;
				_data.SubstrateBmpTransparencyTollerance = 0;
				_data.SubstrateBmpPhotocellMargin = 0;
				if (bitmapCheckBox.Checked)
				{
					control = browseButton;
					string fileName = bitmapTextBox.Text.Trim();
					// If the text still matches the stored hint, it is accepted even if that file
					// no longer exists, because the storage copy is used.
					if (!_data.SubstrateBmpFileHint.Equals(fileName, StringComparison.OrdinalIgnoreCase))
					{
						if (!System.IO.File.Exists(fileName))
						{
							throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_BITMAPFILENOTFOUND"));
						}
						_data.SubstrateBmpFileHint = fileName;
					}
					// Copies the chosen file into print node storage before the dialog closes.
					if (System.IO.File.Exists(_data.SubstrateBmpFileHint))
					{
						// backup file
						if (!BackupSubstrateBmpFile(_data))
						{
							throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_BACKUP_SUBSTRATEBMPFILE_FAILURE", _data.SubstrateBmpFileHint));
						}
					}
					if (Host.Settings.EnableBitmapTransparency && transparencyColorCheckBox.Checked)
					{
						_data.SubstrateBmpTransparency = true;
						_data.SubstrateBmpTransparencyColor = transparencyColorButton.BackColor;
						_data.SubstrateBmpTransparencyTollerance = (float)transparencyColorButton.Tag;
					}
					_data.SubstrateBmpPhotocellMargin = photocellMarginMeasureUnit.InchesValue;
				}

				else
				{
					_data.SubstrateBmpFileHint = string.Empty;
				}
				return true;
			}
			catch (Exception ex)
			{
				if (displayError) GeneralUtility.ShowError(this, ex.Message);
				if (control != null) control.Focus();
				return false;
			}
		}

		private void UpdateUIData()
		{
			// A hint whose file is missing, with no storage copy either, is reported and cleared.
			if (!CheckSubstrateBmpFileExists(_data))
			{
				string message = ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_SUBSTRATEBMPFILE_NOT_FOUND", _data.SubstrateBmpFileHint);
				GeneralUtility.ShowError(this, message);
				_data.SubstrateBmpFileHint = string.Empty;
			}
			// Setting SelectedItem fires SelectedIndexChanged, which may overwrite the name and
			// size; the lines below restore the stored values. A surface missing from the list
			// leaves nothing selected, and GetUIData then rejects it.
			surfaceComboBox.SelectedItem = null;
			for (int i = 0; i < _surfaceList.Count; i++)
			{
				if (_surfaceList[i].Surface == _data.Surface)
				{
					surfaceComboBox.SelectedItem = _surfaceList[i];
					break;
				}
			}
			printDirectionComboBox.SelectedIndex = (int)_data.PrintheadSide;
			if (_data.Name != null && _data.Name != string.Empty) nameTextBox.Text = _data.Name;
			widthMeasureUnit.InchesValue = _data.Width;
			heightMeasureUnit.InchesValue = _data.Height;
			bitmapCheckBox.Checked = _data.IsBitmapSubstrate();
			bitmapTextBox.Text = _data.SubstrateBmpFileHint;
			transparencyColorCheckBox.Checked = _data.SubstrateBmpTransparency && bitmapCheckBox.Checked;
			transparencyColorButton.BackColor = _data.SubstrateBmpTransparencyColor;
			transparencyColorButton.Tag = _data.SubstrateBmpTransparencyTollerance;
			transparencyColorButton.Text = string.Format("+/- {0}%", (int)Math.Round(_data.SubstrateBmpTransparencyTollerance, 0));
			topMarginMeasureUnit.InchesValue = _data.ElementYOffset;
			photocellMarginMeasureUnit.InchesValue = _data.SubstrateBmpPhotocellMargin;

			// The Validated handlers are called directly so the margin ranges match the loaded
			// width and height.
			widthMeasureUnit_Validated(widthMeasureUnit, null);
			heightMeasureUnit_Validated(heightMeasureUnit, null);

			UpdateControlStatus();
		}

		private void UpdateControlStatus()
		{
			bool hasBmp = bitmapCheckBox.Checked;

			// The path box is always read-only to the user; a path can only come from Browse.
			bitmapTextBox.Enabled = false;
			browseButton.Enabled = hasBmp;
			transparencyColorCheckBox.Visible = hasBmp && Host.Settings.EnableBitmapTransparency;
			// The color button needs a bitmap, a ticked and visible checkbox, and a non-empty
			// path.
			transparencyColorButton.Visible = (hasBmp && transparencyColorCheckBox.Checked
				&& bitmapTextBox.Text != string.Empty && transparencyColorCheckBox.Visible);
			transparencyColorCheckBox.Enabled = hasBmp && Host.Settings.EnableBitmapTransparency;

			photocellMarginLabel.Enabled = hasBmp;
			photocellMarginMeasureUnit.Enabled = hasBmp;
			photocellMarginCommentLabel.Enabled = hasBmp;
		}

		/// <summary>
		/// A non-SubstrateModel argument leaves _oldData null, which the form treats as creating a
		/// new substrate.
		/// </summary>
		public void SetData(object data)
		{
			_oldData = data as SubstrateModel;
			_data.CopyProperties(_oldData);
		}

		/// <summary>
		/// Maps the stored bitmap file name to its full path in print node storage.
		/// </summary>
		private string GetSubstrateBmpFileFullPathName(string fileName)
		{
			return Host.PrintNodeStorageAgentInstance.GetRelatedGraphicFileFullPath(fileName);
		}

		/// <summary>
		/// Returns true when the hint is empty, the hint file exists, or the storage copy exists.
		/// </summary>
		private bool CheckSubstrateBmpFileExists(SubstrateModel data)
		{
			bool bRet = true;
			string path = data.SubstrateBmpFileHint;
			if (path != null && path != string.Empty && !System.IO.File.Exists(path))
			{
				string fullPath = GetSubstrateBmpFileFullPathName(data.SubstrateBmpFileName);
				if (!System.IO.File.Exists(fullPath)) bRet = false;
			}
			return bRet;
		}

		/// <summary>
		/// Copies the hint file to its storage path unless they are the same path; returns true
		/// when there is nothing to copy.
		/// </summary>
		private bool BackupSubstrateBmpFile(SubstrateModel data)
		{
			// get full file name
			string filePath = data.SubstrateBmpFileHint;
			if (filePath != null && filePath != string.Empty && System.IO.File.Exists(filePath))
			{
				string slideFileName = GetSubstrateBmpFileFullPathName(data.SubstrateBmpFileName);
				if (!slideFileName.Equals(filePath, StringComparison.OrdinalIgnoreCase))
				{
					return FileIOUtility.TrySafeCopyFile(filePath, slideFileName);
				}
			}
			return true;
		}

		public object GetData()
		{
			return _data;
		}

		#region Implementation of ISimpleEditor
		/// <summary>
		/// Wizard page: hides Cancel, locks the surface choice and renames Next to Finish on the
		/// last page. Returns 1 for Previous, 2 for Next and 0 otherwise.
		/// </summary>
		public int EditDataUIWizardMode(IWin32Window parent, bool bShowNext, params object[] args)
		{
			_printNodeData = args[0] as PrintNodeModel;
			_enableSurfaceSelection = false;
			cancelButton.Visible = false;
			if (!bShowNext)
			{
				nextButton.Text = ThisUtils.GetResourceString("SUBSTRATEEDITOR_BUTTON_FINISH");
			}
			DialogResult result = ShowDialog(parent);
			Close();
			if (strButtonClicked == "Previous")
			{
				return 1;
			}
			else if (strButtonClicked == "Next")
			{
				return 2;
			}
			return 0;
		}

		/// <summary>
		/// An optional bool in args[1] controls surface selection; returns true only when the
		/// dialog closed with OK.
		/// </summary>
		public bool EditDataUI(IWin32Window parent, params object[] args)
		{
			_printNodeData = args[0] as PrintNodeModel;
			if (args.Length > 1) _enableSurfaceSelection = (bool)args[1];
			DialogResult result = ShowDialog(parent);
			Close();
			return result == System.Windows.Forms.DialogResult.OK;
		}
		#endregion

		/// <summary>
		/// Pairs a surface flag with its display text; ToString lets the combo show the text.
		/// </summary>
		internal class SubstrateSurfaceItem
		{
			public SubstrateSurfaceEnum Surface { get; set; }
			public string Text { get; set; }
			public override string ToString()
			{
				return Text;
			}
		}
	}
}
