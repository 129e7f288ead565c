#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
#endregion

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// The screen manager is a component which manages one or more GameScreen instances. It
    /// keeps a stack of screens, calls their Update and Draw methods at the appropriate times,
    /// and routes input to the topmost active screen. It also holds what every screen shares:
    /// the fonts, textures, models and sounds, and the player's profile.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        #region Fields

        List<GameScreen> screens = new List<GameScreen>();
        List<GameScreen> screensToUpdate = new List<GameScreen>();

        InputState input = new InputState();

        bool isInitialized;

        public enum SceneState
        {
            Normal,
        }
        public SceneState sceneState = SceneState.Normal;

        public Profile Profile = new Profile();

        public bool IsDebug = false;
        public bool ShowPreformanceInfo = false;

        /// <summary>
        /// Laser wall pillars register themselves here when drawn; every level clears it on load.
        /// </summary>
        public List<LaserWallPillar> List_LWP = new List<LaserWallPillar>();

        #endregion

        #region Content

        public SpriteBatch SpriteBatch { get; private set; }
        public SpriteFont Font;
        public SpriteFont SmallFont;
        public SpriteFont tinyFont;
        public SpriteFont TinyFont { get { return tinyFont; } }

        public Texture2D blankTexture;
        public Texture2D LogoTexture, TimeBack;
        public Texture2D Texture_Reticule_Inner, Texture_Reticule_Outter;
        public Texture2D Texture_Slider, Texture_SliderBorder;
        public Texture2D Texture_CheckBox_True, Texture_CheckBox_False;
        public Texture2D Texture_OnScreenMsg_MesageBack, Texture_OnScreenMsg_Rotator;
        public Texture2D Texture_LOGO_Company, Texture_LOGO_Music, Texture_QRCODE_Company, Texture_QRCODE_Music;

        public Model Model_Lightning, Model_StasisHit, Model_Exit, Model_Exittwo;
        public Model Model_BlankModel, Model_BlankModel_Highlight;
        public Model Model_Pillar_White, Model_Pillar_Grey, Model_Pillar_Orange, Model_Pillar_Red, Model_Pillar_Blue, Model_Pillar_Green;
        public Model Model_Particle_Eball, Model_Particle_Eball_Halo;
        public Model Model_Particle_Stasis, Model_Particle_Stasis_Halo;
        public Model Model_Particle_Singularity, Model_Particle_Singularity_Halo;

        public Song Song_MenuLoop, Song_Chapter1, Song_Chapter2, Song_Chapter3, Song_Chapter4, Song_Final;

        public SoundEffect SoundEffect_MenuConfirm, SoundEffect_MenuSound1, SoundEffect_MenuError;
        public SoundEffect SoundEffect_Equip1, SoundEffect_Equip2;
        public SoundEffect SoundEffect_EBall_Hit1, SoundEffect_EBall_Hit2, SoundEffect_EBall_Hit3;

        #endregion

        #region Initialization

        public ScreenManager(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            isInitialized = true;
        }

        /// <summary>
        /// Loads the shared content from the game's ContentManager, so it stays loaded for the
        /// whole run, then lets each screen already added load its own.
        /// </summary>
        protected override void LoadContent()
        {
            ContentManager content = Game.Content;

            SpriteBatch = new SpriteBatch(GraphicsDevice);
            Font = content.Load<SpriteFont>("Fonts/Font");
            SmallFont = content.Load<SpriteFont>("Fonts/SmallFont");
            tinyFont = content.Load<SpriteFont>("Fonts/TinyFont");

            blankTexture = new Texture2D(GraphicsDevice, 1, 1);
            blankTexture.SetData(new[] { Color.White });

            LogoTexture = content.Load<Texture2D>("Images/Logo");
            TimeBack = content.Load<Texture2D>("Images/TimeBack");
            Texture_Reticule_Inner = content.Load<Texture2D>("Images/Reticule_Inner");
            Texture_Reticule_Outter = content.Load<Texture2D>("Images/Reticule_Outter");
            Texture_Slider = content.Load<Texture2D>("MenuImgs/Slider");
            Texture_SliderBorder = content.Load<Texture2D>("MenuImgs/SliderBorder");
            Texture_CheckBox_True = content.Load<Texture2D>("MenuImgs/CheckBox_True");
            Texture_CheckBox_False = content.Load<Texture2D>("MenuImgs/CheckBox_False");
            Texture_OnScreenMsg_MesageBack = content.Load<Texture2D>("Images/OnScreenMsg_MesageBack");
            Texture_OnScreenMsg_Rotator = content.Load<Texture2D>("Images/OnScreenMsg_Rotator");
            Texture_LOGO_Company = content.Load<Texture2D>("Images/LOGO_Company");
            Texture_LOGO_Music = content.Load<Texture2D>("Images/LOGO_Music");
            Texture_QRCODE_Company = content.Load<Texture2D>("Images/QRCODE_Company");
            Texture_QRCODE_Music = content.Load<Texture2D>("Images/QRCODE_Music");

            Model_Lightning = content.Load<Model>("Models/Lightning");
            Model_StasisHit = content.Load<Model>("Models/StasisHit");
            Model_Exit = content.Load<Model>("Models/Exit");
            Model_Exittwo = content.Load<Model>("Models/Exittwo");
            Model_BlankModel = content.Load<Model>("Models/BlankModel");
            Model_BlankModel_Highlight = content.Load<Model>("Models/BlankModel_Highlight");
            Model_Pillar_White = content.Load<Model>("Models/Pillar_White");
            Model_Pillar_Grey = content.Load<Model>("Models/Pillar_Grey");
            Model_Pillar_Orange = content.Load<Model>("Models/Pillar_Orange");
            Model_Pillar_Red = content.Load<Model>("Models/Pillar_Red");
            Model_Pillar_Blue = content.Load<Model>("Models/Pillar_Blue");
            Model_Pillar_Green = content.Load<Model>("Models/Pillar_Green");
            Model_Particle_Eball = content.Load<Model>("Models/Particle_Eball");
            Model_Particle_Eball_Halo = content.Load<Model>("Models/Particle_Eball_Halo");
            Model_Particle_Stasis = content.Load<Model>("Models/Particle_Stasis");
            Model_Particle_Stasis_Halo = content.Load<Model>("Models/Particle_Stasis_Halo");
            Model_Particle_Singularity = content.Load<Model>("Models/Particle_Singularity");
            Model_Particle_Singularity_Halo = content.Load<Model>("Models/Particle_Singularity_Halo");

            Song_MenuLoop = content.Load<Song>("Music/MenuLoop");
            Song_Chapter1 = content.Load<Song>("Music/Chapter1");
            Song_Chapter2 = content.Load<Song>("Music/Chapter2");
            Song_Chapter3 = content.Load<Song>("Music/Chapter3");
            Song_Chapter4 = content.Load<Song>("Music/Chapter4");
            Song_Final = content.Load<Song>("Music/Final");

            SoundEffect_MenuConfirm = content.Load<SoundEffect>("SoundEffects/Menu/MenuConfirm");
            SoundEffect_MenuSound1 = content.Load<SoundEffect>("SoundEffects/Menu/MenuSound1");
            SoundEffect_MenuError = content.Load<SoundEffect>("SoundEffects/Menu/MenuError");
            SoundEffect_Equip1 = content.Load<SoundEffect>("SoundEffects/Weapons/Equip1");
            SoundEffect_Equip2 = content.Load<SoundEffect>("SoundEffects/Weapons/Equip2");
            SoundEffect_EBall_Hit1 = content.Load<SoundEffect>("SoundEffects/Weapons/EBall/EBall_Hit1");
            SoundEffect_EBall_Hit2 = content.Load<SoundEffect>("SoundEffects/Weapons/EBall/EBall_Hit2");
            SoundEffect_EBall_Hit3 = content.Load<SoundEffect>("SoundEffects/Weapons/EBall/EBall_Hit3");

            // Tell each of the screens to load their content.
            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
            }
        }

        protected override void UnloadContent()
        {
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Lets each screen run its logic. Only the topmost active screen gets the input, and
        /// each screen below a full screen is told it is covered.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            input.Update();

            // Make a copy of the master screen list, to avoid confusion if
            // the process of updating one screen adds or removes others.
            screensToUpdate.Clear();
            screensToUpdate.AddRange(screens);

            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            while (screensToUpdate.Count > 0)
            {
                // Pop the topmost screen off the waiting list.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];
                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    // The first active screen we come across gets the input.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);

                        otherScreenHasFocus = true;
                    }

                    // A screen that is not a popup covers the screens beneath it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens)
            {
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }
        }

        #endregion

        #region Public Methods

        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                screen.LoadContent();
            }

            screens.Add(screen);
        }

        /// <summary>
        /// Removes a screen at once. GameScreen.ExitScreen is usually better, since it lets the
        /// screen transition off first.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            if (isInitialized)
            {
                screen.UnloadContent();
            }

            screens.Remove(screen);
            screensToUpdate.Remove(screen);
        }

        /// <summary>
        /// A copy of the screens, so screens can be added or removed while it is read.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }

        /// <summary>
        /// Draws a translucent black fullscreen sprite, used for fading screens in and out and
        /// for darkening the background behind popups.
        /// </summary>
        public void FadeBackBufferToBlack(float alpha)
        {
            Viewport viewport = GraphicsDevice.Viewport;

            SpriteBatch.Begin();
            SpriteBatch.Draw(blankTexture, new Rectangle(0, 0, viewport.Width, viewport.Height), Color.Black * alpha);
            SpriteBatch.End();
        }

        /// <summary>
        /// A level time as minutes:seconds:hundredths, the form the level lists dash out for
        /// locked levels ("--:--:--").
        /// </summary>
        public string ProcessTimeSpan(TimeSpan timeSpan)
        {
            return string.Format("{0:00}:{1:00}:{2:00}", (int)timeSpan.TotalMinutes, timeSpan.Seconds, timeSpan.Milliseconds / 10);
        }

        #endregion
    }
}
