using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Project.Loaded;

namespace Project.MainMenu
{
    /// <summary>
    /// A screen with a title and a list of entries: Up and Down move the selection, Enter chooses
    /// the selected entry, Escape leaves the screen.
    /// </summary>
    public class MainMenuText : GameScreen
    {
        private string title;
        private List<MenueText> menuTexts = new List<MenueText>();
        private int selected = 0;

        public MainMenuText(string title)
        {
            this.title = title;
        }

        protected IList<MenueText> MenuTexts
        {
            get { return menuTexts; }
        }

        /// <summary>
        /// Puts the selection back on the first entry.
        /// </summary>
        public virtual void Initialize()
        {
            selected = 0;
        }

        public override void KeyPressEvent(Form1 key)
        {
            if (key.isUp())
                selected = (selected + menuTexts.Count - 1) % Math.Max(menuTexts.Count, 1);
            if (key.isDown())
                selected = (selected + 1) % Math.Max(menuTexts.Count, 1);
            if (key.isEnter() && menuTexts.Count > 0)
                menuTexts[selected].OnSelect();
            if (key.isEscape())
                OnExit();
        }

        /// <summary>
        /// Leaves the screen.
        /// </summary>
        public virtual void OnExit()
        {
            ExitScreen();
        }

        public void OnExit(object sender, EventArgs e)
        {
            OnExit();
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenEffect.GetSpriteBatch;
            Viewport viewport = ScreenEffect.GraphicsDevice.Viewport;
            spriteBatch.Begin();
            spriteBatch.DrawString(ScreenEffect.GetSpriteFont, title, new Vector2(50, 30), Color.White);
            for (int i = 0; i < menuTexts.Count; i++)
                menuTexts[i].Draw(gameTime, this, i, true, new Vector2(viewport.Width / 2, 260 + i * 45), selected);
            spriteBatch.End();
        }
    }
}
