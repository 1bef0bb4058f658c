// Stand-in for Unity's MonoBehaviour: script state for the player loop, coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines and invokes go to StandIn schedulers, which are stepped each frame after Update.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, running, started;
        internal StandIn.Hooks hooks;
        internal Action fixedUpdate, update, lateUpdate;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            if (destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return StandIn.Coroutines.Start(this, routine);
        }

        public void StopAllCoroutines() { StandIn.Coroutines.StopAll(this); }

        public void Invoke(string methodName, float time) { StandIn.Invokes.Add(this, methodName, time); }

        public void CancelInvoke(string methodName) { StandIn.Invokes.CancelAll(this, methodName); }
    }
}
