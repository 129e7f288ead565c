/*
 * Shows a credits screen over the MenuScreen base, which draws the title, the orange menu panel
 * and the entries. Its only entry is "back", and choosing it exits the screen the same way the
 * cancel input does. Draw lets the base finish its own SpriteBatch pass first. It then opens a
 * second pass in which two pairs of coloured bands slide in from opposite sides as TransitionAlpha
 * rises. Text, logos and QR-code textures fade in with that same alpha.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using System.Collections.Generic;

namespace GRID_XNA_INDIE
{
    class CreditsMenuScreen : MenuScreen
    {
        MenuEntry ControlMenuEntry;
        MenuEntry MusicMenuEntry;
        MenuEntry debugMeshMenuEntry;

        /// <summary>
        /// Passing "credits" to the base sets the title that MenuScreen.Draw renders above the menu
        /// panel.
        /// </summary>
        public CreditsMenuScreen() : base("credits")
        {
            //Add resolution settings
            resolutions = new List<string>();

            MenuEntry backMenuEntry = new MenuEntry("back");
            // Subscribing the OnCancel(object, PlayerIndexEventArgs) overload means that picking
            // "back" runs the same OnCancel path as the cancel button, ending in ExitScreen.
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(backMenuEntry);
        }

        // series of possible resolutions

        
        private List<string> resolutions;

        // state of the current resolution
        private static int currentResolution = 0;
        // whether we are in fullscreen right now
        private static bool isFullScreen = true;

        #region Update and Draw


        public override void LoadContent()
        {
            base.LoadContent();
        }


        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            // A new Begin is valid here because base.Draw has already called End on the shared
            // SpriteBatch.
            ScreenManager.SpriteBatch.Begin();

            // Draw the background bands
            ScreenManager.SpriteBatch.Draw(ScreenManager.blankTexture, new Rectangle(0, 46, (int)((ScreenManager.GraphicsDevice.Viewport.Width * TransitionAlpha) - 196), 258), Color.Black);
            // The upper band's width grows with alpha. For example, on a 1280-pixel viewport it is
            // 1280*1-196 = 1084 px when fully on. The lower band's left edge is
            // Width*(1-alpha)+196, so it enters from the right edge and stops at x = 196.
            ScreenManager.SpriteBatch.Draw(ScreenManager.blankTexture, new Rectangle((int)(ScreenManager.GraphicsDevice.Viewport.Width * (1 - TransitionAlpha) + 196), 346, ScreenManager.GraphicsDevice.Viewport.Width, 258), Color.Black);

            // The coloured bands are drawn after the black ones and inset by 4 px (y 50 vs 46,
            // height 250 vs 258, offset 200 vs 196), so the black shows as a border on the top,
            // bottom and inner edge.
            ScreenManager.SpriteBatch.Draw(ScreenManager.blankTexture, new Rectangle(0, 50, (int)((ScreenManager.GraphicsDevice.Viewport.Width * TransitionAlpha) - 200), 250), Color.DeepSkyBlue);
            ScreenManager.SpriteBatch.Draw(ScreenManager.blankTexture, new Rectangle((int)(ScreenManager.GraphicsDevice.Viewport.Width * (1 - TransitionAlpha) + 200), 350, ScreenManager.GraphicsDevice.Viewport.Width, 250), Color.DeepPink);

            // Multiplying the colour by TransitionAlpha fades each label in and out along with the
            // screen transition.
            ScreenManager.SpriteBatch.DrawString(ScreenManager.SmallFont, "Brightfold", new Vector2(475, 100),  Color.White * TransitionAlpha);
            ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "interactive", new Vector2(475, 116), Color.White * TransitionAlpha);
            ScreenManager.SpriteBatch.DrawString(ScreenManager.SmallFont, "website", new Vector2(750, 80), Color.White * TransitionAlpha);

            ScreenManager.SpriteBatch.DrawString(ScreenManager.SmallFont, "sam rivers", new Vector2(435, 400), Color.White * TransitionAlpha);
            ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "music", new Vector2(435, 416), Color.White * TransitionAlpha);
            ScreenManager.SpriteBatch.DrawString(ScreenManager.SmallFont, "website", new Vector2(650, 380), Color.White * TransitionAlpha);

            // Logos and QR codes use fixed pixel rectangles that do not scale with the viewport
            // size.
            ScreenManager.SpriteBatch.Draw(ScreenManager.Texture_LOGO_Company, new Rectangle(300, 100, 150, 150), Color.White * TransitionAlpha);
            ScreenManager.SpriteBatch.Draw(ScreenManager.Texture_LOGO_Music, new Rectangle(275, 400, 150, 150), Color.White * TransitionAlpha);

            ScreenManager.SpriteBatch.Draw(ScreenManager.Texture_QRCODE_Company, new Rectangle(800, 110, 150, 150), Color.White * TransitionAlpha);
            ScreenManager.SpriteBatch.Draw(ScreenManager.Texture_QRCODE_Music, new Rectangle(700, 425, 150, 150), Color.White * TransitionAlpha);
            
            ScreenManager.SpriteBatch.End();
        }


        #endregion


        #region MenuEntry Input Event Handlers


        /// <summary>
        /// Forwards to MenuScreen.OnCancel, which calls ExitScreen. Both the back entry and the
        /// cancel input reach this method.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            base.OnCancel(playerIndex);
        }


        #endregion
    }
}
