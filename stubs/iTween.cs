// Stand-in for iTween, the tweening plug-in: a tween's end state is set at once; nothing is
// animated over time.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Ends at the x, y and z given; an axis not given keeps its scale.</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Vector3 s = target.transform.localScale;
        target.transform.localScale = new Vector3(Axis(args, "x", s.x), Axis(args, "y", s.y), Axis(args, "z", s.z));
    }

    /// <summary>Starts at the x and y given and ends at the scale the target has: that end state is already there.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args) { }

    static float Axis(Hashtable args, string axis, float current) => args.ContainsKey(axis) ? Convert.ToSingle(args[axis]) : current;
}
