// Stand-in for ComponentOne C1.Win.C1SuperTooltip (C1SuperTooltip, C1SuperErrorProvider), written from its
// callers (008 PrinterConfiguratorNetworkChildForm: input errors shown beside the field in error).
// The WinForms ToolTip and ErrorProvider do the work; the tooltip draws its text in its Font.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1SuperTooltip
{
    public class C1SuperTooltip : ToolTip
    {
        private Font _font = SystemFonts.DefaultFont;

        public C1SuperTooltip(IContainer container) : base(container)
        {
            OwnerDraw = true;
            Popup += (s, e) => e.ToolTipSize = Size.Ceiling(TextRenderer.MeasureText(GetToolTip(e.AssociatedControl), _font)) + new Size(8, 6);
            Draw += (s, e) =>
            {
                e.DrawBackground();
                e.DrawBorder();
                TextRenderer.DrawText(e.Graphics, e.ToolTipText, _font, Rectangle.Inflate(e.Bounds, -4, -3), SystemColors.InfoText,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            };
        }

        public Font Font
        {
            get { return _font; }
            set { _font = value ?? SystemFonts.DefaultFont; }
        }
    }

    /// <summary>
    /// An error provider: the error icon beside the control shows the message, and the tooltip given shows
    /// it over the control itself.
    /// </summary>
    public class C1SuperErrorProvider : ErrorProvider
    {
        private readonly List<Control> _controls = new List<Control>();

        public C1SuperErrorProvider(IContainer container) : base(container)
        {
        }

        public C1SuperTooltip ToolTip { get; set; }

        public new void SetError(Control control, string value)
        {
            base.SetError(control, value);
            if (ToolTip != null)
            {
                ToolTip.SetToolTip(control, value);
                if (!_controls.Contains(control))
                    _controls.Add(control);
            }
        }

        public new void Clear()
        {
            base.Clear();
            if (ToolTip != null)
            {
                foreach (Control control in _controls)
                    ToolTip.SetToolTip(control, null);
            }
            _controls.Clear();
        }
    }
}
