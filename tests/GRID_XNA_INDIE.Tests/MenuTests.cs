/*
 * Checks the menus by driving keys and the pad through GameRun scripts and waiting for the
 * expected top screen. It covers menu wrap-around, the exit confirmation and its save, trial locks
 * against the full game, and the controls settings being written to the profile. ProfilePath
 * points at the options file under run.SaveFolder, and tests delete or read that file to prove a
 * save happened.
 */
using System.Collections;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GRID_XNA_INDIE.Tests
{
    public class MenuTests
    {
        static string ProfilePath(GameRun run)
        {
            return Path.Combine(run.SaveFolder, Global.containerName, Global.fileName_options);
        }

        [Fact]
        public void UpAndDownWrapSelectOpensAndCancelCloses()
        {
            GameRun.Play(run => WrapSelectCancel(run));
        }

        /// <summary>
        /// Uses the menu's wrap-around in both directions, so the test needs no knowledge of how
        /// many entries lie between the first and the last.
        /// </summary>
        static IEnumerable WrapSelectCancel(GameRun run)
        {
            yield return run.ToMainMenu();

            // Up from the first entry wraps to the last, "exit", which asks to confirm.
            yield return run.Tap(Keys.Up);
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<MessageBoxScreen>();

            // Cancel closes the box and leaves the game running.
            yield return run.Tap(Keys.Escape);
            yield return run.UntilTop<MainMenuScreen>();

            // Down from the last entry wraps to the first, "single player".
            yield return run.Tap(Keys.Down);
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<ChapterSelectScreen>();

            yield return run.Tap(Keys.Escape);
            yield return run.UntilTop<MainMenuScreen>();
        }

        [Fact]
        public void ExitAsksToConfirmThenSavesTheProfileAndEnds()
        {
            // The script never ends the game itself (it would time out and fail), so Play
            // returning means the exit ended it.
            var run = GameRun.Play(r => Exit(r));

            Assert.True(File.Exists(ProfilePath(run)));
        }

        static IEnumerable Exit(GameRun run)
        {
            yield return run.ToMainMenu();
            // Removing the profile first means that its existence after Play returns proves the
            // exit wrote it.
            File.Delete(ProfilePath(run));

            yield return run.Tap(Keys.Escape);
            yield return run.UntilTop<MessageBoxScreen>();
            // Enter is held down and never released; the script's only remaining step waits for
            // the game to end.
            run.Key(Keys.Enter, true);

            // The game ends by itself, which ends this script.
            yield return GameRun.Until(() => false);
        }

        [Fact]
        public void InTrialChapterOneOpensItsOpenLevelsAndTheOtherChaptersStayShut()
        {
            GameRun.Play(run => Trial(run));
        }

        static IEnumerable Trial(GameRun run)
        {
            yield return run.ToMainMenu();

            // "purchase full version" goes to the marketplace and on to the chapters, still in
            // trial.
            yield return run.Tap(Keys.Down);
            yield return run.Tap(Keys.Down);
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<ChapterSelectScreen>();
            Assert.True(Guide.IsTrialMode);

            yield return run.Tap(Keys.Down);
            // The second chapter is shut in trial, so selecting it must leave chapter select on
            // top.
            yield return run.Tap(Keys.Enter);
            yield return 10;
            Assert.IsType<ChapterSelectScreen>(run.Top);

            yield return run.Tap(Keys.Up);
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<ChapterOneScreen>();

            // Level two is locked: selecting it does nothing.
            yield return run.Tap(Keys.Down);
            yield return run.Tap(Keys.Enter);
            // After yielding 10 to the runner, the chapter screen must still be on top, showing
            // that the locked level did not start.
            yield return 10;
            Assert.IsType<ChapterOneScreen>(run.Top);

            yield return run.Tap(Keys.Up);
            yield return run.Tap(Keys.Enter);
            // A LoadingScreen must appear between the chapter screen and the level.
            yield return GameRun.Until(() => run.Find<LoadingScreen>() != null);
            yield return run.UntilTop<Level1>();
        }

        [Fact]
        public void OutOfTrialTheLaterChaptersOpen()
        {
            // Runs outside trial mode so that chapter two opens.
            GameRun.Play(run => FullGame(run), trial: false);
        }

        static IEnumerable FullGame(GameRun run)
        {
            yield return run.ToMainMenu();
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<ChapterSelectScreen>();
            yield return run.Tap(Keys.Down);
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<ChapterTwoScreen>();
        }

        [Fact]
        public void TheControlsSaveSensitivityAndInversionAndTheCreditsShow()
        {
            var run = GameRun.Play(r => Settings(r));

            string[] profile = File.ReadAllLines(ProfilePath(run));
            Assert.Equal("4", profile[1]);
            Assert.Equal("1", profile[2]);
        }

        static IEnumerable Settings(GameRun run)
        {
            yield return run.PlugInPad();
            yield return run.ToMainMenu();
            // Three Downs from the first entry reach the options entry.
            for (int i = 0; i < 3; i++)
                yield return run.Tap(Keys.Down);
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<OptionsMenuScreen>();

            yield return run.Tap(Keys.Down);
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<CreditsMenuScreen>();
            yield return run.Tap(Keys.Escape);
            yield return run.UntilTop<OptionsMenuScreen>();

            yield return run.Tap(Keys.Up);
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<ControlssMenuScreen>();

            // Invert look, then the sensitivity slider from 2 (the default 2.5 cut down) to 3,
            // and with the left stick to 4.
            yield return run.Tap(Keys.Enter);
            yield return run.Tap(Keys.Down);
            yield return run.Tap(Keys.Right);
            run.PadAxis(0, 1);
            // Waits until the pad state shows the stick pushed, releases it, then waits until it
            // reads back below 0.5, so the screen sees one push before Escape.
            yield return GameRun.Until(() => GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X > 0.5f);
            run.PadAxis(0, 0);
            yield return GameRun.Until(() => GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X < 0.5f);
            yield return run.Tap(Keys.Escape);
            yield return run.UntilTop<OptionsMenuScreen>();
        }
    }
}
