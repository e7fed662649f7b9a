// Stand-in for UnityEngine.Animator and AnimatorStateInfo: keeps the bool parameters that the code sets
// (read back with GetBool) and the state that Play last named. Nothing is animated; a state's normalized
// time runs on game time at the animator's speed, over the length of the controller's clip of the state's
// name (one second when there is none, as for a state without a clip).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<int, bool> parameters = new Dictionary<int, bool>();
        string stateName;
        float stateTime, stateClock, speedValue = 1f;

        // A hash of the name (FNV-1a), the same for the same name.
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) { h ^= c; h *= 16777619; }
            return (int)h;
        }

        public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => parameters[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => parameters.TryGetValue(id, out bool v) && v;

        public float speed
        {
            get => speedValue;
            set { stateTime = CurrentTime(); stateClock = Time.time; speedValue = value; }
        }

        public void Play(string stateName) => Play(stateName, -1, 0f);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            this.stateName = stateName;
            stateTime = normalizedTime;
            stateClock = Time.time;
        }

        /// <summary>The controller whose clips give the states their lengths; a run sets it.</summary>
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        float StateLength()
        {
            foreach (AnimationClip clip in runtimeAnimatorController?.animationClips ?? new AnimationClip[0])
                if (clip != null && clip.name == stateName && clip.length > 0f) return clip.length;
            return 1f;
        }

        float CurrentTime() => stateName == null ? 0f : stateTime + (Time.time - stateClock) * speedValue / StateLength();

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(stateName, CurrentTime());
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public struct AnimatorStateInfo
    {
        readonly string stateName;
        readonly float time;

        internal AnimatorStateInfo(string stateName, float time) { this.stateName = stateName; this.time = time; }

        public bool IsName(string name) => stateName != null && stateName == name;
        public float normalizedTime => time;
    }
}
