// Stand-in for the iTween animation package: MoveTo, MoveBy and RotateBy move or turn their object over
// game time. Every ease is linear; a pingPong loop goes there and back for ever.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInOutExpo,
        easeInOutBack
    }

    enum Kind
    {
        MoveTo,
        MoveBy,
        RotateBy
    }

    Kind kind;
    Vector3 amount;
    Vector3 startPosition;
    Quaternion startRotation;
    bool isLocal;
    bool pingPong;
    bool begun;
    bool forward = true;
    float time = 1f;
    float delay;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd trailing argument is dropped here, whereas iTween's own Hash logs an error and
        // returns null.
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i].ToString().ToLower()] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.MoveTo).amount = (Vector3)args["position"];
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.MoveBy).amount = Axes(args);
    }

    /// <summary>The amounts count whole turns.</summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.RotateBy).amount = Axes(args) * 360f;
    }

    static Vector3 Axes(Hashtable args)
    {
        return new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
    }

    static float Number(Hashtable args, string key, float defaultValue)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : defaultValue;
    }

    static iTween Launch(GameObject target, Hashtable args, Kind kind)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.time = Number(args, "time", 1f);
        tween.delay = Number(args, "delay", 0f);
        tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.pingPong = args.ContainsKey("looptype") && args["looptype"].ToString() == "pingPong";
        return tween;
    }

    void Update()
    {
        delay -= Time.deltaTime;
        if (delay > 0f)
            return;
        if (!begun)
        {
            begun = true;
            startPosition = kind == Kind.MoveTo && !isLocal ? transform.position : transform.localPosition;
            startRotation = transform.localRotation;
        }
        elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(elapsed / time);
        Apply(forward ? t : 1f - t);
        if (t < 1f)
            return;
        if (pingPong)
        {
            forward = !forward;
            elapsed = 0f;
        }
        else
        {
            Destroy(this);
        }
    }

    void Apply(float t)
    {
        if (kind == Kind.RotateBy)
            transform.localRotation = startRotation * Quaternion.Euler(amount * t);
        else if (kind == Kind.MoveBy)
            transform.localPosition = startPosition + amount * t;
        else if (isLocal)
            transform.localPosition = Vector3.Lerp(startPosition, amount, t);
        else
            transform.position = Vector3.Lerp(startPosition, amount, t);
    }
}
