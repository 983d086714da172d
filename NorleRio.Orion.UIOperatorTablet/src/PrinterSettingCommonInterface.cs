using System.Collections.Generic;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    /// <summary>
    /// A settings page hosted in the printer settings dialog; Initialize runs before any data or
    /// job method is called.
    /// </summary>
    public interface IPrinterSettingPanel
    {
        /// <summary>
        /// The args are page-specific extra values, so each page must know the count and types its
        /// host passes.
        /// </summary>
        void Initialize(PrinterModel printer, PropertyList props, params object[] args);

        /// <summary>
        /// Get list of jobs for retrieving data
        /// </summary>
        IList<Model.PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList();

        /// <summary>
        /// Get current data from UI
        /// </summary>
        /// <param name="prompt">Whether or not should prompt error message</param>
        bool GetUIData(bool prompt);

        /// <summary>
        /// Generate a job list which can be used to apply data to printer
        /// </summary>
        IList<Model.PrinterConnectionModel.PrinterJob> PrepareApplyDataJobList();


        /// <summary>
        /// Shows the outcome of the last retrieve or apply to the operator.
        /// </summary>
        void ShowResult();

        /// <summary>
        /// Tell whether current panel needs to refresh project message
        /// </summary>
        bool NeedRefreshMessage();

        void NotifySettingApplied(bool success);
    }

    /// <summary>
    /// Implemented by the hosting dialog so a page can drive its buttons.
    /// </summary>
    public interface IPrinterSettingParent
    {
        void EnableOKButton(bool enabled);

        void NotifyToClose();

        void InvokeApplyButton(object sender, System.EventArgs e);

        void InvokeOKButton(object sender, System.EventArgs e);
    }
}
