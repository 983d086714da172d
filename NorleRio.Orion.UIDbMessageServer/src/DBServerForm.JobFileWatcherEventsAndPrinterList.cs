/*
 * Turns job-file-watcher events from the database server into coloured log lines, and keeps the
 * printer list grid in step with the printer manager, the printer detector and each printer's
 * connection events. Every event handler here may be called from a background thread, so it
 * re-posts itself to the UI thread with BeginInvoke and does the work only there. Grid rows are
 * linked to printers through Row.UserData, and GetPrinterItemRow finds a row by scanning for a
 * matching printer Id. Adding, updating and removing rows also subscribes or unsubscribes the form
 * to that printer's connection events, so rows and subscriptions change together.
 */
namespace NorleRio.Orion.UIDbMessageServer
{
    using NorleRio.Orion.Model;
    using NorleRio.Orion.UI;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using C1.Win.C1FlexGrid;
    using C1.Win.C1FlexGrid.Util;

    public partial class DBServerForm : OrionFormBase, IServerModule
    {
        #region DbServer events

        private void _databaseServer_JFWServerStopped(object sender, EventArgs e)
        {
            // When raised off the UI thread, the handler queues a call to itself on the UI thread
            // and returns at once; the raising thread does not wait for the log to be written.
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(_databaseServer_JFWServerStopped), new object[]{sender,e});
            }
            else
            {
                // The event data is expected to be an object array whose first item is the watcher
                // manager; only the fixed resource message is logged, in dark red.
                object[] args = (e as NorleRio.Orion.Model.DataEventArgs).Data as object[];
                var jfwManager = args[0] as DBServerJobFileWatcherManager;
                string message = ThisUtils.GetResourceString("DBSERVER_LOG_JFWSTOPPED");
                LogData(message, Color.DarkRed, true);
            }
        }
        private void _databaseServer_JFWServerInfo(object sender, DataEventArgs e)
        {
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<DataEventArgs>(_databaseServer_JFWServerInfo), new object[] { sender, e });
            }
            else
            {
                // Nothing is logged for a null argument.
                if (e != null)
                {
                    string info;
                    var color = SystemColors.ControlText;
                    // The data can come in two forms: an object array holding the info text and an
                    // optional Color, or a plain string. For example, { "scan done", Color.Green }
                    // logs in green, while "scan done" alone logs in the default control text
                    // colour.
                    if (e.Data is object[])
                    {
                        var data = e.Data as object[];
                        info = data[0] as string;
                        if (data.Length > 1) color = (Color)data[1];
                    }
                    else{
                        info = e.Data as string;
                    }

                    string message = ThisUtils.GetResourceString("DBSERVER_LOG_JFWINFO", info);
                    LogData(message, color, true);
                }
            }
        }
        private void _databaseServer_JFWJobFileDetected(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(_databaseServer_JFWJobFileDetected), new object[] { sender, e });
            }
            else
            {
                var evtargs = e as DataEventArgs;
                if(evtargs != null)
                {
                    var data = evtargs.Data as object[];
                    // The message needs two format values, so data with fewer than two items is
                    // dropped without logging.
                    if (data != null && data.Length >= 2)
                    {
                        string message = ThisUtils.GetResourceString("DBSERVER_LOG_JFWFILEDETECTED",data[0],data[1]);
                        LogData(message, Color.Blue, true);
                    }
                }
            }
        }

        private void _databaseServer_JFWRequestReceived(object sender, EventArgs e)
        {
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(_databaseServer_JFWRequestReceived), new object[]{sender,e});
            }
            else
            {
                var evtargs = e as DataEventArgs;
                if(evtargs != null)
                {
                    object[] data = evtargs.Data as object[];
                    // The first three items of the data array fill the three placeholders of the
                    // request message, which is logged in black.
                    string message = ThisUtils.GetResourceString("DBSERVER_LOG_JFWREQUEST", data[0], data[1], data[2]);
                    LogData(message, Color.Black, true);
                }
            }
        }

        private void _databaseServer_JFWRequestResponsed(object sender, EventArgs e)
        {
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(_databaseServer_JFWRequestResponsed), new object[]{sender,e});
            }
            else
            {
                var evtargs = e as DataEventArgs;
                if(evtargs != null)
                {
                    object[] data = evtargs.Data as object[];
                    // The second item is passed through PreprocessAckString_CRLF before use. The
                    // processed text is both placed in the message and used to pick the colour,
                    // with blue as the fallback.
                    var msg = PreprocessAckString_CRLF(data[1]);
                    string message = ThisUtils.GetResourceString("DBSERVER_LOG_JFWRESPONSE", data[0], msg);
                    var msgColor = GetLogColor(msg, Color.Blue);
                    LogData(message, msgColor, true);
                }
            }
        }

        private void _databaseServer_JFWJobFileProcessed(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(_databaseServer_JFWJobFileProcessed), new object[] { sender, e });
            }
            else
            {
                var evtargs = e as DataEventArgs;
                if (evtargs != null)
                {
                    var data = evtargs.Data as object[];
                    string msg = data[1] as string;
                    string message = ThisUtils.GetResourceString("DBSERVER_LOG_JFWFILEPROCESSED", data[0], msg);
                    // The colour is picked from the result text first, but an explicit Color given
                    // as a third data item replaces it. For example, { file, "OK", Color.Red }
                    // logs in red whatever GetLogColor returns.
                    var msgColor = GetLogColor(msg, Color.Blue);
                    if (data.Length > 2) msgColor = (Color)data[2];
                    LogData(message, msgColor, true);
                }
            }
        }
        #endregion
        #region Printer Monitor

        /// <summary>
        /// The two icon columns get empty captions because they show only images. Every other
        /// header text is read from the resource strings.
        /// </summary>
        private void InitializePrinterListHeaderCaptions()
        {
            this.printersFlexGrid.Cols[PrinterListGrid_CommStatusColumn].Caption = string.Empty;
            this.printersFlexGrid.Cols[PrinterListGrid_PrinterStatusColumn].Caption = string.Empty;
            this.printersFlexGrid.Cols[PrinterListGrid_NameColumn].Caption = ThisUtils.GetResourceString("PRINTERLIST_COLUMN_NAME");
            this.printersFlexGrid.Cols[PrinterListGrid_SerialNoColumn].Caption = ThisUtils.GetResourceString("PRINTERLIST_COLUMN_SERIALNO");
            this.printersFlexGrid.Cols[PrinterListGrid_PrinterTypeColumn].Caption = ThisUtils.GetResourceString("PRINTERLIST_COLUMN_PRINTERTYPE");
            this.printersFlexGrid.Cols[PrinterListGrid_PrintheadTypeColumn].Caption = ThisUtils.GetResourceString("PRINTERLIST_COLUMN_PRINTHEADTYPE");
            this.printersFlexGrid.Cols[PrinterListGrid_HeadsColumn].Caption = ThisUtils.GetResourceString("PRINTERLIST_COLUMN_HEADS");
            this.printersFlexGrid.Cols[PrinterListGrid_JetsColumn].Caption = ThisUtils.GetResourceString("PRINTERLIST_COLUMN_JETS");
            this.printersFlexGrid.Cols[PrinterListGrid_IPAddressColumn].Caption = ThisUtils.GetResourceString("PRINTERLIST_COLUMN_IPADDRESS");
            this.printersFlexGrid.Cols[PrinterListGrid_MessageColumn].Caption = ThisUtils.GetResourceString("PRINTERLIST_COLUMN_MESSAGE");
            this.printersFlexGrid.Cols[PrinterListGrid_ProdCounterColumn].Caption = ThisUtils.GetResourceString("PRINTERLIST_COLUMN_PRODCOUNTER");
            this.printersFlexGrid.Cols[PrinterListGrid_InkLevelColumn].Caption = ThisUtils.GetResourceString("PRINTERLIST_COLUMN_INKLEVEL");
            this.printersFlexGrid.Cols[PrinterListGrid_ErrorMessageColumn].Caption = ThisUtils.GetResourceString("PRINTERLIST_COLUMN_ERRORMESSAGE");
        }
        /// <summary>
        /// Sets up the printer grid once: its layout, the column count, the icon column widths,
        /// captions, the error column style and text alignment. BeginUpdate and EndUpdate in
        /// finally stop redraws while it runs, and any exception is swallowed, so a failure leaves
        /// the grid only partly set up.
        /// </summary>
        private void InitializePrinterListView()
        {
            this.printersFlexGrid.BeginUpdate();

            try
            {
                this.printersFlexGrid.Tree.Column = 1;
                this.printersFlexGrid.Tree.Style = TreeStyleFlags.Complete;
                this.printersFlexGrid.Cols.Fixed = 0;
                this.printersFlexGrid.ExtendLastCol = true;
                // Owner drawing is what makes the grid raise OwnerDrawCell, which
                // printersFlexGrid_OwnerDrawCell uses to paint the icon cells.
                this.printersFlexGrid.DrawMode = DrawModeEnum.OwnerDraw;
                this.printersFlexGrid.AllowEditing = false;
                this.printersFlexGrid.AllowMerging = AllowMergingEnum.Custom;
                this.printersFlexGrid.AllowSorting = AllowSortingEnum.SingleColumn;
                this.printersFlexGrid.SelectionMode = SelectionModeEnum.ListBox;
                this.printersFlexGrid.ShowThemedHeaders = ShowThemedHeadersEnum.Flat;

                //Setup columns and enough rows
                this.printersFlexGrid.Cols.Count = PrinterListGrid_ErrorMessageColumn + 1;
                // Only the header row is kept here. Printer rows are added later by
                // LoadPrinterItems or AddPrinterItem.
                this.printersFlexGrid.Rows.Count = 1;
                this.printersFlexGrid.Rows[0].TextAlign = TextAlignEnum.CenterCenter;

                //Comm Status Column
                this.printersFlexGrid.Cols[PrinterListGrid_CommStatusColumn].Width = printerOperationImageList.ImageSize.Width + 3;
                // The icon columns are sized from the image list width plus a few pixels of
                // padding, and they show the image without its text. The text still holds the
                // image key set by the update methods.
                this.printersFlexGrid.Cols[PrinterListGrid_CommStatusColumn].ImageAndText = false;

                //Printer Status Column
                this.printersFlexGrid.Cols[PrinterListGrid_PrinterStatusColumn].Width = printerOperationImageList.ImageSize.Width + 5;
                this.printersFlexGrid.Cols[PrinterListGrid_PrinterStatusColumn].ImageAndText = false;

                //Captions
                InitializePrinterListHeaderCaptions();

                //Error message column
                var messageStyle = this.printersFlexGrid.Styles.Add("ErrorColumn");
                // The error message column gets its own named style, with dark red text on the
                // system info background.
                messageStyle.BackColor = SystemColors.Info;
                messageStyle.ForeColor = Color.DarkRed;
                this.printersFlexGrid.Cols[PrinterListGrid_ErrorMessageColumn].Style = messageStyle;

                // Every column is first left-aligned, and then the heads, jets and ink level
                // columns are switched back to centred.
                for (int i = 0; i < this.printersFlexGrid.Cols.Count; i++)
                {
                    this.printersFlexGrid.Cols[i].TextAlign = TextAlignEnum.LeftCenter;
                }
                this.printersFlexGrid.Cols[PrinterListGrid_HeadsColumn].TextAlign = TextAlignEnum.CenterCenter;
                this.printersFlexGrid.Cols[PrinterListGrid_JetsColumn].TextAlign = TextAlignEnum.CenterCenter;
                this.printersFlexGrid.Cols[PrinterListGrid_InkLevelColumn].TextAlign = TextAlignEnum.CenterCenter;
            }
            catch { }
            finally
            {

                this.printersFlexGrid.EndUpdate();
            }
        }

        private void AutoResizePrinterListColumns()
        {
            // Auto-sizes with 10 pixels of extra space, from the column right after the printer
            // status icon up to the column at index Count-3. The icon columns and the last two
            // columns are left at their set widths.
            this.printersFlexGrid.AutoSizeCols(PrinterListGrid_PrinterStatusColumn + 1, this.printersFlexGrid.Cols.Count-3, 10); 
            if (this.printersFlexGrid.Cols[PrinterListGrid_InkLevelColumn].Width < 150)//specific for ink level column to let the percentage display completely
            {
                this.printersFlexGrid.Cols[PrinterListGrid_InkLevelColumn].Width = 150;
            }
        }

        private void printersFlexGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // By De Morgan this is true when the column is the printer status column in any row,
            // including the header, or when it is the comm status column in a data row. Only those
            // cells are custom painted; all other cells keep the grid's default drawing.
            if (!((e.Row == 0 || e.Col != PrinterListGrid_CommStatusColumn) && e.Col != PrinterListGrid_PrinterStatusColumn))
            {
                Rectangle cellBounds = e.Bounds;
                // The bounds are shrunk by one pixel on each side so the white fill does not paint
                // over the grid lines before the border and content are drawn on top.
                cellBounds.Inflate(-1, -1);
                e.Graphics.FillRectangle(Brushes.White, cellBounds);
                e.DrawCell(DrawCellFlags.Border | DrawCellFlags.Content);
            }
        }
        private void PrinterDetector_OnlinePrinterListUpdatedHandler(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(PrinterDetector_OnlinePrinterListUpdatedHandler), new object[] { sender, e });
            }
            else
            {
                // Every managed printer gets its status icon refreshed, since it may have just
                // gone online or offline. Row data is refreshed only for online printers, and
                // UpdatePrinterItem adds a row for an online printer that has none yet.
                foreach (var printer in this._printerManager.Printers)
                {
                    UpdatePrinterStatusIcon(printer);
                    if (PrinterDetector.IsPrinterOnline(printer.SerialNo))
                    {
                        UpdatePrinterItem(printer);
                    }
                }
                UpdatePrinterButtonStatus();
            }
        }

        /// <summary>
        /// Applies a printer manager change to the grid on the UI thread, inside one
        /// BeginUpdate/EndUpdate pair. Exceptions are swallowed, so a failure leaves the grid
        /// partly updated without any message.
        /// </summary>
        private void PrinterManagerInstance_DataChangeEventHandler(object sender, DataChangeEventArgs<PrinterModel> e)
        {
            if(this.InvokeRequired)
            {
                EventHandler<DataChangeEventArgs<PrinterModel>> handler = this.PrinterManagerInstance_DataChangeEventHandler;
                this.BeginInvoke(handler, new object[]{sender,e});
            }
            else
            {
                this.printersFlexGrid.BeginUpdate();
                try
                {
                    var items = e.ItemsAffected;
                    switch (e.DataChangeFlag)
                    {
                        case DataChangeFlagEnum.Added:
                            foreach (var item in items)
                            {
                                AddPrinterItem(item);
                            }
                            break;
                        case DataChangeFlagEnum.Deleted:
                            foreach (var item in items)
                            {
                                RemovePrinterItem(item);
                            }
                            break;
                        case DataChangeFlagEnum.Updated:
                            foreach (var item in items)
                            {
                                // A printer that has become temporary is taken out of the list
                                // instead of updated, in line with LoadPrinterItems, which never
                                // lists temporary printers.
                                if(item.IsTemporary) RemovePrinterItem(item);
                                else UpdatePrinterItem(item);
                            }
                            break;
                        case DataChangeFlagEnum.LoadAll:
                            // LoadAll rebuilds the whole list. LoadPrinterItems makes its own
                            // BeginUpdate call, nested inside the one above.
                            LoadPrinterItems();
                            break;
                    }
                }
                catch { }
                finally
                {
                    this.printersFlexGrid.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid from the printer manager: it clears the rows, adds each listable
        /// printer, resizes the columns, selects a row and then reapplies the saved sort.
        /// </summary>
        private void LoadPrinterItems()
        {
            this.printersFlexGrid.BeginUpdate();
            try
            {
                // Setting the count to 1 drops every printer row and keeps only the header.
                this.printersFlexGrid.Rows.Count = 1;

                foreach (var printer in this._printerManager.Printers)
                {
                    // Null printers, temporary printers and printers with a virtual serial number
                    // are not listed.
                    if (printer != null && !printer.IsTemporary 
                        && !printer.IsVirtualPrinterSN()) // don't add virtual printers to manage
                    {
                        AddPrinterItem(printer);
                    }
                }
                AutoResizePrinterListColumns();

                // If any printers were added, the first row whose printer the detector reports
                // online is selected, or row 1 if none is online. For example, if rows 1 and 2 are
                // offline and row 3 is online, row 3 is selected.
                if (this.printersFlexGrid.Rows.Count > 1)
                {
                    int selectedRow = 1;
                    for (int i = 1; i < this.printersFlexGrid.Rows.Count; i++)
                    {
                        PrinterModel tempPrinter = this.printersFlexGrid.Rows[i].UserData as PrinterModel;
                        if (PrinterDetector.IsPrinterOnline(tempPrinter.SerialNo))
                        {
                            selectedRow = i;
                            break;
                        }
                    }
                    this.printersFlexGrid.Rows[selectedRow].Selected = true;
                }

                int sortedColumn = Host.Settings.GetFormListViewSortColumn(this.Name, this.printersFlexGrid.Name);
                // The saved sort value encodes the column as index + 1, and its sign gives the
                // direction: positive for ascending, negative for descending. For example, -3
                // sorts column 2 descending. A value of 0 gives index -1, as does 1 minus 2, and
                // out-of-range indexes skip sorting.
                int sortIndex = Math.Abs(sortedColumn) - 1;
                if (sortIndex >= 0 && sortIndex < this.printersFlexGrid.Cols.Count)
                {
                    this.printersFlexGrid.Sort(sortedColumn > 0 ? SortFlags.Ascending : SortFlags.Descending, sortIndex);
                }

            }
            catch { }
            finally
            {
                this.printersFlexGrid.EndUpdate();
            }
        }

        /// <summary>
        /// Appends a row sized to the operation image height plus 4 pixels, fills it from the
        /// printer, and subscribes to the printer's connection events.
        /// </summary>
        private void AddPrinterItem(PrinterModel printer)
        {
            Row printeritem = this.printersFlexGrid.Rows.Add();
            printeritem.Height = printeritem.HeightDisplay = printerOperationImageList.ImageSize.Height + 4;
            this.SetPrinterItemRowData(printeritem, printer);

            AttachPrinterEventHandler(printer);
        }

        private void RemovePrinterItem(PrinterModel printer)
        {
            // The row is removed only if one exists, but the printer's connection handlers are
            // detached either way.
            Row item = GetPrinterItemRow(printer);
            if (item != null)
                this.printersFlexGrid.Rows.Remove(item);

            DetachPrinterEventHandler(printer);
        }

        /// <summary>
        /// Acts as add-or-update. A printer with no row gets a new one; otherwise the row is
        /// refilled and the handlers are attached again, which detaches them first so they are not
        /// doubled.
        /// </summary>
        private void UpdatePrinterItem(PrinterModel printer)
        {
            Row item = GetPrinterItemRow(printer);
            if (item == null)
            {
                AddPrinterItem(printer);
            }
            else
            {
                this.SetPrinterItemRowData(item, printer);
                AttachPrinterEventHandler(printer);
            }
        }

        /// <summary>
        /// A linear scan over all rows that matches on printer Id, ignoring case. Rows whose
        /// UserData is not a PrinterModel are skipped, and a null printer returns null without
        /// scanning.
        /// </summary>
        private Row GetPrinterItemRow(PrinterModel printer)
        {
            if (printer == null) return null;
            foreach (Row row in this.printersFlexGrid.Rows)
            {
                PrinterModel item = row.UserData as PrinterModel;
                if (item != null && printer != null && item.Id.Equals( printer.Id, StringComparison.OrdinalIgnoreCase))
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the row through the printer owned by the connection.
        /// </summary>
        private Row GetPrinterListViewItem(PrinterConnectionModel printerConnection)
        {
            return GetPrinterItemRow(printerConnection.Printer);
        }

        /// <summary>
        /// UserData is set first because GetPrinterItemRow relies on it, and
        /// UpdatePrinterStatusIcon below looks the row up again. The printhead type shown comes
        /// from the first printhead only.
        /// </summary>
        private void SetPrinterItemRowData(Row row, PrinterModel printer)
        {
            row.UserData = printer;
            row[PrinterListGrid_NameColumn] = printer.PrettyName;
            row[PrinterListGrid_SerialNoColumn] = printer.SerialNo;
            row[PrinterListGrid_PrinterTypeColumn] = printer.PrinterTypeId;
            row[PrinterListGrid_PrintheadTypeColumn] = printer.Printheads[0].GetPrintheadType().DisplayName;
            row[PrinterListGrid_HeadsColumn] = printer.Heads;
            row[PrinterListGrid_JetsColumn] = printer.Jets;
            row[PrinterListGrid_IPAddressColumn] = printer.IP;

            UpdatePrinterStatusIcon(printer);
        }

        /// <summary>
        /// The states are checked in a fixed order: connected first, then online as reported by the
        /// detector, then virtual, and offline otherwise. A connected printer therefore shows
        /// "connected" even when it is also online, and a null printer gives "offline".
        /// </summary>
        private string GetPrinterStatusImageKey(PrinterModel printer)
        {
            string key = "offline";
            if (printer != null)
            {
                if (printer.PrinterConnection.IsConnected()) key = "connected";
                else if (PrinterDetector.IsPrinterOnline(printer.SerialNo)) key = "online";
                else if (printer.IsVirtual) key = "virtual";
            }
            return key;
        }

        private void UpdatePrinterStatusIcon(PrinterModel printer)
        {
            string imagekey = GetPrinterStatusImageKey(printer);
            Row item = GetPrinterItemRow(printer);
            if (item != null)
            {
                // The key is written as the cell's value as well as used to pick its image, so the
                // cell carries the status text even though the column shows only the image.
                this.printersFlexGrid[item.Index, PrinterListGrid_PrinterStatusColumn] = imagekey;
                this.printersFlexGrid.SetCellImage(item.Index, PrinterListGrid_PrinterStatusColumn, printerStatusImageList.Images[imagekey]);
            }

            //update tab page imagekey
            var page = GetPrinterMonitorTabPage(printer);
            if (page != null)
                page.ImageKey = imagekey;
        }

        /// <summary>
        /// true shows the "communication" image in the comm status cell, and false clears both the
        /// cell text and its image. A printer without a row is ignored.
        /// </summary>
        private void UpdatePrinterCommunicationIcon(PrinterModel printer, bool communication)
        {
            Row item = GetPrinterItemRow(printer);
            if (item != null)
            {
                if (communication)
                {
                    string imagekey = "communication";
                    this.printersFlexGrid[item.Index, PrinterListGrid_CommStatusColumn] = imagekey;
                    this.printersFlexGrid.SetCellImage(item.Index, PrinterListGrid_CommStatusColumn, printerOperationImageList.Images[imagekey]);
                }
                else
                {
                    this.printersFlexGrid[item.Index, PrinterListGrid_CommStatusColumn] = string.Empty;   
                    this.printersFlexGrid.SetCellImage(item.Index, PrinterListGrid_CommStatusColumn, null);
                }
            }
        }

        /// <summary>
        /// Detaching first makes the method safe to call again for the same printer: each handler
        /// stays subscribed once instead of piling up. Temporary or null printers get no handlers.
        /// </summary>
        private void AttachPrinterEventHandler(PrinterModel printer)
        {
            DetachPrinterEventHandler(printer);
            if (printer != null && !printer.IsTemporary)
            {
                printer.PrinterConnection.PrinterConnectionInitializeErrorHandler += this.PrinterConnection_PrinterConnectionInitializeErrorHandler;
                printer.PrinterConnection.PrinterConnectedHandler += this.PrinterConnnection_PrinterConnectedHandler;
                printer.PrinterConnection.PrinterDisconnectedHandler += this.PrinterConnection_PrinterDisconnectedHandler;
                printer.PrinterConnection.BeginJobExecutionHandler += this.PrinterConnnection_BeginJobExecutionHandler;
                printer.PrinterConnection.JobExecutionCompletedHandler += this.PrinterConnnection_JobExecutionCompletedHandler;
                // Status data updates are routed to ReloadPrintStatusJob_JobCompletedEvent.
                printer.PrinterConnection.PrinterStatusDataUpdatedHandler += this.ReloadPrintStatusJob_JobCompletedEvent;
            }
        }

        private void DetachPrinterEventHandler(PrinterModel printer)
        {
            // The condition matches the one in AttachPrinterEventHandler, so each handler added
            // there has a matching removal here.
            if (printer != null && !printer.IsTemporary)
            {
                printer.PrinterConnection.PrinterConnectionInitializeErrorHandler -= this.PrinterConnection_PrinterConnectionInitializeErrorHandler;
                printer.PrinterConnection.PrinterConnectedHandler -= this.PrinterConnnection_PrinterConnectedHandler;
                printer.PrinterConnection.PrinterDisconnectedHandler -= this.PrinterConnection_PrinterDisconnectedHandler;
                printer.PrinterConnection.BeginJobExecutionHandler -= this.PrinterConnnection_BeginJobExecutionHandler;
                printer.PrinterConnection.JobExecutionCompletedHandler -= this.PrinterConnnection_JobExecutionCompletedHandler;
                printer.PrinterConnection.PrinterStatusDataUpdatedHandler -= this.ReloadPrintStatusJob_JobCompletedEvent;
            }
        }
        #endregion Printer Monitor
    }
}
