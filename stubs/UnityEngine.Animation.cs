// Plain stand-in for the Unity engine's Animator (with AnimationClip, AnimatorClipInfo, AnimatorStateInfo): it
// records the parameters that scripts set, and its current state follows them as the host's map (AnimatorMap)
// says: the states, their clip lengths, the state a one-shot clip returns to, the animation events its clips call
// and the offset a clip moves its object by.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Host side: what a scene's animator controller and clips would give.</summary>
    public class AnimatorMap
    {
        public class State
        {
            public string name;
            public float length = 1;
            /// <summary>The state a one-shot clip returns to when it ends; null loops the clip.</summary>
            public string next;
            /// <summary>How far the clip moves its object while it plays.</summary>
            public Vector3 offset;
            public readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
        }

        public class Transition
        {
            public string from, to, trigger;
            public Func<Animator, bool> when;
        }

        public string start;
        public readonly Dictionary<string, State> states = new Dictionary<string, State>();
        public readonly List<Transition> transitions = new List<Transition>();

        /// <summary>Adds a state; the first one added is where the animator starts.</summary>
        public AnimatorMap Add(string name, float length = 1, string next = null, Vector3 offset = default, params (float time, string method)[] events)
        {
            var s = new State { name = name, length = length, next = next, offset = offset };
            foreach (var e in events) s.events.Add(new KeyValuePair<float, string>(e.time, e.method));
            states[name] = s;
            if (start == null) start = name;
            return this;
        }

        /// <summary>A transition taken when the trigger is set (from any state where from is null).</summary>
        public AnimatorMap OnTrigger(string trigger, string to, string from = null)
        {
            transitions.Add(new Transition { from = from, to = to, trigger = trigger });
            return this;
        }

        /// <summary>A transition taken while the condition on the parameters holds.</summary>
        public AnimatorMap When(Func<Animator, bool> when, string to, string from = null)
        {
            transitions.Add(new Transition { from = from, to = to, when = when });
            return this;
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float length { get; internal set; }
        public bool IsName(string name) => name == state || name.EndsWith("." + state);
    }

    public class Animator : Behaviour
    {
        public AnimatorMap map;
        public float speed = 1;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly HashSet<string> triggers = new HashSet<string>();
        string state;
        float stateTime;

        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;

        /// <summary>Host side: the current state's name.</summary>
        public string CurrentState { get { Begin(); return state; } }
        AnimatorMap.State Current => state != null && map != null && map.states.TryGetValue(state, out var s) ? s : new AnimatorMap.State { name = state };

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            Begin();
            return new AnimatorStateInfo { state = state, length = Current.length };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer)
        {
            Begin();
            return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = state, length = Current.length } } };
        }

        void Begin() { if (state == null && map != null) Enter(map.start); }

        void Enter(string name)
        {
            state = name;
            stateTime = 0;
        }

        internal override void Tick()
        {
            if (!enabled || map == null) return;
            Begin();
            foreach (var t in map.transitions)
            {
                if (t.from != null && t.from != state) continue;
                if (t.trigger != null ? !triggers.Remove(t.trigger) : !t.when(this)) continue;
                if (t.trigger == null && t.to == state) continue;
                Enter(t.to);
                break;
            }
            AnimatorMap.State s = Current;
            float before = stateTime, dt = Time.deltaTime * speed;
            stateTime += dt;
            if (s.length > 0 && s.offset != Vector3.zero)
                transform.localPosition += s.offset * ((Mathf.Min(stateTime, s.length) - Mathf.Min(before, s.length)) / s.length);
            foreach (var e in s.events)
                if (e.Key > before - (before == 0 ? 1e-6f : 0) && e.Key <= stateTime && state == s.name)
                    gameObject.SendMessage(e.Value, SendMessageOptions.DontRequireReceiver);
            if (state == s.name && stateTime >= s.length)
            {
                if (s.next != null) Enter(s.next);
                else stateTime -= s.length;
            }
        }
    }
}
