using System.Windows.Forms;
namespace NorleRio.TcpUtility.TcpUtility
{
    /// <summary>
    /// Designer UI layout and controls
    /// </summary>
    public partial class TcpUtilityForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TcpUtilityForm));
            this.printerCommandLogRichTextBox = new System.Windows.Forms.RichTextBox();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.commandTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.commandLabel = new System.Windows.Forms.Label();
            this.commandComboBox = new System.Windows.Forms.ComboBox();
            this.sendButton = new System.Windows.Forms.Button();
            this.commandOptionsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.closeButton = new System.Windows.Forms.Button();
            this.hexInputCheckBox = new System.Windows.Forms.CheckBox();
            this.timeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.hexLogCheckBox = new System.Windows.Forms.CheckBox();
            this.timoutLabel = new System.Windows.Forms.Label();
            this.connectionTabControl = new System.Windows.Forms.TabControl();
            this.printerConnectionTabPage = new System.Windows.Forms.TabPage();
            this.printerTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.printerConnectionPanel = new System.Windows.Forms.Panel();
            this.printerNICAdapterComboBox = new System.Windows.Forms.ComboBox();
            this.printerNICAdapterLabel = new System.Windows.Forms.Label();
            this.printerIPLabel = new System.Windows.Forms.Label();
            this.printerGroupAddressTextBox = new System.Windows.Forms.TextBox();
            this.printerIPComboBox = new System.Windows.Forms.ComboBox();
            this.printerDefaultButton = new System.Windows.Forms.Button();
            this.printerGroupAddressLabel = new System.Windows.Forms.Label();
            this.printerSearchButton = new System.Windows.Forms.Button();
            this.printerPortLabel = new System.Windows.Forms.Label();
            this.printerDisconnectButton = new System.Windows.Forms.Button();
            this.printerPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.printerConnectButton = new System.Windows.Forms.Button();
            this.printerGroupPortLabel = new System.Windows.Forms.Label();
            this.printerGroupPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.dbServerTabPage = new System.Windows.Forms.TabPage();
            this.dbServerTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.dbServerCommandLogRichTextBox = new System.Windows.Forms.RichTextBox();
            this.dbServerPanel = new System.Windows.Forms.Panel();
            this.dbServerNICAdapterComboBox = new System.Windows.Forms.ComboBox();
            this.dbServerNICAdapterLabel = new System.Windows.Forms.Label();
            this.dbServerDefaultButton = new System.Windows.Forms.Button();
            this.dbServerDisconnectButton = new System.Windows.Forms.Button();
            this.dbServerConnectButton = new System.Windows.Forms.Button();
            this.dbServerGroupAddressTextBox = new System.Windows.Forms.TextBox();
            this.dbServerPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.dbServerGroupAddressLabel = new System.Windows.Forms.Label();
            this.dbServerPortLabel = new System.Windows.Forms.Label();
            this.dbServerSearchButton = new System.Windows.Forms.Button();
            this.dbServerIPComboBox = new System.Windows.Forms.ComboBox();
            this.dbServerGroupPortLabel = new System.Windows.Forms.Label();
            this.dbServerIPLabel = new System.Windows.Forms.Label();
            this.dbServerGroupPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.tabImageList = new System.Windows.Forms.ImageList(this.components);
            this.checkConnectionTimer = new System.Windows.Forms.Timer(this.components);
            this.mainTableLayoutPanel.SuspendLayout();
            this.commandTableLayoutPanel.SuspendLayout();
            this.commandOptionsTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutNumericUpDown)).BeginInit();
            this.connectionTabControl.SuspendLayout();
            this.printerConnectionTabPage.SuspendLayout();
            this.printerTableLayoutPanel.SuspendLayout();
            this.printerConnectionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printerPortNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printerGroupPortNumericUpDown)).BeginInit();
            this.dbServerTabPage.SuspendLayout();
            this.dbServerTableLayoutPanel.SuspendLayout();
            this.dbServerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbServerPortNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbServerGroupPortNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // printerCommandLogRichTextBox
            // 
            this.printerCommandLogRichTextBox.BackColor = System.Drawing.Color.White;
            this.printerCommandLogRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printerCommandLogRichTextBox.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.printerCommandLogRichTextBox.Location = new System.Drawing.Point(0, 0);
            this.printerCommandLogRichTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.printerCommandLogRichTextBox.Name = "printerCommandLogRichTextBox";
            this.printerCommandLogRichTextBox.ReadOnly = true;
            this.printerCommandLogRichTextBox.Size = new System.Drawing.Size(620, 266);
            this.printerCommandLogRichTextBox.TabIndex = 0;
            this.printerCommandLogRichTextBox.Text = "";
            this.printerCommandLogRichTextBox.WordWrap = false;
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Controls.Add(this.commandTableLayoutPanel, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.commandOptionsTableLayoutPanel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.connectionTabControl, 0, 0);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
            this.mainTableLayoutPanel.RowCount = 3;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(644, 504);
            this.mainTableLayoutPanel.TabIndex = 0;
            // 
            // commandTableLayoutPanel
            // 
            this.commandTableLayoutPanel.ColumnCount = 3;
            this.commandTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.commandTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.commandTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.commandTableLayoutPanel.Controls.Add(this.commandLabel, 0, 0);
            this.commandTableLayoutPanel.Controls.Add(this.commandComboBox, 1, 0);
            this.commandTableLayoutPanel.Controls.Add(this.sendButton, 2, 0);
            this.commandTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.commandTableLayoutPanel.Location = new System.Drawing.Point(8, 427);
            this.commandTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.commandTableLayoutPanel.Name = "commandTableLayoutPanel";
            this.commandTableLayoutPanel.RowCount = 1;
            this.commandTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.commandTableLayoutPanel.Size = new System.Drawing.Size(628, 32);
            this.commandTableLayoutPanel.TabIndex = 2;
            // 
            // commandLabel
            // 
            this.commandLabel.AutoSize = true;
            this.commandLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.commandLabel.Location = new System.Drawing.Point(0, 0);
            this.commandLabel.Margin = new System.Windows.Forms.Padding(0);
            this.commandLabel.Name = "commandLabel";
            this.commandLabel.Size = new System.Drawing.Size(90, 32);
            this.commandLabel.TabIndex = 0;
            this.commandLabel.Text = "TCP Co&mmand:";
            this.commandLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // commandComboBox
            // 
            this.commandComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.commandComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.commandComboBox.DropDownHeight = 300;
            this.commandComboBox.DropDownWidth = 400;
            this.commandComboBox.FormattingEnabled = true;
            this.commandComboBox.IntegralHeight = false;
            this.commandComboBox.Location = new System.Drawing.Point(90, 5);
            this.commandComboBox.Margin = new System.Windows.Forms.Padding(0, 5, 10, 4);
            this.commandComboBox.Name = "commandComboBox";
            this.commandComboBox.Size = new System.Drawing.Size(418, 21);
            this.commandComboBox.TabIndex = 1;
            this.commandComboBox.SelectedIndexChanged += new System.EventHandler(this.commandComboBox_SelectedIndexChanged);
            this.commandComboBox.TextUpdate += new System.EventHandler(this.commandComboBox_TextUpdate);
            this.commandComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.commandComboBox_KeyDown);
            this.commandComboBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.commandComboBox_PreviewKeyDown);
            // 
            // sendButton
            // 
            this.sendButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sendButton.Location = new System.Drawing.Point(521, 3);
            this.sendButton.Name = "sendButton";
            this.sendButton.Size = new System.Drawing.Size(104, 26);
            this.sendButton.TabIndex = 2;
            this.sendButton.Text = "&Send";
            this.sendButton.UseVisualStyleBackColor = true;
            this.sendButton.Click += new System.EventHandler(this.sendButton_Click);
            // 
            // commandOptionsTableLayoutPanel
            // 
            this.commandOptionsTableLayoutPanel.ColumnCount = 5;
            this.commandOptionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.commandOptionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.commandOptionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.commandOptionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.commandOptionsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.commandOptionsTableLayoutPanel.Controls.Add(this.closeButton, 4, 0);
            this.commandOptionsTableLayoutPanel.Controls.Add(this.hexInputCheckBox, 2, 0);
            this.commandOptionsTableLayoutPanel.Controls.Add(this.timeoutNumericUpDown, 1, 0);
            this.commandOptionsTableLayoutPanel.Controls.Add(this.hexLogCheckBox, 3, 0);
            this.commandOptionsTableLayoutPanel.Controls.Add(this.timoutLabel, 0, 0);
            this.commandOptionsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.commandOptionsTableLayoutPanel.Location = new System.Drawing.Point(8, 464);
            this.commandOptionsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.commandOptionsTableLayoutPanel.Name = "commandOptionsTableLayoutPanel";
            this.commandOptionsTableLayoutPanel.RowCount = 1;
            this.commandOptionsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.commandOptionsTableLayoutPanel.Size = new System.Drawing.Size(628, 32);
            this.commandOptionsTableLayoutPanel.TabIndex = 3;
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.closeButton.Location = new System.Drawing.Point(521, 3);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(104, 26);
            this.closeButton.TabIndex = 4;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // hexInputCheckBox
            // 
            this.hexInputCheckBox.AutoSize = true;
            this.hexInputCheckBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.hexInputCheckBox.Location = new System.Drawing.Point(198, 3);
            this.hexInputCheckBox.Name = "hexInputCheckBox";
            this.hexInputCheckBox.Size = new System.Drawing.Size(115, 26);
            this.hexInputCheckBox.TabIndex = 2;
            this.hexInputCheckBox.Text = "Input in &HEX bytes";
            this.hexInputCheckBox.UseVisualStyleBackColor = true;
            // 
            // timeoutNumericUpDown
            // 
            this.timeoutNumericUpDown.Dock = System.Windows.Forms.DockStyle.Left;
            this.timeoutNumericUpDown.Increment = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.timeoutNumericUpDown.Location = new System.Drawing.Point(90, 5);
            this.timeoutNumericUpDown.Margin = new System.Windows.Forms.Padding(0, 5, 4, 4);
            this.timeoutNumericUpDown.Maximum = new decimal(new int[] {
            600000,
            0,
            0,
            0});
            this.timeoutNumericUpDown.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.timeoutNumericUpDown.Name = "timeoutNumericUpDown";
            this.timeoutNumericUpDown.Size = new System.Drawing.Size(80, 21);
            this.timeoutNumericUpDown.TabIndex = 1;
            this.timeoutNumericUpDown.ThousandsSeparator = true;
            this.timeoutNumericUpDown.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            // 
            // hexLogCheckBox
            // 
            this.hexLogCheckBox.AutoSize = true;
            this.hexLogCheckBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.hexLogCheckBox.Location = new System.Drawing.Point(338, 3);
            this.hexLogCheckBox.Name = "hexLogCheckBox";
            this.hexLogCheckBox.Size = new System.Drawing.Size(160, 26);
            this.hexLogCheckBox.TabIndex = 3;
            this.hexLogCheckBox.Text = "Also display data HE&X in Log";
            this.hexLogCheckBox.UseVisualStyleBackColor = true;
            this.hexLogCheckBox.CheckedChanged += new System.EventHandler(this.hexLogCheckBox_CheckedChanged);
            // 
            // timoutLabel
            // 
            this.timoutLabel.AutoSize = true;
            this.timoutLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.timoutLabel.Location = new System.Drawing.Point(0, 0);
            this.timoutLabel.Margin = new System.Windows.Forms.Padding(0);
            this.timoutLabel.Name = "timoutLabel";
            this.timoutLabel.Size = new System.Drawing.Size(90, 32);
            this.timoutLabel.TabIndex = 0;
            this.timoutLabel.Text = "&Timeout(ms):";
            this.timoutLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // connectionTabControl
            // 
            this.connectionTabControl.Controls.Add(this.printerConnectionTabPage);
            this.connectionTabControl.Controls.Add(this.dbServerTabPage);
            this.connectionTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.connectionTabControl.ImageList = this.tabImageList;
            this.connectionTabControl.Location = new System.Drawing.Point(8, 10);
            this.connectionTabControl.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.connectionTabControl.Name = "connectionTabControl";
            this.connectionTabControl.Padding = new System.Drawing.Point(8, 6);
            this.connectionTabControl.SelectedIndex = 0;
            this.connectionTabControl.Size = new System.Drawing.Size(628, 412);
            this.connectionTabControl.TabIndex = 1;
            this.connectionTabControl.SelectedIndexChanged += new System.EventHandler(this.connectionTabControl_SelectedIndexChanged);
            // 
            // printerConnectionTabPage
            // 
            this.printerConnectionTabPage.Controls.Add(this.printerTableLayoutPanel);
            this.printerConnectionTabPage.ImageKey = "PRINTER_DISABLED";
            this.printerConnectionTabPage.Location = new System.Drawing.Point(4, 37);
            this.printerConnectionTabPage.Name = "printerConnectionTabPage";
            this.printerConnectionTabPage.Size = new System.Drawing.Size(620, 371);
            this.printerConnectionTabPage.TabIndex = 0;
            this.printerConnectionTabPage.Text = "Printer Connection";
            this.printerConnectionTabPage.UseVisualStyleBackColor = true;
            // 
            // printerTableLayoutPanel
            // 
            this.printerTableLayoutPanel.ColumnCount = 1;
            this.printerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.printerTableLayoutPanel.Controls.Add(this.printerConnectionPanel, 0, 1);
            this.printerTableLayoutPanel.Controls.Add(this.printerCommandLogRichTextBox, 0, 0);
            this.printerTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printerTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.printerTableLayoutPanel.Name = "printerTableLayoutPanel";
            this.printerTableLayoutPanel.RowCount = 2;
            this.printerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.printerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.printerTableLayoutPanel.Size = new System.Drawing.Size(620, 371);
            this.printerTableLayoutPanel.TabIndex = 0;
            // 
            // printerConnectionPanel
            // 
            this.printerConnectionPanel.Controls.Add(this.printerNICAdapterComboBox);
            this.printerConnectionPanel.Controls.Add(this.printerNICAdapterLabel);
            this.printerConnectionPanel.Controls.Add(this.printerIPLabel);
            this.printerConnectionPanel.Controls.Add(this.printerGroupAddressTextBox);
            this.printerConnectionPanel.Controls.Add(this.printerIPComboBox);
            this.printerConnectionPanel.Controls.Add(this.printerDefaultButton);
            this.printerConnectionPanel.Controls.Add(this.printerGroupAddressLabel);
            this.printerConnectionPanel.Controls.Add(this.printerSearchButton);
            this.printerConnectionPanel.Controls.Add(this.printerPortLabel);
            this.printerConnectionPanel.Controls.Add(this.printerDisconnectButton);
            this.printerConnectionPanel.Controls.Add(this.printerPortNumericUpDown);
            this.printerConnectionPanel.Controls.Add(this.printerConnectButton);
            this.printerConnectionPanel.Controls.Add(this.printerGroupPortLabel);
            this.printerConnectionPanel.Controls.Add(this.printerGroupPortNumericUpDown);
            this.printerConnectionPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printerConnectionPanel.Location = new System.Drawing.Point(0, 266);
            this.printerConnectionPanel.Margin = new System.Windows.Forms.Padding(0);
            this.printerConnectionPanel.Name = "printerConnectionPanel";
            this.printerConnectionPanel.Size = new System.Drawing.Size(620, 105);
            this.printerConnectionPanel.TabIndex = 0;
            // 
            // printerNICAdapterComboBox
            // 
            this.printerNICAdapterComboBox.DropDownHeight = 300;
            this.printerNICAdapterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printerNICAdapterComboBox.DropDownWidth = 300;
            this.printerNICAdapterComboBox.FormattingEnabled = true;
            this.printerNICAdapterComboBox.IntegralHeight = false;
            this.printerNICAdapterComboBox.Location = new System.Drawing.Point(94, 11);
            this.printerNICAdapterComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.printerNICAdapterComboBox.Name = "printerNICAdapterComboBox";
            this.printerNICAdapterComboBox.Size = new System.Drawing.Size(490, 21);
            this.printerNICAdapterComboBox.TabIndex = 1;
            // 
            // printerNICAdapterLabel
            // 
            this.printerNICAdapterLabel.AutoSize = true;
            this.printerNICAdapterLabel.Location = new System.Drawing.Point(6, 14);
            this.printerNICAdapterLabel.Name = "printerNICAdapterLabel";
            this.printerNICAdapterLabel.Size = new System.Drawing.Size(71, 13);
            this.printerNICAdapterLabel.TabIndex = 0;
            this.printerNICAdapterLabel.Text = "NIC Adapter:";
            this.printerNICAdapterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // printerIPLabel
            // 
            this.printerIPLabel.AutoSize = true;
            this.printerIPLabel.Location = new System.Drawing.Point(6, 76);
            this.printerIPLabel.Name = "printerIPLabel";
            this.printerIPLabel.Size = new System.Drawing.Size(63, 13);
            this.printerIPLabel.TabIndex = 8;
            this.printerIPLabel.Text = "&IP Address:";
            this.printerIPLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // printerGroupAddressTextBox
            // 
            this.printerGroupAddressTextBox.Location = new System.Drawing.Point(94, 42);
            this.printerGroupAddressTextBox.Name = "printerGroupAddressTextBox";
            this.printerGroupAddressTextBox.Size = new System.Drawing.Size(127, 21);
            this.printerGroupAddressTextBox.TabIndex = 3;
            this.printerGroupAddressTextBox.Text = "239.77.69.66";
            // 
            // printerIPComboBox
            // 
            this.printerIPComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.printerIPComboBox.DropDownHeight = 300;
            this.printerIPComboBox.DropDownWidth = 300;
            this.printerIPComboBox.FormattingEnabled = true;
            this.printerIPComboBox.IntegralHeight = false;
            this.printerIPComboBox.Location = new System.Drawing.Point(94, 75);
            this.printerIPComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.printerIPComboBox.Name = "printerIPComboBox";
            this.printerIPComboBox.Size = new System.Drawing.Size(127, 21);
            this.printerIPComboBox.TabIndex = 9;
            this.printerIPComboBox.SelectedIndexChanged += new System.EventHandler(this.printerIPComboBox_SelectedIndexChanged);
            this.printerIPComboBox.TextChanged += new System.EventHandler(this.printerIPComboBox_TextChanged);
            this.printerIPComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.printerIPComboBox_KeyDown);
            // 
            // printerDefaultButton
            // 
            this.printerDefaultButton.Location = new System.Drawing.Point(474, 40);
            this.printerDefaultButton.Name = "printerDefaultButton";
            this.printerDefaultButton.Size = new System.Drawing.Size(110, 26);
            this.printerDefaultButton.TabIndex = 7;
            this.printerDefaultButton.Text = "Set to Default";
            this.printerDefaultButton.UseVisualStyleBackColor = true;
            this.printerDefaultButton.Click += new System.EventHandler(this.printerDefaultButton_Click);
            // 
            // printerGroupAddressLabel
            // 
            this.printerGroupAddressLabel.AutoSize = true;
            this.printerGroupAddressLabel.Location = new System.Drawing.Point(6, 44);
            this.printerGroupAddressLabel.Name = "printerGroupAddressLabel";
            this.printerGroupAddressLabel.Size = new System.Drawing.Size(82, 13);
            this.printerGroupAddressLabel.TabIndex = 2;
            this.printerGroupAddressLabel.Text = "&Group Address:";
            this.printerGroupAddressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // printerSearchButton
            // 
            this.printerSearchButton.Location = new System.Drawing.Point(354, 40);
            this.printerSearchButton.Name = "printerSearchButton";
            this.printerSearchButton.Size = new System.Drawing.Size(110, 26);
            this.printerSearchButton.TabIndex = 6;
            this.printerSearchButton.Text = "Auto Search";
            this.printerSearchButton.UseVisualStyleBackColor = true;
            this.printerSearchButton.Click += new System.EventHandler(this.printerSearchButton_Click);
            // 
            // printerPortLabel
            // 
            this.printerPortLabel.AutoSize = true;
            this.printerPortLabel.Location = new System.Drawing.Point(239, 76);
            this.printerPortLabel.Name = "printerPortLabel";
            this.printerPortLabel.Size = new System.Drawing.Size(31, 13);
            this.printerPortLabel.TabIndex = 10;
            this.printerPortLabel.Text = "&Port:";
            this.printerPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // printerDisconnectButton
            // 
            this.printerDisconnectButton.Location = new System.Drawing.Point(474, 72);
            this.printerDisconnectButton.Name = "printerDisconnectButton";
            this.printerDisconnectButton.Size = new System.Drawing.Size(110, 26);
            this.printerDisconnectButton.TabIndex = 13;
            this.printerDisconnectButton.Text = "Disconnect";
            this.printerDisconnectButton.UseVisualStyleBackColor = true;
            this.printerDisconnectButton.Click += new System.EventHandler(this.printerDisconnectButton_Click);
            // 
            // printerPortNumericUpDown
            // 
            this.printerPortNumericUpDown.Location = new System.Drawing.Point(276, 75);
            this.printerPortNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.printerPortNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.printerPortNumericUpDown.Name = "printerPortNumericUpDown";
            this.printerPortNumericUpDown.Size = new System.Drawing.Size(61, 21);
            this.printerPortNumericUpDown.TabIndex = 11;
            this.printerPortNumericUpDown.Value = new decimal(new int[] {
            4000,
            0,
            0,
            0});
            // 
            // printerConnectButton
            // 
            this.printerConnectButton.Location = new System.Drawing.Point(354, 72);
            this.printerConnectButton.Name = "printerConnectButton";
            this.printerConnectButton.Size = new System.Drawing.Size(110, 26);
            this.printerConnectButton.TabIndex = 12;
            this.printerConnectButton.Text = "Connect";
            this.printerConnectButton.UseVisualStyleBackColor = true;
            this.printerConnectButton.Click += new System.EventHandler(this.printerConnectButton_Click);
            // 
            // printerGroupPortLabel
            // 
            this.printerGroupPortLabel.AutoSize = true;
            this.printerGroupPortLabel.Location = new System.Drawing.Point(239, 44);
            this.printerGroupPortLabel.Name = "printerGroupPortLabel";
            this.printerGroupPortLabel.Size = new System.Drawing.Size(31, 13);
            this.printerGroupPortLabel.TabIndex = 4;
            this.printerGroupPortLabel.Text = "&Port:";
            this.printerGroupPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // printerGroupPortNumericUpDown
            // 
            this.printerGroupPortNumericUpDown.Location = new System.Drawing.Point(276, 43);
            this.printerGroupPortNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.printerGroupPortNumericUpDown.Name = "printerGroupPortNumericUpDown";
            this.printerGroupPortNumericUpDown.Size = new System.Drawing.Size(61, 21);
            this.printerGroupPortNumericUpDown.TabIndex = 5;
            this.printerGroupPortNumericUpDown.Value = new decimal(new int[] {
            46810,
            0,
            0,
            0});
            // 
            // dbServerTabPage
            // 
            this.dbServerTabPage.Controls.Add(this.dbServerTableLayoutPanel);
            this.dbServerTabPage.ImageKey = "DB_DISABLED";
            this.dbServerTabPage.Location = new System.Drawing.Point(4, 37);
            this.dbServerTabPage.Name = "dbServerTabPage";
            this.dbServerTabPage.Size = new System.Drawing.Size(620, 371);
            this.dbServerTabPage.TabIndex = 1;
            this.dbServerTabPage.Text = "DB Message Server";
            this.dbServerTabPage.UseVisualStyleBackColor = true;
            // 
            // dbServerTableLayoutPanel
            // 
            this.dbServerTableLayoutPanel.ColumnCount = 1;
            this.dbServerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.dbServerTableLayoutPanel.Controls.Add(this.dbServerCommandLogRichTextBox, 0, 0);
            this.dbServerTableLayoutPanel.Controls.Add(this.dbServerPanel, 0, 1);
            this.dbServerTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbServerTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.dbServerTableLayoutPanel.Name = "dbServerTableLayoutPanel";
            this.dbServerTableLayoutPanel.RowCount = 2;
            this.dbServerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.dbServerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.dbServerTableLayoutPanel.Size = new System.Drawing.Size(620, 371);
            this.dbServerTableLayoutPanel.TabIndex = 0;
            // 
            // dbServerCommandLogRichTextBox
            // 
            this.dbServerCommandLogRichTextBox.BackColor = System.Drawing.Color.White;
            this.dbServerCommandLogRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbServerCommandLogRichTextBox.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbServerCommandLogRichTextBox.Location = new System.Drawing.Point(0, 0);
            this.dbServerCommandLogRichTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.dbServerCommandLogRichTextBox.Name = "dbServerCommandLogRichTextBox";
            this.dbServerCommandLogRichTextBox.ReadOnly = true;
            this.dbServerCommandLogRichTextBox.Size = new System.Drawing.Size(620, 266);
            this.dbServerCommandLogRichTextBox.TabIndex = 1;
            this.dbServerCommandLogRichTextBox.Text = "";
            this.dbServerCommandLogRichTextBox.WordWrap = false;
            // 
            // dbServerPanel
            // 
            this.dbServerPanel.Controls.Add(this.dbServerNICAdapterComboBox);
            this.dbServerPanel.Controls.Add(this.dbServerNICAdapterLabel);
            this.dbServerPanel.Controls.Add(this.dbServerDefaultButton);
            this.dbServerPanel.Controls.Add(this.dbServerDisconnectButton);
            this.dbServerPanel.Controls.Add(this.dbServerConnectButton);
            this.dbServerPanel.Controls.Add(this.dbServerGroupAddressTextBox);
            this.dbServerPanel.Controls.Add(this.dbServerPortNumericUpDown);
            this.dbServerPanel.Controls.Add(this.dbServerGroupAddressLabel);
            this.dbServerPanel.Controls.Add(this.dbServerPortLabel);
            this.dbServerPanel.Controls.Add(this.dbServerSearchButton);
            this.dbServerPanel.Controls.Add(this.dbServerIPComboBox);
            this.dbServerPanel.Controls.Add(this.dbServerGroupPortLabel);
            this.dbServerPanel.Controls.Add(this.dbServerIPLabel);
            this.dbServerPanel.Controls.Add(this.dbServerGroupPortNumericUpDown);
            this.dbServerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbServerPanel.Location = new System.Drawing.Point(0, 266);
            this.dbServerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.dbServerPanel.Name = "dbServerPanel";
            this.dbServerPanel.Size = new System.Drawing.Size(620, 105);
            this.dbServerPanel.TabIndex = 0;
            // 
            // dbServerNICAdapterComboBox
            // 
            this.dbServerNICAdapterComboBox.DropDownHeight = 300;
            this.dbServerNICAdapterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dbServerNICAdapterComboBox.DropDownWidth = 300;
            this.dbServerNICAdapterComboBox.FormattingEnabled = true;
            this.dbServerNICAdapterComboBox.IntegralHeight = false;
            this.dbServerNICAdapterComboBox.Location = new System.Drawing.Point(94, 11);
            this.dbServerNICAdapterComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.dbServerNICAdapterComboBox.Name = "dbServerNICAdapterComboBox";
            this.dbServerNICAdapterComboBox.Size = new System.Drawing.Size(490, 21);
            this.dbServerNICAdapterComboBox.TabIndex = 1;
            // 
            // dbServerNICAdapterLabel
            // 
            this.dbServerNICAdapterLabel.AutoSize = true;
            this.dbServerNICAdapterLabel.Location = new System.Drawing.Point(6, 14);
            this.dbServerNICAdapterLabel.Name = "dbServerNICAdapterLabel";
            this.dbServerNICAdapterLabel.Size = new System.Drawing.Size(71, 13);
            this.dbServerNICAdapterLabel.TabIndex = 0;
            this.dbServerNICAdapterLabel.Text = "NIC Adapter:";
            this.dbServerNICAdapterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbServerDefaultButton
            // 
            this.dbServerDefaultButton.Location = new System.Drawing.Point(474, 40);
            this.dbServerDefaultButton.Name = "dbServerDefaultButton";
            this.dbServerDefaultButton.Size = new System.Drawing.Size(110, 26);
            this.dbServerDefaultButton.TabIndex = 7;
            this.dbServerDefaultButton.Text = "Set to Default";
            this.dbServerDefaultButton.UseVisualStyleBackColor = true;
            this.dbServerDefaultButton.Click += new System.EventHandler(this.dbServerDefaultButton_Click);
            // 
            // dbServerDisconnectButton
            // 
            this.dbServerDisconnectButton.Location = new System.Drawing.Point(474, 72);
            this.dbServerDisconnectButton.Name = "dbServerDisconnectButton";
            this.dbServerDisconnectButton.Size = new System.Drawing.Size(110, 26);
            this.dbServerDisconnectButton.TabIndex = 13;
            this.dbServerDisconnectButton.Text = "Disconnect";
            this.dbServerDisconnectButton.UseVisualStyleBackColor = true;
            this.dbServerDisconnectButton.Click += new System.EventHandler(this.dbServerDisconnectButton_Click);
            // 
            // dbServerConnectButton
            // 
            this.dbServerConnectButton.Location = new System.Drawing.Point(354, 72);
            this.dbServerConnectButton.Name = "dbServerConnectButton";
            this.dbServerConnectButton.Size = new System.Drawing.Size(110, 26);
            this.dbServerConnectButton.TabIndex = 12;
            this.dbServerConnectButton.Text = "Connect";
            this.dbServerConnectButton.UseVisualStyleBackColor = true;
            this.dbServerConnectButton.Click += new System.EventHandler(this.dbServerConnectButton_Click);
            // 
            // dbServerGroupAddressTextBox
            // 
            this.dbServerGroupAddressTextBox.Location = new System.Drawing.Point(94, 42);
            this.dbServerGroupAddressTextBox.Name = "dbServerGroupAddressTextBox";
            this.dbServerGroupAddressTextBox.Size = new System.Drawing.Size(127, 21);
            this.dbServerGroupAddressTextBox.TabIndex = 3;
            this.dbServerGroupAddressTextBox.Text = "239.77.69.66";
            // 
            // dbServerPortNumericUpDown
            // 
            this.dbServerPortNumericUpDown.Location = new System.Drawing.Point(276, 75);
            this.dbServerPortNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.dbServerPortNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dbServerPortNumericUpDown.Name = "dbServerPortNumericUpDown";
            this.dbServerPortNumericUpDown.Size = new System.Drawing.Size(61, 21);
            this.dbServerPortNumericUpDown.TabIndex = 11;
            this.dbServerPortNumericUpDown.Value = new decimal(new int[] {
            4000,
            0,
            0,
            0});
            // 
            // dbServerGroupAddressLabel
            // 
            this.dbServerGroupAddressLabel.AutoSize = true;
            this.dbServerGroupAddressLabel.Location = new System.Drawing.Point(6, 44);
            this.dbServerGroupAddressLabel.Name = "dbServerGroupAddressLabel";
            this.dbServerGroupAddressLabel.Size = new System.Drawing.Size(82, 13);
            this.dbServerGroupAddressLabel.TabIndex = 2;
            this.dbServerGroupAddressLabel.Text = "&Group Address:";
            this.dbServerGroupAddressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbServerPortLabel
            // 
            this.dbServerPortLabel.AutoSize = true;
            this.dbServerPortLabel.Location = new System.Drawing.Point(239, 76);
            this.dbServerPortLabel.Name = "dbServerPortLabel";
            this.dbServerPortLabel.Size = new System.Drawing.Size(31, 13);
            this.dbServerPortLabel.TabIndex = 10;
            this.dbServerPortLabel.Text = "&Port:";
            this.dbServerPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbServerSearchButton
            // 
            this.dbServerSearchButton.Location = new System.Drawing.Point(354, 40);
            this.dbServerSearchButton.Name = "dbServerSearchButton";
            this.dbServerSearchButton.Size = new System.Drawing.Size(110, 26);
            this.dbServerSearchButton.TabIndex = 6;
            this.dbServerSearchButton.Text = "Auto Search";
            this.dbServerSearchButton.UseVisualStyleBackColor = true;
            this.dbServerSearchButton.Click += new System.EventHandler(this.dbServerSearchButton_Click);
            // 
            // dbServerIPComboBox
            // 
            this.dbServerIPComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.dbServerIPComboBox.DropDownHeight = 300;
            this.dbServerIPComboBox.DropDownWidth = 300;
            this.dbServerIPComboBox.FormattingEnabled = true;
            this.dbServerIPComboBox.IntegralHeight = false;
            this.dbServerIPComboBox.Location = new System.Drawing.Point(94, 75);
            this.dbServerIPComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.dbServerIPComboBox.Name = "dbServerIPComboBox";
            this.dbServerIPComboBox.Size = new System.Drawing.Size(127, 21);
            this.dbServerIPComboBox.TabIndex = 9;
            this.dbServerIPComboBox.SelectedIndexChanged += new System.EventHandler(this.dbServerIPComboBox_SelectedIndexChanged);
            this.dbServerIPComboBox.TextChanged += new System.EventHandler(this.dbServerIPComboBox_TextChanged);
            this.dbServerIPComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dbServerIPComboBox_KeyDown);
            // 
            // dbServerGroupPortLabel
            // 
            this.dbServerGroupPortLabel.AutoSize = true;
            this.dbServerGroupPortLabel.Location = new System.Drawing.Point(239, 44);
            this.dbServerGroupPortLabel.Name = "dbServerGroupPortLabel";
            this.dbServerGroupPortLabel.Size = new System.Drawing.Size(31, 13);
            this.dbServerGroupPortLabel.TabIndex = 4;
            this.dbServerGroupPortLabel.Text = "&Port:";
            this.dbServerGroupPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbServerIPLabel
            // 
            this.dbServerIPLabel.AutoSize = true;
            this.dbServerIPLabel.Location = new System.Drawing.Point(6, 76);
            this.dbServerIPLabel.Name = "dbServerIPLabel";
            this.dbServerIPLabel.Size = new System.Drawing.Size(63, 13);
            this.dbServerIPLabel.TabIndex = 8;
            this.dbServerIPLabel.Text = "&IP Address:";
            this.dbServerIPLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbServerGroupPortNumericUpDown
            // 
            this.dbServerGroupPortNumericUpDown.Location = new System.Drawing.Point(276, 43);
            this.dbServerGroupPortNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.dbServerGroupPortNumericUpDown.Name = "dbServerGroupPortNumericUpDown";
            this.dbServerGroupPortNumericUpDown.Size = new System.Drawing.Size(61, 21);
            this.dbServerGroupPortNumericUpDown.TabIndex = 5;
            this.dbServerGroupPortNumericUpDown.Value = new decimal(new int[] {
            46810,
            0,
            0,
            0});
            // 
            // tabImageList
            // 
            this.tabImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tabImageList.ImageStream")));
            this.tabImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.tabImageList.Images.SetKeyName(0, "DB_DISABLED");
            this.tabImageList.Images.SetKeyName(1, "DB_ENABLED");
            this.tabImageList.Images.SetKeyName(2, "PRINTER_DISABLED");
            this.tabImageList.Images.SetKeyName(3, "PRINTER_ENABLED");
            // 
            // checkConnectionTimer
            // 
            this.checkConnectionTimer.Enabled = true;
            this.checkConnectionTimer.Interval = 3000;
            this.checkConnectionTimer.Tick += new System.EventHandler(this.checkConnectionTimer_Tick);
            // 
            // TcpUtilityForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(644, 504);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(660, 400);
            this.Name = "TcpUtilityForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "{0} TCP Utility {1} {2}";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TcpUtilityForm_FormClosed);
            this.Load += new System.EventHandler(this.TcpUtilityForm_Load);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.commandTableLayoutPanel.ResumeLayout(false);
            this.commandTableLayoutPanel.PerformLayout();
            this.commandOptionsTableLayoutPanel.ResumeLayout(false);
            this.commandOptionsTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutNumericUpDown)).EndInit();
            this.connectionTabControl.ResumeLayout(false);
            this.printerConnectionTabPage.ResumeLayout(false);
            this.printerTableLayoutPanel.ResumeLayout(false);
            this.printerConnectionPanel.ResumeLayout(false);
            this.printerConnectionPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printerPortNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printerGroupPortNumericUpDown)).EndInit();
            this.dbServerTabPage.ResumeLayout(false);
            this.dbServerTableLayoutPanel.ResumeLayout(false);
            this.dbServerPanel.ResumeLayout(false);
            this.dbServerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbServerPortNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbServerGroupPortNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region PRIVATE UI MEMBER

        private RichTextBox printerCommandLogRichTextBox;

        private TableLayoutPanel mainTableLayoutPanel;
        private TableLayoutPanel commandTableLayoutPanel;
        private Label commandLabel;
        private ComboBox commandComboBox;
        private Button sendButton;
        private Button closeButton;
        private TableLayoutPanel commandOptionsTableLayoutPanel;
        private CheckBox hexLogCheckBox;
        private NumericUpDown timeoutNumericUpDown;
        private Label timoutLabel;
        private CheckBox hexInputCheckBox;
        private Timer checkConnectionTimer;
        private TabControl connectionTabControl;
        private TabPage printerConnectionTabPage;
        private TextBox printerGroupAddressTextBox;
        private Button printerSearchButton;
        private Button printerDisconnectButton;
        private Button printerConnectButton;
        private NumericUpDown printerGroupPortNumericUpDown;
        private Label printerGroupPortLabel;
        private NumericUpDown printerPortNumericUpDown;
        private Label printerPortLabel;
        private Label printerGroupAddressLabel;
        private ComboBox printerIPComboBox;
        private Label printerIPLabel;
        private TabPage dbServerTabPage;        
        private Button printerDefaultButton;
        private TextBox dbServerGroupAddressTextBox;
        private Button dbServerSearchButton;
        private Button dbServerDefaultButton;        
        private Button dbServerDisconnectButton;
        private Button dbServerConnectButton;
        private NumericUpDown dbServerGroupPortNumericUpDown;
        private Label dbServerGroupPortLabel;
        private NumericUpDown dbServerPortNumericUpDown;
        private Label dbServerPortLabel;
        private Label dbServerGroupAddressLabel;
        private ComboBox dbServerIPComboBox;
        private Label dbServerIPLabel;
        private TableLayoutPanel printerTableLayoutPanel;
        private Panel printerConnectionPanel;
        private TableLayoutPanel dbServerTableLayoutPanel;
        private Panel dbServerPanel;
        private RichTextBox dbServerCommandLogRichTextBox;
        private ImageList tabImageList;
        private Label printerNICAdapterLabel;
        private ComboBox printerNICAdapterComboBox;
        private ComboBox dbServerNICAdapterComboBox;
        private Label dbServerNICAdapterLabel;

        #endregion
    }
}
