using System;
using System.Threading;
using Project.ChessEngine;

namespace Project
{
	/// <summary>
	/// One side. Black is the robot: after White's move it searches on a background thread
	/// and plays its move through game.MakeAMove.
	/// </summary>
	public class Player
	{
		public enum enmColour
		{
			White,
			Black
		}

		public enum enmStatus
		{
			Normal,
			InCheck,
			InCheckMate,
			InStaleMate
		}

		public delegate void delegatetypePlayerEvent();

		/// <summary>Raised on the search thread once Black's move is the last in game.MoveHistory.</summary>
		public static event delegatetypePlayerEvent BlackDone;
		public event delegatetypePlayerEvent MoveConsidered;
		public event delegatetypePlayerEvent ThinkingBeginning;

		/// <summary>Holds the robot's chosen move once it has been played.</summary>
		public static Moves RobotMove = new Moves();

		private enmColour m_colour;
		private Pieces m_colPieces;
		private Piece m_king;
		private Player m_playerOther;
		private volatile bool m_blnIsThinking;
		private Move m_moveCurrent;
		private Thread m_thread;
		private Search m_search;

		internal Player(enmColour colour)
		{
			m_colour = colour;
			m_colPieces = new Pieces(this);
		}

		public enmColour Colour
		{
			get { return m_colour; }
		}

		/// <summary>This player's pieces on the board.</summary>
		public Pieces Pieces
		{
			get { return m_colPieces; }
		}

		public bool IsThinking
		{
			get { return m_blnIsThinking; }
		}

		/// <summary>Always false: there is no pondering.</summary>
		public bool IsPondering
		{
			get { return false; }
		}

		/// <summary>The move the search is considering.</summary>
		public Move CurrentMove
		{
			get { return m_moveCurrent; }
		}

		internal Player OtherPlayer
		{
			get { return m_playerOther; }
			set { m_playerOther = value; }
		}

		internal Piece King
		{
			get { return m_king; }
		}

		internal bool IsInCheck
		{
			get { return Board.IsAttacked(m_king.Square.Ordinal, m_playerOther.Colour); }
		}

		/// <summary>Empties the piece list; the pieces are then added by game.New.</summary>
		internal void Reset()
		{
			m_colPieces = new Pieces(this);
			m_king = null;
			m_moveCurrent = null;
		}

		internal void AddPiece(Piece.enmName name, int ordinal, string mid)
		{
			Piece piece = new Piece(name, this, Board.GetSquare(ordinal), mid);
			m_colPieces.Add(piece);
			Moves.TrackingPiece.Add(piece);
			if (name == Piece.enmName.King)
				m_king = piece;
		}

		/// <summary>Appends every legal move of this player.</summary>
		internal void GenerateLegalMoves(Moves moves)
		{
			for (int i = 0; i < m_colPieces.Count; i++)
				m_colPieces.Item(i).GenerateLegalMoves(moves);
		}

		/// <summary>Appends every pseudo-legal move of this player (see Piece.GeneratePseudoMoves).</summary>
		internal void GeneratePseudoMoves(Moves moves)
		{
			for (int i = 0; i < m_colPieces.Count; i++)
				m_colPieces.Item(i).GeneratePseudoMoves(moves);
		}

		internal bool HasLegalMove()
		{
			for (int i = 0; i < m_colPieces.Count; i++)
			{
				Moves pseudo = new Moves();
				m_colPieces.Item(i).GeneratePseudoMoves(pseudo);
				foreach (Move move in pseudo)
					if (Piece.IsLegal(move))
						return true;
			}
			return false;
		}

		/// <summary>Check, mate, stalemate or normal, for this player to move now.</summary>
		internal enmStatus GetStatus()
		{
			bool inCheck = IsInCheck;
			if (HasLegalMove())
				return inCheck ? enmStatus.InCheck : enmStatus.Normal;
			return inCheck ? enmStatus.InCheckMate : enmStatus.InStaleMate;
		}

		/// <summary>Total material value of the pieces on the board.</summary>
		internal int Material
		{
			get
			{
				int total = 0;
				for (int i = 0; i < m_colPieces.Count; i++)
					total += m_colPieces.Item(i).Value;
				return total;
			}
		}

		#region Thinking

		/// <summary>Starts the search on a background thread.</summary>
		internal void StartThinking()
		{
			m_search = new Search(this, Search.DepthForLevel(Difficulty.Level));
			m_blnIsThinking = true;
			m_thread = new Thread(Think);
			m_thread.IsBackground = true;
			m_thread.Name = "ChessSearch";
			m_thread.Start();
		}

		/// <summary>Stops a running search and waits for its thread; it makes no move.</summary>
		internal void StopThinking()
		{
			Thread thread = m_thread;
			Search search = m_search;
			if (thread == null)
				return;
			lock (game.SyncRoot)
				search.Stop();
			if (thread != Thread.CurrentThread)
				thread.Join();
			m_thread = null;
			m_blnIsThinking = false;
			m_moveCurrent = null;
		}

		/// <summary>Called by the search for each root move it looks at.</summary>
		internal void OnMoveConsidered(Move move)
		{
			m_moveCurrent = move;
			delegatetypePlayerEvent handler = MoveConsidered;
			if (handler != null)
				handler();
		}

		private void Think()
		{
			Search search = m_search;
			delegatetypePlayerEvent beginning = ThinkingBeginning;
			if (beginning != null)
				beginning();
			Move best = search.Run();
			Move made;
			lock (game.SyncRoot)
			{
				if (search.Stopped || best == null)
				{
					m_blnIsThinking = false;
					return;
				}
				m_blnIsThinking = false;
				made = game.MakeAMove(best.Name, best.Piece, best.To);
				Moves chosen = new Moves();
				if (made != null)
					chosen.Add(made);
				RobotMove = chosen;
			}
			delegatetypePlayerEvent done = BlackDone;
			if (made != null && done != null)
				done();
		}

		#endregion
	}
}
