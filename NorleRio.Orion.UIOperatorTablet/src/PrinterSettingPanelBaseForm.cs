/*
 * Supplies do-nothing defaults for a printer setting panel, so a derived panel overrides only the
 * steps it needs. Initialize must run before the panel is shown, because derived panels read the
 * printer it stores. Initialize also clears the applied flag and then calls the InitializeInternal
 * hook.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrinterSettingPanelBaseForm : Form, IPrinterSettingPanel
    {
        #region Private Variables

        protected PrinterModel _printer = null;

        /// <summary>
        /// Set only by NotifySettingApplied, and reset to false on every Initialize.
        /// </summary>
        protected bool _newSettingAppliedOK = false;

        #endregion

        #region Public Variables

        public PrinterSettingPanelBaseForm()
        {
            InitializeComponent();
        }

        #endregion

        #region IPrinterSettingPanel Members

        public virtual event CancelEventHandler DataRetrievedEventHander
        {
            // Handlers added here are dropped, so subscribing to the base event has no effect
            // unless a derived panel overrides it.
            add { }
            remove { }
        }

        public virtual void Initialize(PrinterModel printer, PropertyList props, params object[] args)
        {
            _printer = printer;
            _newSettingAppliedOK = false;
            InitializeInternal(printer, props, args);
        }

        public virtual void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
        }
        public virtual System.Collections.Generic.IList<PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
        {
            // The base returns null rather than an empty list, so callers of the base version get
            // no list at all.
            return null;
        }
        public virtual bool GetUIData(bool prompt)
        {
            return true;
        }
        public virtual System.Collections.Generic.IList<PrinterConnectionModel.PrinterJob> PrepareApplyDataJobList()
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

        #endregion

        #region Public Methods

        public void NotifySettingApplied(bool appliedOK)
        {
            _newSettingAppliedOK = appliedOK;
        }

        #endregion
    }
}
