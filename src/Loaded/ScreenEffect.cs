/*
 * Owns the stack of game screens and the content they share. A static list holds every GameScreen
 * in draw order, bottom first, so every instance of this component sees the same screens.
 * LoadContent loads the fonts, textures, sounds and fourteen board models once, then asks each
 * registered screen to load its own content; screens added later load theirs in AddScreen. Each
 * frame Update walks the screens from the top down and gives keyboard input only to the first one
 * that is active or transitioning on. Draw paints them bottom to top, so the top screen ends up in
 * front.
 */
using System.Diagnostics;
using System.Collections.Generic;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;


namespace Project.Loaded
{
    public class ScreenEffect : DrawableGameComponent
    {
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private SpriteFont spriteFont;
        private SpriteFont text;

        private Texture2D back;
        private Texture2D blank;
        private Texture2D Shadow;
        private Texture2D About;
        private Texture2D border;
        private Texture2D Error;
        /// <summary>
        /// Indexed like ModelName: slot i holds the model loaded from Model\ plus ModelName[i], so
        /// GetModel(6) returns BlackSquare and GetModel(13) returns WhiteSquare.
        /// </summary>
        private Model[] ChessBoardModel;
        private string[] ModelName;
        /// <summary>
        /// Promotion textures by index: 0 rook, 1 queen, 2 bishop, 3 knight, as loaded in
        /// LoadContent.
        /// </summary>
        private Texture2D[] PromotionPiece=new Texture2D[4];
        /// <summary>
        /// Static so other classes can play these sounds through the static properties without
        /// holding the component; they stay null until LoadContent has run.
        /// </summary>
        private static SoundEffect Place;
        private static SoundEffect Kill;
        private static SoundEffect Check;
        /// <summary>
        /// Set in Initialize; AddScreen and RemoveScreen check it to decide whether a screen's
        /// content must be loaded or unloaded straight away.
        /// </summary>
        private bool isInitialized;
        private bool traceEnabled;
        private Form1 input = new Form1();
        /// <summary>
        /// Scratch list refilled each Update, so screens can be taken off one by one from the top
        /// without changing Screens while it is walked.
        /// </summary>
        private List<GameScreen> screensToUpdate = new List<GameScreen>();

        public int Count {get{return Screens.Count;}}

       public bool TraceEnabled { get { return traceEnabled; } }

        #region Property to get the spritbatch
        public SpriteBatch GetSpriteBatch { get { return spriteBatch; } }

        #endregion
        public SpriteFont GetSpriteFont { get { return spriteFont; } }
        public Texture2D GetBackGround { get { return back; } }
        public Texture2D GetBorder { get { return border; } }
        public Texture2D GetAboutBackground { get { return About; } }

        public Texture2D GetBlank { get { return blank; } }

        public Texture2D GetShadow { get { return Shadow; } }
        public Texture2D ErrorTexture { get { return Error; } }
        public static SoundEffect PlaceEffect { get { return Place; } }
        public static SoundEffect KillTick { get { return Kill; } }
        public static SoundEffect CheckMove { get { return Check; } }

