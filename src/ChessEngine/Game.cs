using System;

// The callers write the class name in lower case.
#pragma warning disable CS8981

namespace Project
{
	/// <summary>
	/// The game: players, the move history and the one way moves are played (MakeAMove).
	/// White is the human; after each White move Black, the robot, searches and replies.
	/// </summary>
	public static class game
	{
		public delegate void delegatetypeGameEvent();

		/// <summary>Raised after every move made through MakeAMove.</summary>
		public static event delegatetypeGameEvent BoardPositionChanged;

		private static Player m_PlayerWhite;
		private static Player m_PlayerBlack;
		private static Player m_PlayerToPlay;
		private static Moves m_MoveHistory = new Moves();
		private static bool m_blnShowThinking = true;
		private static readonly string[] m_strBackRank =
			{ "QueensRook", "QueensKnight", "QueensBishop", "Queen", "King", "KingsBishop", "KingsKnight", "KingsRook" };
		private static readonly Piece.enmName[] m_BackRankNames =
			{ Piece.enmName.Rook, Piece.enmName.Knight, Piece.enmName.Bishop, Piece.enmName.Queen,
			  Piece.enmName.King, Piece.enmName.Bishop, Piece.enmName.Knight, Piece.enmName.Rook };

		/// <summary>Guards the hand-over between a finishing search and New.</summary>
		internal static readonly object SyncRoot = new object();

		static game()
		{
			m_PlayerWhite = new Player(Player.enmColour.White);
			m_PlayerBlack = new Player(Player.enmColour.Black);
			m_PlayerWhite.OtherPlayer = m_PlayerBlack;
			m_PlayerBlack.OtherPlayer = m_PlayerWhite;
			New();
		}

		public static Player PlayerWhite
		{
			get { return m_PlayerWhite; }
		}

		public static Player PlayerBlack
		{
			get { return m_PlayerBlack; }
		}

		public static Player PlayerToPlay
		{
			get { return m_PlayerToPlay; }
		}

		public static Moves MoveHistory
		{
			get { return m_MoveHistory; }
		}

		public static bool ShowThinking
		{
			get { return m_blnShowThinking; }
			set { m_blnShowThinking = value; }
		}

		/// <summary>There is no pondering; does nothing.</summary>
		public static void SuspendPondering()
		{
		}

		/// <summary>There is no pondering; does nothing.</summary>
		public static void ResumePondering()
		{
		}

		/// <summary>
		/// Sets up a fresh game: start position, White to play, empty history. A running search
		/// is stopped first and makes no move. The Player objects (and their event handlers) stay.
		/// </summary>
		public static void New()
		{
			m_PlayerWhite.StopThinking();
			m_PlayerBlack.StopThinking();
			lock (SyncRoot)
			{
				Board.Clear();
				Moves.TrackingPiece.Clear();
				m_MoveHistory = new Moves();
				Player.RobotMove = new Moves();
				History.Clear();
				SetUpPlayer(m_PlayerWhite, 0, 1);
				SetUpPlayer(m_PlayerBlack, 7, 6);
				m_PlayerToPlay = m_PlayerWhite;
			}
		}

		private static void SetUpPlayer(Player player, int backRank, int pawnRank)
		{
			string colour = player.Colour.ToString();
			player.Reset();
			for (int file = 0; file < 8; file++)
			{
				player.AddPiece(m_BackRankNames[file], backRank * 16 + file, colour + m_strBackRank[file]);
				player.AddPiece(Piece.enmName.Pawn, pawnRank * 16 + file, colour + "Pawn" + (file + 1).ToString());
			}
		}

		/// <summary>
		/// Plays the legal move of that piece with that name to that square, or returns null and
		/// does nothing when there is none (or the piece's side is not to play).
		/// </summary>
		public static Move MakeAMove(Move.enmName name, Piece piece, Square to)
		{
			Move move = null;
			lock (SyncRoot)
			{
				if (piece == null || to == null || piece.Player != m_PlayerToPlay || piece.Square == null || m_PlayerToPlay.IsThinking)
					return null;
				Moves moves = new Moves();
				piece.GenerateLegalMoves(moves);
				foreach (Move candidate in moves)
					if (candidate.Name == name && candidate.To == to)
					{
						move = candidate;
						break;
					}
				if (move == null)
					return null;
				Board.Make(move);
				Player enemy = m_PlayerToPlay.OtherPlayer;
				move.EnemyStatus = enemy.GetStatus();
				m_MoveHistory.Add(move);
				m_PlayerToPlay = enemy;
			}
			delegatetypeGameEvent handler = BoardPositionChanged;
			if (handler != null)
				handler();
			if (m_PlayerToPlay == m_PlayerBlack && (move.EnemyStatus == Player.enmStatus.Normal || move.EnemyStatus == Player.enmStatus.InCheck))
				m_PlayerBlack.StartThinking();
			return move;
		}
	}
}
