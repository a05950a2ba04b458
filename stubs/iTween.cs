// Stand-in for the iTween tween plug-in: a tween is an iTween component on its target, moved on by
// its Update from "delay" for "time" seconds on a linear curve, and ending exactly on its target value.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInOutSine,
        easeOutBounce
    }

    string property;
    Hashtable args;
    float startTime;
    Vector3 from;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, "scale", args);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, "position", args);
    }

    // Sends each value to the "onupdate" method of the target.
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, "value", args);
    }

    static void Launch(GameObject target, string property, Hashtable args)
    {
        // A new tween of a property takes the place of the one running on it.
        foreach (iTween running in target.GetComponents<iTween>())
        {
            if (running.property == property)
            {
                Destroy(running);
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.property = property;
        tween.args = args;
        tween.startTime = Time.time;
        tween.from = property == "scale" ? target.transform.localScale : target.transform.position;
    }

    float Get(string key)
    {
        return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : 0f;
    }

    void Update()
    {
        float elapsed = Time.time - startTime - Get("delay");
        if (elapsed < 0)
        {
            return;
        }
        float t = Get("time") > 0 ? Mathf.Clamp(elapsed / Get("time"), 0f, 1f) : 1f;
        if (property == "value")
        {
            gameObject.SendMessage((string)args["onupdate"], Get("from") + (Get("to") - Get("from")) * t);
        }
        else
        {
            Vector3 value = from + ((Vector3)args[property] - from) * t;
            if (property == "scale")
            {
                transform.localScale = value;
            }
            else
            {
                transform.position = value;
            }
        }
        if (t >= 1f)
        {
            Destroy(this);
        }
    }
}
