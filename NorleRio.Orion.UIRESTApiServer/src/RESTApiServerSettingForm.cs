using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using System;
using System.Windows.Forms;

namespace NorleRio.Orion.UIRESTApiServer
{
    /// <summary>
    /// API server settings: the port the server listens on and the operation file log. OK writes
    /// them to Host.Settings; the server form restarts the server when the port changed.
    /// </summary>
    public partial class RESTApiServerSettingForm : OrionFormBase
    {
        public RESTApiServerSettingForm() : base()
        {
            InitializeComponent();
        }

        private void RESTApiServerSettingForm_Load(object sender, EventArgs e)
        {
            portNumericUpDown.Value = Math.Max(portNumericUpDown.Minimum, Math.Min(portNumericUpDown.Maximum, Host.Settings.APIServerPort));
            logOperationCheckBox.Checked = Host.Settings.APIServerLogOperation;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Host.Settings.APIServerPort = (int)portNumericUpDown.Value;
            Host.Settings.APIServerLogOperation = logOperationCheckBox.Checked;

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
