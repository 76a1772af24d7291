using System;

namespace TorteDex.SensorExplorer.Model
{
    /// <summary>
    /// Event data that carries two values.
    /// </summary>
    public class DoubleValueEventArgs<T1, T2> : EventArgs
    {
        public DoubleValueEventArgs(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        public T1 Item1 { get; private set; }

        public T2 Item2 { get; private set; }
    }
}
