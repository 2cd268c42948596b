// Stand-in for the Unity engine: an Animator runs the controller the scene gives it, states with their
// StateMachineBehaviours and transitions on its parameters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AnimatorState
    {
        public StateMachineBehaviour[] behaviours = { };
        public List<AnimatorTransition> transitions = new List<AnimatorTransition>();
        public Action<Animator> onEnter;        // what the state's clip does as it starts
    }

    // Taken when the bool parameter has the value, or the trigger is set (and so used up), or,
    // with an exitTime, once the state has run that long.
    public class AnimatorTransition
    {
        public AnimatorState destination;
        public string parameter;
        public bool value = true;
        public float exitTime;
    }

    public class Animator : Component
    {
        public AnimatorState defaultState;
        AnimatorState state;
        float stateTime;
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        readonly HashSet<string> triggers = new HashSet<string>();

        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public bool GetBool(string name) => GetFloat(name) != 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? v : 0;
        public void SetTrigger(string name) => triggers.Add(name);

        bool Holds(AnimatorTransition t) =>
            t.exitTime > 0 ? stateTime >= t.exitTime : triggers.Remove(t.parameter) || GetBool(t.parameter) == t.value;

        internal void Step()
        {
            if (state == null)
            {
                if (defaultState == null) return;
                Enter(defaultState);
            }
            stateTime += Time.deltaTime;
            var next = state.transitions.FirstOrDefault(Holds);
            if (next != null)
            {
                foreach (var b in state.behaviours) b.OnStateExit(this, new AnimatorStateInfo(), 0);
                Enter(next.destination);
            }
            foreach (var b in state.behaviours) b.OnStateUpdate(this, new AnimatorStateInfo(), 0);
        }

        void Enter(AnimatorState s)
        {
            state = s;
            stateTime = 0;
            s.onEnter?.Invoke(this);
            foreach (var b in s.behaviours) b.OnStateEnter(this, new AnimatorStateInfo(), 0);
        }
    }
}
