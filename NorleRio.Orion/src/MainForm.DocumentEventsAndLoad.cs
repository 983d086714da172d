using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.UIAutoDataServer;
using NorleRio.Orion.UIMessageEditor;
using NorleRio.Orion.Utility;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using C1.Win.C1Command;

namespace NorleRio.Orion
{
    public partial class MainForm : C1.Win.C1Ribbon.C1RibbonForm, IMessageFilter
    {
        private void _mdiContainer_DocumentReloadedEventHandler(object sender, System.EventArgs e)
        {
            if ((sender != null) && (sender is PrinterModel))
            {
                PrinterModel printer = sender as PrinterModel;
                // Only an open printer configuration editor tab is reloaded. Any other view for
                // the printer is left as it is.
                if (_mdiContainer.GetTabDocumentView(printer) is PrinterConfigurationEditorForm tabView)
                {
                    tabView.ReloadData();
                }
                //Status of Test Configuration should be refreshed.
                if (printer == this.GetCurrentPrinterConfiguration())
                {
                    this.UpdateRibbonStatusForPrinter(printer);
                }
            }
        }

        private void _mdiContainer_DocumentClosedEventHandler(object sender, System.EventArgs e)
        {
            //When a printer file is closed, make sure it is disconnected if needed.
            PrinterModel printer = sender as PrinterModel;
            //NOTE: If a printer is closed when it is connected, it should be disconnected already in NorleRioOrionForm._mdiContainer_DocumentClosing()
            //      So here just be safe to double check.
            if ((printer != null) && (printer.PrinterConnection != null))
            {
                // If the tab is closed while the printer connection is still set, it is
                // disconnected here.
                printer.PrinterConnection.Disconnect();
            }
        }

        private void _mdiContainer_DocumentTabRemoved(System.Object sender, System.EventArgs e)
        {
            if((sender != null) && (sender is Control))
            {
                Control c = sender as Control;
                // Detaches the handler that was added when the tab was added. This keeps removed
                // controls from raising it again.
                c.Enter -= this.MainForm_FocusedControlChanged;//For some reason, the Leave event will not fire on child controls
            }
            //When the control is removed, the function will never be called again, so call it here to update the ribbon UI.
            MainForm_FocusedControlChanged(this.ActiveControl, null);
        }

        private void _mdiContainer_DocumentTabAdded(System.Object sender, System.EventArgs e)
        {
            if ((sender != null) && (sender is Control))
            {
                Control c = sender as Control;
                c.Enter += this.MainForm_FocusedControlChanged;//For some reason, the Leave event will not fire on child controls
                
                //Force to call this because when a new message is added, the focused control is already set to editor's form.
                if (Form.ActiveForm == this && this.ActiveControl != c && c.CanFocus)
                {
                    c.Focus();
                }
                else
                {
                    this.MainForm_FocusedControlChanged(sender, null);
                }
            }
        }

