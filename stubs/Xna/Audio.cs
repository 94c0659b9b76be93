// Stand-in for XNA Framework 3.1 XACT audio (Microsoft.Xna.Framework.Audio): engine, banks and cues.
// Nothing sounds: a cue played is printed as a line on the screen stand-in.
using System;
using System.IO;
using RenveBex.Torque.GFX;

namespace Microsoft.Xna.Framework.Audio
{
    public enum AudioStopOptions
    {
        AsAuthored,
        Immediate
    }

    public class AudioEngine : IDisposable
    {
        /// <summary>
        /// Checks only that the file exists; XNA also reads the engine settings from it.
        /// </summary>
        public AudioEngine(string settingsFile)
        {
            if (!File.Exists(settingsFile))
                throw new FileNotFoundException("Audio engine settings not found.", settingsFile);
        }

        public void Dispose()
        {
        }
    }

    public class WaveBank : IDisposable
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename)
        {
            if (!File.Exists(nonStreamingWaveBankFilename))
                throw new FileNotFoundException("Wave bank not found.", nonStreamingWaveBankFilename);
        }

        public void Dispose()
        {
        }
    }

    public class SoundBank : IDisposable
    {
        public SoundBank(AudioEngine audioEngine, string filename)
        {
            if (!File.Exists(filename))
                throw new FileNotFoundException("Sound bank not found.", filename);
        }

        /// <summary>
        /// Any name gives a cue here, while XNA's sound bank throws for a name it does not hold.
        /// </summary>
        public Cue GetCue(string name)
        {
            return new Cue(name);
        }

        public void Dispose()
        {
        }
    }

    public class Cue : IDisposable
    {
        private string _name;

        internal Cue(string name)
        {
            _name = name;
        }

        public void Play()
        {
            Screen.Print("cue: " + _name);
        }

        public void Stop(AudioStopOptions options)
        {
        }

        public void Dispose()
        {
        }
    }
}
