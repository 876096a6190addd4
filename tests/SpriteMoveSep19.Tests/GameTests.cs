/*
 * Drives the shared game through its screen states by writing and reading its private fields by
 * name and by calling its private Update and MouseClicked directly, with each test body run
 * through the fixture's Run. All the tests in the Game collection share one fixture, and so one
 * game. A test that leaves the game elsewhere puts it back before it ends, as the escape and
 * game-over tests do. States are compared as names, taken from gameState's ToString.
 */
using System.Diagnostics;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static SpriteMoveSep19.Tests.GameFixture;

namespace SpriteMoveSep19.Tests
{
    /// <summary>
    /// Game1's states: the menu, leaving, loading, pause and game over.
    /// </summary>
    [Collection("Game")]
    public class GameTests
    {
        readonly GameFixture f;

        public GameTests(GameFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// Reads the private gameState field by name and returns its text, so assertions compare
        /// against names such as Playing or End.
        /// </summary>
        string State()
        {
            return Get<object>(f.Game, "gameState").ToString();
        }

        [Fact]
        public void StartsFullScreenOnTheMenuWithItsContentAndLoopingMusic()
        {
            f.Run(() =>
            {
                // Setting the menu state first keeps this test apart from whatever state earlier
                // tests in the shared game left behind.
                Set(f.Game, "gameState", "StartMenu");
                f.Frame();

                Assert.Equal("StartMenu", State());
                PresentationParameters screen = f.Game.GraphicsDevice.PresentationParameters;
                Assert.True(screen.IsFullScreen);
                Assert.Equal(new Point(1280, 1024), new Point(screen.BackBufferWidth, screen.BackBufferHeight));
                Assert.Equal(300, Get<Texture2D>(f.Game, "startButton").Width);
                Assert.NotNull(TextureManager.BOTTLE_FILL);
                // The menu music is the game's field named instance, and after one frame it must
                // already loop and be playing.
                SoundEffectInstance music = Get<SoundEffectInstance>(f.Game, "instance");
                Assert.True(music.IsLooped);
                Assert.Equal(SoundState.Playing, music.State);
            });
        }

        [Fact]
        public void EscapeAndTheExitButtonCloseTheGame()
        {
            f.Run(() =>
            {
                Set(f.Game, "gameState", "StartMenu");
                PressKeys(Keys.Escape);
                // Update is called directly with a tick from the fixture, so only the key handling
                // for Escape is checked, not a drawn frame.
                Call(f.Game, "Update", f.Tick());
                Assert.True(Get<bool>(f.Game, "_shouldExit"));
                // The flag goes back to false so later tests that share this game do not start
                // with it set.
                Set(f.Game, "_shouldExit", false);

                PressKeys();
                Vector2 exit = Get<Vector2>(f.Game, "exitButtonPosition");
                // The click lands 10 pixels inside the exit button's top-left corner, so it falls
                // on the button.
                Call(f.Game, "MouseClicked", (int)exit.X + 10, (int)exit.Y + 10);
                Assert.True(Get<bool>(f.Game, "_shouldExit"));
                Set(f.Game, "_shouldExit", false);
            });
        }

        [Fact]
        public void StartShowsTheLoadingCircleThenPlaysTheLoadedLevelWithItsMusic()
        {
            f.Run(() =>
            {
                // The value StartLevel returns is kept as loadingFrame and must be above zero,
                // meaning loading was on screen for at least one frame before the two frames that
                // follow.
                int loadingFrame = f.StartLevel();
                f.Frame();
                f.Frame();

                Assert.Equal("Playing", State());
                Assert.True(loadingFrame > 0);
                Scene level = Get<Scene>(f.Game, "levelOne");
                // The level's enemy list must hold one car for each police position the map
                // reports.
                Assert.Equal(MapManager.getEnemyPos().Count, Get<System.Collections.IList>(level, "ListOfEnemies").Count);
                Assert.NotNull(Get<Player>(level, "Player"));
                Assert.Equal(SoundState.Playing, Get<SoundEffectInstance>(level, "MusicEffectInstance").State);
                // Starting the level swaps the music: the level's instance plays and the menu's
                // instance is stopped.
                Assert.Equal(SoundState.Stopped, Get<SoundEffectInstance>(f.Game, "instance").State);
            });
        }

        [Fact]
        public void EHeldThroughLoadingLetsTheLevelsFirstFramesRun()
        {
            f.Run(() =>
            {
                // Held since the menu, E is a fresh press on the level's first frame.
                PressKeys(Keys.E);
                f.StartLevel();
                f.Frame();
                f.Frame();

                Assert.Equal("Playing", State());
                // The E held since the menu must not put the player into a bus on the level's
                // first frames.
                Assert.False(Get<Player>(Get<Scene>(f.Game, "levelOne"), "Player").m_inABus);
            });
        }

        [Fact]
        public void AFrameBetweenTheLoadersLastTwoStepsWaitsForItInsteadOfLoadingAgain()
        {
            f.Run(() =>
            {
                f.StartLevel();
                Scene level = Get<Scene>(f.Game, "levelOne");
                Player player = Get<Player>(level, "Player");
                // The loader has set Playing and clears isLoading a moment later.
                Thread loader = new Thread(() => { Thread.Sleep(200); Set(f.Game, "isLoading", false); });
                // The game is handed this thread as its loader while isLoading is still true, so
                // the next frame finds loading in progress with the level already built.
                Set(f.Game, "backgroundThread", loader);
                Set(f.Game, "isLoading", true);
                loader.Start();
                Stopwatch clock = Stopwatch.StartNew();
                f.Frame();

                // The frame finishes within 2000 ms, and isLoading is clear afterwards although
                // the thread only clears it after 200 ms, so the frame waited for the thread; the
                // same Player afterwards shows the level was not built a second time.
                Assert.InRange(clock.ElapsedMilliseconds, 0, 2000);
                Assert.Same(player, Get<Player>(level, "Player"));
                Assert.False(Get<bool>(f.Game, "isLoading"));
            });
        }

        [Fact]
        public void ThePauseButtonHoldsTheLevelUntilResume()
        {
            f.Run(() =>
            {
                f.StartLevel();
                // The click at (460, 10) must hit the pause button and switch to Paused at once,
                // without a frame in between.
                Call(f.Game, "MouseClicked", 460, 10);
                Assert.Equal("Paused", State());

                Police car = Get<System.Collections.Generic.List<Police>>(Get<Scene>(f.Game, "levelOne"), "ListOfEnemies")[0];
                Vector2 before = car.position;
                f.Frame();
                f.Frame();
                // Two frames later the first police car has not moved, so pausing holds the
                // level's updates.
                Assert.Equal(before, car.position);

                Vector2 resume = Get<Vector2>(f.Game, "resumeButtonPosition");
                Call(f.Game, "MouseClicked", (int)resume.X + 10, (int)resume.Y + 10);
                Assert.Equal("Playing", State());
            });
        }

        [Fact]
        public void LosingTheLastLifeEndsTheGame()
        {
            f.Run(() =>
            {
                // A new scene is first stepped on its own, outside the game, and only then handed
                // to the game to check the switch to End.
                Scene scene = f.NewScene();
                Player player = Get<Player>(scene, "Player");
                player.Lives = 1;
                player.HP.healthAmount = 0;
                f.Step(scene, 1);
                Assert.Equal(0, player.Lives);
                Assert.True(scene.isOver);

                Set(f.Game, "levelOne", scene);
                Set(f.Game, "gameState", "Playing");
                Call(f.Game, "Update", f.Tick());
                Assert.Equal("End", State());

                // A new 10000 by 10000 level and the menu state are put back, so later tests in
                // the shared game do not begin in End with a finished scene.
                Set(f.Game, "levelOne", new Scene(f.Game, 10000, 10000, "Level"));
                Set(f.Game, "gameState", "StartMenu");
            });
        }
    }
}
