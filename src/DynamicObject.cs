/*
 * Keeps an insertion-ordered map in one flat ArrayList, so an entry can be reached by key or by
 * pair position. Each lookup scans the key slots in turn. Adding or setting a key first removes
 * any existing pair, so keys stay unique but a re-set key moves to the end.
 */
using System;
using System.Collections;
using UnityEngine;

/**
 * Dynamic Object
 * @params		ValueKey there two index the first is the key and the second is the value
 */
public class DynamicObject
{
    /// <summary>
    /// Slot 2n holds the key of pair n and slot 2n+1 holds its value; Count is half the list
    /// length.
    /// </summary>
    private ArrayList ValueKey;
    /**
     * the constructor function
     */
    public DynamicObject()
    {
        ValueKey = new ArrayList();
    }

    /**
    * accessor
    */
    public System.Object this[System.Object key, String type = "object"]
    {
        get
        {
            int Index = ContainsKey(key);
            if (Index != -1)
            {
                return this[Index];
            }
            return null;
        }
        // The new pair is appended, not written in place: after a=1, b=2, setting a=3 leaves pairs
        // b,a, and a's pair index goes from 0 to 1.
        set
        {
            int Index = ContainsKey(key);
            if (Index != -1)
            {
                RemoveAt(Index);
            }
            
            ValueKey.Add(key);
            ValueKey.Add(value);
        }
    }


    /// <summary>
    /// Returns the pair index (slot divided by 2), not the list slot, or -1 when absent;
    /// Object.Equals is tested against key slots only.
    /// </summary>
    public int ContainsKey(System.Object key)
    {
        for (int i = 0; i < ValueKey.Count; i += 2)
        {
            if (System.Object.Equals(ValueKey[i], key))
            {
                return i / 2;
            }
        }
        return -1;
    }
    public int ContainsKey(int key)
    {
        for (int i = 0; i < ValueKey.Count; i += 2)
        {
            if ((ValueKey[i] is int) && (int)ValueKey[i] == key)
            {
                return i / 2;
            }
        }
        return -1;
    }
    public void RemoveByKey(System.Object key)
    {
        int Index = ContainsKey(key);
        if (Index != -1)
        {
            RemoveAt(Index);
        }

    }
    public void RemoveByKey(int key)
    {
        int Index = ContainsKey(key);
        if (Index != -1)
        {
            RemoveAt(Index);
        }

    }
    /// <summary>
    /// Reads the value of pair n from slot 2n+1, or null past the end. An int argument fits this
    /// indexer exactly, so obj[5] reads the sixth pair instead of looking up key 5.
    /// </summary>
    public System.Object this[int index]
    {
        get
        {
            index = index * 2;
            if (index < ValueKey.Count)
            {
                return ValueKey[index + 1];
            }
            else
            {
                return null;
            }
        }
    }
    public void Add(System.Object key, System.Object value)
    {
        int Index = ContainsKey(key);
        if (Index != -1)
        {
            RemoveAt(Index);
        }
        ValueKey.Add(key);
        ValueKey.Add(value);
    }
    /// <summary>
    /// Takes a pair index and removes both of its slots; ArrayList.RemoveRange throws if that pair
    /// does not exist.
    /// </summary>
    public void RemoveAt(int index)
    {
        index = index * 2;
        ValueKey.RemoveRange(index, 2);
    }
    public int Count
    {
        get
        {
            return ValueKey.Count / 2;
        }
    }

    public void Clear()
    {
        ValueKey = new ArrayList();
    }
}
