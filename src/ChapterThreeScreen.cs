/*
 * Lists chapter three's levels, fifteen through twenty one, plus a back entry wired to the cancel
 * handler. LoadContent enables each level entry from its unlock flag in LevelStats.LevelValues,
 * which is indexed directly by level number. Each entry's Selected handler checks that flag again,
 * stops the music and hands a new level screen to LoadingScreen. The music is stopped because
 * level screens start their own song in LoadContent only when the player is stopped.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GRID_XNA_INDIE
{
    class ChapterThreeScreen : MenuScreen
    {
        List<string> resolutions;
        static int currentResolution = 0;
        static bool isFullScreen = true;

        LevelMenuEntry levelfiftnMenuEntry;
        LevelMenuEntry levelsxtnMenuEntry;
        LevelMenuEntry levelsvntnMenuEntry;
        LevelMenuEntry levelettnMenuEntry;
        LevelMenuEntry levelninetnMenuEntry;
        LevelMenuEntry leveltwentyMenuEntry;
        LevelMenuEntry leveltwentyoneMenuEntry;

        public ChapterThreeScreen()
            : base("chapter three")
        {
            resolutions = new List<string>();

            // The second argument is the level number, which is also the LevelValues index that
            // LoadContent and the matching handler read for this entry.
            levelfiftnMenuEntry = new LevelMenuEntry("level fifteen", 15);
            levelsxtnMenuEntry = new LevelMenuEntry("level sixteen", 16);
            levelsvntnMenuEntry = new LevelMenuEntry("level seventeen", 17);
            levelettnMenuEntry = new LevelMenuEntry("level eighteen", 18);
            levelninetnMenuEntry = new LevelMenuEntry("level nineteen", 19);
            leveltwentyMenuEntry = new LevelMenuEntry("level twenty", 20);
            leveltwentyoneMenuEntry = new LevelMenuEntry("level twenty one", 21);

            MenuEntry backMenuEntry = new MenuEntry("back");

            // Handler names don't follow the level numbers: levelEightMenuEntry_Selected serves
            // level fifteen, and so on up to levelFourteenMenuEntry_Selected for level twenty one,
            // so pair them by the LevelValues index inside each handler.
            levelfiftnMenuEntry.Selected += levelEightMenuEntry_Selected;
            levelsxtnMenuEntry.Selected += levelNineMenuEntry_Selected;
            levelsvntnMenuEntry.Selected += levelTenMenuEntry_Selected;
            levelettnMenuEntry.Selected += levelElevenMenuEntry_Selected;
            levelninetnMenuEntry.Selected += levelTwelveMenuEntry_Selected;
            leveltwentyMenuEntry.Selected += levelThirteenMenuEntry_Selected;
            leveltwentyoneMenuEntry.Selected += levelFourteenMenuEntry_Selected;
            backMenuEntry.Selected += OnCancel;

            // Entries are listed in the order they are added, so level fifteen comes first and
            // back, added after the seven levels, is eighth.
            MenuEntries.Add(levelfiftnMenuEntry);
            MenuEntries.Add(levelsxtnMenuEntry);
            MenuEntries.Add(levelsvntnMenuEntry);
            MenuEntries.Add(levelettnMenuEntry);
            MenuEntries.Add(levelninetnMenuEntry);
            MenuEntries.Add(leveltwentyMenuEntry);
            MenuEntries.Add(leveltwentyoneMenuEntry);

            MenuEntries.Add(backMenuEntry);
        }

        void levelFourteenMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            // The flag is checked again here so a level that is still locked never loads even if
            // its entry raises Selected; otherwise the handler does nothing.
            if (LevelStats.LevelValues[21].Bool_OpenToPlay)
            {
                // Stopping first lets the new level start its own song, since a level's
                // LoadContent calls MediaPlayer.Play only when the state is Stopped.
                MediaPlayer.Stop();
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Level21());
            }
        }

        void levelThirteenMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (LevelStats.LevelValues[20].Bool_OpenToPlay)
            {
                MediaPlayer.Stop();
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Level20());
            }
        }

        void levelTwelveMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (LevelStats.LevelValues[19].Bool_OpenToPlay)
            {
                MediaPlayer.Stop();
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Level19());
            }
        }

        void levelElevenMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (LevelStats.LevelValues[18].Bool_OpenToPlay)
            {
                MediaPlayer.Stop();
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Level18());
            }
        }

        void levelTenMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (LevelStats.LevelValues[17].Bool_OpenToPlay)
            {
                MediaPlayer.Stop();
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Level17());
            }
        }

        void levelNineMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (LevelStats.LevelValues[16].Bool_OpenToPlay)
            {
                MediaPlayer.Stop();
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Level16());
            }
        }

        void levelEightMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (LevelStats.LevelValues[15].Bool_OpenToPlay)
            {
                MediaPlayer.Stop();
                // Only the chapter's first level uses the overload with the extra "Chapter 3"
                // string; the other six pass just the screen manager, the flag, the player and the
                // new screen.
                LoadingScreen.Load("Chapter 3", ScreenManager, true, e.PlayerIndex, new Level15());
            }
        }

        /// <summary>
        /// Updates the locked levels.
        /// </summary>
        public override void LoadContent()
        {
            // Enabled is refreshed from the unlock flags each time the screen loads, so levels
            // unlocked since the screen was built show as available; LevelValues must have at
            // least 22 entries for index 21 to exist.
            levelfiftnMenuEntry.Enabled = LevelStats.LevelValues[15].Bool_OpenToPlay;
            levelsxtnMenuEntry.Enabled = LevelStats.LevelValues[16].Bool_OpenToPlay;
            levelsvntnMenuEntry.Enabled = LevelStats.LevelValues[17].Bool_OpenToPlay;
            levelettnMenuEntry.Enabled = LevelStats.LevelValues[18].Bool_OpenToPlay;
            levelninetnMenuEntry.Enabled = LevelStats.LevelValues[19].Bool_OpenToPlay;
            leveltwentyMenuEntry.Enabled = LevelStats.LevelValues[20].Bool_OpenToPlay;
            leveltwentyoneMenuEntry.Enabled = LevelStats.LevelValues[21].Bool_OpenToPlay;

            base.LoadContent();
        }

        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            base.OnSelectEntry(entryIndex, playerIndex);
        }


        protected override void OnCancel(PlayerIndex playerIndex)
        {
            base.OnCancel(playerIndex);
        }
    }
}
