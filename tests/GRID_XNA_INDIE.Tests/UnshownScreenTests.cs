using System.Collections;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace GRID_XNA_INDIE.Tests
{
    /// <summary>
    /// Parts that no menu reaches: the game still registers the debug manager, and these screens
    /// work when pushed onto the screen manager.
    /// </summary>
    public class UnshownScreenTests
    {
        [Fact]
        public void TheDebugManagerIsAServiceWithItsFontAndTexture()
        {
            GameRun.Play(run => DebugManager(run));
        }

        static IEnumerable DebugManager(GameRun run)
        {
            yield return 1;
            var debug = (DebugManager)run.Game1.Services.GetService(typeof(DebugManager));
            Assert.NotNull(debug.DebugFont);
            Assert.NotNull(debug.WhiteTexture);
        }

        [Fact]
        public void TheMusicDebugAndGraphicsScreensAndTheTestLevelRun()
        {
            string[] profile = null;
            GameRun.Play(run => Screens(run, p => profile = p));

            // The music volume went from 5 to 6 tenths, was saved and plays.
            Assert.Equal(0.6f, float.Parse(profile[4]));
        }

        static IEnumerable Screens(GameRun run, System.Action<string[]> saved)
        {
            yield return run.ToMainMenu();

            run.Screens.AddScreen(new MusicSettingsMenuScreen(), PlayerIndex.One);
            yield return run.UntilTop<MusicSettingsMenuScreen>();
            yield return run.Tap(Keys.Right);
            yield return run.Tap(Keys.Escape);
            yield return run.UntilTop<MainMenuScreen>();
            saved(File.ReadAllLines(Path.Combine(run.SaveFolder, Global.containerName, Global.fileName_options)));
            Assert.Equal(0.6f, MediaPlayer.Volume);

            // The graphics screen's one entry closes it.
            run.Screens.AddScreen(new GraphicsInfoMenuScreen(), PlayerIndex.One);
            yield return run.UntilTop<GraphicsInfoMenuScreen>();
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<MainMenuScreen>();

            // The debug menu switches the debug meshes on; the test level then draws them.
            run.Screens.AddScreen(new DebugMenuScreen(), PlayerIndex.One);
            yield return run.UntilTop<DebugMenuScreen>();
            yield return run.Tap(Keys.Enter);
            Assert.True(run.Screens.IsDebug);
            yield return run.Tap(Keys.Escape);
            yield return run.UntilTop<MainMenuScreen>();

            var level = new TestLevel();
            yield return run.Load(level);
            yield return GameRun.Until(() => level.Player.isPlayerOnGround);
        }
    }
}
