#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// A popup message box screen, used to display "are you sure?"
    /// confirmation messages.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        #region Fields

        string message;
        Texture2D gradientTexture, aBtnTexture, bBtnTexture;

        #endregion

        #region Events

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        #endregion

        #region Initialization

        /// <summary>
        /// The message is followed by the "ok" and "cancel" labels that the A and B icons sit
        /// beside.
        /// </summary>
        public MessageBoxScreen(string message)
        {
            this.message = message + "\n\n       ok              cancel";

            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        /// <summary>
        /// Uses the game's shared ContentManager, so later message boxes get the same textures
        /// back without loading them again.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            gradientTexture = content.Load<Texture2D>("MenuImgs/MenuItem");
            aBtnTexture = content.Load<Texture2D>("MenuImgs/xboxControllerButtonA");
            bBtnTexture = content.Load<Texture2D>("MenuImgs/xboxControllerButtonB");
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Responds to user input, accepting or cancelling the message box.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Raise the accepted event, then exit the message box.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                ScreenManager.SoundEffect_MenuConfirm.Play();

                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // Raise the cancelled event, then exit the message box.
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ScreenManager.SoundEffect_MenuError.Play();

                ExitScreen();
            }
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws the message box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.SmallFont;

            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // Center the message text in the viewport.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 textSize = font.MeasureString(message);
            Vector2 textPosition = (viewportSize - textSize) / 2;

            // The background includes a border somewhat larger than the text itself.
            const int hPad = 32;
            const int vPad = 16;

            Rectangle backgroundRectangle = new Rectangle((int)textPosition.X - hPad,
                                                          (int)textPosition.Y - vPad,
                                                          (int)textSize.X + hPad * 2,
                                                          (int)textSize.Y + vPad * 2);

            // The 32x32 icons stand on the last line, beside "ok" and "cancel".
            const int btnSize = 32;
            int btnY = (int)(textPosition.Y + textSize.Y) - btnSize;
            Rectangle aButtonRectangle = new Rectangle((int)textPosition.X, btnY, btnSize, btnSize);
            Rectangle bButtonRectangle = new Rectangle((int)textPosition.X + 150, btnY, btnSize, btnSize);

            spriteBatch.Begin();

            spriteBatch.Draw(gradientTexture, backgroundRectangle, Color.DarkOrange * TransitionAlpha);
            spriteBatch.Draw(aBtnTexture, aButtonRectangle, Color.White * TransitionAlpha);
            spriteBatch.Draw(bBtnTexture, bButtonRectangle, Color.White * TransitionAlpha);

            spriteBatch.DrawString(font, message, textPosition, Color.White * TransitionAlpha);

            spriteBatch.End();
        }

        #endregion
    }
}
