using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;


namespace GRID_XNA_INDIE
{
    /// <summary>
    /// A popup message box screen, used to display "are you sure?"
    /// confirmation messages.
    /// </summary>
    class EndOfLevelMessageBoxScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// This holds the caller's text with the button prompt line already appended.
        /// </summary>
        string message;

        Texture2D gradientTexture;
        Texture2D aBtnTexture;
        Texture2D bBtnTexture;

        #endregion

        #region Events

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor automatically includes the standard "A=ok, B=cancel"
        /// usage text prompt.
        /// </summary>
        public EndOfLevelMessageBoxScreen(string message)
            : this(message, true)
        { }

        /// <summary>
        /// The one-argument and bool constructors never set this, so they keep this placeholder.
        /// </summary>
        string title = "<TITLE>";

        /// <summary>
        /// Constructor lets the caller specify whether to include the standard
        /// "A=ok, B=cancel" usage text prompt.
        /// </summary>
        public EndOfLevelMessageBoxScreen(string message, bool includeUsageText)
        {
            // The "next" and "retry" labels line up with the A and B icons that Draw places near
            // the bottom of the text.
            if (includeUsageText)
                this.message = message + "\n\n   next\tretry";
            else
                this.message = message;

            // As a popup, the level beneath stays on screen, and Draw darkens it.
            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public EndOfLevelMessageBoxScreen(string message, string Title)
        {
            // This constructor always appends the prompt, so the button icons always have labels
            // beside them.
            this.message = message + "\n\n    next\tretry";
            title = Title;

            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }


        /// <summary>
        /// Loads graphics content for this screen. This uses the shared ContentManager
        /// provided by the Game class, so the content will remain loaded forever.
        /// Whenever a subsequent MessageBoxScreen tries to load this same content,
        /// it will just get back another reference to the already loaded data.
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

            

            // We pass in our ControllingPlayer, which may either be null (to
            // accept input from any player) or a specific index. If we pass a null
            // controlling player, the InputState helper returns to us which player
            // actually provided the input. We pass that through to our Accepted and
            // Cancelled events, so they can tell which player triggered them.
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

                // Cancel means retry here, and it plays the error sound, not the confirm sound.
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
            SpriteFont borderFont = ScreenManager.tinyFont;

            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2f / 3f);

            // Center the message text in the viewport.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            Vector2 textSize = borderFont.MeasureString(message);

            // The orange bar is sized from the title, not the message.
            Vector2 titleSize = font.MeasureString(title);
            Vector2 textPosition = (viewportSize - textSize) / 2;

            // The background includes a border somewhat larger than the text itself.
            const int hPad = 32;
            const int vPad = 16;

            // The bar sits 42 px left of and 26 px above the text. Its size is title width + 32 by
            // title height + 8, so a 200x30 title gives 232x38.
            Rectangle backgroundRectangle = new Rectangle((int)textPosition.X - hPad -10,
                                                          (int)textPosition.Y - vPad -10,
                                                          (int)titleSize.X + hPad,
                                                          (int)titleSize.Y + vPad/2);

            const int padding = 3;
            const int lRightArrowLocation = 32;
           

            // This adds 3 px on every side, so the black border shows as a frame around the orange
            // bar.
            Rectangle borderRectangle = new Rectangle(backgroundRectangle.X - padding,
                                                    backgroundRectangle.Y - padding,
                                                    backgroundRectangle.Width + 2*padding,
                                                    backgroundRectangle.Height + 2 * padding);

            // The shadow is sized from the whole message: text width + 70 by text height + 14.
            Rectangle shadowBackgroundRectangle = new Rectangle((int)textPosition.X - hPad - padding - 10,
                                                       (int)textPosition.Y - vPad/2 - padding - 5,
                                                       (int)textSize.X + hPad*2 + 2*padding,
                                                       (int)textSize.Y + vPad/2 + 2*padding);

            // The icons are 32x32, placed 64 px above the bottom of the measured text. A is at x −
            // 5 and B is at x + 110, beside "next" and "retry".
            Rectangle yButtonRectangle = new Rectangle((int)textPosition.X - 5,
                                                    (int)textPosition.Y + (int)textSize.Y - (lRightArrowLocation*2),
                                                       lRightArrowLocation, lRightArrowLocation);

            Rectangle bButtonRectangle = new Rectangle((int)textPosition.X + 110,
                                                   (int)textPosition.Y + (int)textSize.Y - (lRightArrowLocation*2),
                                                      lRightArrowLocation, lRightArrowLocation);

            // Every colour is scaled by TransitionAlpha, so the whole box fades over the 0.2 s
            // transitions.
            Color borderColor = Color.DarkOrange*TransitionAlpha;

            // In the default mode sprites are drawn in call order: shadow, then border, then bar,
            // then icons and text on top.
            spriteBatch.Begin();

            // Draw the background rectangle.
            spriteBatch.Draw(gradientTexture, shadowBackgroundRectangle, Color.Black*TransitionAlpha*.5f);
            spriteBatch.Draw(gradientTexture, borderRectangle, Color.Black*TransitionAlpha);
            spriteBatch.Draw(gradientTexture, backgroundRectangle, borderColor);

            spriteBatch.Draw(aBtnTexture, yButtonRectangle , Color.White*TransitionAlpha );
            spriteBatch.Draw(bBtnTexture, bButtonRectangle , Color.White*TransitionAlpha );

            

            // The title is drawn 20 px up and left of the message.
            spriteBatch.DrawString(font, title, textPosition - new Vector2(20f, 20f), Color.White * TransitionAlpha);

            spriteBatch.DrawString(borderFont, message, textPosition, Color.White*TransitionAlpha);

            spriteBatch.End();

        }

        #endregion
        
    }
}
