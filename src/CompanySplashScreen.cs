/*
 * Shows a full-screen company image and then adds a SplashScreen, either after 250 updates or when
 * the player selects the single blank menu entry. The handler clears idling so that a selection
 * before the 250th update stops the timed path from adding a second SplashScreen. Cancel is
 * ignored, so the screen cannot be backed out of.
 */
using System; 
using Microsoft.Xna.Framework; 
using Microsoft.Xna.Framework.Content; 
using Microsoft.Xna.Framework.Graphics; 
using Microsoft.Xna.Framework.Input.Touch; 
using GRID_XNA_INDIE; 

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// The splash screen.
    /// </summary>
    class CompanySplashScreen : MenuScreen
    {
        ContentManager content; 
        private Texture2D Text_EntryImage; 
        private Texture2D Text_EntryImage_Over; 
        private Random rand; 
        /// <summary>
        /// Stays true until the entry is selected, and gates the timed hand-off in Update.
        /// </summary>
        private bool idling = true; 
        /// <summary>
        /// Counts Update calls, not elapsed time; at 60 updates per second, 250 is about 4.2
        /// seconds.
        /// </summary>
        int counter = 0;

        public CompanySplashScreen()
            : base("")
        {
            this.TransitionOnTime = TimeSpan.FromSeconds(0.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // Create our menu entries.

            MenuEntry back = new MenuEntry("");
            back.Selected += back_Selected;
            MenuEntries.Add(back);
        }


        void back_Selected(object sender, PlayerIndexEventArgs e)
        {
            idling = false; 
            ScreenManager.AddScreen(new SplashScreen(), e.PlayerIndex);
        }


        /// <summary>
        /// Responds to user pressing the cancel button.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
        }

        #region load and unload

        public override void LoadContent()
        {
            // Created once, so a later LoadContent call reuses the same manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            Text_EntryImage = content.Load<Texture2D>("Images/CompanyScreen"); 
            Text_EntryImage_Over = content.Load<Texture2D>("Images/CompanyScreen_Blue");
        }

        public override void UnloadContent()
        {
            // Releases both textures loaded through this screen's own manager.
            content.Unload();
        }

        #endregion


        /// <summary>
        /// Updates the splash screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            counter += 1;
            // Equality fires only on the 250th update, so the screen is added at most once this
            // way.
            if (counter == 250 && idling == true)
            {
                ScreenManager.AddScreen(new SplashScreen(), null); 
            }
            // Passes false rather than the real coveredByOtherScreen value, so the base update is
            // told this screen is uncovered.
            base.Update(gameTime, otherScreenHasFocus, false);
        }


        /// <summary>
        /// Draws the splash screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport; 
            Rectangle rectangle = new Rectangle(0, 0, viewport.Width, viewport.Height);


            spriteBatch.Begin(); 
            // Stretches the image to the viewport; multiplying by TransitionAlpha fades it with
            // the 0.5-second transitions.
            spriteBatch.Draw(Text_EntryImage, rectangle, Color.White * TransitionAlpha); 
            spriteBatch.End();
        }
    }
}
