using System;

namespace Project
{
	/// <summary>
	/// One square of the board, numbered rank*16+file (0x88 layout): a1 = 0, h8 = 119.
	/// </summary>
	public class Square
	{
		private int m_intOrdinal;
		private Piece m_piece;

		internal Square(int intOrdinal)
		{
			m_intOrdinal = intOrdinal;
		}

		public int Ordinal
		{
			get { return m_intOrdinal; }
		}

		/// <summary>0 to 7, rank 1 is 0.</summary>
		public int Rank
		{
			get { return m_intOrdinal >> 4; }
		}

		/// <summary>0 to 7, file a is 0.</summary>
		public int File
		{
			get { return m_intOrdinal & 7; }
		}

		/// <summary>Lower case, as "e2".</summary>
		public string Name
		{
			get { return "abcdefgh".Substring(File, 1) + (Rank + 1).ToString(); }
		}

		/// <summary>The piece on the square, or null.</summary>
		public Piece Piece
		{
			get { return m_piece; }
			internal set { m_piece = value; }
		}
	}
}
