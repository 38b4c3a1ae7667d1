using System;
using Project.MainMenuString;

namespace Project.MainMenu
{
    /// <summary>
    /// The main menu: New Game, Option, Exit. Leaving it ends the program.
    /// </summary>
    public class MainMenuScreen : MainMenuText
    {
        public MainMenuScreen()
            : base(Strings.MainMenuTitle)
        {
            MenueText play = new MenueText(Strings.Main_Play);
            MenueText option = new MenueText(Strings.Main_Option);
            MenueText exit = new MenueText(Strings.Main_Exit);
            play.Selected += new EventHandler<EventArgs>(Play_Selected);
            option.Selected += new EventHandler<EventArgs>(Option_Selected);
            exit.Selected += new EventHandler<EventArgs>(OnExit);
            MenuTexts.Add(play);
            MenuTexts.Add(option);
            MenuTexts.Add(exit);
        }

        /// <summary>
        /// A new game takes the saved options and a fresh engine position.
        /// </summary>
        private void Play_Selected(object sender, EventArgs e)
        {
            Difficulty.Load();
            game.New();
            ScreenEffect.AddScreen(new LodingGame(this));
        }

        private void Option_Selected(object sender, EventArgs e)
        {
            ScreenEffect.AddScreen(new Option(this));
        }

        public override void OnExit()
        {
            ScreenEffect.Game.Exit();
        }
    }
}
