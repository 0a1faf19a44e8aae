// Stand-in for UnityEngine's RuntimeAnimatorController and StateMachineBehaviour: a small state machine that the host
// builds in code (states with a length and behaviours, transitions on a trigger, a bool or the exit time).
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        internal class State
        {
            internal string name;
            internal float length;
            internal StateMachineBehaviour[] behaviours;
        }

        internal class Transition
        {
            internal string from;
            internal string to;
            internal string trigger;
            internal string boolName;
            internal bool boolValue;
            internal float exitTime;
        }

        // The first state added is the entry state.
        internal readonly List<State> states = new List<State>();
        internal readonly List<Transition> transitions = new List<Transition>();

        internal RuntimeAnimatorController AddState(string name, float length, params StateMachineBehaviour[] behaviours)
        {
            states.Add(new State { name = name, length = length, behaviours = behaviours });
            return this;
        }

        // from null is Unity's "Any State"; every condition given must hold; exitTime below 0 means none.
        internal RuntimeAnimatorController AddTransition(string from, string to, string trigger = null, string boolName = null,
            bool boolValue = true, float exitTime = -1f)
        {
            transitions.Add(new Transition { from = from, to = to, trigger = trigger, boolName = boolName, boolValue = boolValue, exitTime = exitTime });
            return this;
        }

        internal State Find(string name)
        {
            return states.Find(s => s.name == name);
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
