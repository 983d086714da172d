namespace NorleRio.Orion.UI
{
    partial class CustomDateEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.weekdaysTabPage = new System.Windows.Forms.TabPage();
            this.weekdaysGridView = new System.Windows.Forms.DataGridView();
            this.monthsTabPage = new System.Windows.Forms.TabPage();
            this.monthsGridView = new System.Windows.Forms.DataGridView();
            this.hoursTabPage = new System.Windows.Forms.TabPage();
            this.hoursGridView = new System.Windows.Forms.DataGridView();
            this.ampmGridView = new System.Windows.Forms.DataGridView();
            this.digitsTabPage = new System.Windows.Forms.TabPage();
            this.digitsGridView = new System.Windows.Forms.DataGridView();
            this.dateDigitCheckBox = new System.Windows.Forms.CheckBox();
            this.weekDigitCheckBox = new System.Windows.Forms.CheckBox();
            this.timeDigitCheckBox = new System.Windows.Forms.CheckBox();
            this.otherTabPage = new System.Windows.Forms.TabPage();
            this.firstWeekofYearLabel = new System.Windows.Forms.Label();
            this.firstWeekofYearComboBox = new System.Windows.Forms.ComboBox();
            this.firstWeekdayNumberLabel = new System.Windows.Forms.Label();
            this.firstWeekdayNumberComboBox = new System.Windows.Forms.ComboBox();
            this.firstWeekdayNameLabel = new System.Windows.Forms.Label();
            this.firstWeekdayNameComboBox = new System.Windows.Forms.ComboBox();
            this.dayStringLabel = new System.Windows.Forms.Label();
            this.dayStringTextBox = new System.Windows.Forms.TextBox();
            this.loadDefaultButton = new System.Windows.Forms.Button();
            this.saveDefaultButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Size = new System.Drawing.Size(470, 330);
            this.tabControl.Controls.Add(this.weekdaysTabPage);
            this.tabControl.Controls.Add(this.monthsTabPage);
            this.tabControl.Controls.Add(this.hoursTabPage);
            this.tabControl.Controls.Add(this.digitsTabPage);
            this.tabControl.Controls.Add(this.otherTabPage);
            this.tabControl.Name = "tabControl";
            this.tabControl.TabIndex = 0;
            // 
            // weekdaysTabPage
            // 
            this.weekdaysTabPage.Text = "Weekdays";
            this.weekdaysTabPage.UseVisualStyleBackColor = true;
            this.weekdaysTabPage.Controls.Add(this.weekdaysGridView);
            this.weekdaysTabPage.Name = "weekdaysTabPage";
            this.weekdaysTabPage.TabIndex = 1;
            // 
            // weekdaysGridView
            // 
            this.weekdaysGridView.AllowUserToAddRows = false;
            this.weekdaysGridView.AllowUserToDeleteRows = false;
            this.weekdaysGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.weekdaysGridView.RowHeadersWidth = 100;
            this.weekdaysGridView.Location = new System.Drawing.Point(6, 6);
            this.weekdaysGridView.Size = new System.Drawing.Size(450, 290);
            this.weekdaysGridView.Name = "weekdaysGridView";
            this.weekdaysGridView.TabIndex = 2;
            // 
            // monthsTabPage
            // 
            this.monthsTabPage.Text = "Months";
            this.monthsTabPage.UseVisualStyleBackColor = true;
            this.monthsTabPage.Controls.Add(this.monthsGridView);
            this.monthsTabPage.Name = "monthsTabPage";
            this.monthsTabPage.TabIndex = 3;
            // 
            // monthsGridView
            // 
            this.monthsGridView.AllowUserToAddRows = false;
            this.monthsGridView.AllowUserToDeleteRows = false;
            this.monthsGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.monthsGridView.RowHeadersWidth = 100;
            this.monthsGridView.Location = new System.Drawing.Point(6, 6);
            this.monthsGridView.Size = new System.Drawing.Size(450, 290);
            this.monthsGridView.Name = "monthsGridView";
            this.monthsGridView.TabIndex = 4;
            // 
            // hoursTabPage
            // 
            this.hoursTabPage.Text = "Hours";
            this.hoursTabPage.UseVisualStyleBackColor = true;
            this.hoursTabPage.Controls.Add(this.hoursGridView);
            this.hoursTabPage.Controls.Add(this.ampmGridView);
            this.hoursTabPage.Name = "hoursTabPage";
            this.hoursTabPage.TabIndex = 5;
            // 
            // hoursGridView
            // 
            this.hoursGridView.AllowUserToAddRows = false;
            this.hoursGridView.AllowUserToDeleteRows = false;
            this.hoursGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.hoursGridView.RowHeadersWidth = 100;
            this.hoursGridView.Location = new System.Drawing.Point(6, 6);
            this.hoursGridView.Size = new System.Drawing.Size(220, 290);
            this.hoursGridView.Name = "hoursGridView";
            this.hoursGridView.TabIndex = 6;
            // 
            // ampmGridView
            // 
            this.ampmGridView.AllowUserToAddRows = false;
            this.ampmGridView.AllowUserToDeleteRows = false;
            this.ampmGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ampmGridView.RowHeadersWidth = 100;
            this.ampmGridView.Location = new System.Drawing.Point(236, 6);
            this.ampmGridView.Size = new System.Drawing.Size(220, 90);
            this.ampmGridView.Name = "ampmGridView";
            this.ampmGridView.TabIndex = 7;
            // 
            // digitsTabPage
            // 
            this.digitsTabPage.Text = "Digits";
            this.digitsTabPage.UseVisualStyleBackColor = true;
            this.digitsTabPage.Controls.Add(this.digitsGridView);
            this.digitsTabPage.Controls.Add(this.dateDigitCheckBox);
            this.digitsTabPage.Controls.Add(this.weekDigitCheckBox);
            this.digitsTabPage.Controls.Add(this.timeDigitCheckBox);
            this.digitsTabPage.Name = "digitsTabPage";
            this.digitsTabPage.TabIndex = 8;
            // 
            // digitsGridView
            // 
            this.digitsGridView.AllowUserToAddRows = false;
            this.digitsGridView.AllowUserToDeleteRows = false;
            this.digitsGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.digitsGridView.RowHeadersWidth = 100;
            this.digitsGridView.Location = new System.Drawing.Point(6, 6);
            this.digitsGridView.Size = new System.Drawing.Size(220, 290);
            this.digitsGridView.Name = "digitsGridView";
            this.digitsGridView.TabIndex = 9;
            // 
            // dateDigitCheckBox
            // 
            this.dateDigitCheckBox.AutoSize = true;
            this.dateDigitCheckBox.Location = new System.Drawing.Point(240, 10);
            this.dateDigitCheckBox.Text = "Replace date digits";
            this.dateDigitCheckBox.UseVisualStyleBackColor = true;
            this.dateDigitCheckBox.Name = "dateDigitCheckBox";
            this.dateDigitCheckBox.TabIndex = 10;
            // 
            // weekDigitCheckBox
            // 
            this.weekDigitCheckBox.AutoSize = true;
            this.weekDigitCheckBox.Location = new System.Drawing.Point(240, 36);
            this.weekDigitCheckBox.Text = "Replace week digits";
            this.weekDigitCheckBox.UseVisualStyleBackColor = true;
            this.weekDigitCheckBox.Name = "weekDigitCheckBox";
            this.weekDigitCheckBox.TabIndex = 11;
            // 
            // timeDigitCheckBox
            // 
            this.timeDigitCheckBox.AutoSize = true;
            this.timeDigitCheckBox.Location = new System.Drawing.Point(240, 62);
            this.timeDigitCheckBox.Text = "Replace time digits";
            this.timeDigitCheckBox.UseVisualStyleBackColor = true;
            this.timeDigitCheckBox.Name = "timeDigitCheckBox";
            this.timeDigitCheckBox.TabIndex = 12;
            // 
            // otherTabPage
            // 
            this.otherTabPage.Text = "Other";
            this.otherTabPage.UseVisualStyleBackColor = true;
            this.otherTabPage.Controls.Add(this.firstWeekofYearLabel);
            this.otherTabPage.Controls.Add(this.firstWeekofYearComboBox);
            this.otherTabPage.Controls.Add(this.firstWeekdayNumberLabel);
            this.otherTabPage.Controls.Add(this.firstWeekdayNumberComboBox);
            this.otherTabPage.Controls.Add(this.firstWeekdayNameLabel);
            this.otherTabPage.Controls.Add(this.firstWeekdayNameComboBox);
            this.otherTabPage.Controls.Add(this.dayStringLabel);
            this.otherTabPage.Controls.Add(this.dayStringTextBox);
            this.otherTabPage.Name = "otherTabPage";
            this.otherTabPage.TabIndex = 13;
            // 
            // firstWeekofYearLabel
            // 
            this.firstWeekofYearLabel.AutoSize = true;
            this.firstWeekofYearLabel.Location = new System.Drawing.Point(10, 14);
            this.firstWeekofYearLabel.Text = "First week of year number:";
            this.firstWeekofYearLabel.Name = "firstWeekofYearLabel";
            // 
            // firstWeekofYearComboBox
            // 
            this.firstWeekofYearComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.firstWeekofYearComboBox.Location = new System.Drawing.Point(200, 10);
            this.firstWeekofYearComboBox.Size = new System.Drawing.Size(80, 21);
            this.firstWeekofYearComboBox.Name = "firstWeekofYearComboBox";
            this.firstWeekofYearComboBox.TabIndex = 14;
            // 
            // firstWeekdayNumberLabel
            // 
            this.firstWeekdayNumberLabel.AutoSize = true;
            this.firstWeekdayNumberLabel.Location = new System.Drawing.Point(10, 44);
            this.firstWeekdayNumberLabel.Text = "First weekday number:";
            this.firstWeekdayNumberLabel.Name = "firstWeekdayNumberLabel";
            // 
            // firstWeekdayNumberComboBox
            // 
            this.firstWeekdayNumberComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.firstWeekdayNumberComboBox.Location = new System.Drawing.Point(200, 40);
            this.firstWeekdayNumberComboBox.Size = new System.Drawing.Size(80, 21);
            this.firstWeekdayNumberComboBox.Name = "firstWeekdayNumberComboBox";
            this.firstWeekdayNumberComboBox.TabIndex = 15;
            // 
            // firstWeekdayNameLabel
            // 
            this.firstWeekdayNameLabel.AutoSize = true;
            this.firstWeekdayNameLabel.Location = new System.Drawing.Point(10, 74);
            this.firstWeekdayNameLabel.Text = "First day of the week:";
            this.firstWeekdayNameLabel.Name = "firstWeekdayNameLabel";
            // 
            // firstWeekdayNameComboBox
            // 
            this.firstWeekdayNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.firstWeekdayNameComboBox.Location = new System.Drawing.Point(200, 70);
            this.firstWeekdayNameComboBox.Size = new System.Drawing.Size(160, 21);
            this.firstWeekdayNameComboBox.Name = "firstWeekdayNameComboBox";
            this.firstWeekdayNameComboBox.TabIndex = 16;
            // 
            // dayStringLabel
            // 
            this.dayStringLabel.AutoSize = true;
            this.dayStringLabel.Location = new System.Drawing.Point(10, 104);
            this.dayStringLabel.Text = "1-char day string (days 1-31):";
            this.dayStringLabel.Name = "dayStringLabel";
            // 
            // dayStringTextBox
            // 
            this.dayStringTextBox.Location = new System.Drawing.Point(10, 124);
            this.dayStringTextBox.Size = new System.Drawing.Size(440, 21);
            this.dayStringTextBox.Name = "dayStringTextBox";
            this.dayStringTextBox.TabIndex = 17;
            // 
            // loadDefaultButton
            // 
            this.loadDefaultButton.Location = new System.Drawing.Point(12, 354);
            this.loadDefaultButton.Size = new System.Drawing.Size(100, 25);
            this.loadDefaultButton.Text = "Load Default";
            this.loadDefaultButton.UseVisualStyleBackColor = true;
            this.loadDefaultButton.Click += new System.EventHandler(this.loadDefaultButton_Click);
            this.loadDefaultButton.Name = "loadDefaultButton";
            this.loadDefaultButton.TabIndex = 18;
            // 
            // saveDefaultButton
            // 
            this.saveDefaultButton.Location = new System.Drawing.Point(118, 354);
            this.saveDefaultButton.Size = new System.Drawing.Size(100, 25);
            this.saveDefaultButton.Text = "Save as Default";
            this.saveDefaultButton.UseVisualStyleBackColor = true;
            this.saveDefaultButton.Click += new System.EventHandler(this.saveDefaultButton_Click);
            this.saveDefaultButton.Name = "saveDefaultButton";
            this.saveDefaultButton.TabIndex = 19;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(324, 354);
            this.okButton.Size = new System.Drawing.Size(75, 25);
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 20;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(407, 354);
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 21;
            // 
            // CustomDateEditor
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(494, 390);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.loadDefaultButton);
            this.Controls.Add(this.saveDefaultButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomDateEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Custom Date Strings";
            this.Load += new System.EventHandler(this.CustomDateEditor_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage weekdaysTabPage;
        private System.Windows.Forms.DataGridView weekdaysGridView;
        private System.Windows.Forms.TabPage monthsTabPage;
        private System.Windows.Forms.DataGridView monthsGridView;
        private System.Windows.Forms.TabPage hoursTabPage;
        private System.Windows.Forms.DataGridView hoursGridView;
        private System.Windows.Forms.DataGridView ampmGridView;
        private System.Windows.Forms.TabPage digitsTabPage;
        private System.Windows.Forms.DataGridView digitsGridView;
        private System.Windows.Forms.CheckBox dateDigitCheckBox;
        private System.Windows.Forms.CheckBox weekDigitCheckBox;
        private System.Windows.Forms.CheckBox timeDigitCheckBox;
        private System.Windows.Forms.TabPage otherTabPage;
        private System.Windows.Forms.Label firstWeekofYearLabel;
        private System.Windows.Forms.ComboBox firstWeekofYearComboBox;
        private System.Windows.Forms.Label firstWeekdayNumberLabel;
        private System.Windows.Forms.ComboBox firstWeekdayNumberComboBox;
        private System.Windows.Forms.Label firstWeekdayNameLabel;
        private System.Windows.Forms.ComboBox firstWeekdayNameComboBox;
        private System.Windows.Forms.Label dayStringLabel;
        private System.Windows.Forms.TextBox dayStringTextBox;
        private System.Windows.Forms.Button loadDefaultButton;
        private System.Windows.Forms.Button saveDefaultButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
