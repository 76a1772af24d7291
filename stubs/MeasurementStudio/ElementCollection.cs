// Stand-in for the element collections of NationalInstruments.UI (a graph's plots and axes, a
// legend's items): a list that tells its owner when it changes. Own code written from its callers.
using System;
using System.Collections.ObjectModel;

namespace NationalInstruments.UI
{
    public sealed class ElementCollection<T> : Collection<T>
    {
        private readonly Action<T> _added;
        private readonly Action<T> _removed;

        internal ElementCollection(Action<T> added, Action<T> removed)
        {
            _added = added;
            _removed = removed;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _added(item);
        }

        protected override void SetItem(int index, T item)
        {
            var old = this[index];
            base.SetItem(index, item);
            _removed(old);
            _added(item);
        }

        protected override void RemoveItem(int index)
        {
            var old = this[index];
            base.RemoveItem(index);
            _removed(old);
        }

        protected override void ClearItems()
        {
            var old = new T[Count];
            CopyTo(old, 0);
            base.ClearItems();
            foreach (var item in old)
            {
                _removed(item);
            }
        }
    }
}
