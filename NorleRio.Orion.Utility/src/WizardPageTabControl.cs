using System;
using System.Windows.Forms;

namespace NorleRio.Orion.Utility
{
    /// <summary>
    /// A tab control whose tab headers are hidden at run time, so the pages are switched by the
    /// program like the pages of a wizard. The headers stay visible in the designer.
    /// </summary>
    public class WizardPageTabControl : TabControl
    {
        private const int TCM_ADJUSTRECT = 0x1328;

        protected override void WndProc(ref Message m)
        {
            // The control asks how much room the headers take; answering it handled leaves the
            // pages the whole area.
            if (m.Msg == TCM_ADJUSTRECT && !DesignMode)
            {
                m.Result = (IntPtr)1;
                return;
            }
            base.WndProc(ref m);
        }
    }
}
