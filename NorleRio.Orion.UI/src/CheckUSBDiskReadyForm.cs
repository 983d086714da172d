/*
 * Waits for an external USB drive to be plugged in. Load checks once and closes the dialog with OK
 * at once if a drive is there; otherwise the timer polls every second and does the same. OK checks
 * again and, if there is still no drive, asks whether to retry: a yes keeps the dialog open and
 * polling, a no closes it with Cancel.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Asks for a USB disk to be plugged in and closes with OK as soon as one is ready (checked once a second).
    /// </summary>
    public partial class CheckUSBDiskReadyForm : OrionFormBase
    {
        public CheckUSBDiskReadyForm()
        {
            InitializeComponent();
        }

        private void CheckUSBDiskReadyForm_Load(object sender, EventArgs e)
        {
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
            promptLabel.Text = ThisUtils.GetResourceString("PRINTNODEPANEL_PROMPT_PLUGIN_USBDISK");
            if (IsUSBDiskReady())
            {
                DialogResult = DialogResult.OK;
                // Posted to the message loop so Close runs after the Load handler has returned,
                // not from inside it.
                BeginInvoke(new MethodInvoker(Close));
                return;
            }
            checkTimer.Enabled = true;
        }

        private static bool IsUSBDiskReady()
        {
            // Ready means at least one drive is listed.
            try { return FileIOUtility.GetAvailableExternalUSBDrives(null).Count > 0; }
            catch (NotImplementedException) { return false; } // no WMI under Mono: no disk is found
        }

        private void checkTimer_Tick(object sender, EventArgs e)
        {
            if (IsUSBDiskReady())
            {
                // Stopped before closing so no further tick runs a check on a closing form.
                checkTimer.Enabled = false;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (IsUSBDiskReady())
            {
                checkTimer.Enabled = false;
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PRINTNODEPANEL_PROMPT_NOUSBFOUND_RETRY"), true, Text))
            {
                checkTimer.Enabled = false;
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }
    }
}
