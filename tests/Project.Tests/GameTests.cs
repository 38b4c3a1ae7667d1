/*
 * Drives the running game through the shared GameHost: menus through key presses on its window,
 * the board through sensor messages, with each result read from the screen stack and from static
 * game state. Every test shares one game and one options file, so each test that changes options
 * saves the defaults again in a finally block. Board messages name a square as rank * 16 + file
 * followed by x, and a leading ~ lifts the piece.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Project.Loaded;
using Project.MainMenu;
using Xunit;

namespace Project.Tests
{
    /// <summary>
    /// The start, the menus, the options and the placing of the pieces, through the running game.
    /// </summary>
    [Collection("Game")]
    public class GameTests
    {
        /// <summary>
        /// The one GameHost of the Game collection, handed in by xUnit and shared by every test
        /// here.
        /// </summary>
        private readonly GameHost host;

        public GameTests(GameHost host)
        {
            this.host = host;
        }

        /// <summary>The options as the Option screen opens, saved for the tests that follow.</summary>
        private void SaveDefaultOptions()
        {
            // The Option screen is built and saved through host.Run, on the game's thread;
            // Difficulty.Load follows so the statics match what was just saved.
            host.Run(() => new Option(null).SaveOptionsData(null, EventArgs.Empty));
            Difficulty.Load();
        }

        [Fact]
        public void StartLoadsEveryContentItem()
        {
            ScreenEffect screens = (ScreenEffect)host.Game.Components[0];
            // Models 0 to 13 are checked, and each must have at least one mesh.
            for (int i = 0; i < 14; i++)
                Assert.NotEmpty(screens.GetModel(i).Meshes);
            Assert.All(new[] { screens.GetSpriteFont, screens.GetFontText }, font => Assert.Contains('\u0639', font.Characters));
            Assert.All(new Texture2D[] { screens.GetShadow, screens.GetBackGround, screens.GetBorder, screens.GetBlank, screens.ErrorTexture, screens.GetPiece(3) }, Assert.NotNull);
            Assert.All(new[] { ScreenEffect.PlaceEffect, ScreenEffect.KillTick, ScreenEffect.CheckMove }, Assert.NotNull);
        }

        [Fact]
        public void MainMenuEnterOnNewGameStartsTheGame()
        {
            host.MainMenu();
            // Down then Up brings the menu back to its first entry, which Return must open as the
            // game.
            host.Key("Down");
            host.Key("Up");
            host.Key("Return");
            Assert.IsType<LodingGame>(GameHost.Top);
            Assert.True(LodingGame.IsActive);
            // The game covers the menu and the background beneath it.
            Assert.All(ScreenEffect.GetScreens().Reverse().Skip(1), screen => Assert.Equal(ScreenState.Hidden, screen.ScreenState));
        }

        [Fact]
        public void OptionsSavedAreWhatTheNextGameUses()
        {
            host.MainMenu();
            // One Down moves to the second entry, which the assertion below expects to open the
            // Option screen.
            host.Key("Down");
            host.Key("Return");
            Assert.IsType<Option>(GameHost.Top);
            host.Key("Return");   // countdown mode
            host.Key("Down");
            host.Key("Return");   // 65 s
            host.Key("Down");
            host.Key("Down");
            host.Key("Down");
            host.Key("Return");   // no lights
            host.Key("Escape");
            Assert.IsType<MainMenuScreen>(GameHost.Top);
            try
            {
                // NewGame opens a new game and places all thirty-two pieces, so the assertions
                // read the options that game was started with.
                host.NewGame();
                Assert.False(Difficulty.LevelMode);
                Assert.Equal(TimeSpan.FromSeconds(65), Difficulty.Timer_Interval);
                Assert.Equal(65, Difficulty.MaxTimer);
                Assert.False(Difficulty.LEDOn);
            }
            finally
            {
                SaveDefaultOptions();
            }
        }

        [Fact]
        public void OptionsThatCannotBeWrittenLeaveTheGameRunning()
        {
            // Swapping the options file for a directory at the same path makes the save fail; the
            // test asks only that Escape still reaches the main menu.
            File.Delete(@"D:\Options.xml");
            Directory.CreateDirectory(@"D:\Options.xml");
            try
            {
                host.MainMenu();
                host.Key("Down");
                host.Key("Return");
                host.Key("Escape");
                Assert.IsType<MainMenuScreen>(GameHost.Top);
            }
            finally
            {
                // The directory goes first, so that the defaults can be written at that path
                // again.
                Directory.Delete(@"D:\Options.xml");
                SaveDefaultOptions();
            }
        }

        [Fact]
        public void CountdownPastTheLimitLosesTheGame()
        {
            host.Run(() =>
            {
                Option option = new Option(null);
                option.TrueLevel(null, EventArgs.Empty);
                option.SaveOptionsData(null, EventArgs.Empty);
            });
            try
            {
                host.NewGame();
                // The clock must pass one second yet still be under five, so it is running from
                // the start; then the wait allows up to 75 seconds for GameOver to reach the top.
                host.FramesUntil(() => Timers.Clock().TotalSeconds > 1);
                Assert.True(Timers.Clock().TotalSeconds < 5);
                host.FramesUntil(() => GameHost.Top is GameOver, 75);
                Assert.True(LodingGame.IsActive);
            }
            finally
            {
                SaveDefaultOptions();
            }
        }

        [Fact]
        public void PlacingTheThirtyTwoPiecesStartsPlay()
        {
            host.MainMenu();
            host.Key("Return");
            // Square 52 is 3 * 16 + 4, outside ranks 0, 1, 6 and 7, so the placing still needs all
            // thirty-two pieces after it.
            host.Board("52x");
            foreach (int rank in new[] { 0, 1, 6, 7 })
                for (int file = 0; file < 8; file++)
                {
                    Assert.True(LodingGame.IsActive);
                    // For example, rank 6, file 3 sends "99x"; the last message, rank 7, file 7,
                    // is "119x".
                    host.Board(rank * 16 + file + "x");
                }
            Assert.False(LodingGame.IsActive);
        }

        [Fact]
        public void EscapeInLevelModePausesAndResumeLetsTheBoardThrough()
        {
            host.NewGame();
            host.Key("Escape");
            Assert.IsType<PauseGame>(GameHost.Top);
            Assert.True(LodingGame.IsActive);
            host.Key("Return");
            Assert.IsType<LodingGame>(GameHost.Top);
            // The piece is lifted from 20, which is 1 * 16 + 4, and set down on 52, which is 3 *
            // 16 + 4; the first move recorded must end on e4.
            host.MoveOnBoard("~20x", "52x");
            Assert.Equal("e4", game.MoveHistory.First().To.Name);
        }
    }
}
