using System.Collections;
using System.IO;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GRID_XNA_INDIE.Tests
{
    public class SandboxTests
    {
        [Fact]
        public void ALayoutSavedInASlotOpensAgainAsSaved()
        {
            string[] resaved = null;
            GameRun.Play(run => SaveAndReopen(run, lines => resaved = lines));

            // The length set with the slider comes back with the slot and is saved again, and so
            // do both heights once the first pillar is selected again (and turned grey).
            Assert.Equal("11", resaved[0]);
            Assert.Equal(new[] { "g", "0", "0", "1" }, resaved[5..9]);
            Assert.Equal(new[] { "w", "1", "0", "2" }, resaved[12..16]);
        }

        static IEnumerable OpenSlotOne(GameRun run)
        {
            yield return run.UntilTop<MainMenuScreen>();
            yield return run.Tap(Keys.Down);
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<SandboxSelectScreen>();
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<Sandbox>();
        }

        static IEnumerable Save(GameRun run)
        {
            // Q goes to the global menu: length, width, height, play, save, quit.
            yield return run.Tap(Keys.Q);
            for (int i = 0; i < 4; i++)
                yield return run.Tap(Keys.Down);
            yield return run.Tap(Keys.Enter);
        }

        static IEnumerable SaveAndReopen(GameRun run, System.Action<string[]> resaved)
        {
            string slot = Path.Combine(run.SaveFolder, Global.containerName, "slot one.sav");
            yield return run.ToMainMenu();
            yield return OpenSlotOne(run);
            var sandbox = run.Find<Sandbox>();
            Assert.False(File.Exists(slot));
            foreach (SB_Pillar pillar in sandbox.Array_Pillar_Floor)
                Assert.Equal(SB_Pillar.PillarType.Empty, pillar.pillarType);

            // Selecting an entry of the global menu (Q) enters no face.
            yield return run.Tap(Keys.Q);
            yield return run.Tap(Keys.Enter);
            Assert.NotSame(sandbox.Array_Pillar_Floor, sandbox.Array_Pillar_SelectionGrid);
            yield return run.Tap(Keys.E);

            // Enter picks the floor, and only a second Enter turns its first pillar white; D moves
            // on, Enter again.
            yield return run.Tap(Keys.Enter);
            Assert.Equal(SB_Pillar.PillarType.Empty, sandbox.Array_Pillar_Floor[0, 0].pillarType);
            yield return run.Tap(Keys.Enter);
            yield return run.Tap(Keys.D);
            yield return run.Tap(Keys.Enter);

            // E goes to the pillar menu: height 2 for this pillar; A moves back to the first,
            // whose height the slider takes (0) before Right makes it 1.
            yield return run.Tap(Keys.E);
            yield return run.Tap(Keys.Down);
            yield return run.Tap(Keys.Right);
            yield return run.Tap(Keys.Right);
            yield return run.Tap(Keys.A);
            yield return run.Tap(Keys.Right);
            yield return run.Tap(Keys.Up);
            yield return run.Tap(Keys.Q);
            yield return run.Tap(Keys.Q);
            yield return run.Tap(Keys.Right);
            for (int i = 0; i < 4; i++)
                yield return run.Tap(Keys.Down);
            yield return run.Tap(Keys.Enter);
            yield return GameRun.Until(() => File.Exists(slot));

            // Quit asks to confirm, then goes back to the main menu.
            yield return run.Tap(Keys.Down);
            yield return run.Tap(Keys.Enter);
            yield return run.UntilTop<MessageBoxScreen>();
            yield return run.Tap(Keys.Enter);

            yield return OpenSlotOne(run);
            sandbox = run.Find<Sandbox>();
            Assert.Equal(SB_Pillar.PillarType.White, sandbox.Array_Pillar_Floor[0, 0].pillarType);
            Assert.Equal(SB_Pillar.PillarType.White, sandbox.Array_Pillar_Floor[1, 0].pillarType);
            Assert.Equal(SB_Pillar.PillarType.Empty, sandbox.Array_Pillar_Floor[2, 0].pillarType);
            Assert.Equal(1, sandbox.Array_Pillar_Floor[0, 0].PillarExtension);
            Assert.Equal(2, sandbox.Array_Pillar_Floor[1, 0].PillarExtension);

            File.Delete(slot);
            yield return run.Tap(Keys.Enter);
            yield return run.Tap(Keys.Enter);
            yield return Save(run);
            yield return GameRun.Until(() => File.Exists(slot));
            resaved(File.ReadAllLines(slot));

            // The pillar menu has two entries: select there after the save entry takes its last.
            yield return run.Tap(Keys.E);
            yield return run.Tap(Keys.E);
            yield return run.Tap(Keys.Enter);
            yield return run.Tap(Keys.Enter);
        }
    }
}
