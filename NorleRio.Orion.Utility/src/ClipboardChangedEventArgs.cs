#region Namespaces

using System;
using System.Windows.Forms;

#endregion

namespace NorleRio.Orion.Utility
{
    /// <summary>
    /// Provides data for the ClipboardChanged event.
    /// </summary>
    public class ClipboardChangedEventArgs : EventArgs
    {
        // Contains the clipboard data.
        public readonly IDataObject DataObject;
        // Creates a new instance of the ClipboardChangedEventArgs class.
        public ClipboardChangedEventArgs(IDataObject dataObject)
        {
            // The reference is stored as passed, with no null check.
            DataObject = dataObject;
        }
    }
}
