/*
 * Drives the game through scripted play to check levels end to end. Each test hands an iterator to
 * GameRun.Play, and the iterator yields the runner's steps: nested scripts, key and pad input, and
 * GameRun.Until waits. The helpers ToLevelOne and ReachExit are reused across tests, and Profile
 * reads the saved options file from run.SaveFolder so a test can check what was persisted. The
 * tests read and write the static LevelStats.LevelValues directly; SlowerTime, for example, plants
 * a best time of 1 ms for level 5.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GRID_XNA_INDIE.Tests
{
    public class LevelTests
    {
        /// <summary>
        /// Returns the options file as lines. File.ReadAllLines throws if the file or its folder
        /// does not exist yet.
        /// </summary>
        static string[] Profile(GameRun run)
        {
            return File.ReadAllLines(Path.Combine(run.SaveFolder, Global.containerName, Global.fileName_options));
        }

        // Pixel.sav: five settings lines, then number, best time and open flag per level.
        static string ProfileTime(string[] profile, int level) { return profile[5 + 3 * level + 1]; }
        /// <summary>
        /// Worked example: level 2's open flag is at index 5 + 6 + 2 = 13, and level 1's best time
        /// is at 5 + 3 + 1 = 9.
        /// </summary>
        static string ProfileOpen(string[] profile, int level) { return profile[5 + 3 * level + 2]; }

        /// <summary>
        /// Keeps the player standing on the exit strip until the end-of-level box is up.
        /// </summary>
        static IEnumerable ReachExit(GameRun run, BaseGameplayScreen level)
        {
            // The position is set inside the predicate, so it is reapplied every time the
            // condition is checked. The game's own movement therefore cannot carry the player off
            // the strip before isDone turns true.
            yield return GameRun.Until(() =>
            {
                level.Player.Matrix_Player.Translation = new Vector3(level.bLength + level.Ent_Length - 2, level.ExitHeight, level.Ent_OffsetFromOrigin + 2);
                return level.isDone;
            });
        }

        static IEnumerable ToLevelOne(GameRun run)
        {
            // Goes through the menus by their first entries: the main menu's first entry, then
            // chapter select, then chapter one, then the first level in that chapter.
            yield return run.ToMainMenu();
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<ChapterSelectScreen>();
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<ChapterOneScreen>();
            yield return run.Tap(Keys.Enter);

            // The player drops onto the entrance and level one greets them.
            yield return run.UntilTop<OneOp_LevelMessageBoxScreen>();
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<Level1>();
        }

        [Fact]
        public void ThePlayerMovesJumpsLandsShootsAndDies()
        {
            GameRun.Play(run => MoveJumpShoot(run));
        }

        static IEnumerable MoveJumpShoot(GameRun run)
        {
            // The pad is plugged in before any menus so that the stick, button and trigger input
            // later in the script reaches the player.
            yield return run.PlugInPad();
            yield return ToLevelOne(run);
            var level = run.Find<Level1>();

            // Left stick forward carries the player off the entrance onto the first floor pillars.
            run.PadAxis(0, 0, 1);
            // The stick stays pushed until the player is past x 1.5, and is then released so the
            // landing check below sees the player at rest.
            yield return GameRun.Until(() => level.Player.Matrix_Player.Translation.X > 1.5f);
            run.PadAxis(0, 0, 0);
            yield return GameRun.Until(() => level.Player.isPlayerOnGround);

            yield return run.Press(Buttons.A);
            yield return GameRun.Until(() => level.Player.Matrix_Player.Translation.Y > 1);
            // Passing above 1 first proves the jump actually left the floor. The player must then
            // be back on the ground with Y within 0.1 of zero.
            yield return GameRun.Until(() => level.Player.isPlayerOnGround && Math.Abs(level.Player.Matrix_Player.Translation.Y) < 0.1f);

            // Right stick up looks down (the profile inverts it), then the right trigger fires an
            // electric ball into the white floor ahead.
            float pitch = level.Camera.Pitch;
            run.PadAxis(2, 0, 1);
            // Waits until the pitch has dropped by more than 0.7 from where it started, so the
            // shot below aims downward at the floor.
            yield return GameRun.Until(() => level.Camera.Pitch < pitch - 0.7f);
            run.PadAxis(2, 0, 0);
            yield return run.PullRightTrigger();
            // The shot counts as landed once any pillar marked hitByElectBall has risen above 1.
            yield return GameRun.Until(() => level.List_Pillar_ALL.Any(p => p.hitByElectBall && p.Matrix_Pillar.Translation.Y > 1));

            // A left-wall pillar, hit and standing out of the wall, pushes back a player who walks
            // into its side.
            Pillar wall = level.Array_Pillar_Left[10, 0];
            level.List_Pillar_AUX.Add(wall);
            wall.EBallHit_Activate();
            // The player is moved only after the pillar stands out past Z 3.9; otherwise there
            // would be no side to walk into.
            yield return GameRun.Until(() => wall.Matrix_Pillar.Translation.Z > 3.9f);
            level.Player.Matrix_Player.Translation = new Vector3(9.9f, 0, 2);
            yield return 2;
            // Placed at x 9.9, the player must end up below 9.5 after two steps, which means they
            // were pushed back by at least 0.4.
            Assert.True(level.Player.Matrix_Player.Translation.X < 9.5f);

            // A laser wall (at x 4 to 8 past the left wall) fades the player out within a second
            // and drops them in again high above the entrance.
            float respawnHeight = level.Player.startingPoint.Y + level.bHeight + 40;
            int frames = 0;
            level.Player.Matrix_Player.Translation = new Vector3(6, 2, -3);
            // The term ++frames > 0 is always true; it only counts how many times the condition is
            // checked. At 60 checks a second, that count measures the respawn delay.
            yield return GameRun.Until(() => ++frames > 0 && level.Player.Matrix_Player.Translation.Y > respawnHeight - 1);
            Assert.True(frames < 60);

            // So does falling into the gap, once the player is 40 below.
            level.Player.Matrix_Player.Translation = new Vector3(10, 0, 5);
            // Waiting for the fall below -30 first makes sure the next wait catches the respawn,
            // not a position before the drop.
            yield return GameRun.Until(() => level.Player.Matrix_Player.Translation.Y < -30);
            yield return GameRun.Until(() => level.Player.Matrix_Player.Translation.Y > respawnHeight - 1);
        }

        [Fact]
        public void TheExitKeepsANewRecordSavesItAndAcceptGoesOnToTheNextLevel()
        {
            string[] atExit = null;
            // The profile is captured at the exit, before Enter moves on to level 2, so the level
            // 1 time seen is the one written at the end of that level.
            var run = GameRun.Play(r => NewRecord(r, p => atExit = p));

            // Level 1's time line (index 9) must no longer hold the NoTimeYet placeholder.
            Assert.NotEqual(LevelStats.NoTimeYet.ToString(), ProfileTime(atExit, 1));
            // This is read after Play returns, so it checks the file as it stands once the game
            // ends.
            Assert.Equal("True", ProfileOpen(Profile(run), 2));
        }

        static IEnumerable NewRecord(GameRun run, Action<string[]> atExit)
        {
            yield return run.ToMainMenu();
            // Loads the level directly instead of going through the menus; level one still shows
            // its greeting box first.
            var level = new Level1();
            yield return run.Load(level);
            yield return run.UntilTop<OneOp_LevelMessageBoxScreen>();
            yield return run.Tap(Keys.Enter);
            yield return ReachExit(run, level);
            yield return run.UntilTop<EndOfLevelMessageBoxScreen>();
            Assert.Contains("NEW RECORD", level.titleBlock);
            // NoTimeYet is the "no record" value, so any finished run comes in below it.
            Assert.True(LevelStats.LevelValues[1].Double_LevelTimeInMilliSeconds < LevelStats.NoTimeYet);
            atExit(Profile(run));

            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<Level2>();
            Assert.True(LevelStats.LevelValues[2].Bool_OpenToPlay);
        }

        [Fact]
        public void ASlowerTimeIsNotKeptAndCancelRetriesTheLevel()
        {
            GameRun.Play(run => SlowerTime(run));
        }

        static IEnumerable SlowerTime(GameRun run)
        {
            yield return run.ToMainMenu();
            // A stored best of 1 ms is beaten by no real run, so the run below must not count as a
            // record.
            LevelStats.LevelValues[5].Double_LevelTimeInMilliSeconds = 1;
            var level = new Level5();
            yield return run.Load(level);
            yield return ReachExit(run, level);
            yield return run.UntilTop<EndOfLevelMessageBoxScreen>();
            Assert.DoesNotContain("NEW RECORD", level.titleBlock);
            Assert.Equal(1, LevelStats.LevelValues[5].Double_LevelTimeInMilliSeconds);

            yield return run.Tap(Keys.Escape);
            // Cancel builds a fresh Level5, so the test waits for a Level5 that is not the
            // finished instance and is active.
            yield return GameRun.Until(() => run.Top is Level5 && run.Top != level && run.Top.ScreenState == ScreenState.Active);
        }

        [Fact]
        public void PauseResumesAndQuitSavesAndGoesBackToTheMainMenu()
        {
            GameRun.Play(run => Pause(run));
        }

        static IEnumerable Pause(GameRun run)
        {
            yield return ToLevelOne(run);

            yield return run.Tap(Keys.Escape);
            yield return run.UntilTop<PauseMenuScreen>();
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<Level1>();

            yield return run.Tap(Keys.Escape);
            yield return run.UntilTop<PauseMenuScreen>();
            // Deleting the profile while paused means the file existing after quitting can only
            // come from the save that quit makes.
            File.Delete(Path.Combine(run.SaveFolder, Global.containerName, Global.fileName_options));
            // Up then Enter selects the quit entry, and the next Enter accepts its confirmation
            // box.
            yield return run.Tap(Keys.Up);
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<MessageBoxScreen>();
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<MainMenuScreen>();
            Assert.True(File.Exists(Path.Combine(run.SaveFolder, Global.containerName, Global.fileName_options)));
        }

        [Fact]
        public void InTrialTheEndOfLevelSevenEndsTheTrialAndReturnsToTheMainMenu()
        {
            GameRun.Play(run => EndOfTrial(run));
        }

        static IEnumerable EndOfTrial(GameRun run)
        {
            yield return run.ToMainMenu();
            var level = new Level7();
            yield return run.Load(level);
            yield return ReachExit(run, level);
            yield return run.UntilTop<EndOfLevelMessageBoxScreen>();
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<EndOfTrialLevelMessageBoxScreen>();
            // Level 8 is marked open even though the trial ends here.
            Assert.True(LevelStats.LevelValues[8].Bool_OpenToPlay);

            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<MainMenuScreen>();
        }

        [Fact]
        public void LevelSixLeadsToLevelSeven()
        {
            GameRun.Play(run => SixToSeven(run));
        }

        static IEnumerable SixToSeven(GameRun run)
        {
            yield return run.ToMainMenu();
            var level = new Level6();
            yield return run.Load(level);
            Assert.True(LevelStats.LevelValues[6].Bool_OpenToPlay);
            yield return ReachExit(run, level);
            yield return run.UntilTop<EndOfLevelMessageBoxScreen>();
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<Level7>();
        }

        [Fact]
        public void LevelTwentyFiveLeadsToTheFinalLevelWhoseEndingReturnsToTheMainMenu()
        {
            // Runs outside trial mode, as level 25 and the final level are played here.
            GameRun.Play(run => Ending(run), trial: false);
        }

        static IEnumerable Ending(GameRun run)
        {
            yield return run.ToMainMenu();
            var level = new Level25();
            yield return run.Load(level);
            yield return ReachExit(run, level);
            yield return run.UntilTop<EndOfLevelMessageBoxScreen>();
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<FinalLevel>();

            // The goal cube floats above the far platform.
            var final = run.Find<FinalLevel>();
            // The player is placed once, unlike in ReachExit, so touching the goal cube must end
            // the level on its own.
            final.Player.Matrix_Player.Translation = new Vector3(final.bLength - 8, 21.5f, 4.5f);
            yield return run.UntilTop<MainMenuScreen>();
        }

        [Fact]
        public void EveryLevelLoadsAndRuns()
        {
            GameRun.Play(run => AllLevels(run), trial: false);
        }

        static IEnumerable AllLevels(GameRun run)
        {
            yield return run.ToMainMenu();
            // Builds 27 types: TestLevel, Level1 to Level25 looked up by name in Level1's
            // assembly, then FinalLevel. If a name is not found, GetType returns null and
            // Activator.CreateInstance throws.
            var levels = new Type[] { typeof(TestLevel) }
                .Concat(Enumerable.Range(1, 25).Select(n => typeof(Level1).Assembly.GetType("GRID_XNA_INDIE.Level" + n)))
                .Concat(new[] { typeof(FinalLevel) });
            // Each level drops the player onto its entrance (level one greets them on the way).
            foreach (Type type in levels)
            {
                var level = (BaseGameplayScreen)Activator.CreateInstance(type);
                yield return run.Load(level);
                // Waits for either condition because level 1 raises its message box before the
                // player lands.
                yield return GameRun.Until(() => level.Player.isPlayerOnGround || run.Top is OneOp_LevelMessageBoxScreen);
                if (run.Top is OneOp_LevelMessageBoxScreen)
                    yield return run.Tap(Keys.Enter);
                yield return GameRun.Until(() => level.Player.isPlayerOnGround);

                // The level's boxes hold what lies beside them: the entrance strip, a point past
                // the front and left walls, and the exit strip at its own height.
                Assert.NotEqual(ContainmentType.Disjoint, level.BB_EntranceFloor.Contains(new Vector3(-1, 1, level.Ent_OffsetFromOrigin + 1)));
                Assert.NotEqual(ContainmentType.Disjoint, level.BB_Front.Contains(new Vector3(-1, 1, 1)));
                Assert.NotEqual(ContainmentType.Disjoint, level.BB_LeftWall.Contains(new Vector3(1, 1, -1)));
                Assert.NotEqual(ContainmentType.Disjoint, level.BB_ExitFloor.Contains(new Vector3(level.bLength + 1, level.ExitHeight, level.Ent_OffsetFromOrigin + 1)));

                // Level 11 builds five clusters of nine strong green pillars.
                if (level is Level11)
                    Assert.Equal(45, level.List_Pillar_Green.Count(p => p.GreenBounceAmount == 0.75f));
            }
        }
    }
}
