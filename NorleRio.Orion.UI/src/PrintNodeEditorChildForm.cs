/*
 * Edits one print node (its name, substrate type, width/height/depth and printable surfaces) in a
 * modal dialog. The constructor fills a default working model, SetData can then copy an existing
 * node into it, and AddDataUI or EditDataUI supplies the node manager and shows the dialog. On
 * Load the combo box and dimension ranges are filled and the working model is pushed into the
 * controls. Picking a substrate type swaps the picture, moves its overlay labels and decides which
 * dimension inputs and surface checkboxes are offered. The Next button validates the controls back
 * into the model and closes with OK only if every check passes.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UI
{
    public partial class PrintNodeEditorChildForm : OrionFormBase
    {
        /// <summary>
        /// Set only from args[0] in AddDataUI or EditDataUI; the duplicate-name check reads it, and
        /// Load skips all UI setup while it is null.
        /// </summary>
        private PrintNodeManager _dataManager;
        /// <summary>
        /// Working model returned by GetData; the substrate handler and GetUIData write into it
        /// while the dialog is open.
        /// </summary>
        private PrintNodeModel _data;
        /// <summary>
        /// Node passed to SetData, or null when adding; it limits the dimension ranges, adds its
        /// referenced surfaces to the default selection and is excluded from the duplicate-name
        /// check.
        /// </summary>
        private PrintNodeModel _oldData;

        #region Initialization

        /// <summary>
        /// InitializeData must run here, before any SetData call, because SetData copies into the
        /// _data instance created there.
        /// </summary>
        public PrintNodeEditorChildForm()
        {
            InitializeComponent();
            InitializeData();
        }

        /// <summary>
        /// InitializeUI comes first because UpdateUIData selects a combo item, which has to be in
        /// the list already.
        /// </summary>
        private void PrintNodeEditorChildForm_Load(object sender, EventArgs e)
        {
            if (_dataManager == null) return;
            InitializeUI();
            UpdateUIData();
        }

        #endregion

        #region Picture handling

        /// <summary>
        /// Reparents the overlay labels onto the picture once, using picWidthLabel as the marker,
        /// so their locations become relative to the picture and their transparent backs show the
        /// image. The picture must already hold an image, since its size gives the scale.
        /// </summary>
        private void UpdatePrintNodePictureLabels(SubstrateTypeModel substrateType)
        {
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

            // Substrate-type locations are in image pixels and are scaled to the box. Example: a
            // 300x200 box showing a 600x400 image gives ratios 0.5 and 0.5, so (200, 80) becomes
            // (100, 40); the int cast truncates.
            float widthRatio = (float)printNodePicture.Width / (float)printNodePicture.Image.Width;
            float heightRatio = (float)printNodePicture.Height / (float)printNodePicture.Image.Height;

            Point location;

            location = substrateType.WidthLocation;
            // A negative X in the stored location hides the label; visibility is judged on the raw
            // value before scaling, and the location is still applied.
            picWidthLabel.Visible = (location.X >= 0);
            location.X = (int)(location.X * widthRatio);
            location.Y = (int)(location.Y * heightRatio);
            picWidthLabel.Location = location;

            location = substrateType.HeightLocation;
            picHeightLabel.Visible = (location.X >= 0);
            location.X = (int)(location.X * widthRatio);
            location.Y = (int)(location.Y * heightRatio);
            picHeightLabel.Location = location;

            location = substrateType.DepthLocation;
            picDepthLabel.Visible = (location.X >= 0);
            location.X = (int)(location.X * widthRatio);
            location.Y = (int)(location.Y * heightRatio);
            picDepthLabel.Location = location;

            location = substrateType.FrontLocation;
            picFrontLabel.Visible = (location.X >= 0);
            location.X = (int)(location.X * widthRatio);
            location.Y = (int)(location.Y * heightRatio);
            picFrontLabel.Location = location;

            location = substrateType.BackLocation;
            picBackLabel.Visible = (location.X >= 0);
            location.X = (int)(location.X * widthRatio);
            location.Y = (int)(location.Y * heightRatio);
            picBackLabel.Location = location;

            location = substrateType.TopLocation;
            picTopLabel.Visible = (location.X >= 0);
            location.X = (int)(location.X * widthRatio);
            location.Y = (int)(location.Y * heightRatio);
            picTopLabel.Location = location;

            location = substrateType.BottomLocation;
            picBottomLabel.Visible = (location.X >= 0);
            location.X = (int)(location.X * widthRatio);
            location.Y = (int)(location.Y * heightRatio);
            picBottomLabel.Location = location;

            location = substrateType.LeftLocation;
            picLeftLabel.Visible = (location.X >= 0);
            location.X = (int)(location.X * widthRatio);
            location.Y = (int)(location.Y * heightRatio);
            picLeftLabel.Location = location;

            location = substrateType.RightLocation;
            picRightLabel.Visible = (location.X >= 0);
            location.X = (int)(location.X * widthRatio);
            location.Y = (int)(location.Y * heightRatio);
            picRightLabel.Location = location;
        }

        #endregion

        #region UI Event handlers

        /// <summary>
        /// With no selection the defaults apply: type null, all three dimension inputs hidden and
        /// only the Front checkbox shown.
        /// </summary>
        private void substrateTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SubstrateTypeModel substrateType = null;
            bool widthRequired = false;
            bool heightRequired = false;
            bool depthRequired = false;
            SubstrateSurfaceEnum surfaces = SubstrateSurfaceEnum.Front;
            if (substrateTypeComboBox.SelectedItem != null)
            {
                substrateType = substrateTypeComboBox.SelectedItem as SubstrateTypeModel;
                widthRequired = substrateType.WidthRequired;
                heightRequired = substrateType.HeightRequired;
                depthRequired = substrateType.DepthRequired;
                surfaces = substrateType.Surfaces;

                // Load picture, as well as labels
                try
                {
                    if (substrateType.IsTemplate)
                    {
                        // Template types read their image from a file on disk (normalized folder
                        // name followed by the image name); other types load it from resources by
                        // name.
                        string imageFile = FileIOUtility.NormalizeFolderName(substrateType.ImageFolderName) + substrateType.Image;
                        if (File.Exists(imageFile))
                        {
                            printNodePicture.Image = Image.FromFile(imageFile);
                        }
                        else
                        {
                            string message = ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_SUBSTRATEIMAGEMISSING", imageFile);
                            throw new ArgumentException(message);
                        }
                    }
                    else
                    {
                        printNodePicture.Image = ThisUtils.GetResourceImage(substrateType.Image);
                    }
                    UpdatePrintNodePictureLabels(substrateType);
                }
                catch { }
            }

            // Stored even when null, so the working model always follows the combo box.
            _data.SubstrateType = substrateType;

            widthMeasureUnit.Visible = widthRequired;
            heightMeasureUnit.Visible = heightRequired;
            depthMeasureUnit.Visible = depthRequired;
            widthLabel.Visible = widthRequired;
            heightLabel.Visible = heightRequired;
            depthLabel.Visible = depthRequired;

            // A checkbox is offered only if the type's surface flags include it; this must happen
            // before GetSelectedSubstrateSurfaces, which counts only visible boxes, so surfaces
            // not offered by the new type drop out.
            frontCheckBox.Visible = surfaces.HasFlag(SubstrateSurfaceEnum.Front);
            backCheckBox.Visible = surfaces.HasFlag(SubstrateSurfaceEnum.Back);
            topCheckBox.Visible = surfaces.HasFlag(SubstrateSurfaceEnum.Top);
            bottomCheckBox.Visible = surfaces.HasFlag(SubstrateSurfaceEnum.Bottom);
            leftCheckBox.Visible = surfaces.HasFlag(SubstrateSurfaceEnum.Left);
            rightCheckBox.Visible = surfaces.HasFlag(SubstrateSurfaceEnum.Right);
            surface7CheckBox.Visible = surfaces.HasFlag(SubstrateSurfaceEnum.Surface7);
            surface8CheckBox.Visible = surfaces.HasFlag(SubstrateSurfaceEnum.Surface8);
            surface9CheckBox.Visible = surfaces.HasFlag(SubstrateSurfaceEnum.Surface9);
            surface10CheckBox.Visible = surfaces.HasFlag(SubstrateSurfaceEnum.Surface10);
            surface11CheckBox.Visible = surfaces.HasFlag(SubstrateSurfaceEnum.Surface11);
            surface12CheckBox.Visible = surfaces.HasFlag(SubstrateSurfaceEnum.Surface12);

            if (substrateType != null)
            {
                SubstrateSurfaceEnum surfacesToLoad = GetSelectedSubstrateSurfaces();

                TemplateModel template;
                // Template sizes are prefilled only when exactly Front is selected, and they come
                // from the template's first surface.
                if (substrateType.IsTemplate && surfacesToLoad == SubstrateSurfaceEnum.Front)
                {
                    template = TemplateManager.GetItem(substrateType.Id);
                    if (template != null)
                    {
                        if (widthRequired)
                        {
                            widthMeasureUnit.InchesValue = template.Surfaces[0].Width;
                        }
                        if (heightRequired)
                        {
                            heightMeasureUnit.InchesValue = template.Surfaces[0].Height;
                        }
                    }
                }

                // Adds the old node's referenced surfaces and the type's defaults, then masks to
                // the offered surfaces. Example: selected Front|Top, default Front, offered
                // Front|Back gives (Front|Top) & (Front|Back) = Front.
                if (_oldData != null) surfacesToLoad = surfacesToLoad | _oldData.GetReferencedSurface();
                SubstrateSurfaceEnum surfacesToUse = (surfacesToLoad | substrateType.DefaultSurfaces) & surfaces;
                SetSelectedSubstrateSurfaces(surfacesToUse);
            }
        }

        /// <summary>
        /// On a failed validation the dialog stays open with focus on the failing control.
        /// </summary>
        private void nextButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        #endregion

        #region UI management

        /// <summary>
        /// Defaults for a new node: the resource default name and the Front surface alone.
        /// </summary>
        private void InitializeData()
        {
            _oldData = null;
            _data = new PrintNodeModel();
            _data.Name = ThisUtils.GetResourceString("PRINTNODEEDITOR_DEFAULTNODENAME");
            _data.Surfaces = SubstrateSurfaceEnum.Front;
        }

        /// <summary>
        /// Width max starts at SubstrateModel.MaximumWidth and height/depth max at 120. Each is
        /// lowered to the smallest calculated maximum among the old node's substrates, and
        /// height/depth is then capped at the width max. Example: substrates with calculated widths
        /// 60 and 48 and heights 100 and 90 give a width max of at most 48 and a height/depth max
        /// of at most 48.
        /// </summary>
        private void InitializeUI()
        {
            double maxForWidth = SubstrateModel.MaximumWidth;
            double maxForHeightDepth = 120;

            if (_oldData != null)
            {
                foreach (SubstrateModel substrate in _oldData.Substrates)
                {
                    if (maxForWidth > substrate.MaximumCalculatedWidth)
                    {
                        maxForWidth = substrate.MaximumCalculatedWidth;
                    }
                    if (maxForHeightDepth > substrate.MaximumCalculatedHeight)
                    {
                        maxForHeightDepth = substrate.MaximumCalculatedHeight;
                    }
                }
            }

            if (maxForHeightDepth > maxForWidth) maxForHeightDepth = maxForWidth;

            widthMeasureUnit.SetRange(0.1, maxForWidth, 3);
            heightMeasureUnit.SetRange(0.1, maxForHeightDepth, 3);
            depthMeasureUnit.SetRange(0.1, maxForHeightDepth, 3);

            // Items are added in the manager's order; the list is filled only on Load.
            foreach (SubstrateTypeModel item in SubstrateTypeManager.SubstrateTypes)
            {
                substrateTypeComboBox.Items.Add(item);
            }
        }

        /// <summary>
        /// Pushes _data into the controls. The order matters: the substrate handler runs before the
        /// dimensions and surfaces are written, so stored values override template prefills and the
        /// handler's default surface choice.
        /// </summary>
        private void UpdateUIData()
        {
            nameTextBox.Text = _data.Name;

            SubstrateSurfaceEnum surfaces = _data.Surfaces;
            // Falls back to the default type when the stored type cannot offer every stored
            // surface. Example: stored Front|Left against a type offering Front|Back gives
            // (Front|Left) & (Front|Back) = Front, which differs from Front|Left, so the default
            // type is used.
            if (_data.SubstrateType == null || (surfaces & _data.SubstrateType.Surfaces) != surfaces)
            {
                _data.SubstrateType = SubstrateTypeManager.GetDefaultType();
            }
            // Setting SelectedItem to the item already selected raises no change event, so the
            // handler is called directly to refresh visibility, picture and labels; its EventArgs
            // are not read.
            if (substrateTypeComboBox.SelectedItem != _data.SubstrateType)
            {
                substrateTypeComboBox.SelectedItem = _data.SubstrateType;
            }
            else
            {
                substrateTypeComboBox_SelectedIndexChanged(this, null);
            }
            widthMeasureUnit.InchesValue = _data.Width;
            heightMeasureUnit.InchesValue = _data.Height;
            depthMeasureUnit.InchesValue = _data.Depth;

            // Only boxes made visible by the handler end up checked, so stored surfaces the type
            // does not offer are cleared.
            SetSelectedSubstrateSurfaces(surfaces);
        }

        /// <summary>
        /// Checks a box only when its flag is set and the box is visible; every other box is
        /// unchecked, so no hidden surface stays selected.
        /// </summary>
        private void SetSelectedSubstrateSurfaces(SubstrateSurfaceEnum surfaces)
        {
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
        /// Returns None when no visible box is checked; GetUIData treats that as an error.
        /// </summary>
        private SubstrateSurfaceEnum GetSelectedSubstrateSurfaces()
        {
            SubstrateSurfaceEnum surfaces = SubstrateSurfaceEnum.None;

            if (frontCheckBox.Checked && frontCheckBox.Visible) surfaces |= SubstrateSurfaceEnum.Front;
            if (backCheckBox.Checked && backCheckBox.Visible) surfaces |= SubstrateSurfaceEnum.Back;
            if (topCheckBox.Checked && topCheckBox.Visible) surfaces |= SubstrateSurfaceEnum.Top;
            if (bottomCheckBox.Checked && bottomCheckBox.Visible) surfaces |= SubstrateSurfaceEnum.Bottom;
            if (leftCheckBox.Checked && leftCheckBox.Visible) surfaces |= SubstrateSurfaceEnum.Left;
            if (rightCheckBox.Checked && rightCheckBox.Visible) surfaces |= SubstrateSurfaceEnum.Right;
            if (surface7CheckBox.Checked && surface7CheckBox.Visible) surfaces |= SubstrateSurfaceEnum.Surface7;
            if (surface8CheckBox.Checked && surface8CheckBox.Visible) surfaces |= SubstrateSurfaceEnum.Surface8;
            if (surface9CheckBox.Checked && surface9CheckBox.Visible) surfaces |= SubstrateSurfaceEnum.Surface9;
            if (surface10CheckBox.Checked && surface10CheckBox.Visible) surfaces |= SubstrateSurfaceEnum.Surface10;
            if (surface11CheckBox.Checked && surface11CheckBox.Visible) surfaces |= SubstrateSurfaceEnum.Surface11;
            if (surface12CheckBox.Checked && surface12CheckBox.Visible) surfaces |= SubstrateSurfaceEnum.Surface12;

            return surfaces;
        }

        /// <summary>
        /// Compares names case-insensitively against every node in the manager, skipping the node
        /// whose Id matches _oldData (also case-insensitive) so an edited node may keep its own
        /// name. When adding, every node is compared.
        /// </summary>
        private bool PrintNodeNameExisting(string name)
        {
            foreach (PrintNodeModel prntNode in _dataManager.PrintNodes)
            {
                if (_oldData == null || !prntNode.Id.Equals(_oldData.Id, StringComparison.OrdinalIgnoreCase))
                {
                    if (name.Equals(prntNode.Name, StringComparison.OrdinalIgnoreCase)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks run in a fixed order (surfaces, name, type, width, height, depth), and each
        /// failure records the control to focus, then throws. _data fields are written as the
        /// checks go, so a failure leaves _data partly updated.
        /// </summary>
        private bool GetUIData(bool displayError)
        {
            Control results = null;
            try
            {
                SubstrateSurfaceEnum surfaces = GetSelectedSubstrateSurfaces();
                if (surfaces == SubstrateSurfaceEnum.None)
                {
                    results = frontCheckBox;
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_SURFACEEMPTY"));
                }
                _data.Surfaces = surfaces;

                _data.Name = nameTextBox.Text;
                if (_data.Name == null || _data.Name.Length == 0)
                {
                    results = nameTextBox;
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_NAMEEMPTY"));
                }
                if (!FileIOUtility.IsValidFileName(_data.Name))
                {
                    results = nameTextBox;
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_INVALIDNAME"));
                }
                if (PrintNodeNameExisting(_data.Name))
                {
                    results = nameTextBox;
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_NAMEEXISTING", _data.Name));
                }

                if (substrateTypeComboBox.SelectedItem == null)
                {
                    results = substrateTypeComboBox;
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_NOSUBSTRATETYPE"));
                }
                _data.SubstrateType = substrateTypeComboBox.SelectedItem as SubstrateTypeModel;

                _data.Width = widthMeasureUnit.InchesValue;
                // Width must be non-zero for front, back, top or bottom; height for front, back,
                // left or right; depth for left, right, top or bottom. Only an exact zero is
                // rejected here.
                if (_data.Width == 0 && (
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Front) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Back) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Top) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Bottom)
                    ))
                {
                    results = widthMeasureUnit;
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_WIDTHEMPTY"));
                }

                _data.Height = heightMeasureUnit.InchesValue;
                if (_data.Height == 0 && (
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Front) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Back) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Left) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Right)
                    ))
                {
                    results = heightMeasureUnit;
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_HEIGHTEMPTY"));
                }

                _data.Depth = depthMeasureUnit.InchesValue;
                // A DepthValue of "W" or "H" replaces the entered depth with the width or height.
                // Example: "W" with width 12 makes depth 12 whatever the depth box holds, and the
                // zero check then tests 12.
                string depthNeeded = _data.SubstrateType.DepthValue;
                if (depthNeeded == "W") _data.Depth = _data.Width;
                else if (depthNeeded == "H") _data.Depth = _data.Height;
                if (_data.Depth == 0 && (
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Left) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Right) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Top) ||
                    _data.Surfaces.HasFlag(SubstrateSurfaceEnum.Bottom) 
                    ))
                {
                    results = depthMeasureUnit;
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEEDITOR_ERROR_DEPTHEMPTY"));
                }

                return true;
            }
            catch (Exception ex)
            {
                // Focus is moved only to an enabled control; an empty message skips the error box
                // but still returns false.
                if (ex.Message != string.Empty) GeneralUtility.ShowError(this, ex.Message);
                if (results != null && results.Enabled) results.Focus();
                return false;
            }
        }
        #endregion

        #region IOrionChildForm

        /// <summary>
        /// Must be called before the dialog is shown, since Load reads _data. Edits go into the
        /// copy, and the caller's object is kept only as _oldData.
        /// </summary>
        public void SetData(object data)
        {
            _oldData = data as PrintNodeModel;
            _data.CopyProperties(_oldData);
        }

        /// <summary>
        /// Returns the working instance itself, with whatever GetUIData last wrote into it.
        /// </summary>
        public object GetData()
        {
            return _data;
        }

        /// <summary>
        /// args[0] should be the PrintNodeManager; any other type leaves the manager null and Load
        /// skips UI setup. Returns 1 when the dialog ends with OK, and 0 otherwise.
        /// </summary>
        public int AddDataUI(IWin32Window parent, params object[] args)
        {
            _dataManager = args[0] as PrintNodeManager;

            DialogResult result = this.ShowDialog(parent);
            this.Close();
            if (result != DialogResult.OK)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Hides the Next button before showing the dialog, and returns true only for a
        /// DialogResult of OK.
        /// </summary>
        public bool EditDataUI(IWin32Window parent, params object[] args)
        {
            _dataManager = args[0] as PrintNodeManager;
            nextButton.Visible = false;

            DialogResult result = this.ShowDialog(parent);
            this.Close();
            return (result == DialogResult.OK);
        }

        #endregion

    }
}
