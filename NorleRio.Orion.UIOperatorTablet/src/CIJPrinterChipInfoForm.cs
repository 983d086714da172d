/*
 * Shows a fixed dialog with chip data for up to three consumables, ink, make-up and filter, each
 * on its own tab, read from a property list passed in through Initialize. Initialize must be
 * called before the form loads: the Load handler calls UpdateUIData, which reads _chipInfo at once
 * and would throw on a null list. Small helpers look up a named property, format it as a date, a
 * percentage or a resource-formatted time, and blank the label when the value is missing. The ink
 * and make-up tabs are removed when their model property is empty, while the filter tab always
 * stays.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using NorleRio.Orion.UI;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
	/// <summary>
	/// A CIJ (JP) form showing the various info items from this printer's chips.
	/// </summary>
	public class CIJPrinterChipInfoForm : OrionFormBase
	{
		#region Vars

		private System.Windows.Forms.TabControl infoTabControl;
		private System.Windows.Forms.TabPage inkTabPage;
		private System.Windows.Forms.TabPage makeUpTabPage;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.TabPage filterTabPage;
		private System.Windows.Forms.Label inkCycleTimeLeftDataLabel;
		private System.Windows.Forms.Label inkCycleTimeLeftLabel;
		private System.Windows.Forms.Label inkLeftDataLabel;
		private System.Windows.Forms.Label inkLeftLabel;
		private System.Windows.Forms.Label inkExpiryDateDataLabel;
		private System.Windows.Forms.Label inkExpiryDateLabel;
		private System.Windows.Forms.Label inkProdDateDataLabel;
		private System.Windows.Forms.Label inkProdDateLabel;
		private System.Windows.Forms.Label inkModelDataLabel;
		private System.Windows.Forms.Label inkModelLabel;
		private System.Windows.Forms.Label makeUpCycleTimeLeftDataLabel;
		private System.Windows.Forms.Label makeUpCycleTimeLeftLabel;
		private System.Windows.Forms.Label makeUpLeftDataLabel;
		private System.Windows.Forms.Label makeUpLeftLabel;
		private System.Windows.Forms.Label makeUpExpiryDateDataLabel;
		private System.Windows.Forms.Label makeUpExpiryDateLabel;
		private System.Windows.Forms.Label makeUpProdDateDataLabel;
		private System.Windows.Forms.Label makeUpProdDateLabel;
		private System.Windows.Forms.Label makeUpModelDataLabel;
		private System.Windows.Forms.Label makeUpModelLabel;
		private System.Windows.Forms.Label filterCycleTimeLeftDataLabel;
		private System.Windows.Forms.Label filterCycleTimeLeftLabel;
		private System.Windows.Forms.Label filterMaxCycleTimeDataLabel;
		private System.Windows.Forms.Label filterMaxCycleTimeLabel;
		private System.Windows.Forms.Label filterExpiryDateDataLabel;
		private System.Windows.Forms.Label filterExpiryDateLabel;
		private System.Windows.Forms.Label filterProdDateDataLabel;
		private System.Windows.Forms.Label filterProdDateLabel;
		private System.Windows.Forms.Label filterModelDataLabel;
		private System.Windows.Forms.Label filterModelLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private PrinterModel _printer = null;
		/// <summary>
		/// Supplies every value this form displays and is set only by Initialize, so it must be
		/// assigned before the Load event fires.
		/// </summary>
		private PropertyList _chipInfo = null;

		#endregion // Vars

		#region Constructor

		/// <summary>
		/// Initializes a new CIJPrinterChipInfoForm.
		/// </summary>
		public CIJPrinterChipInfoForm()
		{
			// Builds the tabs and labels from resources and hooks Load to the handler that fills
			// them in.
			InitializeComponent();
		}


		/// <summary>
		/// Initializes this form. Ideally, call this right after the form has
		/// been constructed.
		/// </summary>
		public void Initialize(PrinterModel printer, PropertyList printerInfo)
		{
			_printer = printer;
			_chipInfo = printerInfo;
		}
		#endregion // Constructor

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion // Dispose

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CIJPrinterChipInfoForm));
			this.infoTabControl = new System.Windows.Forms.TabControl();
			this.inkTabPage = new System.Windows.Forms.TabPage();
			this.inkCycleTimeLeftDataLabel = new System.Windows.Forms.Label();
			this.inkCycleTimeLeftLabel = new System.Windows.Forms.Label();
			this.inkLeftDataLabel = new System.Windows.Forms.Label();
			this.inkLeftLabel = new System.Windows.Forms.Label();
			this.inkExpiryDateDataLabel = new System.Windows.Forms.Label();
			this.inkExpiryDateLabel = new System.Windows.Forms.Label();
			this.inkProdDateDataLabel = new System.Windows.Forms.Label();
			this.inkProdDateLabel = new System.Windows.Forms.Label();
			this.inkModelDataLabel = new System.Windows.Forms.Label();
			this.inkModelLabel = new System.Windows.Forms.Label();
			this.makeUpTabPage = new System.Windows.Forms.TabPage();
			this.makeUpCycleTimeLeftDataLabel = new System.Windows.Forms.Label();
			this.makeUpCycleTimeLeftLabel = new System.Windows.Forms.Label();
			this.makeUpLeftDataLabel = new System.Windows.Forms.Label();
			this.makeUpLeftLabel = new System.Windows.Forms.Label();
			this.makeUpExpiryDateDataLabel = new System.Windows.Forms.Label();
			this.makeUpExpiryDateLabel = new System.Windows.Forms.Label();
			this.makeUpProdDateDataLabel = new System.Windows.Forms.Label();
			this.makeUpProdDateLabel = new System.Windows.Forms.Label();
			this.makeUpModelDataLabel = new System.Windows.Forms.Label();
			this.makeUpModelLabel = new System.Windows.Forms.Label();
			this.filterTabPage = new System.Windows.Forms.TabPage();
			this.filterCycleTimeLeftDataLabel = new System.Windows.Forms.Label();
			this.filterCycleTimeLeftLabel = new System.Windows.Forms.Label();
			this.filterMaxCycleTimeDataLabel = new System.Windows.Forms.Label();
			this.filterMaxCycleTimeLabel = new System.Windows.Forms.Label();
			this.filterExpiryDateDataLabel = new System.Windows.Forms.Label();
			this.filterExpiryDateLabel = new System.Windows.Forms.Label();
			this.filterProdDateDataLabel = new System.Windows.Forms.Label();
			this.filterProdDateLabel = new System.Windows.Forms.Label();
			this.filterModelDataLabel = new System.Windows.Forms.Label();
			this.filterModelLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.infoTabControl.SuspendLayout();
			this.inkTabPage.SuspendLayout();
			this.makeUpTabPage.SuspendLayout();
			this.filterTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// infoTabControl
			// 
			this.infoTabControl.Controls.Add(this.inkTabPage);
			this.infoTabControl.Controls.Add(this.makeUpTabPage);
			this.infoTabControl.Controls.Add(this.filterTabPage);
			resources.ApplyResources(this.infoTabControl, "infoTabControl");
			this.infoTabControl.Name = "infoTabControl";
			this.infoTabControl.SelectedIndex = 0;
			// 
			// inkTabPage
			// 
			this.inkTabPage.Controls.Add(this.inkCycleTimeLeftDataLabel);
			this.inkTabPage.Controls.Add(this.inkCycleTimeLeftLabel);
			this.inkTabPage.Controls.Add(this.inkLeftDataLabel);
			this.inkTabPage.Controls.Add(this.inkLeftLabel);
			this.inkTabPage.Controls.Add(this.inkExpiryDateDataLabel);
			this.inkTabPage.Controls.Add(this.inkExpiryDateLabel);
			this.inkTabPage.Controls.Add(this.inkProdDateDataLabel);
			this.inkTabPage.Controls.Add(this.inkProdDateLabel);
			this.inkTabPage.Controls.Add(this.inkModelDataLabel);
			this.inkTabPage.Controls.Add(this.inkModelLabel);
			resources.ApplyResources(this.inkTabPage, "inkTabPage");
			this.inkTabPage.Name = "inkTabPage";
			this.inkTabPage.UseVisualStyleBackColor = true;
			// 
			// inkCycleTimeLeftDataLabel
			// 
			resources.ApplyResources(this.inkCycleTimeLeftDataLabel, "inkCycleTimeLeftDataLabel");
			this.inkCycleTimeLeftDataLabel.Name = "inkCycleTimeLeftDataLabel";
			// 
			// inkCycleTimeLeftLabel
			// 
			resources.ApplyResources(this.inkCycleTimeLeftLabel, "inkCycleTimeLeftLabel");
			this.inkCycleTimeLeftLabel.Name = "inkCycleTimeLeftLabel";
			// 
			// inkLeftDataLabel
			// 
			resources.ApplyResources(this.inkLeftDataLabel, "inkLeftDataLabel");
			this.inkLeftDataLabel.Name = "inkLeftDataLabel";
			// 
			// inkLeftLabel
			// 
			resources.ApplyResources(this.inkLeftLabel, "inkLeftLabel");
			this.inkLeftLabel.Name = "inkLeftLabel";
			// 
			// inkExpiryDateDataLabel
			// 
			resources.ApplyResources(this.inkExpiryDateDataLabel, "inkExpiryDateDataLabel");
			this.inkExpiryDateDataLabel.Name = "inkExpiryDateDataLabel";
			// 
			// inkExpiryDateLabel
			// 
			resources.ApplyResources(this.inkExpiryDateLabel, "inkExpiryDateLabel");
			this.inkExpiryDateLabel.Name = "inkExpiryDateLabel";
			// 
			// inkProdDateDataLabel
			// 
			resources.ApplyResources(this.inkProdDateDataLabel, "inkProdDateDataLabel");
			this.inkProdDateDataLabel.Name = "inkProdDateDataLabel";
			// 
			// inkProdDateLabel
			// 
			resources.ApplyResources(this.inkProdDateLabel, "inkProdDateLabel");
			this.inkProdDateLabel.Name = "inkProdDateLabel";
			// 
			// inkModelDataLabel
			// 
			resources.ApplyResources(this.inkModelDataLabel, "inkModelDataLabel");
			this.inkModelDataLabel.Name = "inkModelDataLabel";
			// 
			// inkModelLabel
			// 
			resources.ApplyResources(this.inkModelLabel, "inkModelLabel");
			this.inkModelLabel.Name = "inkModelLabel";
			// 
			// makeUpTabPage
			// 
			this.makeUpTabPage.Controls.Add(this.makeUpCycleTimeLeftDataLabel);
			this.makeUpTabPage.Controls.Add(this.makeUpCycleTimeLeftLabel);
			this.makeUpTabPage.Controls.Add(this.makeUpLeftDataLabel);
			this.makeUpTabPage.Controls.Add(this.makeUpLeftLabel);
			this.makeUpTabPage.Controls.Add(this.makeUpExpiryDateDataLabel);
			this.makeUpTabPage.Controls.Add(this.makeUpExpiryDateLabel);
			this.makeUpTabPage.Controls.Add(this.makeUpProdDateDataLabel);
			this.makeUpTabPage.Controls.Add(this.makeUpProdDateLabel);
			this.makeUpTabPage.Controls.Add(this.makeUpModelDataLabel);
			this.makeUpTabPage.Controls.Add(this.makeUpModelLabel);
			resources.ApplyResources(this.makeUpTabPage, "makeUpTabPage");
			this.makeUpTabPage.Name = "makeUpTabPage";
			this.makeUpTabPage.UseVisualStyleBackColor = true;
			// 
			// makeUpCycleTimeLeftDataLabel
			// 
			resources.ApplyResources(this.makeUpCycleTimeLeftDataLabel, "makeUpCycleTimeLeftDataLabel");
			this.makeUpCycleTimeLeftDataLabel.Name = "makeUpCycleTimeLeftDataLabel";
			// 
			// makeUpCycleTimeLeftLabel
			// 
			resources.ApplyResources(this.makeUpCycleTimeLeftLabel, "makeUpCycleTimeLeftLabel");
			this.makeUpCycleTimeLeftLabel.Name = "makeUpCycleTimeLeftLabel";
			// 
			// makeUpLeftDataLabel
			// 
			resources.ApplyResources(this.makeUpLeftDataLabel, "makeUpLeftDataLabel");
			this.makeUpLeftDataLabel.Name = "makeUpLeftDataLabel";
			// 
			// makeUpLeftLabel
			// 
			resources.ApplyResources(this.makeUpLeftLabel, "makeUpLeftLabel");
			this.makeUpLeftLabel.Name = "makeUpLeftLabel";
			// 
			// makeUpExpiryDateDataLabel
			// 
			resources.ApplyResources(this.makeUpExpiryDateDataLabel, "makeUpExpiryDateDataLabel");
			this.makeUpExpiryDateDataLabel.Name = "makeUpExpiryDateDataLabel";
			// 
			// makeUpExpiryDateLabel
			// 
			resources.ApplyResources(this.makeUpExpiryDateLabel, "makeUpExpiryDateLabel");
			this.makeUpExpiryDateLabel.Name = "makeUpExpiryDateLabel";
			// 
			// makeUpProdDateDataLabel
			// 
			resources.ApplyResources(this.makeUpProdDateDataLabel, "makeUpProdDateDataLabel");
			this.makeUpProdDateDataLabel.Name = "makeUpProdDateDataLabel";
			// 
			// makeUpProdDateLabel
			// 
			resources.ApplyResources(this.makeUpProdDateLabel, "makeUpProdDateLabel");
			this.makeUpProdDateLabel.Name = "makeUpProdDateLabel";
			// 
			// makeUpModelDataLabel
			// 
			resources.ApplyResources(this.makeUpModelDataLabel, "makeUpModelDataLabel");
			this.makeUpModelDataLabel.Name = "makeUpModelDataLabel";
			// 
			// makeUpModelLabel
			// 
			resources.ApplyResources(this.makeUpModelLabel, "makeUpModelLabel");
			this.makeUpModelLabel.Name = "makeUpModelLabel";
			// 
			// filterTabPage
			// 
			this.filterTabPage.Controls.Add(this.filterCycleTimeLeftDataLabel);
			this.filterTabPage.Controls.Add(this.filterCycleTimeLeftLabel);
			this.filterTabPage.Controls.Add(this.filterMaxCycleTimeDataLabel);
			this.filterTabPage.Controls.Add(this.filterMaxCycleTimeLabel);
			this.filterTabPage.Controls.Add(this.filterExpiryDateDataLabel);
			this.filterTabPage.Controls.Add(this.filterExpiryDateLabel);
			this.filterTabPage.Controls.Add(this.filterProdDateDataLabel);
			this.filterTabPage.Controls.Add(this.filterProdDateLabel);
			this.filterTabPage.Controls.Add(this.filterModelDataLabel);
			this.filterTabPage.Controls.Add(this.filterModelLabel);
			resources.ApplyResources(this.filterTabPage, "filterTabPage");
			this.filterTabPage.Name = "filterTabPage";
			this.filterTabPage.UseVisualStyleBackColor = true;
			// 
			// filterCycleTimeLeftDataLabel
			// 
			resources.ApplyResources(this.filterCycleTimeLeftDataLabel, "filterCycleTimeLeftDataLabel");
			this.filterCycleTimeLeftDataLabel.Name = "filterCycleTimeLeftDataLabel";
			// 
			// filterCycleTimeLeftLabel
			// 
			resources.ApplyResources(this.filterCycleTimeLeftLabel, "filterCycleTimeLeftLabel");
			this.filterCycleTimeLeftLabel.Name = "filterCycleTimeLeftLabel";
			// 
			// filterMaxCycleTimeDataLabel
			// 
			resources.ApplyResources(this.filterMaxCycleTimeDataLabel, "filterMaxCycleTimeDataLabel");
			this.filterMaxCycleTimeDataLabel.Name = "filterMaxCycleTimeDataLabel";
			// 
			// filterMaxCycleTimeLabel
			// 
			resources.ApplyResources(this.filterMaxCycleTimeLabel, "filterMaxCycleTimeLabel");
			this.filterMaxCycleTimeLabel.Name = "filterMaxCycleTimeLabel";
			// 
			// filterExpiryDateDataLabel
			// 
			resources.ApplyResources(this.filterExpiryDateDataLabel, "filterExpiryDateDataLabel");
			this.filterExpiryDateDataLabel.Name = "filterExpiryDateDataLabel";
			// 
			// filterExpiryDateLabel
			// 
			resources.ApplyResources(this.filterExpiryDateLabel, "filterExpiryDateLabel");
			this.filterExpiryDateLabel.Name = "filterExpiryDateLabel";
			// 
			// filterProdDateDataLabel
			// 
			resources.ApplyResources(this.filterProdDateDataLabel, "filterProdDateDataLabel");
			this.filterProdDateDataLabel.Name = "filterProdDateDataLabel";
			// 
			// filterProdDateLabel
			// 
			resources.ApplyResources(this.filterProdDateLabel, "filterProdDateLabel");
			this.filterProdDateLabel.Name = "filterProdDateLabel";
			// 
			// filterModelDataLabel
			// 
			resources.ApplyResources(this.filterModelDataLabel, "filterModelDataLabel");
			this.filterModelDataLabel.Name = "filterModelDataLabel";
			// 
			// filterModelLabel
			// 
			resources.ApplyResources(this.filterModelLabel, "filterModelLabel");
			this.filterModelLabel.Name = "filterModelLabel";
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			// 
			// CIJPrinterChipInfoForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.infoTabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CIJPrinterChipInfoForm";
			this.Load += new System.EventHandler(this.CIJPrinterChipInfoForm_Load);
			this.infoTabControl.ResumeLayout(false);
			this.inkTabPage.ResumeLayout(false);
			this.makeUpTabPage.ResumeLayout(false);
			this.filterTabPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion // Windows Form Designer generated code

		#region Event Handlers

		private void CIJPrinterChipInfoForm_Load(object sender, EventArgs e)
		{
			// Filling the labels on Load removes the tabs that have no data before the form is
			// first shown.
			UpdateUIData();
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#endregion // Event Handlers

		#region Update UI Data

		/// <summary>
		/// Updates the specified data label with the specified data.
		/// </summary>
		private void UpdateUIData_SetLabelData(Label label, string itemName, string formatName)
		{
			// A missing property comes back as an empty string, which leaves the label blank
			// instead of showing a half-formatted string.
			string val = _chipInfo.GetProperty(itemName, string.Empty);
			if (string.IsNullOrEmpty(val))
				label.Text = string.Empty;
			else
				label.Text = string.Format(ThisUtils.GetResourceString(formatName, val));
		}

		private void UpdateUIData_SetLevelPercentage(Label label, string itemName, string totalName)
		{
			// A default of -1 marks a missing level, and the check below then blanks the label.
			double level = _chipInfo.GetDoubleProperty(itemName, -1);
			// Set default to 950, so we have a more granular picture. 1000 default is too course (since
			// 50 ml > 5% can be consumed between some prints).
			double total = _chipInfo.GetDoubleProperty(totalName, 950);
			// With the default total, a level of 475 gives 475*100/950 = 50, shown as "50%". A
			// level of 1000 gives 105 after rounding and is capped at 100. A total of zero or less
			// blanks the label, which also avoids dividing by zero.
			if (level >= 0 && total > 0)
			{
				int val = (int)Math.Round((level * 100) / total, 0);
				if (val > 100)
					val = 100;
				label.Text = val.ToString() + "%";
			}
			else
			{
				label.Text = string.Empty;
			}
		}

		private void UpdateUIData_SetDate(Label label, string itemName)
		{
			string val = _chipInfo.GetProperty(itemName, string.Empty);
			// Values shorter than eight characters are shown unchanged. Longer ones are split into
			// a four-character part and two two-character parts joined by slashes, and anything
			// past the eighth character is dropped.
			if (string.IsNullOrEmpty(val) || val.Length < 8)
				label.Text = val;
			else
				label.Text = string.Format("{0}/{1}/{2}", val.Substring(0, 4), val.Substring(4, 2), val.Substring(6, 2));
		}

		private void UpdateUIData_SetCycleTimeLeft(Label label, string cycleTimeItem, string totalCycleTimeItem)
		{
			// A default of -1 marks a value that is absent or not a number. In that case the raw
			// text is shown instead, or "?" if the property is absent.
			long currentRemainders = _chipInfo.GetLongProperty(cycleTimeItem, -1);
			if (currentRemainders >= 0)
			{
				label.Text = ThisUtils.GetResourceString("CIJ_CHIPINFO_FORMAT_TIME",
					currentRemainders);
				return;
			}

			label.Text = _chipInfo.GetProperty(cycleTimeItem, "?");
		}

		protected void UpdateUIData()
		{
			// An empty ink model means no ink chip data, so the whole ink tab is removed rather
			// than left with blank labels.
			string str = _chipInfo.GetProperty("Model_I", string.Empty);
			if (string.IsNullOrEmpty(str))
				infoTabControl.TabPages.Remove(inkTabPage);
			else
			{
				inkModelDataLabel.Text = str;
				UpdateUIData_SetDate(inkProdDateDataLabel, "ProdDate_I");
				UpdateUIData_SetDate(inkExpiryDateDataLabel, "ExpDate_I");
				UpdateUIData_SetCycleTimeLeft(inkCycleTimeLeftDataLabel, "CycleTime_I", "TotalTime_I");
				UpdateUIData_SetLevelPercentage(inkLeftDataLabel, "Level_I", "TotalLevel_I");
			}

			// The make-up tab follows the same rule as ink, keyed on its own model property.
			str = _chipInfo.GetProperty("Model_S", string.Empty);
			if (string.IsNullOrEmpty(str))
				infoTabControl.TabPages.Remove(makeUpTabPage);
			else
			{
				makeUpModelDataLabel.Text = str;
				UpdateUIData_SetDate(makeUpProdDateDataLabel, "ProdDate_S");
				UpdateUIData_SetDate(makeUpExpiryDateDataLabel, "ExpDate_S");
				UpdateUIData_SetCycleTimeLeft(makeUpCycleTimeLeftDataLabel, "CycleTime_S", "TotalTime_S");
				UpdateUIData_SetLevelPercentage(makeUpLeftDataLabel, "Level_S", "TotalLevel_S");
			}

			// The filter tab is never removed, so its model label may be blank when the property
			// is missing.
			str = _chipInfo.GetProperty("Model_F", string.Empty);
			// Filter will always have some info on it.
			filterModelDataLabel.Text = str;
			UpdateUIData_SetDate(filterProdDateDataLabel, "ProdDate_F");
			UpdateUIData_SetDate(filterExpiryDateDataLabel, "ExpDate_F");
			UpdateUIData_SetCycleTimeLeft(filterCycleTimeLeftDataLabel, "CycleTime_F", "TotalTime_F");
			// The filter's total time is shown as its own label, using the same time format as the
			// time left.
			UpdateUIData_SetLabelData(filterMaxCycleTimeDataLabel, "TotalTime_F", "CIJ_CHIPINFO_FORMAT_TIME");
		}
		
		#endregion // Update UI Data
	}
}
