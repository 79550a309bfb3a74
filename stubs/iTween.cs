// Stand-in for the iTween tween library, written from the project's calls to it (not iTween's
// code): each tween is an iTween script put on its target, which removes itself when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutQuad, easeOutBack, spring }

    string method;
    Hashtable args;
    float time, delay, elapsed;
    bool running;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>From "from" to "to"; each value is sent to "onupdate" on "onupdatetarget".</summary>
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }
    /// <summary>To "x", "y", "z" (the ones given), local with "islocal".</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    /// <summary>To the angles "x", "y", "z" in degrees.</summary>
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
    /// <summary>The scale springs out by "amount" and back.</summary>
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punch", args); }

    static void Launch(GameObject target, string method, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.method = method;
        tween.args = args;
        tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
    }

    bool IsLocal { get { return args.Contains("islocal") && (bool)args["islocal"]; } }

    Vector3 Axes(Vector3 v)
    {
        return new Vector3(args.Contains("x") ? Convert.ToSingle(args["x"]) : v.x, args.Contains("y") ? Convert.ToSingle(args["y"]) : v.y,
                           args.Contains("z") ? Convert.ToSingle(args["z"]) : v.z);
    }

    void Begin()
    {
        running = true;
        if (method == "value") { from = new Vector3(Convert.ToSingle(args["from"]), 0); to = new Vector3(Convert.ToSingle(args["to"]), 0); }
        else if (method == "move") { from = IsLocal ? transform.localPosition : transform.position; to = Axes(from); }
        else if (method == "rotate") { from = IsLocal ? transform.localEulerAngles : transform.eulerAngles; to = Axes(from); }
        else { from = transform.localScale; to = (Vector3)args[method == "scale" ? "scale" : "amount"]; }
    }

    /// <summary>
    /// A punch here swells the scale once along a half sine, from + to * sin(p * pi), and ends back
    /// at the start, where iTween's punch shakes back and forth and dies away.
    /// </summary>
    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!running) Begin();
        float p = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
        Vector3 v = Vector3.LerpUnclamped(from, to, Ease(p));
        if (method == "value")
            (args["onupdatetarget"] as GameObject ?? gameObject).SendMessage((string)args["onupdate"], v.x);
        else if (method == "move" && IsLocal) transform.localPosition = v;
        else if (method == "move") transform.position = v;
        else if (method == "rotate" && IsLocal) transform.localEulerAngles = v;
        else if (method == "rotate") transform.eulerAngles = v;
        else if (method == "scale") transform.localScale = v;
        else transform.localScale = from + to * (float)Math.Sin(p * Math.PI);
        if (p < 1f) return;
        Destroy(this);
        if (args.Contains("oncomplete"))
            (args["oncompletetarget"] as GameObject ?? gameObject).SendMessage((string)args["oncomplete"]);
    }

    float Ease(float p)
    {
        // Without an easetype the tween runs linear here, where iTween's default ease is
        // easeOutExpo.
        EaseType type = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        if (type == EaseType.easeOutQuad) return 1f - (1f - p) * (1f - p);
        if (type == EaseType.easeOutBack) { float s = 1.70158f, q = p - 1f; return q * q * ((s + 1f) * q + s) + 1f; }
        if (type == EaseType.spring) return 1f - (float)(Math.Cos(p * Math.PI * 2.5) * (1f - p) * (1f - p));
        return p;
    }
}
