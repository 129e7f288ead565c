/*
 * Builds a debug menu with one toggle entry that flips the screen manager's IsDebug flag, plus a
 * Back entry that cancels the screen. The constructor tries to read the options file from the save
 * device into two static fields: a resolution index and a full-screen flag. Any failure while
 * reading is swallowed, so the defaults stay. The toggle's label reads ScreenManager, so it is set
 * in LoadContent and again after each toggle.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using EasyStorage;
namespace GRID_XNA_INDIE
{
    class DebugMenuScreen : MenuScreen
    {
		MenuEntry ControlMenuEntry;
		
        MenuEntry debugMeshMenuEntry;

        public DebugMenuScreen()
            : base("Debug")
        {
			resolutions = new List<string>();
			
			// Starts with empty text; SetMenuEntryText fills in the real label.
			debugMeshMenuEntry = new MenuEntry(string.Empty);
			
			try
            {
                // The options file is read line by line: the first line is skipped, the second
                // must parse as an int and the third as a bool. A missing file, or any parse or
                // storage exception, leaves currentResolution at 0 and isFullScreen at true,
                // because the catch is empty.
                if (Global.SaveDevice.FileExists(Global.containerName, Global.fileName_options))
                {
                    Global.SaveDevice.Load(Global.containerName, Global.fileName_options, delegate(Stream stream)
                    {
                        using (StreamReader Reader = new StreamReader(stream))
                        {
                            string Prefix = Reader.ReadLine();
                            currentResolution = int.Parse(Reader.ReadLine());
                            isFullScreen = bool.Parse(Reader.ReadLine());
                        }
                    });
                }
            }
            catch
			{
			}
            MenuEntry back = new MenuEntry("Back");

            debugMeshMenuEntry.Selected += debugMeshMenuEntry_Selected;
            back.Selected += OnCancel;

            MenuEntries.Add(debugMeshMenuEntry);
            MenuEntries.Add(back);
        }
		
		List<string> resolutions;
		/// <summary>
		/// Static, so a value loaded by one instance of this screen is seen by every later
		/// instance.
		/// </summary>
		static int currentResolution = 0;
		static bool isFullScreen = true;

		void debugOutputMenuEntry_Selected (object sender, PlayerIndexEventArgs e)
		{
			// Flips the performance-info display and refreshes the labels.
			this.ScreenManager.ShowPreformanceInfo = !this.ScreenManager.ShowPreformanceInfo;
            SetMenuEntryText();
		}
		
		void debugMeshMenuEntry_Selected (object sender, PlayerIndexEventArgs e)
		{
			// The flag is toggled first, so the refreshed label shows the new state.
			this.ScreenManager.IsDebug = !this.ScreenManager.IsDebug;
            SetMenuEntryText();
		}


		
		public override void LoadContent()
		{
			base.LoadContent();
			            SetMenuEntryText();
		}


        void SetMenuEntryText()
        {
            // For example, IsDebug true gives "Debug Mesh: Show", and false gives "Debug Mesh:
            // Hide".
            debugMeshMenuEntry.Text = "Debug Mesh: " + (this.ScreenManager.IsDebug ? "Show" : "Hide");

        }
        protected override void OnCancel(PlayerIndex playerIndex)
        {

            base.OnCancel(playerIndex);
        }
        
    }
}
