using System;
using System.Speech.Synthesis;
using System.Threading;
using System.Timers;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Project.Loaded;
namespace Project
{
    /// <summary>
    /// Speaks messages and plays sound effects
    /// on background threads.
    /// </summary>
   public class Voice
    {
        #region Fields
        //Type for the sound's effect
        private int Messagetype;
        /// <summary>
        /// The thread of the last sound effect.
        /// </summary>
        private static Thread ThreadPlay;
        /// <summary>
        /// The thread of the last spoken message, which StopVoice aborts.
        /// </summary>
        private static Thread ThreadVoice;
        private static bool Stop;
        /// <summary>
        /// Set by SoundEffect just before the play thread starts; types 4 and others keep the
        /// previous effect, and play nothing before the first one.
        /// </summary>
        private static SoundEffect EffectToPlay;
        #endregion

        #region Constructors
        public Voice() {
            Stop = false;
        }
        #endregion
        public void StopVoice() {
            if (ThreadVoice != null)
                ThreadVoice.Abort();
        }
        public void GeneralMessages(String message) {
            ThreadVoice = new Thread(() => PlayVoice(message));
            ThreadVoice.Start();
        }

        //sound effect
        public static void SoundEffect(int type) {
            switch (type) {
                case 1: EffectToPlay = ScreenEffect.PlaceEffect;
                    break;
                case 2: EffectToPlay = ScreenEffect.KillTick;
                
                    break;
                case 3:EffectToPlay = ScreenEffect.CheckMove;
                    break;
                case 4:
                    break;
                default:
                    break;
            }
            try
            {
                // A fresh thread per call keeps the game loop from waiting on playback.
                ThreadPlay = new Thread(new ThreadStart(PlayEffect));
                ThreadPlay.Start();
            }
            catch (Exception e) { }
        }
        public static void PlayVoice(string text)
        {
            using (SpeechSynthesizer synthesizer = new SpeechSynthesizer())
            {
                // Rate -3 slows speech below the default of 0; volume 100 is the loudest.
                synthesizer.Volume = 100; synthesizer.Rate = -3;
                synthesizer.Speak(text);
            }
        }
        private static void PlayEffect()
        {
            if (EffectToPlay != null)
                EffectToPlay.Play();
        }
    }
}
