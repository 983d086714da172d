/*
 * Builds a fixed-size About dialog in code, whose single OK button is both accept and cancel
 * button, so Enter and Esc close it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Utility;

namespace NorleRio.TcpUtility.TcpUtility
{
    /// <summary>
    /// The About box opened from the system menu: product name, version and company.
    /// </summary>
    public class AboutForm : Form
    {
        private Label productLabel;
        private Button okButton;

        public AboutForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.productLabel = new Label();
            this.okButton = new Button();
            this.SuspendLayout();

            this.productLabel.Location = new Point(16, 16);
            this.productLabel.Size = new Size(288, 64);
            this.productLabel.Text = string.Format("TCP Utility\r\nVersion {0}\r\n{1}",
                Application.ProductVersion, ReBrandHelper.GetInstance().CompanyNameInEnglish);

            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(229, 92);
            this.okButton.Size = new Size(75, 25);
            this.okButton.Text = "OK";

            this.AcceptButton = this.okButton;
            this.CancelButton = this.okButton;
            this.ClientSize = new Size(320, 130);
            this.Controls.Add(this.productLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About TCP Utility";
            this.ResumeLayout(false);
        }
    }
}
