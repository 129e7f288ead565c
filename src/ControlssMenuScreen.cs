/*
 * Shows a controls menu with an invert-look checkbox, a stick sensitivity slider and a back entry,
 * and draws two controller images over the standard menu. Selecting an entry changes the matching
 * value in ScreenManager.Profile right away, and backing out writes the profile to storage.
 * LoadContent must copy the stored sensitivity into the slider before SetMenuEntryText runs,
 * because that method writes the slider value back into the profile.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// Menu Screen used to adjust the controls settings
    /// </summary>
    class ControlssMenuScreen : MenuScreen
    {
        private ContentManager content;

        private Texture2D Texture_Controls1;
        private Texture2D Texture_Controls2;

        private Rectangle Rect_Text1 = new Rectangle(450, 30, 750, 375);
        private Rectangle Rect_Text2 = new Rectangle(50, 350, 750, 375);

        private CheckBoxMenuEntry invertLookMenuEntry;
        private SliderMenuEntry StickSensitivity;

        public ControlssMenuScreen()
            : base("controls")
        {
            #region Base Menu Setup:
            // The label stays empty until SetMenuEntryText sets it during LoadContent.
            invertLookMenuEntry = new CheckBoxMenuEntry(string.Empty, false);
            StickSensitivity = new SliderMenuEntry("sensitivity", 5, 1, 2, 1);
            
            MenuEntry back = new MenuEntry("back");

            StickSensitivity.playerIndex = (int)PlayerIndex.One;

            invertLookMenuEntry.Selected += invertLookMenuEntry_Selected;
            StickSensitivity.Selected += StickSensitivity_Selected;
            back.Selected += OnCancel;

            MenuEntries.Add(invertLookMenuEntry);
            MenuEntries.Add(StickSensitivity);

            MenuEntries.Add(back);
            #endregion
        }

        void StickSensitivity_Selected(object sender, PlayerIndexEventArgs e)
        {
            // Each selection raises the value by one, and passing Max wraps it back to Min; for
            // example, with Min 1 and Max 5, the value goes 5 to 6 and then to 1.
            StickSensitivity.Value++;

            if (StickSensitivity.Value > StickSensitivity.Max)
                StickSensitivity.Value = StickSensitivity.Min;

            ScreenManager.Profile.Sensitivity = StickSensitivity.Value;
        }

        void invertLookMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            // The profile stores inversion as a sign that flips between 1 and -1. The checkbox is
            // toggled alongside it, then SetMenuEntryText derives the checkbox again from that
            // sign so the two stay in step.
            ScreenManager.Profile.isInverted *= -1;
            invertLookMenuEntry.isChecked = !invertLookMenuEntry.isChecked;
            SetMenuEntryText();
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            Texture_Controls1 = content.Load<Texture2D>("Images/con_top_persp1");
            Texture_Controls2 = content.Load<Texture2D>("Images/con_top_persp2");
           
            // This read has to come before SetMenuEntryText. In the other order, the slider's
            // initial value would overwrite the stored sensitivity.
            StickSensitivity.Value = (int)ScreenManager.Profile.Sensitivity;
            SetMenuEntryText();
        }

        /// <summary>
        /// Unload the content this screen loaded.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }

        /// <summary>
        /// Updates the menu entries from the profile.
        /// </summary>
        void SetMenuEntryText()
        {
            invertLookMenuEntry.Text = "invert look";
            ScreenManager.Profile.Sensitivity = StickSensitivity.Value;

            // Any value other than 1 or -1 leaves the checkbox as it is.
            if (ScreenManager.Profile.isInverted == 1)
                invertLookMenuEntry.isChecked = true;
            else if (ScreenManager.Profile.isInverted == -1)
                invertLookMenuEntry.isChecked = false;
        }

        /// <summary>
        /// When the user cancels the controls menu, save the profile.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            ScreenManager.Profile.Sensitivity = StickSensitivity.Value;

            // The profile is written to storage only when this screen is cancelled, so changes
            // made by selecting entries stay in memory until then.
            ScreenManager.Profile.SaveProfile();

            base.OnCancel(playerIndex);
        }

        /// <summary>
        /// Updates all parameters for this menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // do the Base Draw() first... since it draws the Background and the Menu entries
            base.Draw(gameTime);
            
            // These images are drawn after base.Draw so they sit on top of the menu. Multiplying
            // by TransitionAlpha fades them together with the screen's transitions.
            ScreenManager.SpriteBatch.Begin();
            ScreenManager.SpriteBatch.Draw(Texture_Controls1, Rect_Text1, Color.White * TransitionAlpha);
            ScreenManager.SpriteBatch.Draw(Texture_Controls2, Rect_Text2, Color.White * TransitionAlpha);

            ScreenManager.SpriteBatch.End();
        }
    }
}
