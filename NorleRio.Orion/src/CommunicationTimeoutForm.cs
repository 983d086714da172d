/*
 * Edits communication timeouts and polling intervals held in a PropertyList through a fixed dialog
 * of spin boxes. The caller passes values in with SetData before showing the form, and Load copies
 * them into the controls. Keys that are missing fall back to CommunicationTimeout, and every value
 * is clamped into its control's range. OK writes the controls back into the private list, and the
 * caller reads the result with GetData. Cancel and Reset leave the list untouched. Timeouts are
 * shown in milliseconds and the four interval boxes in seconds, converted with /1000 on load and
 * *1000 on save.
 */
using NorleRio.Orion.Communication;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using System;
using System.Windows.Forms;

namespace NorleRio.Orion
{
	public class CommunicationTimeoutForm : OrionFormBase
    {
        #region Controls
        private Button cancelButton;
        private Button okButton;
        private Label connectLabel;
        private NumericUpDown connectNumericUpDown;
        private NumericUpDown pingNumericUpDown;
        private Label pingLabel;
        private Label multicastLabel;
        private NumericUpDown multicastNumericUpDown;
        private Label tcpLabel;
        private NumericUpDown tcpNumericUpDown;
        private Label buildMessageLabel;
        private NumericUpDown buildMessageNumericUpDown;
        private Label reloadConfigLabel;
        private NumericUpDown reloadConfigNumericUpDown;
        private Label ftpLabel;
        private NumericUpDown ftpNumericUpDown;
        private Label printStatusUpdateLabel;
        private NumericUpDown printStatusUpdateNumericUpDown;
        private Label tabletStatusUpdateLabel;
        private NumericUpDown tabletStatusUpdateNumericUpDown;
        private Label tabletReconnectLabel;
        private NumericUpDown tabletReconnectNumericUpDown;
        private System.ComponentModel.IContainer components = null;
        private GroupBox timeoutGroup;
        private GroupBox intervalGroupBox;
        private Button resetButton;
        private NumericUpDown onlineStatusQueryNumericUpDown;
        private Label onlineStatusQueryLabel;
        #endregion

        /// <summary>
        /// Private working copy that the dialog reads and edits. It starts empty, so any key the
        /// caller never supplies is read from the CommunicationTimeout fallbacks in SetUIData.
        /// </summary>
        private PropertyList _props = new PropertyList();

