using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using Microsoft.Xna.Framework;
using Project.Loaded;
using Project.MainMenu;
using Xunit;

namespace Project.Tests
{
    /// <summary>
    /// Moves on the sensor board, handed to the running game as its messages arrive, with the
    /// robot arm played by the tests: a1 = 0, e2 = 20, e4 = 52, h8 = 119.
    /// </summary>
    [Collection("Game")]
    public class BoardTests
    {
        private readonly GameHost host;

        public BoardTests(GameHost host)
        {
            this.host = host;
            host.NewGame();
        }

        /// <summary>
        /// Whether the game screen draws one of its chessman models at the place.
        /// </summary>
        private static Chessman AssertModelAt(Vector3 place, string models, int side, int slot)
        {
            object screen = GameHost.Top;
            Chessman[,] chessmen = (Chessman[,])typeof(LodingGame).GetField(models, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
            Assert.Equal(place, chessmen[side, slot].WorldTransforms.Translation);
            return chessmen[side, slot];
        }

        /// <summary>A listener on this machine as the robot arm, where the game sends its moves.</summary>
        private static UdpClient Arm()
        {
            UdpClient arm = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            Environment.SetEnvironmentVariable("ROBOT_PORT", ((IPEndPoint)arm.Client.LocalEndPoint).Port.ToString());
            arm.Client.ReceiveTimeout = 10000;
            return arm;
        }

        /// <summary>
        /// A human move, the robot's reply played by the arm, and the one datagram the arm got for
        /// it; a repeat would have arrived while the arm played.
        /// </summary>
        private string RobotReplies(UdpClient arm, params string[] humanMove)
        {
            host.HumanThenRobot(humanMove);
            IPEndPoint sender = null;
            string datagram = Encoding.ASCII.GetString(arm.Receive(ref sender));
            Assert.Equal(0, arm.Available);
            return datagram;
        }

        private static readonly Vector3 OffTheBoard = new Vector3(1000, 1000, 1000);

        [Fact]
        public void HumanMoveIsLitMadeAndHandedToTheRobot()
        {
            host.Board("~20x");
            string lights = File.ReadAllText("parallel-port.txt");
            Assert.Contains(lights, new[] { "888 12\n", "888 20\n", "888 28\n" });
            host.MoveOnBoard("52x");
            Move move = game.MoveHistory.First();
            Assert.Equal("e2e4", move.From.Name + move.To.Name);
            Assert.False(LoadMain.IsWhiteTurn);
            AssertModelAt(new Vector3(80, 0, 60), "Pawns", 1, 3);
        }

        [Fact]
        public void InvalidMovesAreReportedAndPlayResumesOnceTheBoardIsPutRight()
        {
            host.Board("~20x", "68x");
            Assert.Equal("Pawn", Cheating.PieceName);
            host.Board("~21x");
            Assert.Empty(game.MoveHistory);
            host.Board("21x", "~68x", "20x");
            host.Board("~118x");
            Assert.Equal("Knight", Cheating.PieceName);
            host.Board("118x");
            host.MoveOnBoard("~20x", "52x");
            Assert.Equal("e4", game.MoveHistory.First().To.Name);
        }

        [Fact]
        public void RobotMoveGoesToTheArmWhoseLiftsAndDropsAreChecked()
        {
            using (UdpClient arm = Arm())
            {
                host.MoveOnBoard("~20x", "52x");
                host.WaitForRobot(2);
                IPEndPoint sender = null;
                string datagram = Encoding.ASCII.GetString(arm.Receive(ref sender));
                Move reply = game.MoveHistory.Last;
                string squares = "" + (int)char.ToUpper(reply.From.Name[0]) + (int)reply.From.Name[1] + (int)char.ToUpper(reply.To.Name[0]) + (int)reply.To.Name[1];
                // Type "-" is code 1, the pieces P Q R N B K are codes 1 to 6: each sent as the
                // character code of its digit.
                Assert.Equal(squares + "49" + (49 + "PQRNBK".IndexOf(reply.Piece.Abbreviation)), datagram);
            }
            Move move = game.MoveHistory.Last;
            int other = move.From.Ordinal == 97 ? 98 : 97;
            host.Board("~" + other + "x");
            Assert.False(Robot.NewChange);
            Assert.Equal("Pawn", Cheating.PieceName);
            host.Board(other + "x");
            host.ArmPlays();
            host.MoveOnBoard("~21x", "37x");
            Assert.Equal("f3", game.MoveHistory.ElementAt(2).To.Name);
        }

        [Fact]
        public void EachRobotMoveReachesTheArmOnceInEveryGame()
        {
            using (UdpClient arm = Arm())
            {
                RobotReplies(arm, "~20x", "52x");
                RobotReplies(arm, "~21x", "37x");
                host.NewGame();
                RobotReplies(arm, "~20x", "52x");
            }
        }

        /// <summary>
        /// Positions are set with the engine's own moves, as many in a row for one side as need
        /// be; each is answered by the robot after White's h2-h3. The datagram is from, to, type
        /// and piece, each a character code: type ":" is 51 and O-O 53, Q is 50 and K 54.
        /// </summary>
        [Fact]
        public void RobotPromotionsAndCastleArePlayedByTheArm()
        {
            ScreenEffect screens = (ScreenEffect)host.Game.Components[0];
            using (UdpClient arm = Arm())
            {
                // The a-pawn has taken on b2 and takes the rook on a1: lift b2, lift a1, drop a1.
                EngineTests.Play("a7a5 a5a4 a4a3 a3b2");
                Assert.Equal("665065495150", RobotReplies(arm, "~23x", "39x"));
                Assert.Equal("x:Q", game.MoveHistory.Last.Description);
                Assert.Same(screens.GetModel(4), AssertModelAt(new Vector3(140, 0, 140), "Pawns", 0, 7).Model);
                AssertModelAt(OffTheBoard, "Rooks", 1, 1);

                // The b-pawn walks to b1, emptied with a1 and c1.
                host.NewGame();
                EngineTests.Play("a2a4 a1a3 d2d3 c1e3 b1d2 c7c5 c5c4 c4c3 b2c3 b7b5 b5b4 b4b3 b3b2");
                Assert.Equal("665066495150", RobotReplies(arm, "~23x", "39x"));
                Assert.Equal("-:Q", game.MoveHistory.Last.Description);
                Assert.Same(screens.GetModel(4), AssertModelAt(new Vector3(140, 0, 120), "Pawns", 0, 6).Model);

                // Every quiet move scores alike at level 1, and the History table puts O-O first.
                host.NewGame();
                EngineTests.Play("g7g6 f8g7 g8f6");
                History.Record(Player.enmColour.Black, 116, 118, 1000000);
                Assert.Equal("695671565354", RobotReplies(arm, "~23x", "39x"));
                Assert.Equal("Rook", Board.GetSquare(117).Piece.Name.ToString());
            }
        }

        [Fact]
        public void CaptureTakesTheVictimOffTheBoard()
        {
            host.HumanThenRobot("~20x", "52x");
            host.HumanThenRobot("~3x", "71x");
            host.MoveOnBoard("~71x", "~101x", "101x");
            Assert.Equal("x+", game.MoveHistory.ElementAt(4).Description);
            AssertModelAt(OffTheBoard, "Pawns", 0, 2);
            host.WaitForRobot(6);
            Assert.Equal("x", game.MoveHistory.Last.Description);
            host.ArmPlays();
            AssertModelAt(OffTheBoard, "Queens", 1, 0);
        }

        [Fact]
        public void WhiteCastlesKingFirstThenRook()
        {
            host.HumanThenRobot("~20x", "52x");
            host.HumanThenRobot("~6x", "37x");
            host.HumanThenRobot("~5x", "50x");
            host.MoveOnBoard("~4x", "6x");
            Assert.True(LoadMain.IsWhiteTurn);
            host.MoveOnBoard("~7x", "5x");
            Move castle = game.MoveHistory.ElementAt(6);
            Assert.Equal(Move.enmName.CastleKingSide, castle.Name);
            Assert.Equal("Rook", Board.GetSquare(5).Piece.Name.ToString());
            AssertModelAt(new Vector3(140, 0, 20), "Kings", 1, 0);
            AssertModelAt(new Vector3(140, 0, 40), "Rooks", 1, 0);
            // The next move after the castle is an ordinary one: a2-a3.
            host.WaitForRobot(8);
            host.ArmPlays();
            host.MoveOnBoard("~16x", "32x");
            Assert.Equal("a3", game.MoveHistory.ElementAt(8).To.Name);
        }

        [Fact]
        public void PromotionChosenOnThePromotionScreenIsMade()
        {
            // The b-pawn is brought to a7 with a8 empty; the engine's own moves set the position.
            EngineTests.Play("b2b4 a7a5 b4a5 a8a6 h2h3 a6b6 a5a6 b6b5 a6a7 b5b4");
            host.Board("~96x", "112x");
            Assert.IsType<PromotionScreen>(GameHost.Top);
            Assert.Empty(game.MoveHistory);
            host.Key("Down");
            host.Key("Down");
            host.Key("Down");
            host.Key("Return");
            Assert.IsType<LodingGame>(GameHost.Top);
            Move promotion = game.MoveHistory.First();
            Assert.Equal(Move.enmName.PawnPromotionKnight, promotion.Name);
            Assert.Equal("Knight", Board.GetSquare(112).Piece.Name.ToString());
            Assert.False(LoadMain.IsWhiteTurn);
            // The promoting pawn's lift is over: the next lift is a move of its own.
            host.WaitForRobot(2);
            host.ArmPlays();
            host.MoveOnBoard("~20x", "52x");
            Assert.Equal("e4", game.MoveHistory.ElementAt(2).To.Name);
        }

        [Fact]
        public void CheckmateEndsTheGameAndAKeyReturnsToTheMenu()
        {
            host.HumanThenRobot("~20x", "52x");
            host.HumanThenRobot("~3x", "71x");
            // A capture lifted and put back leaves the next move free.
            host.Board("~71x", "~101x", "71x", "101x");
            host.HumanThenRobot("~5x", "50x");
            host.MoveOnBoard("~71x", "~101x", "101x");
            Assert.Equal("x#", game.MoveHistory.Last.Description);
            host.FramesUntil(() => GameHost.Top is GameOver);
            host.Key("Return");
            Assert.IsType<MainMenuScreen>(GameHost.Top);
        }
    }
}
