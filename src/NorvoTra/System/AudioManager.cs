/*
 * Plays sound through two systems from one shared instance. XACT cues come from an engine and
 * banks loaded in the static constructor, and streamed songs go through MediaPlayer. Song changes
 * are held back by a TimePair built with 10000, unless the caller bypasses it. StopWMA remembers
 * the song so PlayPreviousWMA can restart it. Update must run every frame to advance both the
 * timer and the XACT engine.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace NorvoTra.System
{
    class AudioManager
    {
        #region Singleton
        static readonly AudioManager instance = new AudioManager();

        public static AudioManager Instance
        {
            get{ return instance; }
        }
        #endregion

        #region Internal Objects
        static AudioEngine audioEngine;
        static WaveBank waveBank;
        static SoundBank soundBank;

        ContentManager content;

        Cue currentMusic;
        
        string currentSongPath = "";
        string previousSongPath = "";
        Song songWMA;

        TimePair songTime = new TimePair(10000);

        #endregion

        /// <summary>
        /// Runs once, before the first use of the class; if any sound file cannot be loaded, the
        /// exception comes back wrapped in a TypeInitializationException.
        /// </summary>
        static AudioManager()
        {
            audioEngine = new AudioEngine("Content/Sound/Sounds.xgs");
            soundBank = new SoundBank(audioEngine, "Content/Sound/Sound Bank.xsb");
            waveBank = new WaveBank(audioEngine, "Content/Sound/Wave Bank.xwb");
        }

        public void Initialize(ContentManager content)
        {
            this.content = content;
            // Starts the song timer at its maximum rather than at zero.
            songTime.CurrentTime = songTime.MaxTime;
        }

        public void Update(GameTime gameTime)
        {
            songTime.Update(gameTime);
            audioEngine.Update();
        }

        public void PlayWMA(string songPath, bool ignoreSongTime)
        {
            // Asking for the song already playing returns early, without restarting it or
            // resetting the timer.
            if (currentSongPath == songPath) return;
            if (!ignoreSongTime)
                if (!songTime.IsTriggered(false)) return;

            songTime.Reset();

            currentSongPath = songPath;
            songWMA = content.Load<Song>(songPath);
            // The song loops at 20% volume until it is stopped or replaced.
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Volume = 0.2f;
            MediaPlayer.Play(songWMA);
        }

        public void StopWMA()
        {
            // Clearing the current path means PlayPreviousWMA is not stopped by the same-song
            // check, and it passes true to skip the timer.
            previousSongPath = currentSongPath;
            currentSongPath = "";
            MediaPlayer.Stop();
        }

        public void PauseWMA()
        {
            MediaPlayer.Pause();
        }

        public void PlayPreviousWMA()
        {
            PlayWMA(previousSongPath, true);
        }

        public void PlayMusic(string name)
        {
            // A stopped XACT cue cannot be replayed, so a fresh cue is fetched from the sound bank
            // on each call.
            StopMusic();
            currentMusic = soundBank.GetCue(name);
            currentMusic.Play();
        }

        public void PlayMusic()
        {
            if (currentMusic != null) currentMusic.Play();
        }

        public void MusicPause()
        {
            if (currentMusic != null) currentMusic.Pause();
        }

        public void ToggleMusicPause()
        {
            if (currentMusic != null)
            {
                // Flips between paused and playing; with no current cue it does nothing.
                if (currentMusic.IsPaused)
                    currentMusic.Play();
                else
                    currentMusic.Pause();
            }
        }

        public void StopMusic()
        {
            if (currentMusic != null)currentMusic.Stop(AudioStopOptions.AsAuthored);
        }

        /// <summary>
        /// Returns the new cue so the caller can end it early with Stop.
        /// </summary>
        public Cue Play(string name)
        {
            Cue cue = soundBank.GetCue(name);
            cue.Play();
            return cue;
        }

        public static void Stop(Cue cue)
        {
            cue.Stop(AudioStopOptions.Immediate);
        }
    }
}
