// Stands in for ComponentOne's C1.Win.C1Ribbon library (the ribbon items), written from its callers in Orion
// (001 MainForm, 003 MessageEditorContainerForm, 008 RibbonMultilineTextBox). Each ribbon item is a ToolStrip
// item hosting the nearest WinForms control (Button, CheckBox, ComboBox, TextBox, Label, DateTimePicker,
// TrackBar, ProgressBar); containers (tool bars, menus, split buttons, list items, galleries) hold their items
// in a ToolStrip or a drop-down. Styling members keep their value and change nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon.Data
{
    /// <summary>What a ribbon item collection holds.</summary>
    public interface C1CollectionItemBase
    {
    }
}

namespace C1.Win.C1Ribbon
{
    using C1.Win.C1Ribbon.Data;

    public enum RibbonComboBoxStyle { DropDown, DropDownList }
    public enum TextImageRelation { ImageBeforeText, TextBeforeImage }
    public enum FontPadding { Medium }
    public enum SupportedGroupSizing { }

    public class SpinButtonClickEventArgs : EventArgs
    {
        public SpinButtonClickEventArgs(int delta) { Delta = delta; }
        /// <summary>+1 for the up button, -1 for the down button.</summary>
        public int Delta { get; private set; }
        /// <summary>Set by a handler that changed the value itself; the box then does not step.</summary>
        public bool Handled { get; set; }
    }

    public delegate void SpinButtonClickEventHandler(object sender, SpinButtonClickEventArgs e);

    /// <summary>A collection that tells its owner about items added and removed.</summary>
    public class RibbonComponentCollection<T> : Collection<T>
    {
        internal Action<int, T> Inserted = delegate { };
        internal Action<T> Removed = delegate { };

        internal RibbonComponentCollection() { }

        public void AddRange(IEnumerable<T> items) { foreach (T item in items.ToArray()) Add(item); }

        /// <summary>The item with the name (case ignored), or null.</summary>
        public T this[string name]
        {
            get
            {
                return this.FirstOrDefault(item => string.Equals(item is Control c ? c.Name : item is ToolStripItem t ? t.Name
                    : item is RibbonContextualTabGroup g ? g.Name : null, name, StringComparison.OrdinalIgnoreCase));
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Inserted(index, item);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            Removed(item);
        }

        protected override void SetItem(int index, T item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            T[] items = this.ToArray();
            base.ClearItems();
            foreach (T item in items) Removed(item);
        }
    }

    public class RibbonItemCollectionBase : RibbonComponentCollection<RibbonItem>
    {
        internal readonly object Owner;

        internal RibbonItemCollectionBase(object owner)
        {
            Owner = owner;
            Inserted = (i, item) => { item.OwnerCollection = this; item.UpdateLook(); item.Refit(); };
            Removed = item => { if (item.OwnerCollection == this) item.OwnerCollection = null; };
        }

        /// <summary>Shows the items in a tool strip, after the given number of other strip items.</summary>
        internal void ShowIn(ToolStrip strip, Func<int> offset = null)
        {
            Inserted += (i, item) => strip.Items.Insert(i + (offset == null ? 0 : offset()), item);
            Removed += item => strip.Items.Remove(item);
        }

        public void ClearAndDisposeItems()
        {
            RibbonItem[] items = this.ToArray();
            Clear();
            foreach (RibbonItem item in items) item.Dispose();
        }
    }

    public class RibbonItemCollection : RibbonItemCollectionBase
    {
        internal RibbonItemCollection(object owner) : base(owner) { }

        /// <summary>Adds a button with the text (a list entry of a combo box).</summary>
        public void Add(string text) { Add(new RibbonButton(text)); }
    }

    /// <summary>The tool strip that shows the items of a group, a tool bar, a list item or a pane.</summary>
    internal class ItemStrip : ToolStrip
    {
        public ItemStrip()
        {
            GripStyle = ToolStripGripStyle.Hidden;
            RenderMode = ToolStripRenderMode.System;
            Padding = new Padding(1);
            CanOverflow = false;
        }

        private bool _inLayout, _again;

        /// <summary>
        /// A hosted control that resizes while the strip lays it out asks for the strip's layout again; Mono's strip
        /// then rebuilds the item list it is going through. That inner request runs after the outer one instead.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            if (_inLayout) { _again = true; return; }
            _inLayout = true;
            try
            {
                for (int i = 0; i < 3; i++)
                {
                    _again = false;
                    base.OnLayout(e);
                    if (!_again) break;
                }
            }
            finally { _inLayout = false; }
        }
    }

    /// <summary>The base of all ribbon items: a ToolStrip item hosting a WinForms control.</summary>
    public class RibbonItem : ToolStripControlHost, C1CollectionItemBase
    {
        private static readonly ToolTip Tips = new ToolTip();
        private Image _smallImage, _largeImage;
        private string _toolTip;
        private bool _enabled = true;

        public RibbonItem(Control control) : base(control)
        {
            Name = string.Empty;
            Margin = new Padding(1);
            // Sized by Refit from the control's needs (Mono's host measures only its own text), also when the
            // control takes the font of the strip it is put in.
            AutoSize = false;
            control.FontChanged += (s, e) => Refit();
            // .NET's ToolStripControlHost passes the hosted control's Click on as the item's Click; Mono's does not.
            if (Type.GetType("Mono.Runtime") != null) control.Click += (s, e) => OnClick(e);
        }

        internal RibbonItemCollectionBase OwnerCollection;

        /// <summary>The control that shows the item's text and image.</summary>
        internal virtual Control Face { get { return Control; } }

        /// <summary>The items inside this item, if it holds any.</summary>
        internal virtual RibbonItemCollectionBase SubItems { get { return null; } }

