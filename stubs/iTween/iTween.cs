// Stand-in for the iTween library, a small working replacement: ValueTo tweens a float, int or
// Vector3 from "from" to "to" over "time" seconds with the "easetype", sending "onupdate" (and
// "oncomplete") to the target by name each frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutExpo,
        easeOutBack,
        easeOutElastic
    }

    private Hashtable args;
    private float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        target.AddComponent<iTween>().args = args;
    }

    /// <summary>
    /// Only time, easetype, from, to, onupdate and oncomplete are read in this stub, so keys such
    /// as delay or looptype have no effect, unlike iTween.
    /// </summary>
    void Update()
    {
        float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        elapsed += Time.deltaTime;
        float t = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
        float eased = Ease(args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo, t);
        if (args.ContainsKey("onupdate"))
        {
            gameObject.SendMessage((string)args["onupdate"], Value(args["from"], args["to"], eased));
        }
        if (t >= 1)
        {
            if (args.ContainsKey("oncomplete"))
            {
                gameObject.SendMessage((string)args["oncomplete"]);
            }
            Destroy(this);
            enabled = false;
        }
    }

    private static object Value(object from, object to, float t)
    {
        if (from is Vector3 a)
        {
            return a + ((Vector3)to - a) * t;
        }
        if (from is int i)
        {
            return (int)Math.Round(i + ((int)to - i) * t);
        }
        float f = Convert.ToSingle(from);
        return f + (Convert.ToSingle(to) - f) * t;
    }

    private static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.linear:
                return t;
            case EaseType.easeOutBack:
                t -= 1;
                return t * t * (2.70158f * t + 1.70158f) + 1;
            case EaseType.easeOutElastic:
                return t <= 0 || t >= 1 ? t : Mathf.Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * (2 * Mathf.PI / 3)) + 1;
            default:
                return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
        }
    }
}
