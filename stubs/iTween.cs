// Stand-in for the iTween plug-in: MoveTo puts the object at the given viewport x/y at once and
// FadeTo sets the GUITexture's alpha; delays and easing are not played out.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType { easeOutExpo }

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var p = target.transform.position;
        if (args.ContainsKey("x")) p.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) p.y = Convert.ToSingle(args["y"]);
        target.transform.position = p;
    }

    public static void FadeTo(GameObject target, Hashtable args)
    {
        var color = target.guiTexture.color;
        color.a = Convert.ToSingle(args["alpha"]);
        target.guiTexture.color = color;
    }
}
