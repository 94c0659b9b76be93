using Microsoft.Xna.Framework.Audio;

namespace ArcadeWrestling
{
    // Plays the game's XACT cues: the engine, wave bank and sound bank are loaded once at start-up.
    public static class Audio
    {
        static AudioEngine _audioEngine;
        static WaveBank _waveBank;
        static SoundBank _soundBank;

        /// <summary>
        /// Must run before Play, because _soundBank is null until then.
        /// </summary>
        public static void Initialize()
        {
            _audioEngine = new AudioEngine("data/sounds/ArcadeWrestling.xgs");
            _waveBank = new WaveBank(_audioEngine, "data/sounds/Wave Bank.xwb");
            _soundBank = new SoundBank(_audioEngine, "data/sounds/Sound Bank.xsb");
        }

        // Starts the named cue and hands it back, so that a looping one can be stopped later.
        public static Cue Play(string name)
        {
            // GetCue returns a new cue on each call, so overlapping plays of one name are separate
            // cues.
            Cue cue = _soundBank.GetCue(name);
            cue.Play();
            return cue;
        }
    }
}
