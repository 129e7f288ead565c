using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using EasyStorage;

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// A popup message box screen, used to display end of level
    /// messages.
    /// </summary>
    class EndOfTrialLevelMessageBoxScreen : GameScreen
    {
        #region Fields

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
        /// Placeholder title, shown only when the constructor without a title is used.
        /// </summary>
        private string title = "<TITLE>";
        /// <summary>
        /// Constructor automatically includes the standard "next / retry"
        /// usage text prompt.
        /// </summary>
        public EndOfTrialLevelMessageBoxScreen(string message)
            : this(message, true)
        {
        }


        /// <summary>
        /// Constructor lets the caller specify whether to include the standard
        /// "next / retry" usage text prompt.
        /// </summary>
        public EndOfTrialLevelMessageBoxScreen(string message, bool includeUsageText)
        {
            if (includeUsageText)
            {
                // Adds the next / retry prompt text below the message.
                this.message = message + "\n\n   next\tretry" ;
            }
            else
            {
                this.message = message;
            }

            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }
        /// <summary>
        /// This overload shows only "next", since its title version offers no retry prompt.
        /// </summary>
        public EndOfTrialLevelMessageBoxScreen(string message, string Title)
        {
            this.message = message + "\n\n    next";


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
            
                // The shared Game content manager is used, so these textures stay loaded and are
                // reused across popups.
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
           
                // Select and cancel are checked against ControllingPlayer. The index of the pad
                // that actually pressed is passed on in the event.
                if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                {
                    
                    if (Accepted != null)
                    {
                        // The handler runs before ExitScreen, so a loading screen started by it is
                        // queued while this popup is still present.
                        Accepted(this, new PlayerIndexEventArgs(playerIndex));
                    }
                    ScreenManager.SoundEffect_MenuConfirm.Play();
                    
                    
                    ExitScreen();
                }
                else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
                {
                    
                    if (Cancelled != null)
                    {
                        Cancelled(this, new PlayerIndexEventArgs(playerIndex));
                    }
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
            SpriteFont tinyFont = ScreenManager.tinyFont;

            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // Center the message text in the viewport.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 textSize = font.MeasureString(message);
            Vector2 textSize_title = font.MeasureString(title);

            // The text is centred, then shifted 100 px right. The title and box rectangles below
            // subtract that 100 again to stay aligned to the left.
            Vector2 textPosition = (viewportSize - textSize) / 2 + new Vector2(100, 0);

            Rectangle titleRect = new Rectangle((int)textPosition.X - 32 - 100, (int)textPosition.Y - 16 - 10, (int)textSize_title.X +32, (int)textSize_title.Y + 8);


            int borderSize = 3;

            int borderSizeTitle = 32;

            // The title border is the title rectangle grown by borderSize on each side: 3 px, so 6
            // px wider and taller.
            Rectangle Border_Title = new Rectangle((int)textPosition.X - 32 - borderSize - 100, (int)(textPosition.Y - 16 - borderSize - 10), (int)(textSize_title.X + 32 + 2*borderSize), (int)(textSize_title.Y + 8 + 2*borderSize));

            Rectangle textRect = new Rectangle((int)textPosition.X - 50, (int)textPosition.Y - 10, (int)textSize.X, (int)textSize.Y + 20);


            // The A button sits at the bottom of the message text: two 32 px button heights up
            // plus 10. nextTextRect is computed but never drawn.
            Rectangle aBtn = new Rectangle((int)textPosition.X + 05, (int)textPosition.Y + (int)textSize.Y- borderSizeTitle*2+10, borderSizeTitle, borderSizeTitle);

            Rectangle nextTextRect = new Rectangle((int)textPosition.X + 110, (int)textPosition.Y + (int)textSize.Y- borderSizeTitle * 2 + 20, borderSizeTitle, borderSizeTitle);

            Color backgroundColor = Color.DarkOrange * TransitionAlpha;

            spriteBatch.Begin();

            // Draw order gives the layering: body panel, title border, title fill, button, then
            // text on top.
            spriteBatch.Draw(gradientTexture, textRect, Color.Black * TransitionAlpha * 0.75f);

            spriteBatch.Draw(gradientTexture, Border_Title, Color.Black * TransitionAlpha);

            spriteBatch.Draw(gradientTexture, titleRect, backgroundColor);
            
            spriteBatch.Draw(aBtnTexture, aBtn, Color.White*TransitionAlpha);

            spriteBatch.DrawString(font, title, textPosition - new Vector2(120, 20), Color.White * TransitionAlpha);

            spriteBatch.DrawString(tinyFont, message, textPosition + new Vector2(20, 15), Color.White * TransitionAlpha);

            
            
            spriteBatch.End();
        }


        #endregion
    }
}
