// Stand-in for the Unity engine (UnityEngine): Animation clips by name and AudioSource playback,
// advanced by the frame loop. No bones move and no sound is heard: only the timing is kept.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
        public float length { get; }
        public WrapMode wrapMode { get; set; }
        /// <summary>
        /// Unity's AnimationClip has no constructor taking a name and a length; there the length
        /// comes from the clip's curves.
        /// </summary>
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AnimationState
    {
        internal AnimationState(string name, AnimationClip clip) { this.name = name; this.clip = clip; wrapMode = clip.wrapMode; }
        public string name { get; }
        public AnimationClip clip { get; }
        public float length => clip.length;
        public WrapMode wrapMode { get; set; }
        public float time { get; set; }
        public bool enabled { get; set; }
    }

    public class Animation : Behaviour
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        readonly List<AnimationState> queued = new List<AnimationState>();
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;

        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState(newName, clip));
            if (this.clip == null) this.clip = clip;
        }

        internal void Awake()
        {
            if (playAutomatically && clip != null) Play();
        }

        public bool isPlaying => states.Any(s => s.enabled);
        public bool IsPlaying(string name) => states.Any(s => s.enabled && s.name == name);

        public bool Play() => clip != null && Play(states.First(s => s.clip == clip).name);
        public bool Play(string name) => Play(name, PlayMode.StopSameLayer);

        /// <summary>
        /// The mode is ignored here, and every other state stops whatever mode is given, while
        /// Unity's StopSameLayer stops only the states on the same layer.
        /// </summary>
        public bool Play(string name, PlayMode mode)
        {
            var state = this[name];
            if (state == null) { Debug.Log($"The animation state {name} could not be played because it couldn't be found!"); return false; }
            foreach (var s in states) if (s != state) s.enabled = false;
            queued.Clear();
            if (!state.enabled) { state.time = 0; state.enabled = true; }
            return true;
        }

        /// <summary>The fade is not blended here: the clip takes over at once.</summary>
        public void CrossFade(string name) => Play(name);
        public void CrossFade(string name, float fadeLength) => Play(name);
        public void CrossFade(string name, float fadeLength, PlayMode mode) => Play(name, mode);

        public AnimationState CrossFadeQueued(string name) => CrossFadeQueued(name, 0.3f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
        public AnimationState CrossFadeQueued(string name, float fadeLength) => CrossFadeQueued(name, fadeLength, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
        public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode queue) => CrossFadeQueued(name, fadeLength, queue, PlayMode.StopSameLayer);

        public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode queue, PlayMode mode)
        {
            var state = this[name];
            if (state == null) return null;
            if (queue == QueueMode.PlayNow || !isPlaying) { Play(name, mode); return state; }
            queued.Add(state);
            return state;
        }

        public void Stop()
        {
            foreach (var s in states) { s.enabled = false; s.time = 0; }
            queued.Clear();
        }

        public void Stop(string name)
        {
            var s = this[name];
            if (s != null) { s.enabled = false; s.time = 0; }
        }

        internal void Advance(float dt)
        {
            foreach (var s in states.Where(s => s.enabled))
            {
                s.time += dt;
                if (s.wrapMode != WrapMode.Loop && s.wrapMode != WrapMode.PingPong && s.wrapMode != WrapMode.ClampForever && s.time >= s.length)
                {
                    s.enabled = false;
                    s.time = 0;
                }
            }
            if (!isPlaying && queued.Count > 0)
            {
                var next = queued[0];
                queued.RemoveAt(0);
                next.time = 0;
                next.enabled = true;
            }
        }
    }

    public class AudioClip : Object
    {
        public float length { get; }
        /// <summary>
        /// Unity's AudioClip has no public constructor, since clips come from assets or
        /// AudioClip.Create; here the length is only the value given.
        /// </summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float time { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0;
        }

        internal void Advance(float dt)
        {
            if (!isPlaying) return;
            time += dt;
            if (time < clip.length) return;
            if (loop) time -= clip.length;
            else Stop();
        }
    }
}
