using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wraps a list that ignores null values. Out-of-range reads give default(T) and do not throw.
/// </summary>
public class MArray<T>
{
	private List<T> list_value = new List<T>();

	public virtual T this[int index]
	{
		get
		{
			// A negative index or one past the end gives default(T).
			if (list_value == null || list_value.Count - 1 < index || index < 0)
			{
				return default(T);
			}
			return list_value[index];
		}
	}

	public virtual int Length
	{
		get
		{
			if (list_value == null)
			{
				return 0;
			}
			return list_value.Count;
		}
	}

	public virtual void Add(T value)
	{
		if (value != null)
		{
			list_value.Add(value);
		}
	}

	public virtual void AddRange(T[] array_value)
	{
		if (array_value != null)
		{
			list_value.AddRange(array_value);
		}
	}

	public virtual void Remove(T value)
	{
		if (value != null)
		{
			list_value.Remove(value);
		}
	}

	public virtual void RemoveAt(int indexAt)
	{
		// Unlike the indexer, this has no range check, so a bad index makes the list throw.
		list_value.RemoveAt(indexAt);
	}

	public virtual void Clear()
	{
		list_value.Clear();
	}
}
