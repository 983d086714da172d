/*
 * Shows live printer status monitors, grouped by print node, on tabs that the user names and that
 * are saved to and reloaded from layout files. Each print node on a tab is drawn by a nested
 * PrintNodeMonitor, which owns a flow of embedded printer monitor forms, an info tab header and,
 * when production rate is shown, one chart per substrate. One dictionary, keyed by printer, holds
 * the status models, and print nodes that share a printer share its model. A 2 s timer starts a
 * background worker that polls every model, and rate events from the models are marshalled to the
 * UI thread before they touch a chart. The form also hosts a print node tree for adding nodes, a
 * message explorer for previewing and sending stored messages, toolbar commands that act on the
 * checked printers, zooming by font size and a timer that cycles tabs. On close it asks whether to
 * log out or exit, then saves its settings, the current layout and the dock layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;

using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UI;

using C1.Win.C1Chart;
using System.Collections;
using System.Linq;

namespace NorleRio.Orion.UIOperatorTablet
{
    /// <summary>
    /// The form keeps one PrintNodeMonitor per print node in _monitorList and one
    /// PrinterStatusModel per printer in _printerStatusList. Each tab page holds a single scroll
    /// panel whose Tag is the ordered list of monitors on that tab. Most handlers finish by calling
    /// UpdateControlStatus, which derives every toolbar and button state again from these
    /// collections.
    /// </summary>
    public class PrintNodeMonitorListForm : OrionFormBase
    {
        #region Monitor List

        /// <summary>
        /// Builds and owns the controls for one print node. The constructor only creates the
        /// collections. InitializeUI must run before ContainerPanel, InfoTab or any chart member is
        /// used, because those stay null until then. Close unhooks the charts from the status
        /// models and disposes the printer monitor forms. It does not remove the container panel
        /// from its parent; the form does that.
        /// </summary>
        private class PrintNodeMonitor
        {
            /// <summary>
            /// Number of samples in the visible history. It matches the X axis range of 0 to 100
            /// set in InitProductionRateChart, and the point arrays are sized from it.
            /// </summary>
            private const int XPOINT_COUNT            = 100;
            /// <summary>
            /// Width of the left column that holds the chart panel in the chart layout.
            /// ScaleMonitorWindowSize multiplies it by the zoom scale. Example: at scale 1.1 the
            /// column becomes 308 px.
            /// </summary>
            public const float InfoTabColumnWidth     = 280f;

            private static Size _printerMonitorOriginalSize = Size.Empty;

            /// <summary>
            /// The print node this monitor shows. It is also the key under which the form stores
            /// this monitor in _monitorList.
            /// </summary>
            private PrintNodeModel _printNode;
            private TableLayoutPanel _pnmTableLayoutPanel;

            private FlowLayoutPanel _printersPanel;

            private C1.Win.C1Command.C1DockingTab _infoTabControl;
            private C1.Win.C1Command.C1DockingTabPage _infoTabPage;

            private TableLayoutPanel _chartTablePanel;

            /// <summary>
            /// The form's shared status dictionary, kept by reference from InitializeUI. Chart
            /// source switching reads entries from it by printer.
            /// </summary>
            private IDictionary<PrinterModel, PrinterStatusModel> _printerStatusList = null;
            /// <summary>
            /// One embedded monitor form per non-virtual printer of the node, filled in the order
            /// GetNonVirtualPrinters returns the printers.
            /// </summary>
            private Dictionary<PrinterModel, PrinterMonitorForm> _printerMonitors    = null;

            /// <summary>
            /// Charts in row order of the chart panel, one per substrate that owns at least one
            /// printer. Close empties it, and the rate handler ignores events while it is empty.
            /// </summary>
            private List<C1Chart> _chartList                                                     = null;
            /// <summary>
            /// For each chart, the printers of its substrate in order. The first entry is the
            /// initial data source, and the list is the fallback order when a source fails.
            /// </summary>
            private Dictionary<C1Chart, List<PrinterModel>> _chartPrinterListDict                = null;
            /// <summary>
            /// For each chart, the status model currently feeding it. A null value means no source
            /// is attached yet.
            /// </summary>
            private Dictionary<C1Chart, PrinterStatusModel> _chartProdRatePrinterStatusDict      = null;

            /// <summary>
            /// False until InitializeUI has filled every collection. It guards
            /// pnmTable_ClientSizeChanged, which layout can raise while construction is still under
            /// way.
            /// </summary>
            private bool _initializedOK = false;

            /// <summary>
            /// Stores the node and creates empty collections. No controls exist yet.
            /// </summary>
            public PrintNodeMonitor(PrintNodeModel printNode)
            {
                _printNode                    = printNode;
                _printerMonitors              = new Dictionary<PrinterModel, PrinterMonitorForm>();

                _chartList                    = new List<C1Chart>();
                _chartPrinterListDict         = new Dictionary<C1Chart, List<PrinterModel>>();
                _chartProdRatePrinterStatusDict = new Dictionary<C1Chart, PrinterStatusModel>();

            }

            /// <summary>
            /// Empty until the first InitializeUI in the process creates a printer monitor.
            /// ScaleMonitorWindowSize does nothing while it is empty.
            /// </summary>
            public static Size PrinterMonitorOriginalSize
            {
                get
                {
                    return _printerMonitorOriginalSize;
                }
            }

            #region Event MonitorActivated

            /// <summary>
            /// Raised when this node's info page gains focus. The form handles it by selecting the
            /// node in the message explorer's print node combo box.
            /// </summary>
            public event EventHandler MonitorActivated;

            private void NotifyMonitorActivated()
            {
                // Raised with null event arguments; handlers use only the sender.
                if (MonitorActivated != null) MonitorActivated(this, null);
            }
            #endregion

            /// <summary>
            /// The top-level table of this node. The form adds it to the tab's scroll panel, so its
            /// grandparent is the tab page, which is how GetPrintNodeMonitorTabPage finds the tab.
            /// </summary>
            public TableLayoutPanel ContainerPanel
            {
                get
                {
                    return this._pnmTableLayoutPanel;
                }
            }

            /// <summary>
            /// The docking tab whose single page carries the node name. The form matches context
            /// menu sources against this reference. Close sets it to null.
            /// </summary>
            public C1.Win.C1Command.C1DockingTab InfoTab
            {
                get
                {
                    return this._infoTabControl;
                }
            }


            /// <summary>
            /// Null when the monitor was built without charts. The form reads that null to tell
            /// which layout the existing monitors use.
            /// </summary>
            public TableLayoutPanel ChartPanel
            {
                get
                {
                    return _chartTablePanel;
                }
            }

            public PrintNodeModel PrintNode
            {
                get
                {
                    return this._printNode;
                }
            }

            /// <summary>
            /// Returns a new list on every call, so callers may change it freely. Index 0 is the
            /// first printer the node returned.
            /// </summary>
            public IList<PrinterMonitorForm> PrinterMonitors
            {
                get
                {
                    return _printerMonitors.Values.ToList();
                }
            }

            /// <summary>
            /// The first printer monitor whose MonitorActivated flag is set, or null. Other code
            /// keeps at most one activated form across the whole form.
            /// </summary>
            public PrinterMonitorForm ActivatedPrinterMonitor
            {
                get
                {
                    foreach (PrinterMonitorForm pmf in _printerMonitors.Values)
                    {
                        if (pmf.MonitorActivated) return pmf;
                    }
                    return null;
                }
            }


            /// <summary>
            /// Groups printers by substrate for the charts. A printer serving several substrates is
            /// listed only under the first substrate that claims it. Substrates left with no
            /// printers are omitted, so each chart maps to at least one printer.
            /// </summary>
            private Dictionary<SubstrateModel, List<PrinterModel>> GetSubstratePrinters(PrintNodeModel printNode)
            {
                Dictionary<SubstrateModel, List<PrinterModel>> result = new Dictionary<SubstrateModel, List<PrinterModel>>();

                bool foundPrinter = false;

                List<PrinterModel> printerList;

                // Substrates are visited in the node's order, so an earlier substrate wins a
                // shared printer. Example: substrates A with P1 and P2 and B with P2 and P3 give A
                // with P1 and P2, and B with P3 only.
                foreach (SubstrateModel substrate in printNode.Substrates)
                {
                    printerList = new List<PrinterModel>();

                    foreach (PrinterModel printer in substrate.GetPrinters(true))
                    {
                        foundPrinter = false;
                        foreach (List<PrinterModel> prntList in result.Values)
                        {
                            if (prntList.Contains(printer))
                            {
                                foundPrinter = true;
                                break;
                            }
                        }
                        if (!foundPrinter) printerList.Add(printer);
                    }

                    if (printerList.Count > 0) result.Add(substrate, printerList);
                }

                return result;
            }

            private IList<PrinterStatusModel> GetListOfUniquePrinterOnEachSubstrate(PrintNodeModel printNode, IDictionary<PrinterModel, PrinterStatusModel> printerStatusList)
            {
                List<PrinterModel> printerList      = new List<PrinterModel>();

                List<SubstrateModel> substrateList  = new List<SubstrateModel>();

                bool foundPrinter = false;

                foreach (SubstrateModel substrate in printNode.Substrates)
                {
                    foundPrinter = false;

                    foreach (PrinterModel printer in substrate.GetPrinters(true))
                    {
                        if (printerList.Contains(printer))
                        {
                            foundPrinter = true;
                            break;
                        }
                    }

                    if (!foundPrinter) substrateList.Add(substrate);
                }


                List<PrinterStatusModel> printerStatusProdRecordList = new List<PrinterStatusModel>();

                PrinterModel representativePrinter;

                foreach (SubstrateModel substrate in substrateList)
                {
                    representativePrinter = substrate.Printheads[0].Printer;                  // use the first head printer as representative of the substrate
                    if (printerStatusList.ContainsKey(representativePrinter))
                    {
                        printerStatusProdRecordList.Add(printerStatusList[representativePrinter]);
                    }
                }

                return printerStatusProdRecordList;
            }

            public void InitializeUI(Control parent, IDictionary<PrinterModel, PrinterStatusModel> printerStatusList,
                                     ContextMenuStrip infoTabContextMenu,
                                     PrinterMonitorSetting setting,
                                     bool showingProductionRate)
            {
                // The form's dictionary is kept, not copied. Entries the form adds or removes
                // later are seen by the chart switching code.
                this._printerStatusList = printerStatusList;


                PrinterStatusModel prntStatus;
                PrinterMonitorForm prntMonitor;

                #region create printerMonitors

                // Every non-virtual printer gets one monitor. Its status model must already be in
                // the dictionary, which CreatePrintNodeMonitor ensures before it calls this
                // method.
                foreach (PrinterModel printer in _printNode.GetNonVirtualPrinters())
                {
                    // The indexer throws KeyNotFoundException if a printer has no status model, so
                    // the caller's fill step has to come first.
                    prntStatus = printerStatusList[printer];
                    prntMonitor = new PrinterMonitorForm(prntStatus);
                    _printerMonitors.Add(printer, prntMonitor);

                    // This subscription makes a click on a printer focus the info page of its
                    // node. The form adds its own handlers separately in
                    // AttachPrinterMonitorHandlers.
                    prntMonitor.MonitorActivatedHandler += new EventHandler(PrinterMonitor_MonitorActivatedHandler);
                    // The size is captured from the first monitor created in the process and
                    // shared by all instances. Scaling uses it as the 100% reference.
                    if (_printerMonitorOriginalSize.IsEmpty) _printerMonitorOriginalSize = prntMonitor.Size;
                }

                #endregion

                #region create container panel for items

                // Flow panel that wraps the printer monitors left to right. Layout stays suspended
                // until the whole monitor is assembled at the end of this method.
                _printersPanel = new FlowLayoutPanel();
                _printersPanel.SuspendLayout();
                _printersPanel.Dock              = DockStyle.Fill;

                // GrowAndShrink lets the panel's height follow the number of wrapped rows, so the
                // table row below the info tab fits the monitors exactly.
                _printersPanel.AutoSize          = true;
                _printersPanel.AutoSizeMode      = AutoSizeMode.GrowAndShrink;
                _printersPanel.FlowDirection     = FlowDirection.LeftToRight;

                // The parent is the tab's scroll panel, so the monitors blend into the tab
                // background.
                _printersPanel.BackColor         = parent.BackColor;

                foreach (PrinterMonitorForm prntMonitor2 in _printerMonitors.Values)
                {
                    prntMonitor = prntMonitor2;
                    // The form is embedded as a child control, which requires TopLevel to be false
                    // before it is added to a panel.
                    prntMonitor.TopLevel = false;
                    prntMonitor.Visible = true;
                        // The left margin of 12 and the top margin of 10 set the spacing between
                        // monitors in the flow.
                        prntMonitor.Margin = new Padding(12, 10, 3, 5);
                    _printersPanel.Controls.Add(prntMonitor);
                }

                #endregion


                #region create chartTable Panel if necessary
                // The single page of the info tab carries the node name as its caption. Its focus
                // event drives node activation, see _infoTabPage_GotFocus.
                _infoTabPage = new C1.Win.C1Command.C1DockingTabPage();
                _infoTabPage.SuspendLayout();
                _infoTabPage.Padding             = new Padding(0);
                _infoTabPage.Text                = _printNode.Name;
                _infoTabPage.GotFocus            += new EventHandler(_infoTabPage_GotFocus);

                // Info tab control used as the node header. The form attaches
                // InfoTab_TabPageClosing to it, so the close box deletes the node instead of
                // closing the page.
                _infoTabControl                   = new C1.Win.C1Command.C1DockingTab();
                _infoTabControl.SuspendLayout();
                _infoTabControl.TabStyle           = C1.Win.C1Command.TabStyleEnum.VisualStudio2005;
                _infoTabControl.Dock               = DockStyle.Fill;
                _infoTabControl.Margin             = new Padding(0);
                _infoTabControl.TabPages.Add(_infoTabPage);
                _infoTabControl.SelectedIndex      = 0;

                // The same context menu is passed to every monitor. Close never disposes it.
                _infoTabControl.ContextMenuStrip  = infoTabContextMenu;                                 // this form owns the context menu, do not dispose it later
                _infoTabControl.BorderStyle       = BorderStyle.None;
                _infoTabControl.CloseBox          = C1.Win.C1Command.CloseBoxPositionEnum.Default;
                _infoTabControl.ShowCaption        = true;
                // Closing is allowed so the close box appears. The form's handler cancels the
                // actual close and runs the node deletion after a confirmation.
                _infoTabControl.CanCloseTabs       = true;
                _infoTabControl.ShowSingleTab      = false;

                // Clicks on the header open the shared context menu at the click point, see
                // _infoTabControl_MouseClick.
                _infoTabControl.MouseClick += new MouseEventHandler(_infoTabControl_MouseClick);

                // Docked to the top and auto-sized. Each node's table stacks below the previous
                // one in the tab's scroll panel, in the order ReOrderPrintNodeMonitors adds them.
                _pnmTableLayoutPanel               = new TableLayoutPanel();
                _pnmTableLayoutPanel.SuspendLayout();
                _pnmTableLayoutPanel.Dock          = DockStyle.Top;
                _pnmTableLayoutPanel.AutoSize      = true;
                _pnmTableLayoutPanel.AutoSizeMode  = AutoSizeMode.GrowAndShrink;
                _pnmTableLayoutPanel.Padding = new Padding(3);

                // The chart layout is fixed at creation. Changing the setting affects only
                // monitors created later; see IsCurrentShowingProductionRate.
                if (showingProductionRate)
                {
                    CreateLayoutWithChart();
                }
                else
                {
                    CreateLayoutWithoutChart();
                }

                // Layout is resumed from the innermost control outwards, after both layout
                // variants have placed their children.
                _infoTabPage.ResumeLayout();
                _infoTabPage.PerformLayout();

                _infoTabControl.ResumeLayout();
                _infoTabControl.PerformLayout();

                _printersPanel.ResumeLayout();
                _printersPanel.PerformLayout();

                _pnmTableLayoutPanel.ResumeLayout();
                _pnmTableLayoutPanel.PerformLayout();
                #endregion
                // Set last, so the size handler scales chart rows only against fully built
                // collections.
                _initializedOK = true;
            }

            /// <summary>
            /// Single-column layout: the info tab header on top, the printer flow below, and no
            /// chart panel.
            /// </summary>
            private void CreateLayoutWithoutChart()
            {
                // A null chart panel tells IsCurrentShowingProductionRate and
                // ScaleMonitorWindowSize that this monitor has a single column.
                _chartTablePanel = null;

                _pnmTableLayoutPanel.ColumnCount = 1;
                _pnmTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
                _pnmTableLayoutPanel.RowCount = 2;
                // The first row is a fixed 32 px strip for the info tab header.
                _pnmTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 32f));
                _pnmTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 95f));

                _pnmTableLayoutPanel.Controls.Add(_infoTabControl,    0, 0);
                _pnmTableLayoutPanel.Controls.Add(_printersPanel,     0, 1);
            }

            private void CreateLayoutWithChart()
            {
                // The grouping drives everything below: flow breaks, chart rows, the
                // chart-to-printer map and the initial data sources.
                Dictionary<SubstrateModel, List<PrinterModel>> substratePrinterList = GetSubstratePrinters(_printNode);

                #region Wrap up last printerMonitor on each substrate

                PrinterModel lastPrinterModel;
                PrinterMonitorForm lastPrinterMonitor;
                foreach (KeyValuePair<SubstrateModel, List<PrinterModel>> kvp in substratePrinterList)
                {
                    // The last monitor of each substrate gets a flow break. Each substrate's
                    // printers therefore start on a new row, beside their own chart.
                    lastPrinterModel = kvp.Value[kvp.Value.Count - 1];
                    // Each printer a substrate lists must have a monitor from InitializeUI; the
                    // indexer throws otherwise.
                    lastPrinterMonitor = _printerMonitors[lastPrinterModel];

                    _printersPanel.SetFlowBreak(lastPrinterMonitor, true);
                }

                #endregion

                #region  create chart panel
                // One-column table with one row per substrate chart, placed to the left of the
                // printer flow.
                _chartTablePanel                 = new TableLayoutPanel();
                _chartTablePanel.SuspendLayout();
                _chartTablePanel.Padding          = new Padding(0);
                _chartTablePanel.Margin          = new Padding(12, 13, 3, 7);
                _chartTablePanel.Dock            = DockStyle.Fill;
                _chartTablePanel.BorderStyle     = BorderStyle.FixedSingle;
                _chartTablePanel.ColumnCount     = 1;
                _chartTablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
                
                // Uses the printer panel's background, which InitializeUI copied from the tab's
                // scroll panel.
                _chartTablePanel.BackColor       = _printersPanel.BackColor;

                // Keys are copied into a list so that row index i, chart i and substrate i all
                // refer to the same substrate.
                List<SubstrateModel> substrateList  = new List<SubstrateModel>();
                foreach (KeyValuePair<SubstrateModel, List<PrinterModel>> kvp in substratePrinterList)
                {
                    substrateList.Add(kvp.Key);
                }

                // There is one chart row per substrate that owns printers. Rows start with equal
                // shares and are resized later in pnmTable_ClientSizeChanged. Example: 3
                // substrates give 33.3% each.
                _chartTablePanel.RowCount        = substrateList.Count;
                for (int i = 0; i < substrateList.Count; i++)
                {
                    _chartTablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / substrateList.Count));
                }

                C1Chart chart;
                ChartDataSeries dataSeries;

                PrinterModel prntModel;

                // Creates one chart per substrate, registers it in all three maps and attaches its
                // first data source.
                for (int i = 0; i < substrateList.Count; i++)
                {
                    chart         = new C1Chart();
                    chart.Margin  = new Padding(0);
                    chart.Dock    = DockStyle.Fill;
                    chart.BackColor = _chartTablePanel.BackColor;
                    // The substrate is kept in Tag so the header can be rebuilt with its name when
                    // data arrives.
                    chart.Tag     = substrateList[i];

                    #region Attach event
                    chart.Click += new EventHandler(chart_Click);
                    #endregion

                    // The chart is added to the panel before InitProductionRateChart runs, so
                    // chart.Parent is set when that method copies the background color.
                    _chartTablePanel.Controls.Add(chart, 0, i);
                    _chartList.Add(chart);

                    // This map records which printers can feed this chart, in order. The first one
                    // not failing is chosen when the current source drops out.
                    _chartPrinterListDict.Add(chart, substratePrinterList[substrateList[i]]);
                    // A null entry must exist before SwitchProdRateChartDataSource runs, because
                    // that method reads the entry with the indexer.
                    _chartProdRatePrinterStatusDict.Add(chart, null);

                    dataSeries = InitProductionRateChart(chart, substrateList[i]);

                    // The first printer of the substrate is the initial data source.
                    prntModel = substratePrinterList[substrateList[i]][0];
                    // The status model exists because the first printer of the substrate is one of
                    // the node's printers, for which CreatePrintNodeMonitor created models.
                    SwitchProdRateChartDataSource(chart, _printerStatusList[prntModel]);
                }
                #endregion
                #region combine chart panel and the rest

                // Two columns: a fixed column for the charts and a percent column for the printer
                // flow.
                _pnmTableLayoutPanel.ColumnCount = 2;
                _pnmTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, InfoTabColumnWidth));
                _pnmTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 90f));
                _pnmTableLayoutPanel.RowCount    = 2;
                // The header row is 32 px high. ScaleMonitorWindowSize multiplies it by the zoom
                // scale.
                _pnmTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 32f));
                _pnmTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 95f));

                _pnmTableLayoutPanel.Controls.Add(_infoTabControl,    0, 0);
                // The info tab spans both columns. The chart sits left of the printers in the
                // second row.
                _pnmTableLayoutPanel.SetColumnSpan(_infoTabControl, _pnmTableLayoutPanel.ColumnCount);
                _pnmTableLayoutPanel.Controls.Add(_chartTablePanel,   0, 1);
                _pnmTableLayoutPanel.Controls.Add(_printersPanel,     1, 1);

                // Chart rows can only be sized after the monitors have real bounds, so scaling
                // runs on size changes.
                _pnmTableLayoutPanel.ClientSizeChanged += new EventHandler(pnmTable_ClientSizeChanged);    // apply scaling for chart here

                _chartTablePanel.ResumeLayout();
                _chartTablePanel.PerformLayout();
                #endregion
            }

            /// <summary>
            /// A click on a chart focuses the info page. That runs the same activation path as
            /// clicking the header.
            /// </summary>
            private void chart_Click(object sender, EventArgs e)
            {
                if (_infoTabPage.CanFocus && !_infoTabPage.Focused)
                {
                    _infoTabPage.Focus();
                }
            }

            private void pnmTable_ClientSizeChanged(object sender, EventArgs e)
            {
                // Layout events fire while InitializeUI is still building the controls. Resizing
                // waits until every collection is filled.
                if (!_initializedOK) return;

                // Without a chart panel there is nothing to scale.
                if (_chartTablePanel == null) return;

                // The printer panel height is read once, and every chart row is expressed as a
                // percentage of it.
                int printersPanelHeight = _printersPanel.Height;

                _chartTablePanel.SuspendLayout();

                Rectangle rect;
                int row;
                float rowHeight;
                // Each chart is sized to cover the monitors of its own substrate.
                foreach (C1Chart chart in _chartList)
                {
                    rect = Rectangle.Empty;
                    // The union of the bounds of every monitor belonging to this chart's substrate
                    // gives the vertical band the chart should cover.
                    foreach (PrinterModel printer in _chartPrinterListDict[chart])
                    {
                        if (rect.IsEmpty) rect = _printerMonitors[printer].Bounds;
                        else              rect = Rectangle.Union(rect, _printerMonitors[printer].Bounds);
                    }

                    // A band taller than the whole panel cannot be expressed as a percentage of at
                    // most 100.
                    if (rect.Height > printersPanelHeight) return;

                    // The row comes from the chart's cell, so the loop does not depend on the
                    // order of _chartList.
                    row       = _chartTablePanel.GetCellPosition(chart).Row;
                    // The row height is a percentage of the printer panel height. The chart row
                    // then lines up with the block of printer monitors for its substrate. Example:
                    // monitors spanning 240 px in a 600 px panel give a 40% row.
                    rowHeight = (rect.Height * 100f) / printersPanelHeight;

                    // Rows already at the computed height are skipped, so a repeated size event
                    // does not re-dock the charts.
                    if (_chartTablePanel.RowStyles[row].Height != rowHeight)
                    {
                        // Docking is released and then re-applied around the row change so the
                        // chart picks up the new cell size.
                        chart.Dock = DockStyle.None;
                        _chartTablePanel.RowStyles[row].Height = rowHeight;
                        chart.Dock = DockStyle.Fill;
                    }
                }

                _chartTablePanel.ResumeLayout();
                _chartTablePanel.PerformLayout();
            }

            /// <summary>
            /// switch the data source of production rate chart
            /// detach previous one if no chart is using it
            /// attach new one
            /// </summary>
            /// <param name="chart"></param>
            /// <param name="newPrinterStatus"></param>
            private void SwitchProdRateChartDataSource(C1Chart chart, PrinterStatusModel newPrinterStatus)
            {
                // The indexer requires an entry for the chart, which CreateLayoutWithChart adds as
                // null before the first call.
                PrinterStatusModel oldPrinterStatus = _chartProdRatePrinterStatusDict[chart];
                // Switching to the same source is a no-op. Without this check the event handler
                // would be detached and attached again for no effect.
                if (newPrinterStatus == oldPrinterStatus && oldPrinterStatus != null) return;

                // Example: charts A and B both read S1, and A switches to S2. A's entry is set to
                // null first, B still holds S1, so S1 keeps its handler. S2 is not yet in the map,
                // so the handler is attached to it.
                if (oldPrinterStatus != null)
                {
                    _chartProdRatePrinterStatusDict[chart] = null;

                    // Several charts may share one status model. The handler is removed only when
                    // no other chart still uses it, because a second removal would cut off the
                    // remaining charts.
                    if (!_chartProdRatePrinterStatusDict.Values.Contains(oldPrinterStatus))
                    {
                        oldPrinterStatus.ProductionRateUpdated -= new EventHandler(PrinterStatusData_ProductionRateUpdated);
                    }
                }

                // The handler is attached at most once per status model. Otherwise every update
                // would add each point twice.
                if (!_chartProdRatePrinterStatusDict.Values.Contains(newPrinterStatus))
                {
                    // newPrinterStatus is dereferenced here and in the trace below, so callers
                    // must pass a non-null model.
                    newPrinterStatus.ProductionRateUpdated += new EventHandler(PrinterStatusData_ProductionRateUpdated);
                }
                // Recorded after the Contains test, so the test above saw only the other charts.
                _chartProdRatePrinterStatusDict[chart] = newPrinterStatus;

                // Debug.Print is compiled only into debug builds, so this trace costs nothing in
                // release builds.
                System.Diagnostics.Debug.Print("\n %%%%%%%%%%%   " + _printNode.Name + "Chart " + (_chartList.IndexOf(chart) + 1).ToString() + "  SWITCHING " +
                                                   (oldPrinterStatus != null ? "from printer " + oldPrinterStatus.Printer.SerialNo : "") +
                                                   " to " + newPrinterStatus.Printer.SerialNo + "\n");
            }


            /// <summary>
            /// refresh the production rate chart upon changed event
            /// automatically switch printers for chart updating
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void PrinterStatusData_ProductionRateUpdated(object sender, EventArgs e)
            {
                // Updates can still arrive after Close has emptied the chart list.
                if (_chartList.Count == 0) return;

                if (_pnmTableLayoutPanel.InvokeRequired)
                {
                    // Status models raise this event from the background status worker. Chart
                    // controls must be updated on the UI thread, so the call is re-posted there
                    // and this method runs again.
                    _pnmTableLayoutPanel.BeginInvoke(new EventHandler(PrinterStatusData_ProductionRateUpdated), new object[] { sender, e });
                }
                else
                {
                    // Events from any other sender, or without DataEventArgs, are ignored.
                    PrinterStatusModel prntStatus = sender as PrinterStatusModel;
                    DataEventArgs args = e as DataEventArgs;

                    if (prntStatus != null && args != null)
                    {
                        // Data must hold a boxed float; the unboxing cast throws for any other
                        // type.
                        float prodRate = (float)args.Data;
                        C1Chart chart;

                        // A negative rate marks a printer that stopped reporting. Every chart fed
                        // by it moves to the first other printer of the same substrate that has
                        // not failed to connect. If none exists, the chart keeps its source.
                        if (prodRate < 0f)
                        {
                            #region switch previous printer to new printer for chart updates
                            foreach (C1Chart ch in _chartList)
                            {
                                chart = ch;
                                // Only charts whose current source is the failing sender look for
                                // a replacement.
                                if (_chartProdRatePrinterStatusDict[chart] == prntStatus)
                                {
                                    PrinterStatusModel newPrinterStatus = null;
                                    foreach (PrinterModel printer in _chartPrinterListDict[chart])
                                    {
                                        // A candidate must be a different model whose
                                        // ConnectFailed flag is clear. Example: the substrate has
                                        // P1, P2 and P3, P1 reports -1 and P2 has failed to
                                        // connect, so the chart moves to P3.
                                        if (_printerStatusList[printer] != prntStatus && !_printerStatusList[printer].ConnectFailed)
                                        {
                                            newPrinterStatus = _printerStatusList[printer];
                                            break;
                                        }
                                    }

                                    // The second test repeats the exclusion of the sender made in
                                    // the search loop.
                                    if (newPrinterStatus != null && newPrinterStatus != prntStatus)
                                    {
                                        SwitchProdRateChartDataSource(chart, newPrinterStatus);
                                    }
                                }
                            }
                            #endregion
                        }

                        // After any switch, the missing value is plotted as zero rather than as a
                        // negative dip.
                        if (prodRate < 0f) prodRate = 0f;

                        #region refresh chart data
                        // A chart that was just switched no longer matches the sender, so it gets
                        // no point from this event. Only charts that kept the failed source record
                        // the zero.
                        foreach (C1Chart ch in _chartList)
                        {
                            chart = ch;
                            // Only charts currently fed by the sender are updated. A printer
                            // shared by two substrates updates both.
                            if (_chartProdRatePrinterStatusDict[chart] == prntStatus)
                            {
                                // The substrate in Tag was set in CreateLayoutWithChart, so this
                                // cast does not yield null for these charts.
                                SubstrateModel substrate = chart.Tag as SubstrateModel;
                                // The header shows the substrate, the serial of the printer
                                // feeding it and the rounded rate.
                                chart.Header.Text = ThisUtils.GetResourceString("PNMLIST_TITLE_PRODRATE", new object[] { substrate.Name, prntStatus.Printer.SerialNo, (int)Math.Round(prodRate) });

                                // Group 0, series 0 is the only series, the one
                                // InitProductionRateChart created.
                                ChartDataArray array = chart.ChartGroups[0].ChartData.SeriesList[0].PointData;
                                AddChartData(array, prodRate);
                            }
                        }

                        #endregion
                    }
                }
            }

            /// <summary>
            /// Moves every point one slot up and adds one to its X. Slot 0 is then free for the
            /// newest value. The last slot is overwritten, so the oldest point falls off.
            /// </summary>
            private static void ShiftChartRight(ChartDataArray array)
            {
                // The loop runs from the top down, so each slot is read before it is overwritten.
                // Example: points (0,a), (1,b), (2,c) become (0,a), (1,a), (2,b). Slot 0 still
                // holds its old value until the caller replaces it.
                for (int i = array.Length - 2; i >= 0; i--)
                {
                    PointF pt = (PointF)array[i];
                    pt.X += 1;
                    array[i + 1] = pt;
                }
            }


            /// <summary>
            /// Adds a new point at X = 0. The array grows by one per call until it exceeds
            /// XPOINT_COUNT + 10, then stays fixed. Example: it starts at 105 points, grows to 111,
            /// and from then on each new point drops the oldest.
            /// </summary>
            private static void AddChartData(ChartDataArray array, float lValue)
            {
                // Growth stops once the length exceeds 110. A 105-point array grows by one per
                // call up to 111 points.
                if (array.Length <= XPOINT_COUNT + 10)
                    array.Length += 1;

                // The shift runs after any growth, so the new last slot receives the point that
                // was previously last.
                ShiftChartRight(array);

                // The newest point always sits at X = 0. On the reversed axis that is the right
                // edge.
                array[0] = new PointF(0, lValue);
            }



            private ChartDataSeries InitProductionRateChart(C1Chart chart, SubstrateModel substrate)
            {
                // Styles the chart as a green area plot of rate against sample age and returns its
                // single data series.
                chart.SuspendLayout();

                Color lineColor = Color.FromArgb(77, 166, 12);  // green
                Color gridColor = Color.FromArgb(219, 237, 206); //light green
                Color fillColor = Color.FromArgb(121, 188, 71); //medium green
                Color fillColor1 = Color.FromArgb(120, 210, 237, 195); //more transparent
                Color fillColor2 = Color.FromArgb(110, Color.White); //more transparent

                // The parent is the chart table panel, because the chart is added before this
                // call. SystemColors.Control covers a chart with no parent.
                chart.BackColor = chart.Parent != null ? chart.Parent.BackColor : SystemColors.Control;
                // The area chart type fills the region under the line with the series' gradient.
                chart.ChartGroups[0].ChartType = C1.Win.C1Chart.Chart2DTypeEnum.Area;   // use area chart so that the chart will be filled with a color

                #region Chart Area

                Style chartAreaStyle = chart.ChartArea.Style;
                chartAreaStyle.BackColor = Color.Ivory;
                chartAreaStyle.Border.BorderStyle = BorderStyleEnum.Solid;
                chartAreaStyle.Border.Color = lineColor;
                chartAreaStyle.Border.Thickness = 1;
                #endregion


                #region Plot Area

                PlotArea plotArea = chart.ChartArea.PlotArea;
                plotArea.BackColor = Color.White;
                plotArea.ForeColor = lineColor;
                plotArea.Boxed = true;

                #endregion


                #region X Axis
                Axis axisX = chart.ChartArea.AxisX;
                axisX.ForeColor = lineColor;
                // Fixed range 0 to 100, with automatic limits turned off, so the visible window
                // always spans exactly the last 100 samples.
                axisX.Min = 0;
                axisX.Max = 100;
                axisX.TickMajor = C1.Win.C1Chart.TickMarksEnum.None;
                axisX.TickMinor = C1.Win.C1Chart.TickMarksEnum.None;
                axisX.TickLabels = C1.Win.C1Chart.TickLabelsEnum.None;
                axisX.Compass = C1.Win.C1Chart.CompassEnum.North;
                axisX.AutoMax = false;
                axisX.AutoMin = false;
                axisX.AutoMajor = false;
                axisX.AutoMinor = false;
                // Minor grid lines every 10 samples and major ones every 20, with no ticks or
                // labels on this axis.
                axisX.UnitMinor = 10;
                axisX.UnitMajor = 20;
                axisX.Thickness = 1;
                axisX.GridMajor.AutoSpace = true;
                axisX.GridMajor.Color = gridColor;
                axisX.GridMajor.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
                axisX.GridMajor.Visible = true;
                axisX.GridMinor.AutoSpace = true;
                axisX.GridMinor.Color = gridColor;
                axisX.GridMinor.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
                axisX.GridMinor.Visible = true;
                // The X axis is reversed, so X = 0 (the newest value) sits on the right and the
                // history scrolls to the left. The range 0 to 100 shows the last 100 samples.
                // Points beyond 100 are kept but not drawn.
                axisX.Reversed = true;
                axisX.OnTop = false;
                #endregion

                #region Y Axis

                Axis axisY = chart.ChartArea.AxisY;
                axisY.ForeColor = lineColor;
                // The Y axis always starts at 0, and its maximum follows the data through AutoMax.
                axisY.Min = 0;
                axisY.TickMajor = C1.Win.C1Chart.TickMarksEnum.None;
                axisY.TickMinor = C1.Win.C1Chart.TickMarksEnum.None;
                axisY.AutoMax = true;
                axisY.AutoMin = false;
                axisY.AutoMajor = true;
                axisY.AutoMinor = true;
                axisY.Thickness = 1;
                axisY.AnnoFormat = C1.Win.C1Chart.FormatEnum.NumericGeneral;
                // Labels show at most one decimal. Example: 12.34 shows as 12.3 and 12.0 as 12.
                axisY.AnnoFormatString = "#0.#";
                axisY.GridMajor.AutoSpace = true;
                axisY.GridMajor.Color = gridColor;
                axisY.GridMajor.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
                axisY.GridMajor.Visible = true;
                axisY.GridMinor.AutoSpace = true;
                axisY.GridMinor.Color = gridColor;
                axisY.GridMinor.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
                axisY.GridMinor.Visible = true;
                axisY.OnTop = false;

                #endregion

                #region Header and Footer
                chart.Header.Visible = true;
                // The header starts with blank serial and rate fields until the first update fills
                // them.
                chart.Header.Text = ThisUtils.GetResourceString("PNMLIST_TITLE_PRODRATE", new object[] { substrate.Name, string.Empty, "    " });

                chart.Footer.Visible = false;
                #endregion
                #region Line Series
                // All series are removed and one is added. That leaves exactly one series at index
                // 0, which the update handler reads.
                chart.ChartGroups[0].ChartData.SeriesList.RemoveAll();
                ChartDataSeries dataSeries = chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();

                // The chart type is set again after the series is rebuilt, so the area fill
                // applies to the new series.
                chart.ChartGroups[0].ChartType = C1.Win.C1Chart.Chart2DTypeEnum.Area;

                dataSeries.SymbolStyle.Shape = SymbolShapeEnum.None;
                dataSeries.LineStyle.Color = fillColor;
                dataSeries.FillStyle.FillType = FillTypeEnum.Gradient;
                dataSeries.FillStyle.GradientStyle = GradientStyleEnum.ForwardDiagonal;
                dataSeries.FillStyle.Color1 = fillColor1;
                dataSeries.FillStyle.Color2 = fillColor2;
                dataSeries.LineStyle.Thickness = 1;
                // Five points beyond the visible 100 start off-axis.
                dataSeries.PointData.Length = XPOINT_COUNT + 5;

                // The two seeded end points lie outside the 0 to 100 range, so they are not shown.
                // They give the series a non-empty extent. The point at Y = 10 gives the
                // auto-scaled Y axis a non-zero span before any data arrives.
                dataSeries.PointData[dataSeries.PointData.Length - 1] = new PointF(dataSeries.PointData.Length - 1, 10);
                // Example: with 105 points the seeded points are (104, 10) and (103, 0). As data
                // arrives, each shift moves them further right along X and finally off the end of
                // the array.
                dataSeries.PointData[dataSeries.PointData.Length - 2] = new PointF(dataSeries.PointData.Length - 2, 0);
                #endregion
                chart.ResumeLayout();
                chart.PerformLayout();

                // Nothing in this file uses the returned series; charts are always updated through
                // chart.ChartGroups[0].
                return dataSeries;
            }

            /// <summary>
            /// Closes and disposes the printer monitor forms and detaches from every status model a
            /// chart still listens to. The status models themselves are owned by the list form and
            /// are not disposed here.
            /// </summary>
            public void Close()
            {
                // The monitors leave the flow panel before they are closed and disposed.
                _printersPanel.Controls.Clear();

                foreach (PrinterMonitorForm prntMonitor in _printerMonitors.Values)
                {
                    prntMonitor.Close();
                    prntMonitor.Dispose();
                }

                PrinterStatusModel printerStatus;
                // Two charts that share a model both run the removal. The handler was attached
                // once, so the second removal finds nothing and has no effect.
                foreach (C1Chart chart in _chartList)
                {
                    printerStatus = _chartProdRatePrinterStatusDict[chart];
                    if (printerStatus != null)
                    {
                        printerStatus.ProductionRateUpdated -= new EventHandler(PrinterStatusData_ProductionRateUpdated);
                    }
                    chart.Dispose();
                }

                // The node table keeps nothing after this. The form removes the table itself from
                // the tab's scroll panel.
                _pnmTableLayoutPanel.Controls.Clear();

                _printerMonitors.Clear();

                _chartList.Clear();
                _chartPrinterListDict.Clear();
                _chartProdRatePrinterStatusDict.Clear();

                // InfoTab returns null from here on, so the form's DetachPrinterMonitorHandlers
                // has to run before Close.
                _infoTabControl      = null;
                _chartTablePanel     = null;
            }

            /// <summary>
            /// All printer forms get the same size. The flow panel re-wraps them, and a chart
            /// layout resizes its rows on the next client size change.
            /// </summary>
            public void SetMonitorSize(Size size)
            {
                foreach (PrinterMonitorForm printerMonitor in _printerMonitors.Values)
                {
                    printerMonitor.Size = size;
                }
            }

            /// <summary>
            /// Returns a new list of the forms whose IsChecked flag is set, in printer order.
            /// </summary>
            public IList<PrinterMonitorForm> GetCheckedPrinterMonitors()
            {
                List<PrinterMonitorForm> printerList = new List<PrinterMonitorForm>();

                foreach (PrinterMonitorForm printerMonitor in _printerMonitors.Values)
                {
                    if (printerMonitor.IsChecked) printerList.Add(printerMonitor);
                }

                return printerList;
            }


            /// <summary>
            /// Checking a form raises MonitorCheckStatusChanged, which the form uses to refresh its
            /// toolbar.
            /// </summary>
            public void CheckAllPrinterMonitors()
            {
                foreach (PrinterMonitorForm printerMonitor in _printerMonitors.Values)
                {
                    printerMonitor.IsChecked = true;
                }
            }

            public void CheckNonePrinterMonitors()
            {
                foreach (PrinterMonitorForm printerMonitor in _printerMonitors.Values)
                {
                    printerMonitor.IsChecked = false;
                }
            }

            private void _infoTabControl_MouseClick(object sender, MouseEventArgs e)
            {
                // The shared context menu opens at the click point. Its SourceControl then
                // identifies which print node monitor was clicked.
                _infoTabControl.ContextMenuStrip.Show(_infoTabControl, e.Location);
            }

            /// <summary>
            /// Focus on the info page marks this print node as the active one. One of its printers
            /// is then activated, unless one already is.
            /// </summary>
            private void _infoTabPage_GotFocus(object sender, EventArgs e)
            {
                // Focus can arrive while the page is hidden or not focusable. In those cases
                // neither activation nor the combo box update happens.
                if (!_infoTabPage.Visible || !_infoTabPage.CanFocus) return;

                // The event is raised before the printer check, so the message combo follows the
                // node even when a printer is already active.
                NotifyMonitorActivated();

                PrinterMonitorForm printerMonitor;
                foreach (PrinterMonitorForm printerMonitor2 in _printerMonitors.Values)
                {
                    printerMonitor = printerMonitor2;
                    if (printerMonitor.MonitorActivated) return; // one active printer monitor is enough
                }

                // set the first printer monitor as active

                if (_printersPanel.Controls.Count > 0)
                {
                    // The first control in the panel is the first printer monitor added, because
                    // monitors are added in dictionary order.
                    printerMonitor = _printersPanel.Controls[0] as PrinterMonitorForm;
                    if (printerMonitor != null)
                    {
                        printerMonitor.MonitorActivated = true;
                    }
                }
            }

            /// <summary>
            /// When the page already has focus, nothing is raised here. The combo box therefore
            /// follows only when focus moves from one node to another.
            /// </summary>
            private void PrinterMonitor_MonitorActivatedHandler(object sender, EventArgs e)
            {
                if (!_infoTabPage.Focused && _infoTabPage.CanFocus)
                {
                    _infoTabPage.Focus();                                                                 // NotifyMonitorActivated() will also be invoked
                }
            }
        }

        #endregion

        #region Constant

        /// <summary>
        /// File name of the saved dock layout, kept in the operator mode folder and shared by save
        /// and restore.
        /// </summary>
        private const string DockingLayoutFile = "MultiPrintStationDocking.Layout";

        #endregion

        #region Fields and Form UI Components

        /// <summary>
        /// The choice made in the logout dialog during FormClosing, exposed through
        /// UserLogoutSelection so the caller can act after the form closes.
        /// </summary>
        private NorleRio.Orion.UI.LogOutForm.LogOutUserSelectEnum _userLogoutSelection = NorleRio.Orion.UI.LogOutForm.LogOutUserSelectEnum.Cancel;

        /// <summary>
        /// Container for the designer components, such as the timers and image lists, disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        private ToolStrip mainToolStrip;
        private ToolStripButton openLayoutToolStripButton;
        private ToolStripButton saveLayoutToolStripButton;
        private ToolStripButton zoomOutToolStripButton;
        private ToolStripButton zoomOriginalToolStripButton;
        private ToolStripButton zoomInToolStripButton;

        private ImageList treeNodeImageList;

        private C1.Win.C1Command.C1CommandDock printNodeCommandDock;
        private C1.Win.C1Command.C1DockingTab printNodeDockingTab;
        private C1.Win.C1Command.C1DockingTabPage printNodesTabPage;

        private C1.Win.C1Command.C1CommandDock messageExplorerCommandDock;
        private C1.Win.C1Command.C1DockingTab messageExplorerDockingTab;
        private C1.Win.C1Command.C1DockingTabPage messageExplorerTabPage;

        private C1.Win.C1Command.C1DockingTab layoutDockingTab;
        private C1.Win.C1Command.C1DockingTabPage layoutDockingTabPage;


        private TableLayoutPanel printNodeListTableLayoutPanel;
        
        private TreeView printNodesTreeView;
        private Button addPrintNodeButton;

        private Panel layoutPanel;

        private System.Windows.Forms.Timer mainTimer;
        private ToolStripButton refreshToolStripButton;
        private ToolStripSeparator settingToolStripSeparator;

        private ToolStripButton startPrintToolStripButton;
        private ToolStripButton stopPrintToolStripButton;

        private ToolStripButton syncDateTimeToolStripButton;
        private ToolStripSeparator selectAllToolStripSeparator;

        private ToolStripComboBox layoutListToolStripComboBox;

        private ToolStripLabel layoutListLabelToolStripLabel;

        private ToolStripButton deleteLayoutToolStripButton;
        private ToolStripSeparator buttonToolStripSeparator;
        private ToolStripSeparator zoomToolStripSeparator;
        private SplitContainer messageSplitContainer;
        private TableLayoutPanel messageListTableLayoutPanel;
        private ListView messageListView;
        private ColumnHeader FileName;
        private ColumnHeader UpdateTime;
        private ColumnHeader FileSize;
        private ComboBox printNodeComboBox;
        private System.Windows.Forms.Label printNodeLabel;
        private TableLayoutPanel messagePreviewTableLayoutPanel;
        private Button sendMessageToPrinterButton;
        private PictureBox previewPictureBox;
        private ComboBox substrateComboBox;
        private System.Windows.Forms.Label substrateLabel;
        private System.Windows.Forms.Timer selectionTimer;

        private ToolStripButton setOpModetoolStripButton;
        private ToolStripButton settingsToolStripButton;
        private ToolStripDropDownButton selectPrintersToolStripDropDownButton;
        private ToolStripMenuItem selectAllPrintersToolStripMenuItem;
        private ToolStripMenuItem selectPagePrintersToolStripMenuItem;
        private ToolStripMenuItem selectNonePrinterToolStripMenuItem;
        private ToolStripButton loopTabToolStripButton;
        private System.Windows.Forms.Timer loopTabTimer;
        private ImageList alarmImageList;
        private ToolStripButton logoutToolStripButton;
        private ToolStripButton autoDataToolStripButton;

        /// <summary>
        /// Shared with the background poll. The dictionary object itself is the lock used by every
        /// reader and writer. It is created once in InitializeData.
        /// </summary>
        private Dictionary<PrinterModel, PrinterStatusModel> _printerStatusList = null;
        /// <summary>
        /// Print node to monitor across all tabs. A node appears at most once, because
        /// CreatePrintNodeMonitor refuses duplicates.
        /// </summary>
        private Dictionary<PrintNodeModel, PrintNodeMonitor> _monitorList       = null;

        /// <summary>
        /// Font size last applied by ScaleMonitorWindowSize. Zero or less means the form's own font
        /// size. It is loaded from and saved to host settings.
        /// </summary>
        private float _lastUsedMonitorFontSize                = 0;

        #endregion

        #region Designer

        /// <summary>
        /// Standard designer dispose: components are disposed only on explicit disposal, then the
        /// base class runs.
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
        /// Designer-built layout. Resources supply the text, size and images of each control by
        /// name, and every event handler of the form is wired here. The main timer starts disabled
        /// and is enabled in the Shown handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintNodeMonitorListForm));
            this.messageSplitContainer = new System.Windows.Forms.SplitContainer();
            this.messageListTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.messageListView = new System.Windows.Forms.ListView();
            this.FileName = new System.Windows.Forms.ColumnHeader();
            this.UpdateTime = new System.Windows.Forms.ColumnHeader();
            this.FileSize = new System.Windows.Forms.ColumnHeader();
            this.printNodeComboBox = new System.Windows.Forms.ComboBox();
            this.printNodeLabel = new System.Windows.Forms.Label();
            this.messagePreviewTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.sendMessageToPrinterButton = new System.Windows.Forms.Button();
            this.previewPictureBox = new System.Windows.Forms.PictureBox();
            this.substrateComboBox = new System.Windows.Forms.ComboBox();
            this.substrateLabel = new System.Windows.Forms.Label();
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.logoutToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.settingsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.settingToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.layoutListLabelToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.layoutListToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.openLayoutToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveLayoutToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.deleteLayoutToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.tabToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.newTabToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.deleteTabToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.loopTabToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.zoomToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.zoomInToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.zoomOriginalToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.zoomOutToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.selectAllToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.selectPrintersToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.selectAllPrintersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectPagePrintersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectNonePrinterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.buttonToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.setOpModetoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.syncDateTimeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.startPrintToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.stopPrintToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.autoDataToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.treeNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.printNodeCommandDock = new C1.Win.C1Command.C1CommandDock();
            this.printNodeDockingTab = new C1.Win.C1Command.C1DockingTab();
            this.printNodesTabPage = new C1.Win.C1Command.C1DockingTabPage();
            this.printNodeListTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.printNodesTreeView = new System.Windows.Forms.TreeView();
            this.addPrintNodeButton = new System.Windows.Forms.Button();
            this.messageExplorerCommandDock = new C1.Win.C1Command.C1CommandDock();
            this.messageExplorerDockingTab = new C1.Win.C1Command.C1DockingTab();
            this.messageExplorerTabPage = new C1.Win.C1Command.C1DockingTabPage();
            this.layoutDockingTab = new C1.Win.C1Command.C1DockingTab();
            this.layoutDockingTabPage = new C1.Win.C1Command.C1DockingTabPage();
            this.layoutPanel = new System.Windows.Forms.Panel();
            this.alarmImageList = new System.Windows.Forms.ImageList(this.components);
            this.mainTimer = new System.Windows.Forms.Timer(this.components);
            this.selectionTimer = new System.Windows.Forms.Timer(this.components);
            this.printNodeMoveToTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printNodeMoveUpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printNodeMoveDownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printNodeMoveToBottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.printNodeDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printNodeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.loopTabTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.messageSplitContainer)).BeginInit();
            this.messageSplitContainer.Panel1.SuspendLayout();
            this.messageSplitContainer.Panel2.SuspendLayout();
            this.messageSplitContainer.SuspendLayout();
            this.messageListTableLayoutPanel.SuspendLayout();
            this.messagePreviewTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewPictureBox)).BeginInit();
            this.mainToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printNodeCommandDock)).BeginInit();
            this.printNodeCommandDock.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printNodeDockingTab)).BeginInit();
            this.printNodeDockingTab.SuspendLayout();
            this.printNodesTabPage.SuspendLayout();
            this.printNodeListTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.messageExplorerCommandDock)).BeginInit();
            this.messageExplorerCommandDock.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.messageExplorerDockingTab)).BeginInit();
            this.messageExplorerDockingTab.SuspendLayout();
            this.messageExplorerTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDockingTab)).BeginInit();
            this.layoutDockingTab.SuspendLayout();
            this.layoutDockingTabPage.SuspendLayout();
            this.printNodeContextMenu.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.messageSplitContainer, "messageSplitContainer");
            this.messageSplitContainer.Name = "messageSplitContainer";
            this.messageSplitContainer.Panel1.Controls.Add(this.messageListTableLayoutPanel);
            this.messageSplitContainer.Panel2.Controls.Add(this.messagePreviewTableLayoutPanel);

            resources.ApplyResources(this.messageListTableLayoutPanel, "messageListTableLayoutPanel");
            this.messageListTableLayoutPanel.Controls.Add(this.messageListView, 0, 1);
            this.messageListTableLayoutPanel.Controls.Add(this.printNodeComboBox, 1, 0);
            this.messageListTableLayoutPanel.Controls.Add(this.printNodeLabel, 0, 0);
            this.messageListTableLayoutPanel.Name = "messageListTableLayoutPanel";

            this.messageListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.FileName,
                this.UpdateTime,
                this.FileSize});
            this.messageListTableLayoutPanel.SetColumnSpan(this.messageListView, 2);
            resources.ApplyResources(this.messageListView, "messageListView");
            this.messageListView.FullRowSelect = true;
            this.messageListView.HideSelection = false;
            this.messageListView.Name = "messageListView";
            this.messageListView.ShowGroups = false;
            this.messageListView.UseCompatibleStateImageBehavior = false;
            this.messageListView.View = System.Windows.Forms.View.Details;
            this.messageListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.messageListView_ColumnClick);
            this.messageListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.messageListView_ItemSelectionChanged);
            this.messageListView.SelectedIndexChanged += new System.EventHandler(this.messageListView_SelectedIndexChanged);
            this.messageListView.SizeChanged += new System.EventHandler(this.messageListView_SizeChanged);
            this.messageListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.messageListView_MouseDoubleClick);

            resources.ApplyResources(this.FileName, "FileName");
            resources.ApplyResources(this.UpdateTime, "UpdateTime");
            resources.ApplyResources(this.FileSize, "FileSize");

            resources.ApplyResources(this.printNodeComboBox, "printNodeComboBox");
            this.printNodeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printNodeComboBox.FormattingEnabled = true;
            this.printNodeComboBox.Name = "printNodeComboBox";
            this.printNodeComboBox.SelectedIndexChanged += new System.EventHandler(this.printNodeComboBox_SelectedIndexChanged);

            resources.ApplyResources(this.printNodeLabel, "printNodeLabel");
            this.printNodeLabel.Name = "printNodeLabel";

            resources.ApplyResources(this.messagePreviewTableLayoutPanel, "messagePreviewTableLayoutPanel");
            this.messagePreviewTableLayoutPanel.Controls.Add(this.sendMessageToPrinterButton, 0, 2);
            this.messagePreviewTableLayoutPanel.Controls.Add(this.previewPictureBox, 0, 1);
            this.messagePreviewTableLayoutPanel.Controls.Add(this.substrateComboBox, 1, 0);
            this.messagePreviewTableLayoutPanel.Controls.Add(this.substrateLabel, 0, 0);
            this.messagePreviewTableLayoutPanel.Name = "messagePreviewTableLayoutPanel";

            this.messagePreviewTableLayoutPanel.SetColumnSpan(this.sendMessageToPrinterButton, 2);
            resources.ApplyResources(this.sendMessageToPrinterButton, "sendMessageToPrinterButton");
            this.sendMessageToPrinterButton.Name = "sendMessageToPrinterButton";
            this.sendMessageToPrinterButton.UseVisualStyleBackColor = true;
            this.sendMessageToPrinterButton.Click += new System.EventHandler(this.sendMessageToPrinterButton_Click);

            this.previewPictureBox.BackColor = System.Drawing.Color.White;
            this.previewPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.messagePreviewTableLayoutPanel.SetColumnSpan(this.previewPictureBox, 2);
            resources.ApplyResources(this.previewPictureBox, "previewPictureBox");
            this.previewPictureBox.Name = "previewPictureBox";
            this.previewPictureBox.TabStop = false;
            this.previewPictureBox.Click += new System.EventHandler(this.previewPictureBox_Click);

            resources.ApplyResources(this.substrateComboBox, "substrateComboBox");
            this.substrateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.substrateComboBox.DropDownWidth = 200;
            this.substrateComboBox.FormattingEnabled = true;
            this.substrateComboBox.Name = "substrateComboBox";
            this.substrateComboBox.SelectedIndexChanged += new System.EventHandler(this.substrateComboBox_SelectedIndexChanged);

            resources.ApplyResources(this.substrateLabel, "substrateLabel");
            this.substrateLabel.Name = "substrateLabel";

            resources.ApplyResources(this.mainToolStrip, "mainToolStrip");
            this.mainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.mainToolStrip.ImageScalingSize = new System.Drawing.Size(40, 40);
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.logoutToolStripButton,
                this.settingsToolStripButton,
                this.settingToolStripSeparator,
                this.layoutListLabelToolStripLabel,
                this.layoutListToolStripComboBox,
                this.openLayoutToolStripButton,
                this.saveLayoutToolStripButton,
                this.deleteLayoutToolStripButton,
                this.tabToolStripSeparator,
                this.newTabToolStripButton,
                this.deleteTabToolStripButton,
                this.loopTabToolStripButton,
                this.zoomToolStripSeparator,
                this.zoomInToolStripButton,
                this.zoomOriginalToolStripButton,
                this.zoomOutToolStripButton,
                this.selectAllToolStripSeparator,
                this.selectPrintersToolStripDropDownButton,
                this.refreshToolStripButton,
                this.buttonToolStripSeparator,
                this.setOpModetoolStripButton,
                this.syncDateTimeToolStripButton,
                this.startPrintToolStripButton,
                this.stopPrintToolStripButton,
                this.autoDataToolStripButton});
            this.mainToolStrip.Name = "mainToolStrip";

            this.logoutToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.logoutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.logoutToolStripButton.Image = Properties.Resources.button_logoff;
            resources.ApplyResources(this.logoutToolStripButton, "logoutToolStripButton");
            this.logoutToolStripButton.Name = "logoutToolStripButton";
            this.logoutToolStripButton.Click += new System.EventHandler(this.logoutToolStripButton_Click);

            this.settingsToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.settingsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.settingsToolStripButton.Image = Properties.Resources.button_setting;
            resources.ApplyResources(this.settingsToolStripButton, "settingsToolStripButton");
            this.settingsToolStripButton.Name = "settingsToolStripButton";
            this.settingsToolStripButton.Click += new System.EventHandler(this.settingsToolStripButton_Click);

            this.settingToolStripSeparator.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.settingToolStripSeparator.Name = "settingToolStripSeparator";
            resources.ApplyResources(this.settingToolStripSeparator, "settingToolStripSeparator");

            this.layoutListLabelToolStripLabel.Name = "layoutListLabelToolStripLabel";
            resources.ApplyResources(this.layoutListLabelToolStripLabel, "layoutListLabelToolStripLabel");

            this.layoutListToolStripComboBox.DropDownWidth = 300;
            resources.ApplyResources(this.layoutListToolStripComboBox, "layoutListToolStripComboBox");
            this.layoutListToolStripComboBox.Name = "layoutListToolStripComboBox";
            this.layoutListToolStripComboBox.Sorted = true;
            this.layoutListToolStripComboBox.TextChanged += new System.EventHandler(this.layoutListToolStripComboBox_TextChanged);

            this.openLayoutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.openLayoutToolStripButton, "openLayoutToolStripButton");
            this.openLayoutToolStripButton.Name = "openLayoutToolStripButton";
            this.openLayoutToolStripButton.Click += new System.EventHandler(this.openLayoutToolStripButton_Click);

            this.saveLayoutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.saveLayoutToolStripButton, "saveLayoutToolStripButton");
            this.saveLayoutToolStripButton.Name = "saveLayoutToolStripButton";
            this.saveLayoutToolStripButton.Click += new System.EventHandler(this.saveLayoutToolStripButton_Click);

            this.deleteLayoutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteLayoutToolStripButton.Image = Properties.Resources.L_Del32;
            resources.ApplyResources(this.deleteLayoutToolStripButton, "deleteLayoutToolStripButton");
            this.deleteLayoutToolStripButton.Name = "deleteLayoutToolStripButton";
            this.deleteLayoutToolStripButton.Click += new System.EventHandler(this.deleteLayoutToolStripButton_Click);

            this.tabToolStripSeparator.Name = "tabToolStripSeparator";
            resources.ApplyResources(this.tabToolStripSeparator, "tabToolStripSeparator");

            this.newTabToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newTabToolStripButton.Image = Properties.Resources.L_NewTab32;
            resources.ApplyResources(this.newTabToolStripButton, "newTabToolStripButton");
            this.newTabToolStripButton.Name = "newTabToolStripButton";
            this.newTabToolStripButton.Click += new System.EventHandler(this.newTabToolStripButton_Click);

            this.deleteTabToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteTabToolStripButton.Image = Properties.Resources.L_DeleteTab32;
            resources.ApplyResources(this.deleteTabToolStripButton, "deleteTabToolStripButton");
            this.deleteTabToolStripButton.Name = "deleteTabToolStripButton";
            this.deleteTabToolStripButton.Click += new System.EventHandler(this.deleteTabToolStripButton_Click);

            this.loopTabToolStripButton.CheckOnClick = true;
            this.loopTabToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.loopTabToolStripButton.Image = Properties.Resources.L_TabLoop32;
            resources.ApplyResources(this.loopTabToolStripButton, "loopTabToolStripButton");
            this.loopTabToolStripButton.Name = "loopTabToolStripButton";
            this.loopTabToolStripButton.Click += new System.EventHandler(this.loopToolStripButton_Click);

            this.zoomToolStripSeparator.Name = "zoomToolStripSeparator";
            resources.ApplyResources(this.zoomToolStripSeparator, "zoomToolStripSeparator");

            this.zoomInToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomInToolStripButton.Image = Properties.Resources.L_ZoomIn32;
            resources.ApplyResources(this.zoomInToolStripButton, "zoomInToolStripButton");
            this.zoomInToolStripButton.Name = "zoomInToolStripButton";
            this.zoomInToolStripButton.Click += new System.EventHandler(this.zoomInToolStripButton_Click);

            this.zoomOriginalToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomOriginalToolStripButton.Image = Properties.Resources.L_ZoomOrig32;
            resources.ApplyResources(this.zoomOriginalToolStripButton, "zoomOriginalToolStripButton");
            this.zoomOriginalToolStripButton.Name = "zoomOriginalToolStripButton";
            this.zoomOriginalToolStripButton.Click += new System.EventHandler(this.zoomOriginalToolStripButton_Click);

            this.zoomOutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomOutToolStripButton.Image = Properties.Resources.L_ZoomOut32;
            resources.ApplyResources(this.zoomOutToolStripButton, "zoomOutToolStripButton");
            this.zoomOutToolStripButton.Name = "zoomOutToolStripButton";
            this.zoomOutToolStripButton.Click += new System.EventHandler(this.zoomOutToolStripButton_Click);

            this.selectAllToolStripSeparator.Name = "selectAllToolStripSeparator";
            resources.ApplyResources(this.selectAllToolStripSeparator, "selectAllToolStripSeparator");

            this.selectPrintersToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.selectPrintersToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.selectAllPrintersToolStripMenuItem,
                this.selectPagePrintersToolStripMenuItem,
                this.selectNonePrinterToolStripMenuItem});
            resources.ApplyResources(this.selectPrintersToolStripDropDownButton, "selectPrintersToolStripDropDownButton");
            this.selectPrintersToolStripDropDownButton.Name = "selectPrintersToolStripDropDownButton";

            this.selectAllPrintersToolStripMenuItem.Image = Properties.Resources.SelectAll_24;
            resources.ApplyResources(this.selectAllPrintersToolStripMenuItem, "selectAllPrintersToolStripMenuItem");
            this.selectAllPrintersToolStripMenuItem.Name = "selectAllPrintersToolStripMenuItem";
            this.selectAllPrintersToolStripMenuItem.Click += new System.EventHandler(this.selectAllPrintersToolStripMenuItem_Click);

            this.selectPagePrintersToolStripMenuItem.Image = Properties.Resources.SelectPageAll_24;
            resources.ApplyResources(this.selectPagePrintersToolStripMenuItem, "selectPagePrintersToolStripMenuItem");
            this.selectPagePrintersToolStripMenuItem.Name = "selectPagePrintersToolStripMenuItem";
            this.selectPagePrintersToolStripMenuItem.Click += new System.EventHandler(this.selectPagePrintersToolStripMenuItem_Click);

            this.selectNonePrinterToolStripMenuItem.Image = Properties.Resources.SelectNone_24;
            resources.ApplyResources(this.selectNonePrinterToolStripMenuItem, "selectNonePrinterToolStripMenuItem");
            this.selectNonePrinterToolStripMenuItem.Name = "selectNonePrinterToolStripMenuItem";
            this.selectNonePrinterToolStripMenuItem.Click += new System.EventHandler(this.selectNonePrinterToolStripMenuItem_Click);

            this.refreshToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshToolStripButton.Image = Properties.Resources.button_refresh;
            resources.ApplyResources(this.refreshToolStripButton, "refreshToolStripButton");
            this.refreshToolStripButton.Name = "refreshToolStripButton";
            this.refreshToolStripButton.Click += new System.EventHandler(this.refreshToolStripButton_Click);

            this.buttonToolStripSeparator.Name = "buttonToolStripSeparator";
            resources.ApplyResources(this.buttonToolStripSeparator, "buttonToolStripSeparator");

            this.setOpModetoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.setOpModetoolStripButton.Image = Properties.Resources.button_opmode;
            resources.ApplyResources(this.setOpModetoolStripButton, "setOpModetoolStripButton");
            this.setOpModetoolStripButton.Name = "setOpModetoolStripButton";
            this.setOpModetoolStripButton.Click += new System.EventHandler(this.setOpModetoolStripButton_Click);

            this.syncDateTimeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.syncDateTimeToolStripButton.Image = Properties.Resources.settingicon_datetime;
            resources.ApplyResources(this.syncDateTimeToolStripButton, "syncDateTimeToolStripButton");
            this.syncDateTimeToolStripButton.Name = "syncDateTimeToolStripButton";
            this.syncDateTimeToolStripButton.Click += new System.EventHandler(this.syncDateTimeToolStripButton_Click);

            this.startPrintToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.startPrintToolStripButton.Image = Properties.Resources.button_start;
            resources.ApplyResources(this.startPrintToolStripButton, "startPrintToolStripButton");
            this.startPrintToolStripButton.Name = "startPrintToolStripButton";
            this.startPrintToolStripButton.Click += new System.EventHandler(this.startPrintToolStripButton_Click);

            this.stopPrintToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.stopPrintToolStripButton.Image = Properties.Resources.button_stop;
            resources.ApplyResources(this.stopPrintToolStripButton, "stopPrintToolStripButton");
            this.stopPrintToolStripButton.Name = "stopPrintToolStripButton";
            this.stopPrintToolStripButton.Click += new System.EventHandler(this.stopPrintToolStripButton_Click);

            this.autoDataToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.autoDataToolStripButton.Image = Properties.Resources.settingicon_autodata;
            resources.ApplyResources(this.autoDataToolStripButton, "autoDataToolStripButton");
            this.autoDataToolStripButton.Name = "autoDataToolStripButton";
            this.autoDataToolStripButton.Click += new System.EventHandler(this.autoDataToolStripButton_Click);

            this.treeNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeNodeImageList.ImageStream")));
            this.treeNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.treeNodeImageList.Images.SetKeyName(0, "PrintNode");
            this.treeNodeImageList.Images.SetKeyName(1, "Printhead");
            this.treeNodeImageList.Images.SetKeyName(2, "Printer");
            this.treeNodeImageList.Images.SetKeyName(3, "Substrate");

            this.printNodeCommandDock.AllowFloat = false;
            this.printNodeCommandDock.Controls.Add(this.printNodeDockingTab);
            resources.ApplyResources(this.printNodeCommandDock, "printNodeCommandDock");
            this.printNodeCommandDock.FloatHide = C1.Win.C1Command.FloatHide.FocusLost;
            this.printNodeCommandDock.Id = 2;
            this.printNodeCommandDock.Name = "printNodeCommandDock";

            this.printNodeDockingTab.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            resources.ApplyResources(this.printNodeDockingTab, "printNodeDockingTab");
            this.printNodeDockingTab.BackColor = System.Drawing.SystemColors.Window;
            this.printNodeDockingTab.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.printNodeDockingTab.CanAutoHide = true;
            this.printNodeDockingTab.Controls.Add(this.printNodesTabPage);
            this.printNodeDockingTab.Name = "printNodeDockingTab";
            this.printNodeDockingTab.SelectedTabBold = true;
            this.printNodeDockingTab.ShowCaption = true;
            this.printNodeDockingTab.TabSizeMode = C1.Win.C1Command.TabSizeModeEnum.Fit;
            this.printNodeDockingTab.TabsSpacing = -1;
            this.printNodeDockingTab.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            this.printNodeDockingTab.AutoHidingChanging += new System.ComponentModel.CancelEventHandler(this.printNodeDockingTab_AutoHidingChanging);

            this.printNodesTabPage.BackColor = System.Drawing.SystemColors.Window;
            this.printNodesTabPage.CaptionVisible = true;
            this.printNodesTabPage.Controls.Add(this.printNodeListTableLayoutPanel);
            resources.ApplyResources(this.printNodesTabPage, "printNodesTabPage");
            this.printNodesTabPage.Name = "printNodesTabPage";

            resources.ApplyResources(this.printNodeListTableLayoutPanel, "printNodeListTableLayoutPanel");
            this.printNodeListTableLayoutPanel.Controls.Add(this.printNodesTreeView, 0, 0);
            this.printNodeListTableLayoutPanel.Controls.Add(this.addPrintNodeButton, 0, 1);
            this.printNodeListTableLayoutPanel.Name = "printNodeListTableLayoutPanel";

            this.printNodesTreeView.AllowDrop = true;
            resources.ApplyResources(this.printNodesTreeView, "printNodesTreeView");
            this.printNodesTreeView.HideSelection = false;
            this.printNodesTreeView.ImageList = this.treeNodeImageList;
            this.printNodesTreeView.ItemHeight = 25;
            this.printNodesTreeView.Name = "printNodesTreeView";
            this.printNodesTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.printNodesTreeView_ItemDrag);
            this.printNodesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.printNodesTreeView_AfterSelect);
            this.printNodesTreeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.printNodesTreeView_NodeMouseDoubleClick);

            resources.ApplyResources(this.addPrintNodeButton, "addPrintNodeButton");
            this.addPrintNodeButton.Name = "addPrintNodeButton";
            this.addPrintNodeButton.UseVisualStyleBackColor = true;
            this.addPrintNodeButton.Click += new System.EventHandler(this.addPrintNodeButton_Click);

            this.messageExplorerCommandDock.AllowFloat = false;
            this.messageExplorerCommandDock.Controls.Add(this.messageExplorerDockingTab);
            resources.ApplyResources(this.messageExplorerCommandDock, "messageExplorerCommandDock");
            this.messageExplorerCommandDock.FloatHide = C1.Win.C1Command.FloatHide.FocusLost;
            this.messageExplorerCommandDock.Id = 3;
            this.messageExplorerCommandDock.Name = "messageExplorerCommandDock";

            this.messageExplorerDockingTab.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            resources.ApplyResources(this.messageExplorerDockingTab, "messageExplorerDockingTab");
            this.messageExplorerDockingTab.BackColor = System.Drawing.SystemColors.Window;
            this.messageExplorerDockingTab.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.messageExplorerDockingTab.CanAutoHide = true;
            this.messageExplorerDockingTab.Controls.Add(this.messageExplorerTabPage);
            this.messageExplorerDockingTab.Name = "messageExplorerDockingTab";
            this.messageExplorerDockingTab.SelectedTabBold = true;
            this.messageExplorerDockingTab.ShowCaption = true;
            this.messageExplorerDockingTab.TabSizeMode = C1.Win.C1Command.TabSizeModeEnum.Fit;
            this.messageExplorerDockingTab.TabsSpacing = -1;
            this.messageExplorerDockingTab.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            this.messageExplorerDockingTab.AutoHidingChanging += new System.ComponentModel.CancelEventHandler(this.messageExplorerDockingTab_AutoHidingChanging);

            this.messageExplorerTabPage.BackColor = System.Drawing.SystemColors.Window;
            this.messageExplorerTabPage.CaptionVisible = true;
            this.messageExplorerTabPage.Controls.Add(this.messageSplitContainer);
            resources.ApplyResources(this.messageExplorerTabPage, "messageExplorerTabPage");
            this.messageExplorerTabPage.Name = "messageExplorerTabPage";

            this.layoutDockingTab.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.layoutDockingTab.BackColor = System.Drawing.SystemColors.Control;
            this.layoutDockingTab.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.layoutDockingTab.CanCloseTabs = true;
            this.layoutDockingTab.CanMoveTabs = true;
            this.layoutDockingTab.CanRenameTabs = true;
            this.layoutDockingTab.CloseBox = C1.Win.C1Command.CloseBoxPositionEnum.AllPages;
            this.layoutDockingTab.Controls.Add(this.layoutDockingTabPage);
            resources.ApplyResources(this.layoutDockingTab, "layoutDockingTab");
            this.layoutDockingTab.ImageList = this.alarmImageList;
            this.layoutDockingTab.KeepClosedPages = false;
            this.layoutDockingTab.Name = "layoutDockingTab";
            this.layoutDockingTab.SelectedIndex = 1;
            this.layoutDockingTab.SelectedTabBold = true;
            this.layoutDockingTab.ShowCaption = true;
            this.layoutDockingTab.TabsSpacing = 5;
            this.layoutDockingTab.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            this.layoutDockingTab.TabPageClosing += new C1.Win.C1Command.TabPageCancelEventHandler(this.layoutDockingTab_TabPageClosing);
            this.layoutDockingTab.TabPageClosed += new C1.Win.C1Command.TabPageEventHandler(this.layoutDockingTab_TabPageClosed);

            this.layoutDockingTabPage.CaptionVisible = true;
            this.layoutDockingTabPage.Controls.Add(this.layoutPanel);
            resources.ApplyResources(this.layoutDockingTabPage, "layoutDockingTabPage");
            this.layoutDockingTabPage.Name = "layoutDockingTabPage";

            resources.ApplyResources(this.layoutPanel, "layoutPanel");
            this.layoutPanel.BackColor = System.Drawing.SystemColors.Window;
            this.layoutPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.layoutPanel.Name = "layoutPanel";

            this.alarmImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("alarmImageList.ImageStream")));
            this.alarmImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.alarmImageList.Images.SetKeyName(0, "YELLOW");
            this.alarmImageList.Images.SetKeyName(1, "GREEN");
            this.alarmImageList.Images.SetKeyName(2, "RED");

            this.mainTimer.Interval = 2000;
            this.mainTimer.Tick += new System.EventHandler(this.mainTimer_Tick);

            this.selectionTimer.Interval = 50;
            this.selectionTimer.Tick += new System.EventHandler(this.selectionTimer_Tick);

            this.printNodeMoveToTopToolStripMenuItem.Name = "printNodeMoveToTopToolStripMenuItem";
            resources.ApplyResources(this.printNodeMoveToTopToolStripMenuItem, "printNodeMoveToTopToolStripMenuItem");
            this.printNodeMoveToTopToolStripMenuItem.Click += new System.EventHandler(this.printNodeMoveToTopToolStripMenuItem_Click);

            this.printNodeMoveUpMenuItem.Image = Properties.Resources.MoveUp_24;
            resources.ApplyResources(this.printNodeMoveUpMenuItem, "printNodeMoveUpMenuItem");
            this.printNodeMoveUpMenuItem.Name = "printNodeMoveUpMenuItem";
            this.printNodeMoveUpMenuItem.Click += new System.EventHandler(this.printNodeMoveUpMenuItem_Click);

            this.printNodeMoveDownMenuItem.Image = Properties.Resources.MoveDown_24;
            resources.ApplyResources(this.printNodeMoveDownMenuItem, "printNodeMoveDownMenuItem");
            this.printNodeMoveDownMenuItem.Name = "printNodeMoveDownMenuItem";
            this.printNodeMoveDownMenuItem.Click += new System.EventHandler(this.printNodeMoveDownMenuItem_Click);

            this.printNodeMoveToBottomToolStripMenuItem.Name = "printNodeMoveToBottomToolStripMenuItem";
            resources.ApplyResources(this.printNodeMoveToBottomToolStripMenuItem, "printNodeMoveToBottomToolStripMenuItem");
            this.printNodeMoveToBottomToolStripMenuItem.Click += new System.EventHandler(this.printNodeMoveToBottomToolStripMenuItem_Click);

            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");

            this.printNodeDeleteToolStripMenuItem.Image = Properties.Resources.button_cancel;
            resources.ApplyResources(this.printNodeDeleteToolStripMenuItem, "printNodeDeleteToolStripMenuItem");
            this.printNodeDeleteToolStripMenuItem.Name = "printNodeDeleteToolStripMenuItem";
            this.printNodeDeleteToolStripMenuItem.Click += new System.EventHandler(this.printNodeDeleteToolStripMenuItem_Click);

            this.printNodeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.printNodeMoveToTopToolStripMenuItem,
                this.printNodeMoveUpMenuItem,
                this.printNodeMoveDownMenuItem,
                this.printNodeMoveToBottomToolStripMenuItem,
                this.toolStripMenuItem1,
                this.printNodeDeleteToolStripMenuItem});
            this.printNodeContextMenu.Name = "blankAreaContextMenu";
            resources.ApplyResources(this.printNodeContextMenu, "printNodeContextMenu");
            this.printNodeContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.printNodeContextMenu_Opening);

            this.loopTabTimer.Interval = 1000;
            this.loopTabTimer.Tick += new System.EventHandler(this.loopTabTimer_Tick);

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutDockingTab);
            this.Controls.Add(this.printNodeCommandDock);
            this.Controls.Add(this.messageExplorerCommandDock);
            this.Controls.Add(this.mainToolStrip);
            this.MinimizeBox = false;
            this.Name = "PrintNodeMonitorListForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrintNodeMonitorListForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrintNodeMonitorListForm_FormClosed);
            this.Load += new System.EventHandler(this.PrintStationMonitorListForm_Load);
            this.Shown += new System.EventHandler(this.PrintNodeMonitorListForm_Shown);
            this.messageSplitContainer.Panel1.ResumeLayout(false);
            this.messageSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.messageSplitContainer)).EndInit();
            this.messageSplitContainer.ResumeLayout(false);
            this.messageListTableLayoutPanel.ResumeLayout(false);
            this.messagePreviewTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.previewPictureBox)).EndInit();
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printNodeCommandDock)).EndInit();
            this.printNodeCommandDock.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.printNodeDockingTab)).EndInit();
            this.printNodeDockingTab.ResumeLayout(false);
            this.printNodesTabPage.ResumeLayout(false);
            this.printNodeListTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.messageExplorerCommandDock)).EndInit();
            this.messageExplorerCommandDock.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.messageExplorerDockingTab)).EndInit();
            this.messageExplorerDockingTab.ResumeLayout(false);
            this.messageExplorerTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutDockingTab)).EndInit();
            this.layoutDockingTab.ResumeLayout(false);
            this.layoutDockingTabPage.ResumeLayout(false);
            this.layoutDockingTabPage.PerformLayout();
            this.printNodeContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Only the designer layout is built here. Data, dock layout and monitors are loaded in the
        /// Load handler.
        /// </summary>
        public PrintNodeMonitorListForm()
        {
            InitializeComponent();

            // The base class flag _rememberFormLocation is set after InitializeComponent.
            _rememberFormLocation = true;
        }

        public NorleRio.Orion.UI.LogOutForm.LogOutUserSelectEnum UserLogoutSelection
        {
            get
            {
                return _userLogoutSelection;
            }
        }

        /// <summary>
        /// InitializeData must run before InitializeUI, which reads _setting, the dictionaries and
        /// the saved font size.
        /// </summary>
        private void PrintStationMonitorListForm_Load(object sender, EventArgs e)
        {
            // Double buffering on the message list.
            GeneralUtility.SetControlDoubleBuffered(this.messageListView);

            InitializeData();
            InitializeUI();

            // Without print nodes that have real printers, the screen is closed right after the
            // warning.
            if (printNodesTreeView.Nodes.Count == 0)
            {
                GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("PNMLIST_WARNING_NOVALIDPRINTNODE"));
                this.Close();
            }
        }

        /// <summary>
        /// Polling starts only after the form is shown, so status models are not polled while the
        /// first layout is still being built.
        /// </summary>
        private void PrintNodeMonitorListForm_Shown(object sender, EventArgs e)
        {
            UpdateControlStatus();

            mainTimer.Enabled = true;

        }

        /// <summary>
        /// Any close request, including the logout button, comes here, and the user chooses between
        /// cancel, exit, logout and design mode.
        /// </summary>
        private void PrintNodeMonitorListForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this._userLogoutSelection = NorleRio.Orion.UI.LogOutForm.GetUserSelection(this);
            
            // Closing is cancelled unless the user chose Exit (and the exit check passes) or the
            // application is closing.
            e.Cancel = true;
            switch (this._userLogoutSelection)
            {
                case NorleRio.Orion.UI.LogOutForm.LogOutUserSelectEnum.Cancel:
                    break;
                case NorleRio.Orion.UI.LogOutForm.LogOutUserSelectEnum.Exit:
                    // CheckAndExitOrion decides whether exiting may go ahead. When it returns
                    // false the form stays open.
                    if (OperatorModeSetup.CheckAndExitOrion(this))
                    {
                         e.Cancel = false;
                    }
                    break;
                // After a new login the close stays cancelled, so the same form keeps running
                // under the new user.
                case NorleRio.Orion.UI.LogOutForm.LogOutUserSelectEnum.Logout:
                    // The user stays in the login dialog until a login succeeds. The form is never
                    // left without a user.
                    while (true)
                    {
                        if (this.UserLogin(ref this._userLogoutSelection))
                            break;
                    }
                    break;
                // Design mode lets the form close without further checks.
                case NorleRio.Orion.UI.LogOutForm.LogOutUserSelectEnum.DesignMode:
                    e.Cancel = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns true only when a user was picked in the login form, after storing that user as
        /// current and remembering the login id.
        /// </summary>
        private bool UserLogin(ref NorleRio.Orion.UI.LogOutForm.LogOutUserSelectEnum userSelection)
        {
            using (NorleRio.Orion.UI.UserLoginForm frm = new NorleRio.Orion.UI.UserLoginForm())
            {
                // Preselects the current user, or the last user who logged in when nobody is
                // logged in.
                UserModel selectedUser = NorleRio.Orion.Model.Host.User ?? Host.UserManagerInstance.GetUser(Host.Settings.LastLoginID);
                if (frm.SelectDataUI(this, selectedUser, false, true))
                {
                    UserModel user = frm.GetData() as UserModel;
                    Host.Settings.LastLoginID = user.LoginId;
                    Host.User = user;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs once, after FormClosing allowed the close. Everything that reads the tabs is saved
        /// before the tabs are cleared.
        /// </summary>
        private void PrintNodeMonitorListForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The loop state and font size are captured while the toolbar and tab panels still
            // exist.
            _setting.AutoLoopEnabled = loopTabToolStripButton.Checked;
            _setting.Save();

            #region Save settings
            Host.Settings.OpModePrintNodesMonitorFontSize = GetCurrentPanelFontSize();
            #endregion

            // Passing null saves to the default layout file, which is reopened at the next start.
            SaveMPNLayoutFile(null);                                                          // save last layout
            // The dock layout is saved before the layout tabs are torn down, because
            // SaveDockingLayout changes SelectedIndex on the docked panels.
            SaveDockingLayout();

            #region detach event handlers
            layoutDockingTab.TabPages.Clear();
            foreach (PrintNodeMonitor pnm in _monitorList.Values)
            {
                // Handlers are detached before Close, because Close sets InfoTab to null.
                DetachPrinterMonitorHandlers(pnm);
                pnm.Close();
            }
            _monitorList.Clear();


            // Status models are disposed only after every monitor has stopped listening to them.
            foreach (PrinterStatusModel printerStatus in _printerStatusList.Values)
            {
                printerStatus.Dispose();
            }
            _printerStatusList.Clear();
            #endregion
        }

        private void messageExplorerDockingTab_AutoHidingChanging(object sender, CancelEventArgs e)
        {
            // An auto-hidden dock keeps a minimum 200 px width so it can still slide out.
            messageExplorerCommandDock.MinimumSize = messageExplorerDockingTab.AutoHiding ? new Size(200, 0) : new Size(0, 0);
        }

        private void printNodeDockingTab_AutoHidingChanging(object sender, CancelEventArgs e)
        {
            printNodeCommandDock.MinimumSize = printNodeDockingTab.AutoHiding ? new Size(200, 0) : new Size(0, 0);
        }

        /// <summary>
        /// Every 2 s the tick asks for a background status pass. Ticks that arrive during a pass
        /// are dropped.
        /// </summary>
        private void mainTimer_Tick(object sender, EventArgs e)
        {
            UpdatePrinterStatusData();
        }

        private void UpdatePrinterStatusData()
        {
            // The flag blocks new ticks from overlapping the 2 s status pass. RunWorkerCompleted
            // clears it.
            if (_isUpdateStatusRunning) return;
            _isUpdateStatusRunning = true;

            // The worker is created on first use and reused for every later pass.
            if (_updateStatusBackgroundWorker == null)
            {
                _updateStatusBackgroundWorker = new System.ComponentModel.BackgroundWorker();
                _updateStatusBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(_updateStatusBackgroundWorker_DoWork);
                _updateStatusBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_updateStatusBackgroundWorker_RunWorkerCompleted);
            }

            // IsBusy guards a second time, in case the completion flag and the worker state
            // differ.
            if (!_updateStatusBackgroundWorker.IsBusy)
            {
                _updateStatusBackgroundWorker.RunWorkerAsync();
            }
        }

        private bool _isUpdateStatusRunning = false;

        System.ComponentModel.BackgroundWorker _updateStatusBackgroundWorker = null;

        /// <summary>
        /// Runs whether the pass succeeded or threw, so a failing pass does not stop later polling.
        /// </summary>
        private void _updateStatusBackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            _isUpdateStatusRunning = false;
        }

        /// <summary>
        /// Runs on a pool thread. Models raise their events there, which is why the chart handler
        /// re-posts to the UI thread.
        /// </summary>
        private void _updateStatusBackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Work runs on a copy of the status list taken under the lock, so layout changes do
            // not disturb the enumeration.
            List<PrinterStatusModel> statusList = GetPrinterStatusList();
            foreach (PrinterStatusModel status in statusList)
            {
                status.CheckAndUpdateStatus();
            }
        }

        #endregion

        #region Printer status list

        /// <summary>
        /// One context menu shared by the headers of all nodes. Handlers find the node through the
        /// menu's SourceControl.
        /// </summary>
        private ContextMenuStrip printNodeContextMenu;
        private ToolStripMenuItem printNodeMoveToTopToolStripMenuItem;
        private ToolStripMenuItem printNodeMoveUpMenuItem;
        private ToolStripMenuItem printNodeMoveDownMenuItem;
        private ToolStripMenuItem printNodeMoveToBottomToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem printNodeDeleteToolStripMenuItem;

        /// <summary>
        /// The path is menu item, owning menu, source control, info tab, monitor. Null is returned
        /// when any step is missing, for example when the menu was opened over another control.
        /// </summary>
        private PrintNodeMonitor GetPrintNodeFromContextMenuItem(ToolStripItem menuItem)
        {
            if (menuItem != null)
            {
                ContextMenuStrip contextMenu = menuItem.Owner as ContextMenuStrip;
                if (contextMenu != null)
                {
                    C1.Win.C1Command.C1DockingTab infoTab = contextMenu.SourceControl as C1.Win.C1Command.C1DockingTab;
                    if (infoTab != null)
                    {
                        return GetPrintNodeMonitor(infoTab);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Enables the move commands for the node the menu was opened over. When no node matches,
        /// the item states stay as they were.
        /// </summary>
        private void printNodeContextMenu_Opening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip contextMenu = sender as ContextMenuStrip;
            if (contextMenu != null)
            {
                PrintNodeMonitor pnm = GetPrintNodeMonitor(contextMenu.SourceControl as C1.Win.C1Command.C1DockingTab);
                if (pnm != null)
                {
                    List<PrintNodeMonitor> monitorList = GetOrderedPrintNodeMonitors(pnm);
                    int index = monitorList.IndexOf(pnm);

                    // Move commands are enabled by position. Top and up need index above 0; bottom
                    // and down need index below the last.
                    printNodeMoveToTopToolStripMenuItem.Enabled = (index > 0);
                    printNodeMoveUpMenuItem.Enabled             = (index > 0);
                    printNodeMoveDownMenuItem.Enabled           = (index < monitorList.Count - 1);
                    printNodeMoveToBottomToolStripMenuItem.Enabled = (index < monitorList.Count - 1);
                }
            }
        }

        /// <summary>
        /// ChangePrintNodeIndex ignores the request when the node is already first.
        /// </summary>
        private void printNodeMoveToTopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintNodeMonitor pnm = GetPrintNodeFromContextMenuItem(sender as ToolStripItem);
            if (pnm != null)
            {
                ChangePrintNodeIndex(pnm, 0);
            }
        }

        /// <summary>
        /// The bottom index is the last position in this tab's list.
        /// </summary>
        private void printNodeMoveToBottomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintNodeMonitor pnm = GetPrintNodeFromContextMenuItem(sender as ToolStripItem);
            if (pnm != null)
            {
                List<PrintNodeMonitor> monitorList = GetOrderedPrintNodeMonitors(pnm);
                ChangePrintNodeIndex(pnm, monitorList.Count - 1);
            }

        }

        private void printNodeMoveUpMenuItem_Click(object sender, EventArgs e)
        {
            PrintNodeMonitor pnm = GetPrintNodeFromContextMenuItem(sender as ToolStripItem);
            if (pnm != null)
            {
                List<PrintNodeMonitor> monitorList = GetOrderedPrintNodeMonitors(pnm);
                int index = monitorList.IndexOf(pnm);

                if (index > 0)
                {
                    ChangePrintNodeIndex(pnm, index - 1);
                }
            }
        }

        private void printNodeMoveDownMenuItem_Click(object sender, EventArgs e)
        {
            PrintNodeMonitor pnm = GetPrintNodeFromContextMenuItem(sender as ToolStripItem);
            if (pnm != null)
            {
                List<PrintNodeMonitor> monitorList = GetOrderedPrintNodeMonitors(pnm);
                int index = monitorList.IndexOf(pnm);

                if (index < monitorList.Count - 1)
                {
                    ChangePrintNodeIndex(pnm, index + 1);
                }
            }
        }

        /// <summary>
        /// Deletes after a confirmation prompt. Any exception from the deletion is shown as an
        /// error message.
        /// </summary>
        private void printNodeDeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintNodeMonitor pnm = GetPrintNodeFromContextMenuItem(sender as ToolStripItem);
            try
            {
                DeletePrintNode(pnm, true);
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ex.Message);
            }
        }

        /// <summary>
        /// Asks a yes or no question that includes the node name, and returns true on yes.
        /// </summary>
        private bool ConfirmOnPrintNodeDeletion(PrintNodeMonitor pnm)
        {
            string prompt = ThisUtils.GetResourceString("PNMLIST_PROMPT_DELETEITEM", new object[]{pnm.PrintNode.Name});
            return GeneralUtility.YesToPrompt(this, prompt, true);
        }

        /// <summary>
        /// Returns false for a null monitor or a declined prompt. Otherwise the node leaves every
        /// list, its controls are removed, unused status models are disposed and the default layout
        /// file is rewritten.
        /// </summary>
        private bool DeletePrintNode(PrintNodeMonitor pnm, bool prompt)
        {
            if (pnm == null) return false;

            if (prompt)
            {
                if (!ConfirmOnPrintNodeDeletion(pnm)) return false;
            }

            List<PrintNodeMonitor> monitorList = GetOrderedPrintNodeMonitors(pnm);
            // The ordered list is the tab panel's Tag, so removing the monitor here also removes
            // it from the saved layout.
            monitorList.Remove(pnm);

            // The monitor leaves both the tab's ordered list and the global map before Close.
            // Later status cleanup must not see it.
            _monitorList.Remove(pnm.PrintNode);
            
            pnm.Close();

            C1.Win.C1Command.C1DockingTabPage tabPage = GetPrintNodeMonitorTabPage(pnm);

            // Controls[0] is the scroll panel created in CreatePrintNodeMonitorsTabPage.
            tabPage.Controls[0].Controls.Remove(pnm.ContainerPanel);

            // Status models for printers no longer shown by any node are disposed. Printers still
            // used by another node keep theirs.
            RemoveNotInUsePrinterStatusData();

            // The default layout file always reflects the remaining nodes.
            SaveMPNLayoutFile(null);

            UpdateControlStatus();

            return true;
        }

        /// <summary>
        /// Example: nodes N1 with P1 and P2 and N2 with P2 and P3; after N1 is deleted the valid
        /// set is P2 and P3. P1's model is removed and disposed, P2's stays.
        /// </summary>
        private void RemoveNotInUsePrinterStatusData()
        {
            List<PrinterModel> validPrinterList = new List<PrinterModel>();

            foreach (PrintNodeMonitor pnm in _monitorList.Values)
            {
                foreach (PrinterModel printer in pnm.PrintNode.GetNonVirtualPrinters())
                {
                    if (!validPrinterList.Contains(printer)) validPrinterList.Add(printer);
                }
            }

            // The lock keeps the background status pass from enumerating the dictionary while
            // entries are removed. The keys are copied first because the dictionary changes inside
            // the loop.
            lock (_printerStatusList)
            {
                List<PrinterModel> printerList = new List<PrinterModel>();
                printerList.AddRange(_printerStatusList.Keys);

                PrinterStatusModel printerStatus;
                foreach (PrinterModel printer in printerList)
                {
                    if (!validPrinterList.Contains(printer))
                    {
                        printerStatus = _printerStatusList[printer];
                        _printerStatusList.Remove(printer);
                        printerStatus.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Used after a tab closes. Every monitor on it leaves the global map and is closed, the
        /// tab's list and panel are emptied, and orphaned status models are disposed.
        /// </summary>
        private void ClearPrintNodeMonitorsInTabPage(C1.Win.C1Command.C1DockingTabPage tabPage)
        {
            List<PrintNodeMonitor> monitorList = GetOrderedPrintNodeMonitors(tabPage);
            foreach (PrintNodeMonitor monitor in monitorList)
            {
                _monitorList.Remove(monitor.PrintNode);
                monitor.Close();
            }
            monitorList.Clear();
            tabPage.Controls[0].Controls.Clear();
            RemoveNotInUsePrinterStatusData();
        }

        /// <summary>
        /// Example: the list A, B, C, and C moves to 0. Removing C gives A, B, and inserting at 0
        /// gives C, A, B. The panel is then rebuilt and the layout saved.
        /// </summary>
        private void ChangePrintNodeIndex(PrintNodeMonitor pnm, int newIndex)
        {
            List<PrintNodeMonitor> monitorList = GetOrderedPrintNodeMonitors(pnm);

            int oldIndex = monitorList.IndexOf(pnm);

            // Out-of-range targets and moves to the same index are ignored.
            if (oldIndex >= 0 && oldIndex != newIndex && newIndex >= 0 && newIndex < monitorList.Count)
            {
                // The target index refers to the list after removal, which lets a move down by one
                // work. Example: A at 0 moves to 1 and gives B, A, C.
                monitorList.Remove(pnm);
                monitorList.Insert(newIndex, pnm);

                C1.Win.C1Command.C1DockingTabPage tabPage = GetPrintNodeMonitorTabPage(pnm);
                ReOrderPrintNodeMonitors(tabPage, true);
            }

        }

        /// <summary>
        /// Rebuilds the tab's scroll panel from its ordered list and moves focus to a node. Passing
        /// saveLayout true rewrites the default layout file.
        /// </summary>
        private void ReOrderPrintNodeMonitors(C1.Win.C1Command.C1DockingTabPage tabPage, bool saveLayout)
        {
            Control panel = tabPage.Controls[0];

            List<PrintNodeMonitor> monitorList = panel.Tag as List<PrintNodeMonitor>;
            // An empty tab keeps its panel as it is.
            if (monitorList.Count == 0) return;


            // The active monitor is looked up across all tabs. Only when none is active does the
            // first monitor of this tab get focus.
            PrintNodeMonitor pnm = GetActivatedPrintNodeMonitor();

            panel.SuspendLayout();
            panel.Controls.Clear();

            // Adding in reverse gives the first list entry the highest z-order index. With
            // DockStyle.Top that entry is docked first, so it appears at the top.
            for (int i = monitorList.Count - 1; i >= 0; i--)
            {
                panel.Controls.Add(monitorList[i].ContainerPanel);
                // Visible is set again because a monitor can be re-added after being removed from
                // the panel.
                monitorList[i].ContainerPanel.Visible = true;
            }

            if (pnm == null)
            {
                pnm = monitorList[0];
            }
            // Focusing the info page raises the activation chain. The combo box and active printer
            // follow the chosen node.
            if (pnm != null) pnm.InfoTab.TabPages[0].Focus();
            
            panel.ResumeLayout(false);
            panel.PerformLayout();

            // Loading a layout passes false, so opening a file does not rewrite the default layout
            // while it is still being built.
            if (saveLayout) SaveMPNLayoutFile(null);
        }
        #endregion

        #region Layout declarations and handling

        private void layoutListToolStripComboBox_TextChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        /// <summary>
        /// An empty name gives an empty path. File.Exists then returns false, so opening an unnamed
        /// layout reports it as not found.
        /// </summary>
        private string GetMNPLayoutFileFullPathName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                return Host.PrintNodeStorageAgentInstance.GetMPNLayoutDefinitionFile(name);
            }
            return string.Empty;
        }

        /// <summary>
        /// Opens the named layout. When the file is missing, the name is removed from the list
        /// after the error.
        /// </summary>
        private void openLayoutToolStripButton_Click(object sender, EventArgs e)
        {
            string printStation = layoutListToolStripComboBox.Text.Trim();
            string file = GetMNPLayoutFileFullPathName(printStation);

            if (!File.Exists(file))
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("PNMLIST_ERROR_LISTFILENOTFOUND", new object[]{printStation}));
                layoutListToolStripComboBox.Items.Remove(printStation);
            }
            else
            {
                OpenMPNLayout(file);
            }

        }

        /// <summary>
        /// Saves the current tabs under the typed name, asking first before overwriting. A new name
        /// is added to the sorted list.
        /// </summary>
        private void saveLayoutToolStripButton_Click(object sender, EventArgs e)
        {
            string printStation = layoutListToolStripComboBox.Text.Trim();
            string file = GetMNPLayoutFileFullPathName(printStation);

            if (File.Exists(file))
            {
                if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PNMLIST_PROMPT_OVERWRITELISTFILE", new object[]{printStation}), true)) return;
            }

            SaveMPNLayoutFile(file);

            if (!layoutListToolStripComboBox.Items.Contains(printStation))
            {
                layoutListToolStripComboBox.Items.Add(printStation);
            }
        }

        /// <summary>
        /// Deletes only files that exist and only after confirmation. The name leaves the list
        /// whatever TryDeleteFile returns.
        /// </summary>
        private void deleteLayoutToolStripButton_Click(object sender, EventArgs e)
        {
            string printStation = layoutListToolStripComboBox.Text.Trim();
            string file = GetMNPLayoutFileFullPathName(printStation);

            if (File.Exists(file))
            {
                if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PNMLIST_PROMPT_DELETEELISTFILE", new object[]{printStation}), true))
                {
                    FileIOUtility.TryDeleteFile(file);
                    layoutListToolStripComboBox.Items.Remove(printStation);
                }
            }
        }
        #endregion

        private ToolStripButton newTabToolStripButton;
        private ToolStripButton deleteTabToolStripButton;
        private ToolStripSeparator tabToolStripSeparator;

        /// <summary>
        /// The new tab gets the first free default name and is inserted right after the selected
        /// tab.
        /// </summary>
        private void newTabToolStripButton_Click(object sender, EventArgs e)
        {
            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PNMLIST_PROMPT_NEWTAB"), false))
            {
                CreateDefaultLayoutTab();
            }
        }

        private void deleteTabToolStripButton_Click(object sender, EventArgs e)
        {
            C1.Win.C1Command.C1DockingTabPage tabPage = layoutDockingTab.SelectedTab;
            if (tabPage != null)
            {
                layoutDockingTab.Close(tabPage);
                UpdateControlStatus();
            }
        }

        /// <summary>
        /// Checks every printer on every tab, not only on the visible one.
        /// </summary>
        private void selectAllPrintersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (PrintNodeMonitor pnm in _monitorList.Values)
            {
                pnm.CheckAllPrinterMonitors();
            }
        }

        /// <summary>
        /// Checks the printers on the selected tab and unchecks those on all other tabs.
        /// </summary>
        private void selectPagePrintersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (C1.Win.C1Command.C1DockingTabPage tabPage in layoutDockingTab.TabPages)
            {
                List<PrintNodeMonitor> pnmList = GetOrderedPrintNodeMonitors(tabPage);
                foreach (PrintNodeMonitor pnm in pnmList)
                {
                    if (tabPage.IsSelected)
                        pnm.CheckAllPrinterMonitors();
                    else
                        pnm.CheckNonePrinterMonitors();
                }
            }
        }

        private void selectNonePrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (PrintNodeMonitor pnm in _monitorList.Values)
            {
                pnm.CheckNonePrinterMonitors();
            }
        }

        /// <summary>
        /// Commands go to the de-duplicated models of the checked printers, after one confirmation
        /// for the whole set.
        /// </summary>
        private void startPrintToolStripButton_Click(object sender, EventArgs e)
        {
            List<PrinterStatusModel> printerStatusList = GetCheckedPrinterStatus();
            if (printerStatusList.Count == 0) return;

            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PNMLIST_PROMPT_STARTPRINTING"), true))
            {
                foreach (PrinterStatusModel printerStatus in printerStatusList)
                {
                    printerStatus.StartStopPrinting(true);
                }
            }
        }

        private void stopPrintToolStripButton_Click(object sender, EventArgs e)
        {
            List<PrinterStatusModel> printerStatusList = GetCheckedPrinterStatus();
            if (printerStatusList.Count == 0) return;

            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PNMLIST_PROMPT_STOPPRINTING"), true))
            {
                foreach (PrinterStatusModel printerStatus in printerStatusList)
                {
                    printerStatus.StartStopPrinting(false);
                }
            }
        }

        /// <summary>
        /// Same pattern as start and stop: no action without checked printers, one prompt, then one
        /// call per model.
        /// </summary>
        private void syncDateTimeToolStripButton_Click(object sender, EventArgs e)
        {
            List<PrinterStatusModel> printerStatusList = GetCheckedPrinterStatus();
            if (printerStatusList.Count == 0) return;

            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PNMLIST_PROMPT_SYNCTIME"), true))
            {
                foreach (PrinterStatusModel printerStatus in printerStatusList)
                {
                    printerStatus.SyncTime();
                }
            }
        }

        /// <summary>
        /// The auto data dialog yields the text and the flush choice. After confirmation, tasks are
        /// generated for the checked printers and shown in a task monitor.
        /// </summary>
        private void autoDataToolStripButton_Click(object sender, EventArgs e)
        {

            List<PrinterStatusModel> printerStatusList = GetCheckedPrinterStatus();
            if (printerStatusList.Count == 0) return;

            List<PrinterModel> printers = new List<PrinterModel>();
            foreach (PrinterStatusModel printerStatus in printerStatusList)
            {
                printers.Add(printerStatus.Printer);
            }

            string prompt;
            bool autoFlushPartDone = false;
            using (PrinterAutoDataForm f = new PrinterAutoDataForm())
            {
                f.Font = new Font(Font.FontFamily, 11);
                if (f.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                prompt = f.GetData(out autoFlushPartDone);
            }

            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PNMLIST_PROMPT_SENDAUTODATA", new object[]{prompt}), true))
            {
                using (PrinterTasksMonitorForm monitorForm = new PrinterTasksMonitorForm())
                {
                    // A null task list, or a failed Initialize, skips the monitor window. The form
                    // is closed in either case.
                    IList<PrinterConnectionModel.PrinterTaskItem> taskItems = PrinterTasksGenerator.GenerateSendAutoDataPrinterTasks(printers, prompt, autoFlushPartDone, monitorForm);

                    if (taskItems != null && monitorForm.Initialize(ThisUtils.GetResourceString("PNMLIST_TITLE_SENDAUTODATA"), taskItems, true))
                    {
                        monitorForm.ShowUI(this);
                    }

                    monitorForm.Close();
                }
            }
        }

        private void setOpModetoolStripButton_Click(object sender, EventArgs e)
        {

            List<PrinterStatusModel> printerStatusList = GetCheckedPrinterStatus();
            if (printerStatusList.Count == 0) return;

            // Prod is only the preselected value shown in the dialog.
            PrinterOperatorModeEnum opMode = PrinterOperatorModeEnum.Prod;
            using (SelectPrinterOperatorModeForm f = new SelectPrinterOperatorModeForm())
            {
                List<PrinterModel> printerList = new List<PrinterModel>();
                foreach (PrinterStatusModel printerStatus in printerStatusList)
                {
                    printerList.Add(printerStatus.Printer);
                }

                f.Font = new Font(f.Font.FontFamily, 10);
                f.SetData(opMode);

                if (f.SelectDataUI(this, printerList))
                {
                    opMode = (PrinterOperatorModeEnum)f.GetData();
                }
                else
                {
                    // -1 is not a defined mode. It marks a cancelled dialog so no prompt is shown.
                    opMode = (PrinterOperatorModeEnum)(-1);
                }
            }

            if (opMode != (PrinterOperatorModeEnum)(-1))
            {
                string feedback = ThisUtils.GetResourceString("PNMLIST_PROMPT_SETOPMODE",
                                                              new object[] { PrinterStatusModel.GetOperatorModeStatusString(opMode) });
                if (GeneralUtility.YesToPrompt(this, feedback, true))
                {
                    foreach (PrinterStatusModel printerStatus in printerStatusList)
                    {
                        printerStatus.SetPrinterOpMode(opMode);
                    }
                }
            }
        }

        /// <summary>
        /// The form is disabled with a wait cursor while the online printer list and every status
        /// model are refreshed. The finally block restores both even after an error.
        /// </summary>
        private void refreshToolStripButton_Click(object sender, EventArgs e)
        {
            Enabled = false;
            Cursor = Cursors.WaitCursor;

            try
            {
                Host.PrinterManagerInstance.GetOnlinePrintersList(true);

                // Uses a snapshot taken under the lock, like the background pass.
                List<PrinterStatusModel> printerStatusList = GetPrinterStatusList();
                foreach (PrinterStatusModel printerStatus in printerStatusList)
                {
                    printerStatus.Refresh();
                }
            }
            catch (Exception ex)
            {
                // Exceptions with an empty message are treated as already reported.
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }
            }
            finally
            {
                Enabled = true;
                Cursor = Cursors.Default;
            }

        }

        private bool IsCurrentShowingProductionRate()
        {
            bool showProdRate = _setting.ShowProductionRate;
            if (_monitorList.Count > 0)
            {
                foreach (PrintNodeMonitor pnm in _monitorList.Values)
                {
                    showProdRate = (pnm.ChartPanel != null);
                    // The first existing monitor decides, because all monitors in a layout are
                    // built the same way. With no monitors, the saved setting is used.
                    break;
                }
            }
            return showProdRate;
        }

        /// <summary>
        /// Settings take effect as follows: the loop interval applies at once, while the production
        /// rate choice applies only to monitors created afterwards.
        /// </summary>
        private void settingsToolStripButton_Click(object sender, EventArgs e)
        {
            using (PrintNodeMonitorListSettingForm f = new PrintNodeMonitorListSettingForm())
            {
                bool currentShowingProdRate = IsCurrentShowingProductionRate();
                f.SetData(_setting, currentShowingProdRate);

                if (f.ShowDialog(this) == DialogResult.OK)
                {
                    f.GetData(_setting);
                    _setting.Save();

                    loopTabTimer.Interval = _setting.AutoLoopInterval;
                }
            }
        }

        /// <summary>
        /// Closing runs FormClosing, which shows the logout dialog.
        /// </summary>
        private void logoutToolStripButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void zoomInToolStripButton_Click(object sender, EventArgs e)
        {
            // Each zoom step multiplies the size by 1.1, rounded to one decimal. Example: 10
            // becomes 11, then 12.1.
            float fontSize = (float)Math.Round(GetCurrentPanelFontSize() * 1.1f, 1);
            ScaleMonitorWindowSize(fontSize);
        }

        /// <summary>
        /// Example near the limit: 4.2 / 1.1 = 3.818, rounded to 3.8, is below 4. Nothing is
        /// scaled, the minimum becomes 4.2, and zoom-out is disabled.
        /// </summary>
        private void zoomOutToolStripButton_Click(object sender, EventArgs e)
        {
            // Zoom-out divides by 1.1. Example: 11 becomes 10.
            float fontSize = (float)Math.Round(GetCurrentPanelFontSize() / 1.1f, 1);
            ScaleMonitorWindowSize(fontSize);
        }

        private void zoomOriginalToolStripButton_Click(object sender, EventArgs e)
        {
            // Zero selects the form's own font size.
            ScaleMonitorWindowSize(0);
        }

        private void printNodesTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            UpdateControlStatus();
        }
        private void printNodesTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {

        }

        /// <summary>
        /// Only root nodes carry a PrintNodeModel in Tag, so a double-click on a substrate, printer
        /// or head node does nothing here.
        /// </summary>
        private void printNodesTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node != null)
            {
                PrintNodeModel item = e.Node.Tag as PrintNodeModel;

                if (item != null && !_monitorList.ContainsKey(item))
                {
                    addPrintNodeButton.PerformClick();
                }
            }
        }

        /// <summary>
        /// Adds the selected print node to the selected tab. A node picked at any tree level maps
        /// to its root print node.
        /// </summary>
        private void addPrintNodeButton_Click(object sender, EventArgs e)
        {
            PrintNodeModel item = GetSelectedPrintNode();
            if (item == null) return;

            C1.Win.C1Command.C1DockingTabPage tabPage = layoutDockingTab.SelectedTab;
            // -1 appends at the end. When the active monitor is on this tab, the new node goes
            // right after it instead.
            int preIndex = -1;

            PrintNodeMonitor pnm = GetActivatedPrintNodeMonitor();
            if (pnm != null && GetPrintNodeMonitorTabPage(pnm) == tabPage)
            {
                List<PrintNodeMonitor> monitorList = GetOrderedPrintNodeMonitors(tabPage);
                preIndex = monitorList.IndexOf(pnm);
            }

            // Returns null without any change when the node is already shown on any tab.
            CreatePrintNodeMonitor(tabPage, item, preIndex);
            ReOrderPrintNodeMonitors(tabPage, true);

            if (_monitorList.ContainsKey(item))
            {
                // The first printer of the added node becomes the active one.
                _monitorList[item].PrinterMonitors[0].MonitorActivated = true;
            }

            // New monitors are created at the original size and are scaled to match the current
            // zoom.
            ScaleMonitorWindowSize(_lastUsedMonitorFontSize);
        }

        /// <summary>
        /// Fills the tree with the print nodes that have at least one non-virtual printer, skipping
        /// nulls, and selects the first one. Errors are shown, and EndUpdate always runs.
        /// </summary>
        private void LoadPrintNodeList()
        {
            try
            {
                printNodesTreeView.BeginUpdate();

                foreach (PrintNodeModel node in Host.PrintNodeManagerInstance.PrintNodes)
                {
                    if (node != null)
                    {
                        if (node.GetNonVirtualPrinters().Count > 0)
                        {
                            AddPrintNodeItem(node);
                        }
                    }
                }

                if (printNodesTreeView.Nodes.Count > 0)
                {
                    printNodesTreeView.SelectedNode = printNodesTreeView.Nodes[0];
                }
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ex.Message);
            }
            finally
            {
                printNodesTreeView.EndUpdate();
            }
        }

        private PrintNodeModel GetPrintNodeFromTreeNode(TreeNode nd)
        {
            // Any tree node maps to its root print node, so a selected printer or head still picks
            // the node.
            if (nd != null)
            {
                while (nd.Parent != null) nd = nd.Parent;
                return nd.Tag as PrintNodeModel;
            }
            return null;
        }

        private PrintNodeModel GetSelectedPrintNode()
        {
            return GetPrintNodeFromTreeNode(printNodesTreeView.SelectedNode);
        }

        /// <summary>
        /// The tree node key is the print node id, and its position comes from the manager's order.
        /// </summary>
        private void AddPrintNodeItem(PrintNodeModel item)
        {
            if (item == null) throw new ArgumentNullException("item");

            // The tree follows the manager's order for print nodes.
            int index = Host.PrintNodeManagerInstance.GetItemIndex(item.Id);
            TreeNode node = printNodesTreeView.Nodes.Insert(index, item.Id, item.Name);
            node.ImageKey = "PrintNode";
            node.SelectedImageKey = node.ImageKey;
            GeneratePrintNodeNode(node, item);
            node.Expand();
        }

        /// <summary>
        /// Builds the tree levels under the node: substrate, then printer, then printhead. Example:
        /// heads h1 and h2 on P1, h3 on P2 and h4 on P1 give P1 with h1 and h2, P2 with h3, and a
        /// second P1 node with h4.
        /// </summary>
        private void GeneratePrintNodeNode(TreeNode printNodeNode, PrintNodeModel printNode)
        {
            printNodeNode.Tag = printNode;
            printNodeNode.Text = printNode.Name;

            #region create substrate node and sub-nodes

            // create node based on model
            printNodeNode.Nodes.Clear();

            TreeNode substrateNode;
            TreeNode printerNode;
            TreeNode printheadNode;
            foreach (SubstrateModel substrate in printNode.Substrates)
            {
                substrateNode = printNodeNode.Nodes.Add(substrate.Id, substrate.Name);
                substrateNode.Tag = substrate;
                substrateNode.ImageKey = "Substrate";
                substrateNode.SelectedImageKey = substrateNode.ImageKey;

                printerNode = null;     // make sure we add printer node everytime
                foreach (PrintheadModel printhead in substrate.Printheads)
                {
                    // Consecutive printheads of one printer share a printer node. A new node
                    // starts whenever the printer changes.
                    if (printerNode == null || printerNode.Tag != printhead.Printer)
                    {
                        printerNode = substrateNode.Nodes.Add(printhead.Printer.DisplayInfoName);
                        printerNode.Tag = printhead.Printer;
                        printerNode.ImageKey = "Printer";
                        printerNode.SelectedImageKey = printerNode.ImageKey;
                    }

                    printheadNode = printerNode.Nodes.Add(printhead.LongPrettyName);
                    printheadNode.Tag = printhead;
                    printheadNode.ImageKey = "Printhead";
                    printheadNode.SelectedImageKey = printheadNode.ImageKey;
                }
            }
            #endregion
        }

        /// <summary>
        /// Closing a tab asks for confirmation only when the tab holds monitors; empty tabs close
        /// at once.
        /// </summary>
        private void layoutDockingTab_TabPageClosing(object sender, C1.Win.C1Command.TabPageCancelEventArgs e)
        {
            List<PrintNodeMonitor> monitorList = GetOrderedPrintNodeMonitors(e.TabPage);
            if (monitorList != null && monitorList.Count > 0)
            {
                if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PNMLIST_PROMPT_CLOSETABPAGE", new object[] { e.TabPage.Text }), true))
                {
                    e.Cancel = true;
                }
            }
        }


        private void layoutDockingTab_TabPageClosed(object sender, C1.Win.C1Command.TabPageEventArgs e)
        {
            ClearPrintNodeMonitorsInTabPage(e.TabPage);

            // At least one tab always exists. Closing the last tab creates a default one.
            if (layoutDockingTab.TabPages.Count == 0)
            {
                CreateDefaultLayoutTab();
            }
            else
            {
                UpdateControlStatus();
            }
            SaveMPNLayoutFile(null);
        }

        /// <summary>
        /// Returns the Y just below the last monitor whose midpoint is above the point, plus one.
        /// Example: monitors spanning 0 to 100 and 100 to 250, point Y 120: the first midpoint 50
        /// is passed, so posY is 100; 120 is below 175, so the loop stops and 101 is returned.
        /// </summary>
        private int GetInsertPosition(Point clientPoint)
        {
            int posY = 0;

            C1.Win.C1Command.C1DockingTabPage tabPage = layoutDockingTab.SelectedTab;
            List<PrintNodeMonitor> monitorList = GetOrderedPrintNodeMonitors(tabPage);

            for (int i = 0; i < monitorList.Count; i++)
            {
                Rectangle rect = monitorList[i].ContainerPanel.Bounds;
                // The insertion point is above the first monitor whose midpoint lies below the
                // cursor.
                if (clientPoint.Y < (rect.Top + rect.Bottom) / 2)
                {
                    break;
                }
                if (rect.Bottom > 0)
                {
                    posY = rect.Bottom;
                }
            }

            return posY + 1;
        }

        /// <summary>
        /// Shows a copy cursor and draws a red line across the panel at the cursor height, after a
        /// repaint that erases the previous line.
        /// </summary>
        private void layoutPanel_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;

            Control panel = sender as Control;
            if (panel != null)
            {
                layoutPanel.Invalidate();
                layoutPanel.Refresh();
                using (Graphics graphics = panel.CreateGraphics())
                {
                    Rectangle rect = panel.Bounds;
                    Point clientPoint = panel.PointToClient(new Point(e.X, e.Y));

                    int posY = GetInsertPosition(clientPoint);

                    graphics.DrawLine(Pens.Red, rect.Left, clientPoint.Y, rect.Right, clientPoint.Y);
                }
            }
        }

        private void layoutPanel_DragDrop(object sender, DragEventArgs e)
        {

        }

        #region Message Explorer

        /// <summary>
        /// Selecting a node reloads its message list with the first message selected.
        /// </summary>
        private void printNodeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            PrintNodeModel printNode = printNodeComboBox.SelectedItem as PrintNodeModel;
            if (printNode != null)
            {
                LoadMessageList(printNode, 0);
            }

            UpdateControlStatus();
        }

        /// <summary>
        /// One-shot: the timer disables itself, then builds the previews for the current selection.
        /// </summary>
        private void selectionTimer_Tick(object sender, EventArgs e)
        {
            selectionTimer.Enabled = false;
            RetrieveMessageFilePreviewBitmaps();
        }
        /// <summary>
        /// A double-click sends the selected messages through the same path as the send button.
        /// </summary>
        private void messageListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (messageListView.SelectedItems.Count > 0)
            {
                sendMessageToPrinterButton.PerformClick();
            }
        }

        private void messageListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (messageListView.SelectedItems.Count > 0)
            {
                // Toggling restarts the 50 ms timer. A burst of selection changes produces only
                // one preview extraction.
                selectionTimer.Enabled = false;
                selectionTimer.Enabled = true;
            }
        }

        /// <summary>
        /// The item most recently selected, or null after a deselection; read by
        /// RetrieveMessageFilePreviewBitmaps.
        /// </summary>
        private ListViewItem _lastMessageSelectionChangedItem = null;
        private void messageListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // The item most recently selected is remembered, so the preview follows the latest
            // click rather than the first selected item.
            if (e.IsSelected) _lastMessageSelectionChangedItem = e.Item;
            else              _lastMessageSelectionChangedItem = null;
        }

        private void messageListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The Tag keeps the last sort column as a 1-based index. A positive value sorts
            // ascending, a negative value descending, and a null Tag means no sort yet. Example:
            // clicking column 2 twice stores 3, then -3.
            int lastSortColumnIndex = (messageListView.Tag == null ? int.MaxValue : (int)messageListView.Tag);

            int col = -1;
            if (e != null)
            {
                col = e.Column + 1;       // positive index for non-descending order; negative index for descending order
                if (lastSortColumnIndex == col || lastSortColumnIndex == -col) lastSortColumnIndex = -lastSortColumnIndex;
                else                                                           lastSortColumnIndex = col;
                messageListView.Tag = lastSortColumnIndex;
            }

            // With a null event argument, the stored sort is re-applied unchanged.
            col = Math.Abs(lastSortColumnIndex);

            // Only a column within range sets a sorter. The comparer receives the column as a
            // 0-based index.
            if (col >= 1 && col <= messageListView.Columns.Count)
            {
                bool ascending = lastSortColumnIndex > 0;
                messageListView.ListViewItemSorter = new MessageListViewItemComparer(col-1, ascending);
                User32Api.SetListViewSortOrder(messageListView, col-1, (ascending ? SortOrder.Ascending : SortOrder.Descending));
            }
        }

        private void messageListView_SizeChanged(object sender, EventArgs e)
        {
            if (sender == messageListView)
            {
                // The first column takes whatever width the other columns leave, but never less
                // than 50 px.
                int otherColumnsWidth = messageListView.ClientSize.Width;
                for (int i = 1; i < messageListView.Columns.Count; i++) otherColumnsWidth -= messageListView.Columns[i].Width;
                if (otherColumnsWidth < 50) otherColumnsWidth = 50;
                messageListView.Columns[0].Width = otherColumnsWidth;
            }
        }

        /// <summary>
        /// Shows the preview bitmap of the chosen substrate. Any failure to read the file leaves
        /// the picture empty.
        /// </summary>
        private void substrateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearPreviewImage();

            try
            {
                if (substrateComboBox.SelectedIndex >= 0)
                {
                    MessagePreviewData pd = substrateComboBox.Items[substrateComboBox.SelectedIndex] as MessagePreviewData;

                    if (pd != null)
                    {
                        Stream stream = null;
                        try
                        {
                            stream = File.OpenRead(pd.PreviewBitmapFileName);
                            using (Image loaded = Image.FromStream(stream))
                            {
                                // The image is copied into a new Bitmap before the stream closes,
                                // because an Image read from a stream needs that stream for its
                                // whole lifetime. The copy leaves the file free to be deleted when
                                // the next message is extracted.
                                previewPictureBox.Image = new Bitmap(loaded);
                            }
                        }
                        catch
                        {
                            previewPictureBox.Image = null;
                        }
                        finally
                        {
                            if (stream != null)
                            {
                                stream.Close();
                                stream.Dispose();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ex.Message);
                previewPictureBox.Image = null;
            }
        }

        /// <summary>
        /// Opens the current preview in a separate window, together with the substrate name and a
        /// path-safe form of it.
        /// </summary>
        private void previewPictureBox_Click(object sender, EventArgs e)
        {
            if (previewPictureBox.Image != null)
            {
                using (ShowBitmapForm dlg = new ShowBitmapForm(previewPictureBox.Image))
                {
                    string substrateName = substrateComboBox.Text;
                    string validSubstrateName = FileIOUtility.ValidatePathName(substrateName);
                    dlg.Initialize(substrateName, validSubstrateName);
                    dlg.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Sends the selected messages of the chosen node. GetUIData_Message reports and focuses a
        /// missing node or selection itself, and preparation errors include the inner exception
        /// message.
        /// </summary>
        private void sendMessageToPrinterButton_Click(object sender, EventArgs e)
        {
            List<string> selectedMessageNames = new List<string>();
            PrintNodeModel printNode = GetUIData_Message(true, selectedMessageNames);
            if (printNode != null)
            {
                List<MessageModel> messages = null;
                try
                {
                    messages = NorleRio.Orion.Model.Host.PrintNodePanelInstance.PrepareMessages(printNode, selectedMessageNames);
                }
                catch (Exception ex)
                {
                    // Exceptions with an empty message are not shown.
                    if (ex.Message != string.Empty)
                    {
                        string msg = ThisUtils.GetResourceString("PNMLIST_ERROR_OPENMESSAGETOSENDTOPRINTER",
                                                                 new string[] { ex.Message, ex.InnerException == null ? string.Empty : ex.InnerException.Message });
                        GeneralUtility.ShowError(this, msg);
                    }
                }

                if (messages != null && messages.Count > 0)
                {
                    Host.PrintNodePanelInstance.SendMessageToPrinter(ref messages, false, this);
                }
            }
        }

        /// <summary>
        /// Fills the message combo with the sorted print nodes and selects the first one, which
        /// loads its messages through the combo's change handler.
        /// </summary>
        private void LoadMessagePrintNodeList()
        {
            List<PrintNodeModel> printNodeList = Host.PrintNodeManagerInstance.GetSortedPrintNodeList(true);

            printNodeComboBox.Items.Clear();
            printNodeComboBox.Items.AddRange(printNodeList.ToArray());

            SetMessageSelectedPrintNode(null);
        }

        /// <summary>
        /// Lists the message files of the node with name, time and size, keeping the raw path, time
        /// and length in the sub-item tags, then selects the requested row.
        /// </summary>
        private void LoadMessageList(PrintNodeModel printNode, int selectedIndex)
        {
            messageListView.BeginUpdate();
            messageListView.Items.Clear();

            string[] messages = PrintNodeManager.StorageAgent.GetMessageList(printNode.Id);

            string[] itemStrings = new string[3];
            FileInfo fileInfo;
            for (int i = 0; i < messages.Length; i++)
            {
                fileInfo = new FileInfo(messages[i]);
                if (fileInfo != null)
                {
                    itemStrings[0] = Path.GetFileNameWithoutExtension(fileInfo.Name);
                    itemStrings[1] = fileInfo.LastWriteTime.ToShortDateString() + " " + fileInfo.LastWriteTime.ToShortTimeString();
                    itemStrings[2] = GeneralUtility.GetFileSizeString(fileInfo.Length);

                    ListViewItem item = new ListViewItem(itemStrings);
                    item.SubItems[0].Tag = fileInfo.FullName;
                    item.SubItems[1].Tag = fileInfo.LastWriteTime;
                    item.SubItems[2].Tag = fileInfo.Length;

                    messageListView.Items.Add(item);
                }
            }
            messageListView.EndUpdate();

            int index = selectedIndex;
            // The requested selection is clamped into the list. An empty list clears the previews
            // instead.
            if (index >= messageListView.Items.Count) index = messageListView.Items.Count - 1;
            // Example: index 5 with 3 items becomes 2. With no items, the preview is cleared
            // through RetrieveMessageFilePreviewBitmaps.
            if (index < 0) index = 0;

            if (messageListView.Items.Count > 0)
            {
                messageListView.Items[index].Selected = true;
                messageListView.EnsureVisible(index);
            }
            else
            {
                RetrieveMessageFilePreviewBitmaps();
            }
        }

        /// <summary>
        /// The image is detached from the picture box before it is disposed, so the box never
        /// paints a disposed image.
        /// </summary>
        private void ClearPreviewImage()
        {
            Image image = previewPictureBox.Image;
            if (image != null)
            {
                previewPictureBox.Image = null;
                image.Dispose();
            }
        }

        /// <summary>
        /// Extracts the selected message into a temp folder and fills the substrate combo with the
        /// previews it finds. Errors are shown, and the cursor and combo state are restored in
        /// finally.
        /// </summary>
        private void RetrieveMessageFilePreviewBitmaps()
        {
            PrintNodeModel printNode = GetUIData_Message(false, null);
            if (printNode == null) return;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // The preview folder is reused. Its contents are deleted so files from the
                // previous message do not show up.
                if (_previewMessageFolder != null)
                {
                    Orion.Utility.FileIOUtility.DeleteFolder(_previewMessageFolder);
                    Orion.Utility.FileIOUtility.CreateFolder(_previewMessageFolder);
                }
                else
                {
                    // The first call only obtains a temp folder, and later calls empty and
                    // recreate that same folder.
                    _previewMessageFolder = Host.GetTempFolder();
                }

                substrateComboBox.Items.Clear();
                ClearPreviewImage();

                string messageNameWithPath = string.Empty;
                string messageName = string.Empty;

                if (messageListView.SelectedItems.Count > 0)
                {
                    if (_lastMessageSelectionChangedItem != null && _lastMessageSelectionChangedItem.Selected) messageName = _lastMessageSelectionChangedItem.Text;
                    else                                                                                       messageName = messageListView.SelectedItems[0].Text;

                    if (!string.IsNullOrEmpty(messageName))
                    {
                        messageNameWithPath = PrintNodeManager.StorageAgent.GetMessage(printNode.Id, messageName);
                    }

                    if (!string.IsNullOrEmpty(messageNameWithPath))
                    {
                        FileInfo fileInfo = new FileInfo(messageNameWithPath);
                        // Zero-length message files are skipped, which leaves the combo empty.
                        if (fileInfo.Length > 0)
                        {
                            // The extraction may change the folder through the ref argument. The
                            // preview paths below use whatever folder it returns.
                            if (!PrintNodeManager.StorageAgent.ExtractMessageFiles(messageNameWithPath, ref _previewMessageFolder))
                                throw new Exception(ThisUtils.GetResourceString("PNMLIST_ERROR_EXTRACTMESSAGE", new object[] { messageName }));

                            // Extracted messages carry previews under Graphics\Preview. A
                            // preview.xml index names each file and its substrate.
                            string graphicFilePath        = FileIOUtility.NormalizeFolderName(_previewMessageFolder) + @"Graphics\Preview\";
                            string previewBitmapList      = graphicFilePath + "preview.xml";

                            if (File.Exists(previewBitmapList))
                            {
                                PropertyList prop = new PropertyList();
                                try
                                {
                                    prop.Load(previewBitmapList);

                                    // A missing count gives 0, so the loop adds nothing.
                                    int count = prop.GetIntProperty("count", 0);

                                    string substrate;
                                    string file;
                                    MessagePreviewData data;
                                    // Entries in preview.xml are numbered from 1 to count. Entries
                                    // whose file is missing are skipped.
                                    for (int i = 1; i <= count; i++)
                                    {
                                        substrate = prop.GetProperty("substrate" + i, string.Empty);
                                        file      = graphicFilePath + prop.GetProperty("file" + i, string.Empty);

                                        if (File.Exists(file))
                                        {
                                            data = new MessagePreviewData(messageName, i, substrate, file);
                                            substrateComboBox.Items.Add(data);
                                        }
                                    }
                                }
                                catch { }
                            }
                            else if (Directory.Exists(graphicFilePath))
                            {
                                string[] files           = Directory.GetFiles(graphicFilePath, "*.png");

                                MessagePreviewData data;
                                for (int i = 0; i < files.Length; i++)
                                {
                                    data = new MessagePreviewData(messageName, files[i]);
                                    substrateComboBox.Items.Add(data);
                                }
                            }
                        }
                    }
                }

                if (substrateComboBox.Items.Count > 0)
                {
                    // Selecting index 0 raises the combo's change handler, which loads the first
                    // preview image.
                    substrateComboBox.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                // The substrate choice is enabled only when at least one preview was found,
                // including after an error.
                substrateComboBox.Enabled = substrateComboBox.Items.Count > 0;
            }
        }

        /// <summary>
        /// Selects the given node by reference when it is in the combo. Otherwise, or for null, the
        /// first item is selected when nothing is selected yet.
        /// </summary>
        private void SetMessageSelectedPrintNode(PrintNodeModel printNode)
        {
            if (printNode != null)
            {
                PrintNodeModel node = null;
                for (int i = 0; i < printNodeComboBox.Items.Count; i++)
                {
                    node = printNodeComboBox.Items[i] as PrintNodeModel;
                    if (node == printNode)
                    {
                        printNodeComboBox.SelectedIndex = i;
                        break;
                    }
                }
            }

            if (printNodeComboBox.SelectedIndex < 0 && printNodeComboBox.Items.Count > 0)
            {
                printNodeComboBox.SelectedIndex = 0;
            }
        }

        private string _previewMessageFolder = null;

        /// <summary>
        /// Returns the selected node, or null on a missing node or, when names are requested, a
        /// missing message selection. The error text is shown only when displayError is true, and
        /// focus moves to the control the user has to fix.
        /// </summary>
        private PrintNodeModel GetUIData_Message(bool displayError, List<string> selectedMessageNames)
        {
            PrintNodeModel printNode = null;

            Control control = null;
            try
            {
                printNode = printNodeComboBox.SelectedItem as PrintNodeModel;
                if (printNode == null)
                {
                    control = printNodeComboBox;
                    throw new Exception(ThisUtils.GetResourceString("PNMLIST_ERROR_PRINTNODEEMPTY"));
                }

                // Passing a null list skips the message check. The preview path uses that to get
                // just the node.
                if (selectedMessageNames != null)
                {
                    selectedMessageNames.Clear();
                    foreach (ListViewItem item in messageListView.SelectedItems)
                    {
                        selectedMessageNames.Add(item.Text);
                    }
                    if (selectedMessageNames.Count == 0)
                    {
                        // Focus goes to the combo box when the list is empty, since a print node
                        // must be picked first.
                        if (messageListView.Items.Count == 0) control = printNodeComboBox;
                        else control = messageListView;
                        throw new Exception(ThisUtils.GetResourceString("PNMLIST_ERROR_NOMESSAGESELECTED"));
                    }
                }
            }
            catch (Exception ex)
            {
                if (displayError && ex.Message != string.Empty)
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }

                if (control != null && control.CanFocus)
                {
                    control.Focus();
                }
                return null;
            }

            return printNode;
        }
        #endregion



        /// <summary>
        /// Subscribes the form to activation and check changes of each printer monitor and to the
        /// closing of the info tab. DetachPrinterMonitorHandlers removes exactly these delegates.
        /// </summary>
        private void AttachPrinterMonitorHandlers(PrintNodeMonitor pnm)
        {
            foreach (PrinterMonitorForm pmf in pnm.PrinterMonitors)
            {
                pmf.MonitorActivatedHandler      += new EventHandler(PrinterMonitor_MonitorActivatedHandler);
                pmf.MonitorCheckStatusChanged    += new EventHandler(PrinterMonitor_MonitorCheckStatusChanged);
            }
            pnm.InfoTab.TabPageClosing           += new C1.Win.C1Command.TabPageCancelEventHandler(InfoTab_TabPageClosing);
        }

        private void InfoTab_TabPageClosing(object sender, C1.Win.C1Command.TabPageCancelEventArgs e)
        {
            // The close request is always cancelled. On confirmation, the node is removed through
            // DeletePrintNode instead, so the tab page itself is never closed by the control.
            e.Cancel = true;

            PrintNodeMonitor pnm = GetPrintNodeMonitor(sender as C1.Win.C1Command.C1DockingTab);
            if (ConfirmOnPrintNodeDeletion(pnm))
            {
                DeletePrintNode(pnm, false);
            }
        }

        /// <summary>
        /// Must run before the monitor's Close, because InfoTab is null afterwards.
        /// </summary>
        private void DetachPrinterMonitorHandlers(PrintNodeMonitor pnm)
        {
            foreach (PrinterMonitorForm pmf in pnm.PrinterMonitors)
            {
                pmf.MonitorActivatedHandler   -= new EventHandler(PrinterMonitor_MonitorActivatedHandler);
                pmf.MonitorCheckStatusChanged -= new EventHandler(PrinterMonitor_MonitorCheckStatusChanged);
            }
            pnm.InfoTab.TabPageClosing        -= new C1.Win.C1Command.TabPageCancelEventHandler(InfoTab_TabPageClosing);
        }

        /// <summary>
        /// A check change can enable or disable every printer command, so the toolbar is
        /// recomputed.
        /// </summary>
        private void PrinterMonitor_MonitorCheckStatusChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        #region Monitor Handling

        /// <summary>
        /// Finds the node whose printer forms include the given form; null when none does.
        /// </summary>
        private PrintNodeMonitor GetPrintNodeMonitor(PrinterMonitorForm pmf)
        {
            foreach (PrintNodeMonitor pnm in _monitorList.Values)
            {
                if (pnm.PrinterMonitors.Contains(pmf)) return pnm;
            }
            return null;
        }

        /// <summary>
        /// Matches by reference, and returns null for a null tab or a tab of no shown node.
        /// </summary>
        private PrintNodeMonitor GetPrintNodeMonitor(C1.Win.C1Command.C1DockingTab infoTab)
        {
            foreach (PrintNodeMonitor pnm in _monitorList.Values)
            {
                if (pnm.InfoTab == infoTab) return pnm;
            }
            return null;
        }
        
        private PrinterMonitorForm GetActivatedPrinterMonitor()
        {
            PrinterMonitorForm pmf = null;
            foreach (PrintNodeMonitor pnm in _monitorList.Values)
            {
                pmf = pnm.ActivatedPrinterMonitor;
                if (pmf != null) return pmf;
            }
            return null;
        }

        /// <summary>
        /// Returns the node that owns the single activated printer, or null when none is active.
        /// </summary>
        private PrintNodeMonitor GetActivatedPrintNodeMonitor()
        {
            foreach (PrintNodeMonitor pnm in _monitorList.Values)
            {
                if (pnm.ActivatedPrinterMonitor != null) return pnm;
            }
            return null;
        }

        /// <summary>
        /// Only one printer monitor across all tabs stays active. Every other active one is cleared
        /// when a new one activates.
        /// </summary>
        private void PrinterMonitor_MonitorActivatedHandler(object sender, EventArgs e)
        {
            PrinterMonitorForm pmf = sender as PrinterMonitorForm;

            // The sender stays activated. Every other activated form on every tab is cleared,
            // which keeps at most one active printer.
            foreach (PrintNodeMonitor pnm in _monitorList.Values)
            {
                foreach (PrinterMonitorForm pmf2 in pnm.PrinterMonitors)
                {
                    if (pmf2.MonitorActivated && pmf2 != pmf)
                    {
                        pmf2.MonitorActivated = false;
                    }
                }
            }
        }

        #endregion

        #region MPN Layout Handling

        /// <summary>
        /// Lists the saved layouts by file name without extension. The combo is sorted, so the
        /// files' own order does not matter.
        /// </summary>
        private void LoadSavedMPNLayoutFileList()
        {
            layoutListToolStripComboBox.Items.Clear();
            string[] files = Host.PrintNodeStorageAgentInstance.GetSavedPrintNodeLayoutDefinitionFiles(false);
            string printStation;
            foreach (string file in files)
            {
                printStation = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(file);
                layoutListToolStripComboBox.Items.Add(printStation); 
            }
        }

        private void OpenMPNLayout(string file)
        {
            // Status polling is paused during the rebuild and put back to its earlier state
            // afterwards.
            bool timerEnabled = mainTimer.Enabled;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                mainTimer.Enabled = false;
                layoutDockingTab.Visible = false;

                this.SuspendLayout();
                layoutDockingTab.SuspendLayout();

                // The old layout is fully closed, with status models disposed, before the new one
                // creates fresh models.
                CloseMPNLayout();

                OpenMPNLayoutFile(file);

                // New monitors start at the original size and are scaled to the last zoom.
                ScaleMonitorWindowSize(_lastUsedMonitorFontSize);
            }
            finally
            {
                layoutDockingTab.ResumeLayout(true);
                this.ResumeLayout(true);

                mainTimer.Enabled = timerEnabled;
                layoutDockingTab.Visible = true;

                this.Cursor = Cursors.Default;
            }
        }

        private void CloseMPNLayout()
        {
            // All status models are dropped here and rebuilt on demand as the monitors are
            // recreated.
            lock (_printerStatusList)
            {
                foreach (PrinterStatusModel printerStatus in _printerStatusList.Values)
                {
                    printerStatus.Dispose();
                }
                _printerStatusList.Clear();
            }

            // Form handlers are not detached here, but each monitor is removed from the map right
            // after, so later events no longer find it in the map.
            foreach (PrintNodeMonitor monitorTable in _monitorList.Values)
            {
                monitorTable.Close();
            }

            layoutDockingTab.TabPages.Clear();
            _monitorList.Clear();
        }

        /// <summary>
        /// Rebuilds the tabs from the file. LastSelected is matched by reference to pick the tab
        /// that is shown.
        /// </summary>
        private void OpenMPNLayoutFile(string file)
        {
            PrintNodeLayoutManager layoutInfo = new PrintNodeLayoutManager();
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
            {
                try
                {
                    layoutInfo.Load(file);
                }
                catch (Exception ex)
                {
                    GeneralUtility.ShowError(this, ThisUtils.GetResourceString("PNMLIST_ERROR_LOADLISTFILE", new object[] { ex.Message }));
                }
            }

            // A missing or unreadable file still leaves one default tab.
            if (layoutInfo.LayoutList.Count == 0)
            {
                CreateDefaultLayoutTab();
            }
            else
            {
                C1.Win.C1Command.C1DockingTabPage activatedTabPage = null;
                C1.Win.C1Command.C1DockingTabPage tabPage;
                foreach (PrintNodeLayoutModel layout in layoutInfo.LayoutList)
                {
                    // Each created page becomes the selected one, so without a match the last page
                    // stays selected.
                    tabPage = CreatePrintNodeMonitorsTabPage(layout, false);
                    if (layout == layoutInfo.LastSelected)
                    {
                        activatedTabPage = tabPage;
                    }
                }
                if (activatedTabPage != null)
                {
                    layoutDockingTab.SelectedTab = activatedTabPage;
                }
                else
                {
                    activatedTabPage = layoutDockingTab.TabPages[0];
                }

                // PrinterMonitors[0] requires the first node on that tab to have at least one
                // printer.
                List<PrintNodeMonitor> pnmList = GetOrderedPrintNodeMonitors(activatedTabPage);
                // The first printer of the first node on the shown tab becomes active.
                if (pnmList.Count > 0) pnmList[0].PrinterMonitors[0].MonitorActivated = true;
            }
        }

        /// <summary>
        /// Writes every tab, in display order, as a layout with its name and node ids. The selected
        /// tab is marked as last selected. A null or empty file goes to the default layout file.
        /// </summary>
        private void SaveMPNLayoutFile(string file)
        {
            PrintNodeLayoutManager layoutInfo = new PrintNodeLayoutManager();

            PrintNodeLayoutModel layout;
            List<PrintNodeMonitor> pnmList;
            string[] printNodeList;
            foreach (C1.Win.C1Command.C1DockingTabPage tabPage in layoutDockingTab.TabPages)
            {
                // Every tab page's Tag must hold its PrintNodeLayoutModel, which
                // CreatePrintNodeMonitorsTabPage sets.
                layout = tabPage.Tag as PrintNodeLayoutModel;
                // The tab text can be renamed in place, so it is copied back to the model before
                // saving.
                layout.Name = tabPage.Text;

                // The node order saved is the order in the panel's list, which matches the order
                // on screen.
                pnmList = tabPage.Controls[0].Tag as List<PrintNodeMonitor>;

                printNodeList = new string[pnmList.Count];
                for (int i = 0; i < pnmList.Count; i++)
                {
                    printNodeList[i] = pnmList[i].PrintNode.Id;
                }
                layout.PrintNodeList = printNodeList;

                if (tabPage == layoutDockingTab.SelectedTab)
                {
                    layoutInfo.LastSelected = tabPage.Tag as PrintNodeLayoutModel;
                }

                layoutInfo.LayoutList.Add(layout);
            }

            string fullName = file;
            if (string.IsNullOrEmpty(file))
            {
                fullName = Host.PrintNodeStorageAgentInstance.GetDefaultMPNLayoutDefinitionFile();
            }

            layoutInfo.Save(fullName);
        }

        #endregion

        private void InitializeData()
        {
            // Runs only once. Later Load events keep the existing settings and dictionaries.
            if (string.IsNullOrEmpty(_tempFolder))
            {
                // The monitor settings file lives in the operator mode folder.
                string file = Host.PrintNodeStorageAgentInstance.GetFileInOpModeFolder("MPNMonitor.Setting");

                _setting = new PrinterMonitorSetting(file);
                _setting.Load();

                #region initialize other datas
                _tempFolder = Host.GetTempFolder();

                _printerStatusList = new Dictionary<PrinterModel, PrinterStatusModel>();
                _monitorList   = new Dictionary<PrintNodeModel, PrintNodeMonitor>();

                // The saved zoom is applied when OpenMPNLayout scales the first layout.
                _lastUsedMonitorFontSize = Host.Settings.OpModePrintNodesMonitorFontSize;
                #endregion
            }
        }

        /// <summary>
        /// Order matters: the tree and message lists, then the dock layout, then the saved layout
        /// names, then the default layout with its monitors, and finally the loop state.
        /// </summary>
        private void InitializeUI()
        {
            LoadPrintNodeList();

            LoadMessagePrintNodeList();
            
            RestoreDockingLayout();
            LoadSavedMPNLayoutFileList();

            string file = Host.PrintNodeStorageAgentInstance.GetDefaultMPNLayoutDefinitionFile();
            OpenMPNLayout(file);


            #region load and restore monitors
            // The interval and checked state come from settings before the click handler applies
            // them.
            loopTabTimer.Interval = _setting.AutoLoopInterval;
            loopTabToolStripButton.Checked = _setting.AutoLoopEnabled;
            // The handler is called directly so the button image, tooltip and timer match the
            // restored checked state.
            loopToolStripButton_Click(loopTabToolStripButton, null);
            #endregion
        }

        /// <summary>
        /// Saves the dock layout of the form to the op-mode folder. Any failure deletes the file,
        /// so the next start falls back to the designer layout.
        /// </summary>
        private void SaveDockingLayout()
        {
            string file = Host.PrintNodeStorageAgentInstance.GetFileInOpModeFolder(DockingLayoutFile);

            try
            {
                // SelectedIndex -1 stores an auto-hidden panel as collapsed, so it stays closed
                // when the layout is restored.
                if (printNodeDockingTab.AutoHiding) printNodeDockingTab.SelectedIndex = -1;
                else                                printNodeDockingTab.SelectedIndex = 0;

                if (messageExplorerDockingTab.AutoHiding)
                {
                    messageExplorerDockingTab.SelectedIndex = -1;
                }

                // The layout is written to the stream, after which the file is edited as XML.
                using (FileStream fs = new FileStream(file, FileMode.OpenOrCreate))
                {
                    // OpenOrCreate does not truncate. Without SetLength(0), a shorter layout would
                    // leave old bytes at the end.
                    fs.SetLength(0);
                    C1.Win.C1Command.C1DockingTab.SaveLayout(this, fs);
                    fs.Close();
                }

                // Entries for layoutDockingTab are removed from the saved layout. Its pages are
                // rebuilt from the MPN layout file instead.
                TryToFixDockingPageBug(file);
            }
            catch
            {
                // A layout that fails to save is deleted, so a partial file is never restored.
                FileIOUtility.TryDeleteFile(file);
            }

        }
        /// <summary>
        /// Removes from the saved layout every reflector element whose Name child equals
        /// layoutDockingTab, then saves the file again. Exceptions reach SaveDockingLayout, which
        /// deletes the file.
        /// </summary>
        private void TryToFixDockingPageBug(string fileName)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With a null resolver, loading does not fetch any external resources the document
                // refers to.
                doc.XmlResolver = null;
                doc.Load(fileName);

                // Matches every reflector element whose Name child is exactly layoutDockingTab.
                string xpath = "//C1DockingTabReflector[./Name[.='layoutDockingTab']]";
                XmlNodeList nodeList = doc.SelectNodes(xpath);
                XmlElement element;
                foreach (XmlNode node in nodeList)
                {
                    if (node is XmlElement && node.ParentNode != null)
                    {
                        element = node.ParentNode as XmlElement;
                        if (element != null)
                        {
                            element.RemoveChild(node);
                        }
                    }
                }

                doc.Save(fileName);
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Restores the dock layout saved earlier. A file that fails to restore is reported and
        /// deleted. The layout tab is then forced visible and filling, whatever the file said.
        /// </summary>
        private void RestoreDockingLayout()
        {
            string file = Host.PrintNodeStorageAgentInstance.GetFileInOpModeFolder(DockingLayoutFile);

            try
            {
                if (File.Exists(file))
                {
                    try
                    {
                        C1.Win.C1Command.C1DockingTab.RestoreLayout(this, file);

                        if (!printNodeDockingTab.Visible)
                        {
                            printNodeDockingTab.Hide();
                        }

                        if (!messageExplorerDockingTab.Visible)
                        {
                            messageExplorerDockingTab.Hide();
                        }

                        // Auto-hidden panels start collapsed.
                        if (printNodeDockingTab.AutoHiding)
                        {
                            printNodeDockingTab.SelectedIndex = -1;
                        }

                        if (messageExplorerDockingTab.AutoHiding)
                        {
                            messageExplorerDockingTab.SelectedIndex = -1;
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(this, ex.Message);
                        FileIOUtility.TryDeleteFile(file);      // do not retry next time
                    }
                }

                layoutDockingTab.Visible = true;
                layoutDockingTab.Dock = DockStyle.Fill;

                // Update paints the restored layout before the monitors are built.
                this.Update();
            }
            catch { }
        }

        private C1.Win.C1Command.C1DockingTabPage CreateDefaultLayoutTab()
        {
            string defaultTabPageName = ThisUtils.GetResourceString("PNMLIST_TITLE_DEFLISTNAME");

            bool found = false;
            int count = 1;
            string name = defaultTabPageName;
            // Picks the first free name. Case is ignored when comparing. Example: with "List" and
            // "List 1" taken, the result is "List 2".
            do
            {
                found = false;
                for (int i = 0; i < layoutDockingTab.TabPages.Count; i++)
                {
                    if (name.Equals(layoutDockingTab.TabPages[i].Text, StringComparison.InvariantCultureIgnoreCase))
                    {
                        found = true;
                        name = defaultTabPageName + " " + count.ToString();
                        count++;
                        break;
                    }
                }
            } while (found);

            // The layout model starts with no nodes, so the new tab is empty.
            PrintNodeLayoutModel layout = new PrintNodeLayoutModel(name);
            C1.Win.C1Command.C1DockingTabPage tabPage = CreatePrintNodeMonitorsTabPage(layout, true);

            UpdateControlStatus();

            return tabPage;

        }

        /// <summary>
        /// Creates a tab with a scroll panel for a layout and builds a monitor for each known node
        /// id. Unknown ids and nodes already shown on another tab are skipped.
        /// </summary>
        private C1.Win.C1Command.C1DockingTabPage CreatePrintNodeMonitorsTabPage(PrintNodeLayoutModel layout, bool addAfterCurrentTabPage)
        {
            Panel panel = new Panel();
            // The scroll panel gives a tab whose monitors exceed its height a scroll bar.
            panel.AutoScroll = true;
            panel.AutoSize = true;
            panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panel.Dock = DockStyle.Fill;
            panel.BackColor = SystemColors.Window;
            panel.Visible = true;

            C1.Win.C1Command.C1DockingTabPage tabPage = new C1.Win.C1Command.C1DockingTabPage();
            tabPage.Text = layout.Name;
            tabPage.Tag = layout;
            tabPage.BackColor = SystemColors.Window;
            tabPage.Controls.Add(panel);


            // Pages are appended at the end when loading a layout. New tabs go right after the
            // current one.
            int insertAt = layoutDockingTab.TabPages.Count;
            if (addAfterCurrentTabPage) insertAt = layoutDockingTab.SelectedIndex + 1;
            layoutDockingTab.TabPages.Insert(insertAt, tabPage);


            List<PrintNodeMonitor> monitorList = new List<PrintNodeMonitor>();
            // The panel's Tag holds the authoritative order of monitors on this tab. Save, reorder
            // and lookup all read it from here.
            panel.Tag = monitorList;                                            // the list will be accessed from the panel below the activated tab page

            string[] printNodes = layout.PrintNodeList;
            string id;
            PrintNodeModel printNode;
            foreach (string val in printNodes)
            {
                id = val;
                printNode = Host.PrintNodeManagerInstance.GetItem(id);
                if (printNode != null)
                {
                    // No index is given, so nodes are appended in the layout's order.
                    CreatePrintNodeMonitor(tabPage, printNode);
                }
            }
            // The layout is not saved here, so loading does not rewrite the file it is reading.
            ReOrderPrintNodeMonitors(tabPage, false);

            layoutDockingTab.SelectedTab = tabPage;

            return tabPage;
        }

        private PrintNodeMonitor CreatePrintNodeMonitor(C1.Win.C1Command.C1DockingTabPage tabPage, PrintNodeModel printNode, int index = -1)
        {
            // A print node can be shown only once across all tabs. In that case the method returns
            // null and the caller's list is unchanged.
            if (_monitorList.ContainsKey(printNode)) return null;

            List<PrintNodeMonitor> monitorList = GetOrderedPrintNodeMonitors(tabPage);

            // The chart choice is taken from existing monitors so that every monitor in the layout
            // is built the same way.
            bool showingProductionRate = IsCurrentShowingProductionRate();

            PrintNodeMonitor pnm = new PrintNodeMonitor(printNode);
            // Activation of this node selects it in the message combo, see pnm_MonitorActivated.
            pnm.MonitorActivated += new EventHandler(pnm_MonitorActivated);

            // The new monitor goes right after the given index, that is, after the active monitor.
            // An index of -1 or one out of range appends at the end.
            if (index >= 0 && index < monitorList.Count) monitorList.Insert(index + 1, pnm);
            else                                         monitorList.Add(pnm);

            _monitorList.Add(printNode, pnm);

            // The status dictionary is shared with the background worker through
            // GetPrinterStatusList. Changes happen under the lock.
            lock (_printerStatusList)
            {
                PrinterStatusModel printerStatus;
                foreach (PrinterModel printer in printNode.GetNonVirtualPrinters())
                {
                    // A printer used by several print nodes shares one status model. Its check,
                    // start and stop actions therefore reach the device once.
                    if (!_printerStatusList.ContainsKey(printer))
                    {
                        printerStatus = new PrinterStatusModel(printer, _tempFolder);
                        printerStatus.Setting = _setting;
                        _printerStatusList.Add(printer, printerStatus);
                    }
                }

                // The status models for all printers exist by now, as InitializeUI requires.
                // Building under the lock keeps the poll from snapshotting a half-filled
                // dictionary.
                pnm.InitializeUI(tabPage.Controls[0], _printerStatusList, printNodeContextMenu, _setting, showingProductionRate);
                AttachPrinterMonitorHandlers(pnm);
            }

            return pnm;
        }

        /// <summary>
        /// Keeps the message explorer on the node the user is working with.
        /// </summary>
        private void pnm_MonitorActivated(object sender, EventArgs e)
        {
            PrintNodeMonitor pnm = sender as PrintNodeMonitor;
            if (pnm != null) printNodeComboBox.SelectedItem = pnm.PrintNode;
        }

        /// <summary>
        /// Returns a new list copied under the lock. Callers iterate it without holding the lock
        /// while the dictionary may change.
        /// </summary>
        private List<PrinterStatusModel> GetPrinterStatusList()
        {
            List<PrinterStatusModel> list = new List<PrinterStatusModel>();
            lock (_printerStatusList)
            {
                list.AddRange(_printerStatusList.Values);
            }
            return list;
        }

        /// <summary>
        /// Empty until InitializeData runs; also serves as the run-once marker there.
        /// </summary>
        private string _tempFolder      = string.Empty;

        /// <summary>
        /// Settings shared with every status model and printer monitor; saved on close and after
        /// the settings dialog.
        /// </summary>
        private PrinterMonitorSetting _setting;

        #region Monitor Scaling

        /// <summary>
        /// Scales every tab's monitors to a font size. Zero or a negative value means the form's
        /// own font size, which is the "original" zoom. The bounds are 4 to 40 points. Outside them
        /// nothing is scaled; instead the current size is recorded as the new zoom limit, so the
        /// matching zoom button gets disabled.
        /// </summary>
        private void ScaleMonitorWindowSize(float newFontSize)
        {
            // No monitor has been created yet, so there is no reference size. The early returns
            // skip UpdateControlStatus.
            if (PrintNodeMonitor.PrinterMonitorOriginalSize.IsEmpty) return;
            if (_monitorList == null || _monitorList.Count == 0) return;
            if (layoutDockingTab.TabPages.Count == 0) return;

            // Example: 9.94 rounds to 9.9, and 0 gives the form font size.
            float newSize = newFontSize > 0 ? (float)Math.Round(newFontSize, 1) : this.Font.Size;
            if (newSize >= 4 && newSize <= 40)
            {
                _lastUsedMonitorFontSize = newSize;

                // The first tab's panel supplies the font family for the new font.
                Control control = layoutDockingTab.TabPages[0].Controls[0];
                // Reusing this.Font at the original size lets the panel font be reset to null
                // below, so the panel inherits from the form again.
                Font newFont = newSize == this.Font.Size ? this.Font : new Font(control.Font.FontFamily, newSize);
                // Info tab captions are 20% larger and bold. Example: 10 pt monitors give 12 pt
                // captions.
                Font infoFont = new Font(newFont.FontFamily, newSize * 1.2f, FontStyle.Bold);

                layoutDockingTab.SuspendLayout();

                foreach (C1.Win.C1Command.C1DockingTabPage tabPage in layoutDockingTab.TabPages)
                {
                    control = tabPage.Controls[0];

                    control.SuspendLayout();
                    // The panel is disabled and hidden while fonts and sizes change so it does not
                    // repaint and re-layout once per monitor. The finally block always restores
                    // both.
                    control.Enabled = false;
                    control.Visible = false;
                    try
                    {
                        #region do scaling work
                        
                        // apply changes to font
                        if (newSize == this.Font.Size) control.Font = null;
                        else                           control.Font = newFont;

                        // The scale compares the requested size with the form font, not with the
                        // current panel font, so zooming never compounds. Example: form font 9,
                        // new size 9.9, scale 1.1, and a 300x200 original monitor becomes 330x220.
                        float scale = newSize / this.Font.Size;
                        // PrinterMonitorOriginalSize is captured once from the first monitor ever
                        // created. All later sizes derive from it, never from the current size, so
                        // rounding errors do not pile up.
                        Size size = new Size((int)Math.Round(PrintNodeMonitor.PrinterMonitorOriginalSize.Width * scale), 
                                             (int)Math.Round(PrintNodeMonitor.PrinterMonitorOriginalSize.Height * scale));

                        List<PrintNodeMonitor> monitorList = GetOrderedPrintNodeMonitors(tabPage);
                        foreach (PrintNodeMonitor monitor in monitorList)
                        {
                            monitor.InfoTab.Font = infoFont;

                            TableLayoutPanel panel = monitor.ContainerPanel;

                            // Only monitors built with a chart have two columns. The fixed info
                            // column width is scaled along with the monitors.
                            if (panel.ColumnCount > 1)
                            {
                                // The chart column width and the chart panel height follow the
                                // scaled monitor size.
                                panel.ColumnStyles[panel.GetColumn(monitor.ChartPanel)].Width = PrintNodeMonitor.InfoTabColumnWidth * scale;       // 280 is PrintNodeMonitor.InfoTabColumWidth
                                monitor.ChartPanel.Height = size.Height;
                            }
                            // The header row is 32 px at scale 1. Example: scale 1.1 gives 35.2
                            // px.
                            panel.RowStyles[panel.GetRow(monitor.InfoTab)].Height = 32f * scale;
                            monitor.SetMonitorSize(size);
                        }
                        #endregion
                    }
                    catch { }
                    finally
                    {
                        control.ResumeLayout(true);
                        control.Enabled = true;
                        control.Visible = true;
                    }
                }
                layoutDockingTab.ResumeLayout(true);

                // The tab is made visible again, as OpenMPNLayout hides it while rebuilding.
                layoutDockingTab.Visible = true;
            }
            else
            {
                if (newSize < 4)
                {
                    // The requested size fell below 4. The current size becomes the minimum, so
                    // zoom-out is disabled from here on.
                    _minFontSize = (float)Math.Round(GetCurrentPanelFontSize(), 1);
                }
                else if (newSize > 40)
                {
                    // The requested size rose above 40. The current size becomes the maximum, so
                    // zoom-in is disabled.
                    _maxFontSize = (float)Math.Round(GetCurrentPanelFontSize(), 1);
                }
            }

            // Runs in both branches, so the zoom buttons pick up any new limit.
            UpdateControlStatus();
        }

        /// <summary>
        /// The font of the first tab's panel stands for the whole layout, because scaling applies
        /// the same font to every tab. With no tabs, the form font is used.
        /// </summary>
        private float GetCurrentPanelFontSize()
        {
            foreach (C1.Win.C1Command.C1DockingTabPage tabPage in layoutDockingTab.TabPages)
            {
                if (tabPage.Controls.Count > 0)
                {
                    // A panel whose Font is null inherits the form font, so the form size is
                    // reported at the original zoom.
                    return tabPage.Controls[0].Font.Size;
                }
            }
            return this.Font.Size;
        }

        #endregion

        #region Control status

        /// <summary>
        /// These are starting limits only. ScaleMonitorWindowSize tightens them once a zoom step
        /// would leave the 4 to 40 range.
        /// </summary>
        private float _maxFontSize = 45;
        /// <summary>
        /// Example: at 4.0 zoom-out is enabled, because 4.0 is above 3.5. One click asks for 3.6,
        /// which is rejected, the minimum becomes 4.0 and zoom-out is disabled.
        /// </summary>
        private float _minFontSize = 3.5f;

        /// <summary>
        /// Recomputes every toolbar and button state from the current tabs, monitors, checks and
        /// selections. Called after almost every change in the form.
        /// </summary>
        private void UpdateControlStatus()
        {
            string name = layoutListToolStripComboBox.Text.Trim();

            if (string.IsNullOrEmpty(name))
            {
                openLayoutToolStripButton.Enabled = false;
                deleteLayoutToolStripButton.Enabled = false;
                saveLayoutToolStripButton.Enabled = false;
            }
            else
            {
                openLayoutToolStripButton.Enabled = true;
                deleteLayoutToolStripButton.Enabled = true;
                saveLayoutToolStripButton.Enabled = true;
            }


            float fontSize = GetCurrentPanelFontSize();

            // Zoom buttons stay enabled only while the current size is inside the tightened
            // limits.
            zoomInToolStripButton.Enabled = _monitorList.Count > 0 && fontSize < _maxFontSize;
            zoomOutToolStripButton.Enabled = _monitorList.Count > 0 && fontSize > _minFontSize;
            // Original zoom is offered only when the current size differs from the form font.
            zoomOriginalToolStripButton.Enabled = _monitorList.Count > 0 && fontSize != this.Font.Size;

            deleteTabToolStripButton.Enabled = _monitorList.Count > 0;

            // Cycling needs at least two tabs. Otherwise cycling is switched off and the button
            // state is re-applied.
            loopTabToolStripButton.Enabled = layoutDockingTab.TabPages.Count > 1;
            if (!loopTabToolStripButton.Enabled)
            {
                loopTabToolStripButton.Checked = false;
                loopToolStripButton_Click(loopTabToolStripButton, null);
            }

            // Both counts cover every tab. Select All is enabled while some printer is unchecked,
            // and Select None while one is checked.
            int totalPrinters   = GetPrinterMonitors(false).Count;
            int checkedPrinters = GetPrinterMonitors(true).Count;

            selectAllPrintersToolStripMenuItem.Enabled = checkedPrinters < totalPrinters;
            selectPagePrintersToolStripMenuItem.Enabled = totalPrinters > 0;
            selectNonePrinterToolStripMenuItem.Enabled = checkedPrinters > 0;

            // All printer commands need at least one checked printer.
            startPrintToolStripButton.Enabled = syncDateTimeToolStripButton.Enabled = stopPrintToolStripButton.Enabled = setOpModetoolStripButton.Enabled = autoDataToolStripButton.Enabled = (checkedPrinters > 0);
            refreshToolStripButton.Enabled = _monitorList.Count > 0;

            PrintNodeModel item = GetSelectedPrintNode();
            // A node can be added only when it is selected and not yet shown on any tab.
            addPrintNodeButton.Enabled = (item != null && !_monitorList.ContainsKey(item));

            foreach (TreeNode nd in printNodesTreeView.Nodes)
            {
                item = nd.Tag as PrintNodeModel;
                if (item != null)
                {
                    // Nodes already shown somewhere are drawn blue.
                    nd.ForeColor = (_monitorList.ContainsKey(item) ? Color.Blue : SystemColors.ControlText);
                }
            }
        
            messageListView.Enabled         = printNodeComboBox.SelectedItem != null;
            // Message actions need at least one selected message.
            substrateComboBox.Enabled       = messageListView.SelectedItems.Count > 0;
            sendMessageToPrinterButton.Enabled = messageListView.SelectedItems.Count > 0;
        }
        #endregion

        #region Monitor Utilities

        private C1.Win.C1Command.C1DockingTabPage GetPrintNodeMonitorTabPage(PrintNodeMonitor pnm)
        {
            // The hierarchy is container panel, then the tab's scroll panel, then the tab page. A
            // monitor not yet placed has no parent and yields null.
            if (pnm != null && pnm.ContainerPanel != null && pnm.ContainerPanel.Parent != null) return pnm.ContainerPanel.Parent.Parent as C1.Win.C1Command.C1DockingTabPage;
            return null;
        }

        /// <summary>
        /// Returns null for a monitor not placed on any tab; otherwise the tab's live list.
        /// </summary>
        private List<PrintNodeMonitor> GetOrderedPrintNodeMonitors(PrintNodeMonitor pnm)
        {
            C1.Win.C1Command.C1DockingTabPage tabPage = GetPrintNodeMonitorTabPage(pnm);
            if (tabPage != null) return GetOrderedPrintNodeMonitors(tabPage);
            return null;
        }

        private List<PrintNodeMonitor> GetOrderedPrintNodeMonitors(C1.Win.C1Command.C1DockingTabPage tabPage)
        {
            // A tab page without its panel yields a fresh empty list that is not stored anywhere.
            if (tabPage.Controls.Count > 0) return tabPage.Controls[0].Tag as List<PrintNodeMonitor>;
            return new List<PrintNodeMonitor>();
        }

        /// <summary>
        /// Collects printer forms from every tab, either all of them or only the checked ones.
        /// </summary>
        private IList<PrinterMonitorForm> GetPrinterMonitors(bool checkedOnly)
        {
            List<PrinterMonitorForm> printerList = new List<PrinterMonitorForm>();

            foreach (PrintNodeMonitor pnm in _monitorList.Values)
            {
                if (checkedOnly) printerList.AddRange(pnm.GetCheckedPrinterMonitors());
                else             printerList.AddRange(pnm.PrinterMonitors);
            }

            return printerList;
        }

        private List<PrinterStatusModel> GetCheckedPrinterStatus()
        {
            List<PrinterStatusModel> printerStatusList = new List<PrinterStatusModel>();
            IList<PrinterMonitorForm> printerMonitorList;
            foreach (PrintNodeMonitor pnm in _monitorList.Values)
            {
                printerMonitorList = pnm.GetCheckedPrinterMonitors();
                foreach (PrinterMonitorForm printerMonitor in printerMonitorList)
                {
                    // A printer shared by two nodes is listed once, so each command reaches it
                    // once.
                    if (!printerStatusList.Contains(printerMonitor.PrinterStatusData))
                    {
                        printerStatusList.Add(printerMonitor.PrinterStatusData);
                    }
                }
            }

            return printerStatusList;
        }
        #endregion

        #region Main Page Loop Page timer

        /// <summary>
        /// Also called directly with null arguments, to bring the image, tooltip and timer in line
        /// with the checked state.
        /// </summary>
        private void loopToolStripButton_Click(object sender, EventArgs e)
        {

            bool checkd = loopTabToolStripButton.Checked;
            string key = checkd ? "L_TabLoopPause32" : "L_TabLoop32";
            loopTabToolStripButton.Image = ThisUtils.GetResourceImage(key);

            key = checkd ? "PNMLIST_TOOLTIP_DISABLEAUTOLOOP" : "PNMLIST_TOOLTIP_ENABLEAUTOLOOP";
            loopTabToolStripButton.ToolTipText = ThisUtils.GetResourceString(key);

            // The timer runs exactly while the button is checked.
            loopTabTimer.Enabled = checkd;

            // Unchecking resets the position, so the next run starts with the first tab.
            if (!checkd) _lastLoopTabIndex = -1;
        }

        /// <summary>
        /// Index of the tab shown last by the loop. Starting at -1 makes the first tick show tab 0.
        /// </summary>
        private int _lastLoopTabIndex = -1;
        private void loopTabTimer_Tick(object sender, EventArgs e)
        {
            // The timer stops itself if the tab count falls to one or cycling is unchecked.
            if (layoutDockingTab.TabPages.Count <= 1 || !loopTabToolStripButton.Checked)
            {
                loopTabTimer.Enabled = false;
            }
            else
            {
                // Tabs advance one per tick and wrap to the first. Example: with 3 tabs the order
                // is 0, 1, 2, 0.
                _lastLoopTabIndex++;
                if (_lastLoopTabIndex >= layoutDockingTab.TabPages.Count)
                {
                    _lastLoopTabIndex = 0;
                }
                layoutDockingTab.SelectedIndex = _lastLoopTabIndex;
            }
        }
        #endregion
    }
}
