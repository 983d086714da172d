/*
 * Provides a settings panel where an operator switches a printer's network interface between Wi-Fi
 * and Ethernet and enters the SSID and password. The retrieve jobs read the operator mode, the
 * interface type and the SSID from the printer, and their completion handlers move to the UI
 * thread, store the values in the fields and call UpdateUI. GetUIData checks the controls and
 * copies them into _wifiOn, _ssid and _password. PrepareApplyDataJobList and ShowResult read only
 * those fields, so GetUIData must have succeeded first. Wi-Fi scans use the local WLAN client, and
 * ScanComplete notifications fill the SSID combo box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using NativeWifi;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using Message = System.Windows.Forms.Message;
using TextBox = System.Windows.Forms.TextBox;
using System.Diagnostics.CodeAnalysis;

namespace NorleRio.Orion.UIOperatorTablet
{
	[ExcludeFromCodeCoverage]
	public class PrinterSetting_NetIFType : PrinterSettingPanelBaseForm
	{
		public PrinterSetting_NetIFType()
		{
			InitializeComponent();
		}

		private void PrinterSetting_NetIFType_Load(object sender, EventArgs e)
		{
			// Applies the enabled state for the current radio choice before UpdateUI pushes the
			// stored fields into the controls.
			wifiOnOffRadioButton_CheckedChanged(null, null);
			UpdateUI();
		}

		private void PrinterSetting_NetIFType_Shown(object sender, EventArgs e)
		{
			// A zero timeout starts the scan without waiting or dropping the list down, so results
			// arrive later through notifications.
			ScanWifi(0);
		}

		private void wifiOnOffRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			// Both radio buttons route here, so one toggle calls this twice. Reading
			// wifiOnRadioButton instead of sender gives the same result on either call.
			bool on = wifiOnRadioButton.Checked;
			wifiPanel.Enabled = on;
			ssidLabel.Enabled = on;
			ssidComboBox.Enabled = on;
			passwordLabel.Enabled = on;
			passwordTextBox.Enabled = on;
			confirmPasswordLabel.Enabled = on;
			confirmPasswordTextBox.Enabled = on;
			wifiScanButton.Enabled = on;
			ThisUtils.SetRadioBoxImage(wifiOnRadioButton, "button_on");
			ThisUtils.SetRadioBoxImage(wifiOffRadioButton, "button_off");
		}

		private void wifiScanButton_Click(object sender, EventArgs e)
		{
			// Waits up to 4000 ms, pumping messages so that scan notifications can fill the list,
			// then drops the list down.
			ScanWifi(4000);
		}

		#region Data

		private bool _wifiOn = false;
		private string _ssid = string.Empty;
		/// <summary>
		/// Nothing in this panel reads the password from the printer, so UpdateUI writes an empty
		/// string into both password boxes until GetUIData has stored one.
		/// </summary>
		private string _password = string.Empty;
		/// <summary>
		/// Shared by ScanWifi, which starts scans, and the notification handler, which finds the
		/// reporting interface by GUID.
		/// </summary>
		private WlanClient _wlanClient = new WlanClient();
		private PrinterOperatorModeEnum _operatorMode = PrinterOperatorModeEnum.None;

		#endregion


		#region Abstract implementation

		public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
		{
			props.SetProperty("NoApplyButton", true);
		}

		public override IList<PrinterJob> PrepareRetrieveDataJobList()
		{
			List<PrinterJob> jobs = new List<PrinterJob>();

			PrinterJob job;
			// Queued only when the printer supports the feature; otherwise _operatorMode stays
			// None.
			if (_printer.IsFeatureSupported(PrinterFeatureEnum.OperatorMode))
			{
				job = new PrinterJob(PrinterJobTypeEnum.GetOperatorMode, null);
				job.JobCompletedEvent += GetOperatorModeJob_JobCompletedEvent;
				jobs.Add(job);
			}

			job = new PrinterJob(PrinterJobTypeEnum.GetNetIFType, null);
			job.JobCompletedEvent += GetNetIFTypeJob_JobCompletedEvent;
			jobs.Add(job);

			job = new PrinterJob(PrinterJobTypeEnum.GetWifiSSID, null);
			job.JobCompletedEvent += GetWifiSSIDJob_JobCompletedEvent;
			jobs.Add(job);

			return jobs;
		}

		public override IList<PrinterJob> PrepareApplyDataJobList()
		{
			List<PrinterJob> jobs = new List<PrinterJob>();
			PrinterJob job;

			// For Wi-Fi, the SSID and password jobs are queued before the interface switch. For
			// Ethernet, only SetNetIFType with "ETH" is sent and the printer's SSID is left as it
			// is.
			if (_wifiOn)
			{
				job = new PrinterJob(PrinterJobTypeEnum.SetWifiSSID, _ssid);
				jobs.Add(job);

				job = new PrinterJob(PrinterJobTypeEnum.SetWifiPassword, _password);
				jobs.Add(job);
			}

			string connectionType = _wifiOn ? "WIFI" : "ETH";
			job = new PrinterJob(PrinterJobTypeEnum.SetNetIFType, connectionType);
			jobs.Add(job);

			Cursor = Cursors.WaitCursor;
			return jobs;
		}

		/// <summary>
		/// Each failed check throws, after choosing a control to focus. An empty message means the
		/// operator declined a prompt, so no error box is shown. Example: SSID "Lab" is not in the
		/// scanned list and the operator answers no, so the combo box gets focus and the method
		/// returns false silently. The fields are overwritten as the checks run, even when false is
		/// returned.
		/// </summary>
		public override bool GetUIData(bool prompt)
		{
			Control focus = null;
			try
			{
				_wifiOn = wifiOnRadioButton.Checked;
				if (_wifiOn)
				{
					// SSID
					_ssid = ssidComboBox.Text;
					if (string.IsNullOrEmpty(_ssid))
					{
						focus = ssidComboBox;
						throw new Exception("OPERATOR_ERROR_SSIDBLANK");
					}

					if (ssidComboBox.Items.IndexOf(_ssid) < 0)
					{
						// The SSID is not in the list. 
						// Ask the operator if he is sure about putting in a new ssid.
						if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("OPERATOR_WARNING_SSIDNOTFOUND", _ssid), true))
						{
							focus = ssidComboBox;
							throw new Exception(string.Empty);
						}
					}

					// Password
					_password = passwordTextBox.Text;
					// The match check runs before the blank check, so an empty password with a
					// non-empty confirmation is reported as a mismatch.
					if (confirmPasswordTextBox.Text != _password)
					{
						focus = passwordTextBox;
						throw new Exception(ThisUtils.GetResourceString("OPERATOR_ERROR_WIFIPWDNOTMATCH"));
					}

					// An empty password is accepted if the operator confirms it.
					if (string.IsNullOrEmpty(_password))
					{
						focus = confirmPasswordTextBox;
						if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("OPERATOR_ERROR_WIFIPWDBLANK"), true))
						{
							// The password is blank
							// ask for confirmation. if the operator insists, the empty password is okay.
							focus = passwordTextBox;
							throw new Exception(string.Empty);
						}
					}
				}

				// Let the operator double check the change
				string key = _wifiOn ? "OPERATOR_WARNING_WIFION" : "OPERATOR_WARNING_WIFIOFF";
				// This final confirmation is asked for both Wi-Fi and Ethernet. Declining returns
				// false even when every field is valid.
				if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString(key), true))
				{
					throw new Exception(string.Empty);
				}

				return true;
			}
			catch (Exception exc)
			{
				if (focus != null && focus.CanFocus)
				{
					focus.Focus();
				}
				// When prompt is false, only the error box is suppressed; the yes/no prompts above
				// are still shown.
				if (prompt && !string.IsNullOrEmpty(exc.Message))
				{
					GeneralUtility.ShowError(this, exc.Message);
				}
			}

			return false;
		}

		public override void ShowResult()
		{
			// Chooses the reboot warning from _wifiOn as set by the last GetUIData.
			string resultCode = ThisUtils.GetResourceString(_wifiOn ? "OPERATOR_WARNING_WIFIREBOOT" : "OPERATOR_WARNING_ETHERNETREBOOT");
			GeneralUtility.ShowWarning(this, resultCode);
		}

		#endregion



		#region Handle Events
		private void GetOperatorModeJob_JobCompletedEvent(object sender, EventArgs e)
		{
			// Job events may fire off the UI thread, so Invoke re-enters synchronously on it. The
			// handler then unsubscribes so it runs once per job.
			if (InvokeRequired)
			{
				Invoke(new EventHandler(GetOperatorModeJob_JobCompletedEvent), sender, e);
			}
			else
			{
				PrinterJob job = sender as PrinterJob;
				if (job != null)
				{
					job.JobCompletedEvent -= GetOperatorModeJob_JobCompletedEvent;
					if (job.Succeeded)
					{
						string id = job.PrinterConnection.Printer.Id;
						_operatorMode = (PrinterOperatorModeEnum)job.Output;
					}
				}
			}
		}


		private void GetNetIFTypeJob_JobCompletedEvent(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new EventHandler(GetNetIFTypeJob_JobCompletedEvent), sender, e);
			}
			else
			{
				PrinterJob job = sender as PrinterJob;
				if (job != null)
				{
					job.JobCompletedEvent -= GetNetIFTypeJob_JobCompletedEvent;

					if (job.Succeeded)
					{
						try
						{
							// Any output other than "WIFI", compared case-insensitively, means
							// Ethernet: "wifi" gives true, "ETH" gives false. A non-string output
							// makes output null, and the NullReferenceException is shown together
							// with the raw output.
							string output = job.Output as string;
							if (output.Equals(@"WIFI", StringComparison.OrdinalIgnoreCase)) _wifiOn = true;
							else _wifiOn = false;
						}
						catch (Exception exc)
						{
							GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", exc.Message, job.Output));
						}

						// Still runs after a caught error, with _wifiOn unchanged.
						UpdateUI();
					}
				}
			}
		}

		private void GetWifiSSIDJob_JobCompletedEvent(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new EventHandler(GetWifiSSIDJob_JobCompletedEvent), sender, e);
			}
			else
			{
				PrinterJob job = sender as PrinterJob;
				if (job != null)
				{
					job.JobCompletedEvent -= GetWifiSSIDJob_JobCompletedEvent;

					if (job.Succeeded)
					{
						try
						{
							// "as" does not throw; output that is not a string leaves _ssid null.
							_ssid = job.Output as string;
						}
						catch (Exception exc)
						{
							GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", exc.Message, job.Output));
						}

						UpdateUI();
					}
				}
			}
		}

		#endregion


		private void UpdateUI()
		{
			// Setting Checked raises CheckedChanged only when the value changes, so the handler is
			// called explicitly to refresh the enabled states anyway.
			if (_wifiOn) wifiOnRadioButton.Checked = true; else wifiOffRadioButton.Checked = true;
			wifiOnOffRadioButton_CheckedChanged(null, null);

			// Overwrites whatever the operator had typed with the stored values.
			ssidComboBox.Text = _ssid;
			passwordTextBox.Text = _password;
			confirmPasswordTextBox.Text = _password;
		}

		private void ScanWifi(int timeout)
		{
			// Keeps the typed SSID across Items.Clear and repaints before the blocking wait below.
			string originalSsid = ssidComboBox.Text;
			ssidComboBox.Items.Clear();
			ssidComboBox.Text = originalSsid;
			ssidComboBox.Update();
			Update();

			try
			{
				Cursor = Cursors.WaitCursor;

				Stopwatch sw = new Stopwatch();
				sw.Start();

				foreach (WlanClient.WlanInterface wlanInterface in _wlanClient.Interfaces)
				{
					// Removing before adding keeps one subscription per interface across repeated
					// scans.
					wlanInterface.WlanNotification -= wlanInterface_WlanNotification;
					wlanInterface.WlanNotification += wlanInterface_WlanNotification;
					wlanInterface.Scan();
				}

				// Blocks on the UI thread but pumps messages, so notifications queued with
				// BeginInvoke are handled during the wait. A 4000 ms timeout with 200 ms sleeps
				// gives about 20 passes.
				while (timeout > 0 && sw.ElapsedMilliseconds < timeout)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(200);
				}

				sw.Stop();

				if (timeout > 0) ssidComboBox.DroppedDown = true;
			}
			catch (Exception exc)
			{
				GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATOR_ERROR_SCANWIFI", exc.Message));
				Host.ForceLogRunningStatus(exc.ToString(), true);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}


		private delegate void WlanNotificationDelegate(NativeWifi.Wlan.WlanNotificationData notifyData);

		private static string GetStringForSSID(NativeWifi.Wlan.Dot11Ssid ssid)
		{
			// Decodes only the first SSIDLength bytes as ASCII; bytes outside ASCII become '?'.
			return System.Text.Encoding.ASCII.GetString(ssid.SSID, 0, (int)ssid.SSIDLength);
		}

		private void wlanInterface_WlanNotification(NativeWifi.Wlan.WlanNotificationData notifyData)
		{
			if (InvokeRequired)
			{
				// BeginInvoke returns at once, so the native notification thread does not wait for
				// the UI.
				BeginInvoke(new WlanNotificationDelegate(wlanInterface_WlanNotification), notifyData);
			}
			else
			{
				// Only ACM notifications from an interface owned by _wlanClient are handled; the
				// rest are ignored.
				if (notifyData.notificationSource == NativeWifi.Wlan.WlanNotificationSource.ACM)
				{
					// Get the Wifi interface
					WlanClient.WlanInterface wlanInterface = null;
					foreach (WlanClient.WlanInterface iface in _wlanClient.Interfaces)
					{
						if (iface.InterfaceGuid == notifyData.interfaceGuid)
						{
							wlanInterface = iface;
							break;
						}
					}

					if (wlanInterface == null) return;

					switch ((NativeWifi.Wlan.WlanNotificationCodeAcm)notifyData.notificationCode)
					{
					case NativeWifi.Wlan.WlanNotificationCodeAcm.ScanComplete:
						string[] ssids = GetSSIDListFromWLanInterface(wlanInterface);
						foreach (string ssid in ssids)
						{
							// IndexOf compares case-sensitively, although the list from
							// GetSSIDListFromWLanInterface is already deduplicated without regard
							// to case. The combo box is Sorted, so added names are kept in order.
							if (ssidComboBox.Items.IndexOf(ssid) < 0)
							{
								ssidComboBox.Items.Add(ssid);
							}
						}
						ssidComboBox.SelectedItem = ssidComboBox.Text;
						break;

					case NativeWifi.Wlan.WlanNotificationCodeAcm.ScanFail:
					default:
						break;
					}
				}
			}
		}

		/// <summary>
		/// Removes duplicates case-insensitively, keeping the first spelling seen: "Lab", "LAB",
		/// "Shop" gives ["Lab", "Shop"]. On an exception it shows the error and returns the names
		/// collected so far.
		/// </summary>
		private string[] GetSSIDListFromWLanInterface(WlanClient.WlanInterface wlanInterface)
		{
			List<string> ssids = new List<string>();
			try
			{
				string ssid;
				bool exist = false;
				NativeWifi.Wlan.WlanAvailableNetwork[] networks = wlanInterface.GetAvailableNetworkList((NativeWifi.Wlan.WlanGetAvailableNetworkFlags)0);
				foreach (NativeWifi.Wlan.WlanAvailableNetwork network in networks)
				{
					ssid = GetStringForSSID(network.dot11Ssid);
					exist = false;
					foreach (string exSsid in ssids)
					{
						if (ssid.Equals(exSsid, StringComparison.OrdinalIgnoreCase))
						{
							exist = true;
							break;
						}
					}
					if (!exist)
					{
						ssids.Add(ssid);
					}
				}
			}
			catch (Exception e)
			{
				GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATOR_ERROR_SCANWIFI", e.Message));
			}

			return ssids.ToArray();
		}

		#region Designer

		private Label wifiLabel;
		private PictureBox titlePictureBox;
		private RadioButton wifiOnRadioButton;
		private RadioButton wifiOffRadioButton;
		private Label passwordLabel;
		private Panel wifiPanel;
		private Label ssidLabel;
		private Button wifiScanButton;
		private ComboBox ssidComboBox;
		private TextBox passwordTextBox;
		private TextBox confirmPasswordTextBox;
		private Label confirmPasswordLabel;
		private IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Off is checked by default, and both radio buttons share one CheckedChanged handler.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(PrinterSetting_NetIFType));
			this.wifiLabel = new Label();
			this.titlePictureBox = new PictureBox();
			this.wifiOnRadioButton = new RadioButton();
			this.wifiOffRadioButton = new RadioButton();
			this.passwordLabel = new Label();
			this.wifiPanel = new Panel();
			this.confirmPasswordTextBox = new TextBox();
			this.confirmPasswordLabel = new Label();
			this.passwordTextBox = new TextBox();
			this.wifiScanButton = new Button();
			this.ssidComboBox = new ComboBox();
			this.ssidLabel = new Label();
			((ISupportInitialize)(this.titlePictureBox)).BeginInit();
			this.wifiPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// wifiLabel
			// 
			resources.ApplyResources(this.wifiLabel, "wifiLabel");
			this.wifiLabel.Name = "wifiLabel";
			// 
			// titlePictureBox
			// 
			this.titlePictureBox.Image = Properties.Resources.settingicon_netiftype;
			resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
			this.titlePictureBox.Name = "titlePictureBox";
			this.titlePictureBox.TabStop = false;
			// 
			// wifiOnRadioButton
			// 
			resources.ApplyResources(this.wifiOnRadioButton, "wifiOnRadioButton");
			this.wifiOnRadioButton.Image = Properties.Resources.button_on_off;
			this.wifiOnRadioButton.Name = "wifiOnRadioButton";
			this.wifiOnRadioButton.UseVisualStyleBackColor = true;
			this.wifiOnRadioButton.CheckedChanged += new EventHandler(this.wifiOnOffRadioButton_CheckedChanged);
			// 
			// wifiOffRadioButton
			// 
			resources.ApplyResources(this.wifiOffRadioButton, "wifiOffRadioButton");
			this.wifiOffRadioButton.Checked = true;
			this.wifiOffRadioButton.Image = Properties.Resources.button_off_off;
			this.wifiOffRadioButton.Name = "wifiOffRadioButton";
			this.wifiOffRadioButton.TabStop = true;
			this.wifiOffRadioButton.UseVisualStyleBackColor = true;
			this.wifiOffRadioButton.CheckedChanged += new EventHandler(this.wifiOnOffRadioButton_CheckedChanged);
			// 
			// passwordLabel
			// 
			resources.ApplyResources(this.passwordLabel, "passwordLabel");
			this.passwordLabel.Name = "passwordLabel";
			// 
			// wifiPanel
			// 
			this.wifiPanel.Controls.Add(this.confirmPasswordTextBox);
			this.wifiPanel.Controls.Add(this.confirmPasswordLabel);
			this.wifiPanel.Controls.Add(this.passwordTextBox);
			this.wifiPanel.Controls.Add(this.wifiScanButton);
			this.wifiPanel.Controls.Add(this.ssidComboBox);
			this.wifiPanel.Controls.Add(this.ssidLabel);
			this.wifiPanel.Controls.Add(this.passwordLabel);
			resources.ApplyResources(this.wifiPanel, "wifiPanel");
			this.wifiPanel.Name = "wifiPanel";
			// 
			// confirmPasswordTextBox
			// 
			resources.ApplyResources(this.confirmPasswordTextBox, "confirmPasswordTextBox");
			this.confirmPasswordTextBox.Name = "confirmPasswordTextBox";
			// 
			// confirmPasswordLabel
			// 
			resources.ApplyResources(this.confirmPasswordLabel, "confirmPasswordLabel");
			this.confirmPasswordLabel.Name = "confirmPasswordLabel";
			// 
			// passwordTextBox
			// 
			resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
			this.passwordTextBox.Name = "passwordTextBox";
			// 
			// wifiScanButton
			// 
			this.wifiScanButton.Image = Properties.Resources.button_wifi_scan;
			resources.ApplyResources(this.wifiScanButton, "wifiScanButton");
			this.wifiScanButton.Name = "wifiScanButton";
			this.wifiScanButton.UseVisualStyleBackColor = true;
			this.wifiScanButton.Click += new EventHandler(this.wifiScanButton_Click);
			// 
			// ssidComboBox
			// 
			resources.ApplyResources(this.ssidComboBox, "ssidComboBox");
			this.ssidComboBox.FormattingEnabled = true;
			this.ssidComboBox.Name = "ssidComboBox";
			this.ssidComboBox.Sorted = true;
			// 
			// ssidLabel
			// 
			resources.ApplyResources(this.ssidLabel, "ssidLabel");
			this.ssidLabel.Name = "ssidLabel";
			// 
			// PrinterSetting_NetIFType
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.wifiPanel);
			this.Controls.Add(this.wifiOffRadioButton);
			this.Controls.Add(this.wifiOnRadioButton);
			this.Controls.Add(this.titlePictureBox);
			this.Controls.Add(this.wifiLabel);
			this.Name = "PrinterSetting_NetIFType";
			this.ShowIcon = false;
			this.Load += new EventHandler(this.PrinterSetting_NetIFType_Load);
			this.Shown += new EventHandler(this.PrinterSetting_NetIFType_Shown);
			((ISupportInitialize)(this.titlePictureBox)).EndInit();
			this.wifiPanel.ResumeLayout(false);
			this.wifiPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