        private void MainForm_FocusedControlChanged(System.Object sender, System.EventArgs e)
        {
            this.mainRibbon.SuspendLayout();
            this.mainRibbon.BeginUpdate();
            try
            {
                //---------------------------
                //ActiveControl is not useful as it will be changed (and no events fired) when whole application is deactived.
                //or application is actived again without any event to tell what is the actived control of application.

                //The status of active document MUST not depend on the active control here, because the active control
                //can be changed even when the application is deactived. in that case, the status of ribbon
                //will be updated accoding to what is active app/control.
                //In general, the document status is more importantly.
                C1DockingTab tabs = null;
                // Only Enter is hooked, so the sender is the child control that last took focus.
                // Walk up from its parent to the nearest C1DockingTab, so the ribbon can tell
                // which dock area holds the focus even while the application is inactive.
                if (sender != null)
                {
                    Control c = (sender as Control).Parent;
                    //Avoid forcing to ActiveControl as we get the sender.
                    //If Active control is used, it will lead to a case: activing application, then jump into other app, then jump back.
                    //Actually, the last focused control is what we want, this is why we need this focused control changed event handler
                    //while Winform does not provide it.
                    //When jump away application, MainForm.ActiveControl will be set to null, then MainForm.ActiveControl = c will only work 
                    //when application is focus again (from other application jumping back), not when user click the buttons.
                    //This kind of issue can be found in below code:
                    //_mdiContainer.ShowOpenMessageForm(); works, but MainForm.ActiveControl = _mdiContainer.GetBannerEditor() does not work.
                    //So the code is MainForm.ActiveControl = _mdiContainer.GetBannerEditor(); is useless. 
                    //In this case, the banner editor (message child form) will never get focus (the tab can not be selected) but the text box in banner editor 
                    //has focued status, so the Ribbon bars are not for editor while user typing, becaues the control 
                    //MainForm.ActiveControl is still the test box, instead of the banner editor.
                    while (c != null && !(c is C1DockingTab))
                    {
                        c = c.Parent;
                    }
                    tabs = (c == null) ? null : c as C1DockingTab;
                }

                // Start from -1, which matches no DocumentTypeEnum member, so both selection flags
                // stay false when no tab document is open.
                DocumentTypeEnum docType = unchecked((DocumentTypeEnum)(-1));
                IDocument activeDoc = _mdiContainer.GetCurrentTabDocument();
                if (activeDoc != null)
                    docType = activeDoc.GetDocumentType();

                bool isMessageDocSelected = docType == DocumentTypeEnum.Message;
                bool isPrinterDocSelected = docType == DocumentTypeEnum.Printer;

                //---------------------------
                //When UI is unloaded, GetCurrentMessageEditor will return NULL, set ActiveControl to null is possible.
                //IF input focus is set to the control which is in different form, the control will have the focus.
                Control current_focus = this.ActiveControl;

                // A minimized ribbon has no visible tabs to select, so the tab choice is skipped.
                // The contextual group visibility and the enabled states below are still updated.
                if (!this.mainRibbon.Minimized)
                {
                    if (current_focus == this._printNodePanel)
                    {
                        this.ribbonTab_Home.Selected = true;
                    }
                    else if (current_focus == this._printerConnectionPanel)
                    {
                        if (isPrinterDocSelected == true)
                            this.ribbonTab_PrinterTools.Selected = true;
                        else
                            //In case printer document still in editing/testing mode but leftmost floating window (print node/printer connection) is focused.
                            this.ribbonTab_Home.Selected = true;
                    }
                    else if ((current_focus is MessageExplorerPanelChildForm) || (tabs == this.mdiTab))
                    {
                        if (isMessageDocSelected == true)
                        {
                            //The selected ribbon tab will be change on these process which has effect on which tabs will be selected:
                            //(1) Open existing message with 'Java Message Server' and import message will cause hiding tabs but still has selected tab
                            //(2) Removing all message documents when all document tabs are removed from the document container
                            //The ribbon will focus on the minimum index one among visible tabs if all tabs are hidden.
                            //To avoid minimum index tab with the lowest priority will be focused,
                            //    1) NONE of messge specified tabs are selected
                            
                            bool isMessageOwnedTabSelected = false;
                            foreach (C1.Win.C1Ribbon.RibbonTab t in this.ribbonContextualTabGroup_Message.Tabs)
                            {
                                // A tab that is selected but hidden does not count, because the
                                // ribbon then falls back to its lowest-index visible tab.
                                if (t.Selected == true && t.Visible == true)    // tab groups may contain none visible tabs
                                {
                                    isMessageOwnedTabSelected = true;
                                    break;
                                }
                            }
                            if (isMessageOwnedTabSelected == false)
                            {
                                this.ribbonTab_Message.Selected = true;
                            }
                        }
                        //Special case: if printer document is active, and is testing message, then the tab might be 'Message' even the message
                        //              doc is not active now. So it should be set to PrinterTools, just like the above code.
                        else if (isPrinterDocSelected == true)
                        {
                            this.ribbonTab_PrinterTools.Selected = true;
                            UpdateRibbonStatusForPrinter(this.GetCurrentPrinterConfiguration());
                        }
                    }

                    //In case user has selected print node tab and clicking the printnode panel.
                    this.ribbonGroup_Home_PrintNode.Visible = current_focus == this._printNodePanel;
                }

                // Contextual tab groups follow the active document type and do not depend on the
                // focused control.
                this.ribbonContextualTabGroup_Message.Visible = isMessageDocSelected;
                this.ribbonContextualTabGroup_Printer.Visible = isPrinterDocSelected;
                

                //-------------------------
                //Document/Tab related ribbon items should be updated here. e.g. Status of 'Zoom', Status of 'Save', 'Undo', 'Redo'.
                //Others status related to selection in a specified document tab should be updated in 'HandleActiveMessageDocumentSelectedChanged()'
                //Document status changing will also cause console items updated, but it is staticly updated, will not 'Changed' events,
                //so update it in UpdateRibbonStatusForDocumentRelatedItems().
                this.ribbonButton_Zoom_ZoomIn.Enabled = isMessageDocSelected;
                this.ribbonButton_Zoom_ZoomOut.Enabled = isMessageDocSelected;

                this.ribbonMenu_Zoom_ZoomTo.Enabled = isMessageDocSelected;

                this.ribbonButton_SelectionView.Enabled = isMessageDocSelected;
                this.ribbonButton_MessageView.Enabled = isMessageDocSelected;
                this.ribbonButton_SubstrateView.Enabled = isMessageDocSelected;
                this.ribbonButton_PrintheadView.Enabled = isMessageDocSelected;
                this.ribbonButton_EntireLayoutView.Enabled = isMessageDocSelected;

                //ZoomFactor slider bar
                this.ribbonTrackBar_ZoomFactor.Enabled = isMessageDocSelected;
                this.ribbonLabel_ZoomFactor.Enabled = isMessageDocSelected;
                this.ribbonButton_App_SaveAs.Enabled = isMessageDocSelected;
                this.ribbonButton_App_Print.Enabled = isMessageDocSelected;//在文件下拉菜单中，打印相关的功能被放在了一起。
                this.ribbonButton_App_PrintPreview.Enabled = isMessageDocSelected;
                this.ribbonButton_App_SendToPrinter.Enabled = isMessageDocSelected;
                this.ribbonButton_App_ExportToUSBDisk.Enabled = isMessageDocSelected;//即 Export
                
                // Close applies to both message and printer documents. The other app-menu items
                // apply only to messages.
                this.ribbonButton_App_Close.Enabled = (isMessageDocSelected || isPrinterDocSelected);
            }
            finally
            {
                //---------------
                this.mainRibbon.EndUpdate();
                this.mainRibbon.ResumeLayout();
            }
        }

