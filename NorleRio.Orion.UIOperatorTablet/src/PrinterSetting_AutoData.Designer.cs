using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using System.Xml.Serialization;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrinterSetting_AutoData : PrinterSettingPanelBaseFormWithScanner
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label printSpeedLabel;
        private List<PropertyList> _autoDataDefintionList = new List<PropertyList>();
        private PictureBox titlePictureBox;
        private Label titleLabel;
        private Panel childPanel;
        private TableLayoutPanel mainTableLayoutPanel;
        private TableLayoutPanel titleTableLayoutPanel;
        private TableLayoutPanel printQtyTableLayoutPanel;
        private NumericUpDown printQtyNumericUpDown;
        private Label qtyInfoLabel;
        private TableLayoutPanel autoDataTableLayoutPanel;
        private Label promptLabel1;
        private TextBox inputTextBox1;
        private Label indexLabel1;
        private Label tipLabel1;
        private TextBox scannedBarcodeTextBox;
        private List<TextBox> _inputTextBoxes = new List<TextBox>();
        private Button clearADQButton;
        private Label resultLabel;
        private string _autoData = string.Empty;

        private string _barcodeCommandPrefix = string.Empty;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_AutoData));
            this.printSpeedLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.childPanel = new System.Windows.Forms.Panel();
            this.autoDataTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.promptLabel1 = new System.Windows.Forms.Label();
            this.inputTextBox1 = new System.Windows.Forms.TextBox();
            this.indexLabel1 = new System.Windows.Forms.Label();
            this.tipLabel1 = new System.Windows.Forms.Label();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.titleTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.printQtyTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.qtyInfoLabel = new System.Windows.Forms.Label();
            this.printQtyNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.clearADQButton = new System.Windows.Forms.Button();
            this.resultLabel = new System.Windows.Forms.Label();
            this.scannedBarcodeTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.childPanel.SuspendLayout();
            this.autoDataTableLayoutPanel.SuspendLayout();
            this.mainTableLayoutPanel.SuspendLayout();
            this.titleTableLayoutPanel.SuspendLayout();
            this.printQtyTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printQtyNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // printSpeedLabel
            // 
            resources.ApplyResources(this.printSpeedLabel, "printSpeedLabel");
            this.printSpeedLabel.Name = "printSpeedLabel";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_autodata;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // childPanel
            // 
            resources.ApplyResources(this.childPanel, "childPanel");
            this.childPanel.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.childPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.childPanel.Controls.Add(this.autoDataTableLayoutPanel);
            this.childPanel.Name = "childPanel";
            // 
            // autoDataTableLayoutPanel
            // 
            resources.ApplyResources(this.autoDataTableLayoutPanel, "autoDataTableLayoutPanel");
            this.autoDataTableLayoutPanel.Controls.Add(this.promptLabel1, 1, 0);
            this.autoDataTableLayoutPanel.Controls.Add(this.inputTextBox1, 2, 0);
            this.autoDataTableLayoutPanel.Controls.Add(this.indexLabel1, 0, 0);
            this.autoDataTableLayoutPanel.Controls.Add(this.tipLabel1, 3, 0);
            this.autoDataTableLayoutPanel.Name = "autoDataTableLayoutPanel";
            // 
            // promptLabel1
            // 
            resources.ApplyResources(this.promptLabel1, "promptLabel1");
            this.promptLabel1.Name = "promptLabel1";
            // 
            // inputTextBox1
            // 
            resources.ApplyResources(this.inputTextBox1, "inputTextBox1");
            this.inputTextBox1.Name = "inputTextBox1";
            // 
            // indexLabel1
            // 
            resources.ApplyResources(this.indexLabel1, "indexLabel1");
            this.indexLabel1.Name = "indexLabel1";
            // 
            // tipLabel1
            // 
            resources.ApplyResources(this.tipLabel1, "tipLabel1");
            this.tipLabel1.Name = "tipLabel1";
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.titleTableLayoutPanel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.childPanel, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.printQtyTableLayoutPanel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.resultLabel, 0, 3);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // titleTableLayoutPanel
            // 
            resources.ApplyResources(this.titleTableLayoutPanel, "titleTableLayoutPanel");
            this.titleTableLayoutPanel.Controls.Add(this.titlePictureBox, 0, 0);
            this.titleTableLayoutPanel.Controls.Add(this.titleLabel, 1, 0);
            this.titleTableLayoutPanel.Name = "titleTableLayoutPanel";
            // 
            // printQtyTableLayoutPanel
            // 
            resources.ApplyResources(this.printQtyTableLayoutPanel, "printQtyTableLayoutPanel");
            this.printQtyTableLayoutPanel.Controls.Add(this.qtyInfoLabel, 2, 0);
            this.printQtyTableLayoutPanel.Controls.Add(this.printSpeedLabel, 0, 0);
            this.printQtyTableLayoutPanel.Controls.Add(this.printQtyNumericUpDown, 1, 0);
            this.printQtyTableLayoutPanel.Controls.Add(this.clearADQButton, 4, 0);
            this.printQtyTableLayoutPanel.Name = "printQtyTableLayoutPanel";
            // 
            // qtyInfoLabel
            // 
            resources.ApplyResources(this.qtyInfoLabel, "qtyInfoLabel");
            this.qtyInfoLabel.Name = "qtyInfoLabel";
            // 
            // printQtyNumericUpDown
            // 
            resources.ApplyResources(this.printQtyNumericUpDown, "printQtyNumericUpDown");
            this.printQtyNumericUpDown.Name = "printQtyNumericUpDown";
            this.printQtyNumericUpDown.KeyUp += new System.Windows.Forms.KeyEventHandler(this.printQtyNumericUpDown_KeyUp);
            // 
            // clearADQButton
            // 
            resources.ApplyResources(this.clearADQButton, "clearADQButton");
            this.clearADQButton.Name = "clearADQButton";
            this.clearADQButton.UseVisualStyleBackColor = true;
            this.clearADQButton.Click += new System.EventHandler(this.clearADQButton_Click);
            // 
            // resultLabel
            // 
            resources.ApplyResources(this.resultLabel, "resultLabel");
            this.resultLabel.Name = "resultLabel";
            // 
            // scannedBarcodeTextBox
            // 
            resources.ApplyResources(this.scannedBarcodeTextBox, "scannedBarcodeTextBox");
            this.scannedBarcodeTextBox.Name = "scannedBarcodeTextBox";
            this.scannedBarcodeTextBox.TabStop = false;
            // 
            // PrinterSetting_AutoData
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "PrinterSetting_AutoData";
            this.Load += new System.EventHandler(this.PrinterSetting_AutoData_Load);
            this.Controls.SetChildIndex(this.mainTableLayoutPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.childPanel.ResumeLayout(false);
            this.autoDataTableLayoutPanel.ResumeLayout(false);
            this.autoDataTableLayoutPanel.PerformLayout();
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.titleTableLayoutPanel.ResumeLayout(false);
            this.titleTableLayoutPanel.PerformLayout();
            this.printQtyTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.printQtyNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
