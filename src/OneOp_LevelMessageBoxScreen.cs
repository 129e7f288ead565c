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
    class OneOp_LevelMessageBoxScreen : GameScreen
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
        /// This placeholder title is shown by the constructors that take no title.
        /// </summary>
        string title = "<TITLE>";
        /// <summary>
        /// Constructor automatically includes the standard "A=ok, B=cancel"
        /// usage text prompt.
        /// </summary>
        public OneOp_LevelMessageBoxScreen(string message) : this(message, true)
        { }

        /// <summary>
        /// Constructor lets the caller specify whether to include the standard
        /// "A=ok, B=cancel" usage text prompt.
        /// </summary>
        public OneOp_LevelMessageBoxScreen(string message, bool includeUsageText)
        {
            if (includeUsageText)
                this.message = message + "\n\n   next\tretry";
            else
                this.message = message;

            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);


        }

        /// <summary>
        /// Custom Constructor
        /// </summary>
        public OneOp_LevelMessageBoxScreen(string message, string Title)
        {
            // Only one option, "next", is written here. Cancel input is still handled and raises
            // Cancelled if a handler is attached.
            this.message = message + "\n\n\n    next";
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
                   // The confirm sound is played whether or not an Accepted handler is attached.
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
            SpriteFont tinyFont = ScreenManager.tinyFont;

            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // Center the message text in the viewport.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 textSize = font.MeasureString(message);
            // The text is centred and then shifted 100 pixels to the right; the title box and
            // button are laid out from this shifted point.
            Vector2 textPosition = (viewportSize - textSize) / 2 + new Vector2(100,0);

            Vector2 textSizeTitle = font.MeasureString(title);

            //Rect around the title
            Rectangle titleRectangle = new Rectangle((int)textPosition.X - 32 - 10, (int)textPosition.Y - 16 - 10, (int)textSizeTitle.X + 32, (int)textSizeTitle.Y + 8);

            
            // The background includes a border somewhat larger than the text itself.
            const int hPad = 3, vPad = 32;
            // The black border is sized from the title, not the message, so it frames only the
            // title strip.
            Rectangle backgroundRectangle = new Rectangle((int)textPosition.X - vPad - hPad -10, (int)textPosition.Y - 16 - hPad-10,
                                                          (int)textSizeTitle.X + vPad + 2*hPad, (int)textSizeTitle.Y + 8 + 2*hPad);


            Vector2 bgTextLoc = new Vector2(textPosition.X - 100, textPosition.Y);
            // The message backdrop starts 100 pixels left of textPosition, which takes back the
            // shift so it stays centred.
            Rectangle bgTextRect = new Rectangle((int)bgTextLoc.X, (int)bgTextLoc.Y, (int)textSize.X, (int)textSize.Y);


            const int btnSize = 32;
            // The A-button icon is placed near the bottom of the measured message, 2*32 + 25
            // pixels up from textPosition's bottom edge.
            Rectangle btnAloc = new Rectangle((int)textPosition.X + 50, (int)textPosition.Y + (int)(textSize.Y) - btnSize *2 -25, btnSize, btnSize);


            Color color = Color.DarkOrange * TransitionAlpha;

            // Draw the message box text.
            spriteBatch.Begin();

            //First Draw Gray indent
            
            spriteBatch.Draw(gradientTexture, bgTextRect, Color.Black * TransitionAlpha * 0.75f);
            spriteBatch.Draw(gradientTexture, backgroundRectangle, Color.Black * TransitionAlpha);
            spriteBatch.Draw(gradientTexture, titleRectangle, color);

            spriteBatch.Draw(aBtnTexture, btnAloc, Color.White * TransitionAlpha);

            spriteBatch.DrawString(font, title, textPosition - new Vector2(20, 20), Color.White * TransitionAlpha);

            // The message is drawn 75 to the right and 25 down, in tinyFont, while it was measured
            // with SmallFont, so the backdrop size is only approximate.
            textPosition += new Vector2(75, 25);
            spriteBatch.DrawString(tinyFont, message, textPosition, Color.White * TransitionAlpha);
            spriteBatch.End();
        }


        #endregion
    }
}