        private void _LanguageChangedEventHandler(System.Object sender, System.EventArgs e)
        {
            //Avoid flashing
            this.SuspendLayout();
            this.mainRibbon.BeginUpdate();
            try
            {
                // Host.Language is applied first. The status texts are then rebuilt for whichever
                // editor or printer is current, because those texts are built in code.
                this.ApplyLangugageResource(Host.Language);

                //Customized text
                if (this.GetCurrentMessageEditor() != null)
                {
                    this.UpdateRibbonStatusForMessageDocumentSelectionChangeWrapper();
                }
                else
                {
                    PrinterModel printer = this.GetCurrentPrinterConfiguration();
                    if (printer != null)
                        UpdateRibbonStatusForPrinter(printer);
                }

                //日语的语言资源需处理窗体布局
                OrionFormBase.ApplyRightToLeftLayoutForForm(this);
            }
            finally
            {
                //---------------
                this.mainRibbon.EndUpdate();
                this.ResumeLayout();
            }
        }

        private void Host_PaintThemeChanged(System.Object sender, EventArgs e)
        {
            UpdateVisualStyle();
        }

        private void _messageDoc_ZoomFactorChanged(System.Object sender, EventArgs e)
        {
            // Fall back to 100 when no editor is open, or when the event came from a view that is
            // not selected. The slider and label then show the default zoom.
            float zoom_factor = 100.0f;
            MessageEditorForm editor = this.GetCurrentMessageEditor();
            if (sender != null)
            {
                //If the sender is the zoom view who generates the ZoomChanged event, its zoom factor is used.
                if ((editor != null) && (editor.SelectedView == sender))
                {
                    zoom_factor = editor.ZoomFactor;
                }
            }
            else
            {
                //If message is not opened, then return NULL
                if (editor != null)
                {
                    zoom_factor = editor.ZoomFactor;
                }

            }
            // Save and restore the flag instead of clearing it, so a nested update that is already
            // running keeps its flag. While it is set, the track bar's own change handler can tell
            // that this value came from code and not from the user.
            bool parentStatus = _ribbonDataInUpdating;
            _ribbonDataInUpdating = true;
            this.ribbonTrackBar_ZoomFactor.Value = ZoomFactorToTrackBarValue(zoom_factor);
            // The label shows the rounded percentage. For example, a zoom factor of 149.6 is shown
            // as "150%".
            this.ribbonLabel_ZoomFactor.Text = String.Format("{0}%", (int)Math.Round(zoom_factor, 0));
            _ribbonDataInUpdating = parentStatus;
        }

