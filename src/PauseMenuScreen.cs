using System.Linq;
using Microsoft.Xna.Framework;


namespace GRID_XNA_INDIE
{
    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume or quit.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public PauseMenuScreen() : base("paused")
        {
            // Create our menu entries.
            MenuEntry resumeGameMenuEntry = new MenuEntry("resume");
            // Entries show in the order they are added below, so keep the Add calls in step with
            // this list when reordering.
            MenuEntry selectLevelMenuEntry = new MenuEntry("levels");
            MenuEntry controlsMenuEntry = new MenuEntry("settings");
            MenuEntry quitGameMenuEntry = new MenuEntry("quit");

            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += OnCancel;
            selectLevelMenuEntry.Selected += selectLevelMenuEntry_Selected;
            controlsMenuEntry.Selected += controlsMenuEntry_Selected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(selectLevelMenuEntry);
            MenuEntries.Add(controlsMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }


        #endregion

        #region Handle Input

        void selectLevelMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            // Chapter select opens on top of this pause menu, which stays underneath it.
            ScreenManager.AddScreen(new ChapterSelectScreen(), ControllingPlayer);
        }

        void controlsMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(), ControllingPlayer);
        }


        /// <summary>
        /// Event handler for when the Quit Gamemenu entry is selected.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Only Accepted is hooked, so declining just closes the box and leaves the pause menu
            // as it was.
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("Are you sure you want to quit this game?");

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }


        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to quit" message box. This uses the loading screen to
        /// transition from the game back to the main menu screen.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // The profile is saved before loading, while the current screens are still in place.
            ScreenManager.Profile.SaveProfile();
            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
        }



        #endregion
    }
}
