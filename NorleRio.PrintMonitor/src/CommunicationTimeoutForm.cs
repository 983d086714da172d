/*
 * Lets a user view and edit eight communication timeouts through numeric spinners. The caller
 * hands a PropertyList to SetData, which merges it into the private working list. On Load, each
 * spinner is filled from that list, with a CommunicationTimeout or TcpPrintServer value passed as
 * the fallback, and the value is clamped into the spinner's range. OK copies every spinner back
 * into the working list, and the caller then pulls the result through GetData. Reset reloads only
 * the spinners from the default constants, so nothing reaches the working list unless OK follows.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
using NorleRio.PrintMonitor.Model;

namespace NorleRio.PrintMonitor
{
    /// <summary>
    /// Dialog for viewing and editing the communication timeout settings.
    /// </summary>
    public class CommunicationTimeoutForm : FormBase
    {
        #region Variable Declaration
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private Label connectLabel;
        /// <summary>
        /// Ranges come from InitializeComponent: connect, ping and multicast take 500 to 60000, the
        /// other five take 500 to 120000, and all step by 200.
        /// </summary>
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
        private GroupBox timeoutGroup;
        private Button resetButton;
        private Label tcpPrintTimeoutLabel;
        private NumericUpDown tcpPrintTimeoutNumericUpDown;

        /// <summary>
        /// Working copy of the timeout settings. The controls read from it on Load and write to it
        /// on OK, so the caller's list is touched only through SetData and GetData.
        /// </summary>
        private PropertyList _props = new PropertyList();
        #endregion

        #region Constructor & Destructor
        public CommunicationTimeoutForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is false when called from a finalizer, and then managed components must
            // not be touched, so they are released only on an explicit Dispose.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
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
            this.timeoutGroup = new System.Windows.Forms.GroupBox();
            this.resetButton = new System.Windows.Forms.Button();
            this.tcpPrintTimeoutLabel = new System.Windows.Forms.Label();
            this.tcpPrintTimeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.connectNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pingNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.multicastNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tcpNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buildMessageNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reloadConfigNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ftpNumericUpDown)).BeginInit();
            this.timeoutGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcpPrintTimeoutNumericUpDown)).BeginInit();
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
            // timeoutGroup
            // 
            this.timeoutGroup.Controls.Add(this.tcpPrintTimeoutLabel);
            this.timeoutGroup.Controls.Add(this.tcpPrintTimeoutNumericUpDown);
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
            // resetButton
            // 
            resources.ApplyResources(this.resetButton, "resetButton");
            this.resetButton.Name = "resetButton";
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // tcpPrintTimeoutLabel
            // 
            resources.ApplyResources(this.tcpPrintTimeoutLabel, "tcpPrintTimeoutLabel");
            this.tcpPrintTimeoutLabel.Name = "tcpPrintTimeoutLabel";
            // 
            // tcpPrintTimeoutNumericUpDown
            // 
            this.tcpPrintTimeoutNumericUpDown.Increment = new decimal(new int[] {
            200,
            0,
            0,
            0});
            resources.ApplyResources(this.tcpPrintTimeoutNumericUpDown, "tcpPrintTimeoutNumericUpDown");
            this.tcpPrintTimeoutNumericUpDown.Maximum = new decimal(new int[] {
            120000,
            0,
            0,
            0});
            this.tcpPrintTimeoutNumericUpDown.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.tcpPrintTimeoutNumericUpDown.Name = "tcpPrintTimeoutNumericUpDown";
            this.tcpPrintTimeoutNumericUpDown.Value = new decimal(new int[] {
            15000,
            0,
            0,
            0});
            // 
            // CommunicationTimeoutForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.resetButton);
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
            this.timeoutGroup.ResumeLayout(false);
            this.timeoutGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcpPrintTimeoutNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Call this before the form is shown, because the values are read into the controls on
        /// Load.
        /// </summary>
        public void SetData(PropertyList props)
        {

            // The caller's list is merged into the form's own instance rather than stored. Edits
            // made in the dialog therefore never reach the caller's object until GetData copies
            // them out.
            _props.Update(props);
        }
        /// <summary>
        /// Read this after the dialog returns OK. After Cancel, _props still holds exactly what
        /// SetData supplied.
        /// </summary>
        public void GetData(PropertyList props)
        {
            // The direction is the reverse of SetData: the working list is the source and the
            // caller's list is updated from it.
            props.Update(_props);
        }
        #endregion

        #region Private Methods
        #region Event Handlers
        private void TimeoutForm_Load(object sender, EventArgs e)
        {
            // The helper runs on each spinner before any value is assigned. SetUIData then fills
            // them from _props as it stands at Load time.
            InitializeUI();
            SetUIData();
        }
        private void resetButton_Click(object sender, EventArgs e)
        {
            ResetUIData();
        }
        /// <summary>
        /// The button's DialogResult is OK, so a modal dialog closes after this handler anyway.
        /// GetUIData must copy the controls into _props here or the edits are lost.
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs e)
        {
            // GetUIData has no false path, so Close runs on every OK click once the values have
            // been copied.
            if (GetUIData(true))
            {
                this.Close();
            }
        }
        #endregion
        /// <summary>
        /// Any new timeout spinner needs a line here as well as matching lines in SetUIData,
        /// ResetUIData and GetUIData. Otherwise it is shown, reset or saved inconsistently.
        /// </summary>
        private void InitializeUI()
        {
            GeneralUtility.SetNumericUpDownMaxLength(this.connectNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(this.pingNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(this.multicastNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(this.ftpNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(this.tcpNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(this.buildMessageNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(this.reloadConfigNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(this.tcpPrintTimeoutNumericUpDown);
        }

        /// <summary>
        /// Every value passes through SafeSetNumericUpDown, so a stored value outside a control's
        /// range is shown as that range's nearest limit.
        /// </summary>
        private void SetUIData()
        {
            // These key strings must match the ones written in GetUIData exactly; a mismatch would
            // save under one name and read under another. For example, a stored ConnectTimeout of
            // 100000 shows as 60000 here, and OK then writes 60000 back.
            SafeSetNumericUpDown(connectNumericUpDown, _props.GetIntProperty("ConnectTimeout", CommunicationTimeout.ConnectTimeout));
            SafeSetNumericUpDown(pingNumericUpDown, _props.GetIntProperty("PingTimeout", CommunicationTimeout.PingTimeout));
            SafeSetNumericUpDown(multicastNumericUpDown, _props.GetIntProperty("MulticastTimeout", CommunicationTimeout.MulticastTimeout));

            SafeSetNumericUpDown(ftpNumericUpDown, _props.GetIntProperty("FtpCommandTimeout", CommunicationTimeout.FtpCommandTimeout));
            SafeSetNumericUpDown(tcpNumericUpDown, _props.GetIntProperty("GeneralTcpCommandTimeout", CommunicationTimeout.GeneralTcpCommandTimeout));
            SafeSetNumericUpDown(buildMessageNumericUpDown, _props.GetIntProperty("BuildMessageTcpCommandTimeout", CommunicationTimeout.BuildMessageTcpCommandTimeout));
            SafeSetNumericUpDown(reloadConfigNumericUpDown, _props.GetIntProperty("ReloadConfigTcpCommandTimeout", CommunicationTimeout.ReloadConfigTcpCommandTimeout));
            // This fallback comes from TcpPrintServer rather than CommunicationTimeout, unlike the
            // seven lines above.
            SafeSetNumericUpDown(tcpPrintTimeoutNumericUpDown, _props.GetIntProperty("TcpPrintTimeout", TcpPrintServer.TcpPrintTimeout));
        }
        /// <summary>
        /// This changes only the controls, and _props keeps its values until OK. These fixed values
        /// differ from the designer's initial ones (FTP 8000 against 15000), and 120000 is the TCP
        /// print control's maximum.
        /// </summary>
        private void ResetUIData()
        {
            // Defaults pass through the same clamping as stored values, so a default outside a
            // spinner's range is shown at the nearest limit.
            SafeSetNumericUpDown(connectNumericUpDown, CommunicationTimeout.DefaultConnectTimeout);
            SafeSetNumericUpDown(pingNumericUpDown, CommunicationTimeout.DefaultPingTimeout);
            SafeSetNumericUpDown(multicastNumericUpDown, CommunicationTimeout.DefaultMulticastTimeout);

            SafeSetNumericUpDown(ftpNumericUpDown, CommunicationTimeout.DefaultFtpCommandTimeout);
            SafeSetNumericUpDown(tcpNumericUpDown, CommunicationTimeout.DefaultGeneralTcpCommandTimeout);
            SafeSetNumericUpDown(buildMessageNumericUpDown, CommunicationTimeout.DefaultBuildMessageTcpCommandTimeout);
            SafeSetNumericUpDown(reloadConfigNumericUpDown, CommunicationTimeout.DefaultReloadConfigTcpCommandTimeout);
            SafeSetNumericUpDown(tcpPrintTimeoutNumericUpDown, TcpPrintServer.DefaultTcpPrintTimeout);
        }

        /// <summary>
        /// This always returns true. No control allows more than 120000, so the cast to int cannot
        /// overflow.
        /// </summary>
        private Boolean GetUIData(Boolean prompt)
        {
            // Each key written here is one that SetUIData reads. An in-range value such as 3000
            // therefore makes a round trip unchanged, while a clamped value is saved as the
            // clamped number.
            _props.SetProperty("ConnectTimeout", (int)connectNumericUpDown.Value);
            _props.SetProperty("PingTimeout", (int)pingNumericUpDown.Value);
            _props.SetProperty("MulticastTimeout", (int)multicastNumericUpDown.Value);

            _props.SetProperty("FtpCommandTimeout", (int)ftpNumericUpDown.Value);
            _props.SetProperty("GeneralTcpCommandTimeout", (int)tcpNumericUpDown.Value);
            _props.SetProperty("BuildMessageTcpCommandTimeout", (int)buildMessageNumericUpDown.Value);
            _props.SetProperty("ReloadConfigTcpCommandTimeout", (int)reloadConfigNumericUpDown.Value);

            // The TCP print timeout is stored under its own key alongside the CommunicationTimeout
            // keys in the same list.
            _props.SetProperty("TcpPrintTimeout", (int)tcpPrintTimeoutNumericUpDown.Value);

            return true;
        }

        /// <summary>
        /// Setting NumericUpDown.Value outside Minimum..Maximum throws ArgumentOutOfRangeException,
        /// so the value is clamped instead. For example, 200 becomes 500 on any control, and 150000
        /// becomes 60000 on the connect control and 120000 on the TCP control.
        /// </summary>
        private void SafeSetNumericUpDown(NumericUpDown control, int value)
        {
            // The int is converted implicitly to decimal for these comparisons. A value exactly at
            // a limit, such as 500 or 60000 on the connect spinner, is not less or greater than
            // it, so it reaches the last branch and is set unchanged.
            if (value < control.Minimum)
            {
                control.Value = control.Minimum;
            }
            else if (value > control.Maximum)
            {
                control.Value = control.Maximum;
            }
            else
            {
                control.Value = value;
            }
        }
        #endregion
    }
}