        #region GetBoard-GetModel
        public SpriteFont GetFontText
        { get { return text; } }
        /// <summary>
        /// id must be 0 to 13; any other value throws IndexOutOfRangeException.
        /// </summary>
        public Model GetModel(int id)
        {
            return ChessBoardModel[id];
        }
        #endregion
        /// <summary>
        /// id must be 0 to 3; PromotionScreen draws these in that order.
        /// </summary>
        public Texture2D GetPiece(int id)
        {
            return PromotionPiece[id];
        }
        public ScreenEffect(Game game) : base(game)
        {
                    
        }
        public override void Initialize()
        {
            // Screens added from here on load their content inside AddScreen; screens added
            // earlier are loaded by the loop at the end of LoadContent.
            isInitialized = true;
            ChessBoardModel = new Model[14];
            // The order of these names fixes the index GetModel uses, and the count must stay 14
            // to match ChessBoardModel.
            ModelName = new string[14]{"BlackBishop","BlackKing","BlackKnight",
            "BlackPawn","BlackQueen","BlackRook","BlackSquare","WhiteBishop","WhiteKing","WhiteKnight","WhitePawn","WhiteQueen","WhiteRook","WhiteSquare"};
            base.Initialize();
        }
        protected override void LoadContent()
        {
            ContentManager content = Game.Content;
            spriteBatch = new SpriteBatch(GraphicsDevice);
            spriteFont = content.Load<SpriteFont>("menufont");
            text = content.Load<SpriteFont>("text");
            Shadow = content.Load<Texture2D>("BlueT");
            // back and About are loaded from the same asset, as are border and blank, so each pair
            // refers to the same texture.
            back = content.Load<Texture2D>("About");
            About = content.Load<Texture2D>("About");
            border = content.Load<Texture2D>("blank");
            blank = content.Load<Texture2D>("blank");
            Error = content.Load<Texture2D>("Errors");
            PromotionPiece[0] = content.Load<Texture2D>("rook");
            PromotionPiece[1] = content.Load<Texture2D>("queen");
            PromotionPiece[2] = content.Load<Texture2D>("Bishop");
            PromotionPiece[3] = content.Load<Texture2D>("Knight");
            
            Place = content.Load<SoundEffect>(@"Sound\place");
            Kill = content.Load<SoundEffect>(@"Sound\Kill");
            Check = content.Load<SoundEffect>(@"Sound\check");
            
            for(int i=0;i<ChessBoardModel.Length;i++)
            {
                ChessBoardModel[i] = content.Load<Model>(@"Model\" + ModelName[i]);
            }
            // Screens registered before the component was loaded get their content here, after the
            // shared assets exist.
            foreach (GameScreen screen in Screens)
            {
                screen.LoadContent();
            }
            
            base.LoadContent();
        }
        /// <summary>
        /// Only screen content is released here; the shared assets were loaded through
        /// Game.Content.
        /// </summary>
        protected override void UnloadContent()
        {
            foreach (GameScreen screen in Screens)
                screen.UnloadContent();
        }
        public override void Update(GameTime gameTime)
        {
            input.Update();
            screensToUpdate.Clear();
            // add Very screen
            foreach (GameScreen screen in Screens)
            {
                screensToUpdate.Add(screen);
            }



            // When the game window is not active, focus starts out as taken, so no screen receives
            // KeyPressEvent this frame.
            bool otherScreenHasFocus = !Game.IsActive ;
            bool coverOtherScreen = false;
            //Loop that update every screen
            while (screensToUpdate.Count > 0)
            {
                // Taking from the end visits the screens from the top of the stack down.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];
                // Take Screen from List
                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);
                // Update Screen
                screen.Update(gameTime, otherScreenHasFocus, coverOtherScreen);
                // Example: with Screens holding a game screen and then a PromotionScreen, the
                // popup is updated first with focus free and gets the keys. It marks focus as
                // taken but, being a popup, leaves coverOtherScreen false, so the game screen is
                // then updated as unfocused but not covered.
                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    if (!otherScreenHasFocus)
                    {
                        screen.KeyPressEvent(input);
                        otherScreenHasFocus = true;
                    }

                    // A screen that is not a popup covers the screens beneath it.
                    if (!screen.IsPopup)
                        coverOtherScreen = true;
                }

                
            }
            if (traceEnabled) TraceScreens();
            base.Update(gameTime);
        }

        private static List<GameScreen> Screens = new List<GameScreen>();

        /// <summary>
        /// Writes the type names of all screens, bottom first, as one comma-separated line to the
        /// trace listeners.
        /// </summary>
        private void TraceScreens()
        {
            List<string> screenNames = new List<string>();

            foreach (GameScreen Screen in Screens)
                screenNames.Add(Screen.GetType().Name);

            Trace.WriteLine(string.Join(", ", screenNames.ToArray()));
        }

        /// <summary>
        /// Draws in list order, so screens added later are painted over earlier ones.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in Screens)
                screen.Draw(gameTime);
        }
        /// <summary>
        /// Dims everything drawn so far by stretching the Shadow texture over the whole viewport
        /// with a black tint of alpha 240 out of 255; PromotionScreen calls this before drawing
        /// itself.
        /// </summary>
        public void ScreenFocus()
        {
            Viewport viewport = GraphicsDevice.Viewport;
            int W = viewport.Width;
            int H = viewport.Height;
            
            spriteBatch.Begin();
            spriteBatch.Draw(Shadow, new Rectangle(0, 0,
                W, H),
                new Color(0, 0, 0, 240));
            spriteBatch.End();
        }
        
        #region Managemnt screens
        
        /// <summary>
        /// Should be called only one time.
        /// </summary>
        /// <param name="screen"></param>
        public void AddScreen(GameScreen screen)
        {
            // Gives the screen its link back to this component, through which Option and
            // PromotionScreen reach the shared sprite batch, fonts and textures.
            screen.ScreenEffect = this;
            screen.IsExiting = false;
            if (isInitialized)
            {
                screen.LoadContent();
            }


            Screens.Add(screen);
        }
        public void RemoveScreen(GameScreen RemovedScreen)
        {
           
            if (isInitialized)
            {
                RemovedScreen.UnloadContent();
            }

            // Also taken out of screensToUpdate, so a screen closed during Update is not updated
            // later in the same frame.
            Screens.Remove(RemovedScreen);
            screensToUpdate.Remove(RemovedScreen);
        }
        /// <summary>
        /// Returns a copy, so callers can add or remove screens while they walk the result.
        /// </summary>
        public static GameScreen[] GetScreens()
        {
            return Screens.ToArray();
        }
        #endregion
    }
}
