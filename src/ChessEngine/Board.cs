using System;
using System.Collections.Generic;

namespace Project
{
	/// <summary>
	/// The 0x88 board: squares, the line of moves made on it (game and search alike),
	/// internal make/unmake and the attack test.
	/// </summary>
	public static class Board
	{
		private static Square[] m_squares = new Square[128];
		/// <summary>Every move now made on the board, oldest first; the last one decides en passant.</summary>
		private static List<Move> m_line = new List<Move>();

		internal static readonly int[] KnightOffsets = { 14, 18, 31, 33, -14, -18, -31, -33 };
		internal static readonly int[] KingOffsets = { 1, 15, 16, 17, -1, -15, -16, -17 };
		internal static readonly int[] RookDirections = { 1, -1, 16, -16 };
		internal static readonly int[] BishopDirections = { 15, 17, -15, -17 };

		static Board()
		{
			for (int i = 0; i < 128; i++)
				if ((i & 0x88) == 0)
					m_squares[i] = new Square(i);
		}

		/// <summary>The square, or null for a number that is no square.</summary>
		public static Square GetSquare(int ordinal)
		{
			if (ordinal < 0 || ordinal > 127 || (ordinal & 0x88) != 0)
				return null;
			return m_squares[ordinal];
		}

		/// <summary>The last move made on the board (game or search), or null.</summary>
		internal static Move LastMove
		{
			get { return m_line.Count == 0 ? null : m_line[m_line.Count - 1]; }
		}

		/// <summary>Empties every square and forgets the line of moves.</summary>
		internal static void Clear()
		{
			foreach (Square square in m_squares)
				if (square != null)
					square.Piece = null;
			m_line.Clear();
		}

		/// <summary>
		/// Plays a move on the board without touching MoveHistory, PlayerToPlay or events:
		/// the captured piece leaves its player's Pieces and TrackingPiece, castling moves
		/// the rook, promotion changes the pawn's Name.
		/// </summary>
		internal static void Make(Move move)
		{
			Piece piece = move.Piece;
			Piece captured = move.PieceCaptured;
			if (captured != null)
			{
				move.CapturedSquare = captured.Square;
				move.CapturedIndex = captured.Player.Pieces.IndexOf(captured);
				move.CapturedTrackingIndex = Moves.TrackingPiece.IndexOf(captured);
				captured.Player.Pieces.Remove(captured);
				Moves.TrackingPiece.RemoveAt(move.CapturedTrackingIndex);
				captured.Square.Piece = null;
				captured.Square = null;
			}
			move.From.Piece = null;
			move.To.Piece = piece;
			piece.Square = move.To;
			piece.MoveCount++;
			switch (move.Name)
			{
				case Move.enmName.CastleKingSide:
					MoveRook(move.From.Ordinal + 3, move.From.Ordinal + 1, 1);
					break;
				case Move.enmName.CastleQueenSide:
					MoveRook(move.From.Ordinal - 4, move.From.Ordinal - 1, 1);
					break;
				case Move.enmName.PawnPromotionQueen:
				case Move.enmName.PawnPromotionRook:
				case Move.enmName.PawnPromotionKnight:
				case Move.enmName.PawnPromotionBishop:
					piece.Name = move.PromotedTo;
					piece.HasBeenPromoted = true;
					break;
			}
			m_line.Add(move);
		}

		/// <summary>Takes back the last move made with Make, leaving the position exactly as before it.</summary>
		internal static void Unmake(Move move)
		{
			m_line.RemoveAt(m_line.Count - 1);
			Piece piece = move.Piece;
			switch (move.Name)
			{
				case Move.enmName.CastleKingSide:
					MoveRook(move.From.Ordinal + 1, move.From.Ordinal + 3, -1);
					break;
				case Move.enmName.CastleQueenSide:
					MoveRook(move.From.Ordinal - 1, move.From.Ordinal - 4, -1);
					break;
				case Move.enmName.PawnPromotionQueen:
				case Move.enmName.PawnPromotionRook:
				case Move.enmName.PawnPromotionKnight:
				case Move.enmName.PawnPromotionBishop:
					piece.Name = Piece.enmName.Pawn;
					piece.HasBeenPromoted = false;
					break;
			}
			piece.MoveCount--;
			move.To.Piece = null;
			move.From.Piece = piece;
			piece.Square = move.From;
			Piece captured = move.PieceCaptured;
			if (captured != null)
			{
				captured.Square = move.CapturedSquare;
				move.CapturedSquare.Piece = captured;
				captured.Player.Pieces.Insert(move.CapturedIndex, captured);
				Moves.TrackingPiece.Insert(move.CapturedTrackingIndex, captured);
			}
		}

		private static void MoveRook(int from, int to, int countChange)
		{
			Piece rook = m_squares[from].Piece;
			m_squares[from].Piece = null;
			m_squares[to].Piece = rook;
			rook.Square = m_squares[to];
			rook.MoveCount += countChange;
		}

		/// <summary>True when a piece of colour attacks the square.</summary>
		internal static bool IsAttacked(int ordinal, Player.enmColour colour)
		{
			Piece p;
			// Pawns: a white pawn on s attacks s+15 and s+17.
			int pawnBase = colour == Player.enmColour.White ? -16 : 16;
			for (int side = -1; side <= 1; side += 2)
			{
				p = PieceAt(ordinal + pawnBase + side);
				if (p != null && p.Name == Piece.enmName.Pawn && p.Player.Colour == colour)
					return true;
			}
			foreach (int offset in KnightOffsets)
			{
				p = PieceAt(ordinal + offset);
				if (p != null && p.Name == Piece.enmName.Knight && p.Player.Colour == colour)
					return true;
			}
			foreach (int offset in KingOffsets)
			{
				p = PieceAt(ordinal + offset);
				if (p != null && p.Name == Piece.enmName.King && p.Player.Colour == colour)
					return true;
			}
			if (RayAttack(ordinal, RookDirections, Piece.enmName.Rook, colour))
				return true;
			return RayAttack(ordinal, BishopDirections, Piece.enmName.Bishop, colour);
		}

		private static bool RayAttack(int ordinal, int[] directions, Piece.enmName slider, Player.enmColour colour)
		{
			foreach (int direction in directions)
			{
				int target = ordinal + direction;
				while ((target & 0x88) == 0)
				{
					Piece p = m_squares[target].Piece;
					if (p != null)
					{
						if (p.Player.Colour == colour && (p.Name == slider || p.Name == Piece.enmName.Queen))
							return true;
						break;
					}
					target += direction;
				}
			}
			return false;
		}

		/// <summary>The piece on an ordinal, or null when empty or off the board.</summary>
		internal static Piece PieceAt(int ordinal)
		{
			if ((ordinal & 0x88) != 0 || ordinal < 0)
				return null;
			return m_squares[ordinal].Piece;
		}
	}
}
