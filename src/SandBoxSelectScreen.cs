/*
 * A menu of five sandbox save slots plus Back. Picking a slot stops the music and loads a Sandbox
 * through LoadingScreen, passing the slot's label string. The event's player index becomes the
 * controlling player. Back goes to the base OnCancel.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace GRID_XNA_INDIE
{
    class SandboxSelectScreen : MenuScreen
    {
        MenuEntry fileOneMenuEntry;
        MenuEntry fileTwoMenuEntry;
        MenuEntry fileThreeMenuEntry;
        MenuEntry fileFourMenuEntry;
        MenuEntry fileFiveMenuEntry;

        public SandboxSelectScreen()
            : base("custom file select")
        {
			resolutions = new List<string>();
			
			fileOneMenuEntry = new MenuEntry("slot one");
            fileTwoMenuEntry = new MenuEntry("slot two");
            fileThreeMenuEntry = new MenuEntry("slot three");
            fileFourMenuEntry = new MenuEntry("slot four");
            fileFiveMenuEntry = new MenuEntry("slot five");
			
            MenuEntry back = new MenuEntry("back");

            // Slot one's handler is named chapterOneMenuEntry_Selected. Like the others, it only
            // forwards its own slot string.
            fileOneMenuEntry.Selected += chapterOneMenuEntry_Selected;
            fileTwoMenuEntry.Selected += fileTwoMenuEntry_Selected;
            fileThreeMenuEntry.Selected += fileThreeMenuEntry_Selected;
            fileFourMenuEntry.Selected += fileFourMenuEntry_Selected;
            fileFiveMenuEntry.Selected += fileFiveMenuEntry_Selected;
            back.Selected += OnCancel;

            MenuEntries.Add(fileOneMenuEntry);
            MenuEntries.Add(fileTwoMenuEntry);
            MenuEntries.Add(fileThreeMenuEntry);
            MenuEntries.Add(fileFourMenuEntry);
            MenuEntries.Add(fileFiveMenuEntry);
            MenuEntries.Add(back);
        }
		
		List<string> resolutions;
		static int currentResolution = 0;
		static bool isFullScreen = true;

	    void fileFiveMenuEntry_Selected (object sender, PlayerIndexEventArgs e)
		{
            // The string passed here is the same as the entry label. Sandbox receives exactly this
            // text, so changing a label here and not in the handler would give them different
            // names.
            loadFile(e, "slot five");
		}

		void fileFourMenuEntry_Selected (object sender, PlayerIndexEventArgs e)
		{
            loadFile(e, "slot four");
		}
		
		void fileThreeMenuEntry_Selected (object sender, PlayerIndexEventArgs e)
		{
			loadFile(e, "slot three");
		}

		void fileTwoMenuEntry_Selected (object sender, PlayerIndexEventArgs e)
		{
            loadFile(e, "slot two");
		}

		void chapterOneMenuEntry_Selected (object sender, PlayerIndexEventArgs e)
		{
            loadFile(e, "slot one");
		}
		
		public override void LoadContent()
		{
			base.LoadContent();
			
		}
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            base.OnCancel(playerIndex);
        }


        private void loadFile(PlayerIndexEventArgs e, String slot)
        {
            // Stopping the player first means a level that plays its song only when MediaState is
            // Stopped, as Level11 does, will start its own music.
            MediaPlayer.Stop();
            // Replaces this menu with a new Sandbox for the chosen slot, controlled by the player
            // who made the selection.
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Sandbox(slot));
		}
        
    }
}
