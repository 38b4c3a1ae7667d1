using System;

namespace Project.ChessEngine
{
	/// <summary>
	/// The robot's search: iterative-deepening alpha-beta (negamax) over material, played on the
	/// real board with Board.Make/Board.Unmake. Mates score MateScore less the distance (so a
	/// quicker mate is preferred), stalemate 0. Moves are ordered captures first (most valuable
	/// victim, least valuable attacker), then by the History table; cut-offs are recorded there.
	/// </summary>
	public class Search
	{
		internal const int MateScore = 100000;
		private const int Infinity = 1000000;
		/// <summary>The depth used at Difficulty.Level 16.</summary>
		internal const int MaxDepth = 6;

		private Player m_player;
		private int m_intDepth;
		private volatile bool m_blnStop;

		internal Search(Player player, int depth)
		{
			m_player = player;
			m_intDepth = depth;
		}

		/// <summary>Plies searched for a level: 1 at level 1 growing to MaxDepth at level 16.</summary>
		internal static int DepthForLevel(int level)
		{
			if (level < 1)
				level = 1;
			if (level > 16)
				level = 16;
			return 1 + ((level - 1) * (MaxDepth - 1) + 7) / 15;
		}

		internal bool Stopped
		{
			get { return m_blnStop; }
		}

		/// <summary>Asks a running search to unwind; Run then returns null.</summary>
		internal void Stop()
		{
			m_blnStop = true;
		}

		/// <summary>
		/// Searches the position with the player to move and returns the best move (one of the
		/// player's legal moves), or null when it has none or the search was stopped. The board
		/// is left exactly as found.
		/// </summary>
		internal Move Run()
		{
			Moves rootMoves = new Moves();
			m_player.GenerateLegalMoves(rootMoves);
			if (rootMoves.Count == 0)
				return null;
			Move best = null;
			for (int depth = 1; depth <= m_intDepth; depth++)
			{
				OrderMoves(rootMoves, best);
				int alpha = -Infinity;
				Move bestThisDepth = null;
				foreach (Move move in rootMoves)
				{
					m_player.OnMoveConsidered(move);
					Board.Make(move);
					int score = -Negamax(m_player.OtherPlayer, depth - 1, 1, -Infinity, -alpha);
					Board.Unmake(move);
					if (m_blnStop)
						return null;
					if (score > alpha)
					{
						alpha = score;
						bestThisDepth = move;
					}
				}
				best = bestThisDepth;
				if (alpha >= MateScore - depth)
					break;
			}
			return best;
		}

		private int Negamax(Player side, int depth, int ply, int alpha, int beta)
		{
			if (m_blnStop)
				return 0;
			if (depth <= 0)
			{
				// A mate on the horizon still counts as a mate.
				if (side.IsInCheck && !side.HasLegalMove())
					return -(MateScore - ply);
				return side.Material - side.OtherPlayer.Material;
			}
			Moves moves = new Moves();
			side.GeneratePseudoMoves(moves);
			OrderMoves(moves, null);
			int legal = 0;
			foreach (Move move in moves)
			{
				Board.Make(move);
				if (side.IsInCheck)
				{
					Board.Unmake(move);
					continue;
				}
				legal++;
				int score = -Negamax(side.OtherPlayer, depth - 1, ply + 1, -beta, -alpha);
				Board.Unmake(move);
				if (m_blnStop)
					return 0;
				if (score > alpha)
				{
					alpha = score;
					if (alpha >= beta)
					{
						if (move.PieceCaptured == null)
							History.Record(side.Colour, move.From.Ordinal, move.To.Ordinal, depth * depth);
						return beta;
					}
				}
			}
			if (legal == 0)
				return side.IsInCheck ? -(MateScore - ply) : 0;
			return alpha;
		}

		/// <summary>First the given move, then captures by victim and attacker, then promotions, then History.</summary>
		private static void OrderMoves(Moves moves, Move first)
		{
			foreach (Move move in moves)
			{
				int score;
				if (move == first)
					score = int.MaxValue;
				else if (move.PieceCaptured != null)
					score = 100000000 + move.PieceCaptured.Value * 16 - move.Piece.Value / 16;
				else if (move.Name == Move.enmName.PawnPromotionQueen)
					score = 90000000;
				else
					score = Math.Min(History.Retrieve(move.Piece.Player.Colour, move.From.Ordinal, move.To.Ordinal), 80000000);
				move.SortScore = score;
			}
			moves.SortByScore();
		}
	}
}
