using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace SpriteMoveSep19.Tests
{
    /// <summary>
    /// One Game1 for the whole run. MonoGame keeps one game to a process, and its OpenGL context
    /// belongs to the thread that made it, so the game lives on a thread of its own and every
    /// test hands its work to that thread through Run.
    /// </summary>
    public class GameFixture : IDisposable
    {
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        readonly Thread thread;
        public Game1 Game;
        TimeSpan clock = TimeSpan.Zero;

        public GameFixture()
        {
            thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                {
                    action();
                }
                Game.Dispose();
            });
            thread.Start();
            Run(() =>
            {
                Game = new Game1();
                Frame();
                // Game.Run shows the window before its loop, and a shown full-screen window gets
                // the whole screen; RunOneFrame leaves it hidden.
                Delegate show = (Delegate)typeof(Game).Assembly.GetType("Sdl+Window").GetField("Show").GetValue(null);
                show.DynamicInvoke(Game.Window.Handle);
                Frame();
            });
        }

        public void Run(Action action)
        {
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { PressKeys(); }
                    done.Set();
                });
                done.Wait();
            }
            error?.Throw();
        }

        public void Dispose()
        {
            work.CompleteAdding();
            thread.Join();
        }

        /// <summary>
        /// One pass of MonoGame's own run loop: SDL's events, a tick, then the work that other
        /// threads queued for this one (the loading thread's textures).
        /// </summary>
        public void Frame()
        {
            PumpEvents();
            Game.RunOneFrame();
            typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        /// <summary>
        /// The next frame's time, 1/60 s on from the last; particles age by the total.
        /// </summary>
        public GameTime Tick(double seconds = 1.0 / 60)
        {
            TimeSpan elapsed = TimeSpan.FromSeconds(seconds);
            clock += elapsed;
            return new GameTime(clock, elapsed);
        }

        internal void Step(Scene scene, int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                scene.Update(Tick());
            }
        }

        /// <summary>
        /// A level built the way Game1.LoadGame builds it.
        /// </summary>
        internal Scene NewScene()
        {
            MapManager.Load();
            Scene scene = new Scene(Game, 10000, 10000, "Level");
            scene.Initalize(Game.GraphicsDevice.Viewport);
            scene.loadContent();
            return scene;
        }

        internal static Player PlayerOf(Scene scene)
        {
            return Get<Player>(scene, "Player");
        }

        internal static List<Police> CarsOf(Scene scene)
        {
            return Get<List<Police>>(scene, "ListOfEnemies");
        }

        /// <summary>
        /// Clicks Start on the menu of a fresh level and runs frames until the loading thread is
        /// done; returns the furthest frame of the loading circle seen meanwhile.
        /// </summary>
        internal int StartLevel()
        {
            Set(Game, "levelOne", new Scene(Game, 10000, 10000, "Level"));
            Set(Game, "gameState", "StartMenu");
            Vector2 start = Get<Vector2>(Game, "startButtonPosition");
            Call(Game, "MouseClicked", (int)start.X + 10, (int)start.Y + 10);
            int loadingFrame = 0;
            DateTime giveUp = DateTime.Now.AddSeconds(30);
            while (Get<object>(Game, "gameState").ToString() == "Loading" && DateTime.Now < giveUp)
            {
                Frame();
                loadingFrame = Math.Max(loadingFrame, Get<Animation>(Game, "loadingScreenAnimation").FrameIndex);
            }
            Get<Thread>(Game, "backgroundThread").Join();
            return loadingFrame;
        }

        /// <summary>
        /// Holds these keys down until the next call; MonoGame's internal Keyboard.SetKeys.
        /// </summary>
        public static void PressKeys(params Keys[] keys)
        {
            typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new List<Keys>(keys) });
        }

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libXtst.so.6")] static extern int XTestFakeButtonEvent(IntPtr display, uint button, int isPress, UIntPtr delay);
        [DllImport("libX11.so.6")] static extern int XSync(IntPtr display, int discard);
        static IntPtr display;

        /// <summary>
        /// Presses or releases the real left button on the X server, then lets SDL see it.
        /// </summary>
        public void LeftButton(bool pressed)
        {
            if (display == IntPtr.Zero) display = XOpenDisplay(IntPtr.Zero);
            XTestFakeButtonEvent(display, 1, pressed ? 1 : 0, UIntPtr.Zero);
            XSync(display, 0);
            PumpEvents();
        }

        void PumpEvents()
        {
            object platform = Get<object>(Game, "Platform");
            platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(platform, null);
        }

        static FieldInfo Field(Type type, string name)
        {
            FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            return field ?? Field(type.BaseType, name);
        }

        /// <summary>
        /// Reads a private field; the game's access modifiers stay as they are.
        /// </summary>
        public static T Get<T>(object owner, string name)
        {
            return (T)Field(owner.GetType(), name).GetValue(owner);
        }

        public static void Set(object owner, string name, object value)
        {
            FieldInfo field = Field(owner.GetType(), name);
            field.SetValue(owner, value is string s && field.FieldType.IsEnum ? Enum.Parse(field.FieldType, s) : value);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, args);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
