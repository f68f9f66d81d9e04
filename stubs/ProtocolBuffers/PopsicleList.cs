// Replaces the protobuf-csharp-port runtime (written for this project): the list a repeated field is kept in.
// It can be changed while its message is being built and is read-only ("frozen") once the message is built or parsed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Google.ProtocolBuffers.Collections
{
    /// <summary>What the message base needs of a repeated field's list without knowing its element type.</summary>
    internal interface IFreezableList
    {
        int Count { get; }
        void AddObject(object item);
        void MakeReadOnly();
        IFreezableList CopyUnfrozen();
    }

    public sealed class PopsicleList<T> : IList<T>, IFreezableList
    {
        internal static readonly PopsicleList<T> Empty = new PopsicleList<T> { frozen = true };

        private readonly List<T> items = new List<T>();
        private bool frozen;

        public int Count => items.Count;
        public bool IsReadOnly => frozen;

        public T this[int index]
        {
            get => items[index];
            set { CheckWritable(value); items[index] = value; }
        }

        public void Add(T item)
        {
            CheckWritable(item);
            items.Add(item);
        }

        public void Insert(int index, T item)
        {
            CheckWritable(item);
            items.Insert(index, item);
        }

        public bool Remove(T item)
        {
            CheckWritable();
            return items.Remove(item);
        }

        public void RemoveAt(int index)
        {
            CheckWritable();
            items.RemoveAt(index);
        }

        public void Clear()
        {
            CheckWritable();
            items.Clear();
        }

        public bool Contains(T item) => items.Contains(item);
        public int IndexOf(T item) => items.IndexOf(item);
        public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

        void IFreezableList.AddObject(object item) => Add((T)item);
        void IFreezableList.MakeReadOnly() => frozen = true;

        IFreezableList IFreezableList.CopyUnfrozen()
        {
            var copy = new PopsicleList<T>();
            copy.items.AddRange(items);
            return copy;
        }

        private void CheckWritable()
        {
            if (frozen) throw new NotSupportedException("the list of a built message cannot be changed");
        }

        private void CheckWritable(T item)
        {
            CheckWritable();
            if (item == null) throw new ArgumentNullException(nameof(item));
        }
    }
}
