using System;
using System.Collections.Generic;

namespace Project
{
	/// <summary>
	/// Keeps track of what the physical board shows that the engine's position does not. Each
	/// lift it records must be undone by a drop on the same square, each drop by a lift from it;
	/// cheat_mode is off until nothing is left to undo.
	/// </summary>
	public class Cheating
	{
		/// <summary>
		/// The board's messages still to be undone, without their closing character: "~20", "52".
		/// </summary>
		private List<string> changes = new List<string>();
		private bool mode = true;

		/// <summary>
		/// Whether the last message was taken as part of a legal move; each instance has its own.
		/// </summary>
		public bool NewChange = true;

		/// <summary>
		/// The Name text ("Pawn", "Rook", ...) of the engine's piece on the last reported square
		/// that held one.
		/// </summary>
		public static string PieceName;

		/// <summary>
		/// True while the board agrees with the engine.
		/// </summary>
		public bool cheat_mode
		{
			get { return mode; }
		}

		/// <summary>
		/// Takes one message in the board's own form ("~20x" or "52x"). With flag true it is
		/// recorded, or crosses off the recorded message that it undoes; with flag false only the
		/// piece on its square is noted.
		/// </summary>
		public void cheat(string key, bool flag)
		{
			string message = key.Substring(0, key.Length - 1);
			bool lift = message[0] == '~';
			Square square = Board.GetSquare(Convert.ToInt16(lift ? message.Substring(1) : message));
			if (square != null && square.Piece != null)
				PieceName = square.Piece.Name.ToString();
			if (!flag)
				return;
			string undone = lift ? message.Substring(1) : "~" + message;
			if (!changes.Remove(undone))
				changes.Add(message);
			mode = changes.Count == 0;
		}
	}
}
