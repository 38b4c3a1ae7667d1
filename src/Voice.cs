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
        /// Shared by every instance and both entry points, so a newer start replaces the thread
        /// that StopVoice can abort.
        /// </summary>
        private static Thread ThreadPlay;
        private static bool Stop;
        /// <summary>
        /// Set by SoundEffect just before the play thread starts; types 4 and others keep the
        /// previous effect.
        /// </summary>
        private static SoundEffect Playshot;
        #endregion

        #region Constructors
        public Voice() {
            Stop = false;
        }
        #endregion
        public void StopVoice() {
            ThreadPlay.Abort();
        }
        public void GenralMessages(String messg) {
            ThreadPlay = new Thread(() => PlayVoice(messg));
            ThreadPlay.Start();
        }

        //sound effect
        public static void SoundEffect(int type) {
            switch (type) {
                case 1: Playshot = ScreenEffect.PlaceEffect;
                    break;
                case 2: Playshot = ScreenEffect.KillTick;
                
                    break;
                case 3:Playshot = ScreenEffect.CheckMove;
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
        public static void PlayVoice(string x)
        {
            SpeechSynthesizer S1 = new SpeechSynthesizer();
            // Rate -3 slows speech below the default of 0.
            S1.Volume = 0; S1.Rate = -3;
            S1.Speak(x);
        }
        private static void PlayEffect()
        {
            Playshot.Play();
        }
    }
}
