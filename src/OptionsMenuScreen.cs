/*
 * Shows the settings menu; its entries each push a sub-screen for ControllingPlayer through
 * ScreenManager.AddScreen, and back takes the cancel path. Three entries are created with empty
 * text and get their labels from SetMenuEntryText, which runs after base.LoadContent.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace GRID_XNA_INDIE {
  internal class OptionsMenuScreen : MenuScreen {

    private MenuEntry ControlMenuEntry;

    private MenuEntry MusicMenuEntry;

    private MenuEntry creditMenuEntry;

    private MenuEntry debugMeshMenuEntry;

    List<string> resolutions;

    public OptionsMenuScreen()
      : base("settings") {

      resolutions = new List<string>();

      debugMeshMenuEntry = new MenuEntry(string.Empty);
      ControlMenuEntry = new MenuEntry(string.Empty);
      creditMenuEntry = new MenuEntry("credits");
      MusicMenuEntry = new MenuEntry(string.Empty);
      MenuEntry back = new MenuEntry("back");

      debugMeshMenuEntry.Selected += debugMeshMenuEntry_Selected;
      ControlMenuEntry.Selected += ControlMenuEntry_Selected;
      MusicMenuEntry.Selected += MusicMenuEntry_Selected;
      creditMenuEntry.Selected += creditMenuEntry_Selected;
      back.Selected += OnCancel;

      MenuEntries.Add(ControlMenuEntry);
      MenuEntries.Add(creditMenuEntry);
      MenuEntries.Add(back);
    }

    void creditMenuEntry_Selected(object sender, PlayerIndexEventArgs e) {
      // Each sub-screen is added for ControllingPlayer rather than for e.PlayerIndex from the
      // event arguments.
      ScreenManager.AddScreen(new CreditsMenuScreen(), ControllingPlayer);
    }
    void MusicMenuEntry_Selected(object sender, PlayerIndexEventArgs e) {
      ScreenManager.AddScreen(new MusicSettingsMenuScreen(), ControllingPlayer);
    }
    void ControlMenuEntry_Selected(object sender, PlayerIndexEventArgs e) {
      ScreenManager.AddScreen(new ControlssMenuScreen(), ControllingPlayer);
    }
    void debugMeshMenuEntry_Selected(object sender, PlayerIndexEventArgs e) {
      ScreenManager.AddScreen(new DebugMenuScreen(), ControllingPlayer);
    }

    public override void LoadContent() {
      base.LoadContent();
      SetMenuEntryText();
    }

    /// <summary>
    /// Labels the entries that were built with string.Empty; because it is called from LoadContent,
    /// their text stays empty until content has loaded.
    /// </summary>
    void SetMenuEntryText() {
      ControlMenuEntry.Text = "controls";
      MusicMenuEntry.Text = "music";
      debugMeshMenuEntry.Text = "debug";
    }

    void ResolutionMenuEntrySelected(object sender, PlayerIndexEventArgs e) {
      currentResolution = (currentResolution + 1) % resolutions.Count;
      SetMenuEntryText();
    }

    void FullScreenMenuEntrySelected(object sender, PlayerIndexEventArgs e) {
      isFullScreen = !isFullScreen;
      SetMenuEntryText();
    }

    protected override void OnCancel(PlayerIndex playerIndex) {
      base.OnCancel(playerIndex);
    }

    static int currentResolution = 0;
    static bool isFullScreen = true;
  }
}