        public CommunicationTimeoutForm()
		{
			InitializeComponent();
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer Generated Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommunicationTimeoutForm));
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.connectLabel = new System.Windows.Forms.Label();
            this.connectNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.pingNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.pingLabel = new System.Windows.Forms.Label();
            this.multicastLabel = new System.Windows.Forms.Label();
            this.multicastNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.tcpLabel = new System.Windows.Forms.Label();
            this.tcpNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.buildMessageLabel = new System.Windows.Forms.Label();
            this.buildMessageNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.reloadConfigLabel = new System.Windows.Forms.Label();
            this.reloadConfigNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ftpLabel = new System.Windows.Forms.Label();
            this.ftpNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.printStatusUpdateLabel = new System.Windows.Forms.Label();
            this.printStatusUpdateNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.tabletStatusUpdateLabel = new System.Windows.Forms.Label();
            this.tabletStatusUpdateNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.tabletReconnectLabel = new System.Windows.Forms.Label();
            this.tabletReconnectNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.timeoutGroup = new System.Windows.Forms.GroupBox();
            this.intervalGroupBox = new System.Windows.Forms.GroupBox();
            this.resetButton = new System.Windows.Forms.Button();
            this.onlineStatusQueryNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.onlineStatusQueryLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.connectNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pingNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.multicastNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tcpNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buildMessageNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reloadConfigNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ftpNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printStatusUpdateNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabletStatusUpdateNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabletReconnectNumericUpDown)).BeginInit();
            this.timeoutGroup.SuspendLayout();
            this.intervalGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.onlineStatusQueryNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // connectLabel
            // 
            resources.ApplyResources(this.connectLabel, "connectLabel");
            this.connectLabel.Name = "connectLabel";
            // 
            // connectNumericUpDown
            // 
            this.connectNumericUpDown.Increment = new decimal(new int[] {
            200,
            0,
            0,
            0});
            resources.ApplyResources(this.connectNumericUpDown, "connectNumericUpDown");
            this.connectNumericUpDown.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.connectNumericUpDown.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.connectNumericUpDown.Name = "connectNumericUpDown";
            this.connectNumericUpDown.Value = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            // 
            // pingNumericUpDown
            // 
            this.pingNumericUpDown.Increment = new decimal(new int[] {
            200,
            0,
            0,
            0});
            resources.ApplyResources(this.pingNumericUpDown, "pingNumericUpDown");
            this.pingNumericUpDown.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.pingNumericUpDown.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.pingNumericUpDown.Name = "pingNumericUpDown";
            this.pingNumericUpDown.Value = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            // 
            // pingLabel
            // 
            resources.ApplyResources(this.pingLabel, "pingLabel");
            this.pingLabel.Name = "pingLabel";
            // 
            // multicastLabel
            // 
            resources.ApplyResources(this.multicastLabel, "multicastLabel");
            this.multicastLabel.Name = "multicastLabel";
            // 
            // multicastNumericUpDown
            // 
            this.multicastNumericUpDown.Increment = new decimal(new int[] {
            200,
            0,
            0,
            0});
            resources.ApplyResources(this.multicastNumericUpDown, "multicastNumericUpDown");
            this.multicastNumericUpDown.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.multicastNumericUpDown.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.multicastNumericUpDown.Name = "multicastNumericUpDown";
            this.multicastNumericUpDown.Value = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            // 
            // tcpLabel
            // 
            resources.ApplyResources(this.tcpLabel, "tcpLabel");
            this.tcpLabel.Name = "tcpLabel";
            // 
            // tcpNumericUpDown
            // 
            this.tcpNumericUpDown.Increment = new decimal(new int[] {
            200,
            0,
            0,
            0});
            resources.ApplyResources(this.tcpNumericUpDown, "tcpNumericUpDown");
            this.tcpNumericUpDown.Maximum = new decimal(new int[] {
            120000,
            0,
            0,
            0});
            this.tcpNumericUpDown.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.tcpNumericUpDown.Name = "tcpNumericUpDown";
            this.tcpNumericUpDown.Value = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            // 
            // buildMessageLabel
            // 
            resources.ApplyResources(this.buildMessageLabel, "buildMessageLabel");
            this.buildMessageLabel.Name = "buildMessageLabel";
            // 
            // buildMessageNumericUpDown
            // 
            this.buildMessageNumericUpDown.Increment = new decimal(new int[] {
            200,
            0,
            0,
            0});
            resources.ApplyResources(this.buildMessageNumericUpDown, "buildMessageNumericUpDown");
            this.buildMessageNumericUpDown.Maximum = new decimal(new int[] {
            120000,
            0,
            0,
            0});
            this.buildMessageNumericUpDown.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.buildMessageNumericUpDown.Name = "buildMessageNumericUpDown";
            this.buildMessageNumericUpDown.Value = new decimal(new int[] {
            15000,
            0,
            0,
            0});
            // 
            // reloadConfigLabel
            // 
            resources.ApplyResources(this.reloadConfigLabel, "reloadConfigLabel");
            this.reloadConfigLabel.Name = "reloadConfigLabel";
            // 
            // reloadConfigNumericUpDown
            // 
            this.reloadConfigNumericUpDown.Increment = new decimal(new int[] {
            200,
            0,
            0,
            0});
            resources.ApplyResources(this.reloadConfigNumericUpDown, "reloadConfigNumericUpDown");
            this.reloadConfigNumericUpDown.Maximum = new decimal(new int[] {
            120000,
            0,
            0,
            0});
            this.reloadConfigNumericUpDown.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.reloadConfigNumericUpDown.Name = "reloadConfigNumericUpDown";
            this.reloadConfigNumericUpDown.Value = new decimal(new int[] {
            15000,
            0,
            0,
            0});
            // 
            // ftpLabel
            // 
            resources.ApplyResources(this.ftpLabel, "ftpLabel");
            this.ftpLabel.Name = "ftpLabel";
            // 
            // ftpNumericUpDown
            // 
            this.ftpNumericUpDown.Increment = new decimal(new int[] {
            200,
            0,
            0,
            0});
            resources.ApplyResources(this.ftpNumericUpDown, "ftpNumericUpDown");
            this.ftpNumericUpDown.Maximum = new decimal(new int[] {
            120000,
            0,
            0,
            0});
            this.ftpNumericUpDown.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.ftpNumericUpDown.Name = "ftpNumericUpDown";
            this.ftpNumericUpDown.Value = new decimal(new int[] {
            15000,
            0,
            0,
            0});
            // 
            // printStatusUpdateLabel
            // 
            resources.ApplyResources(this.printStatusUpdateLabel, "printStatusUpdateLabel");
            this.printStatusUpdateLabel.Name = "printStatusUpdateLabel";
            // 
            // printStatusUpdateNumericUpDown
            // 
            this.printStatusUpdateNumericUpDown.Increment = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            resources.ApplyResources(this.printStatusUpdateNumericUpDown, "printStatusUpdateNumericUpDown");
            this.printStatusUpdateNumericUpDown.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.printStatusUpdateNumericUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.printStatusUpdateNumericUpDown.Name = "printStatusUpdateNumericUpDown";
            this.printStatusUpdateNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // tabletStatusUpdateLabel
            // 
            resources.ApplyResources(this.tabletStatusUpdateLabel, "tabletStatusUpdateLabel");
            this.tabletStatusUpdateLabel.Name = "tabletStatusUpdateLabel";
            // 
            // tabletStatusUpdateNumericUpDown
            // 
            this.tabletStatusUpdateNumericUpDown.Increment = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            resources.ApplyResources(this.tabletStatusUpdateNumericUpDown, "tabletStatusUpdateNumericUpDown");
            this.tabletStatusUpdateNumericUpDown.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.tabletStatusUpdateNumericUpDown.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.tabletStatusUpdateNumericUpDown.Name = "tabletStatusUpdateNumericUpDown";
            this.tabletStatusUpdateNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // tabletReconnectLabel
            // 
            resources.ApplyResources(this.tabletReconnectLabel, "tabletReconnectLabel");
            this.tabletReconnectLabel.Name = "tabletReconnectLabel";
            // 
            // tabletReconnectNumericUpDown
            // 
            this.tabletReconnectNumericUpDown.Increment = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            resources.ApplyResources(this.tabletReconnectNumericUpDown, "tabletReconnectNumericUpDown");
            this.tabletReconnectNumericUpDown.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.tabletReconnectNumericUpDown.Minimum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.tabletReconnectNumericUpDown.Name = "tabletReconnectNumericUpDown";
            this.tabletReconnectNumericUpDown.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // timeoutGroup
            // 
            this.timeoutGroup.Controls.Add(this.multicastLabel);
            this.timeoutGroup.Controls.Add(this.buildMessageNumericUpDown);
            this.timeoutGroup.Controls.Add(this.connectLabel);
            this.timeoutGroup.Controls.Add(this.buildMessageLabel);
            this.timeoutGroup.Controls.Add(this.connectNumericUpDown);
            this.timeoutGroup.Controls.Add(this.tcpNumericUpDown);
            this.timeoutGroup.Controls.Add(this.reloadConfigLabel);
            this.timeoutGroup.Controls.Add(this.tcpLabel);
            this.timeoutGroup.Controls.Add(this.reloadConfigNumericUpDown);
            this.timeoutGroup.Controls.Add(this.multicastNumericUpDown);
            this.timeoutGroup.Controls.Add(this.ftpLabel);
            this.timeoutGroup.Controls.Add(this.ftpNumericUpDown);
            this.timeoutGroup.Controls.Add(this.pingNumericUpDown);
            this.timeoutGroup.Controls.Add(this.pingLabel);
            resources.ApplyResources(this.timeoutGroup, "timeoutGroup");
            this.timeoutGroup.Name = "timeoutGroup";
            this.timeoutGroup.TabStop = false;
            // 
            // intervalGroupBox
            // 
            this.intervalGroupBox.Controls.Add(this.printStatusUpdateNumericUpDown);
            this.intervalGroupBox.Controls.Add(this.printStatusUpdateLabel);
            this.intervalGroupBox.Controls.Add(this.tabletReconnectNumericUpDown);
            this.intervalGroupBox.Controls.Add(this.tabletStatusUpdateLabel);
            this.intervalGroupBox.Controls.Add(this.tabletReconnectLabel);
            this.intervalGroupBox.Controls.Add(this.tabletStatusUpdateNumericUpDown);
            resources.ApplyResources(this.intervalGroupBox, "intervalGroupBox");
            this.intervalGroupBox.Name = "intervalGroupBox";
            this.intervalGroupBox.TabStop = false;
            // 
            // resetButton
            // 
            resources.ApplyResources(this.resetButton, "resetButton");
            this.resetButton.Name = "resetButton";
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // onlineStatusQueryNumericUpDown
            // 
            resources.ApplyResources(this.onlineStatusQueryNumericUpDown, "onlineStatusQueryNumericUpDown");
            this.onlineStatusQueryNumericUpDown.Maximum = new decimal(new int[] {
            7200,
            0,
            0,
            0});
            this.onlineStatusQueryNumericUpDown.Minimum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.onlineStatusQueryNumericUpDown.Name = "onlineStatusQueryNumericUpDown";
            this.onlineStatusQueryNumericUpDown.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // 
            // onlineStatusQueryLabel
            // 
            resources.ApplyResources(this.onlineStatusQueryLabel, "onlineStatusQueryLabel");
            this.onlineStatusQueryLabel.Name = "onlineStatusQueryLabel";
            // 
            // CommunicationTimeoutForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.onlineStatusQueryNumericUpDown);
            this.Controls.Add(this.onlineStatusQueryLabel);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.intervalGroupBox);
            this.Controls.Add(this.timeoutGroup);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommunicationTimeoutForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.TimeoutForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.connectNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pingNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.multicastNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tcpNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buildMessageNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reloadConfigNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ftpNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printStatusUpdateNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabletStatusUpdateNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabletReconnectNumericUpDown)).EndInit();
            this.timeoutGroup.ResumeLayout(false);
            this.timeoutGroup.PerformLayout();
            this.intervalGroupBox.ResumeLayout(false);
            this.intervalGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.onlineStatusQueryNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Call this before the form is shown, because the Load handler reads _props only once to
        /// fill the controls.
        /// </summary>
        public void SetData(PropertyList props)
        {
            _props.Update(props);
        }

        /// <summary>
        /// Copies the working values into the caller's list. They only include the user's edits if
        /// OK was clicked, because only okButton_Click runs GetUIData.
        /// </summary>
        public void GetData(PropertyList props)
        {
            props.Update(_props);
        }

        private void TimeoutForm_Load(object sender, EventArgs e)
        {
            SetUIData();
        }

        private void resetButton_Click(object sender, EventArgs e)
        {
            ResetUIData();
        }

        /// <summary>
        /// GetUIData returns true in every path, so OK always saves into _props and then closes.
        /// The button's DialogResult of OK is what the caller sees.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if(GetUIData(true))
            {
                Close();
            }
        }

        /// <summary>
        /// Fills every control from _props. Each value goes through SafeSetNumericUpDown, so an
        /// out-of-range stored value is shown clamped rather than throwing, and it is saved in
        /// clamped form if the user clicks OK.
        /// </summary>
        private void SetUIData()
        {
            GeneralUtility.SetNumericUpDownMaxLength(connectNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(pingNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(multicastNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(ftpNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(tcpNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(buildMessageNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(reloadConfigNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(printStatusUpdateNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(tabletStatusUpdateNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(tabletReconnectNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(onlineStatusQueryNumericUpDown);

            SafeSetNumericUpDown(connectNumericUpDown, _props.GetIntProperty("ConnectTimeout", CommunicationTimeout.ConnectTimeout));
            SafeSetNumericUpDown(pingNumericUpDown, _props.GetIntProperty("PingTimeout", CommunicationTimeout.PingTimeout));
            SafeSetNumericUpDown(multicastNumericUpDown, _props.GetIntProperty("MulticastTimeout", CommunicationTimeout.MulticastTimeout));
            SafeSetNumericUpDown(ftpNumericUpDown, _props.GetIntProperty("FtpCommandTimeout", CommunicationTimeout.FtpCommandTimeout));
            SafeSetNumericUpDown(tcpNumericUpDown, _props.GetIntProperty("GeneralTcpCommandTimeout", CommunicationTimeout.GeneralTcpCommandTimeout));
            SafeSetNumericUpDown(buildMessageNumericUpDown, _props.GetIntProperty("BuildMessageTcpCommandTimeout", CommunicationTimeout.BuildMessageTcpCommandTimeout));
            SafeSetNumericUpDown(reloadConfigNumericUpDown, _props.GetIntProperty("ReloadConfigTcpCommandTimeout", CommunicationTimeout.ReloadConfigTcpCommandTimeout));
            // Stored intervals are in milliseconds, but these boxes show seconds. Integer division
            // drops the remainder, so 12500 ms shows as 12, and 2000 ms gives 2, which is then
            // raised to this control's minimum of 5.
            SafeSetNumericUpDown(printStatusUpdateNumericUpDown, _props.GetIntProperty("UpdatePrinterStatusInterval", CommunicationTimeout.UpdatePrinterStatusInterval) / 1000);
            SafeSetNumericUpDown(tabletStatusUpdateNumericUpDown, _props.GetIntProperty("TabletQueryPrintStatusInterval", CommunicationTimeout.TabletQueryPrintStatusInterval) / 1000);
            SafeSetNumericUpDown(tabletReconnectNumericUpDown, _props.GetIntProperty("TabletReconnectInterval", CommunicationTimeout.TabletReconnectInterval) / 1000);
            SafeSetNumericUpDown(onlineStatusQueryNumericUpDown, _props.GetIntProperty("IpUpdateInterval", CommunicationTimeout.IpUpdateInterval) / 1000);
        }

        /// <summary>
        /// Resets only the controls to fixed values. Some differ from the designer's initial
        /// values, for example TCP is 10000 here but starts at 5000. _props stays unchanged until
        /// OK is clicked.
        /// </summary>
        private void ResetUIData()
        {
            SafeSetNumericUpDown(connectNumericUpDown, 3000);
            SafeSetNumericUpDown(pingNumericUpDown, 3000);
            SafeSetNumericUpDown(multicastNumericUpDown, 3000);
            SafeSetNumericUpDown(ftpNumericUpDown, 8000);
            SafeSetNumericUpDown(tcpNumericUpDown, 10000);
            SafeSetNumericUpDown(buildMessageNumericUpDown, 30000);
            SafeSetNumericUpDown(reloadConfigNumericUpDown, 15000);
            SafeSetNumericUpDown(printStatusUpdateNumericUpDown, 10);
            SafeSetNumericUpDown(tabletStatusUpdateNumericUpDown, 10);
            SafeSetNumericUpDown(tabletReconnectNumericUpDown, 60);
            SafeSetNumericUpDown(onlineStatusQueryNumericUpDown, 300);
        }

        /// <summary>
        /// Writes every control back into _props, casting each decimal Value to int, which
        /// truncates any fraction. The four interval boxes are converted from seconds back to
        /// milliseconds, so 300 s becomes 300000. The largest case, 7200 s, is 7200000, which fits
        /// in an int.
        /// </summary>
        private bool GetUIData(bool prompt)
        {
            _props.SetProperty("ConnectTimeout", (int)connectNumericUpDown.Value);
            _props.SetProperty("PingTimeout", (int)pingNumericUpDown.Value);
            _props.SetProperty("MulticastTimeout", (int)multicastNumericUpDown.Value);
            _props.SetProperty("FtpCommandTimeout", (int)ftpNumericUpDown.Value);
            _props.SetProperty("GeneralTcpCommandTimeout", (int)tcpNumericUpDown.Value);
            _props.SetProperty("BuildMessageTcpCommandTimeout", (int)buildMessageNumericUpDown.Value);
            _props.SetProperty("ReloadConfigTcpCommandTimeout", (int)reloadConfigNumericUpDown.Value);
            _props.SetProperty("UpdatePrinterStatusInterval", (int)printStatusUpdateNumericUpDown.Value * 1000);
            _props.SetProperty("TabletQueryPrintStatusInterval", (int)tabletStatusUpdateNumericUpDown.Value * 1000);
            _props.SetProperty("TabletReconnectInterval", (int)tabletReconnectNumericUpDown.Value * 1000);
            _props.SetProperty("IpUpdateInterval", (int)onlineStatusQueryNumericUpDown.Value * 1000);
            return true;
        }

        /// <summary>
        /// Assigning a NumericUpDown.Value outside Minimum..Maximum throws
        /// ArgumentOutOfRangeException, so the value is clamped first. For example, 100 on the ping
        /// box becomes its minimum of 500, and 900 s on the tablet reconnect box becomes its
        /// maximum of 600.
        /// </summary>
        private void SafeSetNumericUpDown(NumericUpDown control, int value)
        {
            if (value < control.Minimum)
                control.Value = control.Minimum;
            else if (value > control.Maximum)
                control.Value = control.Maximum;
            else
                control.Value = value;
        }
    }
}
