/*
 * Plays the game from launch with no script setup in the first test, recording each top screen
 * while the splashes advance on their own. That test then checks the press-start step, the saved
 * profile and the music state. The second test writes a damaged profile before start, then checks
 * that the file is left untouched until the player accepts the box, after which the defaults are
 * written.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace GRID_XNA_INDIE.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheSplashesLeadToPressStartAndAOpensTheMainMenuWithTheProfileWritten()
        {
            var tops = new List<string>();
            MediaState song = MediaState.Stopped;

            var run = GameRun.Play(r => Start(r, tops, () => song = MediaPlayer.State));

            Assert.Equal(new[] { "CompanySplashScreen", "SplashScreen", "PressStartScreen", "MainMenuScreen" }, tops);
            Assert.True(File.Exists(Path.Combine(run.SaveFolder, Global.containerName, Global.fileName_options)));
            Assert.Equal(MediaState.Playing, song);
        }

        static IEnumerable Start(GameRun run, List<string> tops, System.Action readSong)
        {
            // No input: each splash moves on by itself.
            while (!(run.Top is PressStartScreen && run.Top.ScreenState == ScreenState.Active))
            {
                string top = run.Top.GetType().Name;
                if (tops.Count == 0 || tops[tops.Count - 1] != top)
                    tops.Add(top);
                yield return 1;
            }
            // The background screen must already exist under the press-start screen.
            Assert.NotNull(run.Find<BackgroundScreen>());

            yield return run.Tap(Keys.Enter);
            yield return GameRun.Until(() => run.Top is MainMenuScreen);
            tops.Add(run.Top.GetType().Name);
            // Samples the MediaPlayer state while the game is still running.
            readSong();
        }

        [Fact]
        public void ADamagedProfileAsksBeforeAnythingIsWrittenAndAGoesOnWithTheDefaultsSaved()
        {
            GameRun.Play(run => DamagedProfile(run));
        }

        static IEnumerable DamagedProfile(GameRun run)
        {
            string path = Path.Combine(run.SaveFolder, Global.containerName, Global.fileName_options);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The file is written before the first yield, so the damaged profile is already in
            // place when the game reaches press-start and loads it.
            File.WriteAllText(path, "name\nnot a number\n");

            yield return run.UntilTop<PressStartScreen>();
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<MessageBoxScreen>();
            // The damaged file is still byte-for-byte the same while the box is showing.
            Assert.Equal("name\nnot a number\n", File.ReadAllText(path));

            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<MainMenuScreen>();
            Assert.Equal(2.5f, float.Parse(File.ReadAllLines(path)[1]));
        }
    }
}
