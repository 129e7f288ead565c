#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// The loading screen coordinates transitions between the menu system and the game
    /// itself. Load tells every screen that is up to transition off; once they are gone, the
    /// loading screen adds the screens it was given. A slow load shows "Loading..." meanwhile,
    /// under the caller's message when there is one ("Chapter 1").
    /// </summary>
    class LoadingScreen : GameScreen
    {
        #region Fields

        bool loadingIsSlow;
        bool otherScreensAreGone;
        string message;

        GameScreen[] screensToLoad;

        #endregion

        #region Initialization

        private LoadingScreen(string message, bool loadingIsSlow, GameScreen[] screensToLoad)
        {
            this.message = message;
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
        }

        public static void Load(ScreenManager screenManager, bool loadingIsSlow,
                                PlayerIndex? controllingPlayer,
                                params GameScreen[] screensToLoad)
        {
            Load(null, screenManager, loadingIsSlow, controllingPlayer, screensToLoad);
        }

        public static void Load(string message, ScreenManager screenManager, bool loadingIsSlow,
                                PlayerIndex? controllingPlayer,
                                params GameScreen[] screensToLoad)
        {
            // Tell all the current screens to transition off.
            foreach (GameScreen screen in screenManager.GetScreens())
                screen.ExitScreen();

            LoadingScreen loadingScreen = new LoadingScreen(message, loadingIsSlow, screensToLoad);

            screenManager.AddScreen(loadingScreen, controllingPlayer);
        }

        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // If all the previous screens have finished transitioning off, it is time to
            // actually perform the load.
            if (otherScreensAreGone)
            {
                ScreenManager.RemoveScreen(this);

                foreach (GameScreen screen in screensToLoad)
                {
                    if (screen != null)
                    {
                        ScreenManager.AddScreen(screen, ControllingPlayer);
                    }
                }

                // A long load would otherwise count as one big first update step.
                ScreenManager.Game.ResetElapsedTime();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // The load waits until this screen is the only one left and has been drawn fully
            // on, so the "Loading..." text is on screen before the long load starts.
            if ((ScreenState == ScreenState.Active) &&
                (ScreenManager.GetScreens().Length == 1))
            {
                otherScreensAreGone = true;
            }

            if (loadingIsSlow)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                SpriteFont font = ScreenManager.SmallFont;

                const string loadingText = "Loading...";

                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
                Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
                Vector2 textPosition = (viewportSize - font.MeasureString(loadingText)) / 2;

                Color color = Color.White * TransitionAlpha;

                spriteBatch.Begin();
                if (message != null)
                    spriteBatch.DrawString(font, message, textPosition - new Vector2(0, 2 * font.LineSpacing), color);
                spriteBatch.DrawString(font, loadingText, textPosition, color);
                spriteBatch.End();
            }
        }

        #endregion
    }
}
