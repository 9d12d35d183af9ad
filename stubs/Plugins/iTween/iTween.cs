// Stand-in for the iTween plugin: MoveTo as the project calls it (a position or a path, time or
// speed, delay, ease, movetopath, orienttopath), Pause and Resume. The move runs on the frame loop
// in stand-in time from a component on the moved object; at its end the object is put on the
// exact end point and oncomplete is sent with SendMessage. A new MoveTo replaces a running one.
// Paths and ease curves are the DOTween stand-in's (same assembly).
using System;
using System.Collections;
using DG.Tweening;
using DG.Tweening.Core.Easing;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only three ease names exist here, while the iTween plugin's EaseType has many more, such as
    /// easeInQuad and spring. A string easetype naming any other one makes Enum.Parse throw in this
    /// stub, where iTween would accept it.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeOutBack,
        easeOutBounce
    }

    Path path;
    Vector3 from;
    Vector3 to;
    float time = 1f;
    float delay;
    float elapsed;
    Ease ease = Ease.OutExpo;
    bool orientToPath;
    string onComplete;
    object onCompleteParams;
    GameObject onCompleteTarget;
    bool stopped;

    /// <summary>
    /// Moves target to args["position"] (a Vector3 or Transform) or along args["path"] (Vector3s
    /// or Transforms) over args["time"] seconds, or at args["speed"] units a second.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Hashtable a = new Hashtable();
        foreach (DictionaryEntry e in args)
        {
            a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        }
        foreach (iTween old in target.GetComponents<iTween>())
        {
            old.stopped = true;
            Destroy(old);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.Setup(a);
    }

    public static void Pause(GameObject target, bool includechildren)
    {
        SetEnabled(target, includechildren, false);
    }

    public static void Resume(GameObject target, bool includechildren)
    {
        SetEnabled(target, includechildren, true);
    }

    static void SetEnabled(GameObject target, bool includechildren, bool enabled)
    {
        iTween[] tweens = includechildren ? target.GetComponentsInChildren<iTween>(true) : target.GetComponents<iTween>();
        foreach (iTween tween in tweens)
        {
            if (!tween.stopped)
            {
                tween.enabled = enabled;
            }
        }
    }

    /// <summary>
    /// Only path, position, movetopath, speed, time, delay, easetype, orienttopath and the
    /// oncomplete keys are read. Keys that iTween's MoveTo also takes, such as x, y, z, islocal and
    /// looptype, are ignored here, so a call giving only x, y or z leaves the object where it is.
    /// </summary>
    void Setup(Hashtable a)
    {
        from = transform.position;
        if (a.ContainsKey("path"))
        {
            Vector3[] points = ToPoints(a["path"]);
            bool moveToPath = !a.ContainsKey("movetopath") || (bool)a["movetopath"];
            if (moveToPath)
            {
                Vector3[] withStart = new Vector3[points.Length + 1];
                withStart[0] = from;
                points.CopyTo(withStart, 1);
                points = withStart;
            }
            path = new Path(PathType.CatmullRom, points, 10);
            to = points.Length > 0 ? points[points.Length - 1] : from;
        }
        else if (a.ContainsKey("position"))
        {
            to = a["position"] is Transform ? ((Transform)a["position"]).position : (Vector3)a["position"];
        }
        else
        {
            to = from;
        }
        if (a.ContainsKey("speed"))
        {
            float length = path != null ? path.Length : Vector3.Distance(from, to);
            time = length / Convert.ToSingle(a["speed"]);
        }
        else if (a.ContainsKey("time"))
        {
            time = Convert.ToSingle(a["time"]);
        }
        if (a.ContainsKey("delay"))
        {
            delay = Convert.ToSingle(a["delay"]);
        }
        if (a.ContainsKey("easetype"))
        {
            object easeType = a["easetype"];
            ease = ToEase(easeType is EaseType ? (EaseType)easeType : (EaseType)Enum.Parse(typeof(EaseType), easeType.ToString(), true));
        }
        orientToPath = a.ContainsKey("orienttopath") && (bool)a["orienttopath"];
        onComplete = a["oncomplete"] as string;
        onCompleteParams = a["oncompleteparams"];
        onCompleteTarget = a["oncompletetarget"] as GameObject;
    }

    void Update()
    {
        if (stopped)
        {
            return;
        }
        float dt = Time.deltaTime;
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f)
            {
                return;
            }
            dt = -delay;
            delay = 0f;
        }
        elapsed += dt;
        bool done = elapsed >= time;
        float e = done ? 1f : EaseManager.Evaluate(ease, elapsed / time);
        Vector3 p = done ? to : path != null ? path.GetPoint(e) : from + (to - from) * e;
        if (orientToPath && p != transform.position)
        {
            transform.LookAt(p);
        }
        transform.position = p;
        if (done)
        {
            stopped = true;
            Destroy(this);
            if (!string.IsNullOrEmpty(onComplete))
            {
                GameObject receiver = onCompleteTarget != null ? onCompleteTarget : gameObject;
                receiver.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    static Vector3[] ToPoints(object value)
    {
        Transform[] transforms = value as Transform[];
        if (transforms == null)
        {
            return (Vector3[])((Vector3[])value).Clone();
        }
        Vector3[] points = new Vector3[transforms.Length];
        for (int i = 0; i < transforms.Length; i++)
        {
            points[i] = transforms[i].position;
        }
        return points;
    }

    static Ease ToEase(EaseType easeType)
    {
        switch (easeType)
        {
            case EaseType.linear:
                return Ease.Linear;
            case EaseType.easeOutBack:
                return Ease.OutBack;
            default:
                return Ease.OutBounce;
        }
    }
}
