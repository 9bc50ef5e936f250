// Stand-in for DOTween (DG.Tweening): sequences of intervals and callbacks, timed by the engine stand-in's
// frame loop (Time.deltaTime per PlayerLoop.RunFrame). Only what the game calls; nothing is animated.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Runs the live tweens once per frame, after the scripts' Update.</summary>
    public static class DOTween
    {
        static readonly List<Sequence> tweens = new List<Sequence>();
        static bool hooked;

        public static Sequence Sequence()
        {
            if (!hooked)
            {
                hooked = true;
                PlayerLoop.afterUpdate += Update;
            }
            Sequence s = new Sequence();
            tweens.Add(s);
            return s;
        }

        /// <summary>Kills the tweens with this id; returns how many.</summary>
        public static int Kill(object targetOrId)
        {
            int n = 0;
            foreach (Sequence t in tweens.ToArray())
            {
                if (t.active && Equals(t.id, targetOrId))
                {
                    t.active = false;
                    n++;
                }
            }
            return n;
        }

        static void Update()
        {
            foreach (Sequence t in tweens.ToArray())
            {
                if (t.active) t.Advance(Time.deltaTime);
            }
            tweens.RemoveAll(t => !t.active);
        }
    }

    /// <summary>Steps laid out in time; a callback runs when the elapsed time reaches its position.</summary>
    public class Sequence
    {
        internal object id;
        internal bool active = true;
        readonly List<KeyValuePair<float, TweenCallback>> callbacks = new List<KeyValuePair<float, TweenCallback>>();
        float duration, elapsed;
        int next;

        internal Sequence() { }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            callbacks.Add(new KeyValuePair<float, TweenCallback>(duration, callback));
            return this;
        }

        internal void Advance(float dt)
        {
            elapsed += dt;
            while (active && next < callbacks.Count && callbacks[next].Key <= elapsed + 1e-4f)
            {
                callbacks[next++].Value?.Invoke();
            }
            if (active && next >= callbacks.Count && elapsed + 1e-4f >= duration)
            {
                active = false;
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetId<T>(this T t, object id) where T : Sequence
        {
            t.id = id;
            return t;
        }
    }
}
