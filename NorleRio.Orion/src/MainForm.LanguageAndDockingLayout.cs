using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using C1.Win.C1Ribbon;
using C1.Win.C1Command;
using System.Diagnostics.CodeAnalysis;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using System.Xml.Serialization;
using System.Xml;
using NorleRio.Orion.UIDbMessageServer;
using NorleRio.Orion.UIRESTApiServer;
using NorleRio.Orion.UIAutoDataServer;
using NorleRio.Orion.UISquidCheckLog;
namespace NorleRio.Orion
{
    /// <summary>
    /// MainForm is the main UI displayed when program starts, its main responsibilities are:
    /// 1. Load and create message element and display on screen
    /// </summary>
    public partial class MainForm : C1RibbonForm, IMessageFilter
    {
        private delegate void OpenMessageFileDelegate(List<string> files);
        private delegate void StartOperatorModeDelegate(bool b);
        private delegate void UpdateStatusForPrinterDelegate(PrinterModel printer);

        /// <summary>
        /// after the language setting in the drop down was changed, we need to update the ribbon to reflect the newly added/removed languages
        /// </summary>
        private void UpdateLanguageSelections()
        {
            // This only adds buttons for newly supported languages; it never removes existing
            // ones. Ids are matched case-insensitively against each button's Tag. Every button,
            // new or existing, joins the English button's toggle group, so only one language can
            // be checked at a time.
            IList<LanguageItem> languages = Host.GetSupportedLanguges();
            RibbonToggleButton tb;
            foreach (LanguageItem li in languages)
            {
                tb = null;
                foreach (RibbonItem ri in ribbonSplitButton_Language.Items)
                {
                    // Each RibbonToggleButton in the drop-down must have a Tag, or ToString
                    // throws.
                    if ((ri is RibbonToggleButton) && (li.Id.Equals(ri.Tag.ToString(), StringComparison.OrdinalIgnoreCase)))
                    {
                        tb = ri as RibbonToggleButton;
                        break;
                    }
                }
                if (tb == null)
                {
                    //Create new one
                    tb = new RibbonToggleButton();
                    tb.SmallImage = li.Image;
                    tb.Text = li.Name;
                    tb.Tag = li.Id;

                    ribbonSplitButton_Language.Items.Add(tb);
                }
                tb.ToggleGroupName = ribbonToggleButton_Lang_en.ToggleGroupName;
            }  
        }

        /// <summary>
        /// Restore application settings (saved in file SOURCE.settings file
        /// </summary>
        private void RestoreAppSettings()
        {
            //ribbon customization settings
            if (Host.Settings.QatItemNames != String.Empty)
            {
                //ribbon: QAT toolbar
                this.mainRibbon.QatItemNames = Host.Settings.QatItemNames;

                //ribbon: QAT at editor position
                this.mainRibbon.Qat.BelowRibbon = Host.Settings.QatBelowRibbon;
            }

            // This runs even when no QAT items were saved, unlike the QAT settings above, which
            // are applied only when a saved item list is present.
            this.mainRibbon.Minimized = Host.Settings.RibbonMinimized;

            //restore docking layout
            RestoreDockingLayout(_host.DockingLayoutFilename);

            // This runs after the layout restore, so the configuration bar text reflects the
            // current language.
            UpdateRibbonConfigurationBarForLanguageChanged();
        }

        /// <summary>
        /// Save the docking layout to external XML file
        /// </summary>
        /// <param name="fileName"></param>
        private void SaveDockingLayout(string fileName)
        {
            try
            {
                // A selected page in an auto-hiding tab would be stored as open. Index -1 stores
                // it collapsed; a pinned connections tab is stored with its first page selected.
                if (connectionsDockingTab.AutoHiding)
                    connectionsDockingTab.SelectedIndex = -1;
                else
                    connectionsDockingTab.SelectedIndex = 0;

                if (navigatorDockingTab.AutoHiding)
                {
                    navigatorDockingTab.SelectedIndex = -1;
                }

                //vital: need to clear what is previously saved!
                using (FileStream fileStream = new FileStream(fileName, FileMode.OpenOrCreate))
                {
                    // OpenOrCreate keeps the old bytes, so without truncating to zero a shorter
                    // new layout would leave the tail of the previous XML in the file and corrupt
                    // it.
                    fileStream.SetLength(0);
                    // The empty array passes no extra names to the save.
                    C1DockingTab.SaveLayout(this, fileStream, new string[0]); //doesn't take caption field for control, only take "name"
                    fileStream.Close();
                }

                // This runs after the layout file is written and closed, because it reloads that
                // file from disk and rewrites it without any printerExplorerDockingTab entries.
                // Any exception it throws reaches the catch below, which deletes the whole layout
                // file.
                TryToFixDockingPageBug(fileName);
            }
            catch
            {
                // If saving or patching fails, the layout file is deleted, so the next start finds
                // no file and skips the restore instead of loading a partial layout.
                FileIOUtility.TryDeleteFile(fileName);
            }
        }


