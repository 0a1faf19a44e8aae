// Stand-in for the iTween library: ValueTo, PunchScale and Stop, each tween a component on its target that moves with game time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, bounce, easeInBounce, easeOutBounce, easeInOutBounce,
        easeInBack, easeOutBack, easeInOutBack, elastic, easeInElastic, easeOutElastic, easeInOutElastic, punch
    }

    private Hashtable args;
    private EaseType easeType;
    private float duration;
    private float delay;
    private float elapsed;
    private bool realTime;
    private bool isPunch;
    private Vector3 punchAmount;
    private Vector3 startScale;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd trailing argument is dropped without notice here, while iTween logs an error for
        // an odd count.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    // Tweens "from" to "to" (float, int, Vector3 or Color), sending each value to "onupdate".
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Begin(target, args);
    }

    // Shakes localScale by amount, decaying over time, and ends on the scale it started from.
    public static void PunchScale(GameObject target, Vector3 amount, float time)
    {
        foreach (iTween running in target.GetComponents<iTween>())
        {
            if (running.isPunch && running.enabled)
            {
                target.transform.localScale = running.startScale;
                running.Halt();
            }
        }
        iTween tween = Begin(target, Hash("time", time));
        tween.isPunch = true;
        tween.punchAmount = amount;
        tween.startScale = target.transform.localScale;
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.Halt();
        }
    }

    /// <summary>
    /// Only time, delay, ignoretimescale and easetype are read here, and Update also reads from,
    /// to, onupdate and oncomplete; iTween keys such as looptype and onstart are ignored, so each
    /// tween runs once and ends.
    /// </summary>
    private static iTween Begin(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.duration = Convert.ToSingle(args["time"] ?? 1f);
        tween.delay = Convert.ToSingle(args["delay"] ?? 0f);
        tween.realTime = args["ignoretimescale"] is bool real && real;
        object ease = args["easetype"];
        tween.easeType = ease is string easeName ? (EaseType)Enum.Parse(typeof(EaseType), easeName, true)
            : ease != null ? (EaseType)ease : EaseType.easeOutExpo;
        return tween;
    }

    private void Halt()
    {
        enabled = false;
        Destroy(this);
    }

    private void Update()
    {
        float dt = realTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f)
            {
                return;
            }
            dt = -delay;
        }
        elapsed += dt;
        float p = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        if (isPunch)
        {
            float shake = p < 1f ? MathF.Pow(2f, -10f * p) * MathF.Sin(p * 6f * MathF.PI) : 0f;
            transform.localScale = startScale + punchAmount * shake;
        }
        else
        {
            Send("onupdate", "onupdatetarget", Lerp(args["from"], args["to"], Ease(easeType, p)));
        }
        if (p >= 1f)
        {
            Halt();
            Send("oncomplete", "oncompletetarget", args["oncompleteparams"]);
        }
    }

    private void Send(string methodKey, string targetKey, object value)
    {
        if (args[methodKey] is string method)
        {
            GameObject receiver = args[targetKey] as GameObject ?? gameObject;
            receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    private static object Lerp(object from, object to, float t)
    {
        if (from is Vector3 a && to is Vector3 b)
        {
            return a + (b - a) * t;
        }
        if (from is Color c && to is Color d)
        {
            return new Color(c.r + (d.r - c.r) * t, c.g + (d.g - c.g) * t, c.b + (d.b - c.b) * t, c.a + (d.a - c.a) * t);
        }
        // iTween's ValueTo also tweens Vector2 and Rect, but here any other type goes through
        // Convert.ToSingle, which throws for a value that is not IConvertible, such as this stub's
        // Vector2.
        float f = Convert.ToSingle(from);
        return f + (Convert.ToSingle(to) - f) * t;
    }

    // The quad to quint, sine, expo, circ and back curves in their in, out and in-out forms; the others run linear.
    private static float Ease(EaseType type, float t)
    {
        string name = type.ToString();
        Func<float, float> easeIn = name.Replace("easeInOut", "").Replace("easeIn", "").Replace("easeOut", "") switch
        {
            "Quad" => x => x * x,
            "Cubic" => x => x * x * x,
            "Quart" => x => x * x * x * x,
            "Quint" => x => x * x * x * x * x,
            "Sine" => x => 1f - MathF.Cos(x * MathF.PI / 2f),
            "Expo" => x => x <= 0f ? 0f : MathF.Pow(2f, 10f * (x - 1f)),
            "Circ" => x => 1f - MathF.Sqrt(1f - x * x),
            "Back" => x => x * x * (2.70158f * x - 1.70158f),
            _ => null,
        };
        if (easeIn == null)
        {
            return t;
        }
        if (name.StartsWith("easeInOut"))
        {
            return t < 0.5f ? easeIn(2f * t) / 2f : 1f - easeIn(2f - 2f * t) / 2f;
        }
        return name.StartsWith("easeOut") ? 1f - easeIn(1f - t) : easeIn(t);
    }
}
