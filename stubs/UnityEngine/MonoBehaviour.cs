// Stand-in for the Unity engine (not rebuilt): Behaviour and MonoBehaviour, with Invoke,
// InvokeRepeating and coroutines on scaled time.
using System.Collections;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awake, started, live;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; Engine.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.After(this, time, () => Engine.Call(this, methodName), methodName, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.timers.RemoveAll(t => t.owner == this && t.invoke == methodName);
        }

        /// <summary>Runs to the first yield at once; stops when the object goes inactive.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (!live || !routine.MoveNext()) return;
            var wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
            Engine.After(this, wait, () => StartCoroutine(routine), null, 0f, true);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
