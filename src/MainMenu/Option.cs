/*
 * Options menu screen that lets the user choose between level mode and countdown mode. In level
 * mode it adjusts a level from 1 to 16, and in countdown mode a timer from 60 to 300 seconds in
 * 5-second steps. It also records an LED answer of Yes or No. The Next and prev entries change
 * whichever value the current mode shows. Leaving through the back entry or Escape writes all four
 * values to an XML file before the screen exits.
 */
using System;
using System.Xml;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Project.MainMenuString;


namespace Project.MainMenu
{
    /// <summary>
    /// Options screen. levelMode selects level mode (true) or countdown mode (false), and the values
    /// are written to XML whenever the screen is left.
    /// </summary>
    class Option : MainMenuText
    {


        #region Filed
        /// <summary>
        /// Both level and timer start at their lower bound; step is the 5-second amount that
        /// Increment and Decrement add to or take from timer.
        /// </summary>
        private int level=1,time=15;
        /// <summary>
        /// ledAnswer is written to the XML file unchanged, and the LED handlers only set it to Yes
        /// or No.
        /// </summary>
        private string Answer="",ledAnswer="Yes";
        private bool levelMode=true;
        private TimeSpan timer = new TimeSpan(0, 0, 60);
        private TimeSpan step = new TimeSpan(0, 0,5);
        #endregion


        public Option(MainMenuText mainMenu):base(Strings.Main_Option)
        {
            MenueText back = new MenueText(Strings.Main_back);
            MenueText level = new MenueText(Strings.Option_level);
            MenueText Next = new MenueText(Strings.Next);
            MenueText prev = new MenueText(Strings.Back);
            MenueText yes = new MenueText(Strings.Option_yes);
            MenueText no = new MenueText(Strings.Option_no);
            MenueText Ledyes = new MenueText(Strings.LED_YES);
            MenueText Ledno = new MenueText(Strings.LED_NO);
            MenueText True = new MenueText(Strings.True);
            // Handlers run in the order they were added, so the options are saved before the
            // screen exits.
            back.Selected+=new EventHandler<EventArgs>(SaveOptionsData);
            back.Selected+=new EventHandler<EventArgs>(OnExit);
            Next.Selected+=new EventHandler<EventArgs>(Increment);
            prev.Selected+=new EventHandler<EventArgs>(Decrement);
            yes.Selected+=new EventHandler<EventArgs>(YES);
            no.Selected+=new EventHandler<EventArgs>(NO);
            Ledyes.Selected+=new EventHandler<EventArgs>(LED_YES);
            Ledno.Selected+=new EventHandler<EventArgs>(LED_NO);
            // True toggles the mode; Next and prev then act on the level or the timer depending on
            // that mode.
            True.Selected+=new EventHandler<EventArgs>(TrueLevel);
            MenuTexts.Add(True);
            MenuTexts.Add(Next);
            MenuTexts.Add(prev);
            MenuTexts.Add(Ledyes);
            MenuTexts.Add(Ledno);
            MenuTexts.Add(back);
            
        }


        #region for save to XML


        /// <summary>
        /// Writes one ChessPlayingRobotOptions root holding LevelOrCustom as True or False from
        /// bool.ToString, LevelNumber, TimeCounter as seconds (60 for the default timer), and
        /// LEDAnswer.
        /// </summary>
        public void SaveOptionsData(object sender, EventArgs e)
        {
            // FileMode.Create replaces any existing file, so each save rewrites all four values.
            // Where the file cannot be written, the user is told and the saved options stay.
            FileStream file;
            try
            {
                file = new FileStream(@"D:\Options.xml",FileMode.Create);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                System.Windows.Forms.MessageBox.Show("The options could not be saved: " + ex.Message);
                return;
            }
            // The writer is flushed and closed before the stream so the buffered XML reaches the
            // file.
            XmlWriter wr = XmlWriter.Create(file);
            wr.WriteStartDocument();
            wr.WriteStartElement("ChessPlayingRobotOptions");
            wr.WriteElementString("LevelOrCustom","" +levelMode);
            wr.WriteElementString("LevelNumber",""+level);
            wr.WriteElementString("TimeCounter",""+timer.TotalSeconds);
            wr.WriteElementString("LEDAnswer",ledAnswer);

            wr.WriteEndElement();
            wr.WriteEndDocument();
            wr.Flush();
            wr.Close();
            file.Close();
        }


