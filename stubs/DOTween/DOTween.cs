// Replacement for DOTween: tweens that move a value linearly, frame by frame, after an optional delay.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public class Tween
    {
        internal float delay, duration, elapsed;
        internal Action begin;
        internal Action<float> apply;
        bool begun;

        /// <summary> Returns true once the end value is set. </summary>
        internal bool Advance(float dt)
        {
            elapsed += dt;
            if (elapsed < delay)
                return false;
            if (!begun)
            {
                begun = true;
                begin();
            }
            float t = duration > 0f ? Math.Min(1f, (elapsed - delay) / duration) : 1f;
            apply(t);
            return t >= 1f;
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static GameObject updater;

        /// <summary> Creates the hidden behaviour that advances every live tween each frame. </summary>
        public static void Init()
        {
            if (updater)
                return;
            updater = new GameObject("[DOTween]", typeof(DOTweenComponent)) { hideFlags = HideFlags.HideAndDontSave };
            UnityEngine.Object.DontDestroyOnLoad(updater);
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            To(getter, setter, endValue, duration, Mathf.Lerp);

        /// <summary> Reads the start value when the delay is over; the end value is set exactly. </summary>
        internal static Tweener To<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            Init();
            T start = default(T);
            var tween = new Tweener { duration = duration, begin = () => start = getter() };
            tween.apply = t => setter(t >= 1f ? endValue : lerp(start, endValue, t));
            tweens.Add(tween);
            return tween;
        }

        class DOTweenComponent : MonoBehaviour
        {
            void Update()
            {
                foreach (var tween in tweens.ToArray())
                    if (tween.Advance(Time.deltaTime))
                        tweens.Remove(tween);
            }
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            DOTween.To(() => target.color, c => target.color = c, endValue, duration, Color.Lerp);
    }
}
