// Replacement for the iTween tweening library: ScaleTo tweens an object's local scale to x, y, z
// over "time" seconds with the given ease type; Hash builds the argument table.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear, easeInBack
    }

    private Vector3 from;
    private Vector3 to;
    private float duration;
    private float elapsed;
    private EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An unpaired last argument is dropped, where iTween logs an error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Vector3 scale = target.transform.localScale;
        iTween tween = target.AddComponent<iTween>();
        tween.from = scale;
        tween.to = new Vector3(Number(args, "x", scale.x), Number(args, "y", scale.y), Number(args, "z", scale.z));
        tween.duration = Number(args, "time", 1);
        // Other keys such as delay or oncomplete are ignored, unlike iTween.
        tween.ease = args.ContainsKey("easeType") ? (EaseType)args["easeType"] : EaseType.linear;
    }

    private static float Number(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1 : Mathf.Clamp(elapsed / duration, 0, 1);
        float k = Ease(t);
        transform.localScale = from + (to - from) * k;
        if (t >= 1)
        {
            Destroy(this);
        }
    }

    private float Ease(float t)
    {
        const float back = 1.70158f;
        switch (ease)
        {
            case EaseType.easeInBack: return t * t * ((back + 1) * t - back);
            default: return t;
        }
    }
}