        private void TryToFixDockingPageBug(string fileName)
        {
            try
            {
                //1: load file as xml
                XmlDocument xml = new XmlDocument();
                xml.Load(fileName);

                //2 find nodes with pad
                string xpath = "//C1DockingTabReflector[./Name[.='printerExplorerDockingTab']]";
                XmlNodeList xl = xml.SelectNodes(xpath);

                //3: remove          
                foreach (XmlNode xn in xl)
                {
                    if (xn is XmlElement)
                    {
                        if (xn.ParentNode != null)
                        {
                            XmlElement xe = xn.ParentNode as XmlElement;
                            if (xe != null)
                            {
                                xe.RemoveChild(xn);
                            }
                        }
                    }
                }


                //4: save xml
                xml.Save(fileName);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Restore docking layout for specified external XML file
        /// <param name="fileName"> filename of the docking layout XML</param>
        /// </summary>
        private void RestoreDockingLayout(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    try
                    {
                        // A layout that fails to restore is reported and then deleted, so the same
                        // error does not come back on every start.
                        C1DockingTab.RestoreLayout(this, fileName);

                        // After the restore, a docking tab that is no longer visible also has its
                        // host panel hidden, so no empty panel is left docked.
                        if (!connectionsDockingTab.Visible)
                        {
                            connectionsPanel.Hide();
                        }

                        if (!navigatorDockingTab.Visible)
                        {
                            navigatorDockingPanel.Hide();
                        }

                        // As when saving, auto-hiding tabs are set to no selection so they start
                        // collapsed.
                        if (navigatorDockingTab.AutoHiding)
                        {
                            navigatorDockingTab.SelectedIndex = -1;
                        }

                        if (connectionsDockingTab.AutoHiding)
                        {
                            connectionsDockingTab.SelectedIndex = -1;
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(this, ex.Message, null);
                        FileIOUtility.TryDeleteFile(fileName);
                    }
                }

                //try to restore width etc 
                mdiTab.Visible = true;

                mdiTab.Dock = DockStyle.Fill;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get current active message's current printhead data
        /// </summary>
        /// <returns>If active message is invalid, return null, otherwise, current printhead data</returns>
        private MessageModel.PrintheadData GetCurrentPrintheadData()
        {
            if (!VerifyMessageDocument())
                return null;

            MessageEditorForm editor = GetCurrentMessageEditor();
            // The verify step above ensures the current document is a message. The editor cast can
            // still produce null if the view is some other form, and the call would then throw.
            return editor.GetCurrentPrintheadData();
        }

        /// <summary>
        /// Get current active message editor
        /// </summary>
        /// <returns>return null if current tab is not an active message</returns>
        private MessageEditorForm GetCurrentMessageEditor()
        {
            if (!VerifyMessageDocument())
                return null;

            // This returns null when the current view is not a MessageEditorForm, even if the
            // document is a message.
            return _mdiContainer.GetCurrentTabDocumentView() as MessageEditorForm;
        }

        /// <summary>
        /// Get active message element
        /// </summary>
        /// <returns></returns>
        private ElementModel GetActiveElement()
        {
            MessageEditorForm editor = GetCurrentMessageEditor();
            if (editor != null)
            {
                return editor.GetActiveElement();
            }

            return null;
        }



        /// <summary>
        /// Get current active message
        /// </summary>
        /// <returns>return null if current view is not an message </returns>
        private MessageModel GetMessageDocument()
        {
            IDocument doc = _mdiContainer.GetCurrentTabDocument();          

            // The document must be both of type Message and a MessageModel; if either check fails
            // this returns null.
            if ((doc != null) && (doc.GetDocumentType() == DocumentTypeEnum.Message))
                return doc as MessageModel;
            else
                return null;
        }

        /// <summary>
        /// Verify if current tab is message tab
        /// </summary>
        /// <returns></returns>
        private bool VerifyMessageDocument()
        {
           return GetMessageDocument() != null;
        }

        /// <summary>
        /// Get current active printer configuration
        /// </summary>
        /// <returns>return null if current view is not a printer configuration </returns>
        private PrinterModel GetCurrentPrinterConfiguration()
        {
            IDocument doc = _mdiContainer.GetCurrentTabDocument();

            if ((doc != null) && (doc.GetDocumentType() == DocumentTypeEnum.Printer))
                return doc as PrinterModel;
            else
                return null;
        }

        /// <summary>
        /// Get printer configuration editor
        /// </summary>
        /// <returns>return null if current tab is not an printer configuration</returns>
        private PrinterConfigurationEditorForm GetCurrentPrinterConfigurationEditor()
        {
            if (!VerifyPrinterConfigurationDocument())
                return null;

            // This returns null when the active view is not a PrinterConfigurationEditorForm.
            return _mdiContainer.GetCurrentTabDocumentView() as PrinterConfigurationEditorForm;
        }

        /// <summary>
        /// Verify if current tab is printer configuration tab
        /// </summary>
        /// <returns></returns>
        private bool VerifyPrinterConfigurationDocument()
        {
            return GetCurrentPrinterConfiguration() != null;
        }

        #region Language/Culture 

        /// <summary>
        /// Apply resources to String tables/images using .resx
        /// </summary>
        /// <param name="lang"></param>
        private void ApplyLangugageResource(string lang)
        {
            ComponentResourceManager resources;

            //important ... we break down the language properties of all sub-controls, make sure that
            //1. all controls are properly initialized at this point
            //2. "Generate Member Variables" is checked in designer mode
            resources = new ComponentResourceManager(this.GetType());
            // The ribbon is localized before the forms loop. The main form ("$this") gets only its
            // form-level resources there; its docking controls are handled separately below.
            ApplyRibbon(resources);

            string formName;

            foreach (Form form in System.Windows.Forms.Application.OpenForms)
            {
                formName = (form== this)? "$this" : form.Name;

                GeneralUtility.ApplyLangugageResourceForForm(form,formName , resources);
                if (form != this)
                    GeneralUtility.ApplyLangugageResourceForControls(form.Controls, resources, true, false);
            }

            Control[] cs = new Control[] {connectionsPanel, connectionsDockingTab, 
            connectionsTabPage, 
            navigatorDockingPanel, navigatorDockingTab};

            foreach (Control ctrl in cs)
            {
                resources.ApplyResources(ctrl, ctrl.Name);
            }

            
            GeneralUtility.ApplyLangugageResourceForControls(connectionsPanel.Controls, resources, true, false);
            GeneralUtility.ApplyLangugageResourceForControls(navigatorDockingPanel.Controls, resources, true, false);

            // Release happens only after every ApplyResources call, because the same manager
            // serves the forms, the docking controls and their children.
            resources.ReleaseAllResources();

            //reset again 
            UpdateLicenseStatus(NLSV10LicenseHelper.LicenseData, false);
            InitializeLanguageRelatedRibbonItems();
            //reset update result
            UpdateCheckUpdateResult_UpdateAvailable(null);
        }

        /// <summary>
        /// Globalize (i18n) ribbon
        /// </summary>
        /// <param name="rm"></param>
        private void ApplyRibbon(ComponentResourceManager rm)
        {
            // Every change is batched inside BeginUpdate, and EndUpdate sits in finally so the
            // ribbon is redrawn even when an error is swallowed midway.
            mainRibbon.BeginUpdate();
            try
            {
                //Apply resource for all controls in all ribbon tabs
                List<RibbonItemCollectionBase> quickControlContainers = new List<RibbonItemCollectionBase>();
                List<RibbonTab> tabs = new List<RibbonTab>();
                // Tabs from contextual groups are gathered together with the normal tabs, so
                // hidden contextual tabs get localized as well.
                foreach (RibbonTab tab in mainRibbon.Tabs)
                {
                    tabs.Add(tab);
                }


                foreach (RibbonContextualTabGroup tabGroup in mainRibbon.ContextualTabGroups)
                {
                    rm.ApplyResources(tabGroup, tabGroup.Name);
                    foreach (RibbonTab tab in tabGroup.Tabs)
                    {
                        tabs.Add(tab);
                    }
                }

                foreach (RibbonTab tab in tabs)
                {
                    rm.ApplyResources(tab, tab.Name);

                    foreach (RibbonGroup rg in tab.Groups)
                    {
                        rm.ApplyResources(rg, rg.Name);
                        quickControlContainers.Add(rg.Items);
                    }//end foreach rg
                }//end foreach tab


                rm.ApplyResources(mainRibbon.ApplicationMenu, mainRibbon.ApplicationMenu.Name);
                quickControlContainers.Add(mainRibbon.ApplicationMenu.LeftPaneItems);
                quickControlContainers.Add(mainRibbon.ApplicationMenu.RightPaneItems);
                quickControlContainers.Add(mainRibbon.ApplicationMenu.BottomPaneItems);
                quickControlContainers.Add(mainStatusBar.LeftPaneItems);
                quickControlContainers.Add(mainStatusBar.RightPaneItems);
                quickControlContainers.Add(ribbonConfigToolBar1.Items);
                foreach (RibbonItemCollectionBase qicContainers in quickControlContainers)
                {
                    foreach (RibbonItem item in qicContainers)
                    {
                        ApplyRibbonItem(item,  rm);
                    }
                }

                //Special localization for GS-1128 text (lookup .resx directly)
                RibbonData_Barcode_InitializeGS1128(true);

                if (_inkLevelProgressBars != null)
                {
                    // Index 0 is the template: it holds the ink-level tooltips and reset-button
                    // text that the designer resources set, and every other head copies them.
                    // Starting at 1 keeps the template from being copied onto itself; with zero or
                    // one bar the loop does nothing.
                    for (int i = 1; i < _inkLevelProgressBars.Count; i++)
                    {
                        _inkLevelProgressBars[i].ToolTip = _inkLevelProgressBars[0].ToolTip;
                        _inkLevelStatusLabels[i].ToolTip = _inkLevelStatusLabels[0].ToolTip;
                        _inkLevelResetButtons[i].ToolTip = _inkLevelResetButtons[0].ToolTip;
                        _inkLevelResetButtons[i].Text = _inkLevelResetButtons[0].Text;

                        // This test reads the label count, not the bar count, and the loop only
                        // runs when there are at least two bars. So the single-head text applies
                        // only when the label list holds exactly one entry while the bar list
                        // holds more. Otherwise each label shows the head index i and the bar
                        // value, e.g. i=2 with Value 40 fills ORION_LABELTEXT_INKLEVEL_HEAD with 2
                        // and 40.
                        _inkLevelStatusLabels[i].Text =  _inkLevelStatusLabels.Count == 1 ? ThisUtils.GetResourceString("ORION_LABELTEXT_INKLEVEL", _inkLevelProgressBars[i].Value) :
                            ThisUtils.GetResourceString("ORION_LABELTEXT_INKLEVEL_HEAD", i, _inkLevelProgressBars[i].Value);
                    }
                }



                //update configuration bar (after ApplyLanguageResource, since it need to override tooltip value)
                UpdateRibbonConfigurationBarForLanguageChanged();


                //render history message list again
                UpdateRecentDocumentList();

            }
            catch
            {
            }
            finally
            {
                mainRibbon.EndUpdate();
            }

            // This lets the ribbon repaint right away with the new text before control returns.
            System.Windows.Forms.Application.DoEvents();
        }


         

        /// <summary>
        /// Globalize (i18n) a item, that might contains many sub-items
        /// </summary>
        /// <param name="item"></param>
        /// <param name="rm"></param>
        private void ApplyRibbonItem(RibbonItem item,  ComponentResourceManager rm)
        {
            // This recurses through containers, galleries and drop-downs. An error while reading
            // sub-items is shown to the user, and localization of that item's children stops.
            rm.ApplyResources(item, item.Name);
            

            RibbonItemCollectionBase allSubItems = null;
            try
            {
                if (item is RibbonItemContainer)
                {
                    allSubItems = (item as RibbonItemContainer).Items;
                }
                else if (item is RibbonGallery)
                {
                    allSubItems = (item as RibbonGallery).Items;
                }
                else if (item is RibbonDropDownBase)
                {
                    allSubItems = (item as RibbonDropDownBase).Items;
                }
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ex.Message, null);
                allSubItems = null;
            }



            if ((allSubItems != null) && (allSubItems.Count > 0))
            {
                foreach (RibbonItem subItem in allSubItems)
                {
                    ApplyRibbonItem(subItem, rm);
                }
            }
        }


        #endregion Language/Culture end

    }//end MainForm
}//end Namespace
