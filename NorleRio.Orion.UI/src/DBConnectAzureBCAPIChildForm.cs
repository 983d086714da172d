/*
 * Collects the settings for a data source reached through an OAuth2-protected web API and keeps
 * them in private fields that sit between a DataSourceModel property bag and the form's controls.
 * SetData copies properties into the fields and SetUIData pushes the fields into the controls.
 * GetUIData validates the controls and writes them back into the fields, and GetData builds a new
 * model from the fields alone, so edits reach GetData only after a successful GetUIData. The
 * authorization type combo box decides which credential controls are enabled, and the test button
 * requests a token and shows a shortened reply.
 */
using System;
using System.Windows.Forms;

namespace NorleRio.Orion.UI
{
    using NorleRio.Orion.Model;
    using NorleRio.Orion.Utility;

    public partial class DBConnectAzureBCAPIChildForm : Form, IDbConnectStringCollector
    {
        /// <summary>
        /// The enum value is used directly as the combo box index and the index is cast back to the
        /// enum, so the code relies on enum values matching the combo item positions.
        /// </summary>
        private AuthMethodEnum _authMethod = AuthMethodEnum.OAuth2;
        private string _authURL = string.Empty;
        private string _clientId = string.Empty;
        private string _clientSecret = string.Empty;
        private string _scope = string.Empty;
        private string _metaDataURL = string.Empty;
        private string _apiURL = string.Empty;
        /// <summary>
        /// Query templates; the validation messages say %DATAIDCOL% and %DATAID% stand for the ID
        /// column name and the requested ID, and %TOP% for the preview row count.
        /// </summary>
        private string _dataFilter = "$filter=%DATAIDCOL% eq '%DATAID%'";
        private string _previewData = "$top=%TOP%";
        /// <summary>
        /// JsonPath to the array of result rows, e.g. $.value selects the "value" array of the
        /// response.
        /// </summary>
        private string _dataJsonPath = "$.value";

        /// <summary>
        /// Starts false so the secret is masked; each click of the show/hide button flips it.
        /// </summary>
        private bool _showPassword = false;

        public DBConnectAzureBCAPIChildForm()
        {
            InitializeComponent();
        }

        private void DBConnectAzureBCAPIChildForm_Load(object sender, EventArgs e)
        {
            // Filling the controls on Load means values given to SetData before the form is shown
            // still appear.
            SetUIData();
        }

        private void authTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateUIStatus();
        }

        private void showHidePasswordButton_Click(object sender, EventArgs e)
        {
            // Flip first, then apply, so the button text and masking always match the new state.
            _showPassword = !_showPassword;
            ShowHideClientSecretText(_showPassword);
        }