        private void _messageDoc_SelectionMovingByMouse(System.Object sender,
                                                        System.Drawing.PointF location,
                                                        System.Drawing.SizeF size,
                                                        ElementModel element,
                                                        System.EventArgs e)
        {
            // With a null sender, or a unit not handled below, everything stays at 0 and is shown
            // in inches with two decimal places. This clears the position and size read-out.
            double x = 0, y = 0, width = 0, height = 0;
            int decimalPlace = 2;
            String unit = "\"";
            if (sender != null)
            {
                if (Host.Settings.MeasureUnit == MeasureUnitEnum.Inches)
                {
                    x = location.X;
                    y = location.Y;
                    width = size.Width;
                    height = size.Height;
                    decimalPlace = 2;
                    unit = "\"";
                }
                else if (Host.Settings.MeasureUnit == MeasureUnitEnum.Millimeters)
                {
                    // Locations and sizes come in inches. One inch is 25.4 mm, so 2.0" is shown as
                    // "50.8 mm" with one decimal place.
                    x = location.X * 25.4;
                    y = location.Y * 25.4;
                    width = size.Width * 25.4;
                    height = size.Height * 25.4;
                    decimalPlace = 1;
                    unit = " mm";
                }
                else if (Host.Settings.MeasureUnit == MeasureUnitEnum.Centimeters)
                {
                    // One inch is 2.54 cm, so 2.0" is shown as "5.08 cm" with two decimal places.
                    x = location.X * 2.54;
                    y = location.Y * 2.54;
                    width = size.Width * 2.54;
                    height = size.Height * 2.54;
                    decimalPlace = 2;
                    unit = " cm";
                }
            }
            // Builds a fixed-point format string, so "F2" gives two digits after the point.
            string dec = "F" + decimalPlace;
            this.ribbonLabel_Position.Text = String.Format(ThisUtils.GetResourceString("RIBBON_STATUS_POSITION"),
                                                             x.ToString(dec), y.ToString(dec), unit);
            this.ribbonLabel_Size.Text = String.Format(ThisUtils.GetResourceString("RIBBON_STATUS_SIZE"),
                                                        width.ToString(dec), height.ToString(dec), unit);
            if (element != null)
            {
                // The tooltip shows the element's raw integer Bound, which is separate from the
                // unit-converted text above.
                Rectangle rect = element.Bound;
                this.ribbonLabel_Size.ToolTip = String.Format("X={0} Y={1} CX={2} CY={3}", rect.Left, rect.Top, rect.Width, rect.Height);
            }
            else
                this.ribbonLabel_Size.ToolTip = String.Empty;
        }

        private void _DocumentModifiedFlagChangedEventHandler(System.Object sender, EventArgs e)
        {
            IDocument doc = _mdiContainer.GetCurrentTabDocument();
            if (doc != null)
            {
                bool isModified = doc.IsModified();

                // A message document's modified flag changes nothing here. Only the printer
                // configuration Save button follows it.
                if (doc.GetDocumentType() == DocumentTypeEnum.Message)
                {
                }
                else if (doc.GetDocumentType() == DocumentTypeEnum.Printer)
                {
                    this.ribbonButton_Configuration_Save.Enabled = isModified;
                }
            }
        }

        private void PrinterManagerInstance_DataChangeEventHandler(object sender, DataChangeEventArgs<PrinterModel> e)
        {
            // Manager data changes can be raised off the UI thread. The handler re-posts itself
            // with BeginInvoke, so the ribbon is only touched on the UI thread and the caller is
            // not blocked.
            if (this.mainRibbon.InvokeRequired == true)
            {
                EventHandler<DataChangeEventArgs<PrinterModel>> invoker =
                        new EventHandler<DataChangeEventArgs<PrinterModel>>(PrinterManagerInstance_DataChangeEventHandler);
                this.BeginInvoke(invoker, new object[] { sender, e });
            }
            else
            {
                this.UpdateRibbonStatusForDocumentRelatedItems();
                //2012-03-30 when a printer is not supported, need to close the editor for this printer.
                if (e.DataChangeFlag == DataChangeFlagEnum.Removed)
                {
                    PrinterModel printer = e.ItemAffected as PrinterModel;
                    _mdiContainer.CloseTabDocument(printer, true, true);
                }
            }
        }

        private void PrintNodeManagerInstance_DataChangeEventHandler(object sender, DataChangeEventArgs<PrintNodeModel> e)
        {
            // Marshals the update to the UI thread in the same way as the printer handler.
            if (this.mainRibbon.InvokeRequired == true)
            {
                EventHandler<DataChangeEventArgs<PrintNodeModel>> invoker =
                        new EventHandler<DataChangeEventArgs<PrintNodeModel>>(PrintNodeManagerInstance_DataChangeEventHandler);
                this.BeginInvoke(invoker, new object[] { sender, e });
            }
            else
                this.UpdateRibbonStatusForDocumentRelatedItems();
        }

