/*
 * Shows the About dialog. The logo and labels come from the form's resources. At Load, Initialize
 * uses the name and version label texts as format strings and fills in the company name, a 64-bit
 * suffix, the version and the license status. The logo is replaced only when the rebrand helper
 * names an existing image file. The OK button carries DialogResult.Cancel and is also the
 * CancelButton, so clicking it and pressing Esc both close the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;

namespace NorleRio.Orion
{
	/// <summary>
	/// Help---Information about dialog class
	/// </summary>
	public class HelpAboutForm : OrionFormBase
	{
        private System.Windows.Forms.PictureBox logoPictureBox;
        private System.Windows.Forms.Label label_AboutName;
        private System.Windows.Forms.Label label_AboutVersion;
        private System.Windows.Forms.Label label_AboutCompany;
        private System.Windows.Forms.Label label_AboutLicense;
        private System.Windows.Forms.Label label_AboutWarning;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Label label_AboutRights;
        private System.Windows.Forms.Label label_AboutLicenseInfo;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpAboutForm));
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.label_AboutName = new System.Windows.Forms.Label();
            this.label_AboutVersion = new System.Windows.Forms.Label();
            this.label_AboutCompany = new System.Windows.Forms.Label();
            this.label_AboutLicense = new System.Windows.Forms.Label();
            this.label_AboutWarning = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.label_AboutRights = new System.Windows.Forms.Label();
            this.label_AboutLicenseInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Image = global::NorleRio.Orion.Properties.Resources.AboutOrion;
            resources.ApplyResources(this.logoPictureBox, "logoPictureBox");
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.TabStop = false;
            // 
            // label_AboutName
            // 
            resources.ApplyResources(this.label_AboutName, "label_AboutName");
            this.label_AboutName.Name = "label_AboutName";
            // 
            // label_AboutVersion
            // 
            resources.ApplyResources(this.label_AboutVersion, "label_AboutVersion");
            this.label_AboutVersion.Name = "label_AboutVersion";
            // 
            // label_AboutCompany
            // 
            resources.ApplyResources(this.label_AboutCompany, "label_AboutCompany");
            this.label_AboutCompany.Name = "label_AboutCompany";
            // 
            // label_AboutLicense
            // 
            resources.ApplyResources(this.label_AboutLicense, "label_AboutLicense");
            this.label_AboutLicense.Name = "label_AboutLicense";
            // 
            // label_AboutWarning
            // 
            resources.ApplyResources(this.label_AboutWarning, "label_AboutWarning");
            this.label_AboutWarning.Name = "label_AboutWarning";
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // label_AboutRights
            // 
            resources.ApplyResources(this.label_AboutRights, "label_AboutRights");
            this.label_AboutRights.Name = "label_AboutRights";
            // 
            // label_AboutLicenseInfo
            // 
            resources.ApplyResources(this.label_AboutLicenseInfo, "label_AboutLicenseInfo");
            this.label_AboutLicenseInfo.Name = "label_AboutLicenseInfo";
            // 
            // HelpAboutForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_OK;
            this.Controls.Add(this.label_AboutLicenseInfo);
            this.Controls.Add(this.label_AboutRights);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.label_AboutWarning);
            this.Controls.Add(this.label_AboutLicense);
            this.Controls.Add(this.label_AboutCompany);
            this.Controls.Add(this.label_AboutVersion);
            this.Controls.Add(this.label_AboutName);
            this.Controls.Add(this.logoPictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HelpAboutForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.HelpAboutForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

        private System.ComponentModel.IContainer components = null;
	
		/// <summary>
		/// Constructor.
		/// </summary>
		public HelpAboutForm()
		{
			InitializeComponent();
		}

		private void HelpAboutForm_Load(object sender, System.EventArgs e)
		{
			this.Initialize();
		}

		private void Initialize()
		{
			// Logo
			string orionLogoFile = Host.ReBrandHelperInstance.AboutLogoImageFile;
			// An empty path or a missing file keeps the logo image set in InitializeComponent.
			if (!String.IsNullOrEmpty(orionLogoFile) && File.Exists(orionLogoFile))
			{
                this.logoPictureBox.Image = FileIOUtility.LoadImageFromFile(orionLogoFile);
			}

            // The resource text holds the {0} placeholder and is overwritten below, so Initialize
            // must run only once per form; a second run would append the 64-bit suffix again.
            string formatString = this.label_AboutName.Text;
            string name = string.Format(formatString, Host.ReBrandHelperInstance.CompanyNameInEnglish);

            if (Host.Is64Bit) 
                name += " (64-bit)";

            this.label_AboutName.Text = name;

            Version ver = GeneralUtility.ConvertVersionStringToNumbers(Application.ProductVersion);
            formatString = this.label_AboutVersion.Text;
            this.label_AboutVersion.Text = string.Format(formatString, ver.ToString(3), ver.Revision.ToString("0000"));

            NLSV10LicenseHelper.CheckLicenseStatus();
            string licenseStatus = NLSV10LicenseHelper.LicenseData.LicenseStatusDesc;
            if (!string.IsNullOrEmpty(licenseStatus))
            {
                this.label_AboutLicenseInfo.Text = licenseStatus;
            }
            else 
            {
                // With no status description, the license caption is hidden along with its value
                // instead of showing an empty entry.
                this.label_AboutLicense.Visible = false;
                this.label_AboutLicenseInfo.Visible = false;
            }

        }

    }
}
