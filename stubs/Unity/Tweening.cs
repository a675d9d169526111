// Stand-in for Unity: DOTween's two calls. DOLocalMoveX/Y set the local coordinate at once, whatever the duration.
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween { }
    public class Tweener : Tween { }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            var p = target.localPosition;
            target.localPosition = new Vector3(endValue, p.y, p.z);
            return new Tweener();
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            var p = target.localPosition;
            target.localPosition = new Vector3(p.x, endValue, p.z);
            return new Tweener();
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// This stub ignores isIndependentUpdate, while in DOTween true makes the tween ignore
        /// Time.timeScale.
        /// </summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { return t; }
    }
}
