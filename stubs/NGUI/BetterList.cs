// Replaces NGUI's BetterList (written for this project from its callers): a list with a public size.
using System.Collections.Generic;

public class BetterList<T>
{
    readonly List<T> mList = new List<T>();

    public int size => mList.Count;
    public T this[int i] => mList[i];
    public void Add(T item) => mList.Add(item);
    public void Insert(int index, T item) => mList.Insert(index, item);
    public bool Remove(T item) => mList.Remove(item);
    public void RemoveAt(int index) => mList.RemoveAt(index);
    public void Sort(System.Comparison<T> comparer) => mList.Sort(comparer);
}
