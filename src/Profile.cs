/*
 * Holds the player's settings and writes them, along with level progress, to one text file through
 * Global.SaveDevice, and reads them back from it. The file has one value per line in a fixed
 * order: profile name, sensitivity, inversion, effect volume and music volume. Then come the level
 * number, time in milliseconds and unlock flag for each entry of LevelStats.LevelValues.
 * LoadProfile and SaveProfile must keep that order in step. Level data is stored in LevelStats,
 * not in this object.
 */
using EasyStorage;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// This is the container used by the save system.
    /// </summary>
    public class Profile
    {
        MessageBoxScreen errorLoadingProfileMessageBox;

        public string String_ProfileName = "GridSavedGame";
        
        // Options settings
        public int Int_Resolution = 0;
        /// <summary>
        /// Int_Resolution and isFullScreen are neither written by SaveProfile nor read by
        /// LoadProfile.
        /// </summary>
        public bool isFullScreen = false;
        public float Sensitivity = 2.5f;
        /// <summary>
        /// Defaults to -1 and is saved and loaded as a plain integer.
        /// </summary>
        public int isInverted = -1;
        public float Float_SoundEffect_Volume = 0.25f;
        public float Float_Music_Volume = 0.5f;


        // Loading
        public void LoadProfile(ScreenManager screenManager)
        {
            // See if a settings file exists, but if not, make one.
            if (Global.SaveDevice.FileExists(Global.containerName, Global.fileName_options))
            {
                // A failure while loading goes to the caller, which offers the default profile;
                // when no file exists, the current defaults are saved instead.
                Global.SaveDevice.Load(Global.containerName, Global.fileName_options, (stream) =>
                {
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        // ReadLine returns null past the end of the file, and Parse of null
                        // throws. A file shorter than 5 + 3 × LevelValues.Length lines therefore
                        // fails partway, after the values read so far have already been changed.
                        String_ProfileName = sr.ReadLine();

                        Sensitivity = float.Parse(sr.ReadLine());
                        isInverted = int.Parse(sr.ReadLine());
                        Float_SoundEffect_Volume = float.Parse(sr.ReadLine());
                        Float_Music_Volume = float.Parse(sr.ReadLine());

                        // The level count comes from LevelValues.Length, so the file must have
                        // been written with the same number of levels.
                        for (int i = 0; i < LevelStats.LevelValues.Length; i++)
                        {
                            LevelStats.LevelValues[i].Int_LevelNumber = int.Parse(sr.ReadLine());
                            LevelStats.LevelValues[i].Double_LevelTimeInMilliSeconds = double.Parse(sr.ReadLine());
                            LevelStats.LevelValues[i].Bool_OpenToPlay = bool.Parse(sr.ReadLine());
                        }
                    }
                });
            }
            else
            {
                // If there was no profile, create one!
                SaveProfile();
            }
        }

        // Saving
        public void SaveProfile()
        {
            //Save
            if (Global.SaveDevice.IsReady)
            {
                // Nothing is saved when the device isn't ready, and any exception thrown by the
                // SaveAsync call is dropped by the empty catch.
                try
                {
                    Global.SaveDevice.SaveAsync(Global.containerName, Global.fileName_options, (stream) =>
                    {
                        using (StreamWriter sw = new StreamWriter(stream))
                        {
                            sw.WriteLine(String_ProfileName);
                        
                            sw.WriteLine(Sensitivity.ToString());
                            sw.WriteLine(isInverted.ToString());
                            // The floats are written in their default string form and read back
                            // with float.Parse, both of which use the current culture.
                            sw.WriteLine(Float_SoundEffect_Volume);
                            sw.WriteLine(Float_Music_Volume);

                            for (int i = 0; i < LevelStats.LevelValues.Length; i++)
                            {
                                sw.WriteLine(LevelStats.LevelValues[i].Int_LevelNumber.ToString());
                                sw.WriteLine(LevelStats.LevelValues[i].Double_LevelTimeInMilliSeconds.ToString());
                                sw.WriteLine(LevelStats.LevelValues[i].Bool_OpenToPlay.ToString());
                            }
                        }
                    });
                }
                catch { }
            }
        }
    }
}
