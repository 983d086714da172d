/*
 * Gives every IPrinterSettingPanel member a default that does nothing. Retrieving or applying
 * returns no jobs, UI data is always accepted, and no message refresh is asked for. Subclasses
 * share _printer and the applied flag, which NotifySettingApplied sets so that ShowResult
 * overrides can read it.
 */
using System.Collections.Generic;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;

namespace NorleRio.Orion.UIOperatorTablet
{
    /// <summary>
    /// PrinterSettingPanelBaseForm for the panels that also take barcode scanner input
    /// (ProcessBarcodeScannedData of OrionFormBaseWithScanner).
    /// </summary>
    public class PrinterSettingPanelBaseFormWithScanner : OrionFormBaseWithScanner, IPrinterSettingPanel
    {
        protected PrinterModel _printer = null;

        protected bool _newSettingAppliedOK = false;

        /// <summary>
        /// Sets _printer and clears the flag before InitializeInternal runs, so subclass setup in
        /// InitializeInternal can already use _printer.
        /// </summary>
        public virtual void Initialize(PrinterModel printer, PropertyList props, params object[] args)
        {
            _printer = printer;
            _newSettingAppliedOK = false;
            InitializeInternal(printer, props, args);
        }

        public virtual void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
        }

        public virtual IList<PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
        {
            return null;
        }

        public virtual bool GetUIData(bool prompt)
        {
            return true;
        }

        public virtual IList<PrinterConnectionModel.PrinterJob> PrepareApplyDataJobList()
        {
            return null;
        }

        public virtual void ShowResult()
        {
        }

        public virtual bool NeedRefreshMessage()
        {
            return false;
        }

        public void NotifySettingApplied(bool appliedOK)
        {
            _newSettingAppliedOK = appliedOK;
        }
    }
}