        private void ShowElementProperties(ElementModel element, MessageEditorForm editor)
        {
            if (Host.Settings.TestElementPropertyEditor == true)
            {
                // A container that the user closed is still referenced while not visible. It is
                // disposed here, so a new one is built and initialized with the current editor.
                if (ElementPropertyContainerIsClosed())
                {
                    HideElementProperties();
                }
                if (_elementPropContainer == null)
                {
                    _elementPropContainer = new ElementPropertyContainerModelessForm();
                    _elementPropContainer.Initialize(editor);
                }

                if (_elementPropContainer.Visible == false)
                {
                    _elementPropContainer.Show(this);
                }

                _elementPropContainer.SetElement(element);
            }
        }

        private bool ElementPropertyContainerIsClosed()
        {
            return (_elementPropContainer == null || _elementPropContainer.Visible == false);
        }

        private void HideElementProperties()
        {
            if (_elementPropContainer != null)
            {
                // Close, then Dispose, then clear the field. After this, ShowElementProperties
                // always creates a new container.
                _elementPropContainer.Close();
                _elementPropContainer.Dispose();
                _elementPropContainer = null;
            }
        }

        private void _messageDoc_DocumentItemBeginEdit(Object sender, EventArgs e)
        {
            ElementModel element = sender as ElementModel;
            if (element == null)
                return;

            MessageEditorForm editor = this.GetCurrentMessageEditor();

            //After add a new element, the selected creation tool will be neatural if it is once created.
            //This will get the property page in DataEntry which is in an unvisitable tab, if the tab is unloaded,
            //the focus will set to main form, and the file under editing may be closed.
            int icount = 0;
            // Waits at most 10 × 100 ms (about 1 s) for the Properties tab to become visible.
            // DoEvents lets the ribbon process the pending change while waiting. If the wait times
            // out, the steps below still run, and the tab is not selected.
            while (ribbonTab_Properties.Visible == false && icount < 10)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                icount++;
            }

            if (Host.Settings.TestElementPropertyEditor == true)
            {
                this.ShowElementProperties(element, editor);
            }

            // These element types are edited in their own dialog, so the Properties tab is not
            // selected for them.
            if ((element is VoicePickCodeElementModel) || (element is CalcFieldElementModel))
            {
                this.ribbonButton_Data_More_Click(element, e);
                return;
            }
            else if (element is ShiftElementModel)
            {
                // When there are more shifts than the default, the extended shift dialog is opened
                // in place of the ribbon.
                if ((element as ShiftElementModel).TotalShifts > ShiftElementModel.DEFAULT_TOTAL_SHIFTS)
                {
                    this.ribbonButton_MoreShifts_Click(element, e);
                    return;/* This case is over due to exception is the best way to notify user, here should NEVER goto "this.ribbonTab_Properties.Selected = true;".
                            * otherwise, return is unnecessary. */
                }
            }
            else if (element is GraphicElementModel)
            {
                // A new graphic with no data yet asks at once for a graphic file.
                if ((element as GraphicElementModel).Format == GraphicElementDataFormatEnum.UNINITIALIZED)
                {
                    editor.ChangeGraphicFile();
                }
            }

            if (this.ribbonTab_Properties.Visible == true)
            {
                //Check 'Quick Access Toolbar' state, if it is collapsed, expand it.
                if (this.mainRibbon.Minimized)
                {
                    this.mainRibbon.Minimized = false;
                }
                this.ribbonTab_Properties.Selected = true;
                //If set the focus to the property edit box immediately after the selectTab called,
                //it will cause the Text box can not display text without any edit control be visible, something wrong when calling userControl.Focus().
                Application.DoEvents();
                Control focused_ctrl = null;
                
                if (ribbonGroup_DatetimeData.Visible == true)
                {
                    focused_ctrl = ribbonComboBox_Datetime_Format.TextBox;
                }
                else if (ribbonGroup_CounterData.Visible == true)
                {
                    if (ribbonNumericBox_Counter_Start.Visible == true)
                        focused_ctrl = ribbonNumericBox_Counter_Start.TextBox;
                    else if (ribbonTextBox_Counter_Start.Visible == true)
                        focused_ctrl = ribbonTextBox_Counter_Start.TextBox;
                }
                else if (ribbonGroup_ShiftData.Visible == true)
                {
                    ribbonComboBox_TotalShifts.DroppedDown = true;//Do not select control, open the Drop-Down is better
                }
                else if (ribbonGroup_GraphicData.Visible == true)
                {
                    if (ribbonNumericBox_Graphic_ScaleWidth.TextBox.CanFocus == true)
                        focused_ctrl = ribbonNumericBox_Graphic_ScaleWidth.TextBox;
                    else
                        focused_ctrl = ribbonNumericBox_Graphic_Tint.TextBox;
                }
                else if (ribbonGroup_Barcode.Visible == true)
                {
                    if (ribbonTextBox_Data_Text.CanFocus == true)
                    {
                        // A non-null EventArgs, or the ShowTextDataDlg setting, opens the full
                        // data dialog in place of inline editing in the ribbon.
                        if ((e != null) || (Host.Settings.ShowTextDataDlg == true))
                        {
                            ribbonButton_Data_More_Click(null, null);
                        }
                        else
                        {
                            focused_ctrl = ribbonTextBox_Data_Text.TextBox;
                            ribbonTextBox_Data_Text.TextBox.SelectAll();
                        }
                    }
                    else
                    {
                        ribbonComboBox_Barcode_Symbology.DroppedDown = true;
                    }
                }
                else if (ribbonGroup_TextData.Visible == true)
                {
                    if ((e != null) || (Host.Settings.ShowTextDataDlg == true))
                    {
                        ribbonButton_Data_More_Click(null, null);
                    }
                    else
                    {
                        focused_ctrl = ribbonTextBox_Data_Text.TextBox;
                        ribbonTextBox_Data_Text.TextBox.SelectAll();
                    }
                }
                //There are multiple DDL, which one should be focused first? focus on the control which don't need more steps.
                if (focused_ctrl != null && focused_ctrl.CanFocus == true)
                    focused_ctrl.Focus();
            }
        }