        public override string Text
        {
            get { return Face.Text; }
            set { Face.Text = value; Refit(); }
        }

        /// <summary>The size the item's control needs.</summary>
        internal virtual Size FaceSize { get { return Control.GetPreferredSize(Size.Empty); } }

        public override Size GetPreferredSize(Size constrainingSize)
        {
            return FaceSize + Padding.Size;
        }

        /// <summary>Resizes the row (tool bar, list item) the item sits in after the item changed size.</summary>
        internal void Refit()
        {
            Size size = GetPreferredSize(Size.Empty);
            if (size != Size)
            {
                Size = size;
                if (Owner != null) Owner.PerformLayout();
            }
            RibbonItemContainer row = OwnerCollection == null ? null : OwnerCollection.Owner as RibbonItemContainer;
            if (row != null) row.FitToItems();
        }

        /// <summary>The text, as lists (a combo box's) show the item.</summary>
        public override string ToString()
        {
            return Text ?? string.Empty;
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value; Tips.SetToolTip(Face, value); }
        }

        public Image SmallImage
        {
            get { return _smallImage; }
            set { _smallImage = value; UpdateLook(); Refit(); }
        }

        public Image LargeImage
        {
            get { return _largeImage; }
            set { _largeImage = value; UpdateLook(); Refit(); }
        }

        /// <summary>The item's own shown state (not whether its tab is on screen).</summary>
        public new bool Visible
        {
            get { return Available; }
            set { Available = value; Refit(); }
        }

