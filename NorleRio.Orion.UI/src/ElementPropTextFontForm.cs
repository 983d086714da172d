using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;


namespace NorleRio.Orion.UI
{
	/// <summary>
	/// Font Windows Form for displaying Font
	/// </summary>
	public partial class ElementPropTextFontForm : OrionFormBase, IDataSelectorUI
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ElementPropTextFontForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Event handler for Load Event of the Form
		/// </summary>
		/// <param name="sender">Object calling this method</param>
		/// <param name="e">Event arguments</param>
		private void ElementPropTextFontForm_Load(object sender, EventArgs e)
		{
			//Initialize UI
			InitializeUI();

			//Set UI Data
			SetUIData();
		}

		/// <summary>
		/// Event handler for Click Event of OK Button
		/// </summary>
		/// <param name="sender">Object calling this method</param>
		/// <param name="e">Event arguments</param>
		private void okButton_Click(object sender, EventArgs e)
		{
			// DialogResult is set only on valid data, so a failed check keeps the dialog open.
			if (GetUIData(true))
			{
				this.DialogResult = DialogResult.OK;

				//Close the form
				this.Close();
			}
		}

		/// <summary>
		/// Initialize the UI
		/// </summary>
		private void InitializeUI()
		{
			// Lists are filled before SetUIData, which selects by matching existing items.
			LoadFontTypeList();
			LoadFontHeightList();
		}

		/// <summary>
		/// Set UI data
		/// </summary>
		private void SetUIData()
		{
			//Font Type
			SelectFontType(_fontType);

			//Font Height
			SelectFontHeight(_fontHeight);

			//Bold
			SetCheckBoxState(boldCheckBox, _bold);

			//Italic
			SetCheckBoxState(italicCheckBox, _italic);

			//Underline
			SetCheckBoxState(underlineCheckBox, _underline);

			//Strikeout
			SetCheckBoxState(strikeoutCheckBox, _strikeout);
		}

