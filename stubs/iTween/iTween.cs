// Stand-in for iTween: MoveTo/MoveBy tweens that move an object over game time and remove themselves at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutQuad,
        easeOutCubic,
        easeInCubic
    }

    private Vector3 from;
    private Vector3 to;
    private float time;
    private float elapsed;
    private bool isLocal;
    private EaseType easeType;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        // An odd argument count drops the last key here with no message, while iTween's own Hash
        // logs an error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
        Vector3 start = local ? target.transform.localPosition : target.transform.position;
        Vector3 end = args.ContainsKey("position") ? (Vector3)args["position"] : start;
        end.x = Axis(args, "x", end.x);
        end.y = Axis(args, "y", end.y);
        end.z = Axis(args, "z", end.z);
        Launch(target, args, start, end, local);
    }

    // The amount is along the object's own axes.
    public static void MoveBy(GameObject target, Hashtable args)
    {
        Vector3 amount = args.ContainsKey("amount") ? (Vector3)args["amount"] : Vector3.zero;
        amount = new Vector3(Axis(args, "x", amount.x), Axis(args, "y", amount.y), Axis(args, "z", amount.z));
        Vector3 start = target.transform.localPosition;
        Launch(target, args, start, start + target.transform.localRotation * amount, true);
    }

    private static float Axis(Hashtable args, string key, float value)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value;
    }

    private static void Launch(GameObject target, Hashtable args, Vector3 start, Vector3 end, bool local)
    {
        foreach (iTween running in target.GetComponents<iTween>())
        {
            running.enabled = false;
            Destroy(running);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.from = start;
        tween.to = end;
        tween.isLocal = local;
        tween.time = Axis(args, "time", 1f);
        // With no easeType given this stub eases with easeOutQuad, while iTween's own default is
        // easeOutExpo.
        tween.easeType = args.ContainsKey("easeType") ? (EaseType)args["easeType"] : EaseType.easeOutQuad;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Vector3 position = from + (to - from) * Ease(t);
        if (isLocal)
            transform.localPosition = position;
        else
            transform.position = position;
        if (t >= 1f)
            Destroy(this);
    }

    private float Ease(float t)
    {
        switch (easeType)
        {
            case EaseType.easeOutQuad:
                return t * (2f - t);
            case EaseType.easeOutCubic:
                return 1f - (1f - t) * (1f - t) * (1f - t);
            case EaseType.easeInCubic:
                return t * t * t;
            default:
                return t;
        }
    }
}
