#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// A single entry in a MenuScreen, or in a screen that keeps its own list of entries (the
    /// sandbox). It draws its text, pulsing while selected, and raises Selected when chosen.
    /// </summary>
    public class MenuEntry
    {
        #region Fields

        protected string text;

        /// <summary>
        /// Goes from 0 to 1 while the entry is selected and back while it is not, for the pulse.
        /// </summary>
        protected float selectionFade;

        protected Vector2 position;

        /// <summary>
        /// The colour the text was last drawn in; subclasses tint their own sprites with it.
        /// </summary>
        protected Color color;

        #endregion

        #region Properties

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Whether the entry was selected when it was last drawn.
        /// </summary>
        public bool IsSelected { get; private set; }

        /// <summary>
        /// A disabled entry is drawn in gray. It still raises Selected, so handlers check it.
        /// </summary>
        public bool Enabled = true;

        public Color SelectedColour = Color.Black;

        #endregion

        #region Events

        public event EventHandler<PlayerIndexEventArgs> Selected;

        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        #endregion

        #region Initialization

        public MenuEntry(string text)
        {
            this.text = text;
        }

        #endregion

        #region Update and Draw

        public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            UpdateSelectionFade(isSelected, gameTime);
        }

        public virtual void Update(GameScreen screen, bool isSelected, GameTime gameTime)
        {
            UpdateSelectionFade(isSelected, gameTime);
        }

        void UpdateSelectionFade(bool isSelected, GameTime gameTime)
        {
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }

        public virtual void Draw(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            DrawText(screen, isSelected, gameTime);
        }

        public virtual void Draw(GameScreen screen, bool isSelected, GameTime gameTime)
        {
            DrawText(screen, isSelected, gameTime);
        }

        /// <summary>
        /// Draws the text centred vertically on Position, inside the caller's SpriteBatch.Begin.
        /// </summary>
        void DrawText(GameScreen screen, bool isSelected, GameTime gameTime)
        {
            IsSelected = isSelected;

            if (!Enabled)
                color = Color.Gray;
            else
                color = isSelected ? SelectedColour : Color.White;

            // Pulsate the size of the selected menu entry.
            double time = gameTime.TotalGameTime.TotalSeconds;
            float pulsate = (float)Math.Sin(time * 6) + 1;
            float scale = 1 + pulsate * 0.05f * selectionFade;

            // Modify the alpha to fade text out during transitions.
            color *= screen.TransitionAlpha;

            SpriteFont font = screen.ScreenManager.SmallFont;
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);

            screen.ScreenManager.SpriteBatch.DrawString(font, text, position, color, 0,
                                                        origin, scale, SpriteEffects.None, 0);
        }

        public virtual int GetHeight(GameScreen screen)
        {
            return screen.ScreenManager.SmallFont.LineSpacing;
        }

        #endregion
    }
}