        #endregion
        #region Overloads

        /// <summary>
        /// Escape saves and leaves the screen the same way as the back entry; the base handling
        /// still runs afterwards for the same key.
        /// </summary>
        public override void KeyPressEvent(Form1 key)
        {
            if (key.isEscape())
            {
                SaveOptionsData(null, new EventArgs());
                OnExit();
            }

            base.KeyPressEvent(key);
        }


        public override void Initialize()
        {
            base.Initialize();
        }

        #endregion
        #region Handle Methods


        /// <summary>
        /// Switching mode leaves both level and timer unchanged, so each keeps its value when the
        /// user switches back.
        /// </summary>
        public void TrueLevel(object sender,EventArgs e)
        {
            levelMode = !levelMode;
        }

        public override void LoadContent()
        {
           
            base.LoadContent();
        }

        public void LED_YES(object sender, EventArgs e)
        {
            ledAnswer = "Yes";
        }

        public void LED_NO(object sender, EventArgs e)
        {
            ledAnswer = "No";
        }
        public void YES(object sender, EventArgs e)
        {
            Answer = "Yes";
        }

        public void NO(object sender, EventArgs e)
        {
            Answer = "No";
        }
        #endregion
        #region Helper methos

        /// <summary>
        /// Level mode: level rises by one until 16, so 16 stays 16. Countdown mode: timer grows by
        /// 5 seconds while it is below 300, so 295 becomes 300 and then stops.
        /// </summary>
        public void Increment(object sender, EventArgs e)
        {
            if (levelMode)
            {
                if (level < 16)
                    level++;
            }
            else
                if (timer.TotalSeconds < 300)
                {
                    time += 5;
                    timer += step;
                }
        }
        /// <summary>
        /// Mirror of Increment: level stops at 1 and timer at 60 seconds, so 65 becomes 60 and 60
        /// stays 60.
        /// </summary>
        public void Decrement(object sender, EventArgs e)
        {
            if (levelMode)
            {
                if (level > 1)
                    level--;
            }
            else
                if (timer.TotalSeconds > 60)
                {
                    timer -= step;
                }
        }
        #endregion
        /// <summary>
        /// Draws the About background across the viewport, two 5-pixel bars inset 50 pixels at y
        /// 110 and 60 pixels above the bottom, and text rows at y 130, 170 and 210.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenEffect.GetSpriteBatch;
            Texture2D BackGround = ScreenEffect.GetAboutBackground;
            Texture2D ShadowT = ScreenEffect.GetShadow;
            SpriteFont Font = ScreenEffect.GetSpriteFont;
            Viewport viewport = ScreenEffect.GraphicsDevice.Viewport;
            spriteBatch.Begin();
            spriteBatch.Draw(BackGround, new Rectangle(0, 0,
                viewport.Width, viewport.Height),
                Color.White);
            spriteBatch.Draw(ShadowT, new Rectangle(50, 110,
                   viewport.Width-100, 5),
                   Color.White);
            spriteBatch.Draw(ShadowT, new Rectangle(50, viewport.Height-60,
                   viewport.Width-100, 5),
                   Color.White);
            spriteBatch.DrawString(Font, "Do you want to Play in Level mode or Countdown Mode", new Vector2(50, 130), Color.Turquoise);
            if (levelMode)
            {
                spriteBatch.DrawString(Font, Strings.Option_level, new Vector2(50, 170), Color.White);
                spriteBatch.DrawString(Font, Convert.ToString(level), new Vector2(viewport.Width - 130, 170), Color.Turquoise);
            }
            else
            {
                spriteBatch.DrawString(Font, Strings.Option_Timer, new Vector2(50, 170), Color.White);
                // TimeSpan text reads as hours:minutes:seconds, so the default timer shows
                // 00:01:00.
                spriteBatch.DrawString(Font, Convert.ToString(timer), new Vector2(viewport.Width / 2 + 290, 170), Color.Turquoise);
            }
            spriteBatch.DrawString(Font, ledAnswer, new Vector2(viewport.Width - 130, 210), Color.Turquoise);
            spriteBatch.DrawString(Font, Strings.Optiom_Help, new Vector2(50, 210), Color.White);
            spriteBatch.End();
           
            base.Draw(gameTime);
        }
    }
}
