/*
 * Builds and runs level 21. LoadContent sets the level size, lets the base screen load, fills the
 * pillar arrays and lists through CreateGrid, and then loads every pillar that was created.
 * CreateGrid lays out the floor: a white pad with a green strip, a full gray row and a full green
 * row, and an orange, gray and laser corridor around rows 50 to 72. It also places blue, gray,
 * laser and orange pillars on the side walls and sets the bounding boxes. Update watches the exit
 * trigger; accepting the end-of-level box loads Level22 and cancelling it replays Level21.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace GRID_XNA_INDIE
{
    public class Level21 : BaseGameplayScreen
    {
        /// <summary>
        /// orngResp appears only in the divisor of the last timing argument for orange floor
        /// pillars, so raising it shrinks that value. At 100, row 51 gets 2601 / 200 = 13 under
        /// integer division.
        /// </summary>
        int orngResp = 100;
        /// <summary>
        /// Passed unchanged as the fourth constructor argument to every orange floor pillar; the
        /// wall oranges use a literal 8 there instead.
        /// </summary>
        int orngeStay = 12;

        public override void LoadContent()
        {
            // The size fields are set before base.LoadContent and passed again to CreateGrid.
            // floorHeight 1 becomes the grid spacing b, so floor cell (i, j) maps to world x = i +
            // 1, z = j + 1.
            levelNumber = 21;
            bLength = 90;
            bWidth = 8;
            bHeight = 14;
            floorHeight = 1;

            base.LoadContent();
            CreateGrid(bLength, bWidth, bHeight, floorHeight);
            // This has to follow CreateGrid, because only pillars already in List_Pillar_ALL get
            // their content loaded.
            foreach (Pillar po in List_Pillar_ALL)
                po.LoadContent(content);


            updateOrange = false;
            GameTitle = "L. 21 : run, run and don't look back...";

            // Music is started only when nothing is playing, so a track carried over from an
            // earlier screen keeps going instead of restarting.
            if (MediaPlayer.State == MediaState.Stopped)

                MediaPlayer.Play(ScreenManager.Song_Chapter3);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                if (!isDone)
                {
                    // FinalString is called before message and titleBlock are handed to the box.
                    FinalString();
                    EndOfLevelMessageBoxScreen confirmBeginLevelMessageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);
                    confirmBeginLevelMessageBox.Accepted += endOfLevelMessageBox_Accepted;
                    confirmBeginLevelMessageBox.Cancelled += endOfLevelMessageBox_Cancelled;
                    ScreenManager.AddScreen(confirmBeginLevelMessageBox, ControllingPlayer);
                }
            }
        }

        /// <summary>
        /// Cancelling replays the level by loading a fresh Level21 instance, so every pillar is
        /// rebuilt from scratch.
        /// </summary>
        void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level21());
        }

        /// <summary>
        /// Accepting moves on to a new Level22 through the loading screen.
        /// </summary>
        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level22());
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

        /// <summary>
        /// Fills the pillar arrays and colour lists for this layout. b is the cell spacing; it is
        /// given floorHeight, which is 1, so positions equal the loop indices plus the offsets
        /// written in. Cells that no branch matches stay null in the arrays. Every pillar made goes
        /// into List_Pillar_ALL, and coloured ones also go into their colour list.
        /// </summary>
        public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b)
        {
            // Floor and ceiling are length by width, front and back are width by height, and the
            // side walls are length by height. The ceiling, front, back, entrance and exit arrays
            // are only allocated in this method.
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];
            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];
            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];

            // The two Model_Landing pieces sit at the grid ends, x 0 and x baseLength; the back
            // one is shifted 4 further in z than the front.
            Pillar frontWall = new Pillar(Model_Landing, "FrontWall", new Vector3(0, 1, Ent_OffsetFromOrigin));
            Pillar backWall = new Pillar(Model_Landing, "BackWall", new Vector3(baseLength, 1, Ent_OffsetFromOrigin + 4));
            List_Pillar_ALL.Add(frontWall);
            List_Pillar_ALL.Add(backWall);

            #region Pillar_Floor

            // Several independent if blocks below can address the same cell, but for these
            // dimensions their conditions do not overlap, so each floor cell is written at most
            // once.
            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseWidth; j++)
                {
                    // Rows 0 to 4 form a full white floor at height 1, except row 3, where columns
                    // 2 to 5 are green with bounce 0.2.
                    if (i < 5)
                    {
                        if(i == 3 && j > 1 && j < baseWidth - 2)
                        {
                            Array_Pillar_Floor[i, j] = new GreenPillar(Model_GreenPillar, "Floor", new Vector3(i * b + 1, 1, j * b + 1));
                            Array_Pillar_Floor[i, j].GreenBounceAmount = 0.2f;
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                            List_Pillar_Green.Add(Array_Pillar_Floor[i, j]);
                        }
                        else
                        {
                            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 1, j * b + 1));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        }
                    }

                    // Rows 70 and 71 are white in columns 5 to 7, and row 72 is green there. They
                    // sit beside the gray block that the later rows 70 to 71, columns 0 to 4
                    // branch fills.
                    if ((i == 70 && j > 4) || (i == 71 && j > 4))
                    {
                        Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 1, j * b + 1));
                        List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                    }
                    else if (i == 72 && j > 4)
                    {
                        Array_Pillar_Floor[i, j] = new GreenPillar(Model_GreenPillar, "Floor", new Vector3(i * b + 1, 1, j * b + 1));
                        Array_Pillar_Floor[i, j].GreenBounceAmount = 0.2f;
                        List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        List_Pillar_Green.Add(Array_Pillar_Floor[i, j]);
                    }
                    else if (i > 50 && i < 70 && i % 10 != 0)
                    {
                        if (j == baseWidth - 5 || j == baseWidth - 6 || j == baseWidth - 4)
                        {
                            // Rows 51 to 69, skipping 60, get orange pillars in columns 3, 2 and 4
                            // (baseWidth minus 5, 6 and 4). The last argument grows with the row
                            // under integer division: row 51 gives 2601 / 200 = 13 and row 69
                            // gives 4761 / 200 = 23.
                            Array_Pillar_Floor[i, j] = new OrangePillar(Model_OrangePillar, "Floor", new Vector3(i * b + 1, 1, j * b + 1), orngeStay, 3, (i * i) / (2 * orngResp));
                            List_Pillar_Orange.Add(Array_Pillar_Floor[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        }
                    }
                    else if (i % 10 == 0 && i > 50 && i < 70 && j > 1 && j < 5)
                    {
                        // Only row 60 matches here. It gets gray pillars at height 4 in columns 2
                        // to 4, where the orange band breaks.
                        Array_Pillar_Floor[i, j] = new Pillar(Model_GrayPillar, "Floor", new Vector3(i * b + 1, 4, j * b + 1));
                        List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                    }

                    // Gray edges at height 4: column 1 along rows 51 to 69, and column 5 along
                    // rows 60 to 69.
                    if ((i > 50 && i < 70 && j == 1) || (i > 59 && i < 70 && j == 5))
                    {
                        Array_Pillar_Floor[i, j] = new Pillar(Model_GrayPillar, "Floor", new Vector3(i * b + 1, 4, j * b + 1));
                        List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                    }

                    // Rows 70 and 71, columns 0 to 4, form a gray platform at height 4.
                    if (i > 69 && i < 72 && j < 5)
                    {
                        Array_Pillar_Floor[i, j] = new Pillar(Model_GrayPillar, "Floor", new Vector3(i * b + 1, 4, j * b + 1));
                        List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                    }

                    // j < 10 is always true at width 8, so row 15 becomes a complete gray row
                    // raised to height 7.
                    if (i == 15 && j < 10)
                    {
                        Array_Pillar_Floor[i, j] = new Pillar(Model_GrayPillar, "Floor", new Vector3(i * b + 1, 7, j * b + 1));
                        List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                    }
                    // j < baseWidth always holds, so row 25 is an entire green row at height 7
                    // with bounce 0.2.
                    if (i == 25 && j < baseWidth)
                    {
                        Array_Pillar_Floor[i, j] = new GreenPillar(Model_GreenPillar, "Floor", new Vector3(i * b + 1, 7, j * b + 1));
                        Array_Pillar_Floor[i, j].GreenBounceAmount = 0.2f;
                        List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        List_Pillar_Green.Add(Array_Pillar_Floor[i, j]);
                    }
                }
            }

            #endregion

            #region Pillar_Left amd Right

            // Left and right walls share index [i, j], with j as height. Left pillars sit at x = i
            // * b and right ones at i * b + 1, and the z value sets how far in from each side they
            // stand.
            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseHeight; j++)
                {
                    if (j > 5 && j < 9)
                    {
                        // Row 24 at height 6 gets a blue pair at z 1 and z baseWidth. Because this
                        // branch comes first, the gray ledge in the else branch covers only rows
                        // 16 to 23.
                        if (i == 24 && j == 6)
                        {
                            Array_Pillar_Left[i, j] = new BluePillar(Model_BluePillar, "LeftWall", new Vector3(i * b, j * b, 1));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_Blue.Add(Array_Pillar_Left[i, j]);

                            Array_Pillar_Right[i, j] = new BluePillar(Model_BluePillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                            List_Pillar_Blue.Add(Array_Pillar_Right[i, j]);
                        }
                        else if (i > 15 && i < 25)
                        {
                            // stepWidth is nonzero, and pillars are created, only when j is 6. The
                            // ledges then stand at z 5 on the left (1 + 4) and z 4 on the right (8
                            // - 4).
                            int stepWidth = 0;
                            if (j == 6)
                            {
                                stepWidth = 4;
                                Array_Pillar_Left[i, j] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(i * b, j * b, 1 + stepWidth));
                                List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);

                                Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth - stepWidth));
                                List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                            }
                        }
                    }

                    // Row 50 gets a gray column for heights 0 to 4, at z 2 (baseWidth / 4,
                    // integer) on the left and z 5 on the right, matching the laser positions
                    // below.
                    if (i == 50 && j < 5)
                    {
                        Array_Pillar_Left[i, j] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(i * b, j * b, baseWidth / 4));
                        List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);

                        Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth - 3));
                        List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                    }

                    if (i > 50 && i < 70)
                    {
                        if (j == 4)
                        {
                            if (i % 4 == 0)
                            {
                                // In rows 51 to 69 at height 4, rows divisible by 4 (52, 56, 60,
                                // 64, 68) get laser pairs, with the left one 3 back in x. Lasers
                                // also go into List_Transparent.
                                Array_Pillar_Left[i, j] = new LaserWallPillar(Model_LaserWall, "LeftWall", new Vector3(i * b - 3, j * b, baseWidth / 4));
                                List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                                List_Transparent.Add(Array_Pillar_Left[i, j]);

                                Array_Pillar_Right[i, j] = new LaserWallPillar(Model_LaserWall, "RightWall", new Vector3(i * b + 1, j * b, baseWidth - 3));
                                List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                                List_Transparent.Add(Array_Pillar_Right[i, j]);
                            }
                        }
                    }

                    if (i > 15 && i < 25)
                    {
                        if (j == 7)
                        {
                            if (i % 4 == 0)
                            {
                                // The same laser pattern at height 7 over rows 16, 20 and 24, here
                                // spanning the full width from z 0 to z baseWidth.
                                Array_Pillar_Left[i, j] = new LaserWallPillar(Model_LaserWall, "LeftWall", new Vector3(i * b - 3, j * b, 0));
                                List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                                List_Transparent.Add(Array_Pillar_Left[i, j]);

                                Array_Pillar_Right[i, j] = new LaserWallPillar(Model_LaserWall, "RightWall", new Vector3(i * b + 1, j * b, baseWidth));
                                List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                                List_Transparent.Add(Array_Pillar_Right[i, j]);
                            }
                        }
                    }

                    // Height 0 on the right side along rows 51 to 69 is filled gray at z 5; the
                    // left side gets no counterpart.
                    if (i > 50 && i < 70 && j == 0)
                    {
                        Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth - 3));
                        List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                    }

                    if (i == 25 && j > 6 && j < 12)
                    {
                        // Orange pairs in row 25 at heights 7 to 11, both at z baseWidth / 2 = 4,
                        // with -4 as the fifth argument. The last argument is j * j / 10 under
                        // integer division: 4, 6, 8, 10 and 12 for heights 7 to 11.
                        Array_Pillar_Left[i, j] = new OrangePillar(Model_OrangePillar, "LeftWall", new Vector3(i * b, j * b, baseWidth / 2), 8, -baseWidth / 2, j * j/10);
                        Array_Pillar_Right[i, j] = new OrangePillar(Model_OrangePillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth / 2), 8, -baseWidth / 2, j * j / 10);
                        List_Pillar_Orange.Add(Array_Pillar_Left[i, j]);
                        List_Pillar_Orange.Add(Array_Pillar_Right[i, j]);
                        List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                        List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                    }
                }
            }


            #endregion

            // The floor box spans y -10 to floorHeight. The ceiling, front, back and side boxes
            // are each 8 units thick, lying just outside the 0..baseLength, 0..baseHeight,
            // 0..baseWidth block.
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, floorHeight, baseWidth));
            BB_Ceiling = new BoundingBox(new Vector3(0, baseHeight, 0), new Vector3(baseLength, baseHeight + 8, baseWidth));
            BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, baseHeight, baseWidth));
            BB_Back = new BoundingBox(new Vector3(baseLength, 0, 0), new Vector3(baseLength + 8, baseHeight, baseWidth));
            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(baseLength, baseHeight, 0));
            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth), new Vector3(baseLength, baseHeight, baseWidth + 8));
            // The entrance box reaches Ent_Length units in front of x 0 and covers z from 0 to
            // Ent_OffsetFromOrigin + Ent_Width. The exit box lies beyond x baseLength, between y
            // -8 and 0.
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0), new Vector3(0, floorHeight + 1, Ent_OffsetFromOrigin + Ent_Width));
            BB_ExitFloor = new BoundingBox(new Vector3(baseLength, -8, Ent_OffsetFromOrigin), new Vector3(baseLength + Ent_Length, 0, Ent_OffsetFromOrigin + Ent_Width));
        }
    }
}
