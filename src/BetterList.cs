/*
 * A growable array whose buffer and size are public, so that loops can read them without the
 * bounds checks of List. Pop takes the last item.
 */
using System.Collections.Generic;

[System.Serializable]
public class BetterList<T>
{
    public T[] buffer;
    public int size = 0;

    public T this[int i]
    {
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = 0; i < size; ++i)
        {
            yield return buffer[i];
        }
    }

    public void Add(T item)
    {
        if (null == buffer || size == buffer.Length)
        {
            System.Array.Resize(ref buffer, null == buffer ? 8 : buffer.Length * 2);
        }

        buffer[size++] = item;
    }

    public void RemoveAt(int index)
    {
        if (index >= 0 && index < size)
        {
            --size;
            System.Array.Copy(buffer, index + 1, buffer, index, size - index);
            buffer[size] = default(T);
        }
    }

    public T Pop()
    {
        if (size == 0)
        {
            return default(T);
        }

        T item = buffer[--size];
        buffer[size] = default(T);
        return item;
    }

    public void Clear()
    {
        if (null != buffer)
        {
            System.Array.Clear(buffer, 0, size);
        }

        size = 0;
    }
}
