/*
 * Sets up and runs level 4, a 30 by 16 by 8 room whose floor pillars cover only the first seven
 * columns, with gray, white, orange and laser-wall pillars along the side walls. LoadContent sets
 * the dimensions and the pickup sphere, calls base.LoadContent, then calls CreateGrid to fill the
 * pillar arrays and List_Pillar_ALL before each listed pillar loads its content. The player starts
 * with MaxWeapon 0, and touching the pickup sphere grants the stasis weapon. Reaching the exit
 * trigger opens an end-of-level box: accept loads Level5 and cancel reloads Level4.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;

namespace GRID_XNA_INDIE {
  public class Level4 : BaseGameplayScreen {
    BoundingSphere capBS;
    public override void LoadContent() {

      // These must be set before CreateGrid, which reads bLength and bHeight directly as well as
      // receiving the sizes through its parameters.
      levelNumber = 4;

      bLength = 30;
      bWidth = 16;
      bHeight = 8;
      floorHeight = 1;

      // Pickup sphere of radius 1 near the start of the room; the stasis message in CreateGrid is
      // placed 2 units above its centre.
      capBS = new BoundingSphere(new Vector3(1, 0, 7), 1);

      base.LoadContent();

      CreateGrid(bLength, bWidth, bHeight, 1);


      foreach (Pillar p in List_Pillar_ALL) p.LoadContent(content);
      MaxWeapon = 0;
      ScreenManager.Game.ResetElapsedTime();
      GameTitle = "level 4 : you must be this high to ride...";

      // Starts the chapter song only when nothing is playing, so a song that is already running
      // continues into this level.
      if (MediaPlayer.State == MediaState.Stopped) MediaPlayer.Play(ScreenManager.Song_Chapter1);


    }
    public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
      base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);


      // Clearing showCap makes the pickup happen once per level instance; it raises MaxWeapon from
      // 0 to 1 and selects stasis.
      if (Player.BB_Player.Intersects(capBS) && showCap) {
        showCap = false;
        showOSM = false;
        SndEfctInt_Equip1.Play();
        MaxWeapon = 1;
        currentWeapon = Weapons.stasis;
      }

      #region On Collision with Exit Trigger
      if (Player.BB_Player.Intersects(BB_exitTriggerBox)) {
        // The exit box is pushed whenever the player overlaps the trigger while isDone is false;
        // FinalString sets isDone, so the box is added once.
        if (!isDone) {
          FinalString();
          EndOfLevelMessageBoxScreen confirmExitMessageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);
          confirmExitMessageBox.Accepted += endOfLevelMessageBox_Accepted;
          confirmExitMessageBox.Cancelled += endOfLevelMessageBox_Cancelled;
          ScreenManager.AddScreen(confirmExitMessageBox, ControllingPlayer);
        }
      }
      #endregion On Collision with Exit Trigger
    }

    /// <summary>
    /// Cancelling the end-of-level box restarts the level with a new Level4 instance rather than
    /// resuming this one.
    /// </summary>
    void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e) {
      LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level4());
    }
    void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e) {
      LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level5());
    }
    public override void Draw(GameTime gameTime) {
      base.Draw(gameTime);
    }

    /// <summary>
    /// b is the spacing between grid cells; with the value 1 used here, a pillar in column x sits
    /// at x, or at x + 1 on the right wall and the floor.
    /// </summary>
    public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b) {

      Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
      Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];
      Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
      Array_Pillar_Back = new Pillar[baseWidth, baseHeight];
      Array_Pillar_Left = new Pillar[baseLength, baseHeight];
      Array_Pillar_Right = new Pillar[baseLength, baseHeight];
      Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
      Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];

      Pillar FrontWall = new Pillar(Model_Landing, "FrontWall", new Vector3(0, 1, Ent_OffsetFromOrigin));
      Pillar BackWall = new Pillar(Model_Landing, "BackWall", new Vector3(bLength, 1, Ent_OffsetFromOrigin + 4));

      List_Pillar_ALL.Add(FrontWall);
      List_Pillar_ALL.Add(BackWall);

      #region Floor
      for (int x = 0; x < baseLength; x++) {
        for (int z = 0; z < baseWidth; z++) {
          // Only columns 0 to 6 get floor pillars, so Array_Pillar_Floor stays null for x of 7 and
          // above.
          if (x < 7) {
            Array_Pillar_Floor[x, z] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(x * b + 1, 1, z * b + 1));
            List_Pillar_ALL.Add(Array_Pillar_Floor[x, z]);
          }
        }
      }
      #endregion Floor

      #region Walls/LaserWalls

      for (int x = 0; x < baseLength; x++) {
        for (int y = 0; y < baseHeight; y++) {
          if (y == 3) {
            Array_Pillar_Left[x, y] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(x * b, y * b, 0));
            Array_Pillar_Right[x, y] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(x * b + 1, y * b, baseWidth));
            List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
            List_Pillar_ALL.Add(Array_Pillar_Right[x, y]);
          }
          else if (y == 4) {
            // Row 4 is split by column: gray for 0 to 6 and orange for 7 to 20; from 21 onward the
            // right wall is white, and the left pillar is gray and set in at z = 8 up to column
            // 25, then white from 26.
            if (x < 7) {
              Array_Pillar_Left[x, y] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(x * b, y * b, 0));
              Array_Pillar_Right[x, y] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(x * b + 1, y * b, baseWidth));
            }
            else if (x > 20) {
              if (x < 26) {
                Array_Pillar_Left[x, y] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(x * b, y * b, 8));
              }
              else {
                Array_Pillar_Left[x, y] = new WhitePillar(Model_WhitePillar, "LeftWall", new Vector3(x * b, y * b, 0));
              }
              Array_Pillar_Right[x, y] = new WhitePillar(Model_WhitePillar, "RightWall", new Vector3(x * b + 1, y * b, baseWidth));
            }
            else {
              // The last shared argument uses integer division, so it grows with the column: x = 7
              // gives 9, x = 10 gives 20 and x = 20 gives 80.
              Array_Pillar_Left[x, y] = new OrangePillar(Model_OrangePillar, "LeftWall", new Vector3(x * b, y * b, 0), 8, bWidth / 2, x * x / 5);
              Array_Pillar_Right[x, y] = new OrangePillar(Model_OrangePillar, "RightWall", new Vector3(x * b + 1, y * b, baseWidth), 8, bWidth / 2, x * x / 5,320);
              List_Pillar_Orange.Add(Array_Pillar_Left[x, y]);
              List_Pillar_Orange.Add(Array_Pillar_Right[x, y]);
            }
            List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
            List_Pillar_ALL.Add(Array_Pillar_Right[x, y]);
          }
          else if (y >= 4) {
            // Because row 4 is handled above, this branch runs only for rows 5 to 7; in these
            // columns the left pillar stands 8 units in from the left wall and the right pillar
            // sits just inside the right wall.
            if (x == 6 ||
                x == 15 ||
                x == 26) {
              Array_Pillar_Left[x, y] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(x * b, y * b, 8));
              Array_Pillar_Right[x, y] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(x * b + 1, y * b, baseWidth - .01f));
              List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
              List_Pillar_ALL.Add(Array_Pillar_Right[x, y]);
            }
            else if (x == 11 ||
                     x == 21 ||
                     x == 30) {
              // These columns mirror the previous set: the left pillar sits just off the left wall
              // and the right one is 8 units in from the right wall.
              Array_Pillar_Left[x, y] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(x * b, y * b, .01f));
              Array_Pillar_Right[x, y] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(x * b + 1, y * b, baseWidth - 8));
              List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
              List_Pillar_ALL.Add(Array_Pillar_Right[x, y]);
            }
            else if (y == 5) {
              // Other columns get laser walls in row 5 only, at every fourth column (0, 4, 8 up to
              // 28); both go into List_Transparent, and the right one is shifted 4 units along x.
              if (x % 4 == 0) {
                Array_Pillar_Left[x, y] = new LaserWallPillar(Model_LaserWall, "LeftWall", new Vector3(x * b, y * b, 0));
                List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
                List_Transparent.Add(Array_Pillar_Left[x, y]);
                Array_Pillar_Right[x, y] = new LaserWallPillar(Model_LaserWall, "RightWall", new Vector3(x * b + 4, y * b, baseWidth));
                List_Pillar_ALL.Add(Array_Pillar_Right[x, y]);
                List_Transparent.Add(Array_Pillar_Right[x, y]);
              }
            }
          }
        }
      }
      #endregion Walls/LaserWalls

      #region On Screen Messages

      List_OnScreeMessages.Add(new OnScreenMessage(new Vector3(1, 2, 7), "Stasis Field Generator", "- Slows Pillars Down"));
      #endregion On Screen Messages

      #region BBs
      // Each wall box extends 8 units outside the room, the floor box runs from y = -10 up to 1
      // along the whole length, and the exit floor sits below y = 0 past the far end.
      BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, 1, baseWidth));
      BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0), new Vector3(baseLength, bHeight + 8, baseWidth));

      BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, bHeight, baseWidth));
      BB_Back = new BoundingBox(new Vector3(bLength, 0, 0), new Vector3(bLength + 8, bHeight, baseWidth));
      BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(bLength, bHeight, 0));
      BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));

      BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0), new Vector3(0, 2, Ent_OffsetFromOrigin + Ent_Width));
      BB_ExitFloor = new BoundingBox(new Vector3(bLength, -8, Ent_OffsetFromOrigin), new Vector3(bLength + Ent_Length, 0, Ent_OffsetFromOrigin + Ent_Width));
      #endregion BBs
    }
  }
}
