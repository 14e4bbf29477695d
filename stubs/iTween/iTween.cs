// Small working replacement of the iTween plugin (not iTween's code), written from the game's
// calls: Hash, MoveTo and RotateTo with the keys the scripts pass. A tween is a component on its
// object that runs over game time, frame by frame, and sends oncomplete to its target at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutExpo }
    public enum LoopType { pingPong }

    bool rotate, local, pingPong;
    float time, delay, startTime;
    EaseType ease = EaseType.easeOutExpo;
    Hashtable args;
    Vector3 from, to;
    bool begun;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, false);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, true);

    static void Launch(GameObject target, Hashtable raw, bool rotate)
    {
        var args = new Hashtable();
        foreach (DictionaryEntry e in raw) args[e.Key.ToString().ToLowerInvariant()] = e.Value;
        foreach (iTween old in target.GetComponents(typeof(iTween)))
            if (old.rotate == rotate) Destroy(old);
        var t = target.AddComponent<iTween>();
        t.rotate = rotate;
        t.args = args;
        t.local = args["islocal"] is bool b && b;
        t.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        t.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0;
        if (args["easetype"] != null) t.ease = (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString());
        t.pingPong = args["looptype"]?.ToString() == LoopType.pingPong.ToString();
        t.startTime = Time.time;
        if (t.delay == 0) t.Begin();
    }

    Vector3 Current() => rotate ? (local ? transform.localEulerAngles : transform.eulerAngles) : (local ? transform.localPosition : transform.position);

    void Begin()
    {
        begun = true;
        from = Current();
        to = args["position"] is Vector3 p ? p : from;
        if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) to.z = Convert.ToSingle(args["z"]);
        if (rotate) to = new Vector3(Near(from.x, to.x), Near(from.y, to.y), Near(from.z, to.z));
    }

    // Turns the shorter way round, as iTween does.
    static float Near(float from, float to) => from + ((to - from) % 360 + 540) % 360 - 180;

    void Apply(float t)
    {
        float e = ease == EaseType.linear || t >= 1 ? t : 1 - (float)Math.Pow(2, -10 * t);
        Vector3 v = Vector3.Lerp(from, to, e);
        if (rotate && local) transform.localRotation = Quaternion.Euler(v);
        else if (rotate) transform.rotation = Quaternion.Euler(v);
        else if (local) transform.localPosition = v;
        else transform.position = v;
    }

    // Runs over game time from the call: it reaches the end in the frame its time is up.
    void Update()
    {
        float elapsed = Time.time - startTime - delay;
        if (elapsed < -1e-4f) return;
        if (!begun) Begin();
        float t = time > 0 && elapsed < time - 1e-4f ? Mathf.Clamp01(elapsed / time) : 1;
        Apply(t);
        if (t < 1) return;
        if (pingPong)
        {
            (from, to) = (to, from);
            startTime = Time.time - delay;
            return;
        }
        Destroy(this);
        if (args["oncomplete"] is string method)
            (args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(method);
    }
}
