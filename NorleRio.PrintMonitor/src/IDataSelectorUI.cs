using System;
using System.Windows.Forms;

namespace NorleRio.PrintMonitor
{
    /// <summary>
    /// A user interface that lets the user select data.
    /// </summary>
    public interface IDataSelectorUI
    {
        void SetData(object args);
        object GetData();
        /// <summary>
        /// Because args is a params array, callers may pass nothing and receive an empty array.
        /// </summary>
        Boolean SelectDataUI(IWin32Window parent, params object[] args);
    }
}
