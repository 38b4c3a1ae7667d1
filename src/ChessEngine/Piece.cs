using System;

namespace Project
{
	/// <summary>
	/// A chessman. MID names it by its start square ("WhiteKingsKnight", "BlackPawn5") and
	/// stays the same when a pawn is promoted; Name changes then.
	/// </summary>
	public class Piece
	{
		public enum enmName
		{
			Pawn,
			Knight,
			Bishop,
			Rook,
			Queen,
			King
		}

		private Player m_player;
		private Square m_square;
		private enmName m_name;
		private string m_strMID;
		private bool m_blnHasBeenPromoted;
		/// <summary>Moves this piece has made on the board; 0 means it has never moved (castling).</summary>
		internal int MoveCount;

		internal Piece(enmName name, Player player, Square square, string mid)
		{
			m_name = name;
			m_player = player;
			m_square = square;
			m_strMID = mid;
			square.Piece = this;
		}

		public Player Player
		{
			get { return m_player; }
		}

		/// <summary>The square the piece stands on; null once captured.</summary>
		public Square Square
		{
			get { return m_square; }
			internal set { m_square = value; }
		}

		public enmName Name
		{
			get { return m_name; }
			internal set { m_name = value; }
		}

		public string MID
		{
			get { return m_strMID; }
		}

		public bool HasBeenPromoted
		{
			get { return m_blnHasBeenPromoted; }
			internal set { m_blnHasBeenPromoted = value; }
		}

		/// <summary>"P", "N", "B", "R", "Q" or "K".</summary>
		public string Abbreviation
		{
			get { return AbbreviationOf(m_name); }
		}

		internal static string AbbreviationOf(enmName name)
		{
			return "PNBRQK".Substring((int)name, 1);
		}

		/// <summary>Material value in centipawns.</summary>
		internal int Value
		{
			get
			{
				switch (m_name)
				{
					case enmName.Pawn: return 100;
					case enmName.Knight: return 300;
					case enmName.Bishop: return 325;
					case enmName.Rook: return 500;
					case enmName.Queen: return 900;
					default: return 0;
				}
			}
		}

		/// <summary>Appends this piece's legal moves.</summary>
		public void GenerateLegalMoves(Moves moves)
		{
			if (m_square == null)
				return;
			Moves pseudo = new Moves();
			GeneratePseudoMoves(pseudo);
			foreach (Move move in pseudo)
				if (IsLegal(move))
					moves.Add(move);
		}

		/// <summary>True when the move does not leave the mover's own king in check.</summary>
		internal static bool IsLegal(Move move)
		{
			Board.Make(move);
			bool legal = !move.Piece.Player.IsInCheck;
			Board.Unmake(move);
			return legal;
		}

		/// <summary>
		/// Appends the moves of this piece that obey its way of moving, without looking at
		/// whether its own king is left in check (castling is fully checked here, though).
		/// </summary>
		internal void GeneratePseudoMoves(Moves moves)
		{
			int from = m_square.Ordinal;
			switch (m_name)
			{
				case enmName.Pawn:
					GeneratePawnMoves(moves, from);
					break;
				case enmName.Knight:
					GenerateSteps(moves, from, Board.KnightOffsets);
					break;
				case enmName.King:
					GenerateSteps(moves, from, Board.KingOffsets);
					GenerateCastling(moves, from);
					break;
				case enmName.Bishop:
					GenerateSlides(moves, from, Board.BishopDirections);
					break;
				case enmName.Rook:
					GenerateSlides(moves, from, Board.RookDirections);
					break;
				case enmName.Queen:
					GenerateSlides(moves, from, Board.BishopDirections);
					GenerateSlides(moves, from, Board.RookDirections);
					break;
			}
		}

		private void GenerateSteps(Moves moves, int from, int[] offsets)
		{
			foreach (int offset in offsets)
			{
				Square to = Board.GetSquare(from + offset);
				if (to != null && (to.Piece == null || to.Piece.Player != m_player))
					moves.Add(new Move(Move.enmName.Standard, this, m_square, to, to.Piece));
			}
		}

