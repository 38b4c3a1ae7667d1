using System;

namespace Project
{
	/// <summary>The one piece of the WinBoard protocol used: a move in coordinate form.</summary>
	public static class WinBoard
	{
		/// <summary>
		/// Plays a coordinate move such as "e7e5" through game.MakeAMove; a fifth letter q, r, b
		/// or n picks the promotion piece (queen otherwise). Anything else is ignored.
		/// </summary>
		public static void ProcessInputEvent(string strMessage)
		{
			if (strMessage == null)
				return;
			string text = strMessage.Trim().ToLowerInvariant();
			if (text.Length < 4)
				return;
			Square from = ParseSquare(text, 0);
			Square to = ParseSquare(text, 2);
			if (from == null || to == null || from.Piece == null)
				return;
			Move.enmName promotion = Move.enmName.PawnPromotionQueen;
			if (text.Length > 4)
			{
				switch (text[4])
				{
					case 'r': promotion = Move.enmName.PawnPromotionRook; break;
					case 'b': promotion = Move.enmName.PawnPromotionBishop; break;
					case 'n': promotion = Move.enmName.PawnPromotionKnight; break;
				}
			}
			Piece piece = from.Piece;
			if (piece.Player != game.PlayerToPlay || piece.Player.IsThinking)
				return;
			Moves moves = new Moves();
			piece.GenerateLegalMoves(moves);
			foreach (Move move in moves)
			{
				if (move.To != to)
					continue;
				if (move.IsPromotion && move.Name != promotion)
					continue;
				game.MakeAMove(move.Name, piece, to);
				return;
			}
		}

		private static Square ParseSquare(string text, int index)
		{
			int file = text[index] - 'a';
			int rank = text[index + 1] - '1';
			if (file < 0 || file > 7 || rank < 0 || rank > 7)
				return null;
			return Board.GetSquare(rank * 16 + file);
		}
	}
}
