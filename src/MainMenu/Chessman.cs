using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Project.MainMenu
{
	/// <summary>
	/// The type of a chessman on the 3D board.
	/// </summary>
	public enum Force
	{
		Pawn,
		Knight,
		Bishop,
		Rook,
		Queen,
		King,
	}

	/// <summary>
	/// One chessman's model on the 3D board.
	/// </summary>
	public class Chessman
	{
		public Model Model;
		public Matrix WorldTransforms;
		public Matrix[] AbsoluteBoneTransforms;
		public Force Force;

		public Chessman()
			: this(Force.Pawn)
		{
		}

		public Chessman(Force force)
		{
			Force = force;
		}
	}

	/// <summary>
	/// One square's model on the 3D board.
	/// </summary>
	public class SquareM
	{
		public Model Model;
		public Matrix WorldTransforms;
		public Matrix[] AbsoluteBoneTransforms;
	}

	/// <summary>
	/// What stands on one square of the 3D board: the chessman's type and its slot in the model
	/// arrays, or nothing.
	/// </summary>
	public class ChessboardSquare
	{
		public Force Force;
		public int ForceI;
		public int ForceJ;

		public ChessboardSquare()
		{
		}

		public ChessboardSquare(bool isWhite, Force force, int i, int j)
		{
			Force = force;
			ForceI = i;
			ForceJ = j;
		}
	}
}
