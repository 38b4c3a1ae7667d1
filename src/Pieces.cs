/*
 * Holds one player's pieces in an untyped ArrayList and gives typed access to it through
 * enumeration, indexed lookup, insert, remove and sort.
 */
using System;

namespace Project
{
	/// <summary>
	///		Piece Obejcts
	/// </summary>
	public class Pieces: System.Collections.IEnumerable	
	{
		///////////////////////////// Variables

	
		private Player m_player;
		private System.Collections.ArrayList m_colPieces = new System.Collections.ArrayList();
		///////////////////////////// Constructor	

		public Pieces(Player player)
		{
			m_player=player;
		}


		

		public Player Player
		{
			get{return m_player;}
		}
		public System.Collections.IEnumerator GetEnumerator()
		{
			return m_colPieces.GetEnumerator();
		}
		

		/// <summary>
		/// Casts the stored object to Piece; an index outside 0 to Count-1 throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public Piece Item(int intIndex)
		{
			return(Piece) m_colPieces[intIndex];
		}

		public int Count
		{
			get{return m_colPieces.Count;}
		}

		public void Add(Piece piece)
		{
			 m_colPieces.Add(piece);
		}
		public void Insert(int Ordinal, Piece piece)
		{
			m_colPieces.Insert(Ordinal, piece);
		}
		public int IndexOf(Piece piece)
		{
			return m_colPieces.IndexOf(piece);
		}
		public void Remove(Piece piece)
		{
			m_colPieces.Remove(piece);
		}
		/// <summary>
		/// Uses the default comparer, so every Piece must implement IComparable or Sort throws
		/// InvalidOperationException.
		/// </summary>
		public void SortByScore()
		{
			m_colPieces.Sort();
		}
		/// <summary>
		/// Returns a shallow copy as an ArrayList, not a Pieces, so the Piece objects are shared
		/// with this collection.
		/// </summary>
		public object Clone()
		{
			return m_colPieces.Clone();
		}
	}
}
