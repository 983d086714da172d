using System;
using System.Windows.Forms;

namespace NorleRio.Orion.Utility
{
    /// <summary>
    /// One hidden window in the system's clipboard viewer chain that raises ClipboardChanged
    /// whenever the clipboard content changes.
    /// </summary>
    public class ClipboardMonitor : NativeWindow, IDisposable
    {
        private const int WM_DRAWCLIPBOARD = 0x0308;
        private const int WM_CHANGECBCHAIN = 0x030D;

        private static ClipboardMonitor _thisInstance = null;
        private IntPtr _nextViewer = IntPtr.Zero;

        public event EventHandler<ClipboardChangedEventArgs> ClipboardChanged;

        private ClipboardMonitor()
        {
            CreateParams cp = new CreateParams();
            cp.Caption = GetType().Name;
            CreateHandle(cp);
            try
            {
                _nextViewer = User32Api.SetClipboardViewer(this.Handle.ToInt32());
            }
            catch (EntryPointNotFoundException)
            {
                // No clipboard viewer chain (e.g. Mono): no change is reported.
            }
        }

        public static ClipboardMonitor GetInstance()
        {
            if (_thisInstance == null)
                _thisInstance = new ClipboardMonitor();
            return _thisInstance;
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_DRAWCLIPBOARD:
                    if (ClipboardChanged != null)
                        ClipboardChanged(this, new ClipboardChangedEventArgs(Clipboard.GetDataObject()));
                    // every viewer passes the message on to the next one in the chain
                    User32Api.SendMessage(_nextViewer, m.Msg, m.WParam, m.LParam);
                    break;
                case WM_CHANGECBCHAIN:
                    // the viewer after this one leaves the chain: its successor becomes the next
                    if (m.WParam == _nextViewer)
                        _nextViewer = m.LParam;
                    else
                        User32Api.SendMessage(_nextViewer, m.Msg, m.WParam, m.LParam);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        public void Dispose()
        {
            if (this.Handle != IntPtr.Zero)
            {
                try
                {
                    User32Api.ChangeClipboardChain(this.Handle, _nextViewer);
                }
                catch (EntryPointNotFoundException)
                { }
                DestroyHandle();
            }
            if (_thisInstance == this)
                _thisInstance = null;
        }
    }
}
