using System;

namespace Project
{
	/// <summary>
	/// One move. Description is the short form the callers parse: "-", "x", "O-O", "O-O-O",
	/// ":" and the new piece for a promotion, then "+", "#" or "S" from EnemyStatus.
	/// </summary>
	public class Move
	{
		public enum enmName
		{
			NullMove,
			Standard,
			CastleKingSide,
			CastleQueenSide,
			EnPassent,
			PawnPromotionQueen,
			PawnPromotionRook,
			PawnPromotionKnight,
			PawnPromotionBishop
		}

		private enmName m_name;
		private Piece m_piece;
		private Square m_squareFrom;
		private Square m_squareTo;
		private Piece m_pieceCaptured;
		private Player.enmStatus m_EnemyStatus = Player.enmStatus.Normal;

		// Filled by Board.Make so that Board.Unmake can put a captured piece back exactly.
		internal Square CapturedSquare;
		internal int CapturedIndex;
		internal int CapturedTrackingIndex;
		/// <summary>Ordering key used by the search.</summary>
		internal int SortScore;

		internal Move(enmName name, Piece piece, Square from, Square to, Piece captured)
		{
			m_name = name;
			m_piece = piece;
			m_squareFrom = from;
			m_squareTo = to;
			m_pieceCaptured = captured;
		}

		public enmName Name
		{
			get { return m_name; }
		}

		public Piece Piece
		{
			get { return m_piece; }
		}

		public Square From
		{
			get { return m_squareFrom; }
		}

		public Square To
		{
			get { return m_squareTo; }
		}

		/// <summary>The captured piece (en passant too), or null.</summary>
		public Piece PieceCaptured
		{
			get { return m_pieceCaptured; }
		}

		/// <summary>The other side's status after the move; set when the move is made in the game.</summary>
		public Player.enmStatus EnemyStatus
		{
			get { return m_EnemyStatus; }
			internal set { m_EnemyStatus = value; }
		}

		internal bool IsPromotion
		{
			get { return m_name >= enmName.PawnPromotionQueen; }
		}

		/// <summary>The piece a promotion turns the pawn into.</summary>
		internal Piece.enmName PromotedTo
		{
			get
			{
				switch (m_name)
				{
					case enmName.PawnPromotionRook: return Piece.enmName.Rook;
					case enmName.PawnPromotionKnight: return Piece.enmName.Knight;
					case enmName.PawnPromotionBishop: return Piece.enmName.Bishop;
					default: return Piece.enmName.Queen;
				}
			}
		}

		public string Description
		{
			get
			{
				string text;
				if (m_name == enmName.CastleKingSide)
					text = "O-O";
				else if (m_name == enmName.CastleQueenSide)
					text = "O-O-O";
				else
				{
					text = m_pieceCaptured != null ? "x" : "-";
					if (IsPromotion)
						text += ":" + Piece.AbbreviationOf(PromotedTo);
				}
				switch (m_EnemyStatus)
				{
					case Player.enmStatus.InCheck: return text + "+";
					case Player.enmStatus.InCheckMate: return text + "#";
					case Player.enmStatus.InStaleMate: return text + "S";
					default: return text;
				}
			}
		}
	}
}
