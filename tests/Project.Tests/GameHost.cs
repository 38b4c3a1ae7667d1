using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Project.Loaded;
using Project.MainMenu;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Project.Tests
{
    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameHost>
    {
    }

    /// <summary>
    /// The real game, started once through its start class and run on a thread of its own; tests
    /// hand it work, which it does in its next frame, and wait for its frames.
    /// </summary>
    public sealed class GameHost : IDisposable
    {
        private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private readonly Thread thread;
        private int frame;
        public ChessPlayingRobot Game;

        /// <summary>Does the tests' work in the game's own Update and counts the frames.</summary>
        private class Pump : GameComponent
        {
            private readonly GameHost host;

            public Pump(GameHost host) : base(host.Game)
            {
                this.host = host;
            }

            public override void Update(GameTime gameTime)
            {
                Action action;
                while (host.work.TryTake(out action))
                    action();
                Interlocked.Increment(ref host.frame);
            }
        }

        public GameHost()
        {
            thread = new Thread(() =>
            {
                Game = new ChessPlayingRobot();
                Game.Components.Add(new Pump(this));
                Game.Run();
            });
            thread.Start();
            Frames(1);
        }

        public void Run(Action action)
        {
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { failure = e; }
                    done.Set();
                });
                Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "the game stopped");
            }
            if (failure != null)
                throw new Exception("on the game's thread", failure);
        }

        public void Frames(int count)
        {
            int target = frame + count;
            FramesUntil(() => frame >= target);
        }

        /// <summary>Runs frames until the condition, tested in each frame, holds, or fails after the timeout.</summary>
        public void FramesUntil(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            bool holds = false;
            while (!holds)
            {
                Assert.True(DateTime.Now < end, "timed out");
                Run(() => holds = condition());
            }
        }

        /// <summary>Hands the sensor board's messages to the game, one a frame, as Form1 does.</summary>
        public void Board(params string[] messages)
        {
            foreach (string message in messages)
            {
                Run(() => LodingGame.GetKeys(message, true));
                Frames(2);
            }
        }

        /// <summary>A board move and the one second of its animation.</summary>
        public void MoveOnBoard(params string[] messages)
        {
            Board(messages);
            Frames(75);
        }

        /// <summary>Waits for the robot's reply, the count-th move of the game.</summary>
        public void WaitForRobot(int count)
        {
            FramesUntil(() => game.MoveHistory.Count == count && !game.PlayerBlack.IsThinking);
        }

        /// <summary>A human move, the robot's reply, and the arm playing it.</summary>
        public void HumanThenRobot(params string[] messages)
        {
            int count = game.MoveHistory.Count + 2;
            MoveOnBoard(messages);
            WaitForRobot(count);
            ArmPlays();
        }

        /// <summary>The robot arm plays the engine's last move on the board.</summary>
        public void ArmPlays()
        {
            Move move = game.MoveHistory.Last;
            string from = move.From.Ordinal.ToString(), to = move.To.Ordinal.ToString();
            if (move.Name == Move.enmName.CastleKingSide)
            {
                MoveOnBoard("~116x", "118x");
                MoveOnBoard("~119x", "117x");
            }
            else if (move.PieceCaptured != null)
                MoveOnBoard("~" + from + "x", "~" + to + "x", to + "x");
            else
                MoveOnBoard("~" + from + "x", to + "x");
            Assert.True(LoadMain.IsWhiteTurn);
        }

        /// <summary>A key pressed on the game's window, held over a few frames as a person would.</summary>
        public void Key(string key)
        {
            Xdotool("search --pid " + Environment.ProcessId + " windowfocus --sync");
            Frames(3);
            Xdotool("keydown " + key);
            Frames(3);
            Xdotool("keyup " + key);
            Frames(3);
        }

        private static void Xdotool(string arguments)
        {
            using (Process xdotool = Process.Start("xdotool", arguments))
                xdotool.WaitForExit();
        }

        public static GameScreen Top
        {
            get { return ScreenEffect.GetScreens().Last(); }
        }

        /// <summary>The screens as the program starts: the background and the main menu.</summary>
        public void MainMenu()
        {
            Run(() =>
            {
                foreach (GameScreen screen in ScreenEffect.GetScreens())
                    screen.ExitScreen();
                ScreenEffect screens = (ScreenEffect)Game.Components[0];
                screens.AddScreen(new LoadBackGround());
                screens.AddScreen(new MainMenuScreen());
            });
        }

        /// <summary>
        /// The main menu's New Game, then every piece dropped on its start square.
        /// </summary>
        public void NewGame()
        {
            MainMenu();
            Key("Return");
            Assert.IsType<LodingGame>(Top);
            foreach (int rank in new[] { 0, 1, 6, 7 })
                for (int file = 0; file < 8; file++)
                    Board(rank * 16 + file + "x");
            Assert.False(LodingGame.IsActive);
        }

        public void Dispose()
        {
            Run(() => Game.Exit());
            thread.Join();
        }
    }
}
