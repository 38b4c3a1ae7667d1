/*
 * Shows a popup game-over screen that names the winner and, when Escape, Enter, Up or Down is
 * pressed, exits every open screen and rebuilds the background and main menu. The constructor
 * fixes the winner's label, LoadContent marks the screen as a popup, and Draw writes the result
 * and a prompt before the base drawing runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Project.Loaded;
using Project.MainMenuString;
namespace Project.MainMenu {
    public class GameOver : MainMenuText {
        
        #region Fields
        int MessageType;
        string Winner;
        #endregion

        #region Constructor
        public GameOver(int type,bool humanWon)
            : base("Game Over") {
            MessageType = type;
            // Draw prefixes this label directly to Strings.GameOverMesg, so true yields "Human"
            // followed by that message.
            Winner = humanWon ? "Human" : "Robot";
        }

        public void Message() {

        }
        #endregion
        #region Virtual Methods
        //set the entry content
        public override void LoadContent() {
            IsPopup = true;
            base.LoadContent();
        }

        //set the key event 
        public override void KeyPressEvent(Form1 key) {
            if (key.isEscape() || key.isDown() || key.isEnter() || key.isUp()) {

                 // Every screen listed by ScreenEffect is told to exit, this one included, before
                 // the two new screens are added.
                 foreach (GameScreen screen in ScreenEffect.GetScreens())
                    screen.ExitScreen();
                 ScreenEffect.AddScreen(new LoadBackGround());
                 ScreenEffect.AddScreen(new MainMenuScreen());
            }
        }

        //draw entries
        public override void Draw(GameTime gameTime) {
            ScreenEffect.ScreenFocus();
            SpriteBatch spriteBatch = ScreenEffect.GetSpriteBatch;
            SpriteFont textFont = ScreenEffect.GetFontText;
            SpriteFont menuFont = ScreenEffect.GetSpriteFont;
            Viewport viewport = ScreenEffect.GraphicsDevice.Viewport;
            spriteBatch.Begin();
            spriteBatch.DrawString(menuFont, Winner + Strings.GameOverMesg
                , new Vector2(50, 150), Color.White);
              // The prompt sits 100 pixels above the viewport's bottom edge, so it follows the
              // window height, while the winner line stays at (50, 150).
              spriteBatch.DrawString(textFont, Strings.GameOverPress
                , new Vector2(50, viewport.Height-100), Color.White);
            spriteBatch.End();
            base.Draw(gameTime);
        }
        
        #endregion
    }
}
