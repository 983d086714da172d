/*
 * A borderless child form that collects the settings for one database connection: server, Windows
 * sign-in or a user ID and password, database name, and two provider flags. Values arrive through
 * SetData into private fields, and SetUIData copies those fields into the controls. GetUIData
 * validates the controls and copies them back into the fields, and GetData builds a new
 * DataSourceModel from the fields, so GetData reflects the user's edits only after a successful
 * GetUIData. The refresh button runs that same sequence without requiring a database name, then
 * fills the database combo box from the server's list. Selection changes in that box are passed on
 * to subscribers of DataChangedEventHandler.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

#endregion

namespace NorleRio.Orion.UI
{
	public class DBConnectSqlServerChildForm
		: Form, IDbConnectStringCollector
	{
		#region | Constructor |

		public DBConnectSqlServerChildForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The DBMS type passed here later decides whether SetUIData shows the refresh and
		/// new-driver controls, and whether GetData writes the provider properties.
		/// </summary>
		public DBConnectSqlServerChildForm(DBMSTypeEnum dbmsType)
			: this()
		{
			// The parameterless constructor keeps the SqlServer default.
			_dbmsType = dbmsType;
		}

		#endregion

		#region <Private Event Handler>

		private void DBConnectSqlServer_Load(object sender, EventArgs e)
		{
			SetUIData();
		}

		/// <summary>
		/// _osAuthent is updated here as soon as the box is ticked, before GetUIData runs any
		/// validation.
		/// </summary>
		private void windowsAuthenticationCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_osAuthent = windowsAuthenticationCheckBox.Checked;
			userIDLabel.Enabled = !_osAuthent;
			userIDTextBox.Enabled = !_osAuthent;
			passwordLabel.Enabled = !_osAuthent;
			passwordTextBox.Enabled = !_osAuthent;
		}

		/// <summary>
		/// The database name is not required here because the user is fetching the list to choose
		/// one. A successful GetUIData stores the current input in the fields, which is why the
		/// GetData call below reflects it.
		/// </summary>
		private void refreshDatabaseButton_Click(object sender, EventArgs e)
		{
			//<1>上画面情報取得
			if (!GetUIData(false, true))
				return;
			//<2>コンボボックスのテキスト:
			string currentSelection = databaseComboBox.Text.Trim();
			//<3>取得情報:
			DataSourceModel dataSource = GetData();
			//<4>DB一覧取得:
			try
			{
				//<4-1>カーソル:
				this.Cursor = Cursors.WaitCursor;
				//<4-2>DBデータ取得:
				using (DataSourceDBHelper dbHelper = dataSource.GetDBHelper())
				{
					// The using block disposes the helper whether or not fetching the list throws.
					string[] files = dbHelper.GetDatabaseList(true);
					//<4-3>新しいリスト:
					LoadDatabaseList(files, currentSelection);
				}
			}
			catch (Exception ex)
			{
				GeneralUtility.ShowError(this,
					ThisUtils.GetResourceString("DBCONN_SQLSERVER_DBLISTFAIL", ex.Message));
			}
			finally
			{
				// The cursor is restored on both the success and the error path.
				this.Cursor = Cursors.Default;
			}
		}

		private void databaseComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Raises nothing when no handler is attached.
			if (_dataChanged != null)
			{
				_dataChanged(sender, e);
			}
		}

		#endregion

		#region <Private Data Member>

		/// <summary>
		/// This is the backing delegate for DataChangedEventHandler, and it is null while nobody is
		/// subscribed.
		/// </summary>
		private EventHandler _dataChanged;
		private DBMSTypeEnum _dbmsType = DBMSTypeEnum.SqlServer;
		private string _server = string.Empty;
		private bool _osAuthent = false;
		private string _userID = string.Empty;
		private string _password = string.Empty;
		private string _dbName = string.Empty;
		private bool _newDriver = false;
		private bool _encrypt = false;

		#endregion

		#region <IDbConnectStringCollector Event Members>

		public event EventHandler DataChangedEventHandler
		{
			add
			{
				EventHandler handler;
				EventHandler initialValue;
				do
				{
					// Lock-free add: if another thread replaces _dataChanged between this read and
					// the swap, CompareExchange fails and the loop retries.
					handler = this._dataChanged;
					initialValue = (EventHandler)Delegate.Combine(handler, value);
				}
				while (
					handler
					!=
					System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._dataChanged, initialValue, handler));
			}
			remove
			{
				EventHandler handler;
				EventHandler initialValue;
				do
				{
					// Same retry pattern as add, using Delegate.Remove.
					handler = this._dataChanged;
					initialValue = (EventHandler)Delegate.Remove(handler, value);
				}
				while (
					handler
					!=
					System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._dataChanged, initialValue, handler));
			}
		}

		#endregion

		#region <Private Member>

		/// <summary>
		/// Example: for the list {"master", "Sales"} and the typed text "sales", both names are
		/// added and "Sales" is selected by a case-insensitive match. If several names match, the
		/// last one stays selected. Selecting an item can raise SelectedIndexChanged, which
		/// forwards the change to subscribers.
		/// </summary>
		private void LoadDatabaseList(string[] list, string currentSelection)
		{
			// Any exception here, including one from a null list, reaches the caller's catch and
			// is shown as a list failure.
			databaseComboBox.Items.Clear();

			foreach (string name in list)
			{
				databaseComboBox.Items.Add(name);
				//<1>選択DB:
				if (name.Equals(currentSelection, StringComparison.OrdinalIgnoreCase))
				{
					databaseComboBox.SelectedItem = name;
				}
			}

			//<2>新しいDB選択状態:
			if (databaseComboBox.SelectedIndex == -1
				&&
				!string.IsNullOrEmpty(currentSelection))
			{
				// A typed name missing from the list is kept as free text rather than cleared.
				databaseComboBox.Text = currentSelection;
			}
			else if (string.IsNullOrEmpty(currentSelection)
					&&
					databaseComboBox.Items.Count > 0)
			{
				// With nothing typed, the first database is chosen; an empty list leaves the box
				// empty.
				databaseComboBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// This method is called on Load and again from SetData, so the controls always show the
		/// values currently held in the fields.
		/// </summary>
		private void SetUIData()
		{
			//<1>カーソル:
			this.Cursor = Cursors.WaitCursor;
			//<2>DBの「ドロップダウン」用「画面表示/非表示」:
			refreshDatabaseButton.Visible = (_dbmsType == DBMSTypeEnum.SqlServer);
			newDriverCheckBox.Visible = (_dbmsType == DBMSTypeEnum.SqlServer);
			encryptDataCheckBox.Visible = (_dbmsType == DBMSTypeEnum.SqlServer);
			encryptDataCheckBox.Visible = false;
			//<3>取得情報を画面に設定:
			serverTextBox.Text = _server;
			newDriverCheckBox.Checked = _newDriver;
			encryptDataCheckBox.Checked = _encrypt;
			windowsAuthenticationCheckBox.Checked = _osAuthent;
			userIDTextBox.Text = _userID;
			passwordTextBox.Text = _password;
			databaseComboBox.Text = _dbName;
			// Setting Checked to an unchanged value raises no CheckedChanged, so the handler is
			// run directly to bring the credential fields' enabled state into line.
			windowsAuthenticationCheckBox_CheckedChanged(windowsAuthenticationCheckBox, null);
			//<4>新しい統合認証ドライブがインストールされているかどうかを確認:
			bool bInstalled;
			// The result decides whether the user may tick the new-driver box. If the provider is
			// missing, the box is disabled.
			try { bInstalled = DBMSDataSourceDBHelper.IsOleDBProviderInstalled("MSOLEDBSQL"); }
			catch (NotImplementedException) { bInstalled = false; } // no OleDb under Mono
			//<4-2>表示状態:
			if (!newDriverCheckBox.Visible)
				bInstalled = false;
			//<5>「ドライブ不在/チェック不可」場合:
			if (!bInstalled && _newDriver)
			{
				// This only unchecks the box; _newDriver keeps its value until GetUIData reads the
				// box back.
				newDriverCheckBox.Checked = false;
			}
			//<6>checkOption有効状態:
			newDriverCheckBox.Enabled = bInstalled;
			//<7>カーソル:
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Each failed check records the control to focus and throws, so only one problem is
		/// reported per call. Example: with Windows sign-in off and a user ID of "  ", the trimmed
		/// value is empty, so the NOUSERID message is shown, the user ID box takes focus, false is
		/// returned, and the server, user and database fields keep their previous values.
		/// </summary>
		private bool GetUIData(bool includeDBName, bool prompt)
		{
			bool isValid = false;
			Control ctlToFocus = null;

			try
			{
				//<1>サーバ:
				if (string.IsNullOrEmpty(serverTextBox.Text.Trim()))
				{
					ctlToFocus = serverTextBox;
					throw new Exception(ThisUtils.GetResourceString("DBCONN_SQLSERVER_NOSERVER"));
				}
				// These two flags are stored before the remaining checks, so they update even when
				// validation fails further down.
				_newDriver = newDriverCheckBox.Checked;
				_encrypt = encryptDataCheckBox.Checked;

				//<2>IDとパスワード:
				if (!windowsAuthenticationCheckBox.Checked)
				{
					//<2-1>ユーザ名:
					if (string.IsNullOrEmpty(userIDTextBox.Text.Trim()))
					{
						ctlToFocus = userIDTextBox;
						throw new Exception(ThisUtils.GetResourceString("DBCONN_SQLSERVER_NOUSERID"));
					}
					//<2-2>パスワード:
					if (string.IsNullOrEmpty(passwordTextBox.Text))
					{
						ctlToFocus = passwordTextBox;
						// A blank password is accepted only after the user confirms it.
						if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("DBCONN_SQLSERVER_BLANKPWD"), false))
						{
							// An empty message means the user declined the blank-password prompt:
							// no error box is shown, but focus still moves to the password box.
							throw new Exception(string.Empty);
						}
					}
				}

				//<3>データベース:
				if (includeDBName && string.IsNullOrEmpty(databaseComboBox.Text.Trim()))
				{
					ctlToFocus = databaseComboBox;
					throw new Exception(ThisUtils.GetResourceString("DBCONN_SQLSERVER_NODB"));
				}

				//<4>フォーム情報取得(必須情報):
				_server = serverTextBox.Text.Trim();
				_osAuthent = windowsAuthenticationCheckBox.Checked;
				if (_osAuthent)
				{
					_userID = string.Empty;
					_password = string.Empty;
				}
				else
				{
					// The user ID is checked trimmed but stored as typed; the password is never
					// trimmed.
					_userID = userIDTextBox.Text;
					_password = passwordTextBox.Text;
				}
				_dbName = databaseComboBox.Text.Trim();
				isValid = true;
			}
			catch (Exception ex)
			{
				// When prompt is false, no error box appears, but focus still moves to the failing
				// control.
				if (prompt && !string.IsNullOrEmpty(ex.Message))
				{
					GeneralUtility.ShowError(this, ex.Message);
				}
				// Focus is skipped for a control that cannot take it, such as a disabled or hidden
				// one.
				if (ctlToFocus != null && ctlToFocus.CanFocus)
				{
					ctlToFocus.Focus();
				}
			}
			// This is true only when every check passed and all the fields were written.
			return isValid;
		}

		#endregion

		#region <IDbConnectStringCollector Methods>

		/// <summary>
		/// This returns the type given to the constructor, or the SqlServer default.
		/// </summary>
		public DBMSTypeEnum GetDBMSType()
		{
			return _dbmsType;
		}

		/// <summary>
		/// Callers outside the form always require a database name.
		/// </summary>
		public bool GetUIData(bool prompt)
		{
			return GetUIData(true, prompt);
		}

		/// <summary>
		/// The model is copied as it stands, with no validation, and true is always returned.
		/// Provider flags that are absent from the model's properties default to false.
		/// </summary>
		public bool SetData(DataSourceModel dataSource)
		{
			//<1>MODEL情報設定:
			_server = dataSource.DataSourceName;
			_osAuthent = dataSource.OSAuthent;
			// Under Windows sign-in, stored credentials are blanked so that earlier values do not
			// carry over.
			if (_osAuthent)
			{
				_userID = string.Empty;
				_password = string.Empty;
			}
			else
			{
				_userID = dataSource.UserID;
				_password = dataSource.Password;
			}
			_dbName = dataSource.DBName;

			//<2>プロバイダ情報取得:
			_newDriver = dataSource.Properties.GetBoolProperty("New Driver", false);
			_encrypt = dataSource.Properties.GetBoolProperty("Encrypt", false);
			//<3>画面更新:
			SetUIData();
			//<4>設定完了:
			return true;
		}

		/// <summary>
		/// The result is built from the fields, not the controls, so edits made since the last
		/// GetUIData are not included. When _osAuthent is false, OSAuthent is not set and keeps the
		/// model's default.
		/// </summary>
		public DataSourceModel GetData()
		{
			DataSourceModel dataSource = new DataSourceModel();
			dataSource.DBMS = GetDBMSType();
			dataSource.DataSourceName = _server;
			dataSource.DBName = _dbName;
			if (_osAuthent)
			{
				dataSource.OSAuthent = true;
				dataSource.UserID = string.Empty;
				dataSource.Password = string.Empty;
			}
			else
			{
				dataSource.UserID = _userID;
				dataSource.Password = _password;
			}
			//<1>プロバイダ:
			if (_dbmsType == DBMSTypeEnum.SqlServer)
			{
				dataSource.Properties.SetProperty("New Driver", _newDriver);
				dataSource.Properties.SetProperty("Encrypt", _encrypt);
			}
			return dataSource;
		}

		#endregion

		#region <Designer>

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The designer container is disposed only on an explicit dispose, not during finalization.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Controls are placed in the table by column and row, and their text and layout come from
		/// the form's resources. This is also where the Load, CheckedChanged, Click and
		/// SelectedIndexChanged handlers are attached, so the form's behaviour depends on this
		/// method running in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBConnectSqlServerChildForm));
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.encryptDataCheckBox = new System.Windows.Forms.CheckBox();
			this.newDriverCheckBox = new System.Windows.Forms.CheckBox();
			this.windowsAuthenticationCheckBox = new System.Windows.Forms.CheckBox();
			this.userIDTextBox = new System.Windows.Forms.TextBox();
			this.serverLabel = new System.Windows.Forms.Label();
			this.serverTextBox = new System.Windows.Forms.TextBox();
			this.userIDLabel = new System.Windows.Forms.Label();
			this.databaseLabel = new System.Windows.Forms.Label();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.refreshDatabaseButton = new System.Windows.Forms.Button();
			this.passwordLabel = new System.Windows.Forms.Label();
			this.databaseComboBox = new System.Windows.Forms.ComboBox();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel
			// 
			resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
			this.tableLayoutPanel.Controls.Add(this.encryptDataCheckBox, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.newDriverCheckBox, 1, 1);
			this.tableLayoutPanel.Controls.Add(this.windowsAuthenticationCheckBox, 1, 2);
			this.tableLayoutPanel.Controls.Add(this.userIDTextBox, 1, 3);
			this.tableLayoutPanel.Controls.Add(this.serverLabel, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.serverTextBox, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.userIDLabel, 0, 3);
			this.tableLayoutPanel.Controls.Add(this.databaseLabel, 0, 5);
			this.tableLayoutPanel.Controls.Add(this.passwordTextBox, 1, 4);
			this.tableLayoutPanel.Controls.Add(this.refreshDatabaseButton, 2, 5);
			this.tableLayoutPanel.Controls.Add(this.passwordLabel, 0, 4);
			this.tableLayoutPanel.Controls.Add(this.databaseComboBox, 1, 5);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			// 
			// encryptDataCheckBox
			// 
			resources.ApplyResources(this.encryptDataCheckBox, "encryptDataCheckBox");
			this.encryptDataCheckBox.Name = "encryptDataCheckBox";
			this.encryptDataCheckBox.UseVisualStyleBackColor = true;
			// 
			// newDriverCheckBox
			// 
			resources.ApplyResources(this.newDriverCheckBox, "newDriverCheckBox");
			this.newDriverCheckBox.Name = "newDriverCheckBox";
			this.newDriverCheckBox.UseVisualStyleBackColor = true;
			// 
			// windowsAuthenticationCheckBox
			// 
			resources.ApplyResources(this.windowsAuthenticationCheckBox, "windowsAuthenticationCheckBox");
			this.windowsAuthenticationCheckBox.Name = "windowsAuthenticationCheckBox";
			this.windowsAuthenticationCheckBox.UseVisualStyleBackColor = true;
			this.windowsAuthenticationCheckBox.CheckedChanged += new System.EventHandler(this.windowsAuthenticationCheckBox_CheckedChanged);
			// 
			// userIDTextBox
			// 
			resources.ApplyResources(this.userIDTextBox, "userIDTextBox");
			this.userIDTextBox.Name = "userIDTextBox";
			// 
			// serverLabel
			// 
			resources.ApplyResources(this.serverLabel, "serverLabel");
			this.serverLabel.Name = "serverLabel";
			// 
			// serverTextBox
			// 
			resources.ApplyResources(this.serverTextBox, "serverTextBox");
			this.serverTextBox.Name = "serverTextBox";
			// 
			// userIDLabel
			// 
			resources.ApplyResources(this.userIDLabel, "userIDLabel");
			this.userIDLabel.Name = "userIDLabel";
			// 
			// databaseLabel
			// 
			resources.ApplyResources(this.databaseLabel, "databaseLabel");
			this.databaseLabel.Name = "databaseLabel";
			// 
			// passwordTextBox
			// 
			resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
			this.passwordTextBox.Name = "passwordTextBox";
			// 
			// refreshDatabaseButton
			// 
			resources.ApplyResources(this.refreshDatabaseButton, "refreshDatabaseButton");
			this.refreshDatabaseButton.Name = "refreshDatabaseButton";
			this.refreshDatabaseButton.UseVisualStyleBackColor = true;
			this.refreshDatabaseButton.Click += new System.EventHandler(this.refreshDatabaseButton_Click);
			// 
			// passwordLabel
			// 
			resources.ApplyResources(this.passwordLabel, "passwordLabel");
			this.passwordLabel.Name = "passwordLabel";
			// 
			// databaseComboBox
			// 
			resources.ApplyResources(this.databaseComboBox, "databaseComboBox");
			this.databaseComboBox.DropDownWidth = 200;
			this.databaseComboBox.FormattingEnabled = true;
			this.databaseComboBox.Name = "databaseComboBox";
			this.databaseComboBox.SelectedIndexChanged += new System.EventHandler(this.databaseComboBox_SelectedIndexChanged);
			// 
			// DBConnectSqlServerChildForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "DBConnectSqlServerChildForm";
			this.Load += new System.EventHandler(this.DBConnectSqlServer_Load);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// These control fields are assigned in InitializeComponent and are read by the handlers
		/// and by the methods that move data between the controls and the fields.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.Label databaseLabel;
		private System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.Button refreshDatabaseButton;
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.TextBox userIDTextBox;
		private System.Windows.Forms.Label serverLabel;
		private System.Windows.Forms.TextBox serverTextBox;
		private System.Windows.Forms.Label userIDLabel;
		private System.Windows.Forms.ComboBox databaseComboBox;
		private System.Windows.Forms.CheckBox windowsAuthenticationCheckBox;
		private System.Windows.Forms.CheckBox newDriverCheckBox;
		private System.Windows.Forms.CheckBox encryptDataCheckBox;
	}
}
