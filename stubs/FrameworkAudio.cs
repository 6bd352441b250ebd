// Stand-in for the maker's audio framework: an audio library of named clips, sound groups with
// mute, pause and release, looping and music. Nothing is heard: each sound started, and each
// stopped before its end, prints a line.
using System;
using System.Collections.Generic;
using OBTAVEL.Audio;
using UnityEngine;

namespace OBTAVEL
{
    public enum StreamGroup { FX, MUSIC, VOICE }

    public class AudioController : AudioControllerBase
    {
        /// <summary>Plays a clip of the audio library by name; returns its length in whole seconds,
        /// rounded up, or 0 for an unknown name.</summary>
        public static int PlaySound(string name, StreamGroup group = StreamGroup.VOICE)
        {
            AudioClip clip = OBTAVELSettings.settings.audio_library.Find(c => c.name == name);
            if (clip == null) return 0;
            Play(clip).Group(group).Start();
            return Mathf.CeilToInt(clip.length);
        }

        public static int PlaySound(string[] names)
        {
            return PlaySound(names[UnityEngine.Random.Range(0, names.Length)]);
        }

        public static void PlaySound(AudioClip clip, StreamGroup group = StreamGroup.FX, float volume = 1f, bool loop = false)
        {
            Play(clip).Group(group).Loop(loop).Start();
        }
    }

    /// <summary>The framework's settings asset; the scene fills the audio library.</summary>
    public class OBTAVELSettings
    {
        public static OBTAVELSettings settings = new OBTAVELSettings();
        public AudioClip click_btn_sound;
        public List<AudioClip> audio_library = new List<AudioClip>();
    }

    /// <summary>Device stand-in: a vibration prints a line.</summary>
    public static class Vibration
    {
        internal static bool on = true;

        public static bool IsAllowPlatform(RuntimePlatform platform)
        {
            return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        }

        public static bool IsEnabled() { return on; }

        public static void SetEnabled(bool value, bool save) { on = value; }

        public static void Vibrate(long milliseconds)
        {
            if (on && IsAllowPlatform(Application.platform)) Console.WriteLine("Vibrate " + milliseconds + " ms");
        }
    }
}

namespace OBTAVEL.Audio
{
    public class AudioControllerBase
    {
        internal static readonly List<PlayingSound> playing = new List<PlayingSound>();
        internal static readonly Dictionary<StreamGroup, AudioGroup> groups = new Dictionary<StreamGroup, AudioGroup>();
        internal static PlayingSound music;

        public static PlayingSound Play(AudioClip clip) { return new PlayingSound(clip); }

        /// <summary>Loops one music clip, replacing the last.</summary>
        public static void PlayMusic(AudioClip clip)
        {
            music?.Stop();
            music = Play(clip).Group(StreamGroup.MUSIC).Loop().Start();
        }

        public static void Pause(bool pause)
        {
            foreach (var s in playing.ToArray())
                if (!s.ignorePause) s.SetPaused(pause);
        }

        /// <summary>Stops every sound, the music too when asked.</summary>
        public static void Release(bool withMusic)
        {
            foreach (var s in playing.ToArray())
                if (withMusic || s != music) s.Stop();
        }

        public static void MuteAllStreams(bool mute, bool save)
        {
            foreach (var g in groups.Values) g.muted = mute;
        }

        public static AudioGroup GetGroup(StreamGroup group) { return groups[group]; }
    }

    public class AudioGroup
    {
        internal bool muted;

        public bool IsMuted() { return muted; }
    }

    public class PlayingSound
    {
        readonly AudioClip clip;
        StreamGroup group = StreamGroup.FX;
        bool loop, paused;
        internal bool ignorePause;
        float end;

        internal PlayingSound(AudioClip clip) { this.clip = clip; }

        public PlayingSound Group(StreamGroup value) { group = value; return this; }
        public PlayingSound Loop(bool value = true) { loop = value; return this; }
        public PlayingSound IgnorePause(bool value) { ignorePause = value; return this; }

        public PlayingSound Start()
        {
            AudioControllerBase.playing.RemoveAll(s => s.Ended);
            end = Time.unscaledTime + clip.length;
            AudioControllerBase.playing.Add(this);
            Console.WriteLine("Sound: " + clip.name + " (" + group + (loop ? ", loop" : "") + (AudioControllerBase.groups[group].muted ? ", muted" : "") + ")");
            return this;
        }

        public void Stop()
        {
            if (!Ended && AudioControllerBase.playing.Remove(this)) Console.WriteLine("Sound stopped: " + clip.name);
        }

        bool Ended { get { return !loop && !paused && Time.unscaledTime >= end; } }

        /// <summary>A paused sound keeps what is left of it for later.</summary>
        internal void SetPaused(bool value)
        {
            if (paused == value) return;
            paused = value;
            end = paused ? end - Time.unscaledTime : Time.unscaledTime + end;
        }
    }
}
