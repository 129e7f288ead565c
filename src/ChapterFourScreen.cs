/*
 * Builds the "chapter four" menu, where a back entry cancels and each of levels 22 to 25 has its
 * own Selected handler that starts the level. Each level entry is gated twice by
 * LevelStats.LevelValues[n].Bool_OpenToPlay. LoadContent copies that flag into the entry's
 * Enabled. The handler checks it again before it stops the current song and hands a new level
 * screen to LoadingScreen.Load.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using GRID_XNA_INDIE;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GRID_XNA_INDIE
{
    class ChapterFourScreen : MenuScreen
    {

        /// <summary>
        /// The second constructor argument of each LevelMenuEntry is the same number that
        /// LoadContent and the handlers use as the LevelStats.LevelValues index for that entry.
        /// </summary>
        LevelMenuEntry leveltwntytwoMenuEntry;
        LevelMenuEntry leveltwntythreeMenuEntry;
        LevelMenuEntry leveltwntyfourMenuEntry;
        LevelMenuEntry twentyfiveMenuEntry;
        LevelMenuEntry levelninetnMenuEntry;
        LevelMenuEntry leveltwentyMenuEntry;
        LevelMenuEntry leveltwentyoneMenuEntry;

        static int currentResolution = 0;
        static bool isFullScreen = true;
        private List<string> resolutions;

        public ChapterFourScreen()
            : base("chapter four")
        {
            resolutions = new List<string>();

            // Create our menu entries.
            leveltwntytwoMenuEntry = new LevelMenuEntry("level twenty two", 22);
            leveltwntythreeMenuEntry = new LevelMenuEntry("level twenty three", 23);
            leveltwntyfourMenuEntry = new LevelMenuEntry("level twenty four", 24);
            twentyfiveMenuEntry = new LevelMenuEntry("level twenty five", 25);
            levelninetnMenuEntry = new LevelMenuEntry("level nineteen", 19);
            leveltwentyMenuEntry = new LevelMenuEntry("level twenty", 20);
            leveltwentyoneMenuEntry = new LevelMenuEntry("level twenty one", 21);
           
            MenuEntry backMenuEntry = new MenuEntry("back");

            // Hook up menu event handlers.
            
            leveltwntytwoMenuEntry.Selected += levelEightMenuEntry_Selected;
            leveltwntythreeMenuEntry.Selected += levelNineMenuEntry_Selected;
            leveltwntyfourMenuEntry.Selected += levelTenMenuEntry_Selected;
            twentyfiveMenuEntry.Selected += twentyfiveMenuEntry_Selected;
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(leveltwntytwoMenuEntry);
            MenuEntries.Add(leveltwntythreeMenuEntry);
            MenuEntries.Add(leveltwntyfourMenuEntry);
            MenuEntries.Add(twentyfiveMenuEntry);
            MenuEntries.Add(backMenuEntry);
        }


        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            // Adds nothing to the base behavior.
            base.OnSelectEntry(entryIndex, playerIndex);
        }

        void twentyfiveMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            // The flag is checked again here, so selecting a locked level does nothing whatever
            // Enabled does. MediaPlayer.Stop runs first so that a level whose LoadContent plays
            // its song only when the player is stopped, as Level17's does, starts fresh music.
            if (LevelStats.LevelValues[25].Bool_OpenToPlay)
            {
                MediaPlayer.Stop();
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Level25());
            }
        }

        void levelTenMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (LevelStats.LevelValues[24].Bool_OpenToPlay)
            {
                MediaPlayer.Stop();
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Level24());
            }
        }

        void levelNineMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (LevelStats.LevelValues[23].Bool_OpenToPlay)
            {

                MediaPlayer.Stop();

                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Level23());
            }
        }

        void levelEightMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (LevelStats.LevelValues[22].Bool_OpenToPlay)
            {
                MediaPlayer.Stop();

                // Unlike the other three handlers, this one uses the LoadingScreen.Load overload
                // that takes "Chapter 4" as an extra first argument.
                LoadingScreen.Load("Chapter 4", ScreenManager, true, e.PlayerIndex, new Level22());

            }
        }

        public override void LoadContent()
        {
            // Every index from 19 to 25 must exist in LevelStats.LevelValues, or this throws. The
            // flags are only read here, so a level unlocked after this screen loaded stays
            // disabled until LoadContent runs again.
            leveltwntytwoMenuEntry.Enabled = LevelStats.LevelValues[22].Bool_OpenToPlay;
            leveltwntythreeMenuEntry.Enabled = LevelStats.LevelValues[23].Bool_OpenToPlay;
            leveltwntyfourMenuEntry.Enabled = LevelStats.LevelValues[24].Bool_OpenToPlay;
            twentyfiveMenuEntry.Enabled = LevelStats.LevelValues[25].Bool_OpenToPlay;
            levelninetnMenuEntry.Enabled = LevelStats.LevelValues[19].Bool_OpenToPlay;
            leveltwentyMenuEntry.Enabled = LevelStats.LevelValues[20].Bool_OpenToPlay;
            leveltwentyoneMenuEntry.Enabled = LevelStats.LevelValues[21].Bool_OpenToPlay;
            base.LoadContent();
        }

        /// <summary>
        /// Overridable method for derived classes
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // The back entry's Selected is wired straight to OnCancel, so any change here also
            // changes what back does.
            base.OnCancel(playerIndex);
        }
    }
}
