/*
 * Runs a 3D chess screen: it first counts start positions keyed in for 32 pieces, then passes keys
 * to LoadMain, animates the player's and the robot's moves with captures, promotion and castling
 * turns, and runs each side's clock until game over. The static GetKeys either fills the static
 * placement tables or parks a key in pendingKey and Pressed. Each Update runs CheckTimer,
 * KeyBoardInput (ChessMain.GetInput, then MakeAMove after UpdatePicking) and, for a valid move,
 * PromotionUpdate and Animation_Move, which ends in UpdateChessBoard. Static fields outlive
 * instances, so the constructor resets them; Initialize must build the pieces before LoadContent
 * gives them models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Threading.Timer;
using System.Xml.Serialization;

namespace Project.MainMenu
{
    /// <summary>
    /// Derives from MainMenuText and passes it the screen title; the screen methods below override
    /// its Initialize, LoadContent, UnloadContent, Draw, Update and KeyPressEvent.
    /// </summary>
    public class LodingGame : MainMenuText
    {
        public delegate void MoveBlackturn();


        private static string x = ""; //Save Keys when user enter for procesing
        private static string Key = "";
        private static bool Isblack = false; //Variable to check if it is Black's Turn
        /// <summary>
        /// Holds the last key GetKeys received while IsActive was false; KeyBoardInput hands it to
        /// ChessMain.GetInput during Update when Pressed is set.
        /// </summary>
        static string pendingKey = "";
        /// <summary>
        /// Set once the start prompt's voice is playing; DrawErrorMessages starts a voice thread
        /// only while this is null, and this class never sets it back to null.
        /// </summary>
        private static Thread thread;

        /// <summary>
        /// List to Add Pick Squares and Destintion Position
        //Pick Add Square And Place Add Piece
        /// </summary>
        private static List<string> StartPositionPick = new List<string>();
        /// <summary>
        /// GetKeys compares this list's length with StartPositionPick to decide whether a
        /// destination is appended or replaces the last one, and pads the pick list with null when
        /// it falls behind.
        /// </summary>
        private static List<string> StartPositionPlace = new List<string>();

        /// <summary>
        /// Slot tables filled by GetKeys: a value below 96 goes to the slot of the same number, and
        /// 96 to 119 fold into slots 16 to 28 (97 gives (33/2)+(33%2) = 17).
        /// </summary>
        private static int[] Pick = new int[100];
        /// <summary>
        /// StartPositionProcess reads Place[slot] to judge a destination, and GetKeys compares the
        /// slot with the incoming value to spot a repeated entry.
        /// </summary>
        private static int[] Place = new int[100];

        private Matrix viewMatrix;
        private Matrix ProjectionMatrix;
        private SpriteBatch Spritbatch;
        private SpriteFont Spritfont;
        private Viewport view;
        /// <summary>
        /// Indexed [row, column]; square (i, j) sits at x = i*20, z = j*20, so dividing a world
        /// position by 20 gives the index back.
        /// </summary>
        private SquareM[,] Squares;
        /// <summary>
        /// The first index is the side (0 or 1) and the second the piece of that kind: Pawns hold
        /// eight per side, Knights, Bishops and Rooks two, Kings and Queens one.
        /// </summary>
        private Chessman[,] Pawns;
        private Chessman[,] Knights;
        private Chessman[,] Rooks;
        private Chessman[,] Bishops;
        private Chessman[,] Queens;
        private Chessman[,] Kings;
        /// <summary>
        /// Records, per [row, column], the side and the piece-array slot standing there, so a
        /// capture can find the model to remove through ForceI and ForceJ.
        /// </summary>
        private ChessboardSquare[,] Chessboard;
        /// <summary>
        /// Set by UpdatePicking: a value names a piece to move; null means the latest move named a
        /// destination square.
        /// </summary>
        private Force? SelectedForce;
        /// <summary>
        /// For a piece, SelectedI is its side and SelectedJ its number in the piece array; for a
        /// destination they are the board row and column. MakeAMove reads them both ways.
        /// </summary>
        private int SelectedI;
        private int SelectedJ;
        /// <summary>
        /// Game time in seconds at which the current move's animation began; Animation_Move
        /// measures progress from it.
        /// </summary>
        private float AnimationStart;

       
        private LoadMain main;
        /// <summary>
        /// Start and end of the piece's animation in world units; MakeAMove copies the start's Y
        /// into the destination so the piece moves level.
        /// </summary>
        private Vector3 CurrentPosition;
        private Vector3 DestinationPosition;
        private static string PieceName;            // Piece Name
        private Force PawnNewForce = Force.Pawn;     //Pawn New Force
        private Force? ForceToMove = null;          //Piceice Force
        private int? ItoMove = null;                //Piceice Position Horizontal
        private int? JtoMove = null;              //Piceice Position Vertical
        private bool Castle = false;
        private List<ChessboardSquare> boardMoves = new List<ChessboardSquare>();
        static Cheating cheat = new Cheating();
        private float timer = .5f;

        private LoadMain ChessMain;
        /// <summary>
        /// PromotionUpdate polls this instance's IsPromotion flag; LoadMain_Promotion shows a
        /// separate PromotionScreen instance.
        /// </summary>
        private PromotionScreen promotion;
        private Robot robot;
        private Cheating Cheat;
        private bool FightCase = false;
        private bool isWhitePlay = true; //To Know whose tum is to play (Black/White)        
        private bool ChessManPicked = false; //Whether a Chess Man Already Picked or Not
        private bool SquarePicked = false; //Whether a Destination Square is Picked Or Not
        /// <summary>
        /// Set in MakeAMove when a slot of the Pawns array holds a piece whose Force was changed by
        /// promotion.
        /// </summary>
        private bool NotAPawn = false;
        private bool PromotionDone = false;
        //Determine Whether the Picked Chessman is a Pawn or Not
        SpriteBatch spriteBatch;
        SpriteFont textFont;
        /// <summary>
        /// Set together with pendingKey by GetKeys; KeyBoardInput acts only when it is true and
        /// clears it first.
        /// </summary>
        private static bool Pressed = false;
        private static bool isActive;
        /// <summary>
        /// Raised by a clock timeout in DrawTimers or by a game-over event, and consumed by
        /// CheckTimer on the next Update.
        /// </summary>
        private bool GameOver;
        /// <summary>
        /// Static, so the static key handling can count; each new LodingGame starts it again.
        /// </summary>
        static private int PieceCounter = 0;
        /// <summary>
        /// Registers the game-over and promotion handlers, creates the robot, LoadMain and
        /// PromotionScreen, clears the turn, move and promotion flags, resets the static placement
        /// state, and then calls Initialize to lay out the board.
        /// </summary>
        public LodingGame(MainMenuScreen mainMenu) : base("Chess Playing Robot Game")
        {
            // These are static events; each LodingGame adds its handlers, and UnloadContent
            // removes them when the screen leaves.
            LoadMain.Promotion += new LoadMain.delegatetypePromotion(LoadMain_Promotion);
            PromotionScreen.Done += new PromotionScreen.delegatetypePromotionDone(PromotionScreen_Done);
            Robot.Gameover += new Robot.GameOver(Robot_Gameover);
            LoadMain.gameover += new LoadMain.DelegateTypeGameOver(LoadMain_gameover);
            robot = new Robot();
            Cheat = new Cheating();
            ChessMain = new LoadMain();
            promotion = new PromotionScreen();
            // Initialize sets this back to true almost at once through CheckStartPositionPieces,
            // so a new game starts in placement mode.
            isActive = false;
            isWhitePlay = true;
            ChessManPicked = false;
            SquarePicked = false;
            NotAPawn = false;
            PromotionDone = false;
            Isblack = false;
            Castle = false;
            // Each game places its pieces afresh: the count and the slots of the last game go, and
            // its clock starts again at the first turn.
            Timers.IsBeginning = true;
            PieceCounter = 0;
            Array.Clear(Place, 0, Place.Length);
            StartPositionPick.Clear();
            StartPositionPlace.Clear();
            // Array.Clear leaves every slot at 0, and the value 0 maps to slot 0; -1 there keeps a
            // first entry of 0 from matching a stored value and lowering PieceCounter in GetKeys.
            Place[0] = -1;
            Initialize();
        }

        /// <summary>
        /// IsActive true stops keys from reaching ChessMain once the game is over. LoadMain raises
        /// this from its own thread, so CheckTimer adds the Game Over screen on the game's thread.
        /// </summary>
        private void LoadMain_gameover()
        {
            this.GameOver = true;
            LodingGame.isActive = true;
        }

        /// <summary>
        /// Same effect as LoadMain_gameover, for the robot's game-over event.
        /// </summary>
        private void Robot_Gameover()
        {
            this.GameOver = true;
            LodingGame.isActive = true;
        }


        /// <summary>
        /// Handler for PromotionScreen.Done, added in the constructor and removed in UnloadContent.
        /// </summary>
        private void PromotionScreen_Done()
        {
            PromotionDone = true;
        }

        /// <summary>
        /// Only shows the choice; PromotionUpdate reads PromotionScreen.MoveNameSelected when
        /// promotion.IsPromotion is set.
        /// </summary>
        private void LoadMain_Promotion()
        {
            // Adds a fresh PromotionScreen, not the promotion field; PromotionUpdate still checks
            // promotion.IsPromotion and the static MoveNameSelected.
            ScreenEffect.AddScreen(new PromotionScreen());
        }


        /// <summary>
        /// When true (placement, pause or game over), GetKeys treats each key as start-position
        /// input, KeyBoardInput leaves keys alone and the clocks stop; when false, keys queue for
        /// ChessMain and the clocks run.
        /// </summary>
        public static bool IsActive
        {
            get
            {
                return LodingGame.isActive;
            }
            set
            {
                LodingGame.isActive = value;
            }
        }

        /// <summary>
        /// Reset Models and Announce  chess board for New Game
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Puts the screen into placement mode by setting IsActive true.
            CheckStartPositionPieces();
            this.GameOver = false;
            //Distenish if it is game over!
            this.Chessboard = new ChessboardSquare[8, 8];
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    this.Chessboard[i, j] = new ChessboardSquare();
                }
            }
            // Reset Models World Transform Matrices
            ModelsWorldTransforms();
            base.Initialize();
        }

        /// <summary>
        /// Enable placing the pieces on their start positions
        /// </summary>
        public static void CheckStartPositionPieces()
        {
            // Switches GetKeys to placement input and holds back KeyBoardInput and the clocks
            // until StartPositionProcess counts 32 pieces.
            LodingGame.isActive = true;
            try
            {
                if (LodingGame.StartPositionPick.Count == 0 && LodingGame.StartPositionPlace.Count == 0)
                {
                    return;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Check The selected selected Position (is it A pice or Destination Position)
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        private static  void StartPositionProcess(int start, int end)
        {
            // GetKeys passes a one-slot range (index1, index1 + 1), so the loop judges one slot: a
            // value of 0 to 32 or 96 to 119 counts one piece and calls Voice.SoundEffect(1); any
            // other value shows the invalid-position box.
            for (int i = start; i < end; i++)
            {
                int a = Place[i];
                if ((a >= 0 && a <= 32) || (a >= 96 && a <= 119))
                {
                    PieceCounter++;
                    Voice.SoundEffect(1);
                    break;
                }
                else
                {
                   MessageBox.Show("Place this Piece on Invalid start position");
                }
            }
            // At exactly 32 counted pieces IsActive goes false, so keys then queue for ChessMain
            // and the clocks start.
            if (PieceCounter == 32)
            {
                // Shows the count in a message box before switching to play.
                MessageBox.Show(PieceCounter.ToString() );
                LodingGame.isActive = false;
               
               
            }

        }
       
        public override void KeyPressEvent(Form1 key)
        {
            // Escape opens the pause screen only when Difficulty.LevelMode is true, and sets
            // IsActive so play stops in the meantime.
            if (key.isEscape())
            {
                if (Difficulty.LevelMode == true)///go to the option
                {
                    ScreenEffect.AddScreen(new PauseGame());
                    LodingGame.isActive = true;
                    if (key.isEnter())
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Creates fresh square and piece objects at their start positions and records each piece
        /// in Chessboard; Chessboard must already be allocated, and LoadModels must run afterwards
        /// because these objects have no Model yet.
        /// </summary>
        public void ModelsWorldTransforms()
        {
            #region Sqares initializion
            this.Squares = new SquareM[8, 8];

            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    this.Squares[i, j] = new SquareM();
                    // Twenty world units per square along x and z, so the board spans 0 to 140 on
                    // both axes.
                    this.Squares[i, j].WorldTransforms = Matrix.CreateTranslation(i * 20, 0, j * 20);
                }
            }
            #endregion

            #region Chessmans Models World Transform Initialization
            // Rebuilding the arrays drops any moved, captured or promoted piece left from the game
            // before.
            Pawns = new Chessman[2, 8];
            Knights = new Chessman[2, 2];
            Bishops = new Chessman[2, 2];
            Rooks = new Chessman[2, 2];
            Kings = new Chessman[2, 1];
            Queens = new Chessman[2, 1];
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    Pawns[i, j] = new Chessman();
                    // Side 0 pawns stand on row 1 (x = 20) and side 1 pawns on row 6 (x = 120), in
                    // column j.
                    if (i == 0)
                    {
                        Pawns[i, j].WorldTransforms = Matrix.CreateTranslation(20, 0, j * 20);
                    }
                    else if (i == 1)
                    {
                        Pawns[i, j].WorldTransforms = Matrix.CreateTranslation(120, 0, j * 20);
                    }
                    var position = Pawns[i, j].WorldTransforms.Translation;
                    // Position / 20 turns world units back into indices: a pawn at (120, 0, 60)
                    // lands on Chessboard[6, 3]. Convert.ToBoolean(i) gives false for side 0 and
                    // true for side 1.
                    Chessboard[(int)position.X / 20, (int)position.Z / 20] = new ChessboardSquare(Convert.ToBoolean(i), Force.Pawn, i, j);
                }
                for (int j = 0; j < 2; j++)
                {
                    Rooks[i, j] = new Chessman(Force.Rook);
                    Knights[i, j] = new Chessman(Force.Knight);
                    Bishops[i, j] = new Chessman(Force.Bishop);
                    // Back pieces use x = i*140, row 0 for side 0 and row 7 for side 1; knights
                    // take columns 1 and 6 (j*100 + 20).
                    Knights[i, j].WorldTransforms = Matrix.CreateTranslation(i * 140, 0, j * 100 + 20);
                    var position = Knights[i, j].WorldTransforms.Translation;
                    Chessboard[(int)position.X / 20, (int)position.Z / 20] = new ChessboardSquare(Convert.ToBoolean(i), Force.Knight, i, j);
                    // Bishops take columns 2 and 5 (40 + 60j).
                    Bishops[i, j].WorldTransforms = Matrix.CreateTranslation(i * 140, 0, 40 + 60 * j);
                    position = Bishops[i, j].WorldTransforms.Translation;
                    Chessboard[(int)position.X / 20, (int)position.Z / 20] = new ChessboardSquare(Convert.ToBoolean(i), Force.Bishop, i, j);
                    // Rooks take columns 0 and 7 (j*140).
                    Rooks[i, j].WorldTransforms = Matrix.CreateTranslation(i * 140, 0, j * 140);
                    position = Rooks[i, j].WorldTransforms.Translation;
                    Chessboard[(int)position.X / 20, (int)position.Z / 20] = new ChessboardSquare(Convert.ToBoolean(i), Force.Rook, i, j);
                }
                Kings[i, 0] = new Chessman(Force.King);
                Queens[i, 0] = new Chessman(Force.Queen);
                // The king stands at z = 60 (column 3) and the queen at z = 80 (column 4) for both
                // sides.
                Kings[i, 0].WorldTransforms = Matrix.CreateTranslation(i * 140, 0, 60);
                var KingPosition = Kings[i, 0].WorldTransforms.Translation;
                Chessboard[(int)KingPosition.X / 20, (int)KingPosition.Z / 20] = new ChessboardSquare(Convert.ToBoolean(i), Force.King, i, 0);
                Queens[i, 0].WorldTransforms = Matrix.CreateTranslation(i * 140, 0, 80);
                var QueenPosition = Queens[i, 0].WorldTransforms.Translation;
                Chessboard[(int)QueenPosition.X / 20, (int)QueenPosition.Z / 20] = new ChessboardSquare(Convert.ToBoolean(i), Force.Queen, i, 0);
            }
            #endregion
        }

        /// <summary>
        /// LoadModels needs the objects built by the constructor's Initialize, and Camera reads
        /// ScreenEffect.GraphicsDevice's viewport for its aspect ratio.
        /// </summary>
        public override void LoadContent()
        {
            Spritbatch = ScreenEffect.GetSpriteBatch;
            Spritfont = ScreenEffect.GetSpriteFont;
            LoadModels();
            Camera();

            base.LoadContent();
        }
        /// <summary>
        /// Load The Models from Loaded List And Copy Transformations to them
        /// </summary>	

        #region methods
        //methods
        public void LoadModels()
        {
            // Squares whose row and column have the same parity get model 6 and the rest model 13,
            // which gives a checker pattern.
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if (i % 2 == 0)
                    {
                        if (j % 2 == 0)
                        {
                            //Load Bright Square Model
                            this.Squares[i, j].Model = ScreenEffect.GetModel(6);
                        }
                        else
                        {
                            //Load Dark Square Model
                            this.Squares[i, j].Model = ScreenEffect.GetModel(13);
                        }
                    }
                    else if (i % 2 == 1)
                    {
                        if (j % 2 == 1)
                        {
                            //Load Bright Square Model
                            this.Squares[i, j].Model = ScreenEffect.GetModel(6);
                        }
                        else if (j % 2 == 0)
                        {
                            //Load Dark Square Model
                            this.Squares[i, j].Model = ScreenEffect.GetModel(13);
                        }
                    }
                    // Absolute bone transforms are copied once per object here; DrawModel and
                    // DrawAvailableSquare pick each mesh's matrix from them by ParentBone.Index,
                    // so an object given a new Model needs this copy again, as UpdateChessBoard
                    // does on promotion.
                    this.Squares[i, j].AbsoluteBoneTransforms = new Matrix[this.Squares[i, j].Model.Bones.Count];
                    this.Squares[i, j].Model.CopyAbsoluteBoneTransformsTo(this.Squares[i, j].AbsoluteBoneTransforms);
                }
            }
            //Chessmans Models
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // Side 0 and side 1 take different model ids for each kind of piece;
                    // UpdateChessBoard reuses these ids when a pawn is promoted.
                    if (i == 0)
                    {
                        Pawns[i, j].Model = ScreenEffect.GetModel(3);
                    }
                    else if (i == 1)
                    {
                        Pawns[i, j].Model = ScreenEffect.GetModel(10);
                    }
                    Pawns[i, j].AbsoluteBoneTransforms = new Matrix[Pawns[i, j].Model.Bones.Count];
                    Pawns[i, j].Model.CopyAbsoluteBoneTransformsTo(Pawns[i, j].AbsoluteBoneTransforms);
                }
                for (int j = 0; j < 2; j++)
                {
                    if (i == 0)
                    {
                        Knights[i, j].Model = ScreenEffect.GetModel(2);
                        Rooks[i, j].Model = ScreenEffect.GetModel(5);
                        Bishops[i, j].Model = ScreenEffect.GetModel(0);
                    }
                    else if (i == 1)
                    {
                        Knights[i, j].Model = ScreenEffect.GetModel(9);
                        Rooks[i, j].Model = ScreenEffect.GetModel(12);
                        Bishops[i, j].Model = ScreenEffect.GetModel(7);
                    }
                    Knights[i, j].AbsoluteBoneTransforms = new Matrix[Knights[i, j].Model.Bones.Count];
                    Knights[i, j].Model.CopyAbsoluteBoneTransformsTo(Knights[i, j].AbsoluteBoneTransforms);
                    Bishops[i, j].AbsoluteBoneTransforms = new Matrix[Bishops[i, j].Model.Bones.Count];
                    Bishops[i, j].Model.CopyAbsoluteBoneTransformsTo(Bishops[i, j].AbsoluteBoneTransforms);
                    Rooks[i, j].AbsoluteBoneTransforms = new Matrix[Rooks[i, j].Model.Bones.Count];
                    Rooks[i, j].Model.CopyAbsoluteBoneTransformsTo(Rooks[i, j].AbsoluteBoneTransforms);
                }
                if (i == 0)
                {
                    Kings[i, 0].Model = ScreenEffect.GetModel(1);
                    Queens[i, 0].Model = ScreenEffect.GetModel(4);
                }
                else if (i == 1)
                {
                    Kings[i, 0].Model = ScreenEffect.GetModel(8);
                    Queens[i, 0].Model = ScreenEffect.GetModel(11);
                }
                Kings[i, 0].AbsoluteBoneTransforms = new Matrix[Kings[i, 0].Model.Bones.Count];
                Kings[i, 0].Model.CopyAbsoluteBoneTransformsTo(Kings[i, 0].AbsoluteBoneTransforms);
                Queens[i, 0].AbsoluteBoneTransforms = new Matrix[Queens[i, 0].Model.Bones.Count];
                Queens[i, 0].Model.CopyAbsoluteBoneTransformsTo(Queens[i, 0].AbsoluteBoneTransforms);

            }
        }

        /// <summary>
        /// Removing a new delegate built on the same method and instance detaches the handler the
        /// constructor added, since delegates compare by target and method;
        /// ChessMain.RemoveHandlers is then called before the base unload.
        /// </summary>
        public override void UnloadContent()
        {
            LoadMain.Promotion -= new LoadMain.delegatetypePromotion(LoadMain_Promotion);
            PromotionScreen.Done -= new PromotionScreen.delegatetypePromotionDone(PromotionScreen_Done);
            Robot.Gameover -= new Robot.GameOver(Robot_Gameover);
            LoadMain.gameover -= new LoadMain.DelegateTypeGameOver(LoadMain_gameover);
            ChessMain.RemoveHandlers();
            base.UnloadContent();
        }


   
   /// <summary>
   /// Get Keys from Keybord Events to Select Chess Manas Pick Approach
   /// </summary>
   /// <param name="message"></param>
   /// <param name="press"></param>

        public static void GetKeys(string message, bool press)
        {
            // While IsActive is true each key is a start-position entry; otherwise it is only
            // stored here and handled in KeyBoardInput during Update.
            if (IsActive == true)
            {
              // Keys starting with "~" fill Pick and StartPositionPick; all others fill Place and
              // StartPositionPlace. message must be non-empty, since message[0] is read first.
              if (message[0] == '~') // if it is the Destination Position
                {
                   // Both branches parse and store the number the same way.
                   if (LodingGame.StartPositionPick.Count == StartPositionPlace.Count && LodingGame.StartPositionPick.Count != 0)
                   {
                       // Drops the leading "~" and the last character by taking message.Length - 2
                       // characters from index 1, so "~97x" parses as 97. Convert.ToInt16 throws
                       // on text that is not a number or lies outside the short range.
                       int pick = Convert.ToInt16(message.Substring(1,message.Substring(0,  message.Length - 1).Length-1));
                       // Values from 96 up fold into slots: 119 gives (55/2)+(55%2) = 28; values
                       // under 96 keep a slot of their own number.
                       int index = ((pick >= 96) ? (((pick - 64) / 2) + ((pick - 64) % 2)) : pick);
                       LodingGame.Pick[index] = pick;
                       LodingGame.StartPositionPick.Add(message.Substring(1, message.Substring(0,  message.Length - 1).Length-1));
                   }
                   else 
                   { 
                       int pick = Convert.ToInt16(message.Substring(1,message.Substring(0,  message.Length - 1).Length-1));
                       int index = ((pick >= 96) ? (((pick - 64) / 2) + ((pick - 64) % 2)) : pick);
                       LodingGame.Pick[index] = pick;
                       LodingGame.StartPositionPick.Add(message.Substring(1, message.Substring(0, message.Length - 1).Length-1));
                    }
               }
               else // if it is the Picked Square
               {

                   int index1 = 0;
                   // When the pick list is not longer than the place list, a null pick is added
                   // for this destination.
                   if (!(LodingGame.StartPositionPick.Count > LodingGame.StartPositionPlace.Count))
                       LodingGame.StartPositionPick.Add(null);
                   // With equal, non-empty lists the new destination replaces the entry at
                   // StartPositionPick.Count - 1, which is the last place entry; otherwise it is
                   // appended.
                   if (StartPositionPick.Count == LodingGame.StartPositionPlace.Count&&LodingGame.StartPositionPlace.Count!=0)
                   {
                      
                       int place = Convert.ToInt16((message.Substring(0, message.Length - 1)));
                       index1 = ((place >= 96) ? (((place - 64) / 2) + ((place - 64) % 2)) : place);
                       // A value already stored in its slot takes back the count it added before,
                       // because StartPositionProcess below counts it again.
                       if (LodingGame.Place[index1] == place)
                           PieceCounter--;
                       LodingGame.Place[index1] = place;
                       LodingGame.StartPositionPlace.RemoveAt(StartPositionPick.Count - 1);
                       LodingGame.StartPositionPlace.Add(message.Substring(0, message.Length - 1));
                   }
                   else
                   {
                       int place = Convert.ToInt16(message.Substring(0,  message.Length - 1));
                       index1 = ((place >= 96) ? (((place - 64) / 2) + ((place - 64) % 2)) : place);
                       if (LodingGame.Place[index1] == place)
                           PieceCounter--;
                       LodingGame.Place[index1] = place;
                       LodingGame.StartPositionPlace.Add(message.Substring(0, message.Length - 1));
                   }
                   // Only the slot just written is checked, so PieceCounter changes by at most one
                   // per key.
                   LodingGame.StartPositionProcess(index1, index1+1);
               }
                
            }
            else
            {
              // Keys arriving outside placement overwrite any key not yet handled, so only the
              // latest one is kept.
              LodingGame.pendingKey = message;
                LodingGame.Pressed = press;
            }
        }


        /// <summary>
        /// Call Models and use methods to Draw them chess, Timers and won or loss message-
        /// </summary>

        public override void Draw(GameTime gameTime)
        {
            // The sprite pass comes first: background, elapsed clock, turn clocks and messages
            // share one Begin/End pair, because DrawTimers and DrawErrorMessages draw into
            // spriteBatch without starting it.
            spriteBatch = ScreenEffect.GetSpriteBatch;
            Texture2D black = ScreenEffect.GetShadow;
            SpriteFont menuFont = ScreenEffect.GetSpriteFont;
            textFont = ScreenEffect.GetFontText;
            Viewport view = ScreenEffect.GraphicsDevice.Viewport;
            Rectangle rect = new Rectangle(0, 0, view.Width, view.Height);
            spriteBatch.Begin();
            // The shadow texture stretched over the whole viewport forms the background.
            spriteBatch.Draw(black, rect, Color.White);

            // Milliseconds / 100 rounded gives tenths, so 430 ms shows as 4 and 970 ms as 10.
            spriteBatch.DrawString(menuFont, Timers.Clock().Hours + ":" + Timers.Clock().Minutes + ":" + Timers.Clock().Seconds +":"+Math.Round(Timers.Clock().Milliseconds/100f), new Vector2(50, 80), Color.Red);
            DrawTimers();
            DrawErrorMessages();
            spriteBatch.End();
            // The 3D models are drawn after the sprite batch ends, so they render on top of the
            // background and text. The sprite batch leaves depth testing off and alpha blending on;
            // the models need depth testing and opaque blending.
            ScreenEffect.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            ScreenEffect.GraphicsDevice.BlendState = BlendState.Opaque;
            // DrawModel uses the view and projection matrices that Camera set during LoadContent.
            DrawModel();
            base.Draw(gameTime);
        }
        /// <summary>
        /// Check if Timer is Over
        /// </summary>
        private void CheckTimer()
        {
            // GameOver is set by a timeout in DrawTimers or by the game-over handlers; it is
            // cleared once the screen is added, so the screen is added once. IsActive true stops
            // further moves. The side to play has lost, so the other side is named the winner.
            if (this.GameOver == true)
            {
                ScreenEffect.AddScreen(new GameOver(0, !LoadMain.IsWhiteTurn));
                this.GameOver = false;
                LodingGame.isActive = true;
            }
        }

        /// <summary>
        /// Draw Error Messages
        /// </summary>
        private void DrawErrorMessages()
        {
            // Draws at most one message box: the invalid-move text while ChessMain.CheatState is
            // false and Robot.NewChange is true, otherwise a placement prompt until 32 pieces are
            // counted.
            Texture2D ErrorBackGround = ScreenEffect.ErrorTexture;
            SpriteFont SpriteText = ScreenEffect.GetFontText;
            Vector2 errorSize;
            Viewport view = ScreenEffect.GraphicsDevice.Viewport;
            string name;
            if (ChessMain.CheatState == false && Robot.NewChange == true) //Drawing cheating Data
            {
                name = Cheating.PieceName;
                if (Cheating.PieceName != null)
                {
                    // Known piece names map to their own message strings; any other name, or a
                    // null one, uses GeneralMessage.
                    switch (name)
                    {
                        case "Pawn": name = Project.MainMenuString.CheatingMessages.Pawn; break;
                        case "Rook": name = Project.MainMenuString.CheatingMessages.Rook; break;
                        case "Knight": name = Project.MainMenuString.CheatingMessages.Knight; break;
                        case "Bishop": name = Project.MainMenuString.CheatingMessages.Bishop; break;
                        case "Queen": name = Project.MainMenuString.CheatingMessages.Queen; break;
                        case "King": name = Project.MainMenuString.CheatingMessages.King; break;
                        default: name = Project.MainMenuString.CheatingMessages.GeneralMessage; break;
                    }
                }
                else
                {
                    name = Project.MainMenuString.CheatingMessages.GeneralMessage;
                }

                errorSize = SpriteText.MeasureString(name);
                // The box sits 30 px from the left edge and 140 px above the bottom, 10 px wider
                // and 70 px taller than the measured text.
                int PositionX = view.X + 30;
                int PositionY = view.Height - 140;

                spriteBatch.Draw(ErrorBackGround, new Rectangle(PositionX, PositionY, (int)errorSize.X + 10, (int)errorSize.Y + 70), Color.White);
                spriteBatch.DrawString(SpriteText, "Invalid Move!", new Vector2(PositionX + 10, PositionY + 4), Color.BlueViolet);
                spriteBatch.DrawString(SpriteText, name, new Vector2(PositionX + 10, PositionY + 25), Color.Black);
            }
            else //Drawing Empty Chess boared Data
            {
                if (PieceCounter != 32)
                {
                    // With no piece counted yet the prompt is the start text, and its voice plays
                    // on a separate thread so the draw call does not wait on Voice.PlayVoice.
                    if (PieceCounter == 0)
                    {
                        name = Project.MainMenuString.CheatingMessages.start;
                        if (LodingGame.thread == null)
                        {
                            LodingGame.thread = new Thread(() => { Voice.PlayVoice(name); });
                            LodingGame.thread.Start();
                        }
                    }
                    else
                    {
                        name = Project.MainMenuString.CheatingMessages.Place; 
                    }
                    errorSize = SpriteText.MeasureString(name);
                    int PositionX = view.X + 40;
                    int PositionY = view.Height - 130;
                    spriteBatch.Draw(ErrorBackGround, new Rectangle(PositionX, PositionY, (int)errorSize.X + 14, (int)errorSize.Y + 70), Color.White);
                    // The text lands at view.X + 40 and view.Height - 124, inside the box drawn at
                    // view.X + 40 and view.Height - 130.
                    spriteBatch.DrawString(SpriteText, name, new Vector2((view.X + 30) + 10, (view.Height - 128) + 4), Color.BlueViolet);
                }
            }
        }

        /// <summary>
        /// Create Clock and Draw with Time Elapsed
        /// </summary>
        public void DrawTimers()
        {
            // Labels are drawn every frame; the running clock below is drawn only for the side
            // whose turn LoadMain.IsWhiteTurn reports.
            spriteBatch.DrawString(textFont, Project.MainMenuString.Strings.Human, new Vector2(50, 110), Color.White);
            spriteBatch.DrawString(textFont, Project.MainMenuString.Strings.Robot, new Vector2(150, 110), Color.Black);
            // Clocks run and are drawn only while play is active (IsActive false);
            // Difficulty.LevelMode true turns them off.
            if (isActive == false)
            {
                if (LoadMain.IsWhiteTurn == true && Difficulty.LevelMode != true)
                {
                    // IsBeginning restarts the clock once at the start of a turn and is then cleared,
                    // so the clock counts from that moment.
                    if (Timers.IsBeginning == true)
                    {
                        Timers.ResetTimer();
                        Timers.IsBeginning = false;
                    }
                    // Red from five seconds before the limit: with Timer_Interval at 60 s, 54 s
                    // shows white and 55 s red.
                    if (Timers.Clock().TotalSeconds + 5 >= Difficulty.Timer_Interval.TotalSeconds)
                    {
                        spriteBatch.DrawString(textFont, Timers.Clock().Minutes + ":" + Timers.Clock().Seconds, new Vector2(50, 140), Color.Red);
                    }
                    // Past the limit the clock is no longer drawn; the else branch raises GameOver
                    // once and resets the clock, so with a 60 s interval this happens just after
                    // 60 s.
                    if (Timers.Clock().TotalSeconds <= Difficulty.Timer_Interval.TotalSeconds&&this.GameOver!=true)
                    {
                        // Drawn over the red text at the same spot, so it keeps the red near the limit.
                        spriteBatch.DrawString(textFont, Timers.Clock().Minutes + ":" + Timers.Clock().Seconds, new Vector2(50, 140), Timers.Clock().TotalSeconds + 5 >= Difficulty.Timer_Interval.TotalSeconds ? Color.Red : Color.White);
                    }
                    else if (this.GameOver != true)
                    {
                        this.GameOver = true;
                        Timers.ResetTimer();
                        Timers.IsBeginning = false;
                    }
                }
                else if (LoadMain.IsWhiteTurn == false && Difficulty.LevelMode != true)
                {
                    if (Timers.IsBeginning == true)
                    {
                        Timers.ResetTimer();
                        Timers.IsBeginning = false;
                    }
                    // Black's clock is drawn at x = 155, red from Timer_Interval - 5 s and white
                    // below it.
                    if (Timers.Clock().TotalSeconds + 5 >= Difficulty.Timer_Interval.TotalSeconds)
                    {
                        spriteBatch.DrawString(textFont, Timers.Clock().Minutes + ":" + Timers.Clock().Seconds, new Vector2(155, 140), Color.Red);
                    }
                    else if (Timers.Clock().TotalSeconds + 5 <= Difficulty.Timer_Interval.TotalSeconds&&this.GameOver!=true)
                    {

                        spriteBatch.DrawString(textFont, Timers.Clock().Minutes + ":" + Timers.Clock().Seconds, new Vector2(155, 140), Color.White);
                    }
                    // Black's timeout uses Difficulty.MaxTimer, while its display uses
                    // Timer_Interval.
                    if (Timers.Clock().TotalSeconds > Difficulty.MaxTimer&&this.GameOver!=true)
                    {
                        // The GameOver test above makes this timeout fire once; ResetTimer then
                        // restarts the count.
                        this.GameOver = true;
                        Timers.ResetTimer();
                        Timers.IsBeginning = false;
                    }
                }


            }

        }

        private struct Fight
        {
            private int i;
            private int j;

            public int I
            {
                get { return this.i; }
                set { this.i = value; }
            }

            public int J
            {
                get { return this.j; }
                set { this.j = value; }
            }


        }

        /// <summary>
        /// Decodes each entry of ChessMain.AvailableSquares as row 7 - v/16 and column 7 - v%16 and
        /// reports whether any matches (97 gives row 1, column 6); it keeps looping after a match,
        /// which gives the same result.
        /// </summary>
        private bool PossibleSquare(int row, int column)
        {
            bool found = false;
            foreach (var v in ChessMain.AvailableSquares)
            {
                if ((7 - (v / 16) == row) & (7 - (v % 16) == column))
                    found = true;
            }
            return found;
        }
        /// <summary>
        /// Get Models and Draw them
        /// </summary>
        public void DrawModel()
        {
            // Squares are drawn first and pieces after them, all with the depth testing set in
            // Draw.
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // When this cell is one of the available squares, the whole list is drawn
                    // highlighted and its last entry drawn again in the second colour; the cell
                    // itself is drawn by that loop, not by the plain branch.
                    if (ChessMain.AvailableSquares.Count > 0 & PossibleSquare(i, j))
                    {
                        var param = ChessMain.AvailableSquares.ToArray();
                        // x and z are the row and column of that last entry, decoded the same way.
                        int y = param[param.Length - 1];
                        int x = 7 - y / 16;
                        int z = 7 - (y) % 16;
                        foreach (var square in ChessMain.AvailableSquares)
                        {
                            int ii = 7 - square / 16;
                            int jj = 7 - square % 16;
                            DrawAvailableSquare(this.Squares[ii, jj].Model, this.Squares[ii, jj].WorldTransforms, this.Squares[ii, jj].AbsoluteBoneTransforms, true);
                        }
                        // The last entry of AvailableSquares is drawn again with the second fog
                        // colour after all entries were drawn blue, so it stands out.
                        DrawAvailableSquare(this.Squares[x, z].Model, this.Squares[x, z].WorldTransforms, this.Squares[x, z].AbsoluteBoneTransforms, false);
                    }
                    else
                    {
                        DrawModel(this.Squares[i, j].Model, this.Squares[i, j].WorldTransforms, this.Squares[i, j].AbsoluteBoneTransforms);
                    }

                }
            }
            // Captured pieces are still drawn here, at the far-off point MakeAMove moved them to.
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    DrawModel(Pawns[i, j].Model, Pawns[i, j].WorldTransforms, Pawns[i, j].AbsoluteBoneTransforms);
                }
                for (int j = 0; j < 2; j++)
                {
                    DrawModel(Knights[i, j].Model, Knights[i, j].WorldTransforms, Knights[i, j].AbsoluteBoneTransforms);
                    DrawModel(Bishops[i, j].Model, Bishops[i, j].WorldTransforms, Bishops[i, j].AbsoluteBoneTransforms);
                    DrawModel(Rooks[i, j].Model, Rooks[i, j].WorldTransforms, Rooks[i, j].AbsoluteBoneTransforms);
                }
                DrawModel(Kings[i, 0].Model, Kings[i, 0].WorldTransforms, Kings[i, 0].AbsoluteBoneTransforms);
                DrawModel(Queens[i, 0].Model, Queens[i, 0].WorldTransforms, Queens[i, 0].AbsoluteBoneTransforms);
            }
        }
        /// <summary>
        /// Draw Multy mesh Models
        /// </summary>
        /// <param name="model"></param>
        /// <param name="worldTransform"></param>
        /// <param name="absoluteBoneTransforms"></param>
        private void DrawModel(Model model, Matrix worldTransform, Matrix[] absoluteBoneTransforms)
        {
            // Each mesh's world matrix is its bone's absolute transform times the object's world
            // transform. Fog is set off explicitly because a BasicEffect keeps its settings
            // between draws and DrawAvailableSquare turns it on.
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;
                    effect.FogEnabled = false;
                    effect.World = absoluteBoneTransforms[mesh.ParentBone.Index] * worldTransform;
                    effect.Projection = ProjectionMatrix;
                    effect.View = viewMatrix;
                }
                mesh.Draw();
            }
        }
        /// <summary>
        /// Same as DrawModel but with fog on: color true gives FogColor (0, 0, 250), false gives
        /// (50, 100, 0), the tint used for the last available square.
        /// </summary>
        private void DrawAvailableSquare(Model model, Matrix worldTransform, Matrix[] absoluteBoneTransforms, bool color)
        {
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;
                    effect.FogEnabled = true;
                    if (color)
                    {
                        effect.FogColor = new Vector3(0, 0, 250);
                    }
                    else
                        effect.FogColor = new Vector3(50, 100, 0);
                    effect.World = absoluteBoneTransforms[mesh.ParentBone.Index] * worldTransform;
                    effect.Projection = ProjectionMatrix;
                    effect.View = viewMatrix;
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// Update Piceice Position
        /// </summary>
        public override void Update(GameTime gametime, bool otherScreenHasfocus, bool coverdByotherScreen)
        {
            // Exceptions from any step are caught here, so a failing step ends this frame's
            // handling while base.Update still runs.
            try
            {
                // CheckTimer runs before input, so a game over raised last frame adds its screen
                // and sets IsActive before another key is handled.
                CheckTimer();
                KeyBoardInput(gametime);
                // Promotion is resolved before the animation, so a promotion applied this frame
                // starts animating in the same frame.
                if (ChessMain.CheatState == true && Robot.NewChange == true)
                {
                    PromotionUpdate(gametime);
                    Animation_Move(gametime);
                }
            }
            catch (Exception ex)
            {

            }
            base.Update(gametime, otherScreenHasfocus, coverdByotherScreen);
        }

        /// <summary>
        /// Get Keys from keyboard when One square of Chess Board is Selected as Picked Square
        /// </summary>
        private void KeyBoardInput(GameTime gametime)
        {
            try
            {
                // With IsActive true (placement, pause or game over) the pending key is left
                // untouched.
                if (LodingGame.Pressed == true && LodingGame.IsActive == false)
                {
                    // Cleared before the key is passed on, so each key is handled once, even one
                    // that throws.
                    LodingGame.Pressed = false;
                    // The key goes to LoadMain first; MakeAMove then reads LoadMain's Piece_Name,
                    // WhitePlace and AvailableSquares through UpdatePicking and its own checks.
                    ChessMain.GetInput(LodingGame.pendingKey);
                    // MakeAMove runs only while LoadMain reports CheatState true and the robot
                    // reports NewChange true.
                    if (ChessMain.CheatState == true && Robot.NewChange == true)
                    {
                        MakeAMove(gametime);
                    }
                    LodingGame.Key = "";
                }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Promotion Update If Some One Reach Promotion Case
        /// </summary>
        /// <param name="gametime"></param>
        private void PromotionUpdate(GameTime gametime)
        {
            // A player promotion comes from the screen's choice and a robot promotion from
            // robot.RobotPromotionPiece; an unmatched choice leaves PawnNewForce as it was.
            if (promotion.IsPromotion == true)
            {
                switch (PromotionScreen.MoveNameSelected)
                {
                    case Move.enmName.PawnPromotionBishop:
                        PawnNewForce = Force.Bishop;
                        break;
                    case Move.enmName.PawnPromotionKnight:
                        PawnNewForce = Force.Knight;
                        break;
                    case Move.enmName.PawnPromotionQueen:
                        PawnNewForce = Force.Queen;
                        break;
                    case Move.enmName.PawnPromotionRook:
                        PawnNewForce = Force.Rook;
                        break;
                }

                // Setting both flags and a fresh start time releases the move held back in
                // MakeAMove, so the promoted piece animates from this frame.
                ChessManPicked = true;
                ForceToMove = Force.Pawn;
                SquarePicked = true;
                // Clearing IsPromotion makes this branch run once, and clearing PromotionCheck
                // lets MakeAMove stop holding destinations back.
                promotion.IsPromotion = false;
                ChessMain.PromotionCheck = false;
                AnimationStart = (float)gametime.TotalGameTime.TotalSeconds;
            }
            else if (robot.RobotPromotion == true)
            {
                switch (robot.RobotPromotionPiece)
                {
                    case "Queen":
                        PawnNewForce = Force.Queen;
                        break;
                    case "Rook":
                        PawnNewForce = Force.Rook;
                        break;
                    case "Knight":
                        PawnNewForce = Force.Knight;
                        break;
                    case "Bishop":
                        PawnNewForce = Force.Bishop;
                        break;
                }
                ForceToMove = Force.Pawn;
                ChessManPicked = true;
                SquarePicked = true;
                // Clearing RobotPromotion keeps this branch from restarting the animation on the
                // next frame.
                robot.RobotPromotion = false;
                AnimationStart = (float)gametime.TotalGameTime.TotalSeconds;
            }
        }

        /// <summary>
        /// Get input from KeyBorad in order to to show avialbale moves for the selected ChessMan
        /// </summary>
        /// <param name="gametime"></param>
        private void MakeAMove(GameTime gametime)
        {
            // UpdatePicking turns the latest move into either a piece (SelectedForce set) or a
            // destination (SelectedForce null); everything below works only while no promotion is
            // waiting to be applied (PawnNewForce is Pawn).
            UpdatePicking();
            if (ChessMain.CheatState == true && PawnNewForce == Force.Pawn)
            {
                #region Add A square in order to show as a Destination squre for Picked Chessman
                //Decide if a Chessman Was Already Selected or not
                if (SelectedForce != null)
                {
                    //Check if the player is the current player's player
                    if (isWhitePlay == Convert.ToBoolean(SelectedI))
                    {
                        //Decide according to the Picked Chessman Type
                        switch (SelectedForce)
                        {
                            // The inner switch sees the same SelectedForce, so only its Pawn case
                            // runs there.
                            case Force.Pawn:
                                CurrentPosition = Pawns[SelectedI, SelectedJ].WorldTransforms.Translation;
                                switch (SelectedForce)
                                {
                                    case Force.Pawn:
                                        CurrentPosition = Pawns[SelectedI, SelectedJ].WorldTransforms.Translation;
                                        // A Pawns slot whose Force was changed by promotion sets
                                        // NotAPawn; ForceToMove stays Pawn because the model still
                                        // lives in the Pawns array.
                                        if (Pawns[SelectedI, SelectedJ].Force != Force.Pawn)
                                            NotAPawn = true;
                                        ForceToMove = Force.Pawn;
                                        break;
                                    case Force.Knight:
                                        CurrentPosition = Knights[SelectedI, SelectedJ].WorldTransforms.Translation;
                                        ForceToMove = Force.Knight;
                                        break;
                                    case Force.Bishop:
                                        CurrentPosition = Bishops[SelectedI, SelectedJ].WorldTransforms.Translation;
                                        ForceToMove = Force.Bishop;
                                        break;
                                    case Force.Rook:
                                        CurrentPosition = Rooks[SelectedI, SelectedJ].WorldTransforms.Translation;
                                        ForceToMove = Force.Rook;
                                        break;
                                    case Force.Queen:
                                        CurrentPosition = Queens[SelectedI, SelectedJ].WorldTransforms.Translation;
                                        ForceToMove = Force.Queen;
                                        break;
                                    case Force.King:
                                        CurrentPosition = Kings[SelectedI, SelectedJ].WorldTransforms.Translation;
                                        ForceToMove = Force.King;
                                        break;

                                }
                                break;
                            case Force.Knight:
                                CurrentPosition = Knights[SelectedI, SelectedJ].WorldTransforms.Translation;
                                ForceToMove = Force.Knight;
                                break;
                            case Force.Bishop:
                                CurrentPosition = Bishops[SelectedI, SelectedJ].WorldTransforms.Translation;
                                ForceToMove = Force.Bishop;
                                break;
                            case Force.Rook:
                                CurrentPosition = Rooks[SelectedI, SelectedJ].WorldTransforms.Translation;
                                ForceToMove = Force.Rook;
                                break;
                            case Force.Queen:
                                CurrentPosition = Queens[SelectedI, SelectedJ].WorldTransforms.Translation;
                                ForceToMove = Force.Queen;
                                break;
                            case Force.King:
                                CurrentPosition = Kings[SelectedI, SelectedJ].WorldTransforms.Translation;
                                ForceToMove = Force.King;
                                break;
                        }
                        // ItoMove and JtoMove keep the side and number, so Animation_Move and
                        // UpdateChessBoard find the same model later.
                        ItoMove = SelectedI;
                        JtoMove = SelectedJ;
                        // With no available squares the piece is not marked as picked, so no
                        // animation can start for it.
                        if (ChessMain.AvailableSquares.Count > 0)
                            ChessManPicked = true;
                    }
                }
                #endregion

                //If there is no square selected for moving
                else if (SelectedForce == null && PawnNewForce == Force.Pawn)
                {
                    // With a promotion pending, the destination is held back (SquarePicked false).
                    // PromotionUpdate sets both flags and the start time once the new piece is
                    // known.
                    if ((ChessMain.PromotionCheck == true || robot.RobotPromotion == true))
                    {
                        SquarePicked = false;
                    }
                    else
                    {
                        ChessManPicked = true;
                        SquarePicked = true;
                    }
                    // On a capture the destination square's record gives the captured piece's
                    // array slot (ForceI, ForceJ); both capture flags are cleared so the capture
                    // is handled once.
                    if (LoadMain.IsKilled == true || robot.BlackKill == true)
                    {
                        int ii = Chessboard[SelectedI, SelectedJ].ForceI;
                        int jj = Chessboard[SelectedI, SelectedJ].ForceJ;
                        LoadMain.IsKilled = false;
                        robot.BlackKill = false;
                        switch (Chessboard[SelectedI, SelectedJ].Force)
                        {
                            case Force.Pawn:
                                // Moves the captured model to (1000, 1000, 1000), far outside the
                                // 0 to 140 board; the piece object itself stays in its array.
                                Pawns[ii, jj].WorldTransforms = Matrix.CreateTranslation(1000, 1000, 1000);
                                break;
                            case Force.Knight:
                                Knights[ii, jj].WorldTransforms = Matrix.CreateTranslation(1000, 1000, 1000);
                                break;
                            case Force.Bishop:
                                Bishops[ii, jj].WorldTransforms = Matrix.CreateTranslation(1000, 1000, 1000);
                                break;
                            case Force.Rook:
                                Rooks[ii, jj].WorldTransforms = Matrix.CreateTranslation(1000, 1000, 1000);
                                break;
                            case Force.Queen:
                                Queens[ii, jj].WorldTransforms = Matrix.CreateTranslation(1000, 1000, 1000);
                                break;
                            case Force.King:
                                // A captured king resets the whole screen through Initialize
                                // instead of moving a model; the new chessmen get their models.
                                Initialize();
                                LoadModels();
                                break;
                        }
                        // The captured piece's record is replaced by an empty square;
                        // UpdateChessBoard writes the mover's record there once the animation
                        // ends.
                        Chessboard[SelectedI, SelectedJ] = new ChessboardSquare();


                    }
                    // The destination is the selected row and column times 20 at the mover's
                    // height: row 5, column 2 gives (100, y, 40).
                    DestinationPosition.X = SelectedI * 20;
                    DestinationPosition.Y = CurrentPosition.Y;
                    DestinationPosition.Z = SelectedJ * 20;
                    // Setting the start time here makes Animation_Move count from this frame.
                    AnimationStart = (float)gametime.TotalGameTime.TotalSeconds;
                }
            }
        }

        /// <summary>
        /// Draw The Moved Canses and Update Chess when Piece Move From One square to another
        /// </summary>
        /// <param name="gametime"></param>
        private void Animation_Move(GameTime gametime)
        {
            // Runs only once both a piece and a destination are set; MakeAMove and PromotionUpdate
            // set them.
            if (ChessManPicked == true && SquarePicked == true)
            {
                float duration = 1;
                // time runs from 0 to 1 over duration seconds since AnimationStart; 0.25 s after the
                // start, the piece is a quarter of the way there.
                float time = (float)(gametime.TotalGameTime.TotalSeconds - AnimationStart) / duration;

                // Once past 1, the board is committed and the turn handed over; the switch below
                // puts the model on its destination, and then the move's state is cleared.
                if (time > 1)
                {
                    // ItoMove is the side index, so side 1 counts as white here, as it does in
                    // ModelsWorldTransforms.
                    bool isWhite = Convert.ToBoolean(ItoMove);
                    // UpdateChessBoard also applies any pending promotion before the turn changes.
                    UpdateChessBoard(ForceToMove.Value, CurrentPosition, DestinationPosition, isWhite, ItoMove.Value, JtoMove.Value);
                    // After castling the turn depends on the robot's squares: unless OtherToSquare
                    // is 117 or 115 the turn flips, and a ToSquare of 118 or 113 flips it once
                    // more.
                    if (((game.MoveHistory.Last.Description == "O-O") || (game.MoveHistory.Last.Description == "O-O-O")))
                    {
                        if (robot.OtherToSquare == 117 || robot.OtherToSquare == 115)
                        {
                            isWhitePlay = isWhitePlay;
                        }
                        else if (robot.OtherFromSquare != -1 || robot.OtherFromSquare == -1)
                            isWhitePlay = !isWhitePlay;
                        if (robot.ToSquare == 118 || robot.ToSquare == 113)
                        {
                            isWhitePlay = !isWhitePlay;
                        }
                    }
                    else
                        if (ChessMain.Castle == true)
                        {
                            // For the player's castling, WhitePlace 6 or 2 keeps the turn, 5 or 3
                            // hands it over and ends the castle, and any other value keeps the
                            // turn with Castle still set.
                            if (ChessMain.WhitePlace == 6 || ChessMain.WhitePlace == 2)
                            {
                                isWhitePlay = isWhitePlay;
                            }
                            else if (ChessMain.WhitePlace == 5 || ChessMain.WhitePlace == 3)
                            {
                                isWhitePlay = !isWhitePlay;
                                ChessMain.Castle = false;
                            }
                        }
                        else
                            isWhitePlay = !isWhitePlay;
                    // Clamping to 1 makes the Lerp below land exactly on the destination.
                    time = 1;
                    ChessManPicked = false;
                    SquarePicked = false;
                    FightCase = false;
                }
                //Animation 
                Vector3 vector = Vector3.Lerp(CurrentPosition, DestinationPosition, time);
                switch (ForceToMove)
                {
                    case Force.Pawn:
                        // Pieces are found by side and slot, so a promoted pawn keeps moving
                        // through the Pawns array.
                        Pawns[ItoMove.Value, JtoMove.Value].WorldTransforms = Matrix.CreateTranslation(vector);
                        break;
                    case Force.Knight:
                        Knights[ItoMove.Value, JtoMove.Value].WorldTransforms = Matrix.CreateTranslation(vector);
                        break;
                    case Force.Bishop:
                        Bishops[ItoMove.Value, JtoMove.Value].WorldTransforms = Matrix.CreateTranslation(vector);
                        break;
                    case Force.Rook:
                        Rooks[ItoMove.Value, JtoMove.Value].WorldTransforms = Matrix.CreateTranslation(vector);
                        break;
                    case Force.Queen:
                        Queens[ItoMove.Value, JtoMove.Value].WorldTransforms = Matrix.CreateTranslation(vector);
                        break;
                    case Force.King:
                        Kings[ItoMove.Value, JtoMove.Value].WorldTransforms = Matrix.CreateTranslation(vector);
                        break;
                }
                // Only after the final frame, once the model sits on its destination, is the move
                // state cleared.
                if (SquarePicked == false)
                {
                    ForceToMove = null;
                    CurrentPosition = Vector3.Zero;
                    DestinationPosition = Vector3.Zero;
                }
            }

        }

        /// <summary>
        /// Update and keep the models in place according to updated chess board
        /// </summary>
        /// <param name="movedForce"></param>
        /// <param name="Current"></param>
        /// <param name="Destination"></param>
        /// <param name="isWhite"></param>
        /// <param name="Imoved"></param>
        /// <param name="Jmoved"></param>
        private void UpdateChessBoard(Force movedForce, Vector3 Current, Vector3 Destination, bool isWhite, int Imoved, int Jmoved)
        {
            // Row and column come from the animation's start, rounded to tens first so float drift
            // does not drop an index: 119.6 rounds to 120 and gives row 6.
            int oldRow = (int)(Round(CurrentPosition.X) / 20);
            int oldColm = (int)(Round(CurrentPosition.Z) / 20);
            // A pending promotion swaps the pawn's model for that side's piece model: ids 9, 7, 12
            // and 11 are the side 1 knight, bishop, rook and queen ids from LoadModels, and 2, 0,
            // 5 and 4 the side 0 ones.
            if (PawnNewForce != Force.Pawn)
            {
                if (isWhite)
                {
                    switch (PawnNewForce)
                    {
                        case Force.Knight:
                            Pawns[Imoved, Jmoved].Model = ScreenEffect.GetModel(9);
                            break;
                        case Force.Bishop:
                            Pawns[Imoved, Jmoved].Model = ScreenEffect.GetModel(7);
                            break;
                        case Force.Rook:
                            Pawns[Imoved, Jmoved].Model = ScreenEffect.GetModel(12);
                            break;
                        case Force.Queen:
                            Pawns[Imoved, Jmoved].Model = ScreenEffect.GetModel(11);
                            break;
                    }
                }
                else
                {
                    switch (PawnNewForce)
                    {
                        case Force.Knight:
                            Pawns[Imoved, Jmoved].Model = ScreenEffect.GetModel(2);
                            break;
                        case Force.Bishop:
                            Pawns[Imoved, Jmoved].Model = ScreenEffect.GetModel(0);
                            break;
                        case Force.Rook:
                            Pawns[Imoved, Jmoved].Model = ScreenEffect.GetModel(5);
                            break;
                        case Force.Queen:
                            Pawns[Imoved, Jmoved].Model = ScreenEffect.GetModel(4);
                            break;
                    }
                }
                // The new model needs its own bone transforms before it is drawn.
                Pawns[Imoved, Jmoved].AbsoluteBoneTransforms = new Matrix[Pawns[Imoved, Jmoved].Model.Bones.Count];
                Pawns[Imoved, Jmoved].Model.CopyAbsoluteBoneTransformsTo(Pawns[Imoved, Jmoved].AbsoluteBoneTransforms);
                // The piece stays in the Pawns array and only its Force changes; MakeAMove checks
                // that Force to set NotAPawn.
                Pawns[Imoved, Jmoved].Force = PawnNewForce;
                // Reset to Pawn so MakeAMove, which only runs while PawnNewForce is Pawn, accepts
                // the next selection.
                PawnNewForce = Force.Pawn;
            }
            // Destination index by the same rule: (100, y, 40) gives [5, 2].
            int Newrow = (int)(Round(DestinationPosition.X) / 20);
            int Newcolm = (int)(Round(DestinationPosition.Z) / 20);
            // The old square is cleared before the new one is written, so a move back onto the
            // same square still leaves the piece recorded.
            Chessboard[oldRow, oldColm] = new ChessboardSquare();
            Chessboard[Newrow, Newcolm] = new ChessboardSquare(isWhite, movedForce, Imoved, Jmoved);
        }

        /// <summary>
        /// Determine the selected chessman and square from the last move
        /// </summary>
        private void UpdatePicking()
        {
            // Starts from LoadMain's view of the latest move: its piece name and the player's
            // source and destination squares.
            string pieceName = ChessMain.Piece_Name;
            int src = 0;
            int place = 0;
            int otherSource = 0;
            int otherPlace = 0;
            int whitePick = ChessMain.WhitePick;
            int whitePlace = ChessMain.WhitePlace;
            // On the robot's turn with a valid robot move, the robot's piece and squares are used
            // instead; for castling, place becomes OtherToSquare when that is 117.
            if (isWhitePlay == false && robot.IsValid)
            {
                if ((game.MoveHistory.Last.Description == "O-O") || (game.MoveHistory.Last.Description == "O-O-O"))
                {
                    src = robot.FromSquare;
                    otherSource = robot.OtherFromSquare;
                    // Each of these cases takes robot.MovedPiece.
                    if (otherSource == 112)
                        pieceName = robot.MovedPiece;
                    else if (otherSource == 119)
                        pieceName = robot.MovedPiece;
                    else
                        pieceName = robot.MovedPiece;
                    place = robot.ToSquare;
                    otherPlace = robot.OtherToSquare;
                    if (otherPlace == 117)
                        place = otherPlace;
                }
                else
                {
                    pieceName = robot.MovedPiece;
                    src = robot.FromSquare;
                    place = robot.ToSquare;
                }
            }
            #region switch
            // Names carry side and slot: White is side 1 and Black side 0; a pawn's slot is 8
            // minus its last digit, so WhitePawn3 gives [1, 5]; queen's-side rooks, knights and
            // bishops take slot 1 and king's-side ones slot 0.
            switch (pieceName)
            {
                case "WhitePawn1": SelectedI = 1; SelectedJ = 8 - Convert.ToInt16(pieceName[pieceName.Length - 1].ToString()); SelectedForce = Force.Pawn; break;
                case "WhitePawn2": SelectedI = 1; SelectedJ = 8 - Convert.ToInt16(pieceName[pieceName.Length - 1].ToString()); SelectedForce = Force.Pawn; break;
                case "WhitePawn3": SelectedI = 1; SelectedJ = 8 - Convert.ToInt16(pieceName[pieceName.Length - 1].ToString()); SelectedForce = Force.Pawn; break;
                case "WhitePawn4": SelectedI = 1; SelectedJ = 8 - Convert.ToInt16(pieceName[pieceName.Length - 1].ToString()); SelectedForce = Force.Pawn; break;
                case "WhitePawn5": SelectedI = 1; SelectedJ = 8 - Convert.ToInt16(pieceName[pieceName.Length - 1].ToString()); SelectedForce = Force.Pawn; break;
                case "WhitePawn6": SelectedI = 1; SelectedJ = 8 - Convert.ToInt16(pieceName[pieceName.Length - 1].ToString()); SelectedForce = Force.Pawn; break;
                case "WhitePawn7": SelectedI = 1; SelectedJ = 8 - Convert.ToInt16(pieceName[pieceName.Length - 1].ToString()); SelectedForce = Force.Pawn; break;
                case "WhitePawn8": SelectedI = 1; SelectedJ = 8 - Convert.ToInt16(pieceName[pieceName.Length - 1].ToString()); SelectedForce = Force.Pawn; break;
                case "WhiteQueensRook": SelectedI = 1; SelectedJ = 1; SelectedForce = Force.Rook; break;
                case "WhiteKingsRook": SelectedI = 1; SelectedJ = 0; SelectedForce = Force.Rook; break;
                case "WhiteKingsKnight": SelectedI = 1; SelectedJ = 0; SelectedForce = Force.Knight; break;
                case "WhiteQueensKnight": SelectedI = 1; SelectedJ = 1; SelectedForce = Force.Knight; break;
                case "WhiteQueensBishop": SelectedI = 1; SelectedJ = 1; SelectedForce = Force.Bishop; break;
                case "WhiteKingsBishop": SelectedI = 1; SelectedJ = 0; SelectedForce = Force.Bishop; break;
                case "WhiteQueen": SelectedI = 1; SelectedJ = 0; SelectedForce = Force.Queen; break;
                case "WhiteKing": SelectedI = 1; SelectedJ = 0; SelectedForce = Force.King; break;
                case "BlackPawn1": SelectedI = 0; SelectedJ = 8 - Convert.ToInt16(pieceName[pieceName.Length - 1].ToString()); SelectedForce = Force.Pawn; break;
                case "BlackPawn2": SelectedI = 0; SelectedJ = 8 - Convert.ToInt16(pieceName[pieceName.Length - 1].ToString()); SelectedForce = Force.Pawn; break;
                case "BlackPawn3": SelectedI = 0; SelectedJ = 8 - Convert.ToInt16(pieceName[pieceName.Length - 1].ToString()); SelectedForce = Force.Pawn; break;
                case "BlackPawn4": SelectedI = 0; SelectedJ = 8 - Convert.ToInt16(pieceName[pieceName.Length - 1].ToString()); SelectedForce = Force.Pawn; break;
                case "BlackPawn5": SelectedI = 0; SelectedJ = 8 - Convert.ToInt16(pieceName[pieceName.Length - 1].ToString()); SelectedForce = Force.Pawn; break;
                case "BlackPawn6": SelectedI = 0; SelectedJ = 8 - Convert.ToInt16(pieceName[pieceName.Length - 1].ToString()); SelectedForce = Force.Pawn; break;
                case "BlackPawn7": SelectedI = 0; SelectedJ = 8 - Convert.ToInt16(pieceName[pieceName.Length - 1].ToString()); SelectedForce = Force.Pawn; break;
                case "BlackPawn8": SelectedI = 0; SelectedJ = 8 - Convert.ToInt16(pieceName[pieceName.Length - 1].ToString()); SelectedForce = Force.Pawn; break;
                case "BlackQueensRook": SelectedI = 0; SelectedJ = 1; SelectedForce = Force.Rook; break;
                case "BlackKingsRook": SelectedI = 0; SelectedJ = 0; SelectedForce = Force.Rook; break;
                case "BlackQueensKnight": SelectedI = 0; SelectedJ = 1; SelectedForce = Force.Knight; break;
                case "BlackKingsKnight": SelectedI = 0; SelectedJ = 0; SelectedForce = Force.Knight; break;
                case "BlackKingsBishop": SelectedI = 0; SelectedJ = 0; SelectedForce = Force.Bishop; break;
                case "BlackQueensBishop": SelectedI = 0; SelectedJ = 1; SelectedForce = Force.Bishop; break;
                case "BlackKing": SelectedI = 0; SelectedJ = 0; SelectedForce = Force.King; break;
                case "BlackQueen": SelectedI = 0; SelectedJ = 0; SelectedForce = Force.Queen; break;
                // Any other name means the key named a destination square. SelectedForce is
                // cleared so MakeAMove takes its destination branch, and the square is decoded
                // with the same 7 - v/16, 7 - v%16 rule as PossibleSquare.
                default:
                    // This test reads SelectedI as left by the previous selection: 0 with a valid
                    // robot move takes the robot's destination, and anything else the player's
                    // WhitePlace.
                    if (Convert.ToBoolean(SelectedI) == false && robot.IsValid)
                    {
                        if (game.MoveHistory.Last.Description == "O-O")
                        {
                            SelectedI = 7 - (place / 16);
                            SelectedJ = 7 - (place % 16);
                        }
                        else if (game.MoveHistory.Last.Description == "O-O-O")
                        {
                            // Queen-side castling uses the fixed square (0, 7).
                            SelectedI = 0;
                            SelectedJ = 7;
                        }
                        else
                        {
                            SelectedI = 7 - (place / 16);
                            SelectedJ = 7 - (place % 16);
                        }
                        SelectedForce = null;
                    }
                    else
                    {
                        SelectedForce = null;
                        // The player's destination decodes the same way: 34 gives row 5, column 5.
                        SelectedI = 7 - (whitePlace / 16);
                        SelectedJ = 7 - (whitePlace % 16);
                    }
                    break;

            }
            #endregion
        }

        /// <summary>
        /// Convert From float to float with one decimal number
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        private float Round(float f)
        {
            // Rounds to the nearest multiple of ten through decimal: 119.6 becomes 11.96, then 12,
            // then 120. Math.Round on a decimal rounds halves to even, so 25 gives 20 and 35 gives
            // 40.
            decimal D = Convert.ToDecimal(f) / 10;
            decimal d = Math.Round(D);
            return (float)(d * 10);
        }
        /// <summary>
        /// Reads a number from text: empty text or a leading 'n' gives 0, a leading 'i' is dropped
        /// ("i12" gives 12), and anything else is parsed whole; Convert.ToInt16 throws on text that
        /// is not a number or lies outside the short range.
        /// </summary>
        private int Conv(string str)
        {
            int x = 0;
            if (str.Length > 0 && str[0] != 'n')
            {
                string d = str[0].ToString();
                if (d.Equals("i"))
                    x = Convert.ToInt16(str.Substring(1, str.Length - 1));
                else
                    x = Convert.ToInt16(str);
            }
            return x;
        }
        /// <summary>
        /// Specify Camera Postion And option in Chess 3D
        /// </summary>
        public void Camera()
        {

            // Pitch -52 and yaw 90 degrees fix the viewing angle; the clamp to ±90 leaves -52
            // unchanged.
            float pitch = -52;


            float yaw = 90;
            float distance = 300;
            // The final look-at puts the eye 300 units back on -z, looking at the origin.
            Matrix cameraRotation = Matrix.CreateLookAt(new Vector3(0, 0, -distance), Vector3.Zero, Vector3.Up);
            pitch = MathHelper.Clamp(pitch,
            -90f,
            90f);
            // Order matters: the board is shifted by (-70, 0, -80), turned by yaw about Y, tilted
            // by pitch about X, and then seen through the look-at camera.
            viewMatrix = Matrix.CreateTranslation(-70, 0, -80) *
            Matrix.CreateRotationY(MathHelper.ToRadians(yaw)) *
            Matrix.CreateRotationX(MathHelper.ToRadians(pitch)) *
            cameraRotation;
            // The aspect ratio comes from the current viewport, so a viewport change needs Camera
            // to run again.
            float aspectRatio = ScreenEffect.GraphicsDevice.Viewport.Width / (float)ScreenEffect.GraphicsDevice.Viewport.Height;
            // 45° field of view, near plane 0.01 and far plane 1000 world units.
            ProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45f),
            aspectRatio, 0.01f, 1000f);
        }
        #endregion


    }
}
