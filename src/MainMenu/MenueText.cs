/*
 * One menu entry that holds a label, raises Selected when OnSelect runs, and draws itself. Draw
 * reads the sprite batch, font, shadow texture and viewport from the owning screen's ScreenEffect
 * on every call. It measures the label, draws the shadow behind it when this entry is the selected
 * one and selection is shown, then draws the text. Draw issues no Begin or End, so the caller's
 * batch must already be open.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Project.Loaded;
using Project.MainMenuString;
#endregion

namespace Project.MainMenu
{
    public class MenueText
    {
        #region fields
        string text;
        ScreenEffect Screen;
        SpriteBatch spriteBatch;
        SpriteFont font;
        Texture2D shadow;
        Viewport view;
        /// <summary>
        /// The entry only stores this flag; nothing in its own Update or Draw reads it.
        /// </summary>
        bool isAboutActive=false;     
        #endregion 

        #region Events


        /// <summary>
        /// Event raised when the menu entry is selected.
        /// </summary>
        public event EventHandler<EventArgs> Selected;


        
        #endregion 

        #region property
        public bool AboutActive
        {
            get { return isAboutActive; }
            set { isAboutActive = value; }
        }

        public string Text
        {
            get { return text; }
        }
        #endregion
    
        #region methods
        /// <summary>
        /// Constructs a new MeuEntry with the specified text.
        /// </summary>
        public MenueText(string text)
        {
            this.text = text;
        }
      
        
        /// <summary>
        /// Invokes the Selected event.
        /// </summary>
        protected internal virtual void OnSelect()
        {
            // The null check lets OnSelect run without throwing when no handler is attached.
            if (Selected != null)
                Selected(this, new EventArgs());
        }
      
      
        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update()
        {
           
        }
      
        /// <summary>
        /// Draws the menu entry. This can be overridden to customize the appearance.
        /// </summary>
        public virtual void Draw(GameTime gametime,MainMenuText screen, int index, bool isSelect,Vector2 Position,int selectedIndex)
        {
            
            // These cached fields are overwritten on every Draw, so they always reflect the screen
            // of the latest call.
            Screen = screen.ScreenEffect;
            spriteBatch = Screen.GetSpriteBatch;  
            font = screen.ScreenEffect.GetSpriteFont; 
            shadow = screen.ScreenEffect.GetShadow;
            view = screen.ScreenEffect.GraphicsDevice.Viewport; 

            Vector2 size = font.MeasureString(text);

            // Convert.ToInt16 rounds to the nearest value and throws outside -32768..32767, so a
            // position of (100.6, 40.2) gives bounds starting at (101, 40).
            Rectangle bounds = new Rectangle(Convert.ToInt16(Position.X), Convert.ToInt16(Position.Y), Convert.ToInt16(size.X), Convert.ToInt16(size.Y));

            // The shadow appears only when both hold: this entry's index equals selectedIndex and
            // isSelect is true.
            if (index == selectedIndex)
                {
                    if (isSelect)
                        spriteBatch.Draw(shadow, bounds, Color.White);

                }


            // Strings compare by value, so any entry whose label equals Strings.Main_back is drawn
            // red.
            if (text == Strings.Main_back)
                spriteBatch.DrawString(font, text, Position, Color.Red);
            else
                spriteBatch.DrawString(font, text, Position, Color.White);

        }
      
        
        #endregion    
    }  
}
