/*
 * Builds the chapter two level-select menu: seven entries for levels eight to fourteen and a back
 * entry. Each level entry uses one LevelStats.LevelValues index in two places. LoadContent copies
 * that index's Bool_OpenToPlay flag into the entry's Enabled flag. The entry's Selected handler
 * checks the same flag again before stopping the music and passing a newly constructed level
 * screen to LoadingScreen.Load. Back goes through the cancel path and loads nothing.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;

namespace GRID_XNA_INDIE {
  internal class ChapterTwoScreen : MenuScreen {
    private LevelMenuEntry levelEightMenuEntry;
    private LevelMenuEntry levelNineMenuEntry;
    private LevelMenuEntry levelTenMenuEntry;
    private LevelMenuEntry levelElevenMenuEntry;
    private LevelMenuEntry levelTweleveMenuEntry;
    private LevelMenuEntry levelThirteenMenuEntry;
    private LevelMenuEntry levelFourteenMenuEntry;
    List<string> resolutions;

    public ChapterTwoScreen()
      : base("chapter two") {

      resolutions = new List<string>();
      // The number given to each entry is the same LevelStats.LevelValues index that its handler
      // and LoadContent read, so the entry, the flag and the level class must be kept in step if
      // levels are added or renumbered.
      levelEightMenuEntry = new LevelMenuEntry("level eight", 8);
      levelNineMenuEntry = new LevelMenuEntry("level nine", 9);
      levelTenMenuEntry = new LevelMenuEntry("level ten", 10);
      levelElevenMenuEntry = new LevelMenuEntry("level eleven", 11);
      levelTweleveMenuEntry = new LevelMenuEntry("level tweleve", 12);
      levelThirteenMenuEntry = new LevelMenuEntry("level thirteen", 13);
      levelFourteenMenuEntry = new LevelMenuEntry("level fourteen", 14);

      MenuEntry back = new MenuEntry("back");

      levelEightMenuEntry.Selected += levelEightMenuEntry_Selected;
      levelNineMenuEntry.Selected += levelNineMenuEntry_Selected;
      levelTenMenuEntry.Selected += levelTenMenuEntry_Selected;
      levelElevenMenuEntry.Selected += levelElevenMenuEntry_Selected;
      levelTweleveMenuEntry.Selected += levelTwelveMenuEntry_Selected;
      levelThirteenMenuEntry.Selected += levelThirteenMenuEntry_Selected;
      levelFourteenMenuEntry.Selected += levelFourteenMenuEntry_Selected;
      // The handler bound here is the inherited OnCancel overload that matches the event
      // signature, not the PlayerIndex override below, so back behaves like a cancel press.
      back.Selected += OnCancel;

      // Entries are added in ascending level order with back last, so back sits at index 7 of
      // MenuEntries.
      MenuEntries.Add(levelEightMenuEntry);
      MenuEntries.Add(levelNineMenuEntry);
      MenuEntries.Add(levelTenMenuEntry);
      MenuEntries.Add(levelElevenMenuEntry);
      MenuEntries.Add(levelTweleveMenuEntry);
      MenuEntries.Add(levelThirteenMenuEntry);
      MenuEntries.Add(levelFourteenMenuEntry);
      MenuEntries.Add(back);

    }

    protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex) {
      base.OnSelectEntry(entryIndex, playerIndex);
    }

    /// <summary>
    /// Does nothing while level 14 is locked; when it is open, the current song is stopped and a
    /// new Level14 instance is passed to LoadingScreen, so every selection gets a fresh screen
    /// object.
    /// </summary>
    private void levelFourteenMenuEntry_Selected(object sender, PlayerIndexEventArgs e) {
      if (LevelStats.LevelValues[14].Bool_OpenToPlay) {
        MediaPlayer.Stop();
        LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Level14());
      }
    }

    private void levelThirteenMenuEntry_Selected(object sender, PlayerIndexEventArgs e) {
      if (LevelStats.LevelValues[13].Bool_OpenToPlay) {
        MediaPlayer.Stop();
        LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Level13());
      }
    }
    private void levelTwelveMenuEntry_Selected(object sender, PlayerIndexEventArgs e) {
      if (LevelStats.LevelValues[12].Bool_OpenToPlay) {
        MediaPlayer.Stop();
        LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Level12());
      }
    }
    private void levelElevenMenuEntry_Selected(object sender, PlayerIndexEventArgs e) {
      if (LevelStats.LevelValues[11].Bool_OpenToPlay)
        LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Level11());
    }
    private void levelTenMenuEntry_Selected(object sender, PlayerIndexEventArgs e) {
      if (LevelStats.LevelValues[10].Bool_OpenToPlay) {
        MediaPlayer.Stop();
        LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Level10());
      }
    }
    private void levelNineMenuEntry_Selected(object sender, PlayerIndexEventArgs e) {
      if (LevelStats.LevelValues[9].Bool_OpenToPlay) {
        MediaPlayer.Stop();
        LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Level9());
      }
    }
    /// <summary>
    /// This is the only handler here that uses the LoadingScreen.Load overload with an extra text
    /// argument, passing "Chapter 2" along with the usual arguments.
    /// </summary>
    private void levelEightMenuEntry_Selected(object sender, PlayerIndexEventArgs e) {
      if (LevelStats.LevelValues[8].Bool_OpenToPlay) {
        MediaPlayer.Stop();

        LoadingScreen.Load("Chapter 2", ScreenManager, true, e.PlayerIndex, new Level8());
      }
    }

    /// <summary>
    /// Re-reads the unlock flags each time content loads, before base.LoadContent runs; for
    /// example, if LevelValues[9] is open and LevelValues[10] is not, level nine is enabled and
    /// level ten is disabled.
    /// </summary>
    public override void LoadContent() {
      levelEightMenuEntry.Enabled = LevelStats.LevelValues[8].Bool_OpenToPlay;
      levelNineMenuEntry.Enabled = LevelStats.LevelValues[9].Bool_OpenToPlay;
      levelTenMenuEntry.Enabled = LevelStats.LevelValues[10].Bool_OpenToPlay;
      levelElevenMenuEntry.Enabled = LevelStats.LevelValues[11].Bool_OpenToPlay;
      levelTweleveMenuEntry.Enabled = LevelStats.LevelValues[12].Bool_OpenToPlay;
      levelThirteenMenuEntry.Enabled = LevelStats.LevelValues[13].Bool_OpenToPlay;
      levelFourteenMenuEntry.Enabled = LevelStats.LevelValues[14].Bool_OpenToPlay;
      base.LoadContent();
    }

    protected override void OnCancel(PlayerIndex playerIndex) {
      base.OnCancel(playerIndex);
    }

    static int currentResolution = 0;
    static bool isFullScreen = true;
  }
}
