using System;
using Microsoft.Xna.Framework;
using Project.Loaded;
using Project.MainMenuString;

namespace Project.MainMenu
{
    /// <summary>
    /// The pause screen over the game in level mode: Resume lets play go on, Exit goes back to the
    /// main menu.
    /// </summary>
    public class PauseGame : MainMenuText
    {
        public PauseGame()
            : base("Pause")
        {
            IsPopup = true;
            MenueText resume = new MenueText(Strings.Main_Resume);
            MenueText quit = new MenueText(Strings.Quit);
            resume.Selected += new EventHandler<EventArgs>(OnExit);
            quit.Selected += new EventHandler<EventArgs>(Quit_Selected);
            MenuTexts.Add(resume);
            MenuTexts.Add(quit);
        }

        /// <summary>
        /// Leaving the pause screen lets the game take the board's messages again.
        /// </summary>
        public override void OnExit()
        {
            LodingGame.IsActive = false;
            base.OnExit();
        }

        private void Quit_Selected(object sender, EventArgs e)
        {
            foreach (GameScreen screen in ScreenEffect.GetScreens())
                screen.ExitScreen();
            ScreenEffect.AddScreen(new LoadBackGround());
            ScreenEffect.AddScreen(new MainMenuScreen());
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenEffect.ScreenFocus();
            base.Draw(gameTime);
        }
    }
}
