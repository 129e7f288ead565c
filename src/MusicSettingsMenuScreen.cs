/*
 * Shows a settings menu with music and sound-effect volume sliders and a back entry, where each
 * slider holds the stored profile volume times ten. Loading the screen reads the profile into the
 * sliders and writes the values straight back. Leaving by back or cancel writes them again,
 * applies the music volume to MediaPlayer and saves the profile.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// The audio settings menu.
    /// </summary>
    
    class MusicSettingsMenuScreen : MenuScreen
    {
        #region Fields

        SliderMenuEntry musicLevelMenuEntry;
        SliderMenuEntry soundEffectMenuEntry;
        ContentManager content;

        Texture2D Texture_Controls1;
        Texture2D Texture_Controls2;
        #endregion

        #region Rect
        Rectangle Rect_Text1;
        Rectangle Rect_Text2;
        #endregion
        /// <summary>
        /// Constructor.
        /// </summary>
        public MusicSettingsMenuScreen():base("music settings")
        {
            Rect_Text1 = new Rectangle(450, 30, 750, 375);
            Rect_Text2 = new Rectangle(50, 350, 750, 375);
            // Create our menu entries.
            musicLevelMenuEntry = new SliderMenuEntry("music vol.", 10, 0, 5, 1);
            soundEffectMenuEntry = new SliderMenuEntry("sfx vol.", 10, 0, 5, 1);
            MenuEntry backMenuEntry = new MenuEntry("back");

            // Hook up menu event handlers.
            soundEffectMenuEntry.playerIndex = (int)PlayerIndex.One;
            // Back is routed through OnCancel, so both ways of leaving store and save the volumes.
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(musicLevelMenuEntry);
            MenuEntries.Add(soundEffectMenuEntry);
            MenuEntries.Add(backMenuEntry);
        }

        public override void LoadContent()
        {
            base.LoadContent();


            // The content manager is created only on the first load.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // The cast truncates: a stored 0.55 becomes 5, and SetMenuEntryText then writes back
            // 0.5, so opening the screen rounds both volumes down to tenths.
            soundEffectMenuEntry.Value = (int)(ScreenManager.Profile.Float_SoundEffect_Volume * 10f);
            musicLevelMenuEntry.Value = (int)(ScreenManager.Profile.Float_Music_Volume * 10f);
            SetMenuEntryText();
        }

        void SetMenuEntryText()
        {
            ScreenManager.Profile.Float_SoundEffect_Volume = soundEffectMenuEntry.Value / 10f;
            ScreenManager.Profile.Float_Music_Volume = (musicLevelMenuEntry.Value / 10f);
            // Only the music volume is pushed to the player here; the sound-effect value is just
            // stored in the profile.
            MediaPlayer.Volume = ScreenManager.Profile.Float_Music_Volume;

        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Stores the final slider values before saving; the base class then closes the screen.
            SetMenuEntryText();
            ScreenManager.Profile.SaveProfile();
            base.OnCancel(playerIndex);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }
    }
}
