// Stand-in for the EnhancedScroller plug-in's list type (EnhancedUI.SmallList<T>): a growable array with a count.
using System;
using System.Collections.Generic;

namespace EnhancedUI
{
    public class SmallList<T>
    {
        /// <summary>The backing array; only the first Count entries are in the list.</summary>
        public T[] data = new T[0];
        public int Count { get; private set; }

        public T this[int i]
        {
            get { Check(i); return data[i]; }
            set { Check(i); data[i] = value; }
        }

        public void Add(T item)
        {
            if (Count == data.Length) Array.Resize(ref data, Math.Max(4, data.Length * 2));
            data[Count++] = item;
        }

        void Check(int i)
        {
            if (i < 0 || i >= Count) throw new ArgumentOutOfRangeException(nameof(i), i, "SmallList index out of range (Count " + Count + ")");
        }
    }
}
