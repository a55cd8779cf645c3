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

        public void RemoveAt(int index)
        {
            Check(index);
            Array.Copy(data, index + 1, data, index, Count - index - 1);
            data[--Count] = default(T);
        }

        public bool Remove(T item)
        {
            int i = IndexOf(item);
            if (i < 0) return false;
            RemoveAt(i);
            return true;
        }

        public bool Contains(T item) { return IndexOf(item) >= 0; }

        public void Clear()
        {
            Array.Clear(data, 0, data.Length);
            Count = 0;
        }

        int IndexOf(T item)
        {
            var eq = EqualityComparer<T>.Default;
            for (int i = 0; i < Count; i++) if (eq.Equals(data[i], item)) return i;
            return -1;
        }

        void Check(int i)
        {
            if (i < 0 || i >= Count) throw new ArgumentOutOfRangeException(nameof(i), i, "SmallList index out of range (Count " + Count + ")");
        }
    }
}
