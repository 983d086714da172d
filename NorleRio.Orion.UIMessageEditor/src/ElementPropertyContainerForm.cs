/*
 * Shows the editable properties of one message element in a tool window beside its message editor,
 * building one tab per child property form chosen by the element's type. Initialize subscribes to
 * the editor's undo-buffer event and to the element's change events, then calls
 * UnloadElementPropertyFormAndData before LoadElementPropertyFormAndData, which builds or reuses
 * the pages, initializes them and fills them from the model. Model changes refresh every page
 * through SetUIData, and removal of the element from its printhead data closes the window. A
 * counter marks when data is being pushed into the controls, and a static location keeps the
 * window's position between openings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIMessageEditor
{
	public partial class ElementPropertyContainerForm : OrionFormBase, IElementPropertyContainer
	{
		#region ======================================================== Constructor ===
		public ElementPropertyContainerForm()
		{
			InitializeComponent();
		}
		#endregion

		#region ========================================================= Public Methods ===
		/// <summary>
		/// The editor subscription is swapped only when the editor changes, so calling again with
		/// the same editor does not add a second handler. Pages are rebuilt only when the element's
		/// type differs from the previous one; for the same type they stay plugged in and are
		/// refilled.
		/// </summary>
		public void Initialize(ElementModel element, MessageEditorForm messageEditor)
		{
			if (messageEditor != _messageEditor)
			{
				if (_messageEditor != null)
				{
					_messageEditor.UndoBufferChanged -= new EventHandler(_messageEditor_UndoBufferChanged);
				}

				_messageEditor = messageEditor;
				_messageEditor.UndoBufferChanged += new EventHandler(_messageEditor_UndoBufferChanged);
			}

			if (element != _element)
			{
				bool clearPropertyPageTabs = false;
				if (_element == null || element.GetType() != _element.GetType())
					clearPropertyPageTabs = true;
				UnloadElementPropertyFormAndData(clearPropertyPageTabs);

				LoadElementPropertyFormAndData(element);
			}

			// Placement starts from the screen rectangle computed from the editor's bounds. The
			// first time, the window sits 10 pixels inside the editor's right and top edges, e.g.
			// right 1000 and width 421 give X = 1000 - 421 - 10 = 569.
			Rectangle messageEditorParentRect = _messageEditor.RectangleToScreen(_messageEditor.Bounds);

			if (_lastLocation == Point.Empty)
			{
				_lastLocation = new Point(	// <-- on right side of message editor form
					messageEditorParentRect.Right - this.Width - 10, 
					messageEditorParentRect.Top + 10);
			}

			// Put the ElementPropertyContainerForm on the current screen 
			// when reopening, in case the (multiple) display devices have been removed 
			// (eg: extended desktop back to normal) between sessions.
			if (_lastLocation.X < 0) _lastLocation.X = 0; 
			// X is clamped to the range from 0 to the editor's right edge minus this window's
			// width.
			if (_lastLocation.X + this.Width > messageEditorParentRect.Right) _lastLocation.X = messageEditorParentRect.Right - this.Width;

			if (_lastLocation.Y < 0) _lastLocation.Y = 0;
			// Only half the height is checked, so the window may extend below the editor by up to
			// half its height but no further.
			if (_lastLocation.Y + this.Height / 2 > messageEditorParentRect.Bottom) _lastLocation.Y = messageEditorParentRect.Bottom - this.Height / 2;

			this.Location = _lastLocation;
		}

		public ElementModel GetElement()
		{
			return _element;
		}

		/// <summary>
		/// Select the page which contains the property form.
		/// </summary>
		public void SelectPropertyPage(IElementPropertyChild propChild)
		{
			// A null or non-Form child is never found, so the call then does nothing.
			TabPage tabPage = GetTabPageForPropertyForm(propChild);

			if (tabPage != null)
			{
				propertyTabControl.SelectTab(tabPage);

				this.Activate();

				// Sends a Tab keystroke after activation, which moves keyboard focus forward
				// within the now-active window.
				SendKeys.Send("{TAB}");
			}
		}

		/// <summary>
		/// A counter rather than a flag, so nested Begin/End pairs balance; it reads true while any
		/// pair is open, such as throughout LoadElementPropertyFormAndData.
		/// </summary>
		public bool IsInSettingData()
		{
			return _inSettingData > 0;
		}

		public void BeginSettingData()
		{
			_inSettingData++;
		}

		public void EndSettingData()
		{
			_inSettingData--;
		}

		/// <summary>
		/// Enables or disables a specified tab.
		/// </summary>
		public void EnableTab(Type childFormType, bool enabled)
		{
			// Matching is by exact type, so a form of a derived type does not match.
			TabPage tabPage = GetTabPageByChildFormType(childFormType);

			if (tabPage != null)
			{
				// Only the child form inside the page is disabled; the TabPage itself keeps its
				// Enabled state.
				tabPage.Controls[0].Enabled = enabled;   // Notice that the first control in the property tab page must be type of "ElementPropertyFormBase"

				// When the disabled page is the selected one, selection moves to the next page, or
				// to the previous one if it is last; e.g. with three pages and index 2 disabled,
				// index 1 is selected. With a single page it stays.
				if (!enabled && this.propertyTabControl.SelectedTab == tabPage)
				{
					// leave the disabled page itself, go to the next page
					if (this.propertyTabControl.SelectedIndex < this.propertyTabControl.TabPages.Count - 1)
						this.propertyTabControl.SelectedIndex++;
					else
					// there is no next page, where we are on the last page
					if (this.propertyTabControl.SelectedIndex > 0)
						this.propertyTabControl.SelectedIndex--;
				}
			}
		}
		#endregion

		#region ======================================================= Event Handlers ===
		private void ElementPropertyContainerForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Unplugs and drops all pages so a later Initialize builds them fresh.
			UnloadElementPropertyFormAndData(true);

			if (_messageEditor != null)
			{
				// Removing a newly created delegate works because delegates compare equal by
				// target and method.
				_messageEditor.UndoBufferChanged -= new EventHandler(_messageEditor_UndoBufferChanged);
				_messageEditor = null;
			}
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void undoButton_Click(object sender, EventArgs e)
		{
			// CanUndo is checked first so a click on an empty buffer does nothing.
			if (_messageEditor.UndoManager.CanUndo)
			{
				_messageEditor.UndoManager.Undo();
			}
		}

		private void redoButton_Click(object sender, EventArgs e)
		{
			if (_messageEditor.UndoManager.CanRedo)
			{
				_messageEditor.UndoManager.Redo();
			}
		}

		private void propertyTabControl_Selecting(object sender, TabControlCancelEventArgs e)
		{
			if (e.TabPage != null)
			{
				// Refuses to switch to a page whose Enabled is false.
				if (!e.TabPage.Enabled)
					e.Cancel = true;
			}
		}

		private void propertyTabControl_DrawItem(object sender, DrawItemEventArgs e)
		{
			Color color;

			e.DrawBackground();

			TabControl tabControl = sender as TabControl;
			TabPage page = tabControl.TabPages[e.Index];

			// Disabled pages have their caption drawn in the system gray text colour, others in
			// the page's own fore colour.
			if (page.Enabled)
				color = page.ForeColor;
			else
				color = SystemColors.GrayText;

			using (SolidBrush brush = new SolidBrush(color))
			{
				e.Graphics.DrawString(page.Text, page.Font, brush, e.Bounds);
			}
		}

		private void _element_PropertiesChangedEventHandler(object sender, object obj, PropertyList oldValues, PropertyList newValues)
		{
			// Any property change on the element, including one made by undo or redo, refills
			// every page from the model.
			SetUIData();
		}

		private void PrintheadData_ElementChangeEventHandler(object sender, DataChangeEventArgs<ElementModel> e)
		{
			// Only removal of this particular element closes the window; other changes in the
			// printhead data are ignored.
			if (e.DataChangeFlag == DataChangeFlagEnum.RemoveItem &&
				e.ItemAffected == _element)
			{
				this.Close();
			}
		}

		private void _messageEditor_UndoBufferChanged(object sender, EventArgs e)
		{
			// Keeps the Undo and Redo buttons enabled only while the editor's undo manager can
			// undo or redo.
			UpdateControlStatus();
		}
		#endregion

		#region ========================================================= Load/Unload ===
		private void LoadElementPropertyFormAndData(ElementModel element)
		{
			// The element must be set before the pages are built, since InitializePropertyPages
			// picks pages by its type.
			_element = element;

			// The title is a resource string formatted with the element's Id.
			this.Text = ThisUtils.GetResourceString("ELEMPROP_TITLE_ELEMPROPERTIES", element.Id);

			_element.PropertiesChangedEventHandler += new PropertiesChangedHandler(_element_PropertiesChangedEventHandler);
			_element.PrintheadData.ElementChangeEventHandler += new EventHandler<DataChangeEventArgs<ElementModel>>(PrintheadData_ElementChangeEventHandler);

			// Update UI data
			this.BeginSettingData();
			// The setting-data counter is raised around the whole load and lowered in finally, so
			// an exception does not leave it stuck above zero.
			try
			{
				if (_propertyPages.Count == 0)       // the pages may be reused for another element of the same type
				{
					propertyTabControl.Visible = false;  // hidden while the pages are created, to avoid flicker

					InitializePropertyPages();

					propertyTabControl.Visible = true;
				}

				// Order matters: pages get the element first, then the window is grown to fit
				// them, then they are filled with values.
				InitializeUIData();

				UpdateContainerMinimumSize();

				SetUIData();
			}
			finally
			{
				this.EndSettingData();
			}
		}

		private void UnloadElementPropertyFormAndData(bool clearTabPages)
		{
			if (_element != null)
			{
				// Detaches from the old element so its changes no longer refresh this window.
				_element.PropertiesChangedEventHandler -= new PropertiesChangedHandler(_element_PropertiesChangedEventHandler);
				_element.PrintheadData.ElementChangeEventHandler -= new EventHandler<DataChangeEventArgs<ElementModel>>(PrintheadData_ElementChangeEventHandler);
			}

			_element = null;
			// Resets the counter outright, discarding any unbalanced Begin calls.
			_inSettingData = 0;

			// When false, the pages stay plugged into their tab pages for reuse by the next
			// element of the same type.
			if (clearTabPages && _propertyPages.Count > 0)
			{
				foreach (ElementPropertyChildFormBase page in _propertyPages)
				{
					page.UnPlugIn();
				}
				_propertyPages.Clear();
			}

			// Stores the current position in the static field so the next opening starts there.
			_lastLocation = this.Location;
		}
		#endregion

		#region ========================================================= Private Methods ===
		private void UpdateControlStatus()
		{
			this.undoButton.Enabled = _messageEditor.UndoManager.CanUndo;
			this.redoButton.Enabled = _messageEditor.UndoManager.CanRedo;
		}

		private TabPage GetTabPageForPropertyForm(IElementPropertyChild propChild)
		{
			foreach (TabPage tabPage in propertyTabControl.TabPages)
			{
				// Returns the tab page that directly contains the child form, or null when the
				// child is not a Form or is not found.
				if (propChild is Form &&
					tabPage.Controls.IndexOf(propChild as Form) >= 0)
				{
					return tabPage;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the child form in a specified tab page.
		/// </summary>
		private ElementPropertyChildFormBase GetChildFormFromTabPage(TabPage page)
		{
			// Returns the first control of that base type in the page, or null when there is none.
			foreach (System.Windows.Forms.Control ctrl in page.Controls)
			{
				if (ctrl is ElementPropertyChildFormBase)
					return ctrl as ElementPropertyChildFormBase;
			}

			return null;
		}

		private TabPage GetTabPageByChildFormType(Type childFormType)
		{
			foreach (TabPage page in this.propertyTabControl.TabPages)
			{
				foreach (System.Windows.Forms.Control ctrl in page.Controls)
				{
					if (ctrl.GetType() == childFormType)
					{
						return page;
					}
				}
			}
			return null;
		}

		private void InitializePropertyPages()
		{
			_propertyPages.Clear();
			// basicInfo is the page selected after building; it defaults to General and is
			// replaced by the type-specific page.
			ElementPropertyChildFormBase basicInfo = null;
			ElementPropertyChildFormBase dynaDataPage = null;

			// General
			// ------------
			ElementPropertyGeneralChildForm general = new ElementPropertyGeneralChildForm();
			_propertyPages.Add(general);
			basicInfo = general;

			// Text elements other than barcodes get the font page right after General.
			if (_element is TextElementModel &&
			!(_element is BarcodeElementModel))
			{
				// Text Font
				ElementPropertyTextFontChildForm textFont = new ElementPropertyTextFontChildForm();
				_propertyPages.Add(textFont);
			}

			// Element specific
			// ------------
			if (_element is CounterElementModel)
			{
				ElementPropertyCounterChildForm comp = new ElementPropertyCounterChildForm();
				_propertyPages.Add(comp);
				basicInfo = comp;
			}
			else if (_element is DatetimeElementModel)
			{
				ElementPropertyDateTimeChildForm prog = new ElementPropertyDateTimeChildForm();
				_propertyPages.Add(prog);
				basicInfo = prog;
			}
			else if (_element is ShiftElementModel)
			{
				ElementPropertyShiftChildForm property = new ElementPropertyShiftChildForm();
				_propertyPages.Add(property);
				basicInfo = property;
			}
			else if (_element is CalcFieldElementModel)
			{
				ElementPropertyCalcFieldChildForm calcInfo = new ElementPropertyCalcFieldChildForm();
				_propertyPages.Add(calcInfo);
				basicInfo = calcInfo;
			}
			else if (_element is VoicePickCodeElementModel)
			{
				ElementPropertyVoicePickCodeChildForm pickCode = new ElementPropertyVoicePickCodeChildForm();
				_propertyPages.Add(pickCode);
				basicInfo = pickCode;
			}
			else if (_element is GraphicElementModel)
			{
				if ((_element as GraphicElementModel).IsOrionGraphic)
				{
					ElementPropertyOrionGraphicChildForm graphic = new ElementPropertyOrionGraphicChildForm();
					_propertyPages.Add(graphic);
					basicInfo = graphic;
				}
				else
				{
					// Graphic
					ElementPropertyGraphicChildForm graphic = new ElementPropertyGraphicChildForm();
					_propertyPages.Add(graphic);
					basicInfo = graphic;

					// Dyna field
					ElementPropertyDynaDataChildForm dynaIndex = new ElementPropertyDynaDataChildForm();
					dynaDataPage = dynaIndex;
					_propertyPages.Add(dynaIndex);
				}
			}
			else if (_element is BarcodeElementModel)
			{
				ElementPropertyBarcodeDataChildForm barcodeData = new ElementPropertyBarcodeDataChildForm();
				_propertyPages.Add(barcodeData);
				basicInfo = barcodeData;
				// Barcode
				ElementPropertyBarcodeChildForm barcode = new ElementPropertyBarcodeChildForm();
				_propertyPages.Add(barcode);

				// Barcode extended parameters
				ElementPropertyBarcodeExtendedChildForm barcodeExtended = new ElementPropertyBarcodeExtendedChildForm();
				_propertyPages.Add(barcodeExtended);

				// Dyna Index
				ElementPropertyDynaDataChildForm dynaIndex = new ElementPropertyDynaDataChildForm();
				dynaDataPage = dynaIndex;
				_propertyPages.Add(dynaIndex);
			}
			else if (_element is ParaTextElementModel)
			{
				ElementPropertyTextDataChildForm textData = new ElementPropertyTextDataChildForm();
				_propertyPages.Add(textData);
				basicInfo = textData;

				// Dyna Index
				ElementPropertyDynaDataChildForm dynaIndex = new ElementPropertyDynaDataChildForm();
				dynaDataPage = dynaIndex;
				_propertyPages.Add(dynaIndex);
			}
			else if (_element is TextElementModel)
			{
				ElementPropertyTextDataChildForm textData = new ElementPropertyTextDataChildForm();
				_propertyPages.Add(textData);
				basicInfo = textData;
				// Dyna Index
				ElementPropertyDynaDataChildForm dynaIndex = new ElementPropertyDynaDataChildForm();
				dynaDataPage = dynaIndex;
				_propertyPages.Add(dynaIndex);
			}

			// Populate tab pages.
			propertyTabControl.TabPages.Clear();

			// Tab order follows the order of _propertyPages; each new tab page is the last one
			// added, and PlugIn places the child form into its controls.
			foreach (ElementPropertyChildFormBase propertyPage in _propertyPages)
			{
				propertyTabControl.TabPages.Add(propertyPage.Text);
				TabPage page = propertyTabControl.TabPages[propertyTabControl.TabPages.Count - 1];
				propertyPage.PlugIn(page.Controls, this, _element);
			}

			// For auto, user and database-field data, other than date-time elements, the dynamic
			// data page is shown first instead. If that type built no such page, basicInfo becomes
			// null and no page is selected.
			if (!(_element is DatetimeElementModel) &&
				(_element.ElementType == ElementTypeEnum.AutoData ||
				_element.ElementType == ElementTypeEnum.UserData ||
				_element.ElementType == ElementTypeEnum.DatabaseField))
			{
				basicInfo = dynaDataPage;
			}

			SelectPropertyPage(basicInfo);

			foreach (TabPage propertyPage in propertyTabControl.TabPages)
			{
				propertyPage.Padding = new Padding(10, 20, 15, 12);   // Set the padding
				propertyPage.BackColor = Color.White;
				// Relies on each page's first control being its child form.
				propertyPage.Controls[0].BackColor = Color.White;
				propertyPage.Controls[0].Font = this.Font;
			}
		}

		private void UpdateContainerMinimumSize()
		{
			// Starts from the first tab page's size, since all pages share the tab control's size.
			int newTabWidth = propertyTabControl.TabPages[0].Width;
			int newTabHeight = propertyTabControl.TabPages[0].Height;

			foreach (TabPage propertyTabPage in propertyTabControl.TabPages)
			{
				System.Windows.Forms.Form propertyForm = propertyTabPage.Controls[0] as System.Windows.Forms.Form;
				// When a form's minimum size plus the page padding exceeds the current size, the
				// form's current size plus padding is taken. E.g. page width 391, padding 10 + 15
				// = 25, form minimum 400 and width 420: 425 > 391, so the new width is 445 and the
				// window grows by 54.
				if (propertyForm.MinimumSize.Width + propertyTabPage.Padding.Horizontal > newTabWidth)
					newTabWidth = propertyForm.Width + propertyTabPage.Padding.Horizontal;
				if (propertyForm.MinimumSize.Height + propertyTabPage.Padding.Vertical > newTabHeight)
					newTabHeight = propertyForm.Height + propertyTabPage.Padding.Vertical;
			}

			if (newTabWidth > propertyTabControl.TabPages[0].Width ||
				newTabHeight > propertyTabControl.TabPages[0].Height)
			{
				Size newSize = this.Size;
				newSize.Width += newTabWidth - propertyTabControl.TabPages[0].Width;
				newSize.Height += newTabHeight - propertyTabControl.TabPages[0].Height;

				this.Size = newSize;
				// The grown size also becomes the minimum, so the user cannot shrink the window
				// below what the pages need.
				this.MinimumSize = newSize;
			}
		}

		private bool ValidateUIData(bool promptError)
		{
			foreach (ElementPropertyChildFormBase javaPage in _propertyPages)
			{
				// Stops at the first page that fails validation; later pages are not checked.
				if (!javaPage.ValidateUIData(promptError))
					return false;
			}

			return true;
		}

		private bool GetUIData(bool promptError)
		{
			// All pages are validated before any data is written, so a failure leaves the element
			// untouched.
			if (ValidateUIData(promptError))
			{
				try
				{
					_element.BeginBatchSetProperties();

					foreach (ElementPropertyChildFormBase propertyPage in _propertyPages)
					{
						propertyPage.GetData();
					}
				}
				finally
				{
					// Ends the batch in finally so the element is not left in batch mode if a page
					// throws.
					_element.EndBatchSetProperties();
				}

				return true;
			}
			else
				return false;
		}

		private void SetUIData()
		{
			foreach (ElementPropertyChildFormBase propertyPage in _propertyPages)
			{
				propertyPage.SetData();
			}
		}

		private void InitializeUIData()
		{
			foreach (ElementPropertyChildFormBase propertyPage in _propertyPages)
			{
				propertyPage.Initialize(_element, this);
			}
		}
		#endregion

		#region ========================================================== Member Fields ===
		/// <summary>
		/// Static, so the position is shared by every instance of this window; Point.Empty means it
		/// has not been placed yet.
		/// </summary>
		private static Point _lastLocation = Point.Empty;
		private MessageEditorForm _messageEditor = null;
		private ElementModel _element = null;
		/// <summary>
		/// Holds the child forms in tab order; a count of zero means the pages must be built on the
		/// next load.
		/// </summary>
		private IList<ElementPropertyChildFormBase> _propertyPages = new List<ElementPropertyChildFormBase>();
		#endregion

		#region ==================================================== Local Member Fields ===
		private int _inSettingData = 0;
		#endregion
	}
}
