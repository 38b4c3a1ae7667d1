using System;
using System.IO;
using System.Xml;

namespace Project
{
	/// <summary>
	/// The options that the Option screen saves, read back for the game. Load runs when a new game
	/// starts, so a change takes effect in the next game; with no file the defaults are the Option
	/// screen's own: level mode, level 1, 60 seconds, lights on.
	/// </summary>
	public static class Difficulty
	{
		private static bool levelMode = true;
		private static int level = 1;
		private static int seconds = 60;
		private static string ledAnswer = "Yes";

		static Difficulty()
		{
			Load();
		}

		/// <summary>
		/// Reads the file that Option.SaveOptionsData writes.
		/// </summary>
		public static void Load()
		{
			if (!File.Exists(@"D:\Options.xml"))
				return;
			XmlDocument options = new XmlDocument();
			options.Load(@"D:\Options.xml");
			XmlElement root = options.DocumentElement;
			levelMode = root["LevelOrCustom"].InnerText == "True";
			level = Convert.ToInt32(root["LevelNumber"].InnerText);
			seconds = Convert.ToInt32(root["TimeCounter"].InnerText);
			ledAnswer = root["LEDAnswer"].InnerText;
		}

		/// <summary>
		/// True in level mode: no clocks, and Escape pauses. False in countdown mode.
		/// </summary>
		public static bool LevelMode
		{
			get { return levelMode; }
		}

		/// <summary>
		/// The engine's level, 1 to 16.
		/// </summary>
		public static int Level
		{
			get { return level; }
		}

		public static TimeSpan Timer_Interval
		{
			get { return TimeSpan.FromSeconds(seconds); }
		}

		/// <summary>
		/// The robot's time limit in seconds.
		/// </summary>
		public static int MaxTimer
		{
			get { return seconds; }
		}

		public static bool LEDOn
		{
			get { return ledAnswer == "Yes"; }
		}
	}
}
