using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.UI
{
	/// <summary>
	/// Editor dialog for a substrate surface of a print node
	/// </summary>
	public partial class SubstrateEditorForm: OrionFormBase, IDataEditorUI
	{
		SubstrateModel _data = null;				// current data of the form
		SubstrateModel _oldData = null;				// old data of the form
		PrintNodeModel _printNodeData = null;		// printnode data of the form

		// substrate surface definition
		internal class SubstrateSurfaceItem
		{
			SubstrateSurfaceEnum m_surface = SubstrateSurfaceEnum.None;
			string m_text = null;
			public SubstrateSurfaceEnum Surface { get { return m_surface; } set { m_surface = value; } }
			public string Text { get { return m_text; } set { m_text = value; } }

			public override string ToString()
			{
				return Text;
			}
		}

		bool _enableSurfaceSelection = true;		// whether it is enable the substrate surface selecting
		List<SubstrateSurfaceItem> _surfaceList = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public SubstrateEditorForm()
		{
			this.InitializeComponent();

			_oldData = null;
			_data = new SubstrateModel();

			// set the default value
			_data.Surface = SubstrateSurfaceEnum.Top;
			_data.PrintheadSide = PrintheadSideEnum.Left;
			_data.Name = string.Empty;

			_surfaceList = new List<SubstrateSurfaceItem>();
			for (int i = 0; i < surfaceComboBox.Items.Count; i ++)
			{
				SubstrateSurfaceItem item = new SubstrateSurfaceItem();
				// Combo entries map to surface flags by position: entry i becomes bit 1 << i, so
				// entry 0 is 1 and entry 11 is 2048. Reordering the designer items changes which
				// flag each entry stands for.
				item.Surface = (SubstrateSurfaceEnum)(1 << i);
				item.Text = surfaceComboBox.Items[i].ToString();
				_surfaceList.Add(item);
			}
		}


		/// <summary>
		/// Loading
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SubstrateEditorForm_Load(object sender, EventArgs e)
		{
			// Without print node data nothing is initialised. This is set by AddDataUI or
			// EditDataUI before ShowDialog.
			if(null == _printNodeData)
				return;

			// Initialize UI for the form
			this.InitializeUI();

			// Update UI with the form data
			this.UpdateUIData();

			// Every surface of the node is taken, so there is nothing to edit.
			if(_surfaceList.Count == 0)
			{
				NorleRio.Orion.Utility.GeneralUtility.ShowError(this,
					ThisUtils.GetResourceString("PRINTNODEPANEL_NOSUBSTRATESURFACEAVAILABLE"));
				this.Close();
			}
		}

		/// <summary>
		/// The OK button is clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void okButton_Click(object sender, EventArgs e)
		{
			// GetUIData shows the error and focuses the field itself. The dialog stays open on
			// failure.
			if(this.GetUIData(true) == true)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		#region Region of bitmap substrate

		/// <summary>
		/// The bitmap checkbox is changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void bitmapCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.UpdateControlStatus();
		}

		/// <summary>
		/// The transparency checkbox is changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void transparencyColorCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.UpdateControlStatus();

			// Only opens the colour picker when the user ticks the box. Programmatic changes in
			// UpdateUIData happen without focus and do not open it.
			if(this.transparencyColorCheckBox.Focused == true && this.transparencyColorCheckBox.Checked == true)
			{
				this.transparencyColorButton_Click(sender, e);
			}
		}

		/// <summary>
		/// The transparency color button is clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void transparencyColorButton_Click(object sender, EventArgs e)
		{
			Color transparencyColor = this.transparencyColorButton.BackColor;
			float tollerance = null == this.transparencyColorButton.Tag ? -1.0f : (float)this.transparencyColorButton.Tag;

			string tmpBitmapFile = this.bitmapTextBox.Text.Trim();
			// Text equal to the stored hint means the image already kept in the station's storage,
			// so that copy is loaded instead.
			if(_data.SubstrateBmpFileHint.Equals(tmpBitmapFile, StringComparison.OrdinalIgnoreCase) == true)
			{
				tmpBitmapFile = this.GetSubstrateBmpFileFullPathName(_data.SubstrateBmpFileName);
			}

			// Check the bitmap file firstly. 
			if (tmpBitmapFile != string.Empty && this.CheckBitmapFile(tmpBitmapFile, true) == false)
				return;

			Image temporaryImage = null;
			Bitmap image = null;
			try
			{
				// Since bitmap debug driver may lock tmpBitmapFile,
				// we need to copy the file to a temp file
				temporaryImage = Image.FromFile(tmpBitmapFile);
				image = new Bitmap(temporaryImage);

				// set the initial value for transparency color and tollerance
				if(tollerance < 0f)
				{
					transparencyColor = Color.FromArgb(255, image.GetPixel(0, 0));
					tollerance = 10f;
				}
			}
			catch(Exception)
			{
				GeneralUtility.ShowError(this, ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_INVALIDBITMAP", tmpBitmapFile));
				return;	// it is possible that the image is not a valid file or bitmap file.
			}
			finally
			{
				if(temporaryImage != null)
					temporaryImage.Dispose();
			}

			if(image != null)
			{
				SubstrateTransparencyColorSelectorForm subTransparencyColorSelectorForm = new SubstrateTransparencyColorSelectorForm();
				try
				{
					// set the bitmap, the default transparency color and the default tollerance
					subTransparencyColorSelectorForm.SetData(new object[] { image, transparencyColor, tollerance });

					if(subTransparencyColorSelectorForm.SelectDataUI(this) == true)
					{
						object[] data = subTransparencyColorSelectorForm.GetData() as object[];
						// Alpha is forced to 255 so that only the RGB value counts as the
						// transparent colour.
						transparencyColor = Color.FromArgb(255, (Color)data[0]);
						tollerance = (float)data[1];

						this.transparencyColorButton.BackColor = transparencyColor;
						this.transparencyColorButton.Tag = tollerance;
						// The tolerance is kept in Tag as a float. GetUIData casts it back, so Tag
						// must always hold a float.
						this.transparencyColorButton.Text = string.Format("+/- {0}%", (Int32)Math.Round(tollerance, 0));
					}
				}
				finally
				{
					if(subTransparencyColorSelectorForm != null)
						((IDisposable)subTransparencyColorSelectorForm).Dispose();
				}

				image.Dispose();
				image = null;
			}
		}

		/// <summary>
		/// the surface combobox selection is changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void surfaceComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SubstrateSurfaceItem subSurface = surfaceComboBox.SelectedItem as SubstrateSurfaceItem;
			if(null == subSurface)
				return;

			// The name follows the surface only while the user has not typed their own name. Tag
			// holds the last auto-filled text, so a name edited by the user is kept.
			if(this.nameTextBox.Tag == null || this.nameTextBox.Text == string.Empty || this.nameTextBox.Tag.ToString() == this.nameTextBox.Text)
			{
				this.nameTextBox.Text = subSurface.Text;
				this.nameTextBox.Tag = this.nameTextBox.Text;
			}

			// need to adjust the maximum size of the substrate
			switch(subSurface.Surface)
			{
			// top/bottom surface
			case SubstrateSurfaceEnum.Top:
			case SubstrateSurfaceEnum.Bottom:
				this.widthMeasureUnit.InchesValue = this._printNodeData.Width;
				this.heightMeasureUnit.InchesValue = this._printNodeData.Height;
				break;
			// left/right surface
			case SubstrateSurfaceEnum.Left:
			case SubstrateSurfaceEnum.Right:
				this.widthMeasureUnit.InchesValue = this._printNodeData.Width;
				this.heightMeasureUnit.InchesValue = this._printNodeData.Depth;
				break;
			// front/rear surface
			case SubstrateSurfaceEnum.Front:
			case SubstrateSurfaceEnum.Back:
				this.widthMeasureUnit.InchesValue = this._printNodeData.Depth;
				this.heightMeasureUnit.InchesValue = this._printNodeData.Height;
				break;
			}
		}

		/// <summary>
		/// Select a BMP/PNG/JPEG/RAW format image
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void browseButton_Click(object sender, EventArgs e)
		{
			string filter = Host.GetSupportedImagesFilter(false, true);
			string strTemp = FileIOUtility.OpenFileDialog(this, filter, this.bitmapTextBox.Text, null);
			if(strTemp != null)
			{
				// A file that fails to load is shown briefly and then cleared, so the text box
				// never keeps an unreadable image.
				this.bitmapTextBox.Text = strTemp;				
				if(this.CheckBitmapFile(strTemp, true) == false)
				{
					this.bitmapTextBox.Text = string.Empty;
				}
			}

			this.UpdateControlStatus();
		}

		/// <summary>
		///  The width measure unit was validated
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void widthMeasureUnit_Validated(object sender, EventArgs e)
		{
			// The photocell margin must stay strictly below the width. A width of 4.0 allows at
			// most 3.99, and widths under 0.01 clamp the maximum to 0.
			double max = this.widthMeasureUnit.InchesValue - 0.01;
			if(max < 0.0)
				max = 0.0;

			this.photocellMarginMeasureUnit.SetRange(0.0, max); 
		}

		/// <summary>
		///  The height measure unit was validated
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void heightMeasureUnit_Validated(object sender, EventArgs e)
		{
			double max = this.heightMeasureUnit.InchesValue;

			// in spitwedge mode, we can allow printing to the printhead interspace
			// so it can be printhead interval
			double min = 0.0;
			// Without an existing substrate that has printheads, the top margin cannot go below
			// zero.
			if(null != _oldData && _oldData.Printheads.Count > 0)
			{
				PrintheadTypeModel tmpPrintheadType = _oldData.Printheads[0].GetPrintheadType();
				// The top margin may go negative by the span from the first to the last jet. For
				// example, an orifice height of 0.5 with 100 jets gives 0.5 / 100 * 99 = 0.495, so
				// the range becomes -0.495 to the height.
				min = tmpPrintheadType.OrificeHeight / tmpPrintheadType.Jets * (tmpPrintheadType.Jets - 1);
			}

			this.topMarginMeasureUnit.SetRange(-min, max);
		}

		#endregion

		/// <summary>
		/// Initialize UI
		/// </summary>
		void InitializeUI()
		{
			double maximumWidth = SubstrateModel.MaximumWidth;
			// The height limit starts at 120 and is tightened by the existing substrate's
			// calculated limits.
			double maximumHeight = 120;

			if(_oldData != null)
			{
				if(maximumWidth > this._oldData.MaximumCalculatedWidth)
					maximumWidth = this._oldData.MaximumCalculatedWidth;
				if(maximumHeight > this._oldData.MaximumCalculatedHeight)
					maximumHeight = this._oldData.MaximumCalculatedHeight;
			}

			// Height is never allowed to exceed the width limit, so 100 by 80 becomes 80 by 80.
			if(maximumHeight > maximumWidth)
				maximumHeight = maximumWidth;

			this.widthMeasureUnit.SetRange(0.1, maximumWidth);
			this.heightMeasureUnit.SetRange(0.1, maximumHeight);

			// get the available surface list
			SubstrateSurfaceEnum availableSurfaces = (SubstrateSurfaceEnum)_printNodeData.GetAvailableSurfaces(_oldData);
			// remove the non-available substrate surface item
			for(int index = _surfaceList.Count -1; index >= 0; index --)
			{
				if(availableSurfaces.HasFlag(_surfaceList[index].Surface) == false)
				{
					_surfaceList.RemoveAt(index);
				}
			}

			// refresh the surface item of the surface combobox
			surfaceComboBox.Items.Clear();
			for(int index = 0; index < _surfaceList.Count; index ++)
			{
				surfaceComboBox.Items.Add(_surfaceList[index]);
			}
			// Selection is only possible with more than one surface left and when the caller has
			// not locked it.
			surfaceComboBox.Enabled = ((surfaceComboBox.Items.Count > 1) && _enableSurfaceSelection);

			// A new substrate defaults to the first surface still available rather than Top.
			if(null == _oldData && _surfaceList.Count > 0)
			{
				_data.Surface = _surfaceList[0].Surface;
			}

			// Since we don't need to let user update the substrate print direction for upgrading and common situation
			this.printDirectionLabel.Visible = this.printDirectionComboBox.Visible = (!Host.Settings.UpdateSubstratePrintheadSide);
		}

		/// <summary>
		/// Check whether the specified file is a valid bitmapFile
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="promptError"></param>
		/// <returns></returns>
		bool CheckBitmapFile(string fileName, bool promptError)
		{
			// Just load the file to check 
			bool bCheck = false;
			Bitmap bitmap = null;
			Image orgImage = null;
			try
			{
				// The load itself is the check. Any exception leaves bCheck false.
				orgImage = Image.FromFile(fileName);
				bitmap = new Bitmap(orgImage);
				if(null != bitmap)
					bCheck = true;
			}
			catch
			{
			}
			finally
			{
				if(null != bitmap)
				{
					bitmap.Dispose();
					bitmap = null;
				}
				if (null != orgImage)
				{
					orgImage.Dispose();
					orgImage = null;
				}
			}

			if(false == bCheck && promptError)
			{
				NorleRio.Orion.Utility.GeneralUtility.ShowError(this, ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_INVALIDBITMAP", fileName));
			}

			return bCheck;
		}

		/// <summary>
		/// Check the substrate surface exists or not
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		private bool SubstrateSurfaceNameExists(string name)
		{
			// Names are compared without regard to case, and the substrate being edited is skipped
			// by Id so that it does not clash with itself.
			foreach(SubstrateModel substrateData in this._printNodeData.Substrates)
			{
				// we should exclude it itself
				if(substrateData.Id.Equals(this._data.Id, StringComparison.OrdinalIgnoreCase) == false)
				{
					if(name.Equals(substrateData.Name, StringComparison.OrdinalIgnoreCase) == true)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// get data from UI
		/// </summary>
		/// <param name="displayError"></param>
		/// <returns></returns>
		bool GetUIData(bool displayError)
		{
			Control errorControl = null;
			try
			{
				SubstrateSurfaceItem subSurface = surfaceComboBox.SelectedItem as SubstrateSurfaceItem;
				if(null == subSurface)
				{
					errorControl = surfaceComboBox;
					throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_NOSURFACE"));
				}
				else
					_data.Surface = subSurface.Surface;

				if(printDirectionComboBox.SelectedIndex == -1)
				{
					errorControl = printDirectionComboBox;
					throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_NOPRINTDIRECTION"));
				}
				else
					_data.PrintheadSide = (PrintheadSideEnum)printDirectionComboBox.SelectedIndex;

				// Surface name
				_data.Name = nameTextBox.Text.Trim();
				// The name is trimmed first, so a name of only blanks counts as empty.
				if(null == _data.Name || _data.Name.Length == 0)
				{
					errorControl = nameTextBox;
					throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_NOSURFACENAME"));
				}
				// The name must also pass as a file name.
				if(FileIOUtility.IsValidFileName(_data.Name) == false)
				{
					errorControl = nameTextBox;
					throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_INVALIDSURFACENAME", _data.Name));
				}
				// Check the substrate name unquieness
				if(this.SubstrateSurfaceNameExists(_data.Name) == true)
				{
					errorControl = nameTextBox;
					throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_SURFACENAMEEXISTING", _data.Name));
				}

				// Width
				_data.Width = this.widthMeasureUnit.InchesValue;
				// Zero is rejected here. The lower limit of 0.1 comes from the measure unit range.
				if(_data.Width == 0.0)
				{
					errorControl = widthMeasureUnit;
					throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_WIDTHEMPTY"));
				}

				// Height
				_data.Height = this.heightMeasureUnit.InchesValue;
				if(_data.Height == 0.0)
				{
					errorControl = heightMeasureUnit;
					throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_HEIGHTEMPTY"));
				}

				_data.ElementYOffset = this.topMarginMeasureUnit.InchesValue;

				// Disable transparency
				_data.SubstrateBmpTransparency = false;
				_data.SubstrateBmpTransparencyColor = Color.White;
				_data.SubstrateBmpTransparencyTollerance = 0.0f;
				_data.SubstrateBmpPhotocellMargin = 0.0;

				if(bitmapCheckBox.Checked == true)
				{
					// Set before the file checks so that any failure in this block puts focus on
					// the browse button.
					errorControl = browseButton;
					// The temp file
					string tmpBitmapFile = this.bitmapTextBox.Text.Trim();
					// An unchanged hint refers to the stored copy, so the existence check only
					// applies to a newly picked path.
					if(_data.SubstrateBmpFileHint.Equals(tmpBitmapFile, StringComparison.OrdinalIgnoreCase) == false)
					{
						// Check if the specified image file is existed or not
						if(File.Exists(tmpBitmapFile) == false)
						{
							throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_BITMAPFILENOTFOUND"));
						}
						else
						{
							_data.SubstrateBmpFileHint = tmpBitmapFile;
						}
					}

					// Backup substrate bmp file firstly.
					if(File.Exists(_data.SubstrateBmpFileHint) == true)
					{
						if(this.BackupSubstrateBmpFile(_data) == false)
						{
							throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_BACKUP_SUBSTRATEBMPFILE_FAILURE", _data.SubstrateBmpFileHint));
						}
					}

					if(Host.Settings.EnableBitmapTransparency == true && this.transparencyColorCheckBox.Checked == true)
					{
						_data.SubstrateBmpTransparency = true;
						_data.SubstrateBmpTransparencyColor = this.transparencyColorButton.BackColor;
						_data.SubstrateBmpTransparencyTollerance = (float)transparencyColorButton.Tag;
					}

					_data.SubstrateBmpPhotocellMargin = this.photocellMarginMeasureUnit.InchesValue;
				}
				else
				{
					// Unticking the bitmap drops the reference to the file.
					_data.SubstrateBmpFileHint = string.Empty;
				}

				return true;
			}
			catch(Exception exp)
			{
				if (true == displayError)
					NorleRio.Orion.Utility.GeneralUtility.ShowError(this, exp.Message);

				// Focus moves to the field that failed, whether or not the message was shown.
				if(errorControl != null)
					errorControl.Focus();

				return false;
			}
		}

		/// <summary>
		/// Update UI from data
		/// </summary>
		void UpdateUIData()
		{
			// Just check the substrate bmp file existance or not
			if(this.CheckSubstrateBmpFileExists(_data) == false)
			{
				string message = ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_SUBSTRATEBMPFILE_NOT_FOUND", _data.SubstrateBmpFileHint);
				NorleRio.Orion.Utility.GeneralUtility.ShowError(this, message);

				// clear the bitmap file hint
				_data.SubstrateBmpFileHint = string.Empty;
			}

			// Cleared first so that a surface missing from the filtered list leaves nothing
			// selected. Selecting an item fires SelectedIndexChanged, which sets the size from the
			// print node.
			this.surfaceComboBox.SelectedItem = null;
			for(int index = 0; index < _surfaceList.Count; index ++)
			{
				if(_surfaceList[index].Surface == _data.Surface)
				{
					surfaceComboBox.SelectedItem = _surfaceList[index];
					break;
				}
			}

			// The enum value is used as the combo index, so the order of the print direction items
			// must match PrintheadSideEnum.
			this.printDirectionComboBox.SelectedIndex = (int)_data.PrintheadSide;

			if(null != _data.Name && _data.Name != string.Empty)
				this.nameTextBox.Text = _data.Name;
			// Must come after the surface selection, or the print node dimensions set by the
			// selection handler would replace the stored size.
			this.widthMeasureUnit.InchesValue = _data.Width;
			this.heightMeasureUnit.InchesValue = _data.Height;

			// Update the bitmap data
			this.bitmapCheckBox.Checked = _data.IsBitmapSubstrate();
			this.bitmapTextBox.Text = _data.SubstrateBmpFileHint;

			// Update the transparency data
			this.transparencyColorCheckBox.Checked = _data.SubstrateBmpTransparency && this.bitmapCheckBox.Checked;
			this.transparencyColorButton.BackColor = _data.SubstrateBmpTransparencyColor;
			this.transparencyColorButton.Tag = _data.SubstrateBmpTransparencyTollerance;
			this.transparencyColorButton.Text = string.Format("+/- {0}%", (Int32)Math.Round(_data.SubstrateBmpTransparencyTollerance, 0));

			// print area
			this.topMarginMeasureUnit.InchesValue = _data.ElementYOffset;
			this.photocellMarginMeasureUnit.InchesValue = _data.SubstrateBmpPhotocellMargin;

			// Validated only fires after user edits, so the margin ranges are set here once the
			// loaded sizes are in place.
			this.widthMeasureUnit_Validated(widthMeasureUnit, null);
			this.heightMeasureUnit_Validated(heightMeasureUnit, null);

			this.UpdateControlStatus();
		}

		/// <summary>
		/// Update control status
		/// </summary>
		void UpdateControlStatus()
		{
			bool bNeed = this.bitmapCheckBox.Checked;
			// Always disabled, so the path can only change through the browse dialog.
			this.bitmapTextBox.Enabled = false;
			this.browseButton.Enabled = bNeed;

			this.transparencyColorCheckBox.Visible = bNeed && Host.Settings.EnableBitmapTransparency;
			this.transparencyColorButton.Visible = bNeed && this.transparencyColorCheckBox.Checked 
				&& this.bitmapTextBox.Text != string.Empty && this.transparencyColorCheckBox.Visible;
			this.transparencyColorCheckBox.Enabled = bNeed && Host.Settings.EnableBitmapTransparency;

			this.photocellMarginLabel.Enabled = bNeed;
			this.photocellMarginMeasureUnit.Enabled = bNeed;
			this.photocellMarginCommentLabel.Enabled = bNeed;
		}

		#region Methods to implement IDataEditorUI interface

		/// <summary>
		/// Set Data
		/// </summary>
		/// <param name="data"></param>
		public void SetData(object data)
		{
			// A null or non-substrate argument leaves _oldData null, and the form then acts as
			// adding a new substrate.
			_oldData = data as SubstrateModel;
			_data.CopyProperties(_oldData);
		}


		/// <summary>
		/// Get subsutrate bmp file full name, including path
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		string GetSubstrateBmpFileFullPathName(string fileName)
		{
			return Host.PrintNodeStorageAgentInstance.GetRelatedGraphicFileFullPath(fileName);
		}

		/// <summary>
		/// Check the referenced substrate bmp file is existed or not
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		bool CheckSubstrateBmpFileExists(SubstrateModel data)
		{
			// Having no hint, or a hint whose file still exists either at its path or in storage,
			// counts as found.
			bool ret = true;		// it is possible that the substrate doesn't exist

			string fileName = data.SubstrateBmpFileHint;
			if(null != fileName && fileName != string.Empty && File.Exists(fileName) == false)
			{
				string tmpFile = this.GetSubstrateBmpFileFullPathName(data.SubstrateBmpFileName);
				if(File.Exists(tmpFile) == false)
					ret = false;
			}

			return ret;
		}

		/// <summary>
		/// Backup substrate bmp file to print node folder
		/// </summary>
		/// <returns></returns>
		bool BackupSubstrateBmpFile(SubstrateModel data)
		{
			// backup substrate bmp file
			string fileName = data.SubstrateBmpFileHint;
			if(null != fileName && fileName != string.Empty && File.Exists(fileName) == true)
			{
				string tmpFile = this.GetSubstrateBmpFileFullPathName(data.SubstrateBmpFileName);
				// if temp file different from print node file
				// we must always copy the file even if they have the same file name
				// consider this: c:\a\abc.bit and c:\b\abc.bit
				//
				if(tmpFile.Equals(fileName, StringComparison.OrdinalIgnoreCase) == false)
				{
					return FileIOUtility.TrySafeCopyFile(fileName, tmpFile);
				}
			}
			// Returns true when there is nothing to copy or the file already sits in storage.
			return true;	// ignore errors
		}

		/// <summary>
		/// Get Data
		/// </summary>
		/// <returns></returns>
		public object GetData()
		{
			return _data;
		}

		/// <summary>
		/// Add UI to show and add data
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public bool AddDataUI(IWin32Window parent, params object[] args)
		{
			// args[0] must be the PrintNodeModel. GetData returns the result after an OK.
			this._printNodeData = args[0] as PrintNodeModel;

			DialogResult ret = ShowDialog(parent);

			this.Close();
			return ret == DialogResult.OK;
		}

		/// <summary>
		/// Edit UI to show and add data
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="args"></param>
		public bool EditDataUI(IWin32Window parent, params object[] args)
		{
			this._printNodeData = args[0] as PrintNodeModel;

			// Check whether we need to disable surface selection
			if (args.Length > 1)
				_enableSurfaceSelection = (bool)args[1];

			DialogResult ret = ShowDialog(parent);

			this.Close();
			return ret == DialogResult.OK;
		}

		#endregion
	}
}
