/*
 * Carries one data-change notification: a flag for the kind of change, the affected items and an
 * optional extra object. Single-item constructors wrap the item in a one-element list, and list
 * constructors copy the caller's items into a new list. Both forms are therefore read through the
 * same list, and ItemAffected returns its first entry.
 */
using System;
using System.Collections.Generic;

namespace NorleRio.PrintMonitor.Model
{
    public class DataChangeEventArgs<T> : EventArgs
    {
        private DataChangeFlagEnum _dataChangeFlag;
        private List<T> _itemsAffected;
        private object _extraParam;

        public DataChangeEventArgs(DataChangeFlagEnum flag, T itemAffected)
        {
            this._dataChangeFlag = flag;
            this._itemsAffected = new List<T>();
            this._itemsAffected.Add(itemAffected);
        }

        public DataChangeEventArgs(DataChangeFlagEnum flag, List<T> itemsAffected)
        {
            this._dataChangeFlag = flag;
            this._itemsAffected = new List<T>();
            // AddRange copies the element references, so adding to or removing from the caller's
            // list later does not change this event. A null list makes AddRange throw
            // ArgumentNullException.
            this._itemsAffected.AddRange(itemsAffected);
        }

        public DataChangeEventArgs(DataChangeFlagEnum flag, T itemAffected, object extraParam)
            : this(flag, itemAffected)
        {
            this._extraParam = extraParam;
        }

        public DataChangeEventArgs(DataChangeFlagEnum flag, List<T> itemsAffected, object extraParam)
            : this(flag, itemsAffected)
        {
            this._extraParam = extraParam;
        }

        public DataChangeFlagEnum DataChangeFlag
        {
            get { return this._dataChangeFlag; }
        }

        /// <summary>
        /// Returns the first item, or default(T) when a list constructor was given an empty list.
        /// </summary>
        public T ItemAffected
        {
            get
            {
                if (this._itemsAffected.Count > 0)
                {
                    return this._itemsAffected[0];
                }

                return default(T);
            }
        }

        /// <summary>
        /// Returns the internal list itself, so a handler that changes it changes what later
        /// handlers see.
        /// </summary>
        public List<T> ItemsAffected
        {
            get { return this._itemsAffected; }
        }

        public object ExtraParam
        {
            get { return this._extraParam; }
        }
    }
}
