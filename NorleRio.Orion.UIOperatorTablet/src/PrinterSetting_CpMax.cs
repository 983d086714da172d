/*
 * A settings panel for one printer that offers a choice of horizontal resolution (150 or 300) and
 * per-head ink cartridge swap buttons. InitializeInternal decides from the first printhead's type
 * which controls show and whether resolution selection exists; that flag must be set before the
 * job-list methods run, since they return null without it. The retrieve job's completion handler
 * stores the printer's value in _dpiX and checks the matching radio button. GetUIData copies the
 * checked radio back into _dpiX, which PrepareApplyDataJobList then sends, so GetUIData must run
 * before the apply list is built.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
using P = NorleRio.Orion.Model.PrinterConnectionModel;

namespace NorleRio.Orion.UIOperatorTablet
{
    public class PrinterSetting_CpMax
        : PrinterSettingPanelBaseForm
    {
        private Label dpiXLabel;
        private Panel dpiXPanel;
        private RadioButton dpiX300RadioButton;
        private RadioButton dpiX150RadioButton;
        private Label titleLabel;
        private System.Windows.Forms.PictureBox titlePictureBox;
        private Panel inkSwapPanel;
        private Label inkSwapLabel;
        private Button inkSwap2Button;
        private Button inkSwap1Button;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and text come from the form's resources; the radio buttons start with their "off"
        /// images, which the CheckedChanged handlers replace.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_CpMax));
            this.dpiXLabel = new System.Windows.Forms.Label();
            this.dpiXPanel = new System.Windows.Forms.Panel();
            this.dpiX300RadioButton = new System.Windows.Forms.RadioButton();
            this.dpiX150RadioButton = new System.Windows.Forms.RadioButton();
            this.titleLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.inkSwapPanel = new System.Windows.Forms.Panel();
            this.inkSwapLabel = new System.Windows.Forms.Label();
            this.inkSwap1Button = new System.Windows.Forms.Button();
            this.inkSwap2Button = new System.Windows.Forms.Button();
            this.dpiXPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.inkSwapPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // dpiXLabel
            // 
            resources.ApplyResources(this.dpiXLabel, "dpiXLabel");
            this.dpiXLabel.Name = "dpiXLabel";
            // 
            // dpiXPanel
            // 
            this.dpiXPanel.Controls.Add(this.dpiX300RadioButton);
            this.dpiXPanel.Controls.Add(this.dpiX150RadioButton);
            this.dpiXPanel.Controls.Add(this.dpiXLabel);
            resources.ApplyResources(this.dpiXPanel, "dpiXPanel");
            this.dpiXPanel.Name = "dpiXPanel";
            // 
            // dpiX300RadioButton
            // 
            resources.ApplyResources(this.dpiX300RadioButton, "dpiX300RadioButton");
            this.dpiX300RadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_300dpi_off;
            this.dpiX300RadioButton.Name = "dpiX300RadioButton";
            this.dpiX300RadioButton.UseVisualStyleBackColor = true;
            this.dpiX300RadioButton.CheckedChanged += new System.EventHandler(this.dpiX300RadioButton_CheckedChanged);
            // 
            // dpiX150RadioButton
            // 
            resources.ApplyResources(this.dpiX150RadioButton, "dpiX150RadioButton");
            this.dpiX150RadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_150dpi_off;
            this.dpiX150RadioButton.Name = "dpiX150RadioButton";
            this.dpiX150RadioButton.UseVisualStyleBackColor = true;
            this.dpiX150RadioButton.CheckedChanged += new System.EventHandler(this.dpiX150RadioButton_CheckedChanged);
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_cpmax;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // inkSwapPanel
            // 
            this.inkSwapPanel.Controls.Add(this.inkSwap2Button);
            this.inkSwapPanel.Controls.Add(this.inkSwap1Button);
            this.inkSwapPanel.Controls.Add(this.inkSwapLabel);
            resources.ApplyResources(this.inkSwapPanel, "inkSwapPanel");
            this.inkSwapPanel.Name = "inkSwapPanel";
            // 
            // inkSwapLabel
            // 
            resources.ApplyResources(this.inkSwapLabel, "inkSwapLabel");
            this.inkSwapLabel.Name = "inkSwapLabel";
            // 
            // inkSwap1Button
            // 
            this.inkSwap1Button.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_swap1;
            resources.ApplyResources(this.inkSwap1Button, "inkSwap1Button");
            this.inkSwap1Button.Name = "inkSwap1Button";
            this.inkSwap1Button.UseVisualStyleBackColor = true;
            this.inkSwap1Button.Click += new System.EventHandler(this.inkSwap1Button_Click);
            // 
            // inkSwap2Button
            // 
            this.inkSwap2Button.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_swap2;
            resources.ApplyResources(this.inkSwap2Button, "inkSwap2Button");
            this.inkSwap2Button.Name = "inkSwap2Button";
            this.inkSwap2Button.UseVisualStyleBackColor = true;
            this.inkSwap2Button.Click += new System.EventHandler(this.inkSwap2Button_Click);
            // 
            // PrinterSetting_CpMax
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.inkSwapPanel);
            this.Controls.Add(this.dpiXPanel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titlePictureBox);
            this.Name = "PrinterSetting_CpMax";
            this.dpiXPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.inkSwapPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region ========== Panel implementation ==========

        public PrinterSetting_CpMax()
        {
            InitializeComponent();
        }

            #endregion

        #region ========== UI action responders ==========

        void inkSwap1Button_Click(object sender, EventArgs e)
        {
            SwapInkCartridge(1);
        }

        void inkSwap2Button_Click(object sender, EventArgs e)
        {
            SwapInkCartridge(2);
        }

        /// <summary>
        /// CheckedChanged fires on both checking and unchecking, so each radio button refreshes its
        /// own image in either direction.
        /// </summary>
        void dpiX300RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton != null)
                ThisUtils.SetRadioBoxImage(radioButton, "button_300dpi");
        }

        void dpiX150RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton != null)
                ThisUtils.SetRadioBoxImage(radioButton, "button_150dpi");
        }

        #endregion

        #region ========== Panel implementation ==========

        public override void InitializeInternal(PrinterModel printer, PropertyList props,
            params object[] args)
        {
            titleLabel.Text = ThisUtils.GetResourceString("OPERATOR_SETTINGS_CPMAX");

            int headCount = _printer.GetNormalizedHeadCount();

            // Only the first printhead's type is consulted; with headCount 1 and an active ink
            // system, only the first swap button is shown.
            PrintheadTypeModel printheadType = _printer.Printheads[0].GetPrintheadType();
            inkSwapPanel.Visible = printheadType.IsActiveInkSystem;
            inkSwapLabel.Visible = printheadType.IsActiveInkSystem;
            inkSwap1Button.Visible = printheadType.IsActiveInkSystem && (headCount > 0);
            inkSwap2Button.Visible = printheadType.IsActiveInkSystem && (headCount > 1);

            // A single running resolution leaves nothing to choose, so the resolution panel is
            // hidden and no read or write jobs are built.
            _dpiXSelectionAvailable = (printheadType.RunningDpiXList.Length > 1);
			dpiXPanel.Visible = _dpiXSelectionAvailable;

			if (!_dpiXSelectionAvailable)
			{
                props.SetProperty("CloseButton", true);
            }

            UpdateUI();
        }

        /// <summary>
        /// Returns null when selection is unavailable; otherwise a single read job whose completion
        /// handler fills _dpiX.
        /// </summary>
        public override IList<P.PrinterJob> PrepareRetrieveDataJobList()
        {
            if (_dpiXSelectionAvailable)
            {
                List<P.PrinterJob> list = new List<P.PrinterJob>();
                P.PrinterJob job;

                //读取配置：“水平方向打印模式”
                job = new P.PrinterJob(P.PrinterJobTypeEnum.GetHorzPrintMode,
                    null, null);
                // The handler unsubscribes itself once the job completes.
                job.JobCompletedEvent += GetDpiXJob_JobCompletedEvent;
                list.Add(job);

                return list;
            }
            else
            {
                return null;
            }
        }

        public override IList<P.PrinterJob> PrepareApplyDataJobList()
        {
            if (_dpiXSelectionAvailable)
            {
                List<P.PrinterJob> list = new List<P.PrinterJob>();
                P.PrinterJob job;
                // The resolution is set first and FlashData follows it in the same list.
                job = new P.PrinterJob(P.PrinterJobTypeEnum.SetHorzPrintMode,
                    _dpiX, null);
                list.Add(job);
                job = new P.PrinterJob(P.PrinterJobTypeEnum.FlashData,
                    null, null);
                list.Add(job);
                return list;

            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns false when neither radio button is checked, leaving _dpiX unchanged.
        /// </summary>
        public override bool GetUIData(bool prompt)
        {
            if (dpiX150RadioButton.Checked)
                _dpiX = 150;
            else if (dpiX300RadioButton.Checked)
                _dpiX = 300;
            else
                return false;
            return true;
        }

        #endregion

        void GetDpiXJob_JobCompletedEvent(object sender, EventArgs e)
        {
            // Job completion may be raised off the UI thread, so the handler re-invokes itself on
            // the control's thread before touching controls.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetDpiXJob_JobCompletedEvent),
                    sender, e);
                return;
            }

            P.PrinterJob job = sender as P.PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= GetDpiXJob_JobCompletedEvent;

                if (job.Succeeded)
                {
                    // A reported 0 is treated as 300, so the 300 radio button ends up checked.
                    _dpiX = (int)job.Output;
                    if (_dpiX == 0) _dpiX = 300;
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Any value other than 150 or 300 unchecks both buttons, which makes GetUIData return
        /// false.
        /// </summary>
        private void UpdateUI()
        {
            dpiX150RadioButton.Checked = (_dpiX == 150);
            dpiX300RadioButton.Checked = (_dpiX == 300);
        }

        /// <summary>
        /// Sends a start job with arguments {headIndex, 1}, shows the swap dialog modally, then
        /// sends a stop job with {headIndex, 0}. If the start job fails, neither the dialog nor the
        /// stop job runs; a failed stop job also returns false.
        /// </summary>
        private bool SwapInkCartridge(int headIndex)
        {
            string title, description;

            title = ThisUtils.GetResourceString("OPERATOR_TITLE_STARTINKSWAP");
            string key = "OPERATOR_DESC_STARTINKSWAP";
            description = ThisUtils.GetResourceString(key, headIndex);
            if (! Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJob(
                this, _printer, title, description,
                P.PrinterJobTypeEnum.ReplaceInkSac,
                new int[] {headIndex, 1}))
            {
                return false;
            }
			using (PrinterSetting_CpMax_InkCartridgeSwap form = new PrinterSetting_CpMax_InkCartridgeSwap())
			{
				form.Initialize(headIndex,-1,-1);
				form.ShowDialog(this);
			}

            title = ThisUtils.GetResourceString("OPERATOR_TITLE_STOPINKSWAP");
            key = "OPERATOR_DESC_STOPINKSWAP";
            description = ThisUtils.GetResourceString(key, headIndex);
            if (! Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJob(
                this, _printer, title, description,
                P.PrinterJobTypeEnum.ReplaceInkSac,
                new int[] {headIndex, 0}))
            {
                return false;
            }

            return true;
        }

        #region ========== Field and logic ==========

        /// <summary>
        /// Resolution shared between the read job's result, the radio buttons and the apply job's
        /// payload.
        /// </summary>
        private int _dpiX;
        private bool _dpiXSelectionAvailable;

        #endregion
    }
}
