using System;
using System.Collections.Generic;

namespace Project
{
	/// <summary>A list of moves.</summary>
	public class Moves : IEnumerable<Move>
	{
		/// <summary>The pieces now on the board, both colours; follows captures and their undoing.</summary>
		public static List<Piece> TrackingPiece = new List<Piece>();

		private List<Move> m_colMoves = new List<Move>();

		public int Count
		{
			get { return m_colMoves.Count; }
		}

		/// <summary>The last move, or null when empty.</summary>
		public Move Last
		{
			get { return m_colMoves.Count == 0 ? null : m_colMoves[m_colMoves.Count - 1]; }
		}

		public void Add(Move move)
		{
			m_colMoves.Add(move);
		}

		public void Clear()
		{
			m_colMoves.Clear();
		}

		/// <summary>Sorts by Move.SortScore, highest first.</summary>
		internal void SortByScore()
		{
			m_colMoves.Sort(delegate(Move a, Move b) { return b.SortScore.CompareTo(a.SortScore); });
		}

		public IEnumerator<Move> GetEnumerator()
		{
			return m_colMoves.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_colMoves.GetEnumerator();
		}
	}
}
