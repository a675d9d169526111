using System.Collections.Generic;
using System;
// a group can be filled with elements, from which stuff can be drawn. by default, drawn items are removed from the pool, but can be readded via. the remove tag,
public class group<T>
{
    protected List<T> items; // a list of objects to be drawn from.

    public group()
    {
        items = new List<T>();
    }

    public void Add(T item)
    {
        items.Add(item);
    }
    public bool Remove(T item)
    {
        return items.Remove(item);
    }
    /// <summary>
    /// Returns the live list, so changes made by the caller change the group too.
    /// </summary>
    public List<T> GetAll()
    {
        return items;
    }
    public void Clear()
    {
        items.Clear();
    }

    public int Count
    {
        get { return items.Count; }
    }
    public T Find(Predicate<T> predicate)
    {
        return items.Find(predicate);
    }

    /// <summary>
    /// Throws on an empty group, since Range(0, 0) gives 0 and items[0] doesn't exist.
    /// </summary>
    public T selectRandom(bool remove = true)
    {
        var index = UnityEngine.Random.Range(0, items.Count);
        var ret = items[index];
        if(remove)
        {
            // With duplicates, the first equal entry is removed, not necessarily the drawn slot.
            // The returned value is the same either way.
            items.Remove(items[index]);
        }
        return ret;
    }

    /// <summary>
    /// Fisher-Yates shuffle. It uses System.Random, so Unity's random seed doesn't affect it.
    /// </summary>
    public void Shuffle()
    {
        Random rand = new Random();
       
        // For each spot in the array, pick a random item to swap into that spot.
        for (int i = items.Count - 1; i > 0; i--)
        {
            int j = rand.Next(0, i + 1);
            T temp = items[i];
            items[i] = items[j];
            items[j] = temp;
        }
    }

}