        private void _messageDoc_UndoBufferChanged(System.Object sender, EventArgs e)
        {
            //Only while doing undo/redo UpdateRibbonInfo should be invoked.
            //because when designing the message, there are many codes with 'add undo item to undo buffer'.
            //All of them will fire UndoBufferChanged events, causing redundancy execution. The Ribbon UI update is not necessary while
            //designing the message, just update it when doing Undo/Redo.
            //The reason for this event handler existing is: after global setting changed, current UndoManager will be cleared, causing UndoBuffer size changed then fire UndoBufferChanged.
            UpdateRibbonUndoRedoStatus();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            _formLoadedOK = false;
            Host.LogRunningStatus("Loading MainForm...");

            // Host.MainWindow and DocumentContainer are set before anything else, because the
            // loading steps below go through Host.
            Host.MainWindow = this;
            Host.DocumentContainer = _mdiContainer;
            NLSV10LicenseHelper.LicenseStatusChanged += this.NLSLicenseHelper_LicenseStatusChanged;

            this.mainRibbon.SuspendLayout();
            this.mainRibbon.BeginUpdate();
            try
            {
                if(string.IsNullOrEmpty(Host.ReBrandHelperInstance.IconFile) == false)
                {
                    this.Icon = new System.Drawing.Icon(Host.ReBrandHelperInstance.IconFile);
                }

                Host.LogRunningStatus("  Show Splash Form...");

                // The splash gets 10000 and the splash image. Host errors raised during loading
                // are also passed to the splash display.
                SplashForm splash = new SplashForm(10000, Host.ReBrandHelperInstance.SplashImageFile);
                this._host.ErrorEventHandler += splash.DisplayError;//注册 Error 事件处理函数
                splash.Show(this);

                splash.DisplayStatusResource("APP_INIT_OPTIONS");
                Host.LogRunningStatus("  LoadAppSettings...");

                ///STEP 1: Load saved options.
                _host.LoadAppSettings();

                Host.LogRunningStatus("  InitializeSupportedLanguageList...");

                // Right-to-left layout is applied after the language list is loaded, because
                // loading the list can change the startup language.
                Host.InitializeSupportedLanguageList();

                //语言资源加载完成后，再判断RTL系统的问题。因为若当前启动的语言不是当前Window，需要强制修改启动语言。
                OrionFormBase.EnableRightToLeftLayout = Host.Settings.EnableRightToLeftLayout;
                //设置主窗口左对齐右对齐
                OrionFormBase.ApplyRightToLeftLayoutForForm(this);

                Host.LogRunningStatus("  UpdateVisualStyle...");

                UpdateVisualStyle();

                ///STEP 2: Load Data folder and load data documents.
                splash.DisplayStatusResource("APP_INIT_DATA");

                Host.LogRunningStatus("  CheckAppFilesAndFolders...");

                _host.CheckAppFilesAndFolders(this);

                Host.LogRunningStatus("  LoadAppData...");

                // Settings are loaded before the data folder and documents, and both are loaded
                // before the panels that present them are created.
                _host.LoadAppData(this, false);
                
                CheckCommandLineForUserOptions();

                try
                {
                    UIFactory.RegisterMindFusionDiagramLicense();
                }
                catch (FormatException)
                {
                    // The stored licence text is a placeholder that does not decrypt; the diagram library then runs unlicensed.
                }

                ///STEP 3: Initialize UIs.
                splash.DisplayStatusResource("APP_INIT_UI");

                Host.ForceLogRunningStatus("APP Folder: " + Host.AppFolder);
                Host.ForceLogRunningStatus("Storage Folder: " + PrintNodeStorageAgent.GetInstance().GetPrintNodeDefintionFile());

                //There are plug-ins to create main message pane and managers.
                Host.LogRunningStatus("  Initialize child panels...");

                IPluginPanelChild tempPanel = UIFactory.CreatePrintNodesForm();
                IPluginPanelChild connectionPanel = UIFactory.CreatePrinterConnectionsForm();

                // The print node panel is created first, because the connection panel takes it as
                // a plug-in argument.
                connectionPanel.PlugIn(this.connectionsTabPage.Controls, Host.PrinterManagerInstance, tempPanel, this._mdiContainer);
                this._printerConnectionPanel = connectionPanel as IPrinterConnectionPanel;
                this._printerConnectionPanel.UnRegisteringPrinterHandler += this._printerConnectionPanel_UnRegisteringPrinterHandler;
                this._printerConnectionPanel.StartOperatorModeHandler += this._printerConnectionPanel_StartOperatorModeHandler;
                Host.PrinterConnectionPanelInstance = this._printerConnectionPanel;
                ((Control)connectionPanel).Enter += this.MainForm_FocusedControlChanged;//For some reason, the Leave event will not fire on child controls

                tempPanel.PlugIn(this.printNodesTabPage.Controls, Host.PrintNodeManagerInstance, Host.PrinterManagerInstance, 
                                    Host.PrinterConnectionPanelInstance, this._mdiContainer);
                this._printNodePanel = tempPanel as IPrintNodePanel;
                Host.PrintNodePanelInstance = this._printNodePanel;

                if (this._printNodePanel is IDocumentView)
                {
                    (this._printNodePanel as IDocumentView).DocumentInternalSelectionChanged += this._DocumentInternalSelectionChanged;
                }

                //make sure to handle changes...
                Host.PrintNodeManagerInstance.DataChangeEventHandler += this.PrintNodeManagerInstance_DataChangeEventHandler;
                Host.PrinterManagerInstance.DataChangeEventHandler += this.PrinterManagerInstance_DataChangeEventHandler;
                ((Control)tempPanel).Enter += this.MainForm_FocusedControlChanged;//For some reason, the Leave event will not fire on child controls

                this.navigatorDockingTab.SelectedTab = this.printNodesTabPage;
                
                tempPanel = UIFactory.CreateMessageExplorerForm();
                this._messageExporerPanel = tempPanel;
                
                tempPanel.PlugIn(this.messageExplorerTabPage.Controls, this._mdiContainer);
                ((Control)tempPanel).Enter += this.MainForm_FocusedControlChanged;//For some reason, the Leave event will not fire on child controls
               
                Host.Settings.SettingChangedEventHandler += new PropertiesChangedHandler(HostSettings_SettingChangedEventHandler);
                // Calls the settings handler once with nulls, so the current settings are applied
                // at startup.
                HostSettings_SettingChangedEventHandler(null, null, null, null);

                UndoManager.UndoBufferSize = Host.Settings.UndoBufferSize;

                Host.LogRunningStatus("  Initialize Form Status and Controls...");
                //BEFORE the UcMeasureUnit.DefaultMeasureUnitChanged EventHanle is got, the UcMeasureUnit initialized. These guaranteen the meaasure unit
                //will be set to the last time settings.
                //HOWEVER, when it happens that previous measure unit is INCH, current measureunit is ALSO INCH, no measureunit 
                //changed event will be fired, causing suitable control message initialized.
                this.InitializeFormStatusAndControls();

                // Subscribes only after InitializeFormStatusAndControls. If the stored unit were
                // set while this handler was attached, it would be written back into the settings.
                UcMeasureUnit.DefaultMeasureUnitChanged += this.UcMeasureUnit_DefaultMeasureUnitChanged;//MUST be after InitializeFormStatusAndControls

                //Clipboard
                _clipboardMonitor = ClipboardMonitor.GetInstance();
                _clipboardMonitor.ClipboardChanged += new EventHandler<ClipboardChangedEventArgs>(this._clipboardMonitor_ClipboardChanged);
                // Runs once at startup, so the Paste buttons reflect what is already on the
                // clipboard.
                this._clipboardMonitor_ClipboardChanged(this, null);

                /////////////////////////////////////
                //After loading, we can do an update
                Host.LogRunningStatus("  Load Graphic Gallery items...");

                this.GenerateGraphicLibraryGalleryItems(this.ribbonGallery_Element_Graphic);

                
                //日语的语言资源需处理窗体布局
                OrionFormBase.ApplyRightToLeftLayoutForForm(this);

                // Explicitly applied again after all the panels and the gallery exist, so that the
                // controls built after the first pass also get the right-to-left layout.
                splash.CloseWhenTimeout(3000);//close after 3s

                //----------
                //Load riched20.dll for this process
                //This can avoid of the issue which occurs while displaying the barcode human readable
                //in the Richedit control maybe need riched20.dll, but only loaded when the Richedit control is created.
                //This can make the switching between editor and operator fast as the Richedit control is already in memory
                try
                {
                    // riched20 is preloaded so that rich edit controls do not have to load it the
                    // first time one is created. A failure here is ignored on purpose and does not
                    // stop the form from loading.
                    User32Api.LoadLibrary("riched20");
                }
                catch
                {

                }
                Host.LogRunningStatus("Main form Loaded OK.");

                // Only set when every step succeeded. Any exception leaves it false, shows the
                // message if there is one, and logs the stack trace.
                _formLoadedOK = true;
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }
                string sError = "MainForm_Load Exception: " + ex.Message + "\r\n";
                if (ex.InnerException != null) sError += ex.InnerException.StackTrace + "\r\n";
                sError += ex.StackTrace;
                Host.ForceLogRunningStatus(sError);
            }
            finally
            {
                //---------------
                this.mainRibbon.EndUpdate();
                this.mainRibbon.ResumeLayout();
            }

        }

        private void _clipboardMonitor_ClipboardChanged(System.Object sender, ClipboardChangedEventArgs e)
        {
            MessageEditorForm editor = GetCurrentMessageEditor();
            MessageModel.PrintheadData pHeadData = this.GetCurrentPrintheadData();
            // Paste and PasteAndScale need an open editor, printhead data with CopyOfHead equal to
            // 0, and clipboard data the editor can accept.
            this.ribbonButton_Clipboard_Paste.Enabled = 
                this.ribbonButton_Clipboard_PasteAndScale.Enabled =
                (editor != null) && (pHeadData != null) && (pHeadData.CopyOfHead == 0) && editor.IsClipboardDataAvailable();
        }

        private void _printerConnectionPanel_UnRegisteringPrinterHandler(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // By default unregistering is allowed. It is cancelled only when an open message uses
            // this serial number and the printer is still known to the manager.
            e.Cancel = false;
            string printerSerialNo = sender as string;
            if (printerSerialNo != null && printerSerialNo != string.Empty)
            {
                MessageModel messageFound = _mdiContainer.IsPrinterUsedBySomeOpenMessage(printerSerialNo);
                if (messageFound != null)
                {
                    PrinterModel printer = Host.PrinterManagerInstance.GetItem(printerSerialNo);
                    if (printer != null)
                    {
                        GeneralUtility.ShowError(this, ThisUtils.GetResourceString("ORION_ERROR_PRINTERINOPENMESSAGE", printerSerialNo, messageFound.MessageName));
                        e.Cancel = true;
                    }
                }
            }
        }

        private void _printerConnectionPanel_StartOperatorModeHandler(object sender, EventArgs e)
        {
            PrinterModel printer = sender as PrinterModel;
            if (printer != null)
            {
                // The serial number is stored before operator mode starts, so that it is the last
                // printer connected.
                Host.Settings.OperatorModeLastConnectedPrinter = printer.SerialNo;
                this.StartOperatorMode_TabletOperatorMode_Sub(true);
            }
        }

        private void UcMeasureUnit_DefaultMeasureUnitChanged(object sender, EventArgs e)
        {
            UcMeasureUnit measureUnit = sender as UcMeasureUnit;
            if (measureUnit != null)
            {
                Host.Settings.MeasureUnit = measureUnit.GetCurrentMeasureUnit();
            }
        }

        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // The drag is accepted only when the drop holds at least one file with the message
                // extension. Otherwise the effect is None.
                List<string> filePaths = Host.GetFilesListFromFileDropData(e.Data, true, PrintNodeManager.StorageAgent.GetMessageExtensionName());
                if (filePaths.Count > 0)
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
            }
            e.Effect = DragDropEffects.None;
        }
    }
}