        /// <summary>The item's own enabled state (not its container's).</summary>
        public new bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; base.Enabled = value; }
        }

        public bool CanFocus { get { return Control.CanFocus; } }

        public Color ForeColorInner
        {
            get { return Face.ForeColor; }
            set { Face.ForeColor = value; }
        }

        public string KeyTip { get; set; }
        public Keys ShortcutKeys { get; set; }
        public string ShortcutKeyDisplayString { get; set; }
        public bool CanBeAddedToQat { get; set; }
        public bool AllowSelection { get; set; }
        public FontPadding FontPadding { get; set; }
        public SupportedGroupSizing SupportedGroupSizing { get; set; }

        /// <summary>Shown large when it has a large image and sits directly in a ribbon group.</summary>
        internal bool IsLarge { get { return _largeImage != null && OwnerCollection != null && OwnerCollection.Owner is RibbonGroup; } }

        /// <summary>Shown as a menu line when it sits in a drop-down.</summary>
        internal bool InMenu
        {
            get
            {
                object owner = OwnerCollection == null ? null : OwnerCollection.Owner;
                return (owner is RibbonDropDownBase && !(owner is RibbonComboBox)) || owner is RibbonApplicationMenu || owner is RibbonListItem;
            }
        }

        /// <summary>Fits the face to where the item sits.</summary>
        internal virtual void UpdateLook()
        {
        }

        /// <summary>Closes the drop-downs the item sits in, after a click in it.</summary>
        internal void CloseDropDown()
        {
            for (Control c = Owner; c != null; )
            {
                ToolStripDropDown dropDown = c as ToolStripDropDown;
                if (dropDown == null) { c = c.Parent; continue; }
                c = dropDown.OwnerItem != null ? dropDown.OwnerItem.Owner : null;
                dropDown.Close();
            }
        }

        /// <summary>Makes the items of a drop-down or pane one width, the widest or the given one; returns it.</summary>
        internal static int FitWidths(IEnumerable<RibbonItem> items, int minWidth = 0)
        {
            List<RibbonItem> shown = items.Where(i => i.Visible).ToList();
            int width = shown.Select(i => i.FaceSize.Width).Concat(new[] { minWidth }).Max();
            foreach (RibbonItem item in shown)
            {
                item.AutoSize = false;
                item.Size = new Size(width, item is RibbonSeparator ? 4 : item.GetPreferredSize(Size.Empty).Height);
                // Mono's host centres its control in the item instead of stretching it.
                item.Control.Size = new Size(width, item is RibbonSeparator ? 2 : item.Control.Height);
            }
            return width;
        }
    }

    /// <summary>
    /// A flat button face that sizes itself to its text and image and draws them itself: the image above the text
    /// (large), before or after it, centred or, in menus, at the left (Mono's own button drawing and AutoSize wrap
    /// or cut the text in tool strips).
    /// </summary>
    internal class FaceButton : Button
    {
        private bool _hot;

        public FaceButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            UseVisualStyleBackColor = false;
            SetStyle(ControlStyles.Selectable, false);
            Fit();
        }

        /// <summary>Keeps the size given (gallery items) instead of fitting the text.</summary>
        public bool FixedSize;

        public override Size GetPreferredSize(Size proposedSize)
        {
            return FixedSize ? Size : FaceSize(this, Image, TextImageRelation, 12, 8);
        }

        public void Fit()
        {
            if (!FixedSize) Size = GetPreferredSize(Size.Empty);
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Fit(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); Fit(); }
        protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); _hot = true; Invalidate(); }
        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); _hot = false; Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(_hot && Enabled ? SystemColors.GradientInactiveCaption : BackColor);
            if (FlatAppearance.BorderSize > 0) ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.Highlight, ButtonBorderStyle.Solid);
            Size text = TextSize(Text, Font);
            Size img = Image == null ? Size.Empty : Image.Size;
            Point imageAt, textAt;
            if (TextImageRelation == System.Windows.Forms.TextImageRelation.ImageAboveText)
            {
                int top = (Height - text.Height - img.Height) / 2;
                imageAt = new Point((Width - img.Width) / 2, top);
                textAt = new Point((Width - text.Width) / 2, top + img.Height);
            }
            else
            {
                int gap = text.IsEmpty || img.IsEmpty ? 0 : 4;
                int left = TextAlign == ContentAlignment.MiddleLeft ? 4 : (Width - text.Width - img.Width - gap) / 2;
                bool textFirst = TextImageRelation == System.Windows.Forms.TextImageRelation.TextBeforeImage;
                imageAt = new Point(textFirst ? left + text.Width + gap : left, (Height - img.Height) / 2);
                textAt = new Point(textFirst ? left : left + img.Width + gap, (Height - text.Height) / 2);
            }
            if (Image != null)
            {
                if (Enabled) g.DrawImage(Image, new Rectangle(imageAt, img));
                else ControlPaint.DrawImageDisabled(g, Image, imageAt.X, imageAt.Y, BackColor);
            }
            if (!text.IsEmpty)
                using (Brush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                    g.DrawString(Text, Font, brush, textAt);
        }

        private static readonly Graphics Measuring = Graphics.FromImage(new Bitmap(1, 1));

        /// <summary>The size of a text as DrawString draws it.</summary>
        internal static Size TextSize(string text, Font font)
        {
            return string.IsNullOrEmpty(text) ? Size.Empty : Size.Ceiling(Measuring.MeasureString(text, font));
        }

        /// <summary>The size that shows the text and image, at least MinimumSize.</summary>
        internal static Size FaceSize(Control face, Image image, System.Windows.Forms.TextImageRelation relation, int padX, int padY)
        {
            Size text = TextSize(face.Text, face.Font);
            Size img = image == null ? Size.Empty : image.Size;
            Size size = relation == System.Windows.Forms.TextImageRelation.ImageAboveText
                ? new Size(Math.Max(text.Width, img.Width), text.Height + img.Height)
                : new Size(text.Width + img.Width + (text.IsEmpty || img.IsEmpty ? 0 : 4), Math.Max(text.Height, img.Height));
            return new Size(Math.Max(size.Width + padX, face.MinimumSize.Width), Math.Max(size.Height + padY, face.MinimumSize.Height));
        }
    }

    /// <summary>A label face that sizes itself to its text and image.</summary>
    internal class FaceLabel : Label
    {
        public FaceLabel()
        {
            TextAlign = ContentAlignment.MiddleLeft;
            ImageAlign = ContentAlignment.MiddleLeft;
            Fit();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // The image sits in the left padding that its owner leaves for it.
            Size size = FaceButton.FaceSize(this, null, System.Windows.Forms.TextImageRelation.ImageBeforeText, Padding.Horizontal + 4, 6);
            return Image == null ? size : new Size(size.Width, Math.Max(size.Height, Image.Height + 4));
        }

        public void Fit() { Size = GetPreferredSize(Size.Empty); }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Fit(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); Fit(); }
    }

    public class RibbonButton : RibbonItem
    {
        private TextImageRelation _textImageRelation;

        public RibbonButton() : this(new FaceButton()) { }
        public RibbonButton(string text) : this() { Text = text; }
        public RibbonButton(string text, Image smallImage, Image largeImage) : this(text)
        {
            SmallImage = smallImage;
            LargeImage = largeImage;
        }

        internal RibbonButton(Control face) : base(face) { }

        public TextImageRelation TextImageRelation
        {
            get { return _textImageRelation; }
            set { _textImageRelation = value; UpdateLook(); }
        }

        internal override void UpdateLook()
        {
            ButtonBase face = (ButtonBase)Face;
            bool large = IsLarge;
            face.Image = large ? LargeImage : SmallImage ?? (InMenu ? null : LargeImage);
            face.TextImageRelation = large ? System.Windows.Forms.TextImageRelation.ImageAboveText
                : _textImageRelation == TextImageRelation.TextBeforeImage ? System.Windows.Forms.TextImageRelation.TextBeforeImage
                : System.Windows.Forms.TextImageRelation.ImageBeforeText;
            face.TextAlign = InMenu ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter;
            face.MinimumSize = large ? new Size(40, 66) : new Size(0, 22);
            ((FaceButton)face).Fit();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (InMenu || Owner is ToolStripDropDown) CloseDropDown();
        }
    }

    /// <summary>
    /// A button that stays pressed. Buttons with the same ToggleGroupName in one collection press one at a time;
    /// PressedButtonChanged is raised on each of them when the pressed one changes.
    /// </summary>
    public class RibbonToggleButton : RibbonButton
    {
        private bool _pressed;

        public RibbonToggleButton()
        {
            CanDepress = true;
        }

        public event EventHandler PressedChanged;
        public event EventHandler PressedButtonChanged;

        public string ToggleGroupName { get; set; }
        public bool CanDepress { get; set; }

        public bool Pressed
        {
            get { return _pressed; }
            set
            {
                if (_pressed == value) return;
                List<RibbonToggleButton> group = Group();
                RibbonToggleButton before = group.FirstOrDefault(b => b._pressed);
                if (value)
                    foreach (RibbonToggleButton other in group.Where(b => b != this && b._pressed)) other.SetPressed(false);
                SetPressed(value);
                if (!string.IsNullOrEmpty(ToggleGroupName) && before != group.FirstOrDefault(b => b._pressed))
                    foreach (RibbonToggleButton member in group)
                        if (member.PressedButtonChanged != null) member.PressedButtonChanged(member, EventArgs.Empty);
            }
        }

        /// <summary>The pressed button of this button's toggle group, or null.</summary>
        public RibbonToggleButton PressedButton
        {
            get { return Group().FirstOrDefault(b => b._pressed); }
        }

        private List<RibbonToggleButton> Group()
        {
            if (string.IsNullOrEmpty(ToggleGroupName) || OwnerCollection == null)
                return new List<RibbonToggleButton> { this };
            return OwnerCollection.OfType<RibbonToggleButton>().Where(b => b.ToggleGroupName == ToggleGroupName).ToList();
        }

        private void SetPressed(bool value)
        {
            _pressed = value;
            Face.BackColor = value ? SystemColors.GradientActiveCaption : SystemColors.Control;
            ((FaceButton)Face).FlatAppearance.BorderSize = value ? 1 : 0;
            if (PressedChanged != null) PressedChanged(this, EventArgs.Empty);
        }

        protected override void OnClick(EventArgs e)
        {
            if (!_pressed || CanDepress) Pressed = !_pressed;
            base.OnClick(e);
        }
    }

    public class RibbonCheckBox : RibbonItem
    {
        public RibbonCheckBox() : base(new CheckBox { AutoSize = true })
        {
            CheckBox.CheckedChanged += (s, e) => { if (CheckedChanged != null) CheckedChanged(this, e); };
        }

        private CheckBox CheckBox { get { return (CheckBox)Control; } }

        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get { return CheckBox.Checked; }
            set { CheckBox.Checked = value; }
        }
    }

    public class RibbonLabel : RibbonItem
    {
        public RibbonLabel() : base(new FaceLabel()) { }
        public RibbonLabel(string text) : this() { Text = text; }

        internal override void UpdateLook()
        {
            ((FaceLabel)Face).Image = SmallImage;
            Face.Padding = new Padding(SmallImage != null ? SmallImage.Width + 2 : 0, 0, 0, 0);
            ((FaceLabel)Face).Fit();
        }
    }

    public class RibbonSeparator : RibbonItem
    {
        public RibbonSeparator() : base(new Label { AutoSize = false, BorderStyle = BorderStyle.Fixed3D, Size = new Size(2, 22) }) { }

        internal override void UpdateLook()
        {
            Control.Size = InMenu ? new Size(120, 2) : new Size(2, 22);
        }

        internal override Size FaceSize { get { return InMenu ? new Size(0, 2) : Control.Size; } }
    }

    public class RibbonProgressBar : RibbonItem
    {
        public RibbonProgressBar() : base(new ProgressBar { Size = new Size(80, 16) }) { }

        internal override Size FaceSize { get { return Control.Size; } }

        public int Value
        {
            get { return ((ProgressBar)Control).Value; }
            set { ((ProgressBar)Control).Value = value; }
        }
    }

    public class RibbonTrackBar : RibbonItem
    {
        private int _stepFrequency = 1;

        public RibbonTrackBar() : base(new TrackBar { AutoSize = false, Size = new Size(120, 22), TickStyle = TickStyle.None })
        {
            TrackBar.ValueChanged += (s, e) => { if (ValueChanged != null) ValueChanged(this, e); };
        }

        private TrackBar TrackBar { get { return (TrackBar)Control; } }

        internal override Size FaceSize { get { return Control.Size; } }

        public event EventHandler ValueChanged;

        public int Minimum { get { return TrackBar.Minimum; } set { TrackBar.Minimum = value; } }
        public int Maximum { get { return TrackBar.Maximum; } set { TrackBar.Maximum = value; } }
        public int Value { get { return TrackBar.Value; } set { TrackBar.Value = value; } }
        public int TickFrequency { get { return TrackBar.TickFrequency; } set { TrackBar.TickFrequency = value; } }

        /// <summary>The step of the arrow keys and clicks.</summary>
        public int StepFrequency
        {
            get { return _stepFrequency; }
            set { _stepFrequency = value; TrackBar.SmallChange = value; TrackBar.LargeChange = value; }
        }
    }

    /// <summary>A label before an input control, as the ribbon's text, combo and numeric boxes show them.</summary>
    internal class LabeledBox : Panel
    {
        public readonly FaceLabel Label = new FaceLabel { Visible = false };
        public readonly Control Box;
        /// <summary>The label's width, or 0 to fit its text.</summary>
        public int LabelWidth;

        public LabeledBox(Control box)
        {
            Box = box;
            box.Width = 80;
            Margin = new Padding(0);
            Controls.Add(Label);
            Controls.Add(box);
            box.Resize += (s, e) => Fit();
            Label.TextChanged += (s, e) => Fit();
            Label.VisibleChanged += (s, e) => Fit();
            Fit();
        }

        private int LabelPart { get { return !Label.Visible ? 0 : LabelWidth > 0 ? LabelWidth : Label.GetPreferredSize(Size.Empty).Width; } }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return new Size(LabelPart + Box.Width, Math.Max(Box.Height, Label.Visible ? Label.Height : 0));
        }

        public void Fit() { Size = GetPreferredSize(Size.Empty); }

        protected override void OnLayout(LayoutEventArgs e)
        {
            int labelPart = LabelPart;
            Label.SetBounds(0, (Height - Label.Height) / 2, labelPart, Label.Height);
            Box.Location = new Point(labelPart, (Height - Box.Height) / 2);
        }
    }

    /// <summary>The members shared by the boxes with a label: Label, LabelWidth, TextAreaWidth.</summary>
    public class RibbonLabeledItem : RibbonItem
    {
        internal RibbonLabeledItem(Control box) : base(new LabeledBox(box))
        {
            Control.Resize += (s, e) => Refit();
            box.KeyDown += (s, e) => { OnKeyDown(e); if (e.KeyCode == Keys.Enter) { _modified = true; OnChangeCommitted(); } };
            box.KeyPress += (s, e) => OnKeyPress(e);
            box.Leave += (s, e) => OnChangeCommitted();
            box.TextChanged += (s, e) => { if (!_setting) _modified = true; OnTextChanged(e); };
        }

        private bool _modified, _setting;

        /// <summary>Set by code: changes the text without counting as an edit.</summary>
        public override string Text
        {
            get { return Face.Text; }
            set { _setting = true; try { Face.Text = value; } finally { _setting = false; } }
        }

        internal LabeledBox Box { get { return (LabeledBox)Control; } }
        internal override Control Face { get { return Box.Box; } }

        public event EventHandler ChangeCommitted;

        public string Label
        {
            get { return Box.Label.Text; }
            set { Box.Label.Text = value; Box.Label.Visible = !string.IsNullOrEmpty(value); }
        }

        public int LabelWidth
        {
            get { return Box.LabelWidth; }
            set { Box.LabelWidth = value; Box.Fit(); }
        }

        public int TextAreaWidth
        {
            get { return Box.Box.Width; }
            set { Box.Box.MinimumSize = new Size(value, Box.Box.MinimumSize.Height); Box.Box.Width = value; }
        }

        /// <summary>Raised on Enter, on leaving the box after an edit, and on a pick from a list.</summary>
        internal virtual void OnChangeCommitted()
        {
            if (!_modified) return;
            _modified = false;
            Commit();
            if (ChangeCommitted != null) ChangeCommitted(this, EventArgs.Empty);
        }

        /// <summary>Takes the typed text as the value.</summary>
        internal virtual void Commit()
        {
        }

        internal void MarkModified() { _modified = true; }

        internal override void UpdateLook()
        {
            Box.Label.Image = SmallImage;
            Box.Label.ImageAlign = ContentAlignment.MiddleLeft;
            Box.Label.Padding = new Padding(SmallImage != null ? SmallImage.Width + 2 : 0, 0, 0, 0);
            if (SmallImage != null) Box.Label.Visible = true;
            Box.Label.Fit();
            Box.Fit();
        }
    }

    public class RibbonTextBox : RibbonLabeledItem
    {
        public RibbonTextBox() : base(new System.Windows.Forms.TextBox()) { }

        public System.Windows.Forms.TextBox TextBox { get { return (System.Windows.Forms.TextBox)Face; } }

        public int MaxLength { get { return TextBox.MaxLength; } set { TextBox.MaxLength = value; } }
        public bool ReadOnly { get { return TextBox.ReadOnly; } set { TextBox.ReadOnly = value; } }
        public HorizontalAlignment TextAlign { get { return TextBox.TextAlign; } set { TextBox.TextAlign = value; } }
    }

    /// <summary>A combo box whose list items are ribbon items (buttons); it shows their texts.</summary>
    public class RibbonComboBox : RibbonDropDownBase
    {
        public RibbonComboBox() : base(new LabeledBox(new ComboBox { DropDownStyle = ComboBoxStyle.DropDown }))
        {
            Control.Resize += (s, e) => Refit();
            Items.Inserted += (i, item) => ComboBox.Items.Insert(i, item);
            // Taking items out of the list (Clear on a language switch) raises no SelectedIndexChanged, as in C1Ribbon.
            Items.Removed += item => { _removing = true; ComboBox.Items.Remove(item); _removing = false; };
            Control box = ComboBox;
            box.KeyDown += (s, e) => { OnKeyDown(e); if (e.KeyCode == Keys.Enter) RaiseChangeCommitted(); };
            box.KeyPress += (s, e) => OnKeyPress(e);
            box.TextChanged += (s, e) => { _typed = true; OnTextChanged(e); };
            box.Leave += (s, e) => { if (_typed) RaiseChangeCommitted(); };
            ComboBox.SelectedIndexChanged += (s, e) => { if (!_removing && SelectedIndexChanged != null) SelectedIndexChanged(this, e); };
            ComboBox.SelectionChangeCommitted += (s, e) => BeginInvokeCommit();
            ComboBox.DropDown += (s, e) => { if (DropDown != null) DropDown(this, e); };
        }

        private bool _typed, _removing;
        private LabeledBox Box { get { return (LabeledBox)Control; } }
        private ComboBox ComboBox { get { return (ComboBox)Box.Box; } }
        internal override Control Face { get { return ComboBox; } }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler ChangeCommitted;
        public event EventHandler DropDown;

        /// <summary>The edit part of the combo box.</summary>
        public Control TextBox { get { return ComboBox; } }

        public RibbonComboBoxStyle DropDownStyle
        {
            get { return ComboBox.DropDownStyle == ComboBoxStyle.DropDownList ? RibbonComboBoxStyle.DropDownList : RibbonComboBoxStyle.DropDown; }
            set { ComboBox.DropDownStyle = value == RibbonComboBoxStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        /// <summary>A selection set by the code is committed too (MainForm's grow/shrink font relies on it).</summary>
        public RibbonItem SelectedItem
        {
            get { return ComboBox.SelectedItem as RibbonItem; }
            set { SelectedIndex = value == null ? -1 : ComboBox.Items.IndexOf(value); }
        }

        public int SelectedIndex
        {
            get { return ComboBox.SelectedIndex; }
            set { if (value == ComboBox.SelectedIndex) return; ComboBox.SelectedIndex = value; RaiseChangeCommitted(); }
        }

        public int MaxDropDownItems { get { return ComboBox.MaxDropDownItems; } set { ComboBox.MaxDropDownItems = value; } }
        public bool DroppedDown { get { return ComboBox.DroppedDown; } set { ComboBox.DroppedDown = value; } }

        public string Label
        {
            get { return Box.Label.Text; }
            set { Box.Label.Text = value; Box.Label.Visible = !string.IsNullOrEmpty(value); }
        }

        public int LabelWidth
        {
            get { return Box.LabelWidth; }
            set { Box.LabelWidth = value; Box.Fit(); }
        }

        public int TextAreaWidth
        {
            get { return ComboBox.Width; }
            set { ComboBox.Width = value; }
        }

        private void BeginInvokeCommit()
        {
            // The combo's text follows the pick only after SelectionChangeCommitted returns.
            if (ComboBox.IsHandleCreated) ComboBox.BeginInvoke((Action)RaiseChangeCommitted);
            else RaiseChangeCommitted();
        }

        private void RaiseChangeCommitted()
        {
            _typed = false;
            if (ChangeCommitted != null) ChangeCommitted(this, EventArgs.Empty);
        }

        internal override void UpdateLook()
        {
            Box.Label.Image = SmallImage;
            Box.Label.ImageAlign = ContentAlignment.MiddleLeft;
            Box.Label.Padding = new Padding(SmallImage != null ? SmallImage.Width + 2 : 0, 0, 0, 0);
            if (SmallImage != null) Box.Label.Visible = true;
            Box.Label.Fit();
            Box.Fit();
        }
    }

    /// <summary>A text box with the spin buttons at its right.</summary>
    internal class SpinPanel : Panel
    {
        public override Size GetPreferredSize(Size proposedSize) { return Size; }

        protected override void OnLayout(LayoutEventArgs e)
        {
            if (Controls.Count < 2) return;
            Controls[1].SetBounds(Width - 15, 0, 15, Height);
            Controls[0].SetBounds(0, 0, Width - 15, Height);
        }
    }

    /// <summary>Up and down buttons; a press steps once, holding it steps again every Interval.</summary>
    internal class SpinButtons : Control
    {
        private readonly Timer _repeat = new Timer();
        private int _direction;

        public SpinButtons()
        {
            Interval = 100;
            _repeat.Tick += (s, e) => { _repeat.Interval = Interval; Spin(_direction); };
        }

        public event Action<int> Spin = delegate { };
        public int Interval { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _direction = e.Y < Height / 2 ? 1 : -1;
            Spin(_direction);
            _repeat.Interval = 400;
            _repeat.Start();
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _repeat.Stop();
            _direction = 0;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int half = Height / 2;
            ControlPaint.DrawScrollButton(e.Graphics, new Rectangle(0, 0, Width, half), ScrollButton.Up, _direction > 0 ? ButtonState.Pushed : ButtonState.Normal);
            ControlPaint.DrawScrollButton(e.Graphics, new Rectangle(0, half, Width, Height - half), ScrollButton.Down, _direction < 0 ? ButtonState.Pushed : ButtonState.Normal);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _repeat.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A text box for a number with spin buttons. The up/down buttons raise SpinButtonClick (Delta +1/-1) and then,
    /// unless a handler set Handled, step the value by Increment within Minimum..Maximum.
    /// </summary>
    public class RibbonNumericBox : RibbonLabeledItem
    {
        private decimal _value, _minimum, _maximum = 100, _increment = 1;
        private int _decimalPlaces;
        private string _format = string.Empty;
        private bool _isNull;
        private bool _showing;

        public RibbonNumericBox() : base(new SpinPanel { Size = new Size(80, 22), MinimumSize = new Size(80, 22) })
        {
            Panel panel = (Panel)Face;
            _spin.Spin += Spin;
            panel.Controls.Add(_textBox);
            panel.Controls.Add(_spin);
            _textBox.KeyDown += (s, e) => { OnKeyDown(e); if (e.KeyCode == Keys.Enter) { MarkModified(); OnChangeCommitted(); } };
            _textBox.KeyPress += (s, e) => OnKeyPress(e);
            _textBox.TextChanged += (s, e) => { if (!_showing) MarkModified(); OnTextChanged(e); };
            ShowValue();
        }

        private readonly SpinButtons _spin = new SpinButtons { Width = 15 };

        // Made before the base constructor runs, which already reads Text.
        private readonly System.Windows.Forms.TextBox _textBox = new System.Windows.Forms.TextBox();

        public event EventHandler ValueChanged;
        public event SpinButtonClickEventHandler SpinButtonClick;

        public System.Windows.Forms.TextBox TextBox { get { return _textBox; } }

        public override string Text
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value; Commit(); }
        }

        public decimal Value
        {
            get { return _value; }
            set
            {
                value = Math.Max(_minimum, Math.Min(_maximum, value));
                bool changed = value != _value || _isNull;
                _value = value;
                _isNull = false;
                ShowValue();
                if (changed && ValueChanged != null) ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>True when the box was left empty.</summary>
        public bool ValueIsNull { get { return _isNull; } }

        public decimal Minimum { get { return _minimum; } set { _minimum = value; if (_maximum < value) _maximum = value; if (_value < value) Value = value; } }
        public decimal Maximum { get { return _maximum; } set { _maximum = value; if (_minimum > value) _minimum = value; if (_value > value) Value = value; } }
        public decimal Increment { get { return _increment; } set { _increment = value; } }
        public int DecimalPlaces { get { return _decimalPlaces; } set { _decimalPlaces = value; ShowValue(); } }

        /// <summary>A .NET number format for the shown text, e.g. "0.00%" shows 0.5 as 50.00%.</summary>
        public string Format { get { return _format; } set { _format = value ?? string.Empty; ShowValue(); } }

        public HorizontalAlignment TextAlign { get { return _textBox.TextAlign; } set { _textBox.TextAlign = value; } }
        /// <summary>Milliseconds between steps while a spin button is held.</summary>
        public int SpinButtonPressInterval
        {
            get { return _spin.Interval; }
            set { _spin.Interval = value; }
        }

        private void ShowValue()
        {
            _showing = true;
            _textBox.Text = _format.Length > 0 ? _value.ToString(_format, CultureInfo.CurrentCulture)
                : _value.ToString("F" + _decimalPlaces, CultureInfo.CurrentCulture);
            _showing = false;
        }

        private void Spin(int delta)
        {
            Commit();
            SpinButtonClickEventArgs e = new SpinButtonClickEventArgs(delta);
            if (SpinButtonClick != null) SpinButtonClick(this, e);
            if (!e.Handled) Value = _value + delta * _increment;
        }

        internal override void Commit()
        {
            string text = _textBox.Text.Trim();
            bool percent = _format.Contains("%") && text.EndsWith("%");
            decimal parsed;
            if (text.Length == 0)
            {
                _isNull = true;
                if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
            }
            else if (decimal.TryParse(percent ? text.TrimEnd('%') : text, NumberStyles.Number, CultureInfo.CurrentCulture, out parsed))
                Value = percent ? parsed / 100 : parsed;
            else
                ShowValue();
        }
    }

    /// <summary>A time of day box; its Text is empty while it holds no time.</summary>
    public class RibbonTimePicker : RibbonLabeledItem
    {
        private bool _empty;

        public RibbonTimePicker() : base(new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true })
        {
            Picker.ValueChanged += (s, e) =>
            {
                if (_empty) { _empty = false; Picker.CustomFormat = "HH:mm"; }
                if (Picker.Focused) MarkModified();
                if (ValueChanged != null) ValueChanged(this, e);
            };
        }

        private DateTimePicker Picker { get { return (DateTimePicker)Face; } }

        public event EventHandler ValueChanged;

        public TimeSpan Value
        {
            get { return Picker.Value.TimeOfDay; }
            set
            {
                DateTime time = Picker.Value.Date + value;
                if (time == Picker.Value && _empty) { _empty = false; Picker.CustomFormat = "HH:mm"; }
                Picker.Value = time;
            }
        }

        public override string Text
        {
            get { return _empty ? string.Empty : Picker.Value.ToString("HH:mm"); }
            set
            {
                DateTime time;
                _empty = string.IsNullOrEmpty(value);
                Picker.CustomFormat = _empty ? " " : "HH:mm";
                if (!_empty && DateTime.TryParse(value, out time)) Value = time.TimeOfDay;
            }
        }
    }

    /// <summary>Hosts any control in the ribbon.</summary>
    public class RibbonControlHost : RibbonItem
    {
        public RibbonControlHost(Control control) : base(control)
        {
            control.Resize += (s, e) => Refit();
        }

        /// <summary>As large as the hosted control is made.</summary>
        internal override Size FaceSize { get { return Control.Size; } }
    }

    /// <summary>An item that holds other items in a row (tool bars, list items).</summary>
    public class RibbonItemContainer : RibbonItem
    {
        internal RibbonItemContainer() : base(new ItemStrip { AutoSize = false, Dock = DockStyle.None, Padding = new Padding(0) })
        {
            AutoSize = false;
            Items = new RibbonItemCollection(this);
            Items.ShowIn(Strip);
            Items.Inserted += (i, item) => FitToItems();
            Items.Removed += item => FitToItems();
        }

        internal ToolStrip Strip { get { return (ToolStrip)Control; } }
        internal override RibbonItemCollectionBase SubItems { get { return Items; } }

        public RibbonItemCollection Items { get; private set; }

        /// <summary>The row of its shown items.</summary>
        internal override Size FaceSize
        {
            get
            {
                Size size = new Size(Strip.Padding.Horizontal + 2, 0);
                foreach (RibbonItem item in Items.Where(i => i.Visible))
                {
                    Size itemSize = item.GetPreferredSize(Size.Empty);
                    size.Width += itemSize.Width + item.Margin.Horizontal;
                    size.Height = Math.Max(size.Height, itemSize.Height + item.Margin.Vertical);
                }
                size.Height += Strip.Padding.Vertical;
                return size;
            }
        }

        /// <summary>Sizes the row to its items (the strip would hide the items that do not fit).</summary>
        internal void FitToItems()
        {
            Size = FaceSize;
            Refit();
        }
    }

    public class RibbonToolBar : RibbonItemContainer
    {
        public int MarginTop { get; set; }
        public int MarginBottom { get; set; }
    }

    /// <summary>
    /// A line of items in a list (the recent documents of the application menu). A click on the line or on its
    /// items raises the line's Click, except on its buttons that allow selection themselves.
    /// </summary>
    public class RibbonListItem : RibbonItemContainer
    {
        public RibbonListItem()
        {
            AllowSelection = true;
            Items.Inserted += (i, item) =>
            {
                if (!(item is RibbonButton))
                    item.Click += (s, e) => PerformClick();
            };
        }

        public RibbonListItem(RibbonItem item) : this()
        {
            Items.Add(item);
        }

        protected override void OnClick(EventArgs e)
        {
            if (!AllowSelection) return;
            base.OnClick(e);
            CloseDropDown();
        }
    }

    /// <summary>The base of items with a drop-down list of items (menus, split buttons, combo boxes).</summary>
    public class RibbonDropDownBase : RibbonItem
    {
        internal RibbonDropDownBase(Control control) : base(control)
        {
            Items = new RibbonItemCollection(this);
        }

        internal override RibbonItemCollectionBase SubItems { get { return Items; } }

        public RibbonItemCollection Items { get; private set; }

        private ToolStripDropDown _dropDown;

        /// <summary>The drop-down that shows the items one below the other, made on first use.</summary>
        internal ToolStripDropDown DropDownList
        {
            get
            {
                if (_dropDown == null)
                {
                    _dropDown = new ToolStripDropDown { OwnerItem = this, AutoSize = false, Padding = new Padding(1) };
                    ((FlowLayoutSettings)_dropDown.LayoutSettings).FlowDirection = FlowDirection.TopDown;
                    foreach (RibbonItem item in Items) _dropDown.Items.Add(item);
                    Items.ShowIn(_dropDown);
                }
                return _dropDown;
            }
        }

        /// <summary>Opens the items below the given control, each as wide as the widest.</summary>
        internal void ShowDropDown(Control below)
        {
            ToolStripDropDown dropDown = DropDownList;
            // Fitted again once shown, when the items have the drop-down's font.
            for (int pass = 0; pass < 2; pass++)
            {
                int width = FitWidths(Items);
                int height = Items.Where(i => i.Visible).Sum(i => i.Height + i.Margin.Vertical);
                dropDown.Size = new Size(width + 4 + dropDown.Padding.Horizontal, height + dropDown.Padding.Vertical + 2);
                if (pass == 0) dropDown.Show(below, new Point(0, below.Height));
            }
            dropDown.PerformLayout();
        }
    }

    /// <summary>A button that opens a drop-down of items.</summary>
    public class RibbonMenu : RibbonDropDownBase
    {
        public RibbonMenu() : base(new FaceButton())
        {
            Control.Click += (s, e) => ShowDropDown(Control);
        }

        public override string Text
        {
            get { return Face.Text.TrimEnd(' ', '\u25BE'); }
            set { Face.Text = value + " \u25BE"; }
        }

        internal override void UpdateLook()
        {
            ButtonBase face = (ButtonBase)Face;
            face.Image = IsLarge ? LargeImage : SmallImage;
            face.TextImageRelation = IsLarge ? System.Windows.Forms.TextImageRelation.ImageAboveText : System.Windows.Forms.TextImageRelation.ImageBeforeText;
            face.MinimumSize = IsLarge ? new Size(40, 66) : new Size(0, 22);
            face.TextAlign = InMenu ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter;
            ((FaceButton)face).Fit();
        }
    }

    /// <summary>A panel showing its controls in a row, as wide as they are together.</summary>
    internal class RowPanel : Panel
    {
        public override Size GetPreferredSize(Size proposedSize)
        {
            return new Size(Controls.Cast<Control>().Sum(c => c.Width), Controls.Cast<Control>().Select(c => c.Height).DefaultIfEmpty(0).Max());
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.Resize += (s, a) => { Size = GetPreferredSize(Size.Empty); PerformLayout(); };
            Size = GetPreferredSize(Size.Empty);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            int x = 0;
            foreach (Control c in Controls)
            {
                c.Location = new Point(x, (Height - c.Height) / 2);
                x += c.Width;
            }
        }
    }

    /// <summary>A button (raising Click) with an arrow beside it that opens a drop-down of items (raising DropDown).</summary>
    public class RibbonSplitButton : RibbonDropDownBase
    {
        private readonly FaceButton _button = new FaceButton();
        private readonly FaceButton _arrow = new FaceButton { Text = "\u25BE" };

        public RibbonSplitButton() : base(new RowPanel())
        {
            Control.Resize += (s, e) => Refit();
            Control.Controls.Add(_button);
            Control.Controls.Add(_arrow);
            _button.Click += (s, e) => PerformClick();
            _arrow.Click += (s, e) =>
            {
                if (DropDown != null) DropDown(this, EventArgs.Empty);
                ShowDropDown(Control);
            };
        }

        public event EventHandler DropDown;

        internal override Control Face { get { return _button; } }

        internal override void UpdateLook()
        {
            _button.Image = IsLarge ? LargeImage : SmallImage;
            _button.TextImageRelation = IsLarge ? System.Windows.Forms.TextImageRelation.ImageAboveText : System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _button.MinimumSize = _arrow.MinimumSize = IsLarge ? new Size(0, 66) : new Size(0, 22);
            _button.Fit();
            _arrow.Fit();
        }
    }

    /// <summary>A button of a gallery, showing its large image.</summary>
    public class RibbonGalleryItem : RibbonButton
    {
        public RibbonGalleryItem() { }

        public RibbonGalleryItem(string text, Image largeImage)
        {
            Text = text;
            LargeImage = largeImage;
        }

        public string LargeImageKey { get; set; }

        internal override void UpdateLook()
        {
            RibbonGallery gallery = OwnerCollection == null ? null : OwnerCollection.Owner as RibbonGallery;
            FaceButton face = (FaceButton)Face;
            face.Image = LargeImage ?? SmallImage;
            face.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            face.FixedSize = gallery != null && !gallery.ItemSize.IsEmpty;
            if (face.FixedSize) face.Size = gallery.ItemSize; else face.Fit();
        }
    }

    /// <summary>A row of gallery items, VisibleItems wide; the ones past it are under the row's overflow button.</summary>
    public class RibbonGallery : RibbonItem
    {
        private Size _itemSize;
        private int _visibleItems = 4;

        public RibbonGallery() : base(new ItemStrip { AutoSize = false, Size = new Size(200, 70), CanOverflow = true, LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow })
        {
            Items = new RibbonItemCollection(this);
            Items.ShowIn((ToolStrip)Control);
        }

        internal override RibbonItemCollectionBase SubItems { get { return Items; } }
        internal override Size FaceSize { get { return Control.Size; } }

        public RibbonItemCollection Items { get; private set; }

        public Size ItemSize
        {
            get { return _itemSize; }
            set { _itemSize = value; foreach (RibbonItem item in Items) item.UpdateLook(); FitSize(); }
        }

        public int ItemSpacing { get; set; }

        public int VisibleItems
        {
            get { return _visibleItems; }
            set { _visibleItems = value; FitSize(); }
        }

        private void FitSize()
        {
            if (_itemSize.IsEmpty) return;
            Control.Size = new Size(_visibleItems * (_itemSize.Width + 2) + 16, _itemSize.Height + 6);
            Refit();
        }
    }
}
