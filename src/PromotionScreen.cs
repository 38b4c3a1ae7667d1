/*
 * Offers the four pawn promotion choices as a popup menu over the game. Choosing one stores the
 * matching Move.enmName in a static field, marks the promotion as done, clears
 * LodingGame.IsActive, closes the screen and raises the static Done event, after which subscribers
 * read MoveNameSelected. Because the selection and the done flag are static, every instance and
 * caller shares them until someone resets IsPromotion. Draw dims the screens below through
 * ScreenEffect.ScreenFocus and then draws the four piece textures.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

using Project.MainMenuString;
using Project.MainMenu;


namespace Project
{
    /// <summary>
    /// This Class Is repsinsbile for The Promotion Screen, When A Pawn Reach To The Last Line.
    /// </summary>
    public class PromotionScreen: MainMenuText
    {

        /// <summary>
        ///  This Delegate For Promotion Done Information
        /// </summary>
        public delegate void delegatetypePromotionDone();
        /// <summary>
        /// Event Queen, Bishop, Knight, Rook
        /// </summary>
        public static event delegatetypePromotionDone Done;
        /// <summary>
        /// Static, so IsPromotion on any instance reads and writes this same flag.
        /// </summary>
        private static bool promotionDone = false;
        /// <summary>
        /// Starts as NullMove and keeps the last choice until another promotion is made.
        /// </summary>
        private static Move.enmName m_MoveNameSelected = Move.enmName.NullMove;
        private int selectedPiece=0;


        #region Constructor
        /// <summary>
        /// Default Constructor That Hold The Infomration Of Promotion
        /// </summary>
        public PromotionScreen()
            : base("Promotion Selection")
        {
            // As a popup it does not set coverOtherScreen in ScreenEffect.Update, so the game
            // screen beneath is still updated as uncovered.
            IsPopup = true;
            // Set true while the choice is pending; each selection handler sets it back to false.
            LodingGame.IsActive = true;
            MenueText rook = new MenueText("Rook");
            MenueText queen = new MenueText("Queen");
            MenueText bishop = new MenueText("Bishop");
            MenueText knight = new MenueText("Knight");
            rook.Selected += new EventHandler<EventArgs>(Rook_Selected);
            queen.Selected += new EventHandler<EventArgs>(Queen_Selected);
            bishop.Selected += new EventHandler<EventArgs>(Bishop_Selected);
            knight.Selected += new EventHandler<EventArgs>(Knight_Selected);
            
            // Menu order matches the texture indices 0 to 3 from GetPiece.
            MenuTexts.Add(rook);
            MenuTexts.Add(queen);
            MenuTexts.Add(bishop);
            MenuTexts.Add(knight);
           
        }

        #endregion
        #region Event Queen,Bishop,Knight,Rokh

        private void Knight_Selected(object sender, EventArgs e)
        {
            // selectedPiece values 1 to 4 follow the menu order.
            selectedPiece = 4;
            m_MoveNameSelected = Move.enmName.PawnPromotionKnight;
            LodingGame.IsActive = false;
            promotionDone = true;
            ExitScreen();
            // Here Done is raised last, after the screen exits, while the other three handlers
            // raise it before exiting; in every case the choice and the flag are already set when
            // subscribers run.
            Done();
        }

        private void Bishop_Selected(object sender, EventArgs e)
        {
            selectedPiece = 3;
            m_MoveNameSelected = Move.enmName.PawnPromotionBishop;
            promotionDone = true;
            Done();
            LodingGame.IsActive = false;
            ExitScreen();


        }

        private void Queen_Selected(object sender, EventArgs e)
        {
            selectedPiece = 2;
            m_MoveNameSelected = Move.enmName.PawnPromotionQueen;
            promotionDone = true;
            Done();
            LodingGame.IsActive = false;
            ExitScreen(); }

        private void Rook_Selected(object sender, EventArgs e)
        {
            selectedPiece = 1;
            m_MoveNameSelected = Move.enmName.PawnPromotionRook;
            promotionDone = true;
            Done();
            LodingGame.IsActive = false;
            ExitScreen();
             
        }
        #endregion
        #region Property
        /// <summary>
        /// SetGet Move name i.e, whick promotion, Queen, Bishop, Knight, Rook
        /// </summary>
        public static Move.enmName MoveNameSelected
        {
            get { return m_MoveNameSelected; }
        }
        /// <summary>
        /// The setter lets a caller clear the shared flag once the promotion has been handled.
        /// </summary>
        public bool IsPromotion
        {
            get { return promotionDone; }
            set { promotionDone = value; }
        }

        #endregion
        #region  Overdraw
        public override void Draw(GameTime gameTime)
        {
           ScreenEffect.ScreenFocus();
            SpriteBatch spriteBatch = ScreenEffect.GetSpriteBatch;
            SpriteFont Font = ScreenEffect.GetFontText;
            Texture2D[] pieces = new Texture2D[4];
            Viewport viewport = ScreenEffect.GraphicsDevice.Viewport;

            // Rows are 80 pixels apart, one per texture index: for a viewport 600 pixels high the
            // tops are at 120, 200, 280 and 360.
            for (int i = 0; i < pieces.Length; i++)
            {
                pieces[i] = ScreenEffect.GetPiece(i);
                Rectangle range = new Rectangle(viewport.Width / 4 - 20,
                viewport.Height / 3+i*80 -80, 60,
                80);
                // Begin and End wrap each row, so the sprite batch is flushed four times per
                // frame.
                spriteBatch.Begin();
                spriteBatch.Draw(pieces[i], range, Color.White);
                if(i==0)
                spriteBatch.DrawString(Font,Strings.Promomtions,new Vector2(viewport.X+40, viewport.Width / 2+50), Color.White);
                spriteBatch.DrawString(Font, Strings.PromotionMsg, new Vector2(viewport.X + 40, viewport.Y + 120), Color.White);
                spriteBatch.End();
            }
            base.Draw(gameTime);
        }
        #endregion




    }
}
