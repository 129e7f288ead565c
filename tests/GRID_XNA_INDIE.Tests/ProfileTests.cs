/*
 * Saves a profile to disk and loads it back through the real save device, in a temporary folder
 * unique to each test instance. Level 3's values in the static LevelStats are copied at
 * construction and restored in Dispose, because the tests overwrite them. The constructor must run
 * its device steps in order: set the folder, hook DeviceSelected, prompt, then update. That order
 * is what puts Global.SaveDevice in place before any Profile call.
 */
using System;
using System.IO;
using EasyStorage;
using Xunit;

namespace GRID_XNA_INDIE.Tests
{
    /// <summary>
    /// The profile goes to and from Pixel.sav through the save device, as PressStartScreen sets it
    /// up: prompted, then selected on its next update.
    /// </summary>
    public class ProfileTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own fresh save folder.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "grid-profile-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This holds the shared LevelStats object itself, so writes through it change the game's
        /// state.
        /// </summary>
        readonly LevelValue level3 = LevelStats.LevelValues[3];
        readonly double level3Time;
        readonly bool level3Open;

        public ProfileTests()
        {
            level3Time = level3.Double_LevelTimeInMilliSeconds;
            level3Open = level3.Bool_OpenToPlay;

            EasyStorageSettings.SaveFolder = folder;
            var device = new SharedSaveDevice();
            // The handler is attached before the prompt and update so that the selection sets
            // Global.SaveDevice.
            device.DeviceSelected += (s, e) => Global.SaveDevice = (SharedSaveDevice)s;
            device.PromptForDevice();
            device.Update(null);
        }

        public void Dispose()
        {
            level3.Double_LevelTimeInMilliSeconds = level3Time;
            level3.Bool_OpenToPlay = level3Open;
            Global.SaveDevice = null;
        }

        string ProfilePath { get { return Path.Combine(folder, Global.containerName, Global.fileName_options); } }

        [Fact]
        public void ASavedProfileLoadsBackAsSaved()
        {
            var saved = new Profile { Sensitivity = 4, isInverted = 1, Float_Music_Volume = 0.3f };
            level3.Double_LevelTimeInMilliSeconds = 12345;
            level3.Bool_OpenToPlay = true;
            saved.SaveProfile();

            // The values are overwritten after saving, so the assertions below can only pass if
            // loading reads them back from the file.
            level3.Double_LevelTimeInMilliSeconds = 1;
            level3.Bool_OpenToPlay = false;
            var loaded = new Profile();
            loaded.LoadProfile(null);

            Assert.Equal(4, loaded.Sensitivity);
            Assert.Equal(1, loaded.isInverted);
            Assert.Equal(0.3f, loaded.Float_Music_Volume);
            Assert.Equal(12345, level3.Double_LevelTimeInMilliSeconds);
            Assert.True(level3.Bool_OpenToPlay);
        }

        [Fact]
        public void ADamagedFileLeavesTheDefaultsAndTheLevelsAlone()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ProfilePath));
            // The second line is not a number, so parsing fails early.
            File.WriteAllText(ProfilePath, "name\nnot a number\n");

            // The failure reaches the caller (PressStartScreen offers the default profile) before
            // any level line is read.
            var profile = new Profile();
            Assert.Throws<FormatException>(() => profile.LoadProfile(null));

            // The Profile keeps its default sensitivity of 2.5, and level 3 keeps the values
            // captured in the constructor.
            Assert.Equal(2.5f, profile.Sensitivity);
            Assert.Equal(level3Time, level3.Double_LevelTimeInMilliSeconds);
            Assert.Equal(level3Open, level3.Bool_OpenToPlay);
        }
    }
}
