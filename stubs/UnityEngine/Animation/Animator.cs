// Stand-in for UnityEngine's Animator, AnimatorStateInfo and AnimatorUpdateMode: keeps the parameters and runs the
// host-defined controller's states through time, calling their StateMachineBehaviours.
using System;
using System.Collections.Generic;
using System.Linq;
using ControllerState = UnityEngine.RuntimeAnimatorController.State;

namespace UnityEngine
{
    public enum AnimatorUpdateMode
    {
        Normal,
        AnimatePhysics,
        UnscaledTime
    }

    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(float normalizedTime)
        {
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }
    }

    public class Animator : Behaviour, IFrameTick
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly HashSet<string> triggers = new HashSet<string>();
        // Each Animator runs its own copies of the states' behaviours, as Unity does.
        readonly Dictionary<ControllerState, StateMachineBehaviour[]> instances = new Dictionary<ControllerState, StateMachineBehaviour[]>();
        RuntimeAnimatorController controller;
        [NonSerialized]
        ControllerState current, next;
        [NonSerialized]
        float time, nextTime;

        public AnimatorUpdateMode updateMode { get; set; }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set
            {
                controller = value;
                instances.Clear();
                current = next = null;
            }
        }

        /// <summary>
        /// Any name is stored; Unity warns when a parameter is not in the controller.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            floats.TryGetValue(name, out float value);
            return value;
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            triggers.Remove(name);
        }

        // Clears the parameters and goes back to the entry state on the next update.
        public void Rebind()
        {
            bools.Clear();
            floats.Clear();
            triggers.Clear();
            current = next = null;
        }

        // Takes effect on the next update; the layer is ignored (one layer). Without a time, a state already playing goes on.
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            ControllerState state = controller != null ? controller.Find(stateName) : null;
            if (state == null || (float.IsNegativeInfinity(normalizedTime) && (next ?? current) == state))
            {
                return;
            }
            next = state;
            nextTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }

        void IFrameTick.Tick()
        {
            // AnimatePhysics is treated as Normal, one step per frame with deltaTime; Unity steps
            // such an Animator in the physics loop with the fixed time step.
            Update(updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }

        // Advances the state, takes the first ready transition (using up its trigger), then calls exit and enter, or update.
        public void Update(float deltaTime)
        {
            if (controller == null || controller.states.Count == 0)
            {
                return;
            }
            if (current == null && next == null)
            {
                next = controller.states[0];
                nextTime = 0f;
            }
            if (next == null)
            {
                time += current.length > 0f ? deltaTime / current.length : 1f;
                RuntimeAnimatorController.Transition ready = controller.transitions.FirstOrDefault(Ready);
                if (ready != null)
                {
                    triggers.Remove(ready.trigger ?? "");
                    next = controller.Find(ready.to);
                    nextTime = 0f;
                }
            }
            if (next == null)
            {
                Call(current, (b, info) => b.OnStateUpdate(this, info, 0));
                return;
            }
            // The switch is instant, exit then enter in one update; Unity's transitions usually
            // blend over a duration, calling enter on the new state at its start and exit on the
            // old one at its end.
            Call(current, (b, info) => b.OnStateExit(this, info, 0));
            current = next;
            time = nextTime;
            next = null;
            Call(current, (b, info) => b.OnStateEnter(this, info, 0));
        }

        bool Ready(RuntimeAnimatorController.Transition t)
        {
            return (t.from == null ? t.to != current.name : t.from == current.name)
                && (t.trigger == null || triggers.Contains(t.trigger))
                && (t.boolName == null || GetBool(t.boolName) == t.boolValue)
                && (t.exitTime < 0f || time >= t.exitTime);
        }

        void Call(ControllerState state, Action<StateMachineBehaviour, AnimatorStateInfo> call)
        {
            if (state == null)
            {
                return;
            }
            if (!instances.TryGetValue(state, out StateMachineBehaviour[] behaviours))
            {
                instances[state] = behaviours = state.behaviours.Select(b => Object.Instantiate(b)).ToArray();
            }
            AnimatorStateInfo info = new AnimatorStateInfo(time);
            foreach (StateMachineBehaviour behaviour in behaviours)
            {
                call(behaviour, info);
            }
        }
    }
}
