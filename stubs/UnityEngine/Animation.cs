// Stand-in for UnityEngine's timed art: Animation (with AnimationState and AnimationClip),
// Animator, AudioSource (with AudioClip) and ParticleSystem. They keep their play state on the
// engine's clock: a clip plays from the time it started and finishes after its length unless it
// loops. Clips are art, so a clip the stand-in has no file for is a placeholder of fixed length,
// and an Animation has a placeholder clip for every name it is asked for.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

    public class AnimationClip : Object
    {
        /// <summary>The length of every placeholder clip, in seconds.</summary>
        public const float PlaceholderLength = 1f;
        public float length { get; set; } = PlaceholderLength;
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = AnimationClip.PlaceholderLength;
    }

    /// <summary>Start time and speed of something playing on the engine's clock.</summary>
    internal struct Playback
    {
        float start, offset, speedValue;
        public bool playing;

        public float Time { get { return playing ? offset + (UnityEngine.Time.time - start) * Speed : offset; } }
        public float Speed { get { return speedValue; } set { offset = Time; start = UnityEngine.Time.time; speedValue = value; } }
        public void Seek(float time) { offset = time; start = UnityEngine.Time.time; }
        public void Start(float from) { if (speedValue == 0f) speedValue = 1f; playing = true; Seek(from); }
        public void Stop() { offset = Time; playing = false; }
    }

    public sealed class AnimationState
    {
        internal Playback playback;

        internal AnimationState(AnimationClip clip) { this.clip = clip; playback.Speed = 1f; }

        public AnimationClip clip { get; private set; }
        public string name { get { return clip.name; } }
        public float length { get { return clip.length; } }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float time { get { return playback.Time; } set { playback.Seek(value); } }
        public float normalizedTime { get { return length == 0f ? 0f : time / length; } }

        /// <summary>Playing and not yet past its end (a looping or clamped clip never ends).</summary>
        internal bool Running
        {
            get
            {
                if (!playback.playing) return false;
                WrapMode w = wrapMode;
                return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever || time < length;
            }
        }
    }

    public class Animation : Behaviour
    {
        readonly List<AnimationState> states = new List<AnimationState>();

        public AnimationClip clip { get; set; }
        public AnimationCullingType cullingType { get; set; }

        /// <summary>The state of the named clip; blank art has a placeholder clip for every name.</summary>
        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in states) if (s.name == name) return s;
                var state = new AnimationState(clip != null && clip.name == name ? clip : new AnimationClip { name = name });
                states.Add(state);
                return state;
            }
        }
        public bool isPlaying { get { return states.Exists(s => s.Running); } }
        public bool IsPlaying(string name) { return this[name].Running; }

        public bool Play() { return Play(clip != null ? clip.name : name); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState state = this[animation];
            foreach (AnimationState s in states)
                if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) { s.playback.Stop(); s.time = 0f; }
            state.playback.Start(0f);
            return true;
        }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
        {
            Play(animation);
            return this[animation];
        }
        public void Stop() { foreach (AnimationState s in states) { s.playback.Stop(); s.time = 0f; } }
        public void Stop(string name) { AnimationState s = this[name]; s.playback.Stop(); s.time = 0f; }
        public void Sample() { }
    }

    public class Animator : Behaviour { }

    public class AudioSource : Behaviour
    {
        Playback playback, oneShot;
        float oneShotLength;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public bool isPlaying
        {
            get
            {
                if (oneShot.playing && oneShot.Time < oneShotLength) return true;
                return playback.playing && clip != null && (loop || playback.Time < clip.length);
            }
        }

        public void Play() { playback.Start(0f); }
        public void Stop() { playback.Stop(); playback.Seek(0f); oneShot.Stop(); }
        public void Pause() { playback.Stop(); }
        public void UnPause() { if (clip != null && playback.Time > 0f) playback.Start(playback.Time); }
        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) return;
            oneShotLength = Math.Max(clip.length, oneShot.playing ? oneShotLength - oneShot.Time : 0f);
            oneShot.Start(0f);
        }
    }

    /// <summary>An effect is art: it emits for a placeholder clip's length.</summary>
    public class ParticleSystem : Component
    {
        Playback playback;

        public bool isPlaying { get { return playback.playing && playback.Time < AnimationClip.PlaceholderLength; } }
        public int particleCount { get { return isPlaying ? 1 : 0; } }
        public void Play() { playback.Start(0f); }
        public void Stop() { playback.Stop(); }
        public void Stop(bool withChildren)
        {
            if (!withChildren) { Stop(); return; }
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.Stop();
        }
    }
}
