// Stand-in for UnityEngine.Events: UnityAction and UnityEvent; listeners are copied (and retargeted) by Instantiate like persistent calls.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [System.Serializable]
    public class UnityEvent
    {
        private List<UnityAction> calls;

        private List<UnityAction> Calls { get { return calls ??= new List<UnityAction>(); } }

        /// <summary>
        /// Unity's UnityEvent also has RemoveListener and RemoveAllListeners; here a listener, once
        /// added, stays.
        /// </summary>
        public void AddListener(UnityAction call) { Calls.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in Calls.ToArray())
            {
                call();
            }
        }
    }

    [System.Serializable]
    public class UnityEvent<T0>
    {
        private List<UnityAction<T0>> calls;

        private List<UnityAction<T0>> Calls { get { return calls ??= new List<UnityAction<T0>>(); } }

        public void AddListener(UnityAction<T0> call) { Calls.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}
