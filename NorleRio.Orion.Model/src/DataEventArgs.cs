using System;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Event data that carries one object; senders pass arrays where they have several values.
    /// </summary>
    public class DataEventArgs : EventArgs
    {
        private object _data;

        public DataEventArgs(object data)
        {
            _data = data;
        }

        public object Data
        {
            get { return _data; }
        }
    }
}
