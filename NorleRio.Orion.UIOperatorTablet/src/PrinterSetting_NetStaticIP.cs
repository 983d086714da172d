/*
 * Reading uses one TcpGetStaticIP job whose completion fills the three address controls. GetUIData
 * checks the controls and builds _staticIP, and the apply list sends that string with
 * TcpSetStaticIP. GetUIData has to succeed before PrepareApplyDataJobList is called, or an empty
 * string is sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using IPAddressControlLib;
using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
	/// <summary>
	/// The printer's static address (settings key NETSTATICIP): IP address, subnet mask and default
	/// gateway, read with GetStaticIP and written with SetStaticIP as "ip,mask,gateway".
	/// </summary>
	public class PrinterSetting_NetStaticIP : PrinterSettingPanelBaseForm
	{
		/// <summary>
		/// Holds "ip,mask,gateway" from the last GetUIData that passed; it stays empty until one
		/// does.
		/// </summary>
		private string _staticIP = string.Empty;

		public PrinterSetting_NetStaticIP()
		{
			InitializeComponent();
		}

		#region Abstract implementation

		public override IList<PrinterJob> PrepareRetrieveDataJobList()
		{
			List<PrinterJob> jobs = new List<PrinterJob>();
			PrinterJob job = new PrinterJob(PrinterJobTypeEnum.TcpGetStaticIP, null);
			// The handler unsubscribes itself when it runs, so after completion the job no longer
			// refers to this panel.
			job.JobCompletedEvent += GetStaticIPJob_JobCompletedEvent;
			jobs.Add(job);
			return jobs;
		}

		public override IList<PrinterJob> PrepareApplyDataJobList()
		{
			List<PrinterJob> jobs = new List<PrinterJob>();
			// _staticIP is read at this call, so later edits in the controls are not included.
			jobs.Add(new PrinterJob(PrinterJobTypeEnum.TcpSetStaticIP, _staticIP));
			return jobs;
		}

		public override bool GetUIData(bool prompt)
		{
			IPAddressControl focus = null;
			string key = null;
			// Only the first failing field is reported, in the order IP, mask, gateway. The
			// gateway may be left blank, but the IP and mask may not.
			if (!GeneralUtility.IsValidIpAddress(ipAddressControl.Text)) { focus = ipAddressControl; key = "OPERATOR_ERROR_INVALIDIP"; }
			else if (!GeneralUtility.IsValidIpAddress(subnetMaskAddressControl.Text)) { focus = subnetMaskAddressControl; key = "OPERATOR_ERROR_INVALIDSUBNETMASK"; }
			else if (!gatewayAddressControl.Blank && !GeneralUtility.IsValidIpAddress(gatewayAddressControl.Text)) { focus = gatewayAddressControl; key = "OPERATOR_ERROR_INVALIDDEFAULTGATEWAY"; }
			if (focus != null)
			{
				focus.Focus();
				// Focus moves to the bad field even when prompt is false; only the error message
				// depends on prompt.
				if (prompt) GeneralUtility.ShowError(this, ThisUtils.GetResourceString(key));
				return false;
			}
			_staticIP = string.Join(",", ipAddressControl.Text, subnetMaskAddressControl.Text, gatewayAddressControl.Blank ? string.Empty : gatewayAddressControl.Text);
			return true;
		}

		#endregion

		private void GetStaticIPJob_JobCompletedEvent(object sender, EventArgs e)
		{
			// The completion event may be raised off the UI thread, so the handler reruns itself
			// on the UI thread with Invoke before it touches any control.
			if (InvokeRequired)
			{
				Invoke(new EventHandler(GetStaticIPJob_JobCompletedEvent), sender, e);
				return;
			}
			PrinterJob job = sender as PrinterJob;
			if (job == null) return;
			job.JobCompletedEvent -= GetStaticIPJob_JobCompletedEvent;
			if (job.Succeeded && job.Output is string)
			{
				string[] parts = (job.Output as string).Split(',');
				IPAddressControl[] controls = { ipAddressControl, subnetMaskAddressControl, gatewayAddressControl };
				for (int i = 0; i < controls.Length && i < parts.Length; i++)
				{
					if (GeneralUtility.IsValidIpAddress(parts[i].Trim())) controls[i].Text = parts[i].Trim();
				}
			}
		}

		#region Designer

		private Label ipAddressLabel;
		private Label subnetMaskLabel;
		private Label gatewayLabel;
		private PictureBox titlePictureBox;
		private IPAddressControl ipAddressControl;
		private IPAddressControl subnetMaskAddressControl;
		private IPAddressControl gatewayAddressControl;

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(PrinterSetting_NetStaticIP));
			this.titlePictureBox = new PictureBox();
			this.ipAddressLabel = new Label();
			this.subnetMaskLabel = new Label();
			this.gatewayLabel = new Label();
			this.ipAddressControl = new IPAddressControl();
			this.subnetMaskAddressControl = new IPAddressControl();
			this.gatewayAddressControl = new IPAddressControl();
			((ISupportInitialize)(this.titlePictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// titlePictureBox
			// 
			this.titlePictureBox.Image = Properties.Resources.settingicon_netstaticip;
			resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
			this.titlePictureBox.Name = "titlePictureBox";
			this.titlePictureBox.TabStop = false;
			// 
			// ipAddressLabel
			// 
			resources.ApplyResources(this.ipAddressLabel, "ipAddressLabel");
			this.ipAddressLabel.Name = "ipAddressLabel";
			// 
			// ipAddressControl
			// 
			resources.ApplyResources(this.ipAddressControl, "ipAddressControl");
			this.ipAddressControl.Name = "ipAddressControl";
			// 
			// subnetMaskLabel
			// 
			resources.ApplyResources(this.subnetMaskLabel, "subnetMaskLabel");
			this.subnetMaskLabel.Name = "subnetMaskLabel";
			// 
			// subnetMaskAddressControl
			// 
			resources.ApplyResources(this.subnetMaskAddressControl, "subnetMaskAddressControl");
			this.subnetMaskAddressControl.Name = "subnetMaskAddressControl";
			// 
			// gatewayLabel
			// 
			resources.ApplyResources(this.gatewayLabel, "gatewayLabel");
			this.gatewayLabel.Name = "gatewayLabel";
			// 
			// gatewayAddressControl
			// 
			resources.ApplyResources(this.gatewayAddressControl, "gatewayAddressControl");
			this.gatewayAddressControl.Name = "gatewayAddressControl";
			// 
			// PrinterSetting_NetStaticIP
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.titlePictureBox);
			this.Controls.Add(this.ipAddressLabel);
			this.Controls.Add(this.ipAddressControl);
			this.Controls.Add(this.subnetMaskLabel);
			this.Controls.Add(this.subnetMaskAddressControl);
			this.Controls.Add(this.gatewayLabel);
			this.Controls.Add(this.gatewayAddressControl);
			this.Name = "PrinterSetting_NetStaticIP";
			this.ShowIcon = false;
			((ISupportInitialize)(this.titlePictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
