using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using EasyStorage;
using GRID_XNA_INDIE;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GRID_XNA_INDIE.Tests
{
    /// <summary>
    /// Runs the real game (Game1, its ScreenManager and screens) in its own loop and plays a
    /// script against it from inside that loop. A script yields an int to wait that many frames,
    /// a Func&lt;bool&gt; to wait until it holds, or another script to run in turn. Keys and a
    /// gamepad are fed to SDL, the library MonoGame reads its input from, so input reaches the
    /// screens through InputState as a player's would.
    /// </summary>
    public sealed class GameRun : GameComponent
    {
        public readonly Game1 Game1;
        public readonly string SaveFolder;
        readonly Stack<IEnumerator> scripts = new Stack<IEnumerator>();
        Func<bool> waitUntil;
        int waitFrames, waitedFrames;
        Exception failure;
        IntPtr pad = IntPtr.Zero;

        static readonly List<Tuple<double, bool>> initialLevels =
            LevelStats.LevelValues.Select(v => Tuple.Create(v.Double_LevelTimeInMilliSeconds, v.Bool_OpenToPlay)).ToList();

        /// <summary>
        /// SDL unloads the GL libraries when a game ends, while MonoGame keeps the GL entry
        /// points it looked up for the first game; held open here, the libraries stay where
        /// those entry points lead for every game the tests run.
        /// </summary>
        static GameRun()
        {
            foreach (string library in new[] { "libGLdispatch.so.0", "libGL.so.1", "libGLX.so.0", "libEGL.so.1", "libOpenGL.so.0" })
                NativeLibrary.TryLoad(library, out _);
        }

        GameRun(Game1 game, Func<GameRun, IEnumerable> script) : base(game)
        {
            Game1 = game;
            UpdateOrder = -1;
            SaveFolder = Path.Combine(Path.GetTempPath(), "grid-tests-" + Guid.NewGuid().ToString("N"));
            EasyStorageSettings.SaveFolder = SaveFolder;
            scripts.Push(script(this).GetEnumerator());
        }

        /// <summary>
        /// Starts the game with every level back at its first state and a new save folder, and
        /// returns once the script has ended (or failed) and the game has closed.
        /// </summary>
        public static GameRun Play(Func<GameRun, IEnumerable> script, bool trial = true)
        {
            for (int i = 0; i < initialLevels.Count; i++)
            {
                LevelStats.LevelValues[i].Double_LevelTimeInMilliSeconds = initialLevels[i].Item1;
                LevelStats.LevelValues[i].Bool_OpenToPlay = initialLevels[i].Item2;
            }
            Guide.SetTrialModeForTest(trial);
            Global.SaveDevice = null;

            var game = new Game1();
            var run = new GameRun(game, script);
            game.Components.Add(run);
            try
            {
                game.Run();
            }
            finally
            {
                run.DetachPad();
                game.Dispose();
                // MonoGame deletes a disposed game's GL context in the next frame of the loop,
                // which is the next game's first; by then SDL has been shut down and started
                // again, and the next context may have the same handle, which SDL would take
                // for its current one and unset. With SDL shut down, this only forgets it.
                typeof(GraphicsDevice).GetMethod("DisposeContexts", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                Guide.SetTrialModeForTest(true);
            }
            if (run.failure != null)
                throw new Exception("The script failed", run.failure);
            return run;
        }

        public ScreenManager Screens { get { return Game1.ScreenManager; } }

        public GameScreen Top { get { return Screens.GetScreens().Last(); } }

        public T Find<T>() where T : GameScreen
        {
            return Screens.GetScreens().OfType<T>().LastOrDefault();
        }

        public override void Update(GameTime gameTime)
        {
            try
            {
                if (waitUntil != null)
                {
                    if (++waitedFrames > 3000)
                        throw new TimeoutException("Still waiting after 3000 frames; top screen: " + Top.GetType().Name);
                    if (!waitUntil())
                        return;
                    waitUntil = null;
                }
                if (waitFrames > 0)
                {
                    waitFrames--;
                    return;
                }
                while (scripts.Count > 0)
                {
                    IEnumerator current = scripts.Peek();
                    if (!current.MoveNext())
                    {
                        scripts.Pop();
                        continue;
                    }
                    if (current.Current is int)
                    {
                        waitFrames = (int)current.Current - 1;
                        return;
                    }
                    if (current.Current is Func<bool>)
                    {
                        waitUntil = (Func<bool>)current.Current;
                        waitedFrames = 0;
                        return;
                    }
                    scripts.Push(((IEnumerable)current.Current).GetEnumerator());
                }
                Game.Exit();
            }
            catch (Exception e)
            {
                failure = e;
                Game.Exit();
            }
        }

        #region Input

        /// <summary>
        /// SDL hands input to MonoGame once a frame is drawn, and several updates may run per
        /// draw, so a press waits until the game sees it down, and then up again.
        /// </summary>
        public IEnumerable Tap(Keys key)
        {
            Key(key, true);
            yield return Until(() => Keyboard.GetState().IsKeyDown(key));
            Key(key, false);
            yield return Until(() => Keyboard.GetState().IsKeyUp(key));
        }

        public IEnumerable Press(Buttons button)
        {
            PadButton(button, true);
            yield return Until(() => GamePad.GetState(PlayerIndex.One).IsButtonDown(button));
            PadButton(button, false);
            yield return Until(() => GamePad.GetState(PlayerIndex.One).IsButtonUp(button));
        }

        /// <summary>
        /// Pulls the right trigger all the way and lets it go.
        /// </summary>
        public IEnumerable PullRightTrigger()
        {
            PadAxis(5, 1);
            yield return Until(() => GamePad.GetState(PlayerIndex.One).Triggers.Right > 0.5f);
            PadAxis(5, 0);
            yield return Until(() => GamePad.GetState(PlayerIndex.One).Triggers.Right < 0.5f);
        }

        /// <summary>
        /// Loads screens the way the game does, through the loading screen, and waits until the
        /// first of them is up.
        /// </summary>
        public IEnumerable Load(params GameScreen[] screens)
        {
            LoadingScreen.Load(Screens, true, PlayerIndex.One, screens);
            yield return Until(() => screens[0].ScreenState == ScreenState.Active && Find<LoadingScreen>() == null);
        }

        public IEnumerable UntilTop<T>() where T : GameScreen
        {
            yield return Until(() => Top is T && Top.ScreenState == ScreenState.Active);
        }

        /// <summary>
        /// From the company splash through the title and press-start screens to the main menu.
        /// </summary>
        public IEnumerable ToMainMenu()
        {
            // Select skips each splash; "press A" then prompts for the save device.
            yield return UntilTop<CompanySplashScreen>();
            yield return Tap(Keys.Enter);
            yield return UntilTop<SplashScreen>();
            yield return Tap(Keys.Enter);
            yield return UntilTop<PressStartScreen>();
            yield return Tap(Keys.Enter);
            yield return UntilTop<MainMenuScreen>();
        }

        public static Func<bool> Until(Func<bool> condition)
        {
            return condition;
        }

        // The keycodes SDL sends for the keys the game reads.
        static readonly Dictionary<Keys, int> keycodes = new Dictionary<Keys, int>
        {
            { Keys.Enter, 13 }, { Keys.Escape, 27 }, { Keys.Space, 32 }, { Keys.Q, 'q' }, { Keys.E, 'e' },
            { Keys.W, 'w' }, { Keys.A, 'a' }, { Keys.S, 's' }, { Keys.D, 'd' },
            { Keys.Right, 0x4000004F }, { Keys.Left, 0x40000050 }, { Keys.Down, 0x40000051 }, { Keys.Up, 0x40000052 },
        };

        public void Key(Keys key, bool down)
        {
            byte[] ev = new byte[56];
            BitConverter.GetBytes(down ? 0x300 : 0x301).CopyTo(ev, 0);
            ev[12] = (byte)(down ? 1 : 0);
            BitConverter.GetBytes(keycodes[key]).CopyTo(ev, 20);
            Sdl<PushEvent>("SDL_PushEvent")(ev);
        }

        /// <summary>
        /// Plugs in an SDL virtual game controller, which MonoGame takes as player one's pad.
        /// </summary>
        public IEnumerable PlugInPad()
        {
            int index = Sdl<AttachVirtual>("SDL_JoystickAttachVirtual")(1, 6, 15, 0);
            pad = Sdl<JoystickOpen>("SDL_JoystickOpen")(index);
            yield return Until(() => GamePad.GetState(PlayerIndex.One).IsConnected);
        }

        void DetachPad()
        {
            if (pad != IntPtr.Zero)
                Sdl<DetachVirtual>("SDL_JoystickDetachVirtual")(Sdl<JoystickInstanceId>("SDL_JoystickInstanceID")(pad));
            pad = IntPtr.Zero;
        }

        // Virtual controller layout: buttons a, b, x, y, back, guide, start, left stick, right
        // stick, left shoulder, right shoulder; axes left x, left y, right x, right y, left
        // trigger, right trigger.
        static readonly Dictionary<Buttons, int> buttonIndex = new Dictionary<Buttons, int>
        {
            { Buttons.A, 0 }, { Buttons.B, 1 }, { Buttons.Start, 6 }, { Buttons.LeftShoulder, 9 }, { Buttons.RightShoulder, 10 },
        };

        public void PadButton(Buttons button, bool down)
        {
            Sdl<SetButton>("SDL_JoystickSetVirtualButton")(pad, buttonIndex[button], (byte)(down ? 1 : 0));
        }

        /// <summary>
        /// Sets the left stick (0), right stick (2) or, with y unused, a trigger (4 left, 5 right);
        /// values from -1 to 1, y up as in XNA.
        /// </summary>
        public void PadAxis(int axis, float x, float y = 0)
        {
            var set = Sdl<SetAxis>("SDL_JoystickSetVirtualAxis");
            if (axis >= 4)
            {
                set(pad, axis, (short)(x * 65535 - 32768));
                return;
            }
            set(pad, axis, (short)(x * 32767));
            set(pad, axis + 1, (short)(-y * 32767));
        }

        delegate int PushEvent(byte[] ev);
        delegate int AttachVirtual(int type, int axes, int buttons, int hats);
        delegate IntPtr JoystickOpen(int index);
        delegate int JoystickInstanceId(IntPtr joystick);
        delegate int DetachVirtual(int index);
        delegate int SetButton(IntPtr joystick, int button, byte value);
        delegate int SetAxis(IntPtr joystick, int axis, short value);

        /// <summary>
        /// A function of the SDL library that MonoGame loaded, so both share one SDL.
        /// </summary>
        static T Sdl<T>(string name) where T : Delegate
        {
            var library = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null);
            return Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(library, name));
        }

        #endregion
    }
}
