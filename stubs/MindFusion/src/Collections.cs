// Stand-in for MindFusion.Diagramming (MindFusion Diagramming for WinForms): the list type behind
// the diagram's node, link, layer and selection collections. The owner is told of every item added
// or removed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace MindFusion.Diagramming
{
    public class CollectionBase<T> : IList<T>
    {
        private readonly List<T> _items = new List<T>();
        private readonly Action<T> _added;
        private readonly Action<T> _removed;

        internal CollectionBase() { }

        internal CollectionBase(Action<T> added, Action<T> removed)
        {
            _added = added;
            _removed = removed;
        }

        public int Count { get { return _items.Count; } }
        public bool IsReadOnly { get { return false; } }

        public T this[int index]
        {
            get { return _items[index]; }
            set { SetAt(index, value); }
        }

        public void Add(T item)
        {
            _items.Add(item);
            if (_added != null) _added(item);
        }

        public void Insert(int index, T item)
        {
            _items.Insert(index, item);
            if (_added != null) _added(item);
        }

        public void SetAt(int index, T item)
        {
            T old = _items[index];
            _items[index] = item;
            if (_removed != null) _removed(old);
            if (_added != null) _added(item);
        }

        public bool Remove(T item)
        {
            int index = _items.IndexOf(item);
            if (index < 0) return false;
            RemoveAt(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            T item = _items[index];
            _items.RemoveAt(index);
            if (_removed != null) _removed(item);
        }

        public void Clear()
        {
            T[] items = _items.ToArray();
            _items.Clear();
            if (_removed != null)
                foreach (T item in items) _removed(item);
        }

        public bool Contains(T item) { return _items.Contains(item); }
        public int IndexOf(T item) { return _items.IndexOf(item); }
        public void CopyTo(T[] array, int arrayIndex) { _items.CopyTo(array, arrayIndex); }
        public T[] ToArray() { return _items.ToArray(); }
        public IEnumerator<T> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }
}
