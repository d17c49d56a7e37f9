// Stand-in for the DOTween tweening asset: a move lands on its end position when its time has
// passed on scaled time (so a time scale of 0 holds it); a punch leaves the scale as it was.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            System.Console.WriteLine("[tween] " + target.name + " moves to " + endValue + " in " + duration + " s");
            Engine.After(target, duration, () => target.position = endValue);
        }

        public static void DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity) { }
    }
}
