/*
 * Builds the chapter select menu with entries for chapters one to four plus back, and each chapter
 * entry pushes its chapter screen through the ScreenManager when chosen. While Guide.IsTrialMode
 * is true, chapters two to four are disabled. The constructor sets this once and Update applies it
 * again every frame, so the entries unlock as soon as trial mode ends. Each selection handler
 * checks its entry's Enabled flag again before pushing a screen, so a disabled entry does nothing
 * when picked.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GRID_XNA_INDIE
{
    class ChapterSelectScreen : MenuScreen
    {
        #region Properties
        MenuEntry chapterOneMenuEntry;
        MenuEntry chapterTwoMenuEntry;
        MenuEntry chapterThreeMenuEntry;
        MenuEntry chapterFourMenuEntry;
        MenuEntry chapterFiveMenuEntry;

        List<string> resolutions = new List<string>();

        static int currentResolution = 0;
        static bool isFullScreen = true;
        #endregion
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public ChapterSelectScreen()
            : base("chapter select")
        {
            // Create our menu entries.
            chapterOneMenuEntry = new MenuEntry("chapter one");
            chapterTwoMenuEntry = new MenuEntry("chapter two");
            chapterThreeMenuEntry = new MenuEntry("chapter three");
            chapterFourMenuEntry = new MenuEntry("chapter four");
            chapterFiveMenuEntry = new MenuEntry("chapter five");

            MenuEntry backMenuEntry = new MenuEntry("back");

            // Each chapter entry gets its own handler, and each handler checks its own entry's
            // Enabled flag instead of relying on the menu to block the selection.
            chapterOneMenuEntry.Selected += chapterOneMenuEntry_Selected;
            chapterTwoMenuEntry.Selected += chapterTwoMenuEntry_Selected;
            chapterThreeMenuEntry.Selected += chapterThreeMenuEntry_Selected;
            chapterFourMenuEntry.Selected += chapterFourMenuEntry_Selected;

            // Choosing back goes through the same OnCancel path as cancelling the screen.
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(chapterOneMenuEntry);
            MenuEntries.Add(chapterTwoMenuEntry);
            MenuEntries.Add(chapterThreeMenuEntry);
            MenuEntries.Add(chapterFourMenuEntry);

            // check guide trial mode
            if (Guide.IsTrialMode)
            {
                // Chapter one stays enabled in trial mode; only chapters two to four are locked.
                chapterTwoMenuEntry.Enabled = false;
                chapterThreeMenuEntry.Enabled = false;
                chapterFourMenuEntry.Enabled = false;
            }
            MenuEntries.Add(backMenuEntry);
        }

        #endregion

        #region Handle Input

        public override void Update(GameTime gameTime,
                            bool otherScreenHasFocus,
                            bool coveredByOtherScreen)
        {
            // This is worked out again every frame, so if trial mode ends while this menu is open,
            // chapters two to four become selectable without rebuilding the screen.
            chapterTwoMenuEntry.Enabled = !Guide.IsTrialMode;
            chapterThreeMenuEntry.Enabled = !Guide.IsTrialMode;
            chapterFourMenuEntry.Enabled = !Guide.IsTrialMode;
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        
        /// <summary>
        /// Pushes a new ChapterFourScreen on top of this menu for the player who made the
        /// selection, but only when the entry is enabled.
        /// </summary>
        void chapterFourMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (chapterFourMenuEntry.Enabled)
                ScreenManager.AddScreen(new ChapterFourScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// Same guard as the other handlers: ChapterThreeScreen is pushed only while the entry is
        /// enabled.
        /// </summary>
        void chapterThreeMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (chapterThreeMenuEntry.Enabled)
                ScreenManager.AddScreen(new ChapterThreeScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// ChapterTwoScreen is pushed only while the entry is enabled, which is false in trial
        /// mode.
        /// </summary>
        void chapterTwoMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (chapterTwoMenuEntry.Enabled)
                ScreenManager.AddScreen(new ChapterTwoScreen(), e.PlayerIndex);
        }
        
        /// <summary>
        /// Event handler for when the chapter one menu entry is selected.
        /// </summary>
        void chapterOneMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            // Chapter one is never disabled here, so this guard only matters if Enabled is changed
            // elsewhere.
            if(chapterOneMenuEntry.Enabled)
                ScreenManager.AddScreen(new ChapterOneScreen(), e.PlayerIndex);
        }

        #endregion

        #region Handle LoadContent
        public override void LoadContent()
        {
            base.LoadContent();
        }
        #endregion
        #region Handle Cancel

        /// <summary>
        /// Hands straight over to MenuScreen's cancel handling with no extra steps.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            base.OnCancel(playerIndex);
        }

        #endregion
    }
}
