using System;
using System.Net.Sockets;
using System.Text;

namespace Project
{
	/// <summary>
	/// Sends the robot's move to the robot arm as one datagram. The arm's address comes from the
	/// settings ROBOT_HOST and ROBOT_PORT, by default this machine and port 5000.
	/// </summary>
	public class UDP
	{
		private readonly string host = Environment.GetEnvironmentVariable("ROBOT_HOST") ?? "localhost";
		private readonly int port = Convert.ToInt32(Environment.GetEnvironmentVariable("ROBOT_PORT") ?? "5000");

		/// <summary>
		/// The four codes follow each other in the datagram: from square, to square, move type,
		/// piece, e.g. "695569534949".
		/// </summary>
		public void SendData(string from, string to, string type, string piece)
		{
			byte[] data = Encoding.ASCII.GetBytes(from + to + type + piece);
			using (UdpClient client = new UdpClient())
				client.Send(data, data.Length, host, port);
		}
	}
}