        private void authTestButton_Click(object sender, EventArgs e)
        {
            string accessToken, tokenType;
            long expiresIn, expiresAt;

            // Copies and checks the credential inputs into the fields; on failure the error has
            // already been shown and focus moved, so nothing is sent.
            if (!GetUIData_Auth(true)) return;

            try
            {
                if (_authMethod == AuthMethodEnum.OAuth2)
                {
                    const string AccessTokenJsonKey = "\"access_token\":";

                    // Only the returned text is used here; the token, expiry and type outputs are
                    // ignored. An empty result shows no message at all.
                    var result = OAuth2Data.PullAccessToken(_authURL, _clientId, _clientSecret, _scope, out accessToken, out expiresIn, out expiresAt, out tokenType);
                    if (!string.IsNullOrEmpty(result))
                    {
                        int nTokenStart = result.IndexOf(AccessTokenJsonKey);
                        // Cuts the reply a few characters into the token value, e.g.
                        // {"access_token":"abcdefgh"} has the key at 1, so 1+15+5 = 21 characters
                        // are kept, giving {"access_token":"abcd..."}. If the key is missing, the
                        // whole reply is shown.
                        if (nTokenStart >= 0) result = GeneralUtility.Left(result, nTokenStart + AccessTokenJsonKey.Length + 5) + "...\"}";

                        GeneralUtility.ShowInformation(this, $"Authorization Data retrieved successfully: \n\n{result}");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while requesting the token becomes an error box with the exception
                // message.
                GeneralUtility.ShowError(this, ex.Message);
            }
        }

        private void SetUIData()
        {
            // Masking is applied before the secret text is filled in.
            ShowHideClientSecretText(_showPassword);

            authTypeComboBox.SelectedIndex = (int)_authMethod;
            authURLTextBox.Text = _authURL;
            clientSecretTextBox.Text = _clientSecret;
            clientIdTextBox.Text = _clientId;
            scopeTextBox.Text = _scope;
            metaDataURLTextBox.Text = _metaDataURL;
            apiURLTextBox.Text = _apiURL;
            dataFilterTextBox.Text = _dataFilter;
            previewDataTextBox.Text = _previewData;
            dataJsonPathTextBox.Text = _dataJsonPath;

            // Setting SelectedIndex raises SelectedIndexChanged only when the index changes, so
            // this explicit call keeps the enabled states right when it does not.
            UpdateUIStatus();
        }

        private void UpdateUIStatus()
        {
            // An empty selection gives index -1, which is cast to an enum value of -1.
            AuthMethodEnum authMethod = (AuthMethodEnum)authTypeComboBox.SelectedIndex;

            Label lblURL = authURLLabel;
            TextBox txtUrl = authURLTextBox;
            Label lblClientId = clientIdLabel;
            TextBox txtClientId = clientIdTextBox;
            Label lblClientSecret = clientSecretLlabel;
            TextBox txtClientSecret = clientSecretTextBox;
            Label lblScope = scopeLabel;
            TextBox txtScope = scopeTextBox;

            // The test button needs a selected method other than None; -1 from an empty selection
            // fails the first check.
            authTestButton.Enabled = (int)authMethod >= 0 && authMethod != AuthMethodEnum.None;

            // Credential controls, including the show/hide button, are usable only for OAuth2;
            // every other method disables them.
            bool enabled = authMethod == AuthMethodEnum.OAuth2;
            showHidePasswordButton.Enabled = txtScope.Enabled = lblScope.Enabled = txtClientSecret.Enabled = lblClientSecret.Enabled = txtClientId.Enabled = lblClientId.Enabled = txtUrl.Enabled = lblURL.Enabled = enabled;
        }

        private void ShowHideClientSecretText(bool show)
        {
            // A PasswordChar of '\0' shows the text in plain form; '*' masks each character.
            showHidePasswordButton.Text = ThisUtils.GetResourceString(show ? "BUTTONTEXT_HIDE" : "BUTTONTEXT_SHOW");

            clientSecretTextBox.PasswordChar = show ? '\0' : '*';
        }

        /// <summary>
        /// Subscribers receive this form as sender and null event arguments.
        /// </summary>
        public event EventHandler DataChangedEventHandler;

        private void NotifyDataChanged()
        {
            if (DataChangedEventHandler != null)
            {
                DataChangedEventHandler(this, null);
            }
        }

        // Interface
        #region Data
        public DBMSTypeEnum GetDBMSType()
        {
            return DBMSTypeEnum.AzureBCAPI;
        }

        public bool SetData(DataSourceModel dataSource)
        {
            // GetData stores the method as its enum name, which is what is parsed back here.
            string authMethodText = dataSource.Properties.GetProperty("auth_method", string.Empty);

            _authMethod = AuthMethodEnum.None;
            // Missing, empty or unknown text loads as None, unlike the field default of OAuth2 on
            // a new form.
            if (!Enum.TryParse(authMethodText, out _authMethod)) _authMethod = AuthMethodEnum.None;

            _authURL = dataSource.Properties.GetProperty("auth_url", string.Empty);
            _clientId = dataSource.Properties.GetProperty("client_id", string.Empty);
            _clientSecret = dataSource.Properties.GetProperty("client_secret", string.Empty);
            _scope = dataSource.Properties.GetProperty("scope", string.Empty);
            _metaDataURL = dataSource.Properties.GetProperty("metadata_url", string.Empty);
            _apiURL = dataSource.Properties.GetProperty("api_url", string.Empty);

            // These three fall back to the current field values, so a fresh form keeps its
            // templates, while credentials and URLs fall back to empty.
            _dataFilter = dataSource.Properties.GetProperty("data_filter", _dataFilter);
            _previewData = dataSource.Properties.GetProperty("preview_data", _previewData);
            _dataJsonPath = dataSource.Properties.GetProperty("data_jsonpath", _dataJsonPath);

            // If the form is not loaded yet, Load fills the controls again with the same values.
            SetUIData();

            return true;
        }

        public DataSourceModel GetData()
        {
            // Built from the fields only, so control edits not yet read by GetUIData are not
            // included.
            DataSourceModel dataSource = new DataSourceModel();

            dataSource.DBMS = GetDBMSType();

            // The API URL yields both the data source name and the table name.
            var tablename = AzureBCAPIDataSourceDBHelper.GetTableNameFromApiURL(_apiURL);
            dataSource.DataSourceName = tablename;
            dataSource.Table = tablename;

            dataSource.Properties.SetProperty("auth_method", _authMethod.ToString());
            dataSource.Properties.SetProperty("auth_url", _authURL);
            dataSource.Properties.SetProperty("client_id", _clientId);
            dataSource.Properties.SetProperty("client_secret", _clientSecret);
            dataSource.Properties.SetProperty("scope", _scope);
            dataSource.Properties.SetProperty("metadata_url", _metaDataURL);
            dataSource.Properties.SetProperty("api_url", _apiURL);

            dataSource.Properties.SetProperty("data_filter", _dataFilter);
            dataSource.Properties.SetProperty("preview_data", _previewData);
            dataSource.Properties.SetProperty("data_jsonpath", _dataJsonPath);

            return dataSource;
        }

        /// <summary>
        /// Checks the method, URL, client ID, secret and scope in that order; the first empty value
        /// throws, is shown when prompt is true, focuses its control and returns false. Fields read
        /// before the failing one are already overwritten.
        /// </summary>
        public bool GetUIData_Auth(bool prompt)
        {
            bool ret = false;
            Control inputFocusCtrl = null;

            try
            {
                // -1 means no item is selected.
                if (authTypeComboBox.SelectedIndex < 0)
                {
                    inputFocusCtrl = authTypeComboBox;

                    throw new Exception("Select Authorization Type.");
                }
                _authMethod = (AuthMethodEnum)authTypeComboBox.SelectedIndex;

                // Methods other than OAuth2 skip the credential checks and leave those fields as
                // they were.
                if (_authMethod == AuthMethodEnum.OAuth2)
                {
                    // Values are trimmed before storing, so input of only spaces counts as empty.
                    _authURL = authURLTextBox.Text.Trim();
                    if (string.IsNullOrEmpty(_authURL))
                    {
                        inputFocusCtrl = authURLTextBox;

                        throw new Exception("Please input a valid OAuth2.0 service URL.");
                    }

                    _clientId = clientIdTextBox.Text.Trim();
                    if (string.IsNullOrEmpty(_clientId))
                    {
                        inputFocusCtrl = clientIdTextBox;

                        throw new Exception("Please input a valid Client ID.");
                    }

                    _clientSecret = clientSecretTextBox.Text.Trim();
                    if (string.IsNullOrEmpty(_clientSecret))
                    {
                        inputFocusCtrl = clientSecretTextBox;

                        throw new Exception("Please input a valid Client Secret.");
                    }

                    _scope = scopeTextBox.Text.Trim();
                    if (string.IsNullOrEmpty(_scope))
                    {
                        inputFocusCtrl = scopeTextBox;

                        throw new Exception("Please input a valid Scope.");
                    }
                }

                // Reached only when every check above passed.
                ret = true;
            }
            catch (Exception e)
            {
                if (prompt && !string.IsNullOrEmpty(e.Message))
                {
                    GeneralUtility.ShowError(this, e.Message);
                }

                // CanFocus guards against focusing a control that is hidden or disabled.
                if (inputFocusCtrl != null && inputFocusCtrl.CanFocus)
                {
                    inputFocusCtrl.Focus();
                }
            }

            return ret;
        }

        /// <summary>
        /// Runs the authorization checks first; if they fail, the endpoint fields are neither read
        /// nor checked. Otherwise the metadata URL, API URL, filter, preview filter and JsonPath
        /// are checked in that order, stopping at the first empty one.
        /// </summary>
        public bool GetUIData(bool prompt)
        {
            bool ret = false;

            if (GetUIData_Auth(prompt))
            {
                Control inputFocusCtrl = null;

                try
                {
                    _metaDataURL = metaDataURLTextBox.Text.Trim();
                    if (string.IsNullOrEmpty(_metaDataURL))
                    {
                        inputFocusCtrl = metaDataURLTextBox;

                        throw new Exception("Please input a valid Metadata URL.");
                    }

                    _apiURL = apiURLTextBox.Text.Trim();
                    if (string.IsNullOrEmpty(_apiURL))
                    {
                        inputFocusCtrl = apiURLTextBox;

                        throw new Exception("Please input a valid API End Point.");
                    }

                    // Only emptiness is checked; the placeholders named in the message are not
                    // required to be present.
                    _dataFilter = dataFilterTextBox.Text.Trim();
                    if (string.IsNullOrEmpty(_dataFilter))
                    {
                        inputFocusCtrl = dataFilterTextBox;

                        throw new Exception("Please input a valid Data Filter\n - use %DATAIDCOL% to represent Data ID column name.\n - use %DATAID% to represent input Data ID.");
                    }

                    _previewData = previewDataTextBox.Text.Trim();
                    if (string.IsNullOrEmpty(_previewData))
                    {
                        inputFocusCtrl = previewDataTextBox;

                        throw new Exception("Please input a valid Preview Data Filter\n - use %TOP% to represent row count to retrieve for preview.");
                    }

                    _dataJsonPath = dataJsonPathTextBox.Text.Trim();
                    if (string.IsNullOrEmpty(_dataJsonPath))
                    {
                        inputFocusCtrl = dataJsonPathTextBox;

                        throw new Exception("Please input the JsonPath of result data - Example: $.value for following result:\n\"value\": [\n    {\n        \"OrderNo\":\t\"A0001\",\n        \"OrderDate\":\t\"2023-10-10\",\n        ...\n    }\n]");
                    }

                    ret = true;
                }
                catch (Exception e)
                {
                    if (prompt && !string.IsNullOrEmpty(e.Message))
                    {
                        GeneralUtility.ShowError(this, e.Message);
                    }

                    if (inputFocusCtrl != null && inputFocusCtrl.CanFocus)
                    {
                        inputFocusCtrl.Focus();
                    }
                }
            }

            // True only when both the authorization part and every endpoint field passed.
            return ret;
        }

        #endregion
    }
}
