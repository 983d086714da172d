using System;
using System.Windows.Forms;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// A RichTextBox on the RichEdit 5.0 window class (msftedit.dll) where Windows has it; the plain RichTextBox elsewhere.
    /// Used for the connection and server logs.
    /// </summary>
    public class RichTextBox50W : RichTextBox
    {
        private static bool? _richEdit50Loaded;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (_richEdit50Loaded == null)
                {
                    try
                    {
                        _richEdit50Loaded = Environment.OSVersion.Platform == PlatformID.Win32NT
                            && Type.GetType("Mono.Runtime") == null
                            && User32Api.LoadLibrary("msftedit.dll") != IntPtr.Zero;
                    }
                    catch (Exception)
                    {
                        _richEdit50Loaded = false;
                    }
                }
                if (_richEdit50Loaded == true)
                    cp.ClassName = "RICHEDIT50W";
                return cp;
            }
        }
    }
}
