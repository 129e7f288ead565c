/*
 * Shows one full-screen image that fades in and out over half a second each way. The screen is a
 * MenuScreen with one blank entry. Choosing that entry, or reaching the 250th Update call while
 * still idling, adds a BackgroundScreen and then a PressStartScreen on top. The image comes from a
 * ContentManager that this screen creates and unloads itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using System;


namespace GRID_XNA_INDIE
{
    class SplashScreen : MenuScreen
    {
        ContentManager content;
        Texture2D Text_EntryImage;
        /// <summary>
        /// idling becomes false once the entry is chosen, which skips the timed push at count 250.
        /// </summary>
        bool idling = true;
        int counter = 0;

        public SplashScreen()
            : base("")
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            MenuEntry back = new MenuEntry("");
            back.Selected += back_Selected;
            MenuEntries.Add(back);
        }
        void back_Selected(object sender, PlayerIndexEventArgs e)
        {
            idling = false;
            ScreenManager.AddScreen(new BackgroundScreen(), e.PlayerIndex);
            ScreenManager.AddScreen(new PressStartScreen(), e.PlayerIndex);
        }
        /// <summary>
        /// This empty override means cancelling does nothing on this screen.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {

        }


        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            Text_EntryImage = content.Load<Texture2D>("Images/SplashScreen");
        }
        public override void UnloadContent()
        {
            content.Unload();
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus,  bool coveredByOtherScreen)
        {
            counter++;
            // The delay counts Update calls, not elapsed time. It triggers on the 250th call only
            // while idling is still true.
            if (counter == 250 && idling)
            {
                // No player index is available here, so both screens are added with null.
                ScreenManager.AddScreen(new BackgroundScreen(), null);
                ScreenManager.AddScreen(new PressStartScreen(), null);

            }

            

            // Passing false in place of coveredByOtherScreen means the base update never sees this
            // screen as covered by the screens it adds.
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            spriteBatch.Begin();
            // Tinting with white scaled by TransitionAlpha makes the stretched image fade along
            // with the screen's transitions.
            spriteBatch.Draw(Text_EntryImage, fullscreen,
                             Color.White * TransitionAlpha);
           
            spriteBatch.End();
        }
    }
}
