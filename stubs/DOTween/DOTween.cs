// Stand-in for DOTween (DG.Tweening): every tween reaches its end value at once.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo, Incremental }

    public class Tween
    {
        internal Tween() { }

        // The end value was set when the tween was made, so there is nothing left to stop.
        public void Kill(bool complete = false) { }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween => tween;

        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween => tween;
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            target.localScale = new Vector3(endValue, endValue, endValue);
            return new Tweener();
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            target.localEulerAngles = endValue;
            return new Tweener();
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            target.color = endValue;
            return new Tweener();
        }
    }
}
