// Stand-in for LeanTween (a Unity asset, not served): tweens run on the simulated clock of the
// engine stand-in, set the values they move, call setOnUpdate each frame and setOnComplete at the
// end; delayedCall waits; cancel(gameObject) stops that object's tweens; loops repeat until cancelled.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal bool hasTarget;
    internal float time;
    internal float delay;
    internal float elapsed;
    internal bool started;
    internal int loops = 1;
    internal Func<float, float> ease = t => t;
    internal Action begin;
    internal Action<float> apply;
    internal Action<float> onUpdate;
    internal Action onComplete;
    internal Action onRepeat;

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setRepeat(int repeat) { loops = repeat; return this; }
    /// <summary>
    /// Here this always makes the tween loop until it is cancelled, even after setRepeat; LeanTween
    /// makes the tween endless only when no repeat count has been set.
    /// </summary>
    public LTDescr setLoopClamp() { loops = -1; return this; }
    public LTDescr setEaseInSine() { ease = t => 1 - (float)Math.Cos(t * Math.PI / 2); return this; }
    public LTDescr setEaseOutSine() { ease = t => (float)Math.Sin(t * Math.PI / 2); return this; }
    public LTDescr setEaseInOutSine() { ease = t => -((float)Math.Cos(Math.PI * t) - 1) / 2; return this; }
    public LTDescr setEaseOutQuart() { ease = t => 1 - (float)Math.Pow(1 - t, 4); return this; }
    public LTDescr setEaseInBack() { ease = t => 2.70158f * t * t * t - 1.70158f * t * t; return this; }
}

public static class LeanTween
{
    static readonly List<LTDescr> _tweens = new List<LTDescr>();

    static LeanTween()
    {
        EngineLoop.OnFrame += Update;
        EngineLoop.OnReset += () => _tweens.Clear();
    }

    static void Update(float dt)
    {
        foreach (var d in _tweens.ToArray())
        {
            if (!_tweens.Contains(d)) continue;
            if (d.hasTarget && d.target == null)
            {
                _tweens.Remove(d);
                continue;
            }
            if (d.delay > 0)
            {
                d.delay -= dt;
                if (d.delay > 1e-4f) continue;
                d.delay = 0;
            }
            if (!d.started)
            {
                d.started = true;
                d.begin?.Invoke();
            }
            d.elapsed += dt;
            float t = d.time <= 0 ? 1 : Math.Min(1, d.elapsed / d.time);
            d.apply?.Invoke(t >= 1 ? 1 : d.ease(t));
            if (t < 1) continue;
            if (d.loops < 0 || --d.loops > 0)
            {
                d.elapsed = 0;
                d.started = false;
                d.onRepeat?.Invoke();
                continue;
            }
            _tweens.Remove(d);
            d.onComplete?.Invoke();
        }
    }

    static LTDescr Add(GameObject target, float time, Action begin = null, Action<float> apply = null)
    {
        var d = new LTDescr { target = target, hasTarget = !ReferenceEquals(target, null), time = time, begin = begin };
        d.apply = apply;
        _tweens.Add(d);
        return d;
    }

    public static void cancel(GameObject gameObject) => _tweens.RemoveAll(d => ReferenceEquals(d.target, gameObject));

    public static LTDescr delayedCall(float delayTime, Action callback) => delayedCall(null, delayTime, callback);

    /// <summary>Each repeat calls back again, as a repeated delayedCall does.</summary>
    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
    {
        var d = Add(gameObject, delayTime);
        d.onComplete = callback;
        d.onRepeat = () => callback();
        return d;
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr d = null;
        d = Add(gameObject, time, null, t => d.onUpdate?.Invoke(from + (to - from) * t));
        return d;
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        var d = value(gameObject, from, to, time);
        d.onUpdate = callOnUpdate;
        return d;
    }

    static LTDescr Vector(GameObject gameObject, float time, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> to)
    {
        Vector3 from = default, end = default;
        return Add(gameObject, time, () => { from = get(); end = to(from); }, t => set(Vector3.Lerp(from, end, t)));
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) =>
        Vector(gameObject, time, () => gameObject.transform.position, v => gameObject.transform.position = v, _ => to);

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) =>
        Vector(gameObject, time, () => gameObject.transform.localPosition, v => gameObject.transform.localPosition = v, _ => to);

    /// <summary>
    /// Here the x and z read at the start are written back every frame, so any other change to them
    /// during the tween is undone; LeanTween's moveLocalY moves only y and leaves the current x and
    /// z alone.
    /// </summary>
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) =>
        Vector(gameObject, time, () => gameObject.transform.localPosition, v => gameObject.transform.localPosition = v, f => new Vector3(f.x, to, f.z));

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) =>
        Vector(gameObject, time, () => gameObject.transform.localScale, v => gameObject.transform.localScale = v, _ => to);

    /// <summary>Turns the local z angle the short way round to the given angle.</summary>
    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        float from = 0, end = 0;
        return Add(gameObject, time, () =>
        {
            var e = gameObject.transform.localEulerAngles;
            from = e.z > 180 ? e.z - 360 : e.z;
            end = from + ((to - from) % 360 + 540) % 360 - 180;
        }, t =>
        {
            var e = gameObject.transform.localEulerAngles;
            gameObject.transform.localEulerAngles = new Vector3(e.x, e.y, from + (end - from) * t);
        });
    }

    /// <summary>
    /// Here rotateAround turns about the axis in local space, exactly as rotateAroundLocal does;
    /// LeanTween's rotateAround turns about the axis in world space.
    /// </summary>
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time) => rotateAroundLocal(gameObject, axis, add, time);

    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Quaternion from = Quaternion.identity;
        return Add(gameObject, time, () => from = gameObject.transform.localRotation,
            t => gameObject.transform.localRotation = from * Quaternion.AngleAxis(add * t, axis));
    }
}

public static class LeanTweenExt
{
    public static LTDescr LeanRotateZ(this GameObject gameObject, float to, float time) => LeanTween.rotateZ(gameObject, to, time);
    public static LTDescr LeanScale(this GameObject gameObject, Vector3 to, float time) => LeanTween.scale(gameObject, to, time);
    public static LTDescr LeanMove(this GameObject gameObject, Vector3 to, float time) => LeanTween.move(gameObject, to, time);
    public static LTDescr LeanMoveLocalY(this GameObject gameObject, float to, float time) => LeanTween.moveLocalY(gameObject, to, time);
    public static LTDescr LeanMove(this Transform transform, Vector3 to, float time) => LeanTween.move(transform.gameObject, to, time);
}
