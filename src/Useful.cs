/*
 * Extension helpers for GameObjects, arrays and vectors: component lookup, position snapshots,
 * shuffling, copying, bulk activation, and coroutines that move an object in small timed steps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public static class Useful
{
    public static Button Button(this GameObject g)
    {
        return g.GetComponent<Button>();
    }

    /// <summary>
    /// Returns world positions in the same order as the input array.
    /// </summary>
    public static Vector3[] Positions(this GameObject[] gs)
    {
        List<Vector3> positions = new List<Vector3>();

        foreach (var g in gs)
        {
            var p = g.transform.position;

            positions.Add(new Vector3(p.x, p.y, p.z));
        }

        return positions.ToArray();
    }
    /// <summary>
    /// Shuffles into a new array and leaves arr untouched; each round takes a random remaining
    /// index. For example, with 3 items, spots 1, 1, 0 give the order 1, 2, 0. An empty array gives
    /// an empty one.
    /// </summary>
    public static T[] Randomize<T>(this T[] arr)
    {
        List<T> randomized = new List<T>();
        List<int> ints = new List<int>();
        List<int> indexChoice = new List<int>();
       

        for (int i = 0; i < arr.Length; i++)
        {
            ints.Add(i);
        }

        while (ints.Count > 0)
        {
            int spot = UnityEngine.Random.Range(0, ints.Count);
            indexChoice.Add(ints[spot]);
            ints.RemoveAt(spot);
        }

        foreach (var chosen in indexChoice)
        {
            randomized.Add(arr[chosen]);
        }
        return randomized.ToArray();
    }


    static public bool HasComponentInChildren<T>(this GameObject g, bool ParentHasToo = true)
    {
        try
        {
            T[] components = g.GetComponentsInChildren<T>();
            // GetComponentsInChildren includes the object itself, so with ParentHasToo at least
            // two matches are needed; otherwise one is enough. Any exception gives false.
            if (components != null && components.Length > (ParentHasToo ? 1 : 0))
            {
                return true;
            }
            return false;
        }
        catch
        {
            return false;
        }

    }

    static public Vector3 Copy(this Vector3 v)
    {
        return new Vector3(v.x, v.y, v.z);
    }
    static public Vector3[] Copy(this Vector3[] vs)
    {
        List<Vector3> v = new List<Vector3>();
        foreach (var ves in vs)
        {
            v.Add(new Vector3(ves.x, ves.y, ves.z));
        }
        return v.ToArray();
    }

    static public void SetActive(this GameObject[] gs, bool b)
    {
        foreach (var g in gs)
        {
            g.SetActive(b);
        }
    }

    static public System.Collections.IEnumerator TranslateOverTime(this GameObject g, int milliseconds, Vector3 movement)
    {
        // Movement is flattened to the XY plane and applied in local space as milliseconds equal
        // slices, one slice per wait. Zero slices moves nothing.
        movement.z = 0;

        for (int i = 0; i < milliseconds; i++)
        {
            g.transform.Translate(movement / milliseconds);
            yield return new WaitForSecondsRealtime(.001f);
        }
    }
    static public System.Collections.IEnumerator TranslateOverTime(this GameObject g, Vector3 target, int milliseconds)
    {
        // The offset is fixed at the start, so the object moves in world space to where target was
        // at that moment. For example, an offset of (10,0,0) over 5 steps moves 2 units per step.
        var offset = target - g.transform.position;

        for (int i = 0; i < milliseconds; i++)
        {
            g.transform.Translate(offset / milliseconds, Space.World);
            yield return new WaitForSecondsRealtime(.001f);
        }
    }
}