		/// <summary>
		/// Get UI data
		/// </summary>
		/// <param name="displayError">Indicate whether to display error dialog</param>
		/// <returns>True for success</returns>
		private bool GetUIData(bool displayError)
		{
			Control control = null;
			try
			{
				//Font Type
				_fontType = GetFontType();
				if (_fontType == null)
				{
					// Set before throwing so the catch block can move focus to the offending
					// control.
					control = this.fontTypeComboBox;
					throw new Exception(ThisUtils.GetResourceString("ELEMPROP_TEXTFONT_ERROR_NOFONTTYPE"));
				}

				_fontHeight = GetFontHeight();
				// An oversized height is capped with a warning rather than rejected, and is
				// reselected so the box shows the value that is kept.
				if (_fontHeight > _maxHeight)
				{
					GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("ELEMPROP_TEXTFONT_WARNING_TOOLARGEHEIGHT", _maxHeight), null);
					_fontHeight = _maxHeight;

					//Re - Select the Font Height
					SelectFontHeight(_fontHeight);
				}

				//Bold
				_bold = GetCheckBoxState(this.boldCheckBox);

				//Italic
				_italic = GetCheckBoxState(this.italicCheckBox);

				//Underline
				_underline = GetCheckBoxState(this.underlineCheckBox);

				//Strikeout
				_strikeout = GetCheckBoxState(this.strikeoutCheckBox);

				return true;
			}
			catch (Exception ex)
			{
				// An empty message suppresses the dialog, but the call still fails.
				if (displayError && ex.Message != string.Empty)
				{
					GeneralUtility.ShowError(this, ex.Message, null);
				}
				if (control != null)
				{
					if (control.CanFocus)
					{
						control.Focus();
					}
				}
				return false;
			}
		}


		/// <summary>
		/// Load the Font Type List
		/// </summary>
		private void LoadFontTypeList()
		{
			fontTypeComboBox.Items.Clear();

			List<IFont> fontList = Host.FontManagerInstance.GetFontList(FontTypeEnum.TrueType);
			for (int i = 0; i < fontList.Count; i++)
			{
				fontTypeComboBox.Items.Add(fontList[i].FontFaceName);
			}
		}

		/// <summary>
		/// Load the Font Height List
		/// </summary>
		private void LoadFontHeightList()
		{
			fontHeightComboBox.Items.Clear();

			//Add No Change Item at Index 0
			fontHeightComboBox.Items.Add(ThisUtils.GetResourceString("ELEMPROP_TEXTFONT_ITEM_NOCHANGE"));
			//Add Preset Font Height
			int[] presetFontHeightArray = new int[] { 8, 16, 18, 20, 24, 32, 36, 40, 48, 56, 64, 72, 80, 96, 112, 128 };
			List<int> heightList = new List<int>();
			heightList.AddRange(presetFontHeightArray);

			int i ;
			// Above 128, extend the presets in steps of 32 without passing the maximum. For a
			// maximum of 200 this adds 160 and 192, then stops at 224.
			if (_maxHeight > 128)
			{
				i = heightList[heightList.Count - 1];
				while (i < _maxHeight)
				{
					i = i + 32;
					if (i > _maxHeight)
						break;

					heightList.Add(i);
				}
			}

			// Drop presets above a positive maximum. For a maximum of 50, 56 to 128 go and 48 is
			// the last preset left.
			if (_maxHeight > 0)
			{
				for (i = heightList.Count - 1; i >= 0; i--)
				{
					if (heightList[i] > _maxHeight)
						heightList.RemoveAt(i);
				}
			}

			// The maximum itself is always the last item, so it can be picked exactly (50 after
			// 48, 200 after 192) and is not added twice.
			if (heightList.Count == 0 || _maxHeight != heightList[heightList.Count - 1])
			{
				heightList.Add(_maxHeight);
			}

			for (i = 0; i < heightList.Count; i++)
			{
				fontHeightComboBox.Items.Add(heightList[i].ToString());
			}
		}

		/// <summary>
		/// Get the Check Box State
		/// </summary>
		/// <param name="checkBox">Check Box</param>
		/// <returns>Box State</returns>
		private int GetCheckBoxState(CheckBox checkBox)
		{
			// Maps Indeterminate to -1 (mixed, left unchanged), Checked to 1 and Unchecked to 0.
			int state = 0;
			if (checkBox.CheckState == CheckState.Indeterminate)
				state = -1;
			else if (checkBox.CheckState == CheckState.Checked)
				state = 1;
			else
				state = 0;

			return state;
		}

		/// <summary>
		/// Set the Check Box State
		/// </summary>
		/// <param name="checkBox">CheckBox</param>
		/// <param name="state">Box State</param>
		private void SetCheckBoxState(CheckBox checkBox, int state)
		{
			// Any negative value is mixed and any positive value is checked, so not only -1 and 1
			// are accepted.
			if (state < 0)
				checkBox.CheckState = CheckState.Indeterminate;
			else if (state == 0)
				checkBox.CheckState = CheckState.Unchecked;
			else
				checkBox.CheckState = CheckState.Checked;
		}

		/// <summary>
		/// Get the Font Type
		/// </summary>
		/// <returns>Selected font or null</returns>
		private IFont GetFontType()
		{
			IFont selectedFont = null;
			// Returns null when no face is selected, which GetUIData reports as an error.
			if (fontTypeComboBox.SelectedIndex >= 0)
			{
				string fontFaceName = fontTypeComboBox.SelectedItem.ToString();
				selectedFont = Host.FontManagerInstance.GetFont(fontFaceName, 0, FontTypeEnum.TrueType);
			}

			return selectedFont;
		}

		/// <summary>
		/// Select the Font Type
		/// </summary>
		/// <param name="selectedFont">Font to be selected</param>
		private void SelectFontType(IFont selectedFont)
		{
			string fontFaceName = (selectedFont == null ? string.Empty : selectedFont.FontFaceName);
			
			//Select the font type
			for (int i = 0; i < fontTypeComboBox.Items.Count; i++)
			{
				// Match is case-insensitive. With no match the selection is left as it was, so OK
				// then reports that no font is chosen.
				if (fontFaceName.Equals(fontTypeComboBox.Items[i].ToString(), StringComparison.OrdinalIgnoreCase))
				{
					fontTypeComboBox.SelectedIndex = i;
					break;
				}
			}
		}

		/// <summary>
		/// Get the Font Height
		/// </summary>
		/// <returns>Font Height</returns>
		private int GetFontHeight()
		{
			string height;
			// Index 0 ("no change") and -1 (typed text) both read the editable text. Anything that
			// isn't a whole number becomes 0, meaning no change.
			if (fontHeightComboBox.SelectedIndex > 0)
				height = fontHeightComboBox.SelectedItem.ToString();
			else
				height = fontHeightComboBox.Text;

			int compareHeight = 0;
			if (!int.TryParse(height, out compareHeight))
			{
				compareHeight = 0;
			}

			return compareHeight;
		}

		/// <summary>
		/// Select the Font Height
		/// </summary>
		/// <param name="height">Height to be selected</param>
		private void SelectFontHeight(int height)
		{
			string compareHeight = (height <= 0 ? string.Empty : height.ToString());

			//Select the font height
			int index = 0;
			for (int i = 0; i < fontHeightComboBox.Items.Count; i++)
			{
				if (compareHeight.Equals(fontHeightComboBox.Items[i].ToString(), StringComparison.OrdinalIgnoreCase))
				{
					index = i;
					break;
				}
			}
			// A match on item 0 counts as not found. A positive height missing from the list is
			// shown as typed text, and zero or less selects "no change".
			if (index > 0)
				fontHeightComboBox.SelectedIndex = index;
			else
			{
				//The Font Height is not available in the ComboBox Items
				//Show this height as the text of the ComboBox
				if (height > 0)
					fontHeightComboBox.Text = height.ToString();
				else
					fontHeightComboBox.SelectedIndex = 0;
			}
		}

		#region IDataSelectorUI Members

		/// <summary>
		/// Set the data to the UI
		/// </summary>
		/// <param name="parms">[Input]Parameters: font, font height, bold, italic, underline, strikeout</param>
		public void SetData(object parms)
		{
			// Entries follow GetData's order. Missing trailing entries keep their current values,
			// and entries 1 to 5 must be boxed ints or the cast throws.
			object[] args = parms as object[];
			if (args != null)
			{
				if (args.Length > 0)
					_fontType = args[0] as IFont;
				if (args.Length > 1)
					_fontHeight = (int)args[1];
				if (args.Length > 2)
					_bold = (int)args[2];
				if (args.Length > 3)
					_italic = (int)args[3];
				if (args.Length > 4)
					_underline = (int)args[4];
				if (args.Length > 5)
					_strikeout = (int)args[5];
			}
		}

		/// <summary>
		/// Get the data from the UI
		/// </summary>
		/// <returns>(Return the same type as SetData())parms: font, font height, bold, italic, underline, strikeout</returns>
		public object GetData()
		{
			return new object[] { _fontType, _fontHeight, _bold, _italic, _underline, _strikeout };
		}

		/// <summary>
		/// Select the UI
		/// </summary>
		/// <param name="parent">Owner WIndow</param>
		/// <param name="args">[Input]The Parameter is Max Font Height</param>
		/// <returns>True for OK, False for Cancel</returns>
		public bool SelectDataUI(IWin32Window parent, params object[] args)
		{
			//Get the Parameter
			if (args.Length > 0)
				_maxHeight = (int)args[0];

			DialogResult dialogResult = this.ShowDialog(parent);

			//Close the form
			this.Close();

			return (dialogResult == DialogResult.OK);
		}

		#endregion

		#region private fields

		/// <summary>
		/// Max Height
		/// </summary>
		private int _maxHeight = 0;

		/// <summary>
		/// Font Type
		/// </summary>
		private IFont _fontType = null;

		/// <summary>
		/// Font Height
		/// </summary>
		private int _fontHeight = 0;

		/// <summary>
		/// Bold
		/// </summary>
		private int _bold = 0;

		/// <summary>
		/// Italic
		/// </summary>
		private int _italic = 0;

		/// <summary>
		/// Underline
		/// </summary>
		private int _underline = 0;

		/// <summary>
		/// Strikeout
		/// </summary>
		private int _strikeout = 0;

		#endregion
	}
}
