#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    public abstract class MenuScreen : GameScreen
    {
        //Rect
        Rectangle Rect_MenuBackPic;

        #region Fields

        /// <summary>
        /// Drawn just above the orange background, with its left edge lined up with the
        /// background's left edge.
        /// </summary>
        private string menuTitle;

        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }
        List<MenuEntry> menuEntries = new List<MenuEntry>();
        /// <summary>
        /// Index into menuEntries. Moving up or down wraps around at both ends.
        /// </summary>
        int selectedEntry = 0;
            /// <summary>
            /// Milliseconds accumulated by Update. They drive the 40 px sideways sway of every
            /// entry, 40 * sin(t / 5000), which repeats about every 31.4 seconds.
            /// </summary>
            float t = 0;
        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;
            

            TransitionOnTime = TimeSpan.FromSeconds(0.5f) ;
            TransitionOffTime = TimeSpan.FromSeconds(0.5f);
        }


        #endregion

        #region Handle Input


        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Move to the previous menu entry?
            if (input.IsMenuUp(ControllingPlayer))
            {
                ScreenManager.SoundEffect_MenuSound1.Play();
                selectedEntry--;

                // Wrap from the first entry to the last.
                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            // Move to the next menu entry?
            if (input.IsMenuDown(ControllingPlayer))
            {
                ScreenManager.SoundEffect_MenuSound1.Play();
                selectedEntry++;

                // Wrap from the last entry back to the first.
                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            // Filled by IsMenuSelect or IsMenuCancel with the player who actually pressed the
            // button.
            PlayerIndex playerIndex;

            // Accept or cancel the menu? We pass in our ControllingPlayer, which may
            // either be null (to accept input from any player) or a specific index.
            // If we pass a null controlling player, the InputState helper returns to
            // us which player actually provided the input. We pass that through to
            // OnSelectEntry and OnCancel, so they can tell which player triggered them.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                ScreenManager.SoundEffect_MenuConfirm.Play();
                OnSelectEntry(selectedEntry, playerIndex);
            }

            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                ScreenManager.SoundEffect_MenuError.Play();
                OnCancel(playerIndex);
            }
        }


        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            menuEntries[entryIndex].OnSelectEntry(playerIndex);
        }


        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }


        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }
        #endregion

        #region Update and Draw


        /// <summary>
        /// Allows the screen the chance to position the menu entries. By default
        /// all menu entries are lined up in a vertical list near the bottom right of the screen.
        /// </summary>
        protected virtual void UpdateMenuEntryLocations()
        {
            // Make the menu slide into place during transitions, using a
            // power curve to make things look more interesting (this makes
            // the movement slow down as it nears the end).
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            // start near the bottom of the screen; each X value is generated per entry
            Vector2 position = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width, ScreenManager.GraphicsDevice.Viewport.Height - (menuEntries.Count *45));

            // update each menu entry's location in turn
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                // each entry is placed 400 pixels from the right edge
                position.X = ScreenManager.GraphicsDevice.Viewport.Width - 400;

                // The offset is TransitionPosition squared, so at position 0.5 entries sit 64 px
                // left while coming on and 128 px right while going off. They leave twice as far
                // as they arrive from.
                if (ScreenState == ScreenState.TransitionOn)
                    position.X -= transitionOffset * 256;
                else
                    position.X += transitionOffset * 512;

                // set the entry's position
                menuEntry.Position = position + new Vector2(40 * (float)Math.Sin(t / 5000.0f), 0);

               // move down for the next entry the size of this entry
                position.Y += menuEntry.GetHeight(this) + 18;
            }
        }


        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        { 
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Milliseconds is only the millisecond component of the TimeSpan. It equals the whole
            // delta only while frames are shorter than one second.
            t += gameTime.ElapsedGameTime.Milliseconds;

            // Update each nested MenuEntry object.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // Only an active screen shows a highlighted entry, so a covered menu draws every
                // entry unselected.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);
            }
        }


        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // make sure our entries are in the right place before we draw them
            UpdateMenuEntryLocations();

            GraphicsDevice graphics = ScreenManager.GraphicsDevice;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.SmallFont;


            var transitionOffset = (float)Math.Pow(TransitionPosition, 2);
            var titlePosition = new Vector2(graphics.Viewport.Width / 5, 80);
            var titleOrigin = font.MeasureString(menuTitle) / 2;
            var titleColor = Color.DarkOrange * TransitionAlpha;
            float titleScale = 1;

            titlePosition.Y -= transitionOffset * 50;

            // The left edge blends from the viewport's right edge (alpha 0) to 20 px left of the
            // first entry (alpha 1). For example, entry X 880, width 1280 and alpha 0.5 give 0.5 *
            // 860 + 640 = 1070. This reads menuEntries[0], so a menu must hold at least one entry
            // before it is drawn.
            Rect_MenuBackPic = new Rectangle((int)((menuEntries[0].Position.X-20)*TransitionAlpha + ScreenManager.GraphicsDevice.Viewport.Width*(1-TransitionAlpha)),(int)(menuEntries[0].Position.Y - 20), ScreenManager.GraphicsDevice.Viewport.Width, ScreenManager.GraphicsDevice.Viewport.Height);

            // Draw each menu entry in turn.
            spriteBatch.Begin();

            // Draws an orange background behind the menu
            spriteBatch.Draw(ScreenManager.blankTexture, Rect_MenuBackPic, Color.DarkOrange);

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, isSelected, gameTime);
            }

                // The title's origin is its centre, so adding half its width puts its left edge on
                // the background's X. It sits 7 px above the background's top.
                var tPos = new Vector2(Rect_MenuBackPic.X + (font.MeasureString(menuTitle).X/2),Rect_MenuBackPic.Y - 7);

                spriteBatch.DrawString(font, menuTitle, tPos, titleColor, 0, titleOrigin, titleScale, SpriteEffects.None, 0);

            spriteBatch.End();
        }


        #endregion
    }
}
