/*
 * Shows the chapter one level-select menu: seven level entries numbered 1 to 7, then a back entry,
 * in that order. LoadContent copies each level's Bool_OpenToPlay flag from LevelStats.LevelValues
 * into its entry's Enabled state. Each entry's Selected handler checks the same flag again before
 * stopping the current song and handing a new level screen to LoadingScreen. The back entry goes
 * to the cancel handling, which this class's OnCancel override passes straight to the base.
 */
using System.Collections.Generic;
using GRID_XNA_INDIE;
using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace GRID_XNA_INDIE
{
    class ChapterOneScreen : MenuScreen
    {
        List<string> resolutions;
        /// <summary>
        /// The entries are kept as fields so LoadContent can set their Enabled state after
        /// construction. The number given to each entry matches the LevelStats.LevelValues index
        /// that its handler and LoadContent read.
        /// </summary>
        LevelMenuEntry levelOneMenuEntry;
        LevelMenuEntry levelTwoMenuEntry;
        LevelMenuEntry levelThreeMenuEntry;
        LevelMenuEntry levelFourMenuEntry;
        LevelMenuEntry levelFiveMenuEntry;
        LevelMenuEntry levelSixMenuEntry;
        LevelMenuEntry levelSevenMenuEntry;
        public ChapterOneScreen():base("chapter one")
        {
            resolutions = new List<string>();
            levelOneMenuEntry = new LevelMenuEntry("level one", 1);
            levelTwoMenuEntry = new LevelMenuEntry("level two",2);
            levelThreeMenuEntry = new LevelMenuEntry("level three",3);
            levelFourMenuEntry = new LevelMenuEntry("level four",4);
            levelFiveMenuEntry = new LevelMenuEntry("level five",5);
            levelSixMenuEntry = new LevelMenuEntry("level six",6);
            levelSevenMenuEntry = new LevelMenuEntry("level seven",7);

            MenuEntry back = new MenuEntry("back");
            // Each entry gets its own handler. The order of the MenuEntries.Add calls below, not
            // the order of these subscriptions, sets the order on screen, with back added last.
            levelOneMenuEntry.Selected += levelOneMenuEntry_Selected;
            levelTwoMenuEntry.Selected += levelTwoMenuEntry_Selected;
            levelThreeMenuEntry.Selected += levelThreeMenuEntry_Selected;
            levelFourMenuEntry.Selected += levelFourMenuEntry_Selected;
            levelFiveMenuEntry.Selected += levelFiveMenuEntry_Selected;
            levelSixMenuEntry.Selected += levelSixMenuEntry_Selected;
            levelSevenMenuEntry.Selected += levelSevenMenuEntry_Selected;
            // The back entry closes this screen through the cancel path instead of loading a
            // level.
            back.Selected += OnCancel;
            MenuEntries.Add(levelOneMenuEntry);
            MenuEntries.Add(levelTwoMenuEntry);
            MenuEntries.Add(levelThreeMenuEntry);
            MenuEntries.Add(levelFourMenuEntry);
            MenuEntries.Add(levelFiveMenuEntry);
            MenuEntries.Add(levelSixMenuEntry);
            MenuEntries.Add(levelSevenMenuEntry);
            MenuEntries.Add(back);
        }
        /// <summary>
        /// The handler reads the level 7 flag itself, so choosing a locked level does nothing here,
        /// whatever the entry's Enabled state. MediaPlayer.Stop runs before the load, so the song
        /// that is playing stops before the level screen is queued.
        /// </summary>
        void levelSevenMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (LevelStats.LevelValues[7].Bool_OpenToPlay == true)
            {
                MediaPlayer.Stop();
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                                            new Level7());
            }
        }
        /// <summary>
        /// Same pattern as the level seven handler, gated on LevelValues[6] and loading Level6.
        /// </summary>
        void levelSixMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (LevelStats.LevelValues[6].Bool_OpenToPlay == true)
            {
                MediaPlayer.Stop();
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                                            new Level6());
            }
        }
        /// <summary>
        /// Same pattern, gated on LevelValues[5] and loading Level5.
        /// </summary>
        void levelFiveMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (LevelStats.LevelValues[5].Bool_OpenToPlay == true)
            {
                MediaPlayer.Stop();
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                                            new Level5());
            }
        }
        /// <summary>
        /// Same pattern, gated on LevelValues[4] and loading Level4.
        /// </summary>
        void levelFourMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (LevelStats.LevelValues[4].Bool_OpenToPlay == true)
            {
                MediaPlayer.Stop();
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                                            new Level4());
            }
        }
        /// <summary>
        /// Same pattern, gated on LevelValues[3] and loading Level3.
        /// </summary>
        void levelThreeMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (LevelStats.LevelValues[3].Bool_OpenToPlay == true)
            {
                MediaPlayer.Stop();
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                                            new Level3());
            }
        }
        /// <summary>
        /// Same pattern, gated on LevelValues[2] and loading Level2.
        /// </summary>
        void levelTwoMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (LevelStats.LevelValues[2].Bool_OpenToPlay == true)
            {
                MediaPlayer.Stop();
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                                            new Level2());
            }
        }
        /// <summary>
        /// Unlike the other six handlers, level one uses the LoadingScreen.Load overload that also
        /// takes the text "Chapter 1".
        /// </summary>
        void levelOneMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (LevelStats.LevelValues[1].Bool_OpenToPlay == true)
            {
                MediaPlayer.Stop();
                LoadingScreen.Load("Chapter 1", ScreenManager, true, e.PlayerIndex, new Level1());
            }
        }

        /// <summary>
        /// The flags are read here, not in the constructor. A level unlocked after the screen
        /// object was built therefore shows its new state once this runs. The flags are set before
        /// base.LoadContent is called.
        /// </summary>
        public override void LoadContent()
        {
            levelOneMenuEntry.Enabled = LevelStats.LevelValues[1].Bool_OpenToPlay;
            levelTwoMenuEntry.Enabled = LevelStats.LevelValues[2].Bool_OpenToPlay;
            levelThreeMenuEntry.Enabled = LevelStats.LevelValues[3].Bool_OpenToPlay;
            levelFourMenuEntry.Enabled = LevelStats.LevelValues[4].Bool_OpenToPlay;
            levelFiveMenuEntry.Enabled = LevelStats.LevelValues[5].Bool_OpenToPlay;
            levelSixMenuEntry.Enabled = LevelStats.LevelValues[6].Bool_OpenToPlay;
            levelSevenMenuEntry.Enabled = LevelStats.LevelValues[7].Bool_OpenToPlay;
            base.LoadContent();
        }

        static int currentResolution = 0;
        /// <summary>
        /// Adds nothing to the base cancel behaviour and only forwards the player index.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            base.OnCancel(playerIndex);
        }

        static bool isFullScreen = true;

       }
}
