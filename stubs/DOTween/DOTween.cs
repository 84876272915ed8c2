// Stand-in for the DOTween tween library, which no registry here serves: float tweens with OutQuad,
// OutBack and InBack easing, run each frame by a hidden persistent MonoBehaviour, each ending
// exactly on its end value.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tween
    {
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions
    {
    }
}

namespace DG.Tweening
{
    public enum Ease { OutQuad, OutBack, InBack }

    public abstract class Tween
    {
        internal Ease ease = Ease.OutQuad;
        internal float start, end, duration, elapsed;
        internal DOSetter<float> setter;

        /// <summary>Advances by one frame; true once it has ended.</summary>
        internal bool Advance()
        {
            elapsed += Time.deltaTime;
            float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
            setter(t >= 1 ? end : start + (end - start) * Eased(t));
            return t >= 1;
        }

        float Eased(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.OutBack:
                    return 1 + (s + 1) * (t - 1) * (t - 1) * (t - 1) + s * (t - 1) * (t - 1);
                case Ease.InBack:
                    return (s + 1) * t * t * t - s * t * t;
                default:
                    return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public static class DOTween
    {
        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            var tween = new TweenerCore<float, float, FloatOptions> { start = getter(), end = endValue, duration = duration, setter = setter };
            TweenRunner.Add(tween);
            return tween;
        }
    }

    class TweenRunner : MonoBehaviour
    {
        static TweenRunner inst;
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (inst == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                inst = go.AddComponent<TweenRunner>();
            }
            inst.tweens.Add(tween);
        }

        void Update() => tweens.RemoveAll(t => t.Advance());
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }
    }

    public static class DOTweenModuleUI
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this Image target, float endValue, float duration) =>
            DOTween.To(() => target.color.a, a => target.color.a = a, endValue, duration);

        public static TweenerCore<float, float, FloatOptions> DOAnchorPosX(this RectTransform target, float endValue, float duration) =>
            DOTween.To(() => target.anchoredPosition.x, x => target.anchoredPosition.x = x, endValue, duration);
    }
}
