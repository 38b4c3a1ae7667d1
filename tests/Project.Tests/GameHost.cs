using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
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
    /// The real game, started once through its start class on a thread of its own (the graphics
    /// context belongs to one thread); tests hand it work and run its frames there.
    /// </summary>
    public sealed class GameHost : IDisposable
    {
        private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private readonly Thread thread;
        public ChessPlayingRobot Game;

        public GameHost()
        {
            thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            });
            thread.Start();
            Run(() => { Game = new ChessPlayingRobot(); Game.RunOneFrame(); });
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
                done.Wait();
            }
            if (failure != null)
                throw new Exception("on the game's thread", failure);
        }

        public void Frames(int count)
        {
            Run(() => { for (int i = 0; i < count; i++) Game.RunOneFrame(); });
        }

        /// <summary>Runs frames until the condition holds, or fails after the timeout.</summary>
        public void FramesUntil(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Frames(1);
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

        public static GameScreen Top
        {
            get { return ScreenEffect.GetScreens().Last(); }
        }

        /// <summary>
        /// The main menu's New Game, then every piece dropped on its start square.
        /// </summary>
        public void NewGame()
        {
            Run(() =>
            {
                foreach (GameScreen screen in ScreenEffect.GetScreens())
                    screen.ExitScreen();
                ScreenEffect screens = (ScreenEffect)Game.Components[0];
                screens.AddScreen(new LoadBackGround());
                screens.AddScreen(new MainMenuScreen());
                Difficulty.Load();
                game.New();
                screens.AddScreen(new LodingGame((MainMenuScreen)Top));
            });
            foreach (int rank in new[] { 0, 1, 6, 7 })
                for (int file = 0; file < 8; file++)
                    Board(rank * 16 + file + "x");
            Assert.False(LodingGame.ISActive);
        }

        public void Dispose()
        {
            work.CompleteAdding();
            thread.Join();
        }
    }
}