		private void GenerateSlides(Moves moves, int from, int[] directions)
		{
			foreach (int direction in directions)
			{
				Square to = Board.GetSquare(from + direction);
				while (to != null)
				{
					if (to.Piece != null)
					{
						if (to.Piece.Player != m_player)
							moves.Add(new Move(Move.enmName.Standard, this, m_square, to, to.Piece));
						break;
					}
					moves.Add(new Move(Move.enmName.Standard, this, m_square, to, null));
					to = Board.GetSquare(to.Ordinal + direction);
				}
			}
		}

		private void GeneratePawnMoves(Moves moves, int from)
		{
			bool white = m_player.Colour == Player.enmColour.White;
			int forward = white ? 16 : -16;
			int startRank = white ? 1 : 6;
			Square to = Board.GetSquare(from + forward);
			if (to != null && to.Piece == null)
			{
				AddPawnMove(moves, to, null);
				Square two = Board.GetSquare(from + 2 * forward);
				if (m_square.Rank == startRank && two.Piece == null)
					moves.Add(new Move(Move.enmName.Standard, this, m_square, two, null));
			}
			Move last = Board.LastMove;
			for (int side = -1; side <= 1; side += 2)
			{
				to = Board.GetSquare(from + forward + side);
				if (to == null)
					continue;
				if (to.Piece != null)
				{
					if (to.Piece.Player != m_player)
						AddPawnMove(moves, to, to.Piece);
				}
				else if (last != null && last.Piece.Name == enmName.Pawn && last.Piece.Player != m_player
					&& Math.Abs(last.To.Ordinal - last.From.Ordinal) == 32 && last.To.Ordinal == from + side)
				{
					moves.Add(new Move(Move.enmName.EnPassent, this, m_square, to, last.Piece));
				}
			}
		}

		private void AddPawnMove(Moves moves, Square to, Piece captured)
		{
			if (to.Rank == 0 || to.Rank == 7)
			{
				moves.Add(new Move(Move.enmName.PawnPromotionQueen, this, m_square, to, captured));
				moves.Add(new Move(Move.enmName.PawnPromotionRook, this, m_square, to, captured));
				moves.Add(new Move(Move.enmName.PawnPromotionKnight, this, m_square, to, captured));
				moves.Add(new Move(Move.enmName.PawnPromotionBishop, this, m_square, to, captured));
			}
			else
				moves.Add(new Move(Move.enmName.Standard, this, m_square, to, captured));
		}

		/// <summary>Castling: king and rook unmoved, squares between empty, not out of or through check.
		/// Moving into check is left to the legality test.</summary>
		private void GenerateCastling(Moves moves, int from)
		{
			if (MoveCount != 0)
				return;
			Player.enmColour enemy = m_player.OtherPlayer.Colour;
			if (Board.IsAttacked(from, enemy))
				return;
			if (IsUnmovedRook(from + 3) && Board.PieceAt(from + 1) == null && Board.PieceAt(from + 2) == null
				&& !Board.IsAttacked(from + 1, enemy))
				moves.Add(new Move(Move.enmName.CastleKingSide, this, m_square, Board.GetSquare(from + 2), null));
			if (IsUnmovedRook(from - 4) && Board.PieceAt(from - 1) == null && Board.PieceAt(from - 2) == null
				&& Board.PieceAt(from - 3) == null && !Board.IsAttacked(from - 1, enemy))
				moves.Add(new Move(Move.enmName.CastleQueenSide, this, m_square, Board.GetSquare(from - 2), null));
		}

		private bool IsUnmovedRook(int ordinal)
		{
			Piece rook = Board.PieceAt(ordinal);
			return rook != null && rook.Name == enmName.Rook && rook.Player == m_player && rook.MoveCount == 0;
		}
	}
}
