/*
 * Shows the top-level menu and routes each choice to a new screen pushed onto the ScreenManager
 * for the selecting player. The purchase entry is always created but is added to the list only in
 * trial mode, and Update disables it once trial mode reads false. Cancelling opens a confirmation
 * box, and accepting it saves the profile and exits the game. LoadContent starts the repeating
 * menu song.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GRID_XNA_INDIE
{
    class MainMenuScreen : MenuScreen
    {
        /// <summary>
        /// Kept as a field, unlike the other entries, because Update changes it after construction.
        /// </summary>
        MenuEntry buyGameMenuEntry;

        public MainMenuScreen()
            : base("main menu")
        {
            MenuEntry playGameMenuEntry = new MenuEntry("single player");
            MenuEntry sandboxMenuEntry = new MenuEntry("sandbox");
            buyGameMenuEntry = new MenuEntry("purchase full version");
            MenuEntry optionsMenuEntry = new MenuEntry("settings");
            MenuEntry creditsMenuEntry = new MenuEntry("credits");
            MenuEntry exitMenuEntry = new MenuEntry("exit");

            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            sandboxMenuEntry.Selected += sandboxMenuEntry_Selected;
            buyGameMenuEntry.Selected += buyGameMenuEntry_Selected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            creditsMenuEntry.Selected += creditsMenuEntry_Selected;
            // Exit is wired to the cancel handler rather than a method of its own.
            exitMenuEntry.Selected += OnCancel;

            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(sandboxMenuEntry);

            // Trial status is read once here, so outside trial mode the entry is never listed;
            // Update handles the case where trial mode ends while this screen exists.
            if (Guide.IsTrialMode)
                MenuEntries.Add(buyGameMenuEntry);

            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(creditsMenuEntry);
            MenuEntries.Add(exitMenuEntry);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (!Guide.IsTrialMode)
            {
                buyGameMenuEntry.Enabled = false;
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        void creditsMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new CreditsMenuScreen(), e.PlayerIndex);
        }

        void buyGameMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            try
            {
                // If ShowMarketplace throws, the chapter select screen isn't added and the empty
                // catch drops the error, leaving the menu as it was.
                Guide.ShowMarketplace(e.PlayerIndex);
                ScreenManager.AddScreen(new ChapterSelectScreen(), e.PlayerIndex);
            }
            catch { };
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // Start playing the theme song.
            MediaPlayer.Play(ScreenManager.Song_MenuLoop);
            // The menu song plays whatever the player's state, replacing any level song, and
            // IsRepeating keeps it looping once it ends.
            MediaPlayer.IsRepeating = true;
        }

        #region HandleInput

        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new ChapterSelectScreen(), e.PlayerIndex);
        }

        void sandboxMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new SandboxSelectScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the Options menu entry is selected.
        /// </summary>
        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// When the user cancels the main menu, ask if they want to exit the game.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            const string message = "  Are you sure you want to quit?";

            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen(message);

            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
        }


        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // The profile is saved before Exit so settings and level progress are written out.
            // SaveProfile starts an asynchronous save and does nothing when the save device isn't
            // ready.
            ScreenManager.Profile.SaveProfile();

            ScreenManager.Game.Exit();
        }
        #endregion
    }
}
