using Microsoft.Xna.Framework;
using Project.Loaded;
using Project.MainMenu;

namespace Project
{
    /// <summary>
    /// The game: the graphics device, the content root, and the screens on the background with the
    /// main menu on top. The sensor board's typing reaches Form1.
    /// </summary>
    public class ChessPlayingRobot : Game
    {
        public ChessPlayingRobot()
        {
            GraphicsDeviceManager graphics = new GraphicsDeviceManager(this);
            // XNA's own default size, which the screens are laid out for.
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 600;
            Content.RootDirectory = "Content";
            ScreenEffect screens = new ScreenEffect(this);
            Components.Add(screens);
            screens.AddScreen(new LoadBackGround());
            screens.AddScreen(new MainMenuScreen());
            Window.TextInput += (sender, e) => Form1.Type(e.Character);
        }

        /// <summary>
        /// Each frame starts on a cleared screen and depth buffer.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }

        static void Main()
        {
            using (ChessPlayingRobot robot = new ChessPlayingRobot())
                robot.Run();
        }
    }
}
