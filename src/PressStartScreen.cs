/*
 * Runs the title screen, which has one unlabelled entry and a "press A to start" prompt. Choosing
 * the entry runs PromptMe. PromptMe registers a shared save device and a gamer services component
 * with the game, forces a device choice if the selector is cancelled or the device is
 * disconnected, and prompts for storage. When a device is selected, it is stored globally, the
 * profile is loaded and the main menu opens. If the load fails, a message box lets the player go
 * on with the main menu and save the profile, or exit. Cancel input is swallowed, so this screen
 * cannot be backed out of.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using EasyStorage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace GRID_XNA_INDIE
{
    internal class PressStartScreen : MenuScreen
    {
        IAsyncSaveDevice saveDevice;

        MenuEntry startMenuEntry;
        
        public PressStartScreen()
            : base("")
        {
            // These times replace the 0.5-second values set by the MenuScreen constructor, giving
            // a slower fade-in.
            TransitionOnTime = TimeSpan.FromSeconds(1.5f);
            TransitionOffTime = TimeSpan.FromSeconds(0.5f);

            // Create our menu entries.
            startMenuEntry = new MenuEntry("");

            // Hook up menu event handlers.
            startMenuEntry.Selected += StartMenuEntrySelected;
            
            // Add entries to the menu.
            MenuEntries.Add(startMenuEntry);
        }

        public override void LoadContent()
        {
            base.LoadContent();
        }

        /// <summary>
        /// The empty override stops the base from calling ExitScreen. The base still plays its
        /// error sound on cancel.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            
        }

        void StartMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            PromptMe();
        }
        private void PromptMe()
        {
                //This restircts the game to english only
                EasyStorageSettings.SetSupportedLanguages(Language.English);
                // Get our SaveDevice
                SharedSaveDevice saveDevice = new SharedSaveDevice();
 
                // Add it to the Components list
                ScreenManager.Game.Components.Add(saveDevice);
                // The local is copied into the field so the screen keeps a reference to the
                // device.
                this.saveDevice = saveDevice;

                // Handle cancelled device selection.
                saveDevice.DeviceSelectorCanceled +=
                    (s, e) => e.Response = SaveDeviceEventResponse.Force;
                // Handle disconnected storage devices.
                saveDevice.DeviceDisconnected +=
                    (s, e) => e.Response = SaveDeviceEventResponse.Force;

                //These lines display the console thing to choose a save location
                // Prompt the user to select a device.
                saveDevice.PromptForDevice();
                
                // When the user has selected a device, proceed to the next Screen
                saveDevice.DeviceSelected += (object s, EventArgs e) =>
                {
                    // The sender is the SharedSaveDevice that raised the event, published through
                    // Global.SaveDevice.
                    Global.SaveDevice = (SharedSaveDevice)s;

                    // The main menu is added only if LoadProfile returns normally. The bare catch
                    // turns any exception into the message box below.
                    try
                    {
                        ScreenManager.Profile.LoadProfile(ScreenManager);
                        ScreenManager.AddScreen(new MainMenuScreen(), ControllingPlayer);
                    }
                    catch
                    {
                        var errorLoadingProfileMessageBox = new MessageBoxScreen("Error Loading Profile\nPress A to load DefaultPofile\n Press B to Exit Game");
                        // Accept and cancel lead to different outcomes: continue to the main menu
                        // and save, or quit the game.
                        errorLoadingProfileMessageBox.Accepted += errorLoadingProfileMessageBox_Accepted;
                        errorLoadingProfileMessageBox.Cancelled += errorLoadingProfileMessageBox_Cancelled;
                        ScreenManager.AddScreen(errorLoadingProfileMessageBox, ControllingPlayer);
                    }
                };

                // Each run of PromptMe adds another save device and another GamerServicesComponent
                // to Game.Components.
                ScreenManager.Game.Components.Add(new GamerServicesComponent(ScreenManager.Game));
        }
        void errorLoadingProfileMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            // Cancelling the profile error box ends the game.
            ScreenManager.Game.Exit();
        }
        void errorLoadingProfileMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new MainMenuScreen(), ControllingPlayer);
            // The main menu is opened first, then whatever Profile currently holds is saved,
            // replacing the profile that failed to load.
            ScreenManager.Profile.SaveProfile();
        }
        public override void Draw(GameTime gameTime)
        {
            // The base draws first, so the prompt appears over the menu panel.
            base.Draw(gameTime);

            GraphicsDevice graphics = ScreenManager.GraphicsDevice;
            string prompt = "press A to start";
            // Subtracting the measured width centres the prompt. For example, on a 1280x720
            // viewport with a 200-pixel-wide string, the position is (540, 576).
            var position = new Vector2((graphics.Viewport.Width - ScreenManager.SmallFont.MeasureString(prompt).X) / 2, graphics.Viewport.Height * 4 / 5);

            ScreenManager.SpriteBatch.Begin();
            // Draw the start prompt
            ScreenManager.SpriteBatch.DrawString(ScreenManager.SmallFont, prompt, position,
                Color.Black * TransitionAlpha);
            ScreenManager.SpriteBatch.End();
        }
    }
}
