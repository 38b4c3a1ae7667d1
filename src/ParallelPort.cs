using System.Runtime.InteropServices;

namespace Project
{
	/// <summary>
	/// Writes to the parallel port that drives the board lights, through the inpout32 driver.
	/// </summary>
	public class ParallelPort
	{
		[DllImport("inpout32.dll")]
		private static extern void Out32(short PortAddress, short Data);

		public static void Output(int address, int value)
		{
			Out32((short)address, (short)value);
		}
	}
}
