using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using System.Collections.Generic;

using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Linq;

namespace NorleRio.Orion.UIOperatorTablet
{
    public class PrinterSetting_ResetInkLevel : PrinterSettingPanelBaseForm
    {
        private System.Windows.Forms.CheckBox head1CheckBox;
        private System.Windows.Forms.PictureBox titlePictureBox;
        private System.Windows.Forms.Label titleLabel;
        private bool[] _resetHeads = null;
        private CheckBox[] _headCheckBoxes = null;
        private string _headInkLevelTextFormat = null;

        public PrinterSetting_ResetInkLevel()
        {
            InitializeComponent();
        }

        private void PrinterSetting_ResetInkLevel_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_printer != null)
            {
                //stop monitoring the printer status:
                _printer.PrinterConnection.PrinterStatusDataUpdatedHandler -= new EventHandler(PrinterConnnection_PrinterStatusDataUpdatedHandler);
            }
        }

        public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
            props.SetProperty("NoApplyButton", true);

            _headInkLevelTextFormat = head1CheckBox.Text;

            // start monitoring the printer status:
            _printer.PrinterConnection.PrinterStatusDataUpdatedHandler += new EventHandler(PrinterConnnection_PrinterStatusDataUpdatedHandler);

            //re-initialize the dialog UI according to the printer model:
            int headCount = _printer.GetNormalizedHeadCount();
            _resetHeads = new bool[headCount];
            int headValueBoxHeight = head1CheckBox.Height + 20;

            _headCheckBoxes = new CheckBox[headCount];
            _headCheckBoxes[0] = head1CheckBox;
            for (int i = 0; i < headCount; i++)
            {
                if (i > 0)
                {
                    _headCheckBoxes[i] = new CheckBox();
                    _headCheckBoxes[i].Location = new Point(head1CheckBox.Left, head1CheckBox.Top + headValueBoxHeight * i);
                    Controls.Add(_headCheckBoxes[i]);

                    _headCheckBoxes[i].ImageAlign = _headCheckBoxes[i - 1].ImageAlign;
                    _headCheckBoxes[i].TextImageRelation = _headCheckBoxes[i - 1].TextImageRelation;
                    _headCheckBoxes[i].TextAlign = _headCheckBoxes[i - 1].TextAlign;
                    _headCheckBoxes[i].Appearance = _headCheckBoxes[i - 1].Appearance;
                    _headCheckBoxes[i].Margin = _headCheckBoxes[i - 1].Margin;
                    _headCheckBoxes[i].UseVisualStyleBackColor = _headCheckBoxes[i - 1].UseVisualStyleBackColor;
                    _headCheckBoxes[i].AutoSize = _headCheckBoxes[i - 1].AutoSize;
                    _headCheckBoxes[i].Size = _headCheckBoxes[i - 1].Size;
                }

                _headCheckBoxes[i].Text = string.Format(_headInkLevelTextFormat, i + 1, "?");
                _headCheckBoxes[i].Checked = false;
            }

            this.Height = head1CheckBox.Top + headValueBoxHeight * headCount;

            PrintheadTypeModel headType = _printer.Printheads[0].GetPrintheadType();
            if (headType.IsPassiveInkSystem || headType.IsActiveInkSystem)
            {
                titlePictureBox.Image = ThisUtils.GetResourceImage(string.Format("settingicon_resetinklevel{0}", headType.IsActiveInkSystem ? "a" : "p"));
            }

            UpdateUI();
        }

        public override IList<PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();

            //add the print job to retrieve the ink level from the printer:
            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ReadInkLevel, null, null);
            job.JobCompletedEvent += new EventHandler(ReadInkLevelJob_JobCompletedEvent);
            jobList.Add(job);

            return jobList;
        }

        public override IList<PrinterConnectionModel.PrinterJob> PrepareApplyDataJobList()
        {
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();

            for (int i = 0; i < _resetHeads.Length; i++)
            {
                if (_resetHeads[i])
                {
                    //add the print job to update the setting on the printer:
                    int[] jobParams = new int[] { i + 1, 100 };
                    PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SetInkLevel, jobParams, null);
                    jobList.Add(job);
                }
            }

            return jobList;
        }

        public override bool GetUIData(bool prompt)
        {
            /* validate and updates the UI data to the local data objects: */
            bool anyChanged = false;
            for (int i = 0; i < _resetHeads.Length; i++)
            {
                _resetHeads[i] = _headCheckBoxes[i].Checked;
                anyChanged |= _resetHeads[i];
            }

            if (!anyChanged)
            {
                GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("SETTING_RESETPRODCOUNTER_ERROR_SELECTPRINTHEAD"));
            }

            return anyChanged;
        }

        void ReadInkLevelJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(ReadInkLevelJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= new EventHandler(ReadInkLevelJob_JobCompletedEvent);
                    if (job.Succeeded)
                    {
                        UpdateCurrentInkLevel(job.Output as string);
                        UpdateUI();
                    }
                }
            }
        }

        void PrinterConnnection_PrinterStatusDataUpdatedHandler(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(PrinterConnnection_PrinterStatusDataUpdatedHandler), new object[] { sender, e });
            }
            else if (sender == _printer.PrinterConnection)
            {
                string inkLevelData = _printer.PrinterConnection.StatusData.InkLevelData;

                UpdateCurrentInkLevel(inkLevelData);
            }
        }

        private void UpdateCurrentInkLevel(string inkLevelData)
        {
            float[] currentInkLevels = PrinterConnectionModel.PrinterStatusData.ParseInkLevelData(inkLevelData);
            if (currentInkLevels != null)
            {
                for (int i = 0; i < currentInkLevels.Length && i < _resetHeads.Length; i++)
                {
                    int currentInkLevel = (int)Math.Round(currentInkLevels[i], 0);
                    _headCheckBoxes[i].Text = string.Format(_headInkLevelTextFormat, i + 1, currentInkLevel);
                    _resetHeads[i] = (currentInkLevel != 100);
                }

                if (currentInkLevels.Length == 1 && _resetHeads.Length == 1)
                {
                    //administrator reseting one head system:
                    _resetHeads[0] = true; //allow in any case
                }
            }
        }

        private void UpdateUI()
        {
            for (int i = 0; i < _resetHeads.Length; i++)
            {
                _headCheckBoxes[i].Checked = _resetHeads[i];
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not edit
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_ResetInkLevel));
            this.head1CheckBox = new System.Windows.Forms.CheckBox();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.titleLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // head1CheckBox
            // 
            resources.ApplyResources(this.head1CheckBox, "head1CheckBox");
            this.head1CheckBox.Name = "head1CheckBox";
            this.head1CheckBox.UseVisualStyleBackColor = true;
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_resetinklevel;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // PrinterSetting_ResetInkLevel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titlePictureBox);
            this.Controls.Add(this.head1CheckBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterSetting_ResetInkLevel";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrinterSetting_ResetInkLevel_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
