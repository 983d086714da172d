using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// A scrolling panel whose zoom factor the mouse wheel changes with Ctrl held (ShowBitmapForm, the tablet's preview).
    /// </summary>
    public class MouseWheelPanel : Panel
    {
        private float _zoomFactor = 1f;

        public event EventHandler ZoomFactorChanged;

        public MouseWheelPanel()
        {
            AutoScroll = true;
            MinZoomFactor = 0.01f;
            MaxZoomFactor = 2f;
            ZoomStep = 0.1f;
        }

        [DefaultValue(0.01f)]
        public float MinZoomFactor { get; set; }

        [DefaultValue(2f)]
        public float MaxZoomFactor { get; set; }

        [DefaultValue(0.1f)]
        public float ZoomStep { get; set; }

        /// <summary>
        /// The zoom factor, kept between MinZoomFactor and MaxZoomFactor; a change raises ZoomFactorChanged.
        /// </summary>
        [DefaultValue(1f)]
        public float ZoomFactor
        {
            get { return _zoomFactor; }
            set { ChangeZoomFactor(value, false); }
        }

        /// <summary>
        /// Sets the zoom factor (kept between MinZoomFactor and MaxZoomFactor); ZoomFactorChanged is raised when it changes,
        /// or always with forceNotify (the content changed and must be laid out again).
        /// </summary>
        public void ChangeZoomFactor(float zoomFactor, bool forceNotify)
        {
            zoomFactor = Math.Max(MinZoomFactor, Math.Min(MaxZoomFactor, zoomFactor));
            if (zoomFactor != _zoomFactor || forceNotify)
            {
                _zoomFactor = zoomFactor;
                if (ZoomFactorChanged != null)
                    ZoomFactorChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Focus();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                ZoomFactor = (float)Math.Round(ZoomFactor + Math.Sign(e.Delta) * ZoomStep, 2);
                return;
            }
            base.OnMouseWheel(e);
        }
    }
}
