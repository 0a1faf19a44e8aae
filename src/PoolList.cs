/*
 * A list that reuses its items. Only the first count entries are live, and Clear just resets
 * count. Create hands back a parked item from past count before it makes a new one with new T().
 * Removal shifts the later live items down and parks the removed item just past the live range,
 * where the next Create reuses it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PoolList<T> where T : new()
{
    private List<T> items;
    private int count;

    public PoolList()
    {
        items = new List<T>();
    }

    public PoolList(int capacity)
    {
        items = new List<T>(capacity);
    }

    public int Count { get { return count; } }
    /// <summary>
    /// The indexer also accepts indices of parked items beyond Count.
    /// </summary>
    public T this[int i] { get { return items[i]; } }

    public IEnumerator<T> GetEnumerator()
    {
        for(int i = 0; i < count; ++i)
        {
            yield return items[i];
        }
    }

    public void Clear()
    {
        count = 0;
    }

    public int IndexOf(T item)
    {
        for(int i = 0; i < count; ++i)
        {
            if (items[i].Equals(item))
            {
                return i;
            }
        }
        return -1;
    }

    public T Create()
    {
        T obj = default(T);
        if(count < items.Count)
        {
            obj = items[count];
        }
        else
        {
            obj = new T();
            items.Add(obj);
        }
        ++count;
        return obj;
    }

    public void Remove(T item)
    {
        for(int i = 0; i < count; ++i)
        {
            if (items[i].Equals(item))
            {
                --count;
                Cycle(i);
                // After the shift, slot count holds a duplicate of the last live item, and
                // overwriting it keeps the removed item in the pool. For example, removing A from
                // live A, B, C leaves B, C live and A parked.
                items[count] = item;
                break;
            }
        }
    }

    public void RemoveAt(int idx)
    {
        var debugCopy = new List<T>(items);

        Debug.Log("RemoveAt: " + idx + ", count: " + items.Count);
        if (idx < count)
        {
            T item = items[idx];
            --count;
            Cycle(idx);
            items[count] = item;
        }

        Debug.Log("Test: " + debugCopy.Count);
    }

    private void Cycle(int idx)
    {
        for(int i = idx; i < count; ++i)
        {
            items[i] = items[i + 1];
        }
    }
}
