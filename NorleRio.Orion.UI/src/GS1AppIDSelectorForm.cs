using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace NorleRio.Orion.UI
{
    public partial class GS1AppIDSelectorForm : OrionFormBase
    {
        #region Constants
        //Applcation Properity:Global data's GS1 Application Identifier database
        private const string GS1AI_URL = "https://ref.gs1.org/ai";
        private const string GS1AI_FILE = "gs1AIList.setting";
        #endregion
        #region Private Variables
        private Dictionary<string, string> _languageMapping = new Dictionary<string, string>();
        private string _languageCode = string.Empty;
        private string _data;
        #endregion
        #region Constructor
        public GS1AppIDSelectorForm()
        {
            InitializeComponent();
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Handle Load event of GS1AppIDSelectorForm and initialize UI fields.
        /// </summary>
        private void GS1AppIDSelectorForm_Load(object sender, EventArgs e)
        {
            InitializeData();
            LoadGS1AIData();
        }
        /// <summary>
        /// Handle SelectedIndexChanged event of ApplicationIdentifier Listview and update UI fields.
        /// </summary>
        private void aiListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Check Input.
            if (aiListView.SelectedItems.Count > 0)
            {
                ListViewItem item = aiListView.SelectedItems[0];
                dataAILabel.Text = "(" + item.Text + ")";
                // The pattern travels in the text box Tag. GetUIData reads it from the selected
                // item's Tag instead.
                dataTextBox.Tag = item.Tag;
            }
            // Update UI Fields
            UpdateControlStatus();
        }
        /// <summary>
        /// Handle Click event of OK button.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // Check input.
            if (GetUIData(true))
            {
                // Close data entry form.
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        /// <summary>
        /// Handle LinkClick event on the ApplicationIdentifier link.
        /// </summary>
        private void aiLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (aiListView.SelectedItems.Count > 0)
            {
                string ai = aiListView.SelectedItems[0].Text;
                string lang = string.Empty;
                // "en" and the empty code both open the default page without a lang query.
                if (!string.IsNullOrEmpty(_languageCode) && _languageCode != "en")
                {
                    lang = "?lang=" + _languageCode;
                }
                string url = string.Format("{0}/{1}{2}", GS1AI_URL, ai, lang);
                // Opens the reference page for the selected AI in the default browser, in the
                // current UI language where one is mapped.
                Process.Start(url);
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Get AI and scan data.
        /// </summary>
        /// <returns>The barcode data (i.e. AI + scanned data).</returns>
        public string GetData()
        {
            return _data;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Intialize data.
        /// </summary>
        private void InitializeData()
        {
            // Creat language maping list
            _languageMapping.Add("", "");
            _languageMapping.Add("de", "de");
            _languageMapping.Add("es", "es");
            _languageMapping.Add("ar", "ar");
            _languageMapping.Add("zh", "zh-Hans");
            _languageMapping.Add("zht", "zh-Hant");
            _languageMapping.Add("ja", "ja");

            // Get current language
            string currentLanguage = Application.CurrentCulture.Name;
            // No break, so the last match wins. When nothing matches, _languageCode stays empty
            // and the default list is used.
            foreach (KeyValuePair<string, string> pair in _languageMapping)
            {
                if (pair.Value.Equals(currentLanguage, StringComparison.InvariantCultureIgnoreCase))
                {
                    _languageCode = pair.Key;
                }
            }


            // Caption
            //Set the text of the button using resources file
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");


        }
        /// <summary>
        /// Get the GS1 setting file name
        /// </summary>
        private string GetGS1AISettingFile()
        {
            string settingFile = "";

            string currentLanguage = Application.CurrentCulture.Name;
            foreach (KeyValuePair<string, string> pair in _languageMapping)
            {
                // Uses an exact, case-sensitive match, while InitializeData compares ignoring
                // case. If the culture name differs only in case, the English file at the bin
                // folder root is used.
                if (currentLanguage.Equals(pair.Value))
                {
                    // The folder comes from the mapping value (culture name such as "zh-Hans"),
                    // and DownloadGS1AIFromWebAllLangs saves to the same path. The two must stay
                    // in step.
                    settingFile = pair.Value + "\\";
                    break;
                }
            }
            return Host.BinFolder + settingFile + GS1AI_FILE;
        }

        /// <summary>
        /// Load GS1 ApplicationIdentifier data into UI.
        /// </summary>
        private void LoadGS1AIData()
        {
            string settingFile = GetGS1AISettingFile();
            bool loaded = false;
            XmlSetting setting = new XmlSetting("section", "prop", "ai");
            // Try to get setting data
            if (File.Exists(settingFile))
            {
                // If the setting data can't be loaded, or the item count is too low, we may need to update it
                if (setting.TryLoad(settingFile, false) && setting.Sections.Count > 100)
                    loaded = true;
            }

            if (!loaded)
            {
                // Setting data not found, then download from web straight away
                GeneralUtility.ShowInformation(this, "No GS1 AI data found. Will download from the web now.");
                // Downloads and overwrites the cached file for every language in the mapping, not
                // just the current one. A failure for one language is shown and the loop moves on
                // to the next.
                DownloadGS1AIFromWebAllLangs(true);
                if (File.Exists(settingFile) && setting.TryLoad(settingFile, false))
                    loaded = true;
            }

            if (!loaded)
            {
                // Still not found, raise error message.
                GeneralUtility.ShowError(this, "GS1 AI data not found.");
            }
            else
            {
                // Load the GS1AI setting data into the list view in UI
                LoadGS1AIDataIntoListView(setting);
            }
            // Update UI Status
            UpdateControlStatus();
        }
        /// <summary>
        /// Load GS1 ApplicationIdentifier data into list view.
        /// </summary>
        private void LoadGS1AIDataIntoListView(XmlSetting setting)
        {
            aiListView.Items.Clear();
            foreach (PropertyList item in setting.Sections)
            {
                ListViewItem viewItem = aiListView.Items.Add(item.Id);
                viewItem.SubItems.Add(item.GetProperty("Format", string.Empty));
                viewItem.SubItems.Add(item.GetProperty("Desc", string.Empty));
                viewItem.Tag = item.GetProperty("RegExp", string.Empty);
            }
            // Auto resize list view columns
            GeneralUtility.AutoResizeListViewColumns(aiListView, 2);
            //Selecte first item
            if (aiListView.Items.Count > 0) aiListView.Items[0].Selected = true;
        }

        private void DownloadGS1AIFromWebAllLangs(bool showError)
        {
            this.Cursor = Cursors.WaitCursor;
            
            string settingPath;
            foreach (KeyValuePair<string, string> pair in _languageMapping)
            {
                // The empty key/value pair writes the default list directly into the bin folder.
                // Every other language gets its own culture-named subfolder.
                settingPath = Host.BinFolder + (string.IsNullOrEmpty(pair.Value) ? "" : pair.Value + "\\") + GS1AI_FILE;
                DownloadGS1AIFromWeb(pair.Key, settingPath, true);
            }
            // Restored only on normal completion. DownloadGS1AIFromWeb catches its own exceptions,
            // so the loop normally reaches this line.
            this.Cursor = Cursors.Default;                
        }

        /// <summary>
        /// Download GS1 ApplicationIdentifier data from internet.
        /// </summary>
        /// <param name="showError">if set to <c>true</c> [show error].</param>
        private bool DownloadGS1AIFromWeb(string lang, string file, bool showError)
        {
            string lang2 = string.Empty;
            // Must follow the same rule as aiLinkLabel_LinkClicked so the downloaded list and the
            // reference link use the same language.
            if (!string.IsNullOrEmpty(lang) && !lang.Equals("en"))
                lang2 = "?lang=" + lang;
            try
            {
                string webContent = string.Empty;
                // Called before any request so the connection to the HTTPS site can be negotiated.
                Host.InitializeSecurityTtl(null, false); // Make sure SSL/TLS version

                using (WebClient wc = new WebClient())
                {
                    // Bypasses any cached copy so a refresh always fetches the current list.
                    RequestCachePolicy cachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                    wc.CachePolicy = cachePolicy;
                    wc.Encoding = Encoding.UTF8;
                    webContent = wc.DownloadString(GS1AI_URL + lang2);
                }

                int first = -1;
                int last = -1;
                if (!string.IsNullOrEmpty(webContent))
                {
                    first = webContent.IndexOf("<table ");
                    if (first >= 0) last = webContent.IndexOf("</table>", first);
                }
                // Rejects pages with no table or no closing tag before Substring, which would
                // otherwise throw on a negative length.
                if (first < 0 || last < first)
                {
                    throw new Exception("Invalid data downloaded from gs1.org.");
                }

                // Keeps everything from the opening "<table " through the closing tag. For
                // example, first=100 and last=900 give a length of 808, which includes the 8
                // characters of "</table>".
                string tblContent = webContent.Substring(first, (last - first) + "</table>".Length);
                string[] mapping = new string[] { "Desc", "Format", "Title", "FNC1", "RegExp" };

                XmlSetting setting = new XmlSetting("section", "prop", "ai");
                XmlDocument doc = new XmlDocument();
                // With a null resolver, external DTDs and entities in the downloaded markup are
                // never fetched.
                doc.XmlResolver = null;
                // LoadXml needs well-formed markup. Any HTML in the table that is not valid XML
                // throws here and the download is reported as a failure for that language.
                doc.LoadXml(tblContent);
                XmlNodeList list = doc.DocumentElement.SelectNodes("tbody/tr");
                foreach (XmlNode item in list)
                {
                    XmlElement element = item as XmlElement;
                    // Only rows with exactly six child nodes are used. Column 0 becomes the Id and
                    // columns 1 to 5 map onto the mapping array in order, so a change to the
                    // page's column order silently shifts Desc, Format, Title, FNC1 and RegExp.
                    if (element != null && element.ChildNodes.Count == 6)
                    {
                        PropertyList pList = new PropertyList();
                        for (int i = 0; i < 6; i++)
                        {
                            string value = element.ChildNodes[i].InnerText.Trim();
                            if (i == 0) pList.Id = value;
                            else pList.SetProperty(mapping[i - 1], value);
                        }
                        // Rows with an empty identifier are dropped so every section has a usable
                        // Id.
                        if (!string.IsNullOrEmpty(pList.Id))
                        {
                            setting.AddItem(pList);
                        }
                    }
                }

                // Save setting for later user
                string folder = FileIOUtility.GetPathNameFromFullPath(file);
                FileIOUtility.CreateFolder(folder);
                setting.Save(file);
                return true;

            }
            catch (Exception err)
            {
                if (showError && !string.IsNullOrEmpty(err.Message))
                {
                    GeneralUtility.ShowError(this, 
                        string.Format("Failed to download GS1 AI list from gs1.org ({0}).\n\r\n\r{1}", lang2, err.Message));
                }
            }
            return false;
        }

        /// <summary>
        /// Get AI and scan data from UI.
        /// </summary>
        /// <param name="promptError">if true, show error messages when something is wrong.</param>
        /// <returns>true if okay; false if not</returns>
        private bool GetUIData(bool promptError)
        {
            Control curControl = null;
            try
            {
                // Check Input.
                if (aiListView.SelectedItems.Count == 0)
                {
                    curControl = aiListView;
                    throw new Exception("No Application Identifier item selected yet.");
                }
                if (string.IsNullOrEmpty(dataTextBox.Text.Trim()))
                {
                    curControl = dataTextBox;
                    throw new Exception(ThisUtils.GetResourceString("GS1AI_ERROR_EMPTYDATA"));
                }

                ListViewItem item = aiListView.SelectedItems[0];
                // The pattern is tested against the AI plus the entered value, so each stored
                // RegExp has to cover the identifier prefix as well.
                string instData = item.Text + dataTextBox.Text.Trim();
                // A null Tag (no RegExp stored) makes the Regex constructor throw. That is caught
                // below and shown as an error.
                Regex r = new Regex(item.Tag as string);//for testing if all input chars are valid.
                if (!r.IsMatch(instData))
                {
                    bool ok = false;
                    // For AIs 01 and 02, a purely numeric 13- or 14-digit value is accepted even
                    // when the pattern rejects it.
                    if (item.Text == "01" || item.Text == "02")
                    {
                        // for GS1 code 01 and 02, the data entered by user
                        // is accepted when it is 13-digit long or 14-digit long.
                        string data = dataTextBox.Text.Trim();
                        if (!string.IsNullOrEmpty(data) && GeneralUtility.IsAllDigitChar(data) &&
                            (data.Length == 13 || (data.Length == 14)))
                        {
                            ok = true;
                        }
                    }
                    if (!ok)
                    {
                        curControl = dataTextBox;
                        throw new Exception(ThisUtils.GetResourceString("GS1AI_ERROR_INVALIDDATA", new object[] { item.SubItems[1].Text }));
                    }
                }
                // The stored result keeps the parentheses around the AI, e.g. "(01)" +
                // "12345678901231", unlike the text that was matched against the pattern.
                _data = dataAILabel.Text + dataTextBox.Text.Trim();
                return true;
            }
            catch (Exception err)
            {
                // Focus goes to the offending control even when promptError is false.
                if (curControl != null && curControl.CanFocus)
                {
                    curControl.Focus();
                }
                if (promptError)
                {
                    if (!string.IsNullOrEmpty(err.Message))
                    {
                        GeneralUtility.ShowError(this, err.Message);
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Update UI status.
        /// </summary>
        private void UpdateControlStatus()
        {
            okButton.Enabled = (aiListView.SelectedItems.Count > 0);
            aiLinkLabel.Enabled = (aiListView.SelectedItems.Count > 0);
            // Clears the "(AI)" prefix so GetUIData cannot combine stale text when nothing is
            // selected.
            if (aiListView.SelectedItems.Count == 0) dataAILabel.Text = string.Empty;
        }
        #endregion
    }
}
