// Stands in for XNA Framework 3.1's XACT audio (no part of the game): it plays no sound, but the
// banks must be there, and a cue that plays prints "sound <name>".
using System;
using System.IO;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.Audio
{
    public enum AudioStopOptions { Immediate }

    public class AudioEmitter { }
    public class AudioListener { }

    public struct AudioCategory
    {
        float volume;
        public void SetVolume(float volume) { this.volume = volume; }
    }

    public class AudioEngine
    {
        public AudioEngine(string settingsFile) { Open(settingsFile); }
        internal static void Open(string file)
        {
            File.OpenRead(Path.Combine(StorageContainer.TitleLocation, file.Replace('\\', '/'))).Dispose();
        }
        public AudioCategory GetCategory(string name) { return new AudioCategory(); }
    }

    public class WaveBank
    {
        public WaveBank(AudioEngine engine, string file) { AudioEngine.Open(file); }
    }

    public class SoundBank
    {
        public SoundBank(AudioEngine engine, string file) { AudioEngine.Open(file); }
        public Cue GetCue(string name) { return new Cue(name); }
    }

    public class Cue
    {
        readonly string name;
        internal Cue(string name) { this.name = name; }
        public bool IsPlaying { get; private set; }
        public void Play()
        {
            IsPlaying = true;
            Console.Out.WriteLine("sound " + name);
        }
        public void Stop(AudioStopOptions options) { IsPlaying = false; }
    }
}
