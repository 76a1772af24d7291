using System;

namespace TorteDex.SensorExplorer.Model
{
    /// <summary>
    /// Event data that carries one value.
    /// </summary>
    public class SingleValueEventArgs<T> : EventArgs
    {
        public SingleValueEventArgs(T item)
        {
            Item = item;
        }

        public T Item { get; private set; }
    }
}
