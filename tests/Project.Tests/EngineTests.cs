/*
 * Positions are built by playing coordinate moves from the start, then the tests check legal move
 * generation (pins, checks, castling, en passant, promotion), move descriptions and the robot's
 * reply, which arrives on another thread. Sq, LegalMoves and Find turn square names into engine
 * objects, and Play chains Find with Board.Make, failing on any illegal move. Each test begins
 * with game.New so that no position carries over from the one before.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Project;
using Xunit;

namespace Project.Tests
{
	/// <summary>
	/// Rules of the engine and the robot's reply. Positions are reached by playing legal moves
	/// from the start with Board.Make, the search's own primitive, which leaves PlayerToPlay alone.
	/// </summary>
	[Collection("Game")]
	public class EngineTests
	{
		private static Square Sq(string name)
		{
			// Rank digit times 16 plus file letter, so "e4" is (4-1)*16 + 4 = 52; the name must be
			// a real square, as nothing is range-checked.
			return Board.GetSquare((name[1] - '1') * 16 + (name[0] - 'a'));
		}

		private static List<Move> LegalMoves(string from)
		{
			Moves moves = new Moves();
			// The from square must hold a piece, or Piece is null here.
			Sq(from).Piece.GenerateLegalMoves(moves);
			return new List<Move>(moves);
		}

		/// <summary>The legal move from-to ("e2e4"), or null; a promotion picks by name.</summary>
		private static Move Find(string fromTo, Move.enmName name = Move.enmName.NullMove)
		{
			// With name left at NullMove any move to the target matches, so a promotion without a
			// name yields whichever of its four moves comes first.
			foreach (Move mv in LegalMoves(fromTo.Substring(0, 2)))
				if (mv.To.Name == fromTo.Substring(2, 2) && (name == Move.enmName.NullMove || mv.Name == name))
					return mv;
			return null;
		}

		internal static void Play(string line)
		{
			foreach (string fromTo in line.Split(' '))
			{
				Move mv = Find(fromTo);
				// The message names the move that failed, such as "illegal e1g1", so a broken
				// setup line shows where it went wrong.
				Assert.True(mv != null, "illegal " + fromTo);
				Board.Make(mv);
			}
		}

		[Fact]
		public void PinnedPieceHasNoMovesAndKingCannotStepIntoCheck()
		{
			game.New();
			Play("e2e4 e7e5 d2d4 f8b4");
			// In check from b4: d2 is on the bishop's diagonal, e2 is free.
			List<string> kingTargets = LegalMoves("e1").ConvertAll(mv => mv.To.Name);
			// Only e2 remains: d2 lies on the b4 bishop's diagonal, and the other squares around
			// e1 are occupied.
			Assert.Equal(new[] { "e2" }, kingTargets);
			Play("b1c3 g8f6");
			Assert.Empty(LegalMoves("c3"));
		}

		[Fact]
		public void CastlingEnPassantAndPromotion()
		{
			game.New();
			// Castling: f1 attacked from a6 is refused, legal once d3 blocks, refused after the rook moved.
			Play("g1f3 b7b6 g2g3 c8a6 f1h3 h7h6 e2e4 h6h5");
			// The a6 bishop attacks f1, which the king would pass over, until d3 blocks the
			// diagonal.
			Assert.Null(Find("e1g1"));
			Play("d2d3 h5h4");
			Move castle = Find("e1g1");
			Assert.Equal(Move.enmName.CastleKingSide, castle.Name);
			Assert.Equal("O-O", castle.Description);
			Board.Make(castle);
			Assert.Equal("WhiteKingsRook", Sq("f1").Piece.MID);
			// Unmaking the castle must put the rook back on h1 and leave f1 empty, not just move
			// the king.
			Board.Unmake(castle);
			Assert.Equal("WhiteKingsRook", Sq("h1").Piece.MID);
			Assert.Null(Sq("f1").Piece);
			// The rook goes to g1 and back, so the pieces stand where they began, yet castling
			// stays refused.
			Play("h1g1 e7e6 g1h1 d7d6");
			Assert.Null(Find("e1g1"));

			// En passant right after the double step, gone a move later.
			game.New();
			Play("e2e4 a7a6 e4e5 d7d5");
			Move ep = Find("e5d6");
			Assert.Equal(Move.enmName.EnPassent, ep.Name);
			Assert.Equal("BlackPawn4", ep.PieceCaptured.MID);
			Assert.Equal("x", ep.Description);
			Board.Make(ep);
			Assert.Null(Sq("d5").Piece);
			Assert.DoesNotContain(ep.PieceCaptured, Moves.TrackingPiece);
			Board.Unmake(ep);
			Assert.Contains(ep.PieceCaptured, Moves.TrackingPiece);
			Play("g1f3 a6a5");
			Assert.Null(Find("e5d6"));

			// Promotion: four moves on each square, pushing to h8 and taking on g8.
			game.New();
			Play("h2h4 g7g5 h4g5 g8f6 g5g6 f8g7 g6h7 h8g8");
			List<Move> promotions = LegalMoves("h7");
			// Two target squares, h8 and g8, each with four promotion pieces.
			Assert.Equal(8, promotions.Count);
			Assert.Equal(4, promotions.FindAll(mv => mv.To.Name == "h8").Count);
			Assert.Equal(4, promotions.FindAll(mv => mv.To.Name == "g8" && mv.PieceCaptured != null).Count);
			Move knight = Find("h7h8", Move.enmName.PawnPromotionKnight);
			Assert.Equal("-:N", knight.Description);
			Assert.Equal("x:Q", Find("h7g8", Move.enmName.PawnPromotionQueen).Description);
			Board.Make(knight);
			Piece promoted = Sq("h8").Piece;
			Assert.True(promoted.HasBeenPromoted);
			Assert.Equal("N", promoted.Abbreviation);
			Assert.Equal("WhitePawn8", promoted.MID);
			Board.Unmake(knight);
			Assert.Equal(Piece.enmName.Pawn, Sq("h7").Piece.Name);
		}

		[Fact]
		public void CheckMateAndStalemateInDescription()
		{
			game.New();
			Play("e2e4 f7f6");
			// Unlike Board.Make, game.MakeAMove sets the move's EnemyStatus and Description, which
			// the asserts read.
			Move check = game.MakeAMove(Move.enmName.Standard, Sq("d1").Piece, Sq("h5"));
			Assert.Equal(Player.enmStatus.InCheck, check.EnemyStatus);
			Assert.Equal("-+", check.Description);

			// Scholar's mate.
			game.New();
			Play("e2e4 e7e5 f1c4 b8c6 d1h5 g8f6");
			Move mate = game.MakeAMove(Move.enmName.Standard, Sq("h5").Piece, Sq("f7"));
			Assert.Equal(Player.enmStatus.InCheckMate, mate.EnemyStatus);
			Assert.Equal("x#", mate.Description);
			Assert.Same(mate, game.MoveHistory.Last);
			Assert.Same(game.PlayerBlack, game.PlayerToPlay);
			Assert.False(game.PlayerBlack.IsThinking);
			// The mated side loses the captured queen from both its piece list and the tracked
			// pieces.
			Assert.Equal(-1, game.PlayerBlack.Pieces.IndexOf(mate.PieceCaptured));
			Assert.DoesNotContain(mate.PieceCaptured, Moves.TrackingPiece);

			// Sam Loyd's ten-move stalemate.
			game.New();
			Play("e2e3 a7a5 d1h5 a8a6 h5a5 h7h5 h2h4 a6h6 a5c7 f7f6 c7d7 e8f7 d7b7 d8d3 b7b8 d3h7 b8c8 f7g6");
			Move stalemate = game.MakeAMove(Move.enmName.Standard, Sq("c8").Piece, Sq("e6"));
			Assert.Equal(Player.enmStatus.InStaleMate, stalemate.EnemyStatus);
			Assert.Equal("-S", stalemate.Description);
			Assert.False(game.PlayerBlack.IsThinking);
		}

		[Fact]
		public void BlackRepliesWithALegalMove()
		{
			game.New();
			Move e4 = Find("e2e4");
			Board.Make(e4);
			List<string> replies = new List<string>();
			foreach (Piece piece in game.PlayerBlack.Pieces)
			{
				Moves moves = new Moves();
				piece.GenerateLegalMoves(moves);
				foreach (Move mv in moves)
					replies.Add(mv.From.Name + mv.To.Name);
			}
			// Undone so that the real move below starts from the opening position; the list holds
			// every reply legal after e4.
			Board.Unmake(e4);

			ManualResetEventSlim done = new ManualResetEventSlim(false);
			// Signals once Black's reply is done; removed in finally so it cannot fire into later
			// tests.
			Player.delegatetypePlayerEvent handler = delegate { done.Set(); };
			Player.BlackDone += handler;
			try
			{
				Assert.NotNull(game.MakeAMove(Move.enmName.Standard, Sq("e2").Piece, Sq("e4")));
				// Black replies on its own thread, so the wait is capped at 30 seconds rather than
				// left open.
				Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "no reply from Black");
			}
			finally
			{
				Player.BlackDone -= handler;
			}
			// Two moves: the human's e4 and the robot's reply.
			Assert.Equal(2, game.MoveHistory.Count);
			Move reply = game.MoveHistory.Last;
			Assert.Same(reply, Player.RobotMove.Last);
			Assert.Same(game.PlayerBlack, reply.Piece.Player);
			Assert.Contains(reply.From.Name + reply.To.Name, replies);
			Assert.Same(game.PlayerWhite, game.PlayerToPlay);
			Assert.False(game.PlayerBlack.IsThinking);
		}
	}
}
