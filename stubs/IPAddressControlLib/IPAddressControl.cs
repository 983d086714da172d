// Stand-in for IPAddressControlLib.IPAddressControl (an IPv4 address box), written from its callers
// (001 ProgramOptions, 002 DBServerSettingForm, 008 printer configurator/selector forms, 014 PrintMonitor forms,
// 015 operator tablet settings): a UserControl with four number fields and dots between them; Text is the
// dotted address ("192.168.0.1", blank fields stay empty between the dots).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace IPAddressControlLib
{
    /// <summary>
    /// Lays out four borderless three-character text boxes side by side and paints dots in the gaps
    /// between them; LayoutFields recomputes the sizes on layout and font changes and, with
    /// AutoHeight set, resizes the control to the field height. The key handlers accept only digits
    /// that keep a field within 0 to 255. A dot, a space or a third digit moves on to the next
    /// field, and arrow and Backspace keys at a field's edge cross into the neighbouring field.
    /// Setting Text fills each field from its dotted part and blanks any bad part; _settingText
    /// keeps the per-field handlers from raising TextChanged or moving focus, and a single
    /// TextChanged is raised at the end. Blank fields read as 0 in GetAddressBytes and IPAddress.
    /// </summary>
    public class IPAddressControl : UserControl
    {
        private const int FieldCount = 4;

        private readonly TextBox[] _fields = new TextBox[FieldCount];
        private readonly Rectangle[] _dots = new Rectangle[FieldCount - 1];
        private bool _autoHeight = true;
        private bool _readOnly;
        private bool _settingText;

        public IPAddressControl()
        {
            BackColor = SystemColors.Window;
            for (int i = 0; i < FieldCount; i++)
            {
                TextBox field = new TextBox();
                field.BorderStyle = System.Windows.Forms.BorderStyle.None;
                field.TextAlign = HorizontalAlignment.Center;
                field.MaxLength = 3;
                field.TabStop = false;
                int index = i;
                field.KeyPress += (s, e) => Field_KeyPress(index, e);
                field.KeyDown += (s, e) => Field_KeyDown(index, e);
                field.TextChanged += (s, e) => Field_TextChanged(index);
                _fields[i] = field;
                Controls.Add(field);
            }
            _fields[0].TabStop = true;
            Size = new Size(130, 20);
            LayoutFields();
        }

        /// <summary>The dotted address; setting it fills the four fields (missing or bad parts stay blank).</summary>
        [Browsable(true)]
        public override string Text
        {
            get { return string.Join(".", Array.ConvertAll(_fields, f => f.Text)); }
            set
            {
                string[] parts = (value ?? string.Empty).Trim().Split('.');
                _settingText = true;
                try
                {
                    for (int i = 0; i < FieldCount; i++)
                    {
                        string part = i < parts.Length ? parts[i].Trim() : string.Empty;
                        _fields[i].Text = IsFieldValue(part) ? int.Parse(part).ToString() : string.Empty;
                    }
                }
                finally
                {
                    _settingText = false;
                }
                OnTextChanged(EventArgs.Empty);
            }
        }

        /// <summary>The address in the fields; a blank field counts as 0 ("0.0.0.0" when all are blank).</summary>
        [Browsable(false)]
        public IPAddress IPAddress
        {
            get { return new IPAddress(GetAddressBytes()); }
        }

        /// <summary>The four field values, blank fields as 0.</summary>
        public byte[] GetAddressBytes()
        {
            return Array.ConvertAll(_fields, f => f.Text.Length == 0 ? (byte)0 : byte.Parse(f.Text));
        }

        /// <summary>True when every field is empty.</summary>
        [Browsable(false)]
        public bool Blank
        {
            get { return Array.TrueForAll(_fields, f => f.Text.Length == 0); }
        }

        /// <summary>True when at least one field is empty.</summary>
        [Browsable(false)]
        public bool AnyBlank
        {
            get { return Array.Exists(_fields, f => f.Text.Length == 0); }
        }

        /// <summary>When set, the Tab key moves from field to field before it leaves the control.</summary>
        public bool AllowInternalTab { get; set; }

        /// <summary>When set, the control's height follows its font.</summary>
        public bool AutoHeight
        {
            get { return _autoHeight; }
            set
            {
                _autoHeight = value;
                LayoutFields();
            }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                foreach (TextBox box in _fields)
                    box.ReadOnly = value;
            }
        }

        /// <summary>Puts the caret into field 0 to 3 and selects its text.</summary>
        public void SetFieldFocus(int fieldIndex)
        {
            if (fieldIndex < 0 || fieldIndex >= FieldCount)
                return;
            _fields[fieldIndex].Focus();
            _fields[fieldIndex].SelectAll();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            SetFieldFocus(0);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            foreach (Control c in Controls)
                c.Font = Font;
            LayoutFields();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            foreach (Control c in Controls)
                c.BackColor = BackColor;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            foreach (Control c in Controls)
                c.Enabled = Enabled;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Color color = Enabled ? ForeColor : SystemColors.GrayText;
            foreach (Rectangle dot in _dots)
                TextRenderer.DrawText(e.Graphics, ".", Font, dot, color, TextFormatFlags.HorizontalCenter | TextFormatFlags.Bottom);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            LayoutFields();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (AllowInternalTab && (keyData & Keys.KeyCode) == Keys.Tab)
            {
                int current = Array.FindIndex(_fields, f => f.Focused);
                int next = current + ((keyData & Keys.Shift) == Keys.Shift ? -1 : 1);
                if (current >= 0 && next >= 0 && next < FieldCount)
                {
                    SetFieldFocus(next);
                    return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        private static bool IsFieldValue(string text)
        {
            int value;
            return text.Length > 0 && text.Length <= 3 && int.TryParse(text, out value) && value >= 0 && value <= 255;
        }

        private void LayoutFields()
        {
            if (_fields[FieldCount - 1] == null)
                return;
            int fieldHeight = _fields[0].Height;
            if (_autoHeight)
            {
                int height = fieldHeight + 4 + (Height - ClientSize.Height);
                if (Height != height)
                    Height = height;
            }
            int dotWidth = TextRenderer.MeasureText(".", Font).Width;
            int fieldWidth = Math.Max(10, (ClientSize.Width - dotWidth * (FieldCount - 1)) / FieldCount);
            int top = Math.Max(0, (ClientSize.Height - fieldHeight) / 2);
            int x = 0;
            for (int i = 0; i < FieldCount; i++)
            {
                _fields[i].SetBounds(x, top, fieldWidth, fieldHeight);
                x += fieldWidth;
                if (i < FieldCount - 1)
                {
                    _dots[i] = new Rectangle(x, top, dotWidth, fieldHeight);
                    x += dotWidth;
                }
            }
            Invalidate();
        }

        private void Field_KeyPress(int index, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar))
                return;
            if (e.KeyChar == '.' || e.KeyChar == ' ')
            {
                // A dot moves to the next field, once something is typed in this one.
                if (_fields[index].Text.Length > 0 && _fields[index].SelectionLength == 0 && index < FieldCount - 1)
                    SetFieldFocus(index + 1);
                e.Handled = true;
                return;
            }
            if (!char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
                return;
            }
            TextBox field = _fields[index];
            string newText = field.Text.Remove(field.SelectionStart, field.SelectionLength).Insert(field.SelectionStart, e.KeyChar.ToString());
            if (!IsFieldValue(newText))
                e.Handled = true;
        }

        private void Field_KeyDown(int index, KeyEventArgs e)
        {
            TextBox field = _fields[index];
            if (e.KeyCode == Keys.Left && field.SelectionStart == 0 && field.SelectionLength == 0 && index > 0)
            {
                _fields[index - 1].Focus();
                _fields[index - 1].SelectionStart = _fields[index - 1].Text.Length;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Right && field.SelectionStart == field.Text.Length && index < FieldCount - 1)
            {
                _fields[index + 1].Focus();
                _fields[index + 1].SelectionStart = 0;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Back && field.SelectionStart == 0 && field.SelectionLength == 0 && index > 0)
            {
                _fields[index - 1].Focus();
                _fields[index - 1].SelectionStart = _fields[index - 1].Text.Length;
                e.Handled = true;
            }
        }

        private void Field_TextChanged(int index)
        {
            if (_settingText)
                return;
            // A full field (three digits) moves on to the next one.
            if (_fields[index].Focused && _fields[index].Text.Length == 3 && index < FieldCount - 1)
                SetFieldFocus(index + 1);
            OnTextChanged(EventArgs.Empty);
        }
    }
}
