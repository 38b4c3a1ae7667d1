/*
 * Turns Black's last engine move into codes for the robot, and checks pieces lifted and dropped on
 * the board against that same move. Player_BlackDone leads through DecodeString and CheckType,
 * which choose a move type and piece, to FindIndex and SendMove, which send four numeric codes
 * over UDP. RobotTurn takes a board key, strips any promotion letter, and routes a lift to
 * NormalPick and a drop to NormalPlace. These compare square ordinals with game.MoveHistory.Last,
 * report mismatches to the shared Cheating object, and on completion hand the turn to White and
 * call CheckStatus. Most state is static, shared by every Robot and reset by its constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Project.ChessEngine;
using System.Windows.Forms;

#pragma warning disable 0168

namespace Project
{
     public class Robot
     {
          #region Delegated for game over
               /// <summary>
               /// Raised by NormalPick and CheckStatus when the move description carries '#' for
               /// checkmate or 'S' for stalemate, right after the spoken message.
               /// </summary>
               public delegate void GameOver();
               public static event GameOver Gameover;
          #endregion

          #region Attributes

               /// <summary>
               /// One Cheating object serves every Robot. RobotTurn reads its cheat_mode and
               /// NewChange, and rejected lifts and drops are reported to it as keys: "~" plus the
               /// ordinal plus "x" for a lift, or the ordinal plus "x" for a drop.
               /// </summary>
               private static Cheating Cheater = new Cheating();
               private UDP conn = new UDP();

               /// Attrituets of Robot
               private int from;
               private int to;
               private string pieceName;
               private string move;

               /// Our Static variables
               private static int From;
               /// <summary>
               /// To is the ordinal where the main piece was dropped, and From, declared above, is
               /// where it was lifted. Both are -1 until set and go back to -1 after a rejected
               /// drop. NormalPlace accepts a plain move's drop only when From already equals the
               /// move's From square.
               /// </summary>
               private static int To;
               /// <summary>
               /// From_O is a second lifted square. It holds the rook's start in castling (119 or
               /// 112), the capturing piece's own square when a capture is lifted from move.From,
               /// or the square of a rejected castling lift, and stays -1 otherwise.
               /// </summary>
               private static int From_O;
               /// <summary>
               /// To_O is set to the rook's target, 117 or 115, only when the castle is completed.
               /// </summary>
               private static int To_O;
               /// <summary>
               /// Valid is the verdict on the latest lift or drop and is exposed through IsValid. A
               /// later character in NormalPick's default walk can flip it.
               /// </summary>
               private static bool Valid;
               /// <summary>
               /// isKill becomes true when a capture drop is accepted. Only the constructor and the
               /// BlackKill setter clear it.
               /// </summary>
               private static bool isKill;
               /// <summary>
               /// While a lift is pending, PieceName holds a MID from the move:
               /// move.PieceCaptured's for "-:" descriptions and move.Piece's otherwise. For a
               /// castling rook lift it holds "BlackKingsRook" or "BlackQueensRook". Completing a
               /// move sets it to null.
               /// </summary>
               private static string PieceName;
               /// <summary>
               /// moveType is written only on an accepted move. It is the first character of the
               /// description ("-" or "x"), or "O-O" or "O-O-O" for castling.
               /// </summary>
               private static string moveType;
               private static TimeSpan Start;
               private static TimeSpan End;

               /// Types Of game that could be happened 
               private static bool Check;
               /// <summary>
               /// The three status flags are set from the description's suffix and are all cleared
               /// together when CheckStatus catches an exception.
               /// </summary>
               private static bool CheckMate;
               private static bool StaleMate;

               // Robot Promiton
               private static bool Promoted;
               /// <summary>
               /// PromotedName is read through RobotPromotionPiece. The constructor does not reset
               /// it, so it keeps the name from the latest promotion letter seen.
               /// </summary>
               private static string PromotedName;
               /// <summary>
               /// HasPromoted is set by IsNewPromotion and cleared at the start of CheckType and in
               /// the constructor. NormalPlace copies it into Promoted at its end.
               /// </summary>
               private static bool HasPromoted;

               // Robot Casling
               private bool HasCastled;


              #region Decoding attributes
                   // tedious list of pieces that could be used to find 
                   List<string> PieceLetters = new List<string>()
                   {
                        "P", "Q", "R", "N", "B", "K"
                   };
                   /// <summary>
                   /// NamePiece receives the moved piece's Name when CheckType meets a promotion
                   /// not seen before.
                   /// </summary>
                   string NamePiece;

                   // tedious list of moves that could be used to find
                   List<string> TypesOfMoves = new List<string>()
                   {
                        "-", "X", ":", "O-O-O", "O-O"
                   };
               
                   /// <summary>
                   /// These are set by CheckType or DecodeString and then turned into character
                   /// codes before sending. FindIndex returns null for an unknown symbol, so _Type
                   /// or _Piece can be null here.
                   /// </summary>
                   string _From;
                   /// <summary>
                   /// _From and _To hold upper-cased square names such as "E7", one letter then one
                   /// digit. SendMove uses only their first two characters.
                   /// </summary>
                   string _To;
                   string _Type;
                   string _Piece;
                   /// <summary>
                   /// Shared Voice for the spoken check, checkmate and stalemate messages. Sound
                   /// effects go through the static Voice.SoundEffect instead.
                   /// </summary>
                   static Voice voice = new Voice();

                   // Promoted pieces that have been promtes , to not re-catch them 
                   static List<string> PromotedPieces;
          #endregion

          #endregion

          #region Default Constructor
               /// <summary>
               /// Default constructor
               /// </summary>
               public Robot ()
               {
               // Initialize Our Attributes
                    To_O = -1;
                    // Every field reset here is static, so constructing a Robot also wipes the
                    // lift and drop progress and the status flags that the static RobotTurn path
                    // relies on. The value -1 marks a square not yet seen.
                    From_O = -1;

                    Valid = false;
                    isKill = false;


                    CheckMate = false;
                    StaleMate = false;
                    Check = false;
                    Promoted = false;

                    PieceName = "";
                    moveType = "";
               /// Robot attributes
                    pieceName = "";
                    move = "";
                    from = -1;
                    to = -1;


                    From = -1;
                    To = -1;

                    HasPromoted = false;
                    HasCastled   = false;

                    NamePiece = null;
                    _From = null;
                    _To = null;
                    _Type = null;
                    _Piece = null;

                    // Each Robot gets a new list, so the record of promoted pieces that
                    // IsNewPromotion keeps lasts only until the next Robot is constructed.
                    PromotedPieces = new List<string>();
               }
               /// <summary>
               /// LoadMain calls this on a new Robot after the engine finishes Black's move. It
               /// decodes that move and sends it to the robot.
               /// </summary>
               internal void Player_BlackDone()
               {
                    // This path only sends the move. Checking the physical board against it
                    // happens separately through RobotTurn.
                    RobotControl();
               }
          #endregion

          #region Methods

          /// <summary>
          /// Returns From_O, the second lifted square, or -1 when there is none.
          /// </summary>
          public int OtherFromSquare 
          { 
               get
               {
                    return From_O;
               }
               
          }
          public int OtherToSquare
          {
               get
               {
                    return To_O;
               }
               
          }

          /// <summary>
          /// Where the main piece was lifted. It is -1 after construction or after a rejected drop,
          /// which forces the piece to be lifted again.
          /// </summary>
          public int FromSquare
          {
               get
               {
                    return From;
               }
               
          }

          public int ToSquare
          {
               get
               {
                    return To;
               }
               
          }

          /// <summary>
          /// Verdict of the most recent lift or drop checked by NormalPick or NormalPlace.
          /// </summary>
          public bool IsValid
          {
               get
               {
                    return Valid;
               }
               
          }

          /// <summary>
          /// MID of the lifted piece, or null once the move is completed.
          /// </summary>
          public string MovedPiece
          {
               get
               {
                    return PieceName;
               }
               
          }

          /// <summary>
          /// Empty until a move is accepted, and not cleared when a later move is rejected.
          /// </summary>
          public string MoveType
          {
               get
               {
                    return moveType;
               }
               
          }

          /// <summary>
          /// Read from the shared Cheater. In cheat mode RobotTurn raises it for every board event,
          /// and most rejections in NormalPick or NormalPlace lower it. Outside cheat mode
          /// RobotTurn lowers it.
          /// </summary>
          public static bool NewChange 
          {

               get
               {
                    return Cheater.NewChange;
               }

               
          }

          public static TimeSpan GetRobotTimer
          {
               get
               {
                    return Start;
               }
          }

          public static TimeSpan GetRobotEndTimer
          {
               get
               {
                    return End;
               }
          }

          public bool BlackKill
          {
               get
               {
                    return isKill;
               }

               set
               {
                    isKill = value;
               }
          }

          /// Promotion Properites
          public bool RobotPromotion
          {
               // NormalPlace raises this after any checked drop, accepted or not, while
               // HasPromoted is set. The setter allows lowering it again.
               get
               {
                    return Promoted;
               }

               set
               {
                    Promoted = value;
               }
          }

          public String RobotPromotionPiece
          {
               get
               {
               return PromotedName;
               }
          }

 
          #region TurnController Static methodds used
               /// <summary>
               /// In cheat mode the key loses its last character. A leading "~" is then removed and
               /// the lift goes to NormalPick; without a "~" the drop goes to NormalPlace, which
               /// hands the turn back to White once the move is complete. Outside cheat mode the
               /// whole key goes to the Cheater, and NewChange is cleared. A promotion ("-:Q",
               /// "x:N+") is checked as the move or capture it is, and its letter names the new
               /// piece.
               /// </summary>
               public static void RobotTurn (string key)
               {
                    // This method and the two it calls all read game.MoveHistory.Last, so the
                    // engine must already have recorded Black's move. The description then picks
                    // the case to check.
                    Move move = game.MoveHistory.Last;
                    string desc = move.Description;
                    // Example: "x:N+" has ':' at index 1, so PromotionPiece receives "N", and
                    // Remove(1, 2) drops ":N", leaving "x+" for the capture case. A two-character
                    // "-:" fails the length test and is left as it is.
                    if (desc.Length > 2 && desc[1] == ':') {
                         PromotionPiece (desc[2].ToString ());
                         desc = desc.Remove (1, 2);
                    }


                    if (Cheater.cheat_mode) {
                         // The key's last character is dropped, so "~52x" becomes "~52", and a
                         // leading '~' marks a lift. Convert.ToInt16 throws if what remains is not
                         // a number.
                         key = key.Substring (0, key.Length - 1);
                         // NewChange is raised before checking, so a rejection further down can
                         // lower it again.
                         Cheater.NewChange = true;
                         if (key[0] == '~') {
                              key = key.Substring (1, key.Length - 1);
                              NormalPick (Convert.ToInt16 (key), desc);
                         }
                         else {
                              NormalPlace (Convert.ToInt16 (key), desc);
                         }
                    }
                    else {
                         // Outside cheat mode the untouched key goes to the Cheater, and nothing
                         // is checked against the move.
                         Cheater.cheat (key, true);
                         Cheater.NewChange = false;
                    }
               }
               public static void NormalPick (int value, string desc)
               {
                    Move move = game.MoveHistory.Last;

                    // Cases match the whole stripped description, and a '+', '#' or 'S' suffix
                    // shares its base case. Each case only checks that the lifted ordinal belongs
                    // to the move and records it. The turn is handed over in NormalPlace.
                    switch (desc) {
                         case "-" :
                         case "-+":
                         case "-#":
                         case "-S":
                              // A plain move has one legal lift, the move's From square. Any other
                              // lift is reported as "~<ordinal>x", and this is the only cheat call
                              // in the file whose second argument is false.
                              if (value == move.From.Ordinal) {
                                   From = value;
                                   Robot.Valid = true;
                                   PieceName = move.Piece.MID;
                              }
                              else {
                                   Robot.Valid = false;
                                   Cheater.NewChange = false;
                                   Cheater.cheat ("~" + value + "x", false);
                              }
                              break;
                         case "-:" :
                         case "-:+":
                         case "-:#":
                         case "-:S":
                              // Same test as a plain move, but PieceName takes the MID of
                              // move.PieceCaptured instead of move.Piece.
                              if (value != move.From.Ordinal) {
                                   Robot.Valid = false;
                                   Cheater.NewChange = false;
                                   Cheater.cheat ("~" + value + "x", true);
                              }
                              else {
                                   From = value;
                                   Robot.Valid = true;
                                   PieceName = move.PieceCaptured.MID;
                              }

                              break;

                         case "x" :
                         case "x+":
                         case "x#":
                         case "xS":
                              // Either piece of a capture may be lifted first. Lifting the
                              // captured piece from move.To records it in From and shows "Kill".
                              // Lifting the capturing piece from move.From records it in From_O.
                              // Once From equals move.To, NormalPlace accepts the next drop on
                              // that alone.
                              if (value != move.From.Ordinal && value != move.To.Ordinal) {
                                   Cheater.cheat ("~" + value + "x", true);
                                   Robot.Valid = false;
                                   Cheater.NewChange = false;
                              }
                              else {

                                   if (value == move.To.Ordinal) {
                                        From = value;
                                        MessageBox.Show ("Kill");
                                   }
                                   else From_O = value;

                                   Robot.Valid = true;
                                   PieceName = move.Piece.MID;
                              }
                              break;
                         case "O-O" :
                         case "O-O+":
                         case "O-O#":
                         case "O-OS":
                              // For a king-side castle, a lift from the king's square sets From. A
                              // lift from 119 is taken as the king's rook and stored in From_O.
                              // Any other square is also stored in From_O, marked invalid and
                              // reported, without lowering NewChange.
                              if (value != move.From.Ordinal) {
                                   if (value == 119) {
                                        From_O = 119;
                                        Robot.Valid = true;
                                        PieceName = "BlackKingsRook";
                                   }
                                   else if (value != 119) {
                                        From_O = value;
                                        Robot.Valid = false;
                                        Cheater.cheat ("~" + value + "x", true);
                                   }
                                   else if (value != move.From.Ordinal) {
                                        From = value;
                                        Robot.Valid = false;
                                        Cheater.cheat ("~" + value + "x", true);
                                   }
                              }
                              else {
                                   From = value;
                                   Robot.Valid = true;
                                   PieceName = move.Piece.MID;
                              }
                              break;
                         case "O-O-O" :
                         case "O-O-O+":
                         case "O-O-O#":
                         case "O-O-OS":
                              // Mirrors the king-side case with 112 for the rook, and also calls
                              // CheckStatus(desc, 5) on the rook lift. For "O-O-O+" index 5 is
                              // '+', so check is announced. For plain "O-O-O" the index is past
                              // the end and the catch clears the three flags.
                              if (value != move.From.Ordinal) {
                                   if (value == 112) {
                                        From_O = 112;
                                        Robot.Valid = true;
                                        PieceName = "BlackQueensRook";
                                        CheckStatus (desc, 5);
                                   }
                                   else if (value != 112) {
                                        From_O = value;
                                        Robot.Valid = false;
                                        Cheater.cheat ("~" + value + "x", true);
                                   }
                                   else if (value != move.From.Ordinal) {
                                        From = value;
                                        Robot.Valid = false;
                                        Cheater.cheat ("~" + value + "x", true);
                                   }
                              }
                              else {
                                   From = value;
                                   Robot.Valid = true;
                                   PieceName = move.Piece.MID;
                              }
                              break;
                         default:
                              // Any other description is walked one character at a time, stopping
                              // before the last character, which is never examined. A character
                              // outside x, +, #, S, :, Q, B, N and R reports the lift and marks it
                              // invalid. A later 'x' with a matching square can set Valid back to
                              // true.
                              for (int i = 0; i < desc.Length - 1; i++) {
                                   if (desc[i].ToString () == "x") {
                                        if (value == move.From.Ordinal || value == move.To.Ordinal) {
                                             if (value == move.To.Ordinal) {
                                                  From = value;
                                             }
                                             Robot.Valid = true;
                                             PieceName = move.Piece.MID;
                                        }
                                   }
                                   else if (desc[i].ToString () == "+") {
                                        voice.GeneralMessages ("Check");
                                        Check = true;
                                   }
                                   else if (desc[i].ToString () == "#") {
                                        CheckMate = true;
                                        voice.GeneralMessages ("Sorry Game over, you are in Check Mate");
                                        // Gameover fires here on the lift, before the piece has
                                        // been dropped.
                                        Gameover ();
                                   }
                                   else if (desc[i].ToString () == "S") {
                                        StaleMate = true;
                                        voice.GeneralMessages ("Game drwan, you are in Stale mate");
                                        Gameover ();
                                   }
                                   else if (desc[i].ToString () == ":") {

                                   }
                                   else if (desc[i].ToString () == "Q" || desc[i].ToString () == "B" || desc[i].ToString () == "N" || desc[i].ToString () == "R") {
                                        PromotionPiece (desc[i].ToString ());

                                   }
                                   else {
                                        Cheater.cheat ("~" + value + "x", true);
                                        Robot.Valid = false;
                                        Cheater.NewChange = false;
                                   }

                              }
                              break;
                    }
               }
               public static void NormalPlace (int value, string desc)
               {
                    Move move = game.MoveHistory.Last;
                    switch (desc) {
                         case "-" :
                         case "-+":
                         case "-#":
                         case "-S":
                              // A drop is accepted when it lands on move.To and the earlier lift
                              // set From to move.From. The turn then passes to White, and
                              // CheckStatus(desc, 1) reads the suffix. A '+' in "-+" announces
                              // check, while plain "-" has no index 1 and the catch clears the
                              // flags.
                              if (value == move.To.Ordinal && From == move.From.Ordinal) {

                                   To = value;
                                   Robot.Valid = true;
                                   PieceName = null;
                                   moveType = desc[0].ToString ();
                                   LoadMain.IsWhiteTurn = true;
                                   CheckStatus (desc, 1);
                                   Voice.SoundEffect (1);

                              }
                              else {
                                   // With a piece lifted, both the lift and the wrong drop are
                                   // reported. With nothing lifted, the drop is reported only when
                                   // CheckSquare is true for it. Either way From and To return to
                                   // -1, so the piece has to be lifted again.
                                   if (From != -1) {
                                        Robot.Valid = false;
                                        Cheater.cheat ("~" + From + "x", true);
                                        Cheater.cheat (value + "x", true);
                                        Cheater.NewChange = false;
                                   }
                                   else {
                                        if (CheckSquare (value)) {
                                             Robot.Valid = false;
                                             Cheater.cheat (value + "x", true);
                                             Cheater.NewChange = false;
                                        }
                                   }
                                   From = -1;
                                   To = -1;
                              }
                              break;
                         case "-:" :
                         case "-:+":
                         case "-:#":
                         case "-:S":
                              // CheckStatus reads index 2, which is '+' for "-:+". For "-:" that
                              // index is past the end, and the flags are cleared.
                              if (value == move.To.Ordinal && From == move.From.Ordinal) {
                                   To = value;
                                   Robot.Valid = true;
                                   PieceName = null;
                                   moveType = desc[0].ToString ();
                                   LoadMain.IsWhiteTurn = true;
                                   CheckStatus (desc, 2);
                                   Voice.SoundEffect (1);
                              }
                              else {
                                   Robot.Valid = false;
                                   Cheater.NewChange = false;
                                   Cheater.cheat ("~" + From + "x", true);
                                   Cheater.cheat (value + "x", true);
                                   From = -1;
                                   To = -1;
                              }
                              break;

                         case "x" :
                         case "x+":
                         case "x#":
                         case "xS":
                              // The drop is accepted either as an ordinary drop on move.To after a
                              // lift from move.From, or on any square when the captured piece was
                              // lifted first (From equals move.To). isKill then records the
                              // capture for BlackKill.
                              if ((value == move.To.Ordinal && From == move.From.Ordinal) || (From == move.To.Ordinal)) {
                                   To = value;
                                   Robot.Valid = true;
                                   isKill = true;
                                   PieceName = null;
                                   moveType = desc[0].ToString ();
                                   LoadMain.IsWhiteTurn = true;
                                   MessageBox.Show ("Kill Done");
                                   CheckStatus (desc, 1);
                                   Voice.SoundEffect (2);
                              }
                              else {
                                   // All three ordinals are reported, including From_O and From
                                   // even when they are still -1, which produces the key "~-1x".
                                   Cheater.cheat ("~" + From + "x", true);
                                   Cheater.cheat ("~" + From_O + "x", true);
                                   Cheater.cheat (value + "x", true);
                                   Robot.Valid = false;
                                   Cheater.NewChange = false;
                                   From = -1;
                                   To = -1;
                              }
                              break;

                         case "O-O" :
                         case "O-O+":
                         case "O-O#":
                         case "O-OS":
                              // Castling completes in two drops. The king's drop on move.To only
                              // stores To, leaving the turn with Black. The rook's drop on 117
                              // completes the castle, but only after the king's lift and drop both
                              // match and the rook was lifted from 119, so the king must be placed
                              // first.
                              if (value == move.To.Ordinal && move.From.Ordinal == From) {
                                   PieceName = null;
                                   To = value;
                                   Voice.SoundEffect (1);
                              }
                              else if (value == 117 && (move.From.Ordinal == From && move.To.Ordinal == To && From_O == 119)) {
                                   Robot.Valid = true;
                                   To_O = 117;
                                   PieceName = null;
                                   moveType = "O-O";
                                   LoadMain.IsWhiteTurn = true;
                                   CheckStatus (desc, 3);
                                   Voice.SoundEffect (1);
                              }
                              else if (value != 117) {
                                   Robot.Valid = false;
                                   Cheater.NewChange = false;
                                   Cheater.cheat ("~" + From_O + "x", true);
                                   Cheater.cheat (value + "x", true);
                                   From_O = -1;
                              }
                              else if (value != To) {
                                   Robot.Valid = false;
                                   Cheater.NewChange = false;
                                   Cheater.cheat ("~" + From + "x", true);
                                   Cheater.cheat (value + "x", true);
                                   To = From = -1;
                              }
                              break;
                         case "O-O-O" :
                         case "O-O-O+":
                         case "O-O-O#":
                         case "O-O-OS":
                              // Queen-side castling follows the same two-drop order, with the rook
                              // lifted from 112 and dropped on 115, and CheckStatus reading index
                              // 5.
                              if (value == move.To.Ordinal && move.From.Ordinal == From) {
                                   To = value;
                                   Voice.SoundEffect (1);
                              }
                              else if (value == 115 && (move.To.Ordinal == To && move.From.Ordinal == From && From_O == 112)) {
                                   Robot.Valid = true;
                                   PieceName = null;
                                   moveType = "O-O-O";
                                   To_O = 115;
                                   LoadMain.IsWhiteTurn = true;
                                   CheckStatus (desc, 5);
                                   Voice.SoundEffect (1);
                              }
                              else if (value != 115) {
                                   Robot.Valid = false;
                                   Cheater.NewChange = false;
                                   Cheater.cheat ("~" + From_O + "x", true);
                                   Cheater.cheat (value + "x", true);
                                   // Unlike the king-side case, this clears To_O as well as
                                   // From_O.
                                   From_O = To_O = -1;
                              }
                              else if (value != move.To.Ordinal) {
                                   Robot.Valid = false;
                                   Cheater.NewChange = false;
                                   Cheater.cheat ("~" + From + "x", true);
                                   Cheater.cheat (value + "x", true);
                                   To = From = -1;
                              }
                              break;
                         default:
                              // Same character walk as NormalPick, again skipping the last
                              // character. An 'x' with a drop on move.To after a lift from
                              // move.From completes the move as a capture. Here '+', '#' and 'S'
                              // only set flags, with no speech and no Gameover.
                              for (int i = 0; i < desc.Length - 1; i++) {
                                   if (desc[i].ToString () == "x") {
                                        if (value == move.To.Ordinal && From == move.From.Ordinal) {
                                             Robot.Valid = true;
                                             PieceName = null;
                                             LoadMain.IsWhiteTurn = true;
                                             moveType = "x";
                                             isKill = true;
                                             Voice.SoundEffect (1);
                                        }
                                   }
                                   else if (desc[i].ToString () == "+") {
                                        Check = true;
                                   }
                                   else if (desc[i].ToString () == "#") {
                                        CheckMate = true;
                                   }
                                   else if (desc[i].ToString () == "S") {
                                        StaleMate = true;
                                   }
                                   else if (desc[i].ToString () == ":") {

                                   }
                                   else if (desc[i].ToString () == "Q" || desc[i].ToString () == "B" || desc[i].ToString () == "N" || desc[i].ToString () == "R") {
                                        PromotionPiece (desc[i].ToString ());
                                   }
                                   else {
                                        Cheater.cheat ("~" + From + "x", true);
                                        Cheater.cheat (value + "x", true);
                                        Robot.Valid = false;
                                        Cheater.NewChange = false;
                                   }
                              }
                              break;

                    }
                    // The promotion flag is raised only after a placement, and only when CheckType
                    // found a piece that had not been promoted before.
                    if(HasPromoted)
                        Promoted = true;
               }

               /// <summary>
               /// Returns true when Board.GetSquare gives null for the ordinal. NormalPlace uses
               /// this to decide whether a drop with nothing lifted is reported.
               /// </summary>
               public static bool CheckSquare (int id)
               {
                    return Board.GetSquare (id) == null;
               }

               /// <summary>
               /// Maps a promotion letter to a piece name. Any other letter leaves PromotedName as
               /// it was.
               /// </summary>
               public static void PromotionPiece (string abbreviation)
               {
                    // Names come from Piece.enmName.ToString, so "Q" gives "Queen", matching the
                    // engine's own naming.
                    switch (abbreviation) {
                         case "Q":
                              PromotedName = Piece.enmName.Queen.ToString ();
                              break;
                         case "B":
                              PromotedName = Piece.enmName.Bishop.ToString ();
                              break;
                         case "N":
                              PromotedName = Piece.enmName.Knight.ToString ();
                              break;
                         case "R":
                              PromotedName = Piece.enmName.Rook.ToString ();
                              break;
                    }
               }

               /// <summary>
               /// Looks at one character of desc, at the index the caller picks just after the base
               /// symbol: 1 after "-" or "x", 2 after "-:", 3 after "O-O", 5 after "O-O-O". A '+'
               /// announces check, '#' or 'S' ends the game, and any other character changes
               /// nothing.
               /// </summary>
               public static void CheckStatus (String desc, int index)
               {
                    try {
                         if (desc[index].ToString () == "+") {
                              Check = true;
                              voice.GeneralMessages ("Check");
                              Voice.SoundEffect (3);

                              // The white king is found by scanning Moves.TrackingPiece for the
                              // MID "WhiteKing". Its ordinal goes to LED_Message, which sleeps one
                              // second before writing to port 888, holding up the caller.
                              List<Piece> pieces = Moves.TrackingPiece;
                              for (int i = 0; i < pieces.Count; i++) {
                                   if (pieces[i].MID == "WhiteKing") {
                                        // Sending the message to find the king 
                                        Possible_Movement.LED_Message (pieces[i].Square.Ordinal);
                                        break;
                                   }
                              }
                         }
                         else if (desc[index].ToString () == "#") {
                              CheckMate = true;
                              voice.GeneralMessages ("Game Over, you loss the game beacuse your at check mate");
                              Gameover ();
                         }
                         else if (desc[index].ToString () == "S") {
                              StaleMate = true;
                              voice.GeneralMessages ("Game Drawn, this game droped beacuse your at stale mate");
                              Gameover ();
                         }
                    }
                    catch (Exception) {
                         // Reached by an index past the end of desc, and also when the voice, the
                         // LED output or Gameover throws, so flags that were just set are cleared
                         // again.
                         CheckMate = false;
                         Check = false;
                         StaleMate = false;
                    }
               }
               #endregion
          #endregion


          #region Move decoding

               #region First depistion of our code
               private void RobotControl ()
               {
                    DecodeString ();
               }
               #endregion 

               #region Decoding  
          /// <summary>
          /// Chooses a decoding by the length of the description. Lengths 5 and 6 can hold "O-O-O"
          /// with or without a suffix. Lengths 3 and 4 can hold "O-O". Castling is encoded and sent
          /// only once per Robot, because HasCastled is never cleared. Any exception, including one
          /// from sending, is shown in a message box.
          /// </summary>
          private void DecodeString ()
          {
               int SubLength = 0;
               try
               {
                    // Name decides whether this is castling; the length of the description only
                    // narrows which test is tried.
                    String str = game.MoveHistory.Last.Description;
                    Move CurrentMove = game.MoveHistory.Last;

                    SubLength = str.Length;

                    switch(SubLength)
                    {

                         // A length of 5 or 6 that is not an unsent queen-side castle ends with
                         // nothing sent. Unlike lengths 3 and 4, it never reaches CheckType.
                         case 5:
                         case 6:
                              if(CurrentMove.Name == Move.enmName.CastleQueenSide && !HasCastled)
                              {     
                                   _From = CurrentMove.From.Name.ToUpper();
                                   _To = CurrentMove.To.Name.ToUpper();
                                   // FindIndex gives "4" for "O-O-O", which SendMove sends as
                                   // "52", the code of '4'.
                                   _Type = FindIndex("O-O-O", false);
                                   _Piece = FindIndex(CurrentMove.Piece.Abbreviation, true);

                                   HasCastled = true;
                                   SendMove();
                                   break;
                              }
                              break;
                         case 4:
                         case 3:
                              if(CurrentMove.Name == Move.enmName.CastleKingSide && !HasCastled)
                              {
                                   // Both castling branches set HasCastled before SendMove, so a
                                   // send that throws still counts as castled. "O-O" gives type
                                   // "5", sent as "53".
                                   HasCastled = true;
                                   _From = CurrentMove.From.Name.ToUpper();
                                   _To = CurrentMove.To.Name.ToUpper();
                                   _Type = FindIndex("O-O", false);
                                   _Piece = FindIndex(CurrentMove.Piece.Abbreviation, true);
                                   SendMove();
                                   break;

                              }
                              else
                              {
                                   // Descriptions of length 3 or 4 that are not the first
                                   // king-side castle are decoded symbol by symbol.
                                   CheckType(CurrentMove.Description);
                              }

                              break;
                         default:
                              CheckType(CurrentMove.Description);
                              break;
                    }
               }
               catch (Exception ex)
               {
                    MessageBox.Show ("The move could not be sent to the robot: " + ex.Message);
               }
          }

          /// <summary>
          /// Scans the description for 'x' or '-' to fill _From, _To, _Type and _Piece, then sends
          /// them through SendMove. If no branch sets the fields, the values from the last call are
          /// used, or null on the first call, which throws at the conversion in SendMove.
          /// </summary>
          private void CheckType(String str)
          {
               int SubLength = str.Length;

               // Cleared on each call, so HasPromoted reflects only what IsNewPromotion reports
               // during this scan.
               HasPromoted = false;

               // The first 'x' or '-' that fills the fields usually ends the scan with break. The
               // branch for a new promotion capture does not break, so scanning continues to the
               // end.
               for (int i = 0; i <= SubLength - 1; i++)
               {
                    if (str[i] == 'x')
                    { 
                         // A trailing symbol means the description is the bare type. FindIndex
                         // upper-cases "x" to "X", which gives "2", and "-" gives "1".
                         if (i == str.Length - 1)
                         {
                              _From = game.MoveHistory.Last.From.Name.ToUpper();
                              _To = game.MoveHistory.Last.To.Name.ToUpper();
                              _Type = FindIndex(str, false);
                              _Piece = FindIndex(game.MoveHistory.Last.Piece.Abbreviation, true);
                              break;
                         }
                         // For a two-character form such as "x+", the fields are filled only when
                         // the engine's EnemyStatus is InCheck, InCheckMate or InStaleMate. The
                         // type then comes from the symbol alone, so "x+" is sent as a capture.
                         if (str.Length == 2)
                         {
                              if (str[i + 1] == '+' || str[i + 1] == '#' || str[i + 1] == 'S')
                              {
                                   if (game.MoveHistory.Last.EnemyStatus == Player.enmStatus.InCheck || game.MoveHistory.Last.EnemyStatus == Player.enmStatus.InCheckMate || game.MoveHistory.Last.EnemyStatus == Player.enmStatus.InStaleMate)
                                   {
                                        _From = game.MoveHistory.Last.From.Name.ToUpper();
                                        _To = game.MoveHistory.Last.To.Name.ToUpper();
                                        _Type = FindIndex(str[i].ToString(), false);
                                        _Piece = FindIndex(game.MoveHistory.Last.Piece.Abbreviation, true);
                                        break;


                                   }
                              }
                         }
                         else if (str[i + 1] == ':' && game.MoveHistory.Last.Piece.HasBeenPromoted)
                         {
                              // IsNewPromotion changes state. Reading it records the piece, so a
                              // second read for the same piece returns false.
                              if (IsNewPromotion) // defenition bool to handle Promoted Piece
                              {
                                   // For a promotion capture such as "x:Q", the type is ":" ("3"),
                                   // and the piece comes from the letter after the colon, so "Q"
                                   // gives "2" from PieceLetters.
                                   _From = game.MoveHistory.Last.From.Name.ToUpper();
                                   _To = game.MoveHistory.Last.To.Name.ToUpper();
                                   _Type = FindIndex(":", false);
                                   _Piece = FindIndex(str[i + 2].ToString(), true);

                                   NamePiece = game.MoveHistory.Last.Piece.Name.ToString();
                              }
                              else
                              {
                                   // A piece already recorded as promoted is sent as an ordinary
                                   // capture with its current abbreviation.
                                   _From = game.MoveHistory.Last.From.Name.ToUpper();
                                   _To = game.MoveHistory.Last.To.Name.ToUpper();
                                   _Type = FindIndex("X", false);
                                   _Piece = FindIndex(game.MoveHistory.Last.Piece.Abbreviation, true);
                                   break;
                              }
                         }

                    }

                    else if (str[i] == '-')
                    {
                         // The '-' branch mirrors the 'x' branch: first the bare symbol, then the
                         // two-character status form, then the ':' promotion form.
                         if (i == str.Length - 1)
                         {
                              _From = game.MoveHistory.Last.From.Name.ToUpper();
                              _To = game.MoveHistory.Last.To.Name.ToUpper();
                              _Type = FindIndex(str, false);
                              _Piece = FindIndex(game.MoveHistory.Last.Piece.Abbreviation, true);
                              break;
                         }


                         if (str.Length == 2)
                         {
                              if (str[i + 1] == '+' || str[i + 1] == '#' || str[i + 1] == 'S')
                              {
                                   if (game.MoveHistory.Last.EnemyStatus == Player.enmStatus.InCheck || game.MoveHistory.Last.EnemyStatus == Player.enmStatus.InCheckMate || game.MoveHistory.Last.EnemyStatus == Player.enmStatus.InStaleMate)
                                   {
                                        _From = game.MoveHistory.Last.From.Name.ToUpper();
                                        _To = game.MoveHistory.Last.To.Name.ToUpper();
                                        _Type = FindIndex(str[i].ToString(), false);
                                        _Piece = FindIndex(game.MoveHistory.Last.Piece.Abbreviation, true);
                                        break;
                                   }
                              }
                         }
                         else if (str[i + 1] == ':' && game.MoveHistory.Last.Piece.HasBeenPromoted)
                         {
                              if (IsNewPromotion) // defenition bool to handle Promoted Piece
                              {
                                   _From = game.MoveHistory.Last.From.Name.ToUpper();
                                   _To = game.MoveHistory.Last.To.Name.ToUpper();
                                   _Type = FindIndex(":", false);
                                   _Piece = FindIndex(str[i + 2].ToString(), true);
                                   break;
                              }

                              // Reached when the promoted piece was seen before; it is sent as a
                              // plain move with its current abbreviation.
                              _From = game.MoveHistory.Last.From.Name.ToUpper();
                              _To = game.MoveHistory.Last.To.Name.ToUpper();
                              _Type = FindIndex("-", false);
                              _Piece = FindIndex(game.MoveHistory.Last.Piece.Abbreviation, true);
                              break;
                         }
                    }
               }
               SendMove();
          }

          /// <summary>
          /// Sends the decoded move to the robot arm.
          /// </summary>
          private void SendMove()
          {
               // Each character becomes its UTF-16 code written in decimal. Example: _From "E7"
               // gives 69 and 55, so fromCode is "6955", and a _Type of "1" gives "49". Only the
               // first two characters of each square and the first character of type and piece are
               // used.
               int x = Convert.ToInt16(_From[0]);
               int y = Convert.ToInt16(_To[0]);

               string fromCode = Convert.ToString(x) + Convert.ToInt16(_From[1]).ToString();
               String toCode = y + Convert.ToInt16(_To[1]).ToString();
               String typeCode = Convert.ToInt16(_Type[0]).ToString();
               String pieceCode = Convert.ToInt16(_Piece[0]).ToString();

               // A fresh UDP object is made for each send, and SendData takes the codes in the
               // order from, to, type, piece.
               UDP udp = new UDP();
               udp.SendData(fromCode , toCode , typeCode , pieceCode);
          }

          /// <summary>
          /// True only the first time the last moved piece's MID is seen. It also adds that MID to
          /// PromotedPieces and sets HasPromoted.
          /// </summary>
          private static bool IsNewPromotion
          {
               get
               {
                    bool result = false;
                    int num = -1;

                    if (PromotedPieces.Count == 0)
                    {
                         PromotedPieces.Add(game.MoveHistory.Last.Piece.MID);
                         result = true;
                         HasPromoted = true;
                    }
                    else
                    {
                         // num ends as 1 only when a match breaks the loop. The -1 written for
                         // non-matching entries before the match does not matter, because the loop
                         // stops there.
                         foreach (string piece in PromotedPieces)
                         {
                              if (piece == game.MoveHistory.Last.Piece.MID)
                              {
                                   num = 1;
                                   result = false;
                                   break;
                              }
                              else
                              {
                                   num = -1;
                              }
                         }

                         // A piece not yet listed is added and HasPromoted is raised, which
                         // NormalPlace later turns into Promoted.
                         if (num != 1)
                         {
                              PromotedPieces.Add(game.MoveHistory.Last.Piece.MID);
                              result = true;
                              HasPromoted = true;
                         }
                    }
                    return result;
               }
          }


          /// <summary>
          /// Returns the 1-based position of str, upper-cased, in PieceLetters when isPiece is true, or in
          /// TypesOfMoves when it is false. For example, "N" gives "4" and "-" gives "1". It
          /// returns null when str is not found.
          /// </summary>
          private string FindIndex(String str, bool isPiece)
          {
               String index = null;

               if (isPiece)
               {
                    // Positions follow the list order P, Q, R, N, B, K, so that order is part of
                    // what the robot receives.
                    for (int i = 0; i <= PieceLetters.Count - 1; i++)
                    {
                         if (PieceLetters[i] == str.ToUpper())
                         {
                              index = (i + 1).ToString();
                              break;
                         }
                    }
               }
               else
               {
                    // The whole string must match, so "O-O" and "O-O-O" stay distinct, and a
                    // string carrying a suffix such as "x+" returns null.
                    for (int i = 0; i <= TypesOfMoves.Count - 1; i++)
                    {
                         if (TypesOfMoves[i] == str.ToUpper())
                         {
                              index = (i + 1).ToString();
                              break;
                         }
                    }
               }
               return index;
          }
          #endregion

     #endregion
     }
}
