/*
 * Runs a modal dialog that creates or edits a print node: its name, substrate type, dimensions in
 * inches and the surfaces to print. A caller may pass an existing node through SetData, which sets
 * _oldData and copies it into the working node _data; when no node is passed, _oldData stays null
 * and the form acts as an "add" dialog. AddDataUI or EditDataUI supplies the node manager and
 * shows the form, whose Load fills the substrate type list and then copies _data into the
 * controls. Picking a substrate type shows only the fields and surface checkboxes that type allows
 * and draws its picture with labels. OK runs GetUIData, which validates the controls and writes
 * them back into _data, the object GetData returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class PrintNodeEditorForm : OrionFormBase, IDataEditorUI
    {
        /// <summary>
        /// Set only by AddDataUI or EditDataUI from their first argument; Load fills nothing while
        /// it is null, and PrintNodeNameExisting reads its nodes to keep names unique.
        /// </summary>
        private PrintNodeManager _dataManager;
        /// <summary>
        /// Working copy the controls read from and write to; it is a separate object from _oldData,
        /// created in InitializeData.
        /// </summary>
        private PrintNodeModel _data;
        /// <summary>
        /// Node passed to SetData, or null for a new node; null changes the type list, the OK
        /// button text and skips the deleted-surface check.
        /// </summary>
        private PrintNodeModel _oldData;

        /// <summary>
        /// InitializeComponent must run first so the controls exist; InitializeData then gives a
        /// new node its default name and Front surface, which SetData may overwrite before the form
        /// is shown.
        /// </summary>
        public PrintNodeEditorForm() : base()
        {
            InitializeComponent();
            InitializeData();
        }

        /// <summary>
        /// Fills the controls only after a manager was supplied, so the form must be shown through
        /// AddDataUI or EditDataUI. InitializeUI runs before UpdateUIData because the type list
        /// must hold its items before UpdateUIData selects one.
        /// </summary>
        private void PrintNodeEditorForm_Load(object sender, EventArgs e)
        {
            if (_dataManager == null)
                return;
            InitializeUI();
            UpdateUIData();
        }

        // Update the page size labels on print node picture box.
        private void UpdatePrintNodePictureLabels(SubstrateTypeModel substrateType)
        {
            // Moving the labels into the picture box makes their Location relative to the picture.
            // The width label serves as a marker, so all nine are moved together once, on the
            // first call.
            if (picWidthLabel.Parent != printNodePicture)
            {
                picWidthLabel.Parent = printNodePicture;
                picHeightLabel.Parent = printNodePicture;
                picDepthLabel.Parent = printNodePicture;
                picFrontLabel.Parent = printNodePicture;
                picBackLabel.Parent = printNodePicture;
                picTopLabel.Parent = printNodePicture;
                picBottomLabel.Parent = printNodePicture;
                picLeftLabel.Parent = printNodePicture;
                picRightLabel.Parent = printNodePicture;
            }
            // Label positions in the substrate type are in image pixels and are scaled to the box
            // size. Example: a 300 px wide box showing a 600 px wide image gives scaleX 0.5, so a
            // stored X of 200 becomes 100. With no image the positions are used unscaled.
            float scaleX = 1;
            float scaleY = 1;
            if (printNodePicture.Image != null)
            {
                scaleX = (float)printNodePicture.Width / printNodePicture.Image.Width;
                scaleY = (float)printNodePicture.Height / printNodePicture.Image.Height;
            }
            // Point is a struct, so changing location does not alter the substrate type. A
            // negative stored X hides the label; visibility is decided from the unscaled X, before
            // scaling.
            Point location = substrateType.WidthLocation;
            picWidthLabel.Visible = location.X >= 0;
            location.X = (int)(location.X * scaleX);
            location.Y = (int)(location.Y * scaleY);
            picWidthLabel.Location = location;
            location = substrateType.HeightLocation;
            picHeightLabel.Visible = location.X >= 0;
            location.X = (int)(location.X * scaleX);
            location.Y = (int)(location.Y * scaleY);
            picHeightLabel.Location = location;
            location = substrateType.DepthLocation;
            picDepthLabel.Visible = location.X >= 0;
            location.X = (int)(location.X * scaleX);
            location.Y = (int)(location.Y * scaleY);
            picDepthLabel.Location = location;
            location = substrateType.FrontLocation;
            picFrontLabel.Visible = location.X >= 0;
            location.X = (int)(location.X * scaleX);
            location.Y = (int)(location.Y * scaleY);
            picFrontLabel.Location = location;
            location = substrateType.BackLocation;
            picBackLabel.Visible = location.X >= 0;
            location.X = (int)(location.X * scaleX);
            location.Y = (int)(location.Y * scaleY);
            picBackLabel.Location = location;
            location = substrateType.TopLocation;
            picTopLabel.Visible = location.X >= 0;
            location.X = (int)(location.X * scaleX);
            location.Y = (int)(location.Y * scaleY);
            picTopLabel.Location = location;
            location = substrateType.BottomLocation;
            picBottomLabel.Visible = location.X >= 0;
            location.X = (int)(location.X * scaleX);
            location.Y = (int)(location.Y * scaleY);
            picBottomLabel.Location = location;
            location = substrateType.LeftLocation;
            picLeftLabel.Visible = location.X >= 0;
            location.X = (int)(location.X * scaleX);
            location.Y = (int)(location.Y * scaleY);
            picLeftLabel.Location = location;
            location = substrateType.RightLocation;
            picRightLabel.Visible = location.X >= 0;
            location.X = (int)(location.X * scaleX);
            location.Y = (int)(location.Y * scaleY);
            picRightLabel.Location = location;
        }
        /// <summary>
        /// Reconfigures the form for the selected substrate type. With nothing selected the
        /// defaults below hide every dimension field and leave only the Front checkbox.
        /// </summary>
        private void substrateTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SubstrateTypeModel substrateType = null;
            bool widthEnabled = false;
            bool heightEnabled = false;
            bool depthEnabled = false;
            SubstrateSurfaceEnum allowedSurfaces = SubstrateSurfaceEnum.Front;

            if (substrateTypeComboBox.SelectedItem != null)
            {
                substrateType = substrateTypeComboBox.SelectedItem as SubstrateTypeModel;
                widthEnabled = substrateType.WidthRequired;
                heightEnabled = substrateType.HeightRequired;
                depthEnabled = substrateType.DepthRequired;
                allowedSurfaces = substrateType.Surfaces;

                // Any exception in this block, including the one for a missing image file, ends it
                // and the method continues below, so the picture and labels keep their previous
                // state.
                try
                {
                    // Template types load their image from a file in the type's folder; other
                    // types take a built-in resource image.
                    if (substrateType.IsTemplate)
                    {
                        string imageFile = FileIOUtility.NormalizeFolderName(substrateType.ImageFolderName) + substrateType.Image;
                        if (File.Exists(imageFile))
                        {
                            printNodePicture.Image = Image.FromFile(imageFile);
                        }
                        else
                        {
                            string prompt = ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_SUBSTRATEIMAGEMISSING", imageFile);
                            throw new ArgumentException(prompt);
                        }
                        // For a new template node the OK button reads as "Next"; when editing it
                        // reads as "OK".
                        if (_oldData == null)
                        {
                            okButton.Text = ThisUtils.GetResourceString("PRINTNODEEDITOR_BUTTON_NEXT");
                        }
                        else
                        {
                            okButton.Text = ThisUtils.GetResourceString("PRINTNODEEDITOR_BUTTON_OK");
                        }
                    }
                    else
                    {
                        printNodePicture.Image = ThisUtils.GetResourceImage(substrateType.Image);
                        okButton.Text = ThisUtils.GetResourceString("PRINTNODEEDITOR_BUTTON_OK");
                    }
                    UpdatePrintNodePictureLabels(substrateType);
                }
                catch
                {
                }
            }
            // Visibility is set before the surfaces are read and written below, because
            // GetSelectedSubstrateSurfaces and SetSelectedSubstrateSurfaces both ignore hidden
            // checkboxes.
            _data.SubstrateType = substrateType;
            widthMeasureUnit.Visible = widthEnabled;
            heightMeasureUnit.Visible = heightEnabled;
            depthMeasureUnit.Visible = depthEnabled;
            widthLabel.Visible = widthEnabled;
            heightLabel.Visible = heightEnabled;
            depthLabel.Visible = depthEnabled;
            frontCheckBox.Visible = allowedSurfaces.HasFlag(SubstrateSurfaceEnum.Front);
            backCheckBox.Visible = allowedSurfaces.HasFlag(SubstrateSurfaceEnum.Back);
            topCheckBox.Visible = allowedSurfaces.HasFlag(SubstrateSurfaceEnum.Top);
            bottomCheckBox.Visible = allowedSurfaces.HasFlag(SubstrateSurfaceEnum.Bottom);
            leftCheckBox.Visible = allowedSurfaces.HasFlag(SubstrateSurfaceEnum.Left);
            rightCheckBox.Visible = allowedSurfaces.HasFlag(SubstrateSurfaceEnum.Right);
            surface7CheckBox.Visible = allowedSurfaces.HasFlag(SubstrateSurfaceEnum.Surface7);
            surface8CheckBox.Visible = allowedSurfaces.HasFlag(SubstrateSurfaceEnum.Surface8);
            surface9CheckBox.Visible = allowedSurfaces.HasFlag(SubstrateSurfaceEnum.Surface9);
            surface10CheckBox.Visible = allowedSurfaces.HasFlag(SubstrateSurfaceEnum.Surface10);
            surface11CheckBox.Visible = allowedSurfaces.HasFlag(SubstrateSurfaceEnum.Surface11);
            surface12CheckBox.Visible = allowedSurfaces.HasFlag(SubstrateSurfaceEnum.Surface12);

            if (substrateType != null)
            {
                // Only checkboxes still visible under the new type count here, so surfaces the new
                // type lacks drop out.
                SubstrateSurfaceEnum surfaces = GetSelectedSubstrateSurfaces();
                // update the default width and height of print node if substrate is a template.
                if (substrateType.IsTemplate && surfaces == SubstrateSurfaceEnum.Front)
                {
                    // When exactly Front is checked on a template type, the template's first
                    // surface supplies default width and height, but only for fields the type
                    // shows.
                    TemplateModel template = TemplateManager.GetItem(substrateType.Id);
                    if (template != null)
                    {
                        if (widthEnabled)
                        {
                            widthMeasureUnit.InchesValue = template.Surfaces[0].Width;
                        }
                        if (heightEnabled)
                        {
                            heightMeasureUnit.InchesValue = template.Surfaces[0].Height;
                        }
                    }
                }
                // Surfaces other data still references stay selected even if unchecked, so
                // switching types does not drop them.
                if (_oldData != null)
                    surfaces = surfaces | _oldData.GetReferencedSurface();
                // The selection is the union of the checked surfaces, the surfaces other data
                // still references and the type's default surfaces, masked to what the type
                // allows. Example: checked Front, referenced Top, default Back,
                // allowed Front|Back gives Front|Back.
                SubstrateSurfaceEnum selectingSurfaces = (surfaces | substrateType.DefaultSurfaces) & allowedSurfaces;
                SetSelectedSubstrateSurfaces(selectingSurfaces);
            }
        }

        /// <summary>
        /// Also reached by Enter because okButton is the AcceptButton; the form closes only when
        /// validation passes, otherwise it stays open with the error shown.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        #region Helper Methods

        /// <summary>
        /// Defaults for a new node; SetData later copies an existing node over these.
        /// </summary>
        private void InitializeData()
        {
            _oldData = null;
            _data = new PrintNodeModel();
            _data.Name = ThisUtils.GetResourceString("PRINTNODEEDITOR_DEFAULTNODENAME");
            _data.Surfaces = SubstrateSurfaceEnum.Front;
        }

        /// <summary>
        /// Width and height limits start at the model maximum and at 120, then shrink to the
        /// smallest calculated maxima of the node's substrates. Example: substrates with calculated
        /// widths 40 and 25 and heights 100 and 60 give width 25 and height 60, then height is
        /// capped to 25. Depth shares the height limit.
        /// </summary>
        private void InitializeUI()
        {
            double maxWidth = SubstrateModel.MaximumWidth;
            double maxHeight = 120;
            if (_oldData != null)
            {
                foreach (SubstrateModel model in _oldData.Substrates)
                {
                    if (maxWidth > model.MaximumCalculatedWidth)
                        maxWidth = model.MaximumCalculatedWidth;
                    if (maxHeight > model.MaximumCalculatedHeight)
                        maxHeight = model.MaximumCalculatedHeight;
                }
            }
            if (maxHeight > maxWidth)
                maxHeight = maxWidth;
            widthMeasureUnit.SetRange(0.1, maxWidth, 3);
            heightMeasureUnit.SetRange(0.1, maxHeight, 3);
            depthMeasureUnit.SetRange(0.1, maxHeight, 3);

            // A new node may choose any type. An edited node sees all non-template types plus,
            // only when its own type is a template, that same template; other templates are left
            // out.
            foreach (SubstrateTypeModel type in SubstrateTypeManager.SubstrateTypes)
            {
                // hide the other template substrate types.
                if (_oldData == null)
                {
                    substrateTypeComboBox.Items.Add(type);
                }
                else
                {
                    if (type.IsTemplate)
                    {
                        if (_oldData.SubstrateType.IsTemplate && type.Id == _oldData.SubstrateType.Id)
                            substrateTypeComboBox.Items.Add(type);
                    }
                    else
                    {
                        substrateTypeComboBox.Items.Add(type);
                    }
                }
            }
        }

        /// <summary>
        /// Copies _data into the controls. allowedSurfaces keeps the stored surfaces captured
        /// before any type fallback, and they are restored last.
        /// </summary>
        private void UpdateUIData()
        {
            // Print Node Name
            nameTextBox.Text = _data.Name;
            // Surfaces that are selected for the node.
            SubstrateSurfaceEnum allowedSurfaces = _data.Surfaces;
            // If the stored surfaces are not all offered by the node's substrate type (for example
            // the node has Surface7 but the type only allows Front and Back), the default
            // type is used instead so the selected surfaces are not silently dropped by hidden
            // checkboxes.
            if (_data.SubstrateType == null || ((allowedSurfaces & _data.SubstrateType.Surfaces) != allowedSurfaces))
            {
                _data.SubstrateType = SubstrateTypeManager.GetDefaultType();
            }
            // Print Node Layout
            if (substrateTypeComboBox.SelectedItem != _data.SubstrateType)
            {
                substrateTypeComboBox.SelectedItem = _data.SubstrateType;
            }
            else
            {
                substrateTypeComboBox_SelectedIndexChanged(this, null);
            }

            // Print Node Dimensions
            widthMeasureUnit.InchesValue = _data.Width;
            // These run after the type handler, so stored dimensions replace any template defaults
            // it filled in.
            heightMeasureUnit.InchesValue = _data.Height;
            depthMeasureUnit.InchesValue = _data.Depth;
            // Restores the stored surfaces, replacing the union the type handler selected;
            // surfaces the type hides stay unchecked.
            SetSelectedSubstrateSurfaces(allowedSurfaces);
        }

        /// <summary>
        /// A checkbox is checked only when its flag is set and the box is visible, so hidden boxes
        /// are always cleared. This relies on visibility having been set by the type handler first.
        /// </summary>
        private void SetSelectedSubstrateSurfaces(SubstrateSurfaceEnum surfaces)
        {
            // Set Substrate Surfaces
            frontCheckBox.Checked = surfaces.HasFlag(SubstrateSurfaceEnum.Front) && frontCheckBox.Visible;
            backCheckBox.Checked = surfaces.HasFlag(SubstrateSurfaceEnum.Back) && backCheckBox.Visible;
            topCheckBox.Checked = surfaces.HasFlag(SubstrateSurfaceEnum.Top) && topCheckBox.Visible;
            bottomCheckBox.Checked = surfaces.HasFlag(SubstrateSurfaceEnum.Bottom) && bottomCheckBox.Visible;
            leftCheckBox.Checked = surfaces.HasFlag(SubstrateSurfaceEnum.Left) && leftCheckBox.Visible;
            rightCheckBox.Checked = surfaces.HasFlag(SubstrateSurfaceEnum.Right) && rightCheckBox.Visible;
            surface7CheckBox.Checked = surfaces.HasFlag(SubstrateSurfaceEnum.Surface7) && surface7CheckBox.Visible;
            surface8CheckBox.Checked = surfaces.HasFlag(SubstrateSurfaceEnum.Surface8) && surface8CheckBox.Visible;
            surface9CheckBox.Checked = surfaces.HasFlag(SubstrateSurfaceEnum.Surface9) && surface9CheckBox.Visible;
            surface10CheckBox.Checked = surfaces.HasFlag(SubstrateSurfaceEnum.Surface10) && surface10CheckBox.Visible;
            surface11CheckBox.Checked = surfaces.HasFlag(SubstrateSurfaceEnum.Surface11) && surface11CheckBox.Visible;
            surface12CheckBox.Checked = surfaces.HasFlag(SubstrateSurfaceEnum.Surface12) && surface12CheckBox.Visible;
        }

        /// <summary>
        /// Builds the flag set from boxes that are both checked and visible, so a checked hidden
        /// box never counts; with none it returns 0, which GetUIData rejects.
        /// </summary>
        private SubstrateSurfaceEnum GetSelectedSubstrateSurfaces()
        {
            SubstrateSurfaceEnum surfaces = 0;

            if (frontCheckBox.Checked && frontCheckBox.Visible)
                surfaces |= SubstrateSurfaceEnum.Front;
            if (backCheckBox.Checked && backCheckBox.Visible)
                surfaces |= SubstrateSurfaceEnum.Back;
            if (topCheckBox.Checked && topCheckBox.Visible)
                surfaces |= SubstrateSurfaceEnum.Top;
            if (bottomCheckBox.Checked && bottomCheckBox.Visible)
                surfaces |= SubstrateSurfaceEnum.Bottom;
            if (leftCheckBox.Checked && leftCheckBox.Visible)
                surfaces |= SubstrateSurfaceEnum.Left;
            if (rightCheckBox.Checked && rightCheckBox.Visible)
                surfaces |= SubstrateSurfaceEnum.Right;
            if (surface7CheckBox.Checked && surface7CheckBox.Visible)
                surfaces |= SubstrateSurfaceEnum.Surface7;
            if (surface8CheckBox.Checked && surface8CheckBox.Visible)
                surfaces |= SubstrateSurfaceEnum.Surface8;
            if (surface9CheckBox.Checked && surface9CheckBox.Visible)
                surfaces |= SubstrateSurfaceEnum.Surface9;
            if (surface10CheckBox.Checked && surface10CheckBox.Visible)
                surfaces |= SubstrateSurfaceEnum.Surface10;
            if (surface11CheckBox.Checked && surface11CheckBox.Visible)
                surfaces |= SubstrateSurfaceEnum.Surface11;
            if (surface12CheckBox.Checked && surface12CheckBox.Visible)
                surfaces |= SubstrateSurfaceEnum.Surface12;
            return surfaces;
        }

        /// <summary>
        /// Compares names ignoring case. When editing, the node whose Id matches _oldData is
        /// skipped, so renaming "Box" to "box" is not a clash with itself.
        /// </summary>
        private bool PrintNodeNameExisting(string name)
        {
            foreach (PrintNodeModel model in _dataManager.PrintNodes)
            {
                if (_oldData == null || !model.Id.Equals(_oldData.Id, StringComparison.OrdinalIgnoreCase))
                {
                    if (name.Equals(model.Name, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks run in a fixed order: surfaces, removal of referenced surfaces, name, type,
        /// width, height, depth. Each failure records the control to focus and throws; the catch
        /// shows the message and returns false.
        /// </summary>
        private bool GetUIData(bool displayError)
        {
            Control invalidCtrl = null;
            try
            {
                SubstrateSurfaceEnum surfaces = GetSelectedSubstrateSurfaces();
                if (surfaces == 0)
                {
                    invalidCtrl = frontCheckBox;
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_SURFACEEMPTY"));
                }
                // Check if there are additional required surface(s) being deleted.
                if (_oldData != null)
                {
                    // Surfaces still referenced but no longer selected. Example: referenced
                    // Front|Top and selected Front|Back give Top. When several are listed, focus
                    // goes to the last one in this check order.
                    SubstrateSurfaceEnum oldSurfaces = _oldData.GetReferencedSurface();
                    SubstrateSurfaceEnum deletedSurfaces = oldSurfaces & (~surfaces);
                    StringBuilder surfaceNames = new StringBuilder();
                    if (deletedSurfaces.HasFlag(SubstrateSurfaceEnum.Front))
                    {
                        invalidCtrl = frontCheckBox;
                        // Removing the ampersand strips the mnemonic marker from the checkbox text
                        // for the prompt.
                        surfaceNames.Append("\n* " + frontCheckBox.Text.Replace("&", ""));
                    }
                    if (deletedSurfaces.HasFlag(SubstrateSurfaceEnum.Back))
                    {
                        invalidCtrl = backCheckBox;
                        surfaceNames.Append("\n* " + backCheckBox.Text.Replace("&", ""));
                    }
                    if (deletedSurfaces.HasFlag(SubstrateSurfaceEnum.Top))
                    {
                        invalidCtrl = topCheckBox;
                        surfaceNames.Append("\n* " + topCheckBox.Text.Replace("&", ""));
                    }
                    if (deletedSurfaces.HasFlag(SubstrateSurfaceEnum.Bottom))
                    {
                        invalidCtrl = bottomCheckBox;
                        surfaceNames.Append("\n* " + bottomCheckBox.Text.Replace("&", ""));
                    }
                    if (deletedSurfaces.HasFlag(SubstrateSurfaceEnum.Left))
                    {
                        invalidCtrl = leftCheckBox;
                        surfaceNames.Append("\n* " + leftCheckBox.Text.Replace("&", ""));
                    }
                    if (deletedSurfaces.HasFlag(SubstrateSurfaceEnum.Right))
                    {
                        invalidCtrl = rightCheckBox;
                        surfaceNames.Append("\n* " + rightCheckBox.Text.Replace("&", ""));
                    }
                    if (deletedSurfaces.HasFlag(SubstrateSurfaceEnum.Surface7))
                    {
                        invalidCtrl = surface7CheckBox;
                        surfaceNames.Append("\n* " + surface7CheckBox.Text.Replace("&", ""));
                    }
                    if (deletedSurfaces.HasFlag(SubstrateSurfaceEnum.Surface8))
                    {
                        invalidCtrl = surface8CheckBox;
                        surfaceNames.Append("\n* " + surface8CheckBox.Text.Replace("&", ""));
                    }
                    if (deletedSurfaces.HasFlag(SubstrateSurfaceEnum.Surface9))
                    {
                        invalidCtrl = surface9CheckBox;
                        surfaceNames.Append("\n* " + surface9CheckBox.Text.Replace("&", ""));
                    }
                    if (deletedSurfaces.HasFlag(SubstrateSurfaceEnum.Surface10))
                    {
                        invalidCtrl = surface10CheckBox;
                        surfaceNames.Append("\n* " + surface10CheckBox.Text.Replace("&", ""));
                    }
                    if (deletedSurfaces.HasFlag(SubstrateSurfaceEnum.Surface11))
                    {
                        invalidCtrl = surface11CheckBox;
                        surfaceNames.Append("\n* " + surface11CheckBox.Text.Replace("&", ""));
                    }
                    if (deletedSurfaces.HasFlag(SubstrateSurfaceEnum.Surface12))
                    {
                        invalidCtrl = surface12CheckBox;
                        surfaceNames.Append("\n* " + surface12CheckBox.Text.Replace("&", ""));
                    }
                    if (surfaceNames.Length > 0)
                    {
                        surfaceNames.Append("\n");
                        string prompt = ThisUtils.GetResourceString("PRINTNODEEDITOR_PROMPT_DELETESURFACE", surfaceNames.ToString());
                        // Declining throws an empty message, which the catch treats as a silent
                        // cancel with no error box.
                        if (!GeneralUtility.YesToPrompt(this, prompt, true, null))
                        {
                            throw new Exception(string.Empty);
                        }
                    }
                }
                // Name
                _data.Surfaces = surfaces;
                // Surfaces and name are written to _data before the remaining checks, so they stay
                // changed even if a later check fails.
                _data.Name = nameTextBox.Text;

                if (_data.Name == null || _data.Name.Length == 0)
                {
                    invalidCtrl = nameTextBox;
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_NAMEEMPTY"));
                }

                if (!FileIOUtility.IsValidFileName(_data.Name))
                {
                    invalidCtrl = nameTextBox;
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_INVALIDNAME"));
                }

                if (PrintNodeNameExisting(_data.Name))
                {
                    invalidCtrl = nameTextBox;
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_NAMEEXISTING", _data.Name));
                }
                if (substrateTypeComboBox.SelectedItem == null)
                {
                    invalidCtrl = substrateTypeComboBox;
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_NOSUBSTRATETYPE"));
                }
                _data.SubstrateType = substrateTypeComboBox.SelectedItem as SubstrateTypeModel;
                // Width
                _data.Width = widthMeasureUnit.InchesValue;
                // Width is required only when a surface using it is checked (Front, Back, Top,
                // Bottom). Height needs Front, Back, Left or Right. Depth needs Top, Bottom, Left
                // or Right.
                if (_data.Width == 0 && (_data.Surfaces.HasFlag(SubstrateSurfaceEnum.Front) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Back) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Top) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Bottom)))
                {
                    // Compared with exact zero, so any positive value passes here; the allowed
                    // range itself is set in InitializeUI.
                    invalidCtrl = widthMeasureUnit;
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_WIDTHEMPTY"));
                }
                // Height
                _data.Height = heightMeasureUnit.InchesValue;
                if (_data.Height == 0 && (_data.Surfaces.HasFlag(SubstrateSurfaceEnum.Front) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Back) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Left) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Right)))
                {
                    invalidCtrl = heightMeasureUnit;
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_HEIGHTEMPTY"));
                }
                // Depth
                _data.Depth = depthMeasureUnit.InchesValue;
                // A depth value of "W" copies the width and "H" copies the height, overriding the
                // depth field; any other value keeps the entered depth. Example: width 8 with "W"
                // gives depth 8.
                string depthValue = _data.SubstrateType.DepthValue;
                switch (depthValue)
                {
                    case "W":
                        _data.Depth = _data.Width;
                        break;
                    case "H":
                        _data.Depth = _data.Height;
                        break;
                    default:
                        break;
                }
                if (_data.Depth == 0 && (_data.Surfaces.HasFlag(SubstrateSurfaceEnum.Left) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Right) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Top) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Bottom)))
                {
                    invalidCtrl = depthMeasureUnit;
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_DEPTHEMPTY"));
                }
                return true;
            }
            catch (Exception ex)
            {
                // An empty message comes only from a declined surface-deletion prompt; then
                // nothing is shown.
                if (ex.Message != string.Empty)
                    GeneralUtility.ShowError(this, ex.Message, null);
                // Focus is moved only to an enabled control.
                if (invalidCtrl != null && invalidCtrl.Enabled)
                    invalidCtrl.Focus();
                return false;
            }
        }

        #endregion

        #region IDataEditorUI Members

        /// <summary>
        /// Must be called before the form is shown, because Load reads both fields. A value that is
        /// not a PrintNodeModel leaves _oldData null. The properties are copied into _data, so the
        /// form edits _data, not the passed object.
        /// </summary>
        public void SetData(object data)
        {
            _oldData = data as PrintNodeModel;
            _data.CopyProperties(_oldData);
        }

        /// <summary>
        /// Returns the working copy, which holds the validated values after OK.
        /// </summary>
        public object GetData()
        {
            return _data;
        }

        /// <summary>
        /// Shows the form modally and reports whether it ended with OK. Add and edit behave the
        /// same; what separates them is whether SetData supplied a node.
        /// </summary>
        public bool AddDataUI(IWin32Window parent, params object[] args)
        {
            _dataManager = args[0] as PrintNodeManager;
            DialogResult result = this.ShowDialog(parent);
            this.Close();
            return result == DialogResult.OK;
        }

        public bool EditDataUI(IWin32Window parent, params object[] args)
        {
            // Identical to AddDataUI; editing mode comes from the node given to SetData, not from
            // this method.
            _dataManager = args[0] as PrintNodeManager;
            DialogResult result = this.ShowDialog(parent);
            this.Close();
            return result == DialogResult.OK;
        }

        #endregion
    }
}
