// Stand-in for iTween, the tweening library: a component that moves scale, position or the
// renderer's alpha linearly to its target over "time" seconds, ping-pongs for ever on request, and
// at its end sends "onComplete" by name and removes itself. A new tween of the same kind replaces
// the running one.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    public enum LoopType { none, pingPong }

    string kind, onComplete;
    Vector3 from, to;
    float time, elapsed;
    bool pingPong;

    /// <summary>Keys are matched case-insensitively.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i].ToString().ToLower()] = args[i + 1];
        return hash;
    }

    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, "scale", target.transform.localScale, (Vector3)args["scale"]);
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, "move", target.transform.position, Axes(target.transform.position, args, false));
    public static void MoveBy(GameObject target, Hashtable args) => Launch(target, args, "move", target.transform.position, Axes(target.transform.position, args, true));

    public static void FadeTo(GameObject target, Hashtable args)
    {
        var renderer = target.GetComponent<Renderer>();
        if (renderer != null) Launch(target, args, "alpha", new Vector3(renderer.material.color.a, 0, 0), new Vector3(Convert.ToSingle(args["alpha"]), 0, 0));
    }

    static Vector3 Axes(Vector3 position, Hashtable args, bool by)
    {
        float[] v = { position.x, position.y, position.z };
        string[] axes = { "x", "y", "z" };
        for (int i = 0; i < 3; i++) if (args.ContainsKey(axes[i])) v[i] = (by ? v[i] : 0) + Convert.ToSingle(args[axes[i]]);
        return new Vector3(v[0], v[1], v[2]);
    }

    /// <summary>
    /// Only time, looptype and oncomplete are read; any easetype or delay argument is ignored, so
    /// every tween runs linearly and starts at once, whereas iTween eases with easeOutExpo unless
    /// told otherwise and honours a delay.
    /// </summary>
    static void Launch(GameObject target, Hashtable args, string kind, Vector3 from, Vector3 to)
    {
        foreach (var running in target.components.OfType<iTween>().Where(t => t.kind == kind).ToArray()) Destroy(running);
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.from = from;
        tween.to = to;
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        tween.pingPong = Equals(args["looptype"], LoopType.pingPong);
        tween.onComplete = args["oncomplete"] as string;
        if (tween.time <= 0) tween.Update();
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float f = time > 0 ? Math.Min(elapsed / time, 1) : 1;
        var v = Vector3.Lerp(from, to, f);
        if (kind == "scale") transform.localScale = v;
        else if (kind == "move") transform.position = v;
        else
        {
            var material = GetComponent<Renderer>().material;
            var c = material.color;
            material.color = new Color(c.r, c.g, c.b, v.x);
        }
        if (f < 1) return;
        if (pingPong)
        {
            (from, to) = (to, from);
            elapsed = 0;
            return;
        }
        Destroy(this);
        if (onComplete != null) gameObject.SendMessage(onComplete);
    }
}
