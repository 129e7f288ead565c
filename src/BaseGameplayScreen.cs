/*
 * Runs one level of a first-person pillar puzzle: it loads models and sounds, moves the player,
 * weapons, particles and pillars each frame, and draws the scene under a sprite HUD. LoadContent
 * builds the opening cubes, wall slits, trigger boxes, HUD layout and best time. The pillar grids
 * are public fields that must be allocated and filled before Update indexes them; AddRedPillar and
 * AddBluePillar fill the floor grid. While active, Update fires particles and tests them against
 * the surface grids. It then gathers pillars around the player, corrects the player's position,
 * and applies jump, gravity and Player.ResolveForces, in that order; Draw only reads what Update
 * left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;




namespace GRID_XNA_INDIE
{
    /// <summary>
    /// A GameScreen whose simulation runs only while IsActive. The end-of-frame bookkeeping (stored
    /// input states, previous position, particle cap) runs on every Update call, active or not.
    /// </summary>
    public class BaseGameplayScreen : GameScreen
    {
        #region Fields

        #region World
        /// <summary>
        /// Copied from mouseState at the start of each active Update, so a left click fires only on
        /// the frame the button goes down.
        /// </summary>
        public MouseState previousmouseState = new MouseState();
        
        /// <summary>
        /// Added to EntranceHeight and ExitHeight to give the walkway heights that Update clamps
        /// the player onto.
        /// </summary>
        public float floorHeight = 0;

        /// <summary>
        /// Forced on in LoadContent for levels 4 and 15. Update and Draw handle a cap only when
        /// both this flag and the matching level number hold.
        /// </summary>
        public bool showCap = false; // flags if cap needs to be shown for a boss level


        /// <summary>
        /// LoadContent creates it only when it is still null, so a manager assigned beforehand is
        /// reused. UnloadContent unloads everything loaded through it.
        /// </summary>
        public ContentManager content;



        public string GameTitle = "level x : insert witty title here";


        /// <summary>
        /// Used for the opening floating cubes. LoadContent swaps their effects for clones of the
        /// cartoon effect.
        /// </summary>
        public Model Model_WhiteCube;
        public Model Model_OrangeCube;
        public Model Model_GrayCube;


        /// <summary>
        /// Starts at 1 and is pulled toward 0 once the opening reaches scene 2. It scales the
        /// opacity of the black title bars and of the level name.
        /// </summary>
        public float gameTitleAlpha = 1;
        /// <summary>
        /// Set to 1 on every weapon switch and pulled toward 0 each active frame. It fades the
        /// weapon name and brightens the weapon icon.
        /// </summary>
        public float weaponSelectAlpha = 0;
        /// <summary>
        /// Index into LevelStats.LevelValues for the name and the best time. Values 4, 15, 24, 25
        /// and 26 also switch on caps, move the start point, draw the final cube or hide the timer.
        /// </summary>
        public int levelNumber = 0;

        /// <summary>
        /// Set only by FinalString.
        /// </summary>
        public bool isDone = false;

        /// <summary>
        /// Replaced with the results heading by FinalString.
        /// </summary>
        public string titleBlock = "<TITLE BLOCL>";
        /// <summary>
        /// Rebuilt by FinalString with the level name, time and best time.
        /// </summary>
        public string message = "<MSG>";
        


        /// <summary>
        /// Holds the 25 cubes built in LoadContent. Each active frame updates them and resets any
        /// cube whose X passes bLength + 20.
        /// </summary>
        private List<FloatingCube> List_OpeningCube = new List<FloatingCube>();
        /// <summary>
        /// Holds the six slits built in LoadContent; they are updated and drawn each frame.
        /// </summary>
        private List<EnviroSlit> List_EnviroSlits = new List<EnviroSlit>();
        /// <summary>
        /// PillarHit appends one animation per electric-ball or stasis hit. Update advances each
        /// one and Draw draws each one.
        /// </summary>
        private List<PillarHitAnim> List_PillarHits = new List<PillarHitAnim>();

        /// <summary>
        /// Written by HandleInput. Update compares it with lastKeyboardState so key actions fire
        /// once per press.
        /// </summary>
        KeyboardState keyboardState;
        /// <summary>
        /// Copied from keyboardState at the end of every Update and on the player's first run.
        /// </summary>
        KeyboardState lastKeyboardState;

        /// <summary>
        /// Written by HandleInput for the controlling player.
        /// </summary>
        GamePadState gamePadState;
        /// <summary>
        /// Copied at the end of every Update, so shoulder, trigger and A-button tests see the press
        /// edge only.
        /// </summary>
        GamePadState previousGamePadState;

        #region Player
        /// <summary>
        /// Created in the constructor so its fields, such as startingPoint, can be set during
        /// LoadContent.
        /// </summary>
        public Player Player;

        /// <summary>
        /// Written on the first run and at the end of every Update.
        /// </summary>
        private Vector3 previousPlayerPosition;
        #endregion Player

        /// <summary>
        /// Whether the player was grounded at the end of this frame's collision pass; the jump
        /// window is measured from it.
        /// </summary>
        bool CanJumpStatus = false;
        /// <summary>
        /// Grounded state from the previous frame. A true-to-false change resets the jump window as
        /// the player walks off an edge.
        /// </summary>
        bool Previous_CanJumpStatus = false;

        /// <summary>
        /// Counts frames since the player was last grounded. Keyboard jumps need it below 15 and
        /// gamepad jumps below 5; a jump sets it to 100, which blocks a second jump until landing
        /// resets it.
        /// </summary>
        int canJumpLagCounter = 0;
        /// <summary>
        /// Frames since the last green-pillar bounce, capped at 20. A new bounce needs it above 19,
        /// so bounces are at least 20 frames apart.
        /// </summary>
        private float canJumpCount = 20f;


        #region wEAPONS
        /// <summary>
        /// Polled straight from Mouse.GetState in Update rather than taken from InputState.
        /// </summary>
        public MouseState mouseState;
        /// <summary>
        /// The integer values are used directly for wrap-around cycling against MaxWeapon and as
        /// rotation targets for the reticle.
        /// </summary>
        public enum Weapons
        {
            electronBall = 0,
            stasis = 1,
            singularity = 2
        }
        private float speedToMove = 0.15f;
        private float accelDueTOGravity = -0.1f;

        private Model GunMOdel;
        /// <summary>
        /// Rebuilt each active frame from camera pitch and yaw, then moved to the camera position.
        /// </summary>
        private Matrix GunMatrix = Matrix.Identity;
        public Model Model_StasisCap;
        public Model Model_SingCap;
        /// <summary>
        /// Rebuilt each frame on level 4 while showCap is set, and drawn there.
        /// </summary>
        public Matrix Matrix_StasisCap;
        /// <summary>
        /// Rebuilt each frame on level 15 while showCap is set, and drawn there.
        /// </summary>
        public Matrix Matrix_SingCap;
        /// <summary>
        /// Drawn only on level 26, with whatever transform has been assigned.
        /// </summary>
        public Matrix Matrix_FinalCube = Matrix.Identity;

        public Model Model_FinalCube;

        /// <summary>
        /// The drawn reticle tint, pulled each frame toward Color_Reticule_WhatItShouldBe.
        /// </summary>
        Color Color_Reticule = Color.Black;
        /// <summary>
        /// Target tint chosen from the current weapon: sky blue, dark orange or deep pink.
        /// </summary>
        Color Color_Reticule_WhatItShouldBe = Color.Blue;
        /// <summary>
        /// Pulled toward the weapon index times 2.3 radians; drawn with a positive rotation.
        /// </summary>
        float innerRetRot = 0;
        /// <summary>
        /// Pulled toward the weapon index in radians; drawn negated, so the outer ring turns the
        /// other way.
        /// </summary>
        float outterRetRot = 0;

        /// <summary>
        /// Highest weapon index reachable by cycling. Q wraps from 0 up to it and E wraps past it
        /// back to 0; with a value of 1, only the electric ball and stasis can be chosen.
        /// </summary>
        public int MaxWeapon = 2;



        /// <summary>
        /// Icon drawn bottom right for the electric ball; Draw also falls back to it for any other
        /// weapon value.
        /// </summary>
        private Texture2D Texture_WPSLCT_Eball;
        private Texture2D Texture_WPSLCT_Stasis;
        private Texture2D Texture_WPSLCT_Singularity;
        /// <summary>
        /// Derived each active frame from gameTimeMillisecs, so paused or inactive time is not
        /// counted.
        /// </summary>
        public TimeSpan LevelCompletionTime = new TimeSpan();
        /// <summary>
        /// Loaded from LevelStats in LoadContent. FinalString compares against it but does not
        /// update it.
        /// </summary>
        public TimeSpan BestLevelCompletionTime = new TimeSpan();

        #endregion wEAPONS

        // Camera and effects
        public Camera Camera;
        #endregion World
        public bool isSceneSettingUpDone = true;

        #region SOUND_EFFECTS

        /// <summary>
        /// One of three fire sounds chosen at random per electric-ball shot.
        /// </summary>
        public SoundEffect SndEffct_EBallFire1;
        public SoundEffect SndEffct_EBallFire2;
        public SoundEffect SndEffct_EBallFire3;

        /// <summary>
        /// Loaded here, though PillarHit plays the ScreenManager hit sounds instead.
        /// </summary>
        public SoundEffect SndEffct_EBallHit;

        /// <summary>
        /// One of three fire sounds chosen at random per stasis shot.
        /// </summary>
        public SoundEffect SndEffct_StasisFire1;
        public SoundEffect SndEffct_StasisFire2;
        public SoundEffect SndEffct_StasisFire3;

        /// <summary>
        /// One of three fire sounds chosen at random per singularity shot.
        /// </summary>
        public SoundEffect SndEffct_SingularityFire1;
        public SoundEffect SndEffct_SingularityFire2;
        public SoundEffect SndEffct_SingularityFire3;

        #endregion SOUND_EFFECT

        #region Pillar_Models

        /// <summary>
        /// Each pillar model below is loaded in LoadContent and converted to the cartoon effect.
        /// AddRedPillar and AddBluePillar build pillars from the white, gray, red and blue models.
        /// </summary>
        public Model Model_WhitePillar;
        public Model Model_GrayPillar;
        public Model Model_OrangePillar;
        public Model Model_RedPillar;
        public Model Model_BluePillar;
        public Model Model_GreenPillar;

        /// <summary>
        /// Loaded and converted in LoadContent with the other pillar models.
        /// </summary>
        public Model Model_Landing;

        /// <summary>
        /// Loaded and converted in LoadContent with the other pillar models.
        /// </summary>
        public Model Model_LaserWall;

        #endregion Pillar_Models


        /// <summary>
        /// Slow exit ring: it turns at half a radian per second about X and is drawn at alpha 0.75.
        /// </summary>
        public Matrix Matrix_Exit;
        /// <summary>
        /// Fast exit ring: it turns one radian per second the other way at the same position as
        /// Matrix_Exit.
        /// </summary>
        public Matrix Matrix_Exittwo;


        // floor
        public BoundingBox BB_Floor;
        // ceiling
        public BoundingBox BB_Ceiling;
        // left wall
        public BoundingBox BB_LeftWall;
        // right wall
        public BoundingBox BB_RightWall;
        // Front Wall
        public BoundingBox BB_Front;
        // Back Wall
        public BoundingBox BB_Back;

        // trigger for building
        public BoundingBox BB_buildTriggerBox;

        // trigger for addtional stuff
        public BoundingBox BB_mainTriggerBox;
        // trigger for addtional stuff

        public BoundingBox BB_exitTriggerBox;

        // entrance
        public BoundingBox BB_EntranceFloor;
        // exit
        public BoundingBox BB_ExitFloor;

        public BoundingBox BB_Fall;
        

        #region Pillar_stuffs
        /// <summary>
        /// Floor cells indexed [x, z]. Particle tests and the player scan read it without checking
        /// that the array exists.
        /// </summary>
        public Pillar[,] Array_Pillar_Floor;
        /// <summary>
        /// Ceiling cells indexed [x, z], like the floor.
        /// </summary>
        public Pillar[,] Array_Pillar_Ceiling;
        /// <summary>
        /// Front-wall cells indexed [z, y].
        /// </summary>
        public Pillar[,] Array_Pillar_Front;
        /// <summary>
        /// Back-wall cells indexed [z, y].
        /// </summary>
        public Pillar[,] Array_Pillar_Back;
        /// <summary>
        /// Left-wall cells indexed [x, y].
        /// </summary>
        public Pillar[,] Array_Pillar_Left;
        /// <summary>
        /// Right-wall cells indexed [x, y], the same indices as the left wall.
        /// </summary>
        public Pillar[,] Array_Pillar_Right;
        public Pillar[,] Array_Pillar_Entrance;
        public Pillar[,] Array_Pillar_Exit;

        /// <summary>
        /// Pillars hit by particles, updated every active frame. A pillar is appended only when its
        /// isInUpateList flag is false and it is not orange; this class reads that flag but never
        /// sets it.
        /// </summary>
        public List<Pillar> List_Pillar_AUX = new List<Pillar>();

        /// <summary>
        /// Rebuilt every active frame from the block around the player plus the registered laser
        /// walls. Entries are tested for sideways pushes.
        /// </summary>
        public List<Pillar> List_Pillar_WallsToCheck = new List<Pillar>();
        /// <summary>
        /// Rebuilt every active frame from the block around the player. Entries are tested for
        /// standing on, or bouncing off, their upper box.
        /// </summary>
        public List<Pillar> List_Pillar_FloorsToCheck = new List<Pillar>();

        /// <summary>
        /// Every pillar Draw renders; AddRedPillar and AddBluePillar append the nine pillars each
        /// creates.
        /// </summary>
        public List<Pillar> List_Pillar_ALL = new List<Pillar>();
        /// <summary>
        /// Iterated as LaserWallPillar, both to detect a player entering a laser's BB_OutOfBounds
        /// and to draw with alpha. Any other element type would fail the cast in those loops.
        /// </summary>
        public List<Pillar> List_Transparent = new List<Pillar>();
        /// <summary>
        /// Updated each frame only while updateOrange is true.
        /// </summary>
        public List<Pillar> List_Pillar_Orange = new List<Pillar>();
        /// <summary>
        /// Particles are tested against these by bounding volume whatever their position, before
        /// any grid lookup.
        /// </summary>
        public List<Pillar> List_Pillar_Red = new List<Pillar>();
        /// <summary>
        /// Iterated as BluePillar. Contact between them decides updateOrange, and they are drawn
        /// with alpha after the opaque pass.
        /// </summary>
        public List<Pillar> List_Pillar_Blue = new List<Pillar>();
        /// <summary>
        /// Updated every active frame.
        /// </summary>
        public List<Pillar> List_Pillar_Green = new List<Pillar>();

        #endregion Pillar_stuffs


        #region Weapon_Stuff
        // Ball Partoucles
        public List<ElectricBall_Final> List_ElectricBall = new List<ElectricBall_Final>();
        public List<StasisBall> List_StasisBall = new List<StasisBall>();
        public List<Singularity> List_Singularity = new List<Singularity>();
        /// <summary>
        /// Chosen with Q/E or the shoulder buttons; it decides the particle type fired and the HUD
        /// icon, text and reticle.
        /// </summary>
        public Weapons currentWeapon = Weapons.electronBall;

        #endregion Weapon_Stuff

        #region ScreenStuffs
        private Model model;
        private Model cube;

        /// <summary>
        /// Used by ApplyPostprocess to draw sceneRenderTarget through the chosen edge or sketch
        /// technique.
        /// </summary>
        private Effect postprocessEffect;
        /// <summary>
        /// Cloned once per distinct BasicEffect by ChangeEffectUsedByModel. Draw selects its
        /// "Lambert" technique by name.
        /// </summary>
        public Effect cartoonEffect;
        private Texture2D sketchTexture;
        private Vector2 sketchJitter;
        private TimeSpan timeToNextJitter;
        /// <summary>
        /// Back-buffer-sized targets recreated on each LoadContent and disposed in UnloadContent.
        /// </summary>
        private RenderTarget2D sceneRenderTarget;
        private RenderTarget2D normalDepthRenderTarget;
        /// <summary>
        /// Index into NonPhotoRealisticSettings.PresetSettings; it stays at the first preset here.
        /// </summary>
        private int settingsIndex = 0;

        /// <summary>
        /// Returns the preset picked by settingsIndex; Draw and ApplyPostprocess read its flags.
        /// </summary>
        private NonPhotoRealisticSettings Settings
        {
            get { return NonPhotoRealisticSettings.PresetSettings[settingsIndex]; }
        }

        private GraphicsDevice device;
        /// <summary>
        /// Set to "Lambert" at the start of every Draw and passed to each cartoon model draw.
        /// </summary>
        private string effectTechniqueName;
        private Texture2D wpTexture;

        /// <summary>
        /// Full-viewport rectangle for the death fade panel.
        /// </summary>
        private Rectangle Rect_FullScreen;
        /// <summary>
        /// Weapon name position, 250 pixels in from the right and 100 up from the bottom.
        /// </summary>
        private Vector2 Vec2_crntWpnPos;
        private Rectangle Rec_inrRet;
        private Rectangle Rec_otrRet;
        private Vector2 Vec2_RetPos;
        private Vector2 Vec2_OtrRetPos;
        /// <summary>
        /// 64x64 icon box whose top-left corner is 128 pixels in from the right and bottom edges.
        /// </summary>
        private Rectangle Rec_WpTxtr;
        private Vector2 Vec2_LvlNumbPos;
        /// <summary>
        /// Despite its name it spans the bottom 85 pixels of the screen (with gameTitleAlpha at 1
        /// when built).
        /// </summary>
        private Rectangle Rec_TopOpenRec;
        /// <summary>
        /// Spans the top 85 pixels of the screen.
        /// </summary>
        private Rectangle Rec_BtmOpenRec;
        private Rectangle Rec_timeBackground;
        /// <summary>
        /// Source crop that trims 5 pixels off the right and bottom of the time background texture.
        /// </summary>
        private Rectangle Rec_timeBackgroundSource;
        private Vector2 Vec2_TimePos;
        private Vector2 Vec2_BstTimePost;
        /// <summary>
        /// Height in pixels of the two opening bars. The rectangles are built from it once in
        /// LoadContent.
        /// </summary>
        private int extent = 85;

        /// <summary>
        /// Centre of both exit rings: 5 units past the room's far X edge, 2 above ExitHeight, 2
        /// into the walkway width.
        /// </summary>
        private Vector3 Vec3_ExitOnePos;
        /// <summary>
        /// Thumbstick speed per axis; the zero Y keeps gamepad walking horizontal.
        /// </summary>
        private Vector3 Vec3_MvSpd;
        private Vector3 Vec3_Forward = new Vector3();
        private Matrix cameraMat;
        private Matrix camerviewMat;

        #endregion ScreenStuffs



        #endregion Fields

        #region Sizes
        /// <summary>
        /// Grid size: bLength is the X extent, bWidth the Z extent and bHeight the Y extent. The
        /// player scan clamps indices to these minus one.
        /// </summary>
        public int bLength = 20; // long way
        public int bWidth = 16;
        public int bHeight = 6;


        /// <summary>
        /// Entrance and exit walkways both span Ent_Length along X outside the room and Ent_Width
        /// along Z, starting Ent_OffsetFromOrigin from the origin.
        /// </summary>
        public int Ent_Width = 4;
        public int Ent_Length = 12;
        public int Ent_OffsetFromOrigin = 4;
        public int Ent_Height = 4;
        /// <summary>
        /// Height of the exit walkway floor, combined with floorHeight in the clamp that keeps the
        /// player on it.
        /// </summary>
        public float ExitHeight = 0;
        /// <summary>
        /// Height of the entrance walkway floor, combined with floorHeight in the same way.
        /// </summary>
        public float EntranceHeight = 0;
        #endregion End Size

        /// <summary>
        /// Every live projectile. At most one is added per frame and the oldest is removed whenever
        /// the count exceeds 15, so each Update ends with at most 15.
        /// </summary>
        public List<Particle> List_Particle_All = new List<Particle>();

        #region OnScreen Message stuff
        /// <summary>
        /// Messages are updated every active frame; Draw shows them only when they lie ahead of the
        /// player on X.
        /// </summary>
        public List<OnScreenMessage> List_OnScreeMessages = new List<OnScreenMessage>();
        #endregion OnScreen Message stuff

        /// <summary>
        /// Picks the electric-ball hit sound in PillarHit.
        /// </summary>
        Random random = new Random();

        /// <summary>
        /// Rises by 1/32 per frame while another screen covers this one and falls the same way
        /// after. A full fade takes 32 frames; it darkens the scene by up to half.
        /// </summary>
        float pauseAlpha;
        /// <summary>
        /// Opening sequence state: 0 until frame 20, 1 until frame 200, then 2, where the title
        /// alpha fades.
        /// </summary>
        public int scene = 0;

        #region VFX_Stuff


        #endregion VFX_Stuff
        public List<int> List_To_Remove = new List<int>();

        /// <summary>
        /// Counts active frames since load. The scene changes test it for exact equality, so each
        /// change happens on one frame only.
        /// </summary>
        private int initialAlphaCount = 0;
        /// <summary>
        /// Recomputed each frame as true only when every blue pillar is marked in contact. With no
        /// blue pillars it stays true, so orange pillars keep updating.
        /// </summary>
        public bool updateOrange = true;
        /// <summary>
        /// Lets on-screen messages be hidden without removing them.
        /// </summary>
        public bool showOSM = true;

        #region Movement_And_Collision
        /// <summary>
        /// Grid cell being scanned, clamped into the grid on every axis.
        /// </summary>
        private int pointX;
        private int pointY;
        private int pointZ;

        /// <summary>
        /// Player cell, found by truncating the player position toward zero.
        /// </summary>
        private int PlayerX = 0;
        private int PlayerY = 0;
        private int PlayerZ = 0;

        private float jumpSize = 50f;
        private int setUpCounter = 0;
        /// <summary>
        /// Milliseconds accumulated only in active frames; drives the level timer and the spin of
        /// the exits and caps.
        /// </summary>
        public float gameTimeMillisecs = 0;
        private float dampner = 0.2f;
        /// <summary>
        /// Copied into both horizontal components of Vec3_MvSpd in LoadContent.
        /// </summary>
        private float movementSpeed = 1.5f;
        /// <summary>
        /// Picks equip and fire sounds. Next(1, 9) returns 1 to 8 and the parity or divisibility of
        /// that value chooses the clip.
        /// </summary>
        private Random randSnd = new Random();

        /// <summary>
        /// Set to 1 while the player touches a laser wall's out-of-bounds box, and cleared when the
        /// respawn happens.
        /// </summary>
        private float requestedDeathAlpha = 0;
        /// <summary>
        /// Pulled toward requestedDeathAlpha each frame. Passing 0.95 respawns the player; it is
        /// also the opacity of the black death panel.
        /// </summary>
        private float currentDeathAlpha = 0;

        /// <summary>
        /// Componentwise masks: multiplying a position by one zeroes the missing axis, so collision
        /// code can replace that axis alone.
        /// </summary>
        private readonly Vector3 Vect_XZ = new Vector3(1, 0, 1);
        private readonly Vector3 Vect_XY = new Vector3(1, 1, 0);
        private readonly Vector3 Vect_YZ = new Vector3(0, 1, 1);

        /// <summary>
        /// Emissive brightness applied to models drawn through DrawAlphaModel.
        /// </summary>
        private float em = 0.75f;
        /// <summary>
        /// Holds the last result of IsWithInBounds.
        /// </summary>
        private bool isIn = false;
        #endregion Movement_And_Collision


        #region Sound_Effects
        /// <summary>
        /// Separate instances of the two equip sounds; a random pick plays one of them on each
        /// weapon switch.
        /// </summary>
        public SoundEffectInstance SndEfctInt_Equip1;
        public SoundEffectInstance SndEfctInt_Equip2;



        #endregion Sound_Effects




        #region Methods


        #region Generic_Methods
        #endregion Generic_Methods


        #region GameScreen_Methods
        /// <summary>
        /// Sets half-second transitions and creates the Player early, so LoadContent can set its
        /// start point before the player loads.
        /// </summary>
        public BaseGameplayScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);


            #region Player_Stuff
            this.Player = new Player();

            #endregion Player_Stuff
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // Keeps an existing manager, so content already loaded through it stays with this
            // screen.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            #region PictureSwitcher
            

            #endregion PictureSwitcher

            #region WorldStuff
            // Camera starts at (-7, 3, 8); Update later moves it to one unit above the player each
            // frame.
            this.Camera = new Camera(new Vector3(-7, 3, 8), 5);
            #region FloorCreation


            #endregion FloorCREATION

            #region TriggerCreation


            // An empty box; nothing in this class tests it.
            BB_mainTriggerBox = new BoundingBox();
            
            BB_Fall = new BoundingBox(new Vector3(-100, -20, -100), new Vector3(1000, -100, 1000));
            
            // Exit trigger spanning the last 5 units of the exit walkway. With defaults: X 27 to
            // 32, Z 4 to 8, Y 0 to 10.
            BB_exitTriggerBox = new BoundingBox(new Vector3(bLength + Ent_Length - 5, 0, Ent_OffsetFromOrigin),
                                                 new Vector3(bLength + Ent_Length, bHeight + 4, Ent_OffsetFromOrigin + Ent_Width));
            #endregion TriggerCreation

            postprocessEffect = content.Load<Effect>("Shaders/PostprocessEffect");
            cartoonEffect = content.Load<Effect>("Shaders/CartoonEffect");

            // Both targets copy the back buffer's size and formats so the post-process pass can
            // sample them one pixel per screen pixel.
            PresentationParameters pp = ScreenManager.GraphicsDevice.PresentationParameters;
            sceneRenderTarget = new RenderTarget2D(ScreenManager.GraphicsDevice,
                                                   pp.BackBufferWidth, pp.BackBufferHeight,
                                                   false, pp.BackBufferFormat, pp.DepthStencilFormat);
            normalDepthRenderTarget = new RenderTarget2D(ScreenManager.GraphicsDevice,
                                                   pp.BackBufferWidth, pp.BackBufferHeight,
                                                   false, pp.BackBufferFormat, pp.DepthStencilFormat);

            #region Pillar_content
            // Each model is converted right after loading. The conversion loop expects BasicEffect
            // instances, so running it twice on the same model would throw at the cast.
            Model_WhitePillar = content.Load<Model>(@"Pillars/White/Model_White Pillar");
            ChangeEffectUsedByModel(Model_WhitePillar, cartoonEffect);
            Model_GrayPillar = content.Load<Model>(@"Pillars/Grey/Model_Gray Pillar");
            ChangeEffectUsedByModel(Model_GrayPillar, cartoonEffect);
            Model_OrangePillar = content.Load<Model>(@"Pillars/Orange/Model_OrangePillar");
            ChangeEffectUsedByModel(Model_OrangePillar, cartoonEffect);
            Model_RedPillar = content.Load<Model>(@"Pillars/Red/Model_RedPillar");
            ChangeEffectUsedByModel(Model_RedPillar, cartoonEffect);
            Model_BluePillar = content.Load<Model>(@"Pillars/Blue/Model_BluePillar");
            ChangeEffectUsedByModel(Model_BluePillar, cartoonEffect);
            Model_GreenPillar = content.Load<Model>(@"Pillars/Green/Model_GreenPillar");
            ChangeEffectUsedByModel(Model_GreenPillar, cartoonEffect);

            Model_Landing = content.Load<Model>(@"MiscPillars/Landing/Model_GreyPillar_Landing");
            ChangeEffectUsedByModel(Model_Landing, cartoonEffect);


            Model_LaserWall = content.Load<Model>(@"MiscPillars/LaserWall/Model_LaserWall_GreyPillar");
            ChangeEffectUsedByModel(Model_LaserWall, cartoonEffect);

            #endregion Pillar_content

            // Cube models for the opening scene; their effects are swapped below, after the cap
            // models.
            Model_WhiteCube = content.Load<Model>(@"Cubes/White/Model_cube");
            Model_GrayCube = content.Load<Model>(@"Cubes/Gray/Model_Cube_Gray");
            Model_OrangeCube = content.Load<Model>(@"Cubes/Orange/Model_Orange Cube");

            // The gun model, drawn each frame at the camera with the cartoon effect.
            GunMOdel = content.Load<Model>(@"Gun/GUn");


            // Cap models for the boss levels, converted to the cartoon effect as well.
            Model_StasisCap = content.Load<Model>(@"Caps/Stasis");
            ChangeEffectUsedByModel(Model_StasisCap, cartoonEffect);


            Model_SingCap = content.Load<Model>(@"Caps/Sing");
            ChangeEffectUsedByModel(Model_SingCap, cartoonEffect);

            // Converting the cubes and gun completes the set of models drawn through DrawModel's
            // "Lambert" technique.
            ChangeEffectUsedByModel(Model_WhiteCube, cartoonEffect);
            ChangeEffectUsedByModel(Model_OrangeCube, cartoonEffect);
            ChangeEffectUsedByModel(Model_GrayCube, cartoonEffect);

            ChangeEffectUsedByModel(GunMOdel, cartoonEffect);


            // opening stuff art
            Random r = new Random();

            // w and h are only ever assigned bHeight and bWidth, and they keep those values for
            // every later cube once set.
            int w = 0;
            int h = 0;
            

            // for opening title scene
            // The side signs alternate from one cube to the next.
            int multiplyDimenModifier = 1;
            // wR starts at 1 and flips before use, so cube 0 gets -1, cube 1 gets +1, and so on.
            int wR = 1;
            // Builds 25 cubes. Cube 0 lands at (10, 0, 0) because w and h are still 0 and bLength
            // / 2 is integer 10. From cube 1 on, Z sits near plus or minus bWidth with the sign
            // flipping each cube, and Y is negated on every fourth cube.
            for (int i = 0; i < 25; i++) // place cubes randomly
            {
                // Height sign, reset to positive for each cube and made negative when i is a
                // multiple of 4.
                int hR = 1;


                // Colour pick: multiples of 3 are orange (overriding even), other even indices
                // gray, the rest white. Cube 6 ends orange, cube 4 gray and cube 5 white.
                Model modelToadd = Model_WhiteCube;
                if (i % 2== 0)
                {

                    modelToadd = Model_GrayCube;
                }
                if (i % 3 == 0)
                {
                    modelToadd = Model_OrangeCube;
                }
                
                // Z sign for this cube; it flips each iteration.
                wR *= -1; 

                // X offset sign; it flips in step with wR, so the X offset and Z share a sign.
                multiplyDimenModifier *= -1;
                if (i % 4 == 0)
                {
                    hR = -1;
                }

                // First set on cube 1 and kept from then on.
                if (wR == 1)
                    h = bWidth;
                
                // First set on cube 1 and kept from then on.
                if (hR == 1)
                    w = bHeight;

                // X spreads up to i * 5 units from the room's middle; Y and Z grow by a random
                // fraction of i, so later cubes scatter further. The last argument passes the
                // cube's index.
                this.List_OpeningCube.Add(new FloatingCube(new Vector3(i * 5 * (float)(r.NextDouble()) * multiplyDimenModifier + bLength / 2,(w + i * (float)(r.NextDouble())) * hR, (h + i * (float)(r.NextDouble())) * wR), modelToadd, i));
            }
            #endregion WorldStuff


            Texture_WPSLCT_Eball = content.Load<Texture2D>(@"Weapons/EBall");
            Texture_WPSLCT_Stasis = content.Load<Texture2D>(@"Weapons/Stasis");
            Texture_WPSLCT_Singularity = content.Load<Texture2D>(@"Weapons/Singularity");

            // Six slits, two each on the left wall, floor and front wall, sized from the room
            // dimensions that match their surface.
            List_EnviroSlits.Add(new EnviroSlit("LeftWall", new Vector3(0, 4, 0),bLength, bHeight));
            List_EnviroSlits.Add(new EnviroSlit("LeftWall", new Vector3(bLength, 3, bHeight), bLength, bHeight));
            List_EnviroSlits.Add(new EnviroSlit("Floor", new Vector3(0, 0, 0), bLength, bWidth));
            List_EnviroSlits.Add(new EnviroSlit("Floor", new Vector3(bLength, 0, bWidth), bLength, bWidth));
            List_EnviroSlits.Add(new EnviroSlit("FrontWall", new Vector3(5, 4, 0), bWidth, bHeight));
            List_EnviroSlits.Add(new EnviroSlit("FrontWall", new Vector3(bWidth, bHeight, 0), bWidth, bHeight));


            // Slits load after they are all created, with the same manager as the rest of the
            // screen.
            foreach (EnviroSlit E in List_EnviroSlits)
                E.LoadContent(content);

            #region SoundEffect_Loading
            SndEffct_EBallFire1 = content.Load<SoundEffect>(@"SoundEffects/Weapons/EBall/ElectricBall_Fire1");
            SndEffct_EBallFire2 = content.Load<SoundEffect>(@"SoundEffects/Weapons/EBall/ElectricBall_Fire2");
            SndEffct_EBallFire3 = content.Load<SoundEffect>(@"SoundEffects/Weapons/EBall/ElectricBall_Fire3");

            SndEffct_EBallHit = content.Load<SoundEffect>(@"SoundEffects/Weapons/EBall/ElectricBall_Hit");

            SndEffct_StasisFire1 = content.Load<SoundEffect>(@"SoundEffects/Weapons/Stasis/Stasisl_Fire1");
            SndEffct_StasisFire2 = content.Load<SoundEffect>(@"SoundEffects/Weapons/Stasis/Stasisl_Fire2");
            SndEffct_StasisFire3 = content.Load<SoundEffect>(@"SoundEffects/Weapons/Stasis/Stasisl_Fire3");


            SndEffct_SingularityFire1 = content.Load<SoundEffect>(@"SoundEffects/Weapons/Singularity/Singul_Fire1");
            SndEffct_SingularityFire2 = content.Load<SoundEffect>(@"SoundEffects/Weapons/Singularity/Singul_Fire2");
            SndEffct_SingularityFire3 = content.Load<SoundEffect>(@"SoundEffects/Weapons/Singularity/Singul_Fire3");


            

            // Instances are created from ScreenManager's sounds, so their volume can be set once
            // below.
            SndEfctInt_Equip1 = ScreenManager.SoundEffect_Equip1.CreateInstance();
            SndEfctInt_Equip2 = ScreenManager.SoundEffect_Equip2.CreateInstance();
            

            #endregion EOFSoundEffect_Loading

            #region Music/Debug Render Test
			// Background music loops for the whole level.
			MediaPlayer.IsRepeating = true;

			// Any exception from DebugShapeRenderer.Initialize is swallowed and loading carries
			// on.
			try
			{
				DebugShapeRenderer.Initialize(ScreenManager.GraphicsDevice);
			}
			catch{}
            // initialize player AFTER main gameplay area is created
            this.Player.LoadContent(content);
            #endregion MusicTest

            // Sized from the viewport at load time.
            Rect_FullScreen = new Rectangle(0, 0, ScreenManager.GraphicsDevice.Viewport.Width, ScreenManager.GraphicsDevice.Viewport.Height);

            #region INIT_PostLOAD_Stuffs
            // Resets the manager's scene state for this level.
            ScreenManager.sceneState = ScreenManager.SceneState.Normal;

			#region LEVEL EISTORY STUFF
            //load high score
            BestLevelCompletionTime = TimeSpan.FromMilliseconds(LevelStats.LevelValues[levelNumber].Double_LevelTimeInMilliSeconds);
            LevelStats.LevelValues[levelNumber].Bool_OpenToPlay = true;
            this.ScreenManager.Profile.SaveProfile();

            
			#endregion LEVEL EISTORY STUFF

            // Drops laser walls registered for any earlier level; Update appends this list's walls
            // to every wall collision pass.
            this.ScreenManager.List_LWP.Clear();

            // Boss levels show a spinning cap.
            if (levelNumber == 4 || levelNumber == 15)
                showCap = true;

            MediaPlayer.Volume = 0.5f;

            SndEfctInt_Equip1.Volume = 0.25f;
            SndEfctInt_Equip2.Volume = 0.25f;
            #endregion INIT_PostLOAD_Stufff

            // Example with defaults: (25, ExitHeight + 2, 6). Update recomputes it on the player's
            // first run, so a later change to ExitHeight or the sizes still takes effect.
            Vec3_ExitOnePos = new Vector3(bLength + 5, ExitHeight + 2, Ent_OffsetFromOrigin + 2);

            // With defaults the start is (-8, 25, 5): inside the entrance walkway's X range of -12
            // to 0 and Z range of 4 to 8, high enough to drop onto it.
            this.Player.startingPoint = new Vector3(4 - Ent_Length, 25, Ent_OffsetFromOrigin+1);
            // Levels 24 and 25 shift the start two units further along Z, to 7, still inside the
            // walkway width.
            if (levelNumber == 25 || levelNumber == 24)
                this.Player.startingPoint = new Vector3(4 - Ent_Length, 25, Ent_OffsetFromOrigin+3);

            
            // Player speed on X and Z; with full stick deflection and the divide by 10, movement
            // is 0.15 units per frame.
            Vec3_MvSpd = new Vector3(movementSpeed, 0, movementSpeed);

            Vec2_crntWpnPos = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width - 250, ScreenManager.GraphicsDevice.Viewport.Height - 100 );

            // Both reticle boxes are anchored at screen centre. Their origins below are the
            // texture centres, so each sprite is centred and spins about its middle.
            Rec_inrRet = new Rectangle(ScreenManager.GraphicsDevice.Viewport.Width / 2, ScreenManager.GraphicsDevice.Viewport.Height / 2, ScreenManager.Texture_Reticule_Inner.Width, ScreenManager.Texture_Reticule_Inner.Height);
            Rec_otrRet = new Rectangle(ScreenManager.GraphicsDevice.Viewport.Width / 2, ScreenManager.GraphicsDevice.Viewport.Height / 2, ScreenManager.Texture_Reticule_Outter.Width, ScreenManager.Texture_Reticule_Outter.Height);

            Vec2_RetPos = new Vector2(ScreenManager.Texture_Reticule_Inner.Width / 2, ScreenManager.Texture_Reticule_Inner.Height / 2);
            Vec2_OtrRetPos = new Vector2(ScreenManager.Texture_Reticule_Outter.Width / 2, ScreenManager.Texture_Reticule_Outter.Height / 2);
            Rec_WpTxtr = new Rectangle(ScreenManager.GraphicsDevice.Viewport.Width - 128, ScreenManager.GraphicsDevice.Viewport.Height - 128, 64, 64);
            Vec2_LvlNumbPos = new Vector2(100, ScreenManager.GraphicsDevice.Viewport.Height - 75);

            // Built once with gameTitleAlpha at its load-time value, so the bars keep their place
            // and only their colour fades.
            Rec_TopOpenRec = new Rectangle(0, (int)(ScreenManager.GraphicsDevice.Viewport.Height - extent * gameTitleAlpha), ScreenManager.GraphicsDevice.Viewport.Width, extent);
            Rec_BtmOpenRec = new Rectangle(0, 0, ScreenManager.GraphicsDevice.Viewport.Width, (int)(extent * gameTitleAlpha));

            // Panel behind the time readout in the top-left corner.
            Rec_timeBackground = new Rectangle(0, 0, 450, 350);
            Rec_timeBackgroundSource = new Rectangle(0, 0, ScreenManager.TimeBack.Width - 5, ScreenManager.TimeBack.Height - 5);

            Vec2_TimePos = new Vector2(100, 30);
            Vec2_BstTimePost = new Vector2(125, 50);
            // Resets the game clock so the load time is not counted as one long first frame in
            // gameTimeMillisecs.
            this.ScreenManager.Game.ResetElapsedTime();
            
            
        }
        /// <summary>
        /// Releases the render targets made in LoadContent, then everything loaded through this
        /// screen's content manager.
        /// </summary>
        public override void UnloadContent()
        {
            if (sceneRenderTarget != null)
            {
                sceneRenderTarget.Dispose();
                sceneRenderTarget = null;
            }

            if (normalDepthRenderTarget != null)
            {
                normalDepthRenderTarget.Dispose();
                normalDepthRenderTarget = null;
            }
            content.Unload();
            base.UnloadContent();

        }
        /// <summary>
        /// Handles user input during the game.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // A null input is rejected before any player index lookup.
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            // The states are stored for Update rather than used here, so Update's edge tests see
            // the newest input.
            keyboardState = input.CurrentKeyboardStates[playerIndex];
            gamePadState = input.CurrentGamePadStates[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // Opening the pause menu covers this screen; Update then ramps pauseAlpha and IsActive
            // turns false.
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }
            else
            {
                
            }
            



        }

        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Passes false for coveredByOtherScreen so the base class does not transition this
            // screen off under the pause menu. The local pauseAlpha fade handles the cover
            // instead.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Gradually fade in or out depending on whether we are covered by the pause screen.
            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 32, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);

            // Everything inside only runs while the screen has focus. The stored input and
            // particle cap after it still run every call.
            if (IsActive)
            {
                #region NonUpdateOnceStuff
                // Only active frames count toward the level time.
                gameTimeMillisecs += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                LevelCompletionTime = TimeSpan.FromMilliseconds(gameTimeMillisecs);


                // The two rings share a centre and scale but turn at -0.5 and +1 radian per second
                // about X after a half turn about Y.
                Matrix_Exit = Matrix.CreateScale(0.75f) * Matrix.CreateRotationY(MathHelper.Pi) * Matrix.CreateRotationX((gameTimeMillisecs/ 2000)) * Matrix.CreateTranslation(Vec3_ExitOnePos);
                Matrix_Exittwo = Matrix.CreateScale(0.75f) * Matrix.CreateRotationY(MathHelper.Pi) * Matrix.CreateRotationX(-(gameTimeMillisecs/ 1000)) * Matrix.CreateTranslation(Vec3_ExitOnePos);
                
                // The cap turns one radian per second about X and Y, a quarter scale at (1, 2, 7);
                // the level 15 cap sits at (1, 1, 7).
                if (levelNumber == 4 && showCap)
                {

                    Matrix_StasisCap = Matrix.Identity *
                                      Matrix.CreateScale(0.25f) *
                                      Matrix.CreateRotationX(-gameTimeMillisecs / 1000) *
                                      Matrix.CreateRotationY(-gameTimeMillisecs / 1000) *
                                      Matrix.CreateTranslation(new Vector3(1,2,7));
                }
                if (levelNumber == 15 && showCap)
                {

                    Matrix_SingCap = Matrix.Identity *
                                      Matrix.CreateScale(0.25f) *
                                      Matrix.CreateRotationX(-gameTimeMillisecs / 1000) *
                                      Matrix.CreateRotationY(-gameTimeMillisecs / 1000) *
                                      Matrix.CreateTranslation(new Vector3(1, 1, 7));
                }

                // get mouse states
                this.previousmouseState = mouseState;
                // Mouse state is polled here each active frame; Camera.Update below receives it
                // along with keyboard and gamepad.
                mouseState = Mouse.GetState();


                // The gun tilts with camera pitch offset by a quarter turn and turns with yaw. It
                // takes the camera position left by the previous frame, since the camera is moved
                // onto the player further down.
                GunMatrix = Matrix.CreateFromAxisAngle(Vector3.Right, this.Camera.Pitch - MathHelper.PiOver2) *
                                            Matrix.CreateFromAxisAngle(Vector3.Up, this.Camera.Yaw);

                // set the position of the model in the world.
                GunMatrix.Translation = this.Camera.Position;




                #region CAMERA



                #endregion CAMERA




                // Apply the camera
                this.Camera.Update(ScreenManager, 0.02f, keyboardState, mouseState, gamePadState);
                #endregion NonUpdateOnceStuff

                #region SCENE_Settings

                // The scene switch below reads this count. Scene 0 lasts 20 active frames, scene 1
                // lasts until frame 200, and scene 2 fades the title through Smooth.SmoothFloat
                // toward 0.
                this.initialAlphaCount ++;

                switch (scene)
                {
                    case 0:
                        if (this.initialAlphaCount == 20)
                            scene = 1;
                        break;
                    case 1:
                        if (this.initialAlphaCount == 200)
                            scene = 2;
                        break;
                    case 2:
                        this.gameTitleAlpha = Smooth.SmoothFloat(gameTitleAlpha, 0, 50);
                        break;
                }
                #endregion SCENE_Settings

                #region PillarUPDATE
                // Orange pillars update only while every blue pillar is in contact, as decided by
                // the previous frame's check below.
                if (updateOrange)
                {
                    //update all pillars that may be in the list
                    foreach (Pillar P in List_Pillar_Orange)
                        P.Update(gameTime, ScreenManager);
                }
                
                // Red and green pillars update every active frame.
                foreach (Pillar P in List_Pillar_Red)
                    P.Update(gameTime,ScreenManager);

                foreach (Pillar P in List_Pillar_Green)
                    P.Update(gameTime,ScreenManager);

                // Compares every pair of blue pillars; a pillar compared with itself, or with
                // another at the same translation, is skipped. Contact only ever sets the flag to
                // true here, so a pillar stays counted once it has touched another.
                foreach (BluePillar B in List_Pillar_Blue)
                {
                    foreach (BluePillar Bxx in List_Pillar_Blue)
                    {
                        if (B.Matrix_Pillar.Translation != Bxx.Matrix_Pillar.Translation)
                        {
                            if (B.BB_Main.Intersects(Bxx.BB_Main))
                            {
                                B.isBlueInContact = true;
                                Bxx.isBlueInContact = true;
                            }
                        }
                    }
                }
                // Starts true, so an empty blue list leaves updateOrange true.
                bool allTheBluePillars = true;
                foreach (BluePillar B in List_Pillar_Blue)
                {
                    if (B.isBlueInContact == false)
                    {
                        allTheBluePillars = false;
                    }
                }

                updateOrange = allTheBluePillars;
                #endregion PillarUPDATE

                #region Player_Stuff
                
                // One-time setup on the first active frame. Copying the input states first keeps a
                // key or button already held from counting as a new press.
                if (this.Player.firstRun)
                {
                    this.Player.firstRun = false;


                    #region NonUpdateOnceStuff
                    this.lastKeyboardState = keyboardState;
                    this.previousGamePadState = gamePadState;

                    //setup player stuff
                    this.Player.Matrix_Player = Matrix.Identity;
                    // Camera matrices are stored once here.
                    cameraMat = this.Camera.WorldMatrix;
                    camerviewMat = this.Camera.ViewMatrix;
                    this.previousPlayerPosition = this.Player.startingPoint;
                    // Places the player at its start point on the first active frame.
                    this.Player.Matrix_Player.Translation = this.Player.startingPoint;


                    #region Table_Stuff
                    Vec3_ExitOnePos = new Vector3(bLength + 5, ExitHeight + 2, Ent_OffsetFromOrigin + 2);

                    #endregion Table_Stuff
                    #endregion NonUpdateOnceStuff
                }
                #endregion Player_Stuff

                #region Update_SimpleObjects_Portal_Etc
                // A cube that drifts past X = bLength + 20 (40 with defaults) is reset by the cube
                // itself.
                foreach (FloatingCube F in List_OpeningCube)
                {
                    F.UpdateCube(gameTime);

                    if (F.Matrix_Cube.Translation.X > bLength + 20)
                        F.ResetCube();
                }


                #endregion Update_SimpleObjects_Portal_Etc

                #region COLLISIONSETUP
                // jumpSize is overwritten with 5 every frame.
                this.setUpCounter++;
                jumpSize = 5f; // based off bottom pillar size
                

                #region Player_Movement

                // Move forwards.
                Vector3 direction = this.Camera.WorldMatrix.Forward;
                direction.Normalize();

                // Strafe arrows.
                Vector3 strafe = this.Camera.WorldMatrix.Right;
                strafe.Normalize();

                // moving gamepad according to view / pad input
                direction = -Vector3.Cross(strafe, Vector3.Up);
                // Stick Y moves along the flat forward, stick X along strafe; both are scaled by
                // Vec3_MvSpd / 10.
                this.Player.Matrix_Player.Translation += direction * Vec3_MvSpd * gamePadState.ThumbSticks.Left.Y / 10;
                this.Player.Matrix_Player.Translation += strafe * Vec3_MvSpd * gamePadState.ThumbSticks.Left.X / 10;

                // Cleared each frame; only the floor collision pass and the walkway clamps set it
                // again before jumping and gravity read it.
                this.Player.isPlayerOnGround = false;

                // recalculate camera to be above the player
                this.Camera.Position = this.Player.Matrix_Player.Translation + Vector3.Up;
                #endregion Player_Movement
                #region Weapon_Stuff
                
                // Weapon name and icon highlight fade after each switch.
                this.weaponSelectAlpha = Smooth.SmoothFloat(weaponSelectAlpha, 0, 100);

                // Example: switching to singularity pulls the outer ring toward 2 radians and the
                // inner toward 4.6.
                this.outterRetRot = Smooth.SmoothFloat(this.outterRetRot, (int)currentWeapon, 8);
                this.innerRetRot = Smooth.SmoothFloat(this.innerRetRot, (int)currentWeapon * 2.3f, 8);


                // The tint moves toward the target set on the previous frame, since the target is
                // updated just below.
                this.Color_Reticule = Smooth.SmoothColor(Color_Reticule, Color_Reticule_WhatItShouldBe, 8);


                if (currentWeapon == Weapons.electronBall)
                    this.Color_Reticule_WhatItShouldBe = Color.SkyBlue;

                if (currentWeapon == Weapons.stasis)
                    Color_Reticule_WhatItShouldBe = Color.DarkOrange;

                if (currentWeapon == Weapons.singularity)
                    Color_Reticule_WhatItShouldBe = Color.DeepPink;

                int theRndInt;
                // Q or left shoulder steps back one weapon, wrapping from the electric ball to
                // MaxWeapon. A random 1 to 8 picks the equip sound: even values play the first,
                // odd the second.
                if ( (keyboardState.IsKeyDown(Keys.Q) && lastKeyboardState.IsKeyUp(Keys.Q)) ||
                    (gamePadState.Buttons.LeftShoulder == ButtonState.Pressed && previousGamePadState.Buttons.LeftShoulder == ButtonState.Released))
                {
                    if (currentWeapon == Weapons.electronBall)
                        currentWeapon = (Weapons)MaxWeapon;
                    else
                        currentWeapon = (Weapons)((int)currentWeapon - 1);

                    // Four of the eight values are even, so each equip sound has an even chance.
                    theRndInt = randSnd.Next(1, 9);
                    if (theRndInt % 2 == 0)
                    {
                        SndEfctInt_Equip1.Play();
                    }
                    else
                    {
                        SndEfctInt_Equip2.Play();
                    }
                    weaponSelectAlpha = 1;
                }
                // E or right shoulder steps forward one weapon and wraps past MaxWeapon to the
                // electric ball.
                if ((keyboardState.IsKeyDown(Keys.E) && lastKeyboardState.IsKeyUp(Keys.E)) ||
                    (gamePadState.Buttons.RightShoulder == ButtonState.Pressed && previousGamePadState.Buttons.RightShoulder == ButtonState.Released))
                {
                    currentWeapon = (Weapons)((int)currentWeapon + 1);

                    if ((int)currentWeapon > MaxWeapon)
                        currentWeapon = Weapons.electronBall;
                    theRndInt = randSnd.Next(1, 9);
                    if (theRndInt % 2 == 0)
                    {
                        SndEfctInt_Equip1.Play();
                    }
                    else
                    {
                        SndEfctInt_Equip2.Play();
                    }
                    weaponSelectAlpha = 1;
                }
                // create 3 dif weapons
                
                if ( (mouseState.LeftButton == ButtonState.Pressed && previousmouseState.LeftButton != ButtonState.Pressed) ||
                    ((gamePadState.Triggers.Right > 0.5f) && (previousGamePadState.Triggers.Right < 0.5f)))
                {
                    // Every shot starts at the camera and heads along the camera's full forward
                    // vector, pitch included.
                    if (currentWeapon == Weapons.electronBall)
                    {
                        // initiate ball
                        List_Particle_All.Add(new ElectricBall_Final(this.Camera.Position, this.Camera.WorldMatrix.Forward));
                        // Sound pick out of 1 to 8: 2, 4, 6 and 8 play the first clip, 3 plays the
                        // second, and 1, 5 and 7 play the third.
                        theRndInt = randSnd.Next(1, 9);
                        if (theRndInt % 2 == 0)
                        {
                            SndEffct_EBallFire1.Play();

                        }
                        else if (theRndInt % 3 == 0)
                        {
                            SndEffct_EBallFire2.Play();
                        }
                        else
                        {
                            SndEffct_EBallFire3.Play();
                        }
                    }
                    if (currentWeapon == Weapons.stasis)
                    {
                        // Stasis shots use the same one-in-eight split over their three sounds.
                        List_Particle_All.Add(new StasisBall(this.Camera.Position, this.Camera.WorldMatrix.Forward));
                        theRndInt = randSnd.Next(1, 9);
                        if (theRndInt % 2 == 0)
                        {
                            SndEffct_StasisFire1.Play();

                        }
                        else if (theRndInt % 3 == 0)
                        {
                            SndEffct_StasisFire2.Play();
                        }
                        else
                        {
                            SndEffct_StasisFire3.Play();
                        }


                    }
                    if (currentWeapon == Weapons.singularity)
                    {
                        // Singularity shots use the same split again.
                        List_Particle_All.Add(new Singularity(this.Camera.Position, this.Camera.WorldMatrix.Forward));
                        theRndInt = randSnd.Next(1, 9);
                        if (theRndInt % 2 == 0)
                        {
                            SndEffct_SingularityFire1.Play();

                        }
                        else if (theRndInt % 3 == 0)
                        {
                            SndEffct_SingularityFire2.Play();
                        }
                        else
                        {
                            SndEffct_SingularityFire3.Play();
                        }


                    }
                }
                #endregion Weapon_Stuff

                #region PARTICLE_Update
                #region TempPlayPosition


                // Particles move before any hit tests, so this frame's tests use their new
                // positions.
                foreach (Particle P in List_Particle_All)
                    P.Update(gameTime);

                #region Check_Orange

                // Counts the grid lookups that threw for the current particle; a particle is
                // dropped only when all six throw.
                int out_of_bounds = 0; // check if pillar is in range of the array
                foreach (Particle P in List_Particle_All)
                {
                    #region 0th_Check_isPilllarInDack

                    // Reset per particle so failures do not carry from one particle to the next.
                    out_of_bounds = 0; // check if pillar is in range of the array

                    // Red pillars are tested by bounding volume for every particle, inside the
                    // room or not, and a hit stops the particle.
                    foreach (RedPillar Pillar in List_Pillar_Red)
                    {
                        if ((P.bS.Intersects(Pillar.BB_Main)))
                        {
                            this.PillarHit(Pillar, P);
                            P.Deactivate();
                        }
                    }

                    #endregion 0th_Check_isPilllarInDack
                    #region Check
                    // Grid lookups happen only for live particles inside IsWithInBounds. A
                    // particle outside the room never raises out_of_bounds, so this pass cannot
                    // deactivate it.
                    if (this.IsWithInBounds(P.Matrix_Ball.Translation) && P.isAlive)
                    {

                        #region 1th_CHECKKFLOORFIRST
                        try
                        {
                            // The cell comes from truncating the particle's X and Z, so X = 3.9
                            // reads column 3. An index past the grid, or a missing array, throws
                            // and is counted.
                            if (Array_Pillar_Floor[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Z] != null)
                            {
                                if ((P.bS.Intersects(Array_Pillar_Floor[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Z].BB_Main)))
                                {
                                    // Orange pillars are left out of the AUX update list, though
                                    // PillarHit still runs on them.
                                    if (Array_Pillar_Floor[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Z].isInUpateList == false
                                            && Array_Pillar_Floor[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Z].ColourOfPillar != "Orange")
                                    {
                                        this.List_Pillar_AUX.Add(Array_Pillar_Floor[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Z]);
                                    }

                                    // PillarHit applies the weapon's effect for this particle.
                                    this.PillarHit(Array_Pillar_Floor[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Z], P);
                                }
                            }
                        }
                        catch
                        {
                            out_of_bounds++;
                        }
                        #endregion 1th_CHECKKFLOORFIRST


                        #region 2nd_CHECKLEFTWALLSECOND
                        try
                        {
                            // Left-wall cells use the particle's X and Y.
                            if (Array_Pillar_Left[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Y] != null)
                            {
                                if ((P.bS.Intersects(Array_Pillar_Left[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Y].BB_Main)))
                                {
                                    if (Array_Pillar_Left[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Y].isInUpateList == false
                                        && Array_Pillar_Left[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Y].ColourOfPillar != "Orange")
                                    {
                                        this.List_Pillar_AUX.Add(Array_Pillar_Left[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Y]);
                                    }

                                    this.PillarHit(Array_Pillar_Left[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Y], P);
                                }
                            }
                        }
                        catch
                        {
                            out_of_bounds++;
                        }
                        #endregion 2nd_CHECKLEFTWALLSECOND

                        #region 3rd_CHECKRIGHTWALLTHIRD
                        try
                        {
                            // The right-wall lookup uses the same X and Y indices as the left
                            // wall.
                            if (Array_Pillar_Right[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Y] != null)
                            {
                                if ((P.bS.Intersects(Array_Pillar_Right[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Y].BB_Main)))
                                {
                                    if (Array_Pillar_Right[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Y].isInUpateList == false
                                            && Array_Pillar_Right[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Y].ColourOfPillar != "Orange")
                                    {
                                        this.List_Pillar_AUX.Add(Array_Pillar_Right[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Y]);
                                    }

                                    this.PillarHit(Array_Pillar_Right[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Y], P);
                                }
                            }
                        }
                        catch
                        {
                            out_of_bounds++;
                        }
                        #endregion 3rd_CHECKRIGHTWALLTHIRD

                        #region 4th_CHECKCEILING
                        try
                        {
                            // Unlike the other surfaces, the ceiling pillar is not null-checked;
                            // like them, it is added to List_Pillar_AUX only once.
                            if ((BB_Ceiling.Intersects(P.bS) == true && P.isAlive == true))
                            {
                                // This pillar is reached only after the particle's sphere meets
                                // the ceiling's bounding box. It calls EBallHit_Activate directly,
                                // whatever the weapon, and leaves the particle alive.
                                if ((P.bS.Intersects(Array_Pillar_Ceiling[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Z].BB_Main)))
                                {
                                    if (Array_Pillar_Ceiling[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Z].isInUpateList == false
                                            && Array_Pillar_Ceiling[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Z].ColourOfPillar != "Orange")
                                    {
                                        this.List_Pillar_AUX.Add(Array_Pillar_Ceiling[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Z]);
                                    }
                                    Array_Pillar_Ceiling[(int)P.Matrix_Ball.Translation.X, (int)P.Matrix_Ball.Translation.Z].EBallHit_Activate();
                                }
                            }
                        }
                        catch
                        {
                            out_of_bounds++;
                        }
                        #endregion 4th_CHECKCEILING

                        #region 5th_CHECKFRONTWALL
                        try
                        {
                            // Front and back walls are indexed by the particle's Z and Y.
                            if (Array_Pillar_Front[(int)P.Matrix_Ball.Translation.Z, (int)P.Matrix_Ball.Translation.Y] != null)
                            {
                                if ((P.bS.Intersects(Array_Pillar_Front[(int)P.Matrix_Ball.Translation.Z, (int)P.Matrix_Ball.Translation.Y].BB_Main)))
                                {
                                    if (Array_Pillar_Front[(int)P.Matrix_Ball.Translation.Z, (int)P.Matrix_Ball.Translation.Y].isInUpateList == false
                                            && Array_Pillar_Front[(int)P.Matrix_Ball.Translation.Z, (int)P.Matrix_Ball.Translation.Y].ColourOfPillar != "Orange")
                                    {
                                        this.List_Pillar_AUX.Add(Array_Pillar_Front[(int)P.Matrix_Ball.Translation.Z, (int)P.Matrix_Ball.Translation.Y]);
                                    }

                                    this.PillarHit(Array_Pillar_Front[(int)P.Matrix_Ball.Translation.Z, (int)P.Matrix_Ball.Translation.Y], P);
                                }
                            }
                        }
                        catch
                        {
                            out_of_bounds++;
                        }
                        #endregion 5th_CHECKFRONTWALL

                        #region 6th_CHECKBACKWALL
                        try
                        {
                            if (Array_Pillar_Back[(int)P.Matrix_Ball.Translation.Z, (int)P.Matrix_Ball.Translation.Y] != null)
                            {
                                if ((P.bS.Intersects(Array_Pillar_Back[(int)P.Matrix_Ball.Translation.Z, (int)P.Matrix_Ball.Translation.Y].BB_Main)))
                                {
                                    if (Array_Pillar_Back[(int)P.Matrix_Ball.Translation.Z, (int)P.Matrix_Ball.Translation.Y].isInUpateList == false
                                            && Array_Pillar_Back[(int)P.Matrix_Ball.Translation.Z, (int)P.Matrix_Ball.Translation.Y].ColourOfPillar != "Orange")
                                    {
                                        this.List_Pillar_AUX.Add(Array_Pillar_Back[(int)P.Matrix_Ball.Translation.Z, (int)P.Matrix_Ball.Translation.Y]);
                                    }

                                    this.PillarHit(Array_Pillar_Back[(int)P.Matrix_Ball.Translation.Z, (int)P.Matrix_Ball.Translation.Y], P);
                                }
                            }
                        }
                        catch
                        {
                            out_of_bounds++;
                        }
                        #endregion 6th_CHECKBACKWALL
                    }
                    // Six throws means every surface lookup failed for this particle.
                    if (out_of_bounds == 6)
                        P.Deactivate();
                    #endregion Check
                }
                #endregion Check_Orange

                #endregion TempPlayPosition


                #region Player_Fell_Went_OutOfBounds
                // Falling below Y = -40 drops the player back in above the start point. With
                // defaults that is Y = 25 + 6 + 40 = 71. The same reset is in ResetCamera.
                if (this.Player.Matrix_Player.Translation.Y < -40)
                {
                    this.Player.Matrix_Player.Translation = this.Player.startingPoint + new Vector3(0, bHeight + 40, 0);

                    this.Camera.ResetCamera();
                }
                #endregion Player_Fell_Went_OutOfBounds


                #endregion PARTICLE_Update
                #region ARROWASSIGNMENT
                #region LASER_STUFF
                // Any laser wall whose out-of-bounds box overlaps the player starts the death
                // fade.
                foreach (LaserWallPillar LWP in List_Transparent)
                {
                    if (LWP.BB_OutOfBounds.Intersects(this.Player.BB_Player))
                    {
                        this.requestedDeathAlpha = 1;
                    }
                }

                // Once the panel passes 0.95 opacity, the player is respawned and the request
                // cleared, so the panel fades back out.
                this.currentDeathAlpha = Smooth.SmoothFloat(this.currentDeathAlpha, this.requestedDeathAlpha, 8);
                #region Reset_Player_Upon_Death
                if (this.currentDeathAlpha > 0.95f)
                {
                    ResetCamera();
                    this.requestedDeathAlpha = 0;
                }
                #endregion Reset_Player_Upon_Death
                #endregion LASER_STUFF
                #region Add_To_Update
                // Every pillar queued by particle hits updates each frame; this class never takes
                // pillars off the list.
                foreach (Pillar P in List_Pillar_AUX)
                {
                    Pillar ThePillar = P;

                    ThePillar.Update(gameTime, ScreenManager);
                }
                #endregion Add_To_Update

                #region Player_Collision

                // Truncation makes the player cell 0 for any position from -1 to 1, which the
                // clamps below keep inside the grid.
                this.PlayerX = (int)(this.Player.Matrix_Player.Translation.X);
                this.PlayerY = (int)(this.Player.Matrix_Player.Translation.Y);
                this.PlayerZ = (int)(this.Player.Matrix_Player.Translation.Z);


                #region Nearby_Pillars
                // Both lists are rebuilt from scratch every active frame.
                List_Pillar_WallsToCheck.Clear();
                List_Pillar_FloorsToCheck.Clear();

                #region Collision_Area_Check
                // Visits the 27 cells around the player cell. Clamping can map several offsets to
                // the same cell near the edges, so a pillar may be added more than once.
                for (int x = -1; x < 2; x++)
                {
                    for (int y = -1; y < 2; y++)
                    {
                        for (int z = -1; z < 2; z++)
                        {
                            #region All_The_Point_X_Stuffs
                            this.pointX = PlayerX + x; // Add_X_SCAN View
                            // Clamps each axis into the grid: X to 0 through bLength - 1, Y to 0
                            // through bHeight - 1, Z to 0 through bWidth - 1.
                            this.pointX = Math.Max(0, this.pointX);
                            this.pointX = Math.Min(this.pointX, bLength - 1);

                            this.pointY = PlayerY + y; // Add_X_SCAN View
                            this.pointY = Math.Max(0, this.pointY);
                            this.pointY = Math.Min(this.pointY, bHeight - 1);

                            this.pointZ = PlayerZ + z;
                            this.pointZ = Math.Max(0, this.pointZ);
                            this.pointZ = Math.Min(this.pointZ, bWidth - 1);
                            #endregion All_The_Point_X_Stuffs

                            #region Floors
                            // Floor cells ignore Y, so each one is visited three times. The y = -1
                            // pass files it as a floor, and the y = 0 and y = 1 passes file it
                            // twice as a wall.
                            if (Array_Pillar_Floor[pointX, pointZ] != null)
                            {
                                if (y < 0)
                                {
                                    Array_Pillar_Floor[pointX, pointZ].updatePillar = true;
                                    List_Pillar_FloorsToCheck.Add(Array_Pillar_Floor[pointX, pointZ]);
                                }
                                else if (y > -1)
                                {
                                    Array_Pillar_Floor[pointX, pointZ].updatePillar = true;
                                    List_Pillar_WallsToCheck.Add(Array_Pillar_Floor[pointX, pointZ]);
                                }
                            }
                            #endregion Floors

                            #region Ceiling
                            // Ceiling pillars are only ever pushed against sideways, never stood
                            // on.
                            if (Array_Pillar_Ceiling[pointX, pointZ] != null)
                            {
                                Array_Pillar_Ceiling[pointX, pointZ].updatePillar = true;
                                List_Pillar_WallsToCheck.Add(Array_Pillar_Ceiling[pointX, pointZ]);
                            }
                            #endregion Ceiling

                            #region LeftWall
                            // Wall pillars in the row at or below the player are standable, and
                            // those at or above push sideways, so the same-row pillar (y = 0) goes
                            // in both lists.
                            if (Array_Pillar_Left[pointX, pointY] != null)
                            {
                                if (y < 1)
                                {
                                    Array_Pillar_Left[pointX, pointY].updatePillar = true;
                                    List_Pillar_FloorsToCheck.Add(Array_Pillar_Left[pointX, pointY]);
                                }
                                if (y > -1)
                                {
                                    Array_Pillar_Left[pointX, pointY].updatePillar = true;
                                    List_Pillar_WallsToCheck.Add(Array_Pillar_Left[pointX, pointY]);
                                }
                            }
                            #endregion LeftWall

                            #region RIGHTWALL
                            if (Array_Pillar_Right[pointX, pointY] != null)
                            {
                                if (y < 1)
                                {
                                    Array_Pillar_Right[pointX, pointY].updatePillar = true;
                                    List_Pillar_FloorsToCheck.Add(Array_Pillar_Right[pointX, pointY]);
                                }
                                if (y > -1)
                                {
                                    Array_Pillar_Right[pointX, pointY].updatePillar = true;
                                    List_Pillar_WallsToCheck.Add(Array_Pillar_Right[pointX, pointY]);
                                }
                            }
                            #endregion RIGHTWALL

                            #region FrontWall

                            // Front and back walls are taken only as sideways obstacles.
                            if (Array_Pillar_Front[pointZ, pointY] != null)
                            {
                                Array_Pillar_Front[pointZ, pointY].updatePillar = true;
                                List_Pillar_WallsToCheck.Add(Array_Pillar_Front[pointZ, pointY]);
                            }
                            #endregion FrontWall

                            #region BackWall
                            if (Array_Pillar_Back[pointZ, pointY] != null)
                            {
                                Array_Pillar_Back[pointZ, pointY].updatePillar = true;
                                List_Pillar_WallsToCheck.Add(Array_Pillar_Back[pointZ, pointY]);
                            }
                            #endregion BackWall
                        }
                    }
                }
                #endregion Collision_Area_Check
                #endregion Nearby_Pillars

                // The player updates after its neighbourhood is gathered and before any position
                // corrections.
                this.Player.Update();
                
                #region Laser_WALLSPECIAL_ADDITION
                // Registered laser walls join the sideways checks every frame, wherever they are.
                foreach (LaserWallPillar LWP in this.ScreenManager.List_LWP)
                    List_Pillar_WallsToCheck.Add(LWP);
                #endregion Laser_WALLSPECIAL_ADDITION

                #region JUMPING_JOB
                
                // Counts up to 20 frames since the last green bounce.
                if (this.canJumpCount < 20)
                    this.canJumpCount++;
                foreach (Pillar P in List_Pillar_FloorsToCheck)
                {
                    Pillar pillar = P;

                    // Only a pillar's upper box counts for standing or bouncing.
                    if ((this.Player.BB_Player.Intersects(pillar.BB_Upper)))
                    {
                        #region Green
                        if (pillar.ColourOfPillar == "Green")
                        {
                            // A green pillar adds three times its bounce amount along its movement
                            // axis, at most once per 20 frames. It does not mark the player
                            // grounded.
                            if (this.canJumpCount > 19)
                            {
                                this.Player.ApplyForce(pillar.GreenBounceAmount * pillar.MovementAxis * 3);
                                this.canJumpCount = 0;
                            }
                        }
                        #endregion Green
                        else
                        {
                            #region FLOOR_STUFF
                            if (pillar.Orientation == "Floor")
                            {
                                // On a floor pillar the player keeps X and Z while Y is passed to
                                // Smooth.SmoothVector toward the pillar's height, with 3 as the
                                // smoothing value.
                                this.Player.Matrix_Player.Translation = Smooth.SmoothVector(this.Player.Matrix_Player.Translation, this.Player.Matrix_Player.Translation * Vect_XZ
                                                                                         + pillar.Matrix_Pillar.Translation * Vector3.Up, 3);
                            }
                            #endregion FLOOR_STUFF
                            #region WALL_STUFF
                            if (pillar.Orientation == "LeftWall" ||
                               pillar.Orientation == "RightWall" ||
                               pillar.Orientation == "BackWall" ||
                               pillar.Orientation == "FrontWall")
                            {
                                // On a wall pillar's top, the player's Y snaps to the pillar's Y
                                // plus one unit.
                                this.Player.Matrix_Player.Translation = this.Player.Matrix_Player.Translation * Vect_XZ
                                                                                         + pillar.Matrix_Pillar.Translation * Vector3.Up;
                                this.Player.Matrix_Player.Translation += Vector3.Up;
                            }
                            #endregion WALL_STUFF

                            // Marks the player grounded for the jump logic below.
                            this.Player.isPlayerOnGround = true;
                        }
                    }
                }
                #endregion JUMPING_JOB

                #region MOBILITY_WALLS
                #region MOBILITY_WALLIS
                float upOrDown;
                foreach (Pillar P in List_Pillar_WallsToCheck)
                {
                    Pillar pillar = P;

                    // The left box pushes the player along Z. It applies only when the player's X
                    // is within half a unit of the pillar centre, or the pillar is a laser wall.
                    if ((this.Player.BB_Player.Intersects(pillar.BB_Left)))
                    {
                        // The sign of this value tells which side of the pillar centre the player
                        // stands on; a player exactly on the centre is not pushed.
                        upOrDown = this.Player.Matrix_Player.Translation.Z - pillar.CenterPoint.Z;

                        if ((this.Player.Matrix_Player.Translation.X > pillar.CenterPoint.X - .5f && this.Player.Matrix_Player.Translation.X < pillar.CenterPoint.X + 0.5f) || pillar.ColourOfPillar == "LaserWall")
                        {
                            if (upOrDown > 0)
                            {
                                // Example: centre Z = 5, minCheckPoint = 0.5 and player Z = 5.9
                                // gives a limit of 6.25, so Z becomes 6.25 while X and Y stay.
                                if (this.Player.Matrix_Player.Translation.Z < pillar.CenterPoint.Z + pillar.minCheckPoint + 0.75f)
                                {

                                    this.Player.Matrix_Player.Translation = this.Player.Matrix_Player.Translation * Vect_XY +
                                                                pillar.CenterPoint * Vector3.Backward
                                                                + Vector3.Backward * (pillar.minCheckPoint + 0.75f);
                                }
                            }

                            if (upOrDown < 0)
                            {
                                if (this.Player.Matrix_Player.Translation.Z > pillar.CenterPoint.Z - pillar.minCheckPoint - 0.75f)
                                {

                                    // The mirrored push on the negative side sets Z to centre
                                    // minus (minCheckPoint + 0.75).
                                    this.Player.Matrix_Player.Translation = this.Player.Matrix_Player.Translation * Vect_XY +
                                                                pillar.CenterPoint * Vector3.Backward
                                                                - Vector3.Backward * (pillar.minCheckPoint + 0.75f);
                                }
                            }
                        }

                    }
                    // The player's torso sphere against the front box pushes along X. It applies
                    // only while the player's Z lies within minCheckPoint of the centre.
                    if ((this.Player.BS_Player_Torso.Intersects(pillar.BB_Front)))
                    {
                        upOrDown = this.Player.Matrix_Player.Translation.X - pillar.CenterPoint.X;

                        if (this.Player.Matrix_Player.Translation.Z > pillar.CenterPoint.Z - pillar.minCheckPoint && this.Player.Matrix_Player.Translation.Z < pillar.CenterPoint.Z + pillar.minCheckPoint)
                        {
                            // Clearance of 1.5 by default, 1.75 for left-wall pillars and 2 for
                            // right-wall pillars.
                            float offsetCollisionValue = 1.5f;

                            if (pillar.Orientation == "LeftWall")
                                offsetCollisionValue = 1.75f;
                            else if (pillar.Orientation == "RightWall")
                                offsetCollisionValue = 2f;

                            if (upOrDown > 0)
                            {
                                if (this.Player.Matrix_Player.Translation.X < pillar.CenterPoint.X + offsetCollisionValue)
                                {

                                    // Example: centre X = 3, default offset and player X = 3.8.
                                    // Since 3.8 < 4.5, X becomes 3 + 1.0 = 4.0; Y and Z are kept
                                    // by Vect_YZ.
                                    this.Player.Matrix_Player.Translation = this.Player.Matrix_Player.Translation * Vect_YZ +
                                                                pillar.CenterPoint * Vector3.Right
                                                                + Vector3.Right * (offsetCollisionValue - 0.5f);
                                }
                            }

                            if (upOrDown < 0)
                            {
                                if (this.Player.Matrix_Player.Translation.X > pillar.CenterPoint.X - offsetCollisionValue)
                                {
                                    this.Player.Matrix_Player.Translation = this.Player.Matrix_Player.Translation * Vect_YZ +
                                                                pillar.CenterPoint * Vector3.Right
                                                                - Vector3.Right * (offsetCollisionValue - 0.5f);
                                }
                            }
                        }
                    }
                }
                #endregion MOBILITY_WALLIS
                #endregion MOBILITY_WALLS

                #region PlAYERJUMP
                // jump time

                this.Previous_CanJumpStatus = this.CanJumpStatus;
                // Takes the grounded state after all floor and wall corrections.
                this.CanJumpStatus = this.Player.isPlayerOnGround;

                this.canJumpLagCounter++;

                // The window counter is zero while grounded and on the first frame off the ground,
                // then counts up.
                if ((CanJumpStatus == true) || (CanJumpStatus == false && Previous_CanJumpStatus == true))
                {
                    this.canJumpLagCounter = 0;
                }
                // A Space press jumps if the player left the ground fewer than 15 frames ago, so a
                // jump just after walking off an edge still counts.
                if ( (keyboardState.IsKeyDown(Keys.Space) && (lastKeyboardState.IsKeyDown(Keys.Space) == false)) && canJumpLagCounter < 15)
                {
                    this.Player.ApplyForce(Vector3.Up * 0.2f);
                    // Setting the counter to 100 stops another jump until landing resets it.
                    this.canJumpLagCounter = 100;
                }
                // The A button allows a shorter window of under 5 frames.
                if ((gamePadState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A == ButtonState.Released) && canJumpLagCounter < 5)
                {
                    this.Player.ApplyForce(Vector3.Up * 0.2f);
                    this.canJumpLagCounter = 100;
                }
                if (this.Player.isPlayerOnGround == false)
                {
                    // Gravity adds a downward force of 0.007 each airborne frame.
                    this.Player.ApplyForce(Vector3.Up * -0.007f);
                }

                if (this.Player.isPlayerOnGround == true)
                {
                    // Standing clears all velocity, including any sideways drift.
                    this.Player.Vec3_Velocity= Vector3.Zero;
                }
                #endregion PlAYERJUMP


                #region KEEP-PLAYER_ONEXITPATCH
                // Entrance walkway floor: X between -Ent_Length and 0 and Z inside the walkway
                // width. If the player is within one unit below EntranceHeight + floorHeight, Y
                // snaps up to it. Defaults: X -12 to 0, Z 4 to 8, Y between -1 and 0.
                if ((this.Player.Matrix_Player.Translation.X < 0 && this.Player.Matrix_Player.Translation.X > -Ent_Length) &&
                   (this.Player.Matrix_Player.Translation.Z > Ent_OffsetFromOrigin && this.Player.Matrix_Player.Translation.Z < Ent_OffsetFromOrigin + Ent_Width) &&
                   (this.Player.Matrix_Player.Translation.Y < EntranceHeight + floorHeight && this.Player.Matrix_Player.Translation.Y > EntranceHeight + floorHeight - 1))
                {
                    // Multiplying by (1, 0, 1) zeroes Y before the walkway height is added back.
                    this.Player.Matrix_Player.Translation *= Vector3.One - Vector3.Up;

                    
                    this.Player.Matrix_Player.Translation += Vector3.Up * (EntranceHeight + floorHeight);
                    this.Player.isPlayerOnGround = true;
                    this.Player.Vec3_Velocity = Vector3.Zero;
                }


                
                

                // The exit walkway clamp is the same test over X from bLength to bLength +
                // Ent_Length (20 to 32 with defaults), at the exit height.
                if ((this.Player.Matrix_Player.Translation.X > bLength && this.Player.Matrix_Player.Translation.X < bLength + Ent_Length) &&
              (this.Player.Matrix_Player.Translation.Z > Ent_OffsetFromOrigin && this.Player.Matrix_Player.Translation.Z < Ent_OffsetFromOrigin + Ent_Width) &&
              (this.Player.Matrix_Player.Translation.Y < ExitHeight + floorHeight && this.Player.Matrix_Player.Translation.Y > ExitHeight + floorHeight - 1))
                {
                    this.Player.Matrix_Player.Translation *= Vector3.One - Vector3.Up;

                    
                    this.Player.Matrix_Player.Translation += Vector3.Up * (ExitHeight + floorHeight);
                    this.Player.isPlayerOnGround = true;
                    this.Player.Vec3_Velocity = Vector3.Zero;
                }
                #endregion KEEP-PLAYER_ONEXITPATCH


                // Forces resolve after every correction, so this frame's jump and gravity act from
                // the corrected position.
                this.Player.ResolveForces(gameTime);

                #region WALLOBJECTS
                foreach (EnviroSlit ES in List_EnviroSlits)
                    ES.Update(gameTime, ScreenManager);
                #endregion WALLOBJECTS

                #region OnScreenMessages
                foreach (OnScreenMessage O in List_OnScreeMessages)
                    O.Update(gameTime);
                #endregion OnScreenMessages

                #region VFX_STUFF
                foreach (PillarHitAnim PHA in List_PillarHits)
                    PHA.Update(gameTime, ScreenManager);
                #endregion VFX_STUFF
                #endregion Player_Collision
                #endregion ARROWASSIGNMEN
                #endregion COLLISIONSETUP
            }
            #region Write_Final_Stuffs
            // These run even while inactive, so on returning from pause the edge tests compare
            // against the latest stored input.
            this.previousPlayerPosition = this.Player.Matrix_Player.Translation;
            this.lastKeyboardState = keyboardState;
            this.previousGamePadState = gamePadState;

            

            #region Particle deciderFunctionality
            // Drops only the oldest particle, once per call; at most one shot a frame keeps the
            // count at 15 or fewer.
            if (List_Particle_All.Count > 15)
                List_Particle_All.RemoveAt(0);

            #endregion Particle deciderFunctionality
            #endregion Write_Final_Stuffs

        }


        public override void Draw(GameTime gameTime)
        {
            // Caches the device for the render-target switch further down.
            device = this.ScreenManager.GraphicsDevice;

                // Set opaque render state
                this.ScreenManager.GraphicsDevice.BlendState =
                    BlendState.Opaque;
                this.ScreenManager.GraphicsDevice.DepthStencilState =
                    DepthStencilState.Default;
                // Sampler slot 1 uses point sampling with clamping for the opaque pass.
                this.ScreenManager.GraphicsDevice.SamplerStates[1] =
                    SamplerState.PointClamp;

                this.ScreenManager.GraphicsDevice.Clear(Color.WhiteSmoke);

                // Every cartoon-converted model below is drawn with this technique name.
                effectTechniqueName = "Lambert";


                #region MAIN_RENDER

                #region Pillars
                // All pillars from List_Pillar_ALL draw first with the opaque state.
                foreach (Pillar P in this.List_Pillar_ALL)
                {
                    P.DrawPillar(this.ScreenManager, this.Camera.ViewMatrix, this.Camera.ProjectionMatrix, effectTechniqueName);
                }
                #endregion Pillars

                #region Control_ArteFacts

				#region Opening_Stuff
                #region Cubes
                // Opening cubes are drawn every frame, after their opening title has faded as
                // well.
                foreach (FloatingCube F in List_OpeningCube)
                    DrawModel(F.Model_Cube, F.Matrix_Cube, Camera.ViewMatrix, Camera.ProjectionMatrix, effectTechniqueName);
				#endregion Cubes

                #region Gun
                // The gun draws at the transform built in Update.
                DrawModel(GunMOdel, this.GunMatrix, Camera.ViewMatrix, Camera.ProjectionMatrix, effectTechniqueName);
                #endregion Gun

                #region EXIT
                if (this.levelNumber == 4 && this.showCap)
                    DrawModel(this.Model_StasisCap, this.Matrix_StasisCap, Camera.ViewMatrix, Camera.ProjectionMatrix, effectTechniqueName);
                if (this.levelNumber == 15 && this.showCap)
                    DrawModel(this.Model_SingCap, this.Matrix_SingCap, Camera.ViewMatrix, Camera.ProjectionMatrix, effectTechniqueName);


                // Level 26 draws the final cube and, further down, hides the timer.
                if (this.levelNumber == 26)
                    DrawModel(this.Model_FinalCube, this.Matrix_FinalCube, Camera.ViewMatrix, Camera.ProjectionMatrix, effectTechniqueName);

                #endregion EXIT
				#endregion Opening_Stuff

                #endregion Control_ArteFacts

                // The player draws after the opaque scene, before the alpha-blended exit rings.
                this.Player.Draw();
                #region EXITDOOR
                // Both exit rings use DrawAlphaModel, which needs BasicEffect meshes, at 0.75
                // alpha.
                DrawAlphaModel(this.ScreenManager.Model_Exit, Matrix_Exit, this.ScreenManager, this.Camera.ViewMatrix, this.Camera.ProjectionMatrix, 0.75f);
                DrawAlphaModel(this.ScreenManager.Model_Exittwo, Matrix_Exittwo, this.ScreenManager, this.Camera.ViewMatrix, this.Camera.ProjectionMatrix, 0.75f);
                #endregion EXITDOOR

                #region VFX_STUFF
                // Hit animations, laser walls, slits and particles draw in that order after the
                // exits.
                for (int i = 0; i < List_PillarHits.Count; i++)
                    List_PillarHits[i].DrawBallNORMALLY(this.ScreenManager, this.Camera.ViewMatrix, this.Camera.ProjectionMatrix);
                #endregion VFX_STUFF


                #region LaserWalls
                foreach (LaserWallPillar LWP in this.List_Transparent)
                    LWP.DrawAlpha(this.ScreenManager, this.Camera.ViewMatrix, this.Camera.ProjectionMatrix);
                #endregion LaserWalls

                #region WallStuff
                for (int i = 0; i < List_EnviroSlits.Count; i++)
                    List_EnviroSlits[i].DrawPillarNORMALLY(this.ScreenManager, this.Camera.ViewMatrix, this.Camera.ProjectionMatrix);
                #endregion WallStuff

                #region NormalDraws_MostlyBalls
                for (int i = 0; i < List_Particle_All.Count; i++)
                    List_Particle_All[i].DrawPillar(ScreenManager, this.Camera.ViewMatrix, this.Camera.ProjectionMatrix, effectTechniqueName);
                #endregion NormalDraws_MostlyBalls

                #region Edge
                // When the current preset enables edge detection or sketching, output is directed
                // to the back buffer.
                if ( Settings.EnableEdgeDetect || Settings.EnableSketch)
                {
                    device.SetRenderTarget(null);
                }
                #endregion Edge


                #region DrawOnly
                // Blue pillars draw with alpha after the opaque pass so whatever lies behind them
                // is already in place.
                foreach (BluePillar P in List_Pillar_Blue)
                    P.DrawAlpha(ScreenManager, this.Camera.ViewMatrix, this.Camera.ProjectionMatrix);

                foreach (OnScreenMessage O in List_OnScreeMessages)
                {
                    // A message shows only when it lies further along +X than the player, the
                    // camera faces +X, and showOSM is on.
                    if (((O.Position.X > this.Player.Matrix_Player.Translation.X) &&  this.Camera.WorldMatrix.Forward.X > 0) && showOSM )
                        O.Draw(ScreenManager, this.Camera.ViewMatrix, this.Camera.ProjectionMatrix);
                }
                #endregion DrawOnly
				

                #endregion MAIN_RENDER


                #region Post_Render_Extra
                #region WeaponSelec
                // The HUD is a single sprite batch from here to the death panel.
                this.ScreenManager.SpriteBatch.Begin();
                // The weapon name fades out after a switch, following weaponSelectAlpha.
                this.ScreenManager.SpriteBatch.DrawString(ScreenManager.SmallFont, currentWeapon.ToString(), this.Vec2_crntWpnPos,
                                                    Color.Black * weaponSelectAlpha, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
                // Inner and outer rings share the tint but turn in opposite directions.
                this.ScreenManager.SpriteBatch.Draw(ScreenManager.Texture_Reticule_Inner, this.Rec_inrRet, null, Color_Reticule, this.innerRetRot, this.Vec2_RetPos, SpriteEffects.None, 0f);
                this.ScreenManager.SpriteBatch.Draw(ScreenManager.Texture_Reticule_Outter, this.Rec_otrRet, null, Color_Reticule, -this.outterRetRot, this.Vec2_OtrRetPos, SpriteEffects.None, 0f);
                #endregion WeaponSelect

                #region LEVEL STATS
                #region Time
                // Every level but 26 shows the current and best times over a half-opacity panel,
                // faded by TransitionAlpha.
                if (levelNumber != 26)
                {
                    this.ScreenManager.SpriteBatch.Draw(ScreenManager.TimeBack, Rec_timeBackground, Rec_timeBackgroundSource, Color.White * 0.5f);

                    this.ScreenManager.SpriteBatch.DrawString(ScreenManager.SmallFont, "time : " + this.ScreenManager.ProcessTimeSpan(this.LevelCompletionTime), Vec2_TimePos,
                                                        Color.White * TransitionAlpha, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
                    this.ScreenManager.SpriteBatch.DrawString(ScreenManager.tinyFont, "best time : " + this.ScreenManager.ProcessTimeSpan(this.BestLevelCompletionTime), Vec2_BstTimePost,
                                                        Color.White * TransitionAlpha, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
                }
                #endregion Time
                #endregion LEVEL STATS
                #region Level_Title_PART_2
                this.extent = 85;
                // Both bars draw at up to 65% black, fading with the title alpha.
                this.ScreenManager.SpriteBatch.Draw(ScreenManager.blankTexture, this.Rec_TopOpenRec, Color.Black * 0.65f * this.gameTitleAlpha);
                this.ScreenManager.SpriteBatch.Draw(ScreenManager.blankTexture, this.Rec_BtmOpenRec, Color.Black * 0.65f * this.gameTitleAlpha);

                // The electric-ball icon is the fallback; stasis or singularity replace it.
                this.wpTexture = this.Texture_WPSLCT_Eball;
                if (currentWeapon == Weapons.stasis)
                    this.wpTexture = this.Texture_WPSLCT_Stasis;
                if (currentWeapon == Weapons.singularity)
                    this.wpTexture = this.Texture_WPSLCT_Singularity;
                // The icon rests at 0.4 brightness and rises to 1.4 on a switch, which the colour
                // multiply saturates at full.
                this.ScreenManager.SpriteBatch.Draw(wpTexture, this.Rec_WpTxtr, Color.White * (weaponSelectAlpha + 0.4f));
                // The level name fades with the title bars.
                this.ScreenManager.SpriteBatch.DrawString(ScreenManager.SmallFont, (LevelStats.LevelValues[levelNumber].String_Level_Name), this.Vec2_LvlNumbPos,
                                                            Color.White * gameTitleAlpha, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
                #endregion Level_Title_PART_2

                #region DeathPan
                // Full-screen black panel at the current death alpha; it is invisible at 0.
                this.ScreenManager.SpriteBatch.Draw(ScreenManager.blankTexture, Rect_FullScreen, Color.Black * currentDeathAlpha);
                #endregion DeathPan
                this.ScreenManager.SpriteBatch.End();
                #endregion Post_Render_Extra

                #region Debug_Render
                // Debug mode outlines the room boxes in green, the walkway floors in yellow, and
                // the player and exit trigger in red.
                if (this.ScreenManager.IsDebug)
                {
                    
                    DebugShapeRenderer.AddBoundingBox(BB_Floor, Color.Green);
                    DebugShapeRenderer.AddBoundingBox(BB_Ceiling, Color.Green);
                    DebugShapeRenderer.AddBoundingBox(BB_Front, Color.Green);
                    DebugShapeRenderer.AddBoundingBox(BB_Back, Color.Green);
                    DebugShapeRenderer.AddBoundingBox(BB_LeftWall, Color.Green);
                    DebugShapeRenderer.AddBoundingBox(BB_RightWall, Color.Green);

                    DebugShapeRenderer.AddBoundingBox(BB_EntranceFloor, Color.Yellow);
                    DebugShapeRenderer.AddBoundingBox(BB_ExitFloor, Color.Yellow);


                    DebugShapeRenderer.AddBoundingBox(Player.BB_Player, Color.Red);
                    DebugShapeRenderer.AddBoundingSphere(Player.BS_Player, Color.Red);
                    DebugShapeRenderer.AddBoundingBox(BB_exitTriggerBox, Color.Red);
                    
                    DebugShapeRenderer.Draw(gameTime, Camera.ViewMatrix, Camera.ProjectionMatrix);
                }
                #endregion Debug_Render

                #region Transistion_Stuff
                // If the game is transitioning on or off, fade it out to black.
                if (TransitionPosition > 0 || pauseAlpha > 0)
                {
                    // Example: fully transitioned on (TransitionAlpha 1) and fully paused
                    // (pauseAlpha 1) gives Lerp(0, 1, 0.5) = 0.5, half darkness.
                    float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                    this.ScreenManager.FadeBackBufferToBlack(alpha);
                }
                #endregion Transistion_Stuff

                
            

        }
        #region Reset_Stuff_Player_And_Camera
        /// <summary>
        /// Reset_Camera_Stuff
        /// </summary>
        private void ResetCamera()
        {
            // Drops the player back in bHeight + 40 above the start point and resets the camera,
            // as the fall check does.
            this.Player.Matrix_Player.Translation = this.Player.startingPoint + new Vector3(0, bHeight + 40, 0);

            this.Camera.ResetCamera();
        }
        #endregion Reset_Stuff_Player_And_Camera
        #region EBALLPILLARHIT
        /// <summary>
        /// Applies a particle's effect to the pillar it struck. Electric balls and stasis stop the
        /// particle; a singularity stays alive and can hit again on later frames.
        /// </summary>
        private void PillarHit(Pillar pillar, Particle particle)
        {
            #region Eball
            // An orange pillar absorbs an electric ball without activating; any other colour
            // activates. Either way the hit sound and animation follow.
            if (particle.particleType == Particle.ParticleType.Eball)
            {
                if (pillar.ColourOfPillar == "Orange")
                {
                    particle.Deactivate();
                }
                else
                {
                    pillar.EBallHit_Activate();
                    particle.Deactivate();
                }
                SoundEffect thisSoundEffect = ScreenManager.SoundEffect_EBall_Hit1;
                // Volume falls off with distance over the room length. Example: 5 units away with
                // bLength 20 gives 0.75; 20 or more gives 0 after the clamp below.
                float theVol = 1 - Vector3.Subtract(this.Player.Matrix_Player.Translation, pillar.Matrix_Pillar.Translation).Length() / this.bLength;

                

                // From 1 to 8, even values pick the second clip and 3 picks the third; 1, 5 and 7
                // keep the first.
                int theRndInt = random.Next(1, 9);
                if (theRndInt % 2 == 0)
                {
                    thisSoundEffect = ScreenManager.SoundEffect_EBall_Hit2;

                }
                else if (theRndInt % 3 == 0)
                {
                    thisSoundEffect = ScreenManager.SoundEffect_EBall_Hit3;
                }
                

                theVol = Math.Max(0, theVol);
                theVol = Math.Min(theVol, 1);

                // Played fire-and-forget, so MonoGame reuses the instance once it has finished.
                thisSoundEffect.Play(theVol, 0, 0);

                //add effects
                List_PillarHits.Add(new PillarHitAnim(pillar, 0));
            }
            #endregion Eball
            #region STASIS
            // Stasis activates pillars of every colour, orange included.
            if (particle.particleType == Particle.ParticleType.Stasis)
            {

                pillar.StasisBallHit_Activate();
                //add effects
                List_PillarHits.Add(new PillarHitAnim(pillar, 1));
                particle.Deactivate();
            }
            #endregion Stasis
            #region Singuilarity
            // A singularity activates non-orange pillars with the electric-ball effect and is not
            // deactivated here.
            if (particle.particleType == Particle.ParticleType.Singularity)
            {
                if (pillar.ColourOfPillar == "Orange")
                {

                }
                else
                {
                    pillar.EBallHit_Activate();
                }
            }
            #endregion Singuilarity
        }
        #endregion EBALLPILLARHIT

        #region DrawModels
        #region DRAW_MODELS
        #region Basic_DrawModel_WithoutMovematrix
        /// <summary>
        /// Draws the model held in the model field, which this class never assigns. Each mesh
        /// effect needs the named technique and World, View and Projection parameters.
        /// </summary>
        private void DrawModel(Matrix world, Matrix view, Matrix projection, String effectTechniqueName)
        {

            // Set opaque render state
            this.ScreenManager.GraphicsDevice.BlendState =
                BlendState.Opaque;
            this.ScreenManager.GraphicsDevice.DepthStencilState =
                DepthStencilState.Default;


            // Absolute bone transforms put each mesh at its place in the model before the world
            // matrix applies.
            Matrix[] transforms = new Matrix[this.model.Bones.Count];
            this.model.CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh mesh in this.model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {

                    effect.CurrentTechnique = effect.Techniques[effectTechniqueName];
                    Matrix localWorld = transforms[mesh.ParentBone.Index] * world;
                    effect.Parameters["World"].SetValue(localWorld);

                    effect.Parameters["View"].SetValue(view);
                    effect.Parameters["Projection"].SetValue(projection);



                }
                mesh.Draw();
            }
        }
        #endregion Basic_DrawModel_WithoutMovematrix

        #region Basic_DrawModel_WithMovematrix
        /// <summary>
        /// Same steps as the other overload, for a model passed in. It suits the cartoon-converted
        /// models whose effects expose these parameters.
        /// </summary>
        private void DrawModel(Model modelToDraw, Matrix world, Matrix view, Matrix projection, String effectTechniqueName)
        {

            // Set opaque render state
            this.ScreenManager.GraphicsDevice.BlendState =
                BlendState.Opaque;
            this.ScreenManager.GraphicsDevice.DepthStencilState =
                DepthStencilState.Default;


            Matrix[] transforms = new Matrix[modelToDraw.Bones.Count];
            modelToDraw.CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh mesh in modelToDraw.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {

                    effect.CurrentTechnique = effect.Techniques[effectTechniqueName];
                    Matrix localWorld = transforms[mesh.ParentBone.Index] * world;
                    effect.Parameters["World"].SetValue(localWorld);

                    effect.Parameters["View"].SetValue(view);
                    effect.Parameters["Projection"].SetValue(projection);



                }
                mesh.Draw();
            }
        }
        #endregion Basic_DrawModel_WithMovematrix
        /// <summary>
        /// Draws a BasicEffect model blended at the given alpha with default lighting and emissive
        /// em. Models converted by ChangeEffectUsedByModel would fail the BasicEffect cast in the
        /// loop.
        /// </summary>
        private void DrawAlphaModel(Model modelToDraw, Matrix ModelMatrix, ScreenManager ScreenManager, Matrix view, Matrix projection, float alhpa)
        {

            // Set alpha blended render state
            ScreenManager.GraphicsDevice.BlendState =
                BlendState.AlphaBlend;

            // Depth testing stays on, so blended models are still hidden behind nearer opaque
            // geometry.
            ScreenManager.GraphicsDevice.DepthStencilState =
                DepthStencilState.Default;


            Matrix[] transforms = new Matrix[modelToDraw.Bones.Count];
            modelToDraw.CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh mesh in modelToDraw.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {

                    effect.EnableDefaultLighting();
                    effect.World = transforms[mesh.ParentBone.Index] * ModelMatrix;
                    effect.Alpha = alhpa;
                    effect.EmissiveColor = Vector3.One * this.em;
                    effect.View = view;
                    // project
                    effect.Projection = projection;

                }

                mesh.Draw();
            }
        }
        #endregion DRAW_MODELS
        /// <summary>
        /// Replaces each BasicEffect on the model with a clone of the given effect, copying texture
        /// and texture-enabled settings. The mapping is per call, so clones are shared between
        /// parts of one model only.
        /// </summary>
        public static void ChangeEffectUsedByModel(Model model, Effect replacementEffect)
        {
            // Table of all the effects we have already converted to cartoon rendering
            // (so we only need to process each one of them once).
            Dictionary<Effect, Effect> effectMappings = new Dictionary<Effect, Effect>();

            // Look up all the effects used by this model.
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect oldEffect in mesh.Effects)
                {
                    // Only create one cartoon effect per unique input effect.
                    if (!effectMappings.ContainsKey(oldEffect))
                    {
                        // One clone per distinct source effect keeps parts that shared an effect
                        // sharing its replacement.
                        Effect newEffect = replacementEffect.Clone();

                        // Copy texture settings from model to newEffect
                        newEffect.Parameters["Texture"].SetValue(oldEffect.Texture);
                        newEffect.Parameters["TextureEnabled"].SetValue(oldEffect.TextureEnabled);

                        effectMappings.Add(oldEffect, newEffect);
                    }
                }

                // Run through all the model part to switch over to our new effects.
                foreach (ModelMeshPart part in mesh.MeshParts)
                {
                    // Every part's effect is one of its mesh's effects, so the lookup finds the
                    // entry added above.
                    part.Effect = effectMappings[part.Effect];
                }
            }
        }

        #region Cartoon_Drawing_Stuffs
        /// <summary>
        /// Draws sceneRenderTarget full screen through postprocessEffect, with its technique picked
        /// from the current preset.
        /// </summary>
        private void ApplyPostprocess()
        {
            EffectParameterCollection parameters = postprocessEffect.Parameters;

            // Set effect parameters controlling the sketch intensity.
            if (Settings.EnableSketch)
            {
                // Sketch settings, including the jitter offset and hatch texture, are set only
                // when sketching is on.
                parameters["SketchThreshold"].SetValue(Settings.SketchThreshold);
                parameters["SketchBrightness"].SetValue(Settings.SketchBrightness);
                parameters["SketchJitter"].SetValue(sketchJitter);
                parameters["SketchTexture"].SetValue(sketchTexture);
            }

            // Set effect parameters controlling the edge detection sensitivity.
            string techniqueName;

            // With edge detection on, the technique is EdgeDetect, EdgeDetectColorSketch or
            // EdgeDetectMonoSketch. With it off, ColorSketch or MonoSketch is picked even when
            // sketching is disabled.
            if (Settings.EnableEdgeDetect)
            {
                Vector2 resolution = new Vector2(sceneRenderTarget.Width,
                                                 sceneRenderTarget.Height);

                // The normal-depth target is sampled as a texture by the edge pass.
                Texture2D normalDepthTexture = normalDepthRenderTarget;

                parameters["EdgeWidth"].SetValue(Settings.EdgeWidth);
                parameters["EdgeIntensity"].SetValue(Settings.EdgeIntensity);
                parameters["ScreenResolution"].SetValue(resolution);
                parameters["NormalDepthTexture"].SetValue(normalDepthTexture);

                // Choose between four different rendering techniques.
                if (Settings.EnableSketch)
                {
                    if (Settings.SketchInColor)
                        techniqueName = "EdgeDetectColorSketch";
                    else
                        techniqueName = "EdgeDetectMonoSketch";
                }
                else
                    techniqueName = "EdgeDetect";
            }
            else
            {
                // If edge detection is off, just pick one of the sketch techniques.
                if (Settings.SketchInColor)
                    techniqueName = "ColorSketch";
                else
                    techniqueName = "MonoSketch";
            }

            // Activate the appropriate effect technique.
            postprocessEffect.CurrentTechnique = postprocessEffect.Techniques[techniqueName];

            // Draw a fullscreen sprite to apply the postprocessing effect.
            ScreenManager.SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque, null, null, null,
                                            postprocessEffect);

            // Opaque blending writes the processed scene straight over the back buffer.
            ScreenManager.SpriteBatch.Draw(sceneRenderTarget, Vector2.Zero, Color.White);

            ScreenManager.SpriteBatch.End();
        }
        #endregion Cartoon_Drawing_Stuffs

        #endregion DrawModels








        #region PillarAdd
        /// <summary>
        /// Adds a red pillar ringed by white pillars
        /// </summary>
        public void AddRedPillar(int i, float b, int j, String orientation, float RedPillarHeight, float WhitePillarOffset)
        {
            // Puts a red pillar at floor cell (i, j) and overwrites its eight neighbours with
            // white pillars linked into the red one's list. Example: i = 3, j = 2, b = 1 puts red
            // at (4, height, 3) and whites over X 3 to 5 and Z 2 to 4. i and j must be at least 1
            // and two less than the array bounds, or an index throws.
            RedPillar newRedPillar = new RedPillar(Model_RedPillar, orientation, new Vector3(i * b + 1, RedPillarHeight, j * b + 1));

            Array_Pillar_Floor[i - 1, j - 1] = new WhitePillar(Model_WhitePillar, orientation, new Vector3((i - 1) * b + 1, WhitePillarOffset, (j - 1) * b + 1));
            Array_Pillar_Floor[i - 1, j] = new WhitePillar(Model_WhitePillar, orientation, new Vector3((i - 1) * b + 1, WhitePillarOffset, j * b + 1));
            Array_Pillar_Floor[i - 1, j + 1] = new WhitePillar(Model_WhitePillar, orientation, new Vector3((i - 1) * b + 1, WhitePillarOffset, (j + 1) * b + 1));

            Array_Pillar_Floor[i, j - 1] = new WhitePillar(Model_WhitePillar, orientation, new Vector3(i * b + 1, WhitePillarOffset, (j - 1) * b + 1));
            Array_Pillar_Floor[i, j + 1] = new WhitePillar(Model_WhitePillar, orientation, new Vector3(i * b + 1, WhitePillarOffset, (j + 1) * b + 1));

            Array_Pillar_Floor[i + 1, j - 1] = new WhitePillar(Model_WhitePillar, orientation, new Vector3((i + 1) * b + 1, WhitePillarOffset, (j - 1) * b + 1));
            Array_Pillar_Floor[i + 1, j] = new WhitePillar(Model_WhitePillar, orientation, new Vector3((i + 1) * b + 1, WhitePillarOffset, j * b + 1));
            Array_Pillar_Floor[i + 1, j + 1] = new WhitePillar(Model_WhitePillar, orientation, new Vector3((i + 1) * b + 1, WhitePillarOffset, (j + 1) * b + 1));

            newRedPillar.List_ThisPillar_List.Add(Array_Pillar_Floor[i - 1, j - 1]);
            newRedPillar.List_ThisPillar_List.Add(Array_Pillar_Floor[i - 1, j]);
            newRedPillar.List_ThisPillar_List.Add(Array_Pillar_Floor[i - 1, j + 1]);

            newRedPillar.List_ThisPillar_List.Add(Array_Pillar_Floor[i, j - 1]);
            newRedPillar.List_ThisPillar_List.Add(Array_Pillar_Floor[i, j + 1]);

            newRedPillar.List_ThisPillar_List.Add(Array_Pillar_Floor[i + 1, j - 1]);
            newRedPillar.List_ThisPillar_List.Add(Array_Pillar_Floor[i + 1, j]);
            newRedPillar.List_ThisPillar_List.Add(Array_Pillar_Floor[i + 1, j + 1]);


            // The red pillar goes into its cell last, then it and its eight whites join
            // List_Pillar_ALL.
            Array_Pillar_Floor[i, j] = newRedPillar;
            this.List_Pillar_ALL.Add((Array_Pillar_Floor[i, j]));

            foreach (Pillar P in newRedPillar.List_ThisPillar_List)
                this.List_Pillar_ALL.Add(P);

            // Listing it as red makes particles hit it by bounding volume and updates it every
            // frame.
            List_Pillar_Red.Add(Array_Pillar_Floor[i, j]);
        }

        /// <summary>
        /// Puts a blue pillar at floor cell (i, j) with eight plain gray pillars around it, at the
        /// same spacing and index limits as AddRedPillar. The blue one's height comes from the
        /// RedPillarHeight argument.
        /// </summary>
        public void AddBluePillar(int i, float b, int j, String orientation, float RedPillarHeight, float GreyPillarOffset)
        {
            BluePillar newBluePillaar = new BluePillar(Model_BluePillar, orientation, new Vector3(i * b + 1, RedPillarHeight, j * b + 1));

            Array_Pillar_Floor[i - 1, j - 1] = new Pillar(Model_GrayPillar, orientation, new Vector3((i - 1) * b + 1, GreyPillarOffset, (j - 1) * b + 1));
            Array_Pillar_Floor[i - 1, j] = new Pillar(Model_GrayPillar, orientation, new Vector3((i - 1) * b + 1, GreyPillarOffset, j * b + 1));
            Array_Pillar_Floor[i - 1, j + 1] = new Pillar(Model_GrayPillar, orientation, new Vector3((i - 1) * b + 1, GreyPillarOffset, (j + 1) * b + 1));

            Array_Pillar_Floor[i, j - 1] = new Pillar(Model_GrayPillar, orientation, new Vector3(i * b + 1, GreyPillarOffset, (j - 1) * b + 1));
            Array_Pillar_Floor[i, j + 1] = new Pillar(Model_GrayPillar, orientation, new Vector3(i * b + 1, GreyPillarOffset, (j + 1) * b + 1));

            Array_Pillar_Floor[i + 1, j - 1] = new Pillar(Model_GrayPillar, orientation, new Vector3((i + 1) * b + 1, GreyPillarOffset, (j - 1) * b + 1));
            Array_Pillar_Floor[i + 1, j] = new Pillar(Model_GrayPillar, orientation, new Vector3((i + 1) * b + 1, GreyPillarOffset, j * b + 1));
            Array_Pillar_Floor[i + 1, j + 1] = new Pillar(Model_GrayPillar, orientation, new Vector3((i + 1) * b + 1, GreyPillarOffset, (j + 1) * b + 1));

            this.List_Pillar_ALL.Add(Array_Pillar_Floor[i - 1, j - 1]);
            this.List_Pillar_ALL.Add(Array_Pillar_Floor[i - 1, j]);
            this.List_Pillar_ALL.Add(Array_Pillar_Floor[i - 1, j + 1]);

            this.List_Pillar_ALL.Add(Array_Pillar_Floor[i, j - 1]);
            this.List_Pillar_ALL.Add(Array_Pillar_Floor[i, j + 1]);

            this.List_Pillar_ALL.Add(Array_Pillar_Floor[i + 1, j - 1]);
            this.List_Pillar_ALL.Add(Array_Pillar_Floor[i + 1, j]);
            this.List_Pillar_ALL.Add(Array_Pillar_Floor[i + 1, j + 1]);


            // The blue pillar is stored last and joins both List_Pillar_ALL and List_Pillar_Blue,
            // where the contact check for updateOrange reads it.
            Array_Pillar_Floor[i, j] = newBluePillaar;
            this.List_Pillar_ALL.Add((Array_Pillar_Floor[i, j]));

            List_Pillar_Blue.Add(Array_Pillar_Floor[i, j]);
        }

        #endregion PillarAdd



        #region Final_Level_End_Time_Stuffs
        /// <summary>
        /// Marks the level done and builds the results text. A strictly faster time is saved to the
        /// profile as the new best, so ties are not records, and a stored best of zero can never be
        /// beaten.
        /// </summary>
        public void FinalString()
        {
            this.isDone = true;
            titleBlock = "RESULTS";

            if (LevelCompletionTime.TotalMilliseconds < BestLevelCompletionTime.TotalMilliseconds)
            {
                // The time is stored after a cast to float.
                LevelStats.LevelValues[levelNumber].Double_LevelTimeInMilliSeconds = (float)LevelCompletionTime.TotalMilliseconds;
                this.ScreenManager.Profile.SaveProfile();

                titleBlock += " - NEW RECORD";

            }

            // The best line shows BestLevelCompletionTime as loaded in LoadContent, which this
            // method does not change.
            message = "\n" + LevelStats.LevelValues[levelNumber].String_Level_Name +  "\n\ntime : " +
                                                         this.ScreenManager.ProcessTimeSpan(this.LevelCompletionTime) +
                                                         "\nbest : " +
                                                         this.ScreenManager.ProcessTimeSpan(this.BestLevelCompletionTime);


        }
        #endregion Final_Level_END_Time_Stuffs
        /// <summary>
        /// Tests against bounds one unit outside the room on each side, and two past bWidth on Z,
        /// all exclusive. With defaults, X runs -1 to 21, Y -1 to 7 and Z -1 to 18. Edge positions
        /// pass here, and the grid lookups that follow can then throw.
        /// </summary>
        private Boolean IsWithInBounds(Vector3 positionToCheck)
        {
            isIn = false;
            if ((positionToCheck.X > -1 && positionToCheck.X < bLength + 1)
                && (positionToCheck.Y > -1 && positionToCheck.Y < bHeight + 1)
                && (positionToCheck.Z > -1 && positionToCheck.Z < bWidth + 2))
            {
                isIn = true;
            }

            return isIn;
        }
        #endregion GameScreen_Methods
        #endregion Methods
    }
}
