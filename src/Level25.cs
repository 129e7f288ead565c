/*
 * Builds and runs level 25 on a 120 by 12 by 30 grid. LoadContent sets the size, weapon limit and
 * music, lets the base screen load, calls CreateGrid, loads every pillar made, and resets the game
 * clock. CreateGrid raises the exit to height 15 and lays white platforms, a stepped orange row, a
 * gray walkway ending in green, four 3 by 3 green pads, and blue, gray and orange wall pillars,
 * then sets the bounding boxes. Update shows an end-of-level box at the exit trigger; accepting it
 * loads FinalLevel, and cancelling it replays Level25.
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
    public class Level25 : BaseGameplayScreen
    {

        public override void LoadContent()
        {
            levelNumber = 25;
            bLength = 120;
            bWidth = 12;
            bHeight = 30;
            floorHeight = 1;

            base.LoadContent();
            CreateGrid(bLength, bWidth, bHeight, floorHeight);
            // Content is loaded only for pillars already in List_Pillar_ALL, so this loop has to
            // follow CreateGrid.
            foreach (Pillar po in List_Pillar_ALL)
                po.LoadContent(content);


            updateOrange = false;
            GameTitle = "level 25 : stairs...more stairs...";
            MaxWeapon = 2;
            if (MediaPlayer.State == MediaState.Stopped)
                
                MediaPlayer.Play(ScreenManager.Song_Chapter4);
            // ResetElapsedTime tells the XNA game loop not to count the time spent building this
            // level, so the next update does not try to catch up on it.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                if (!isDone)
                {
                    FinalString();
                    EndOfLevelMessageBoxScreen confirmBeginLevelMessageBox = new EndOfLevelMessageBoxScreen(message,titleBlock);

                    confirmBeginLevelMessageBox.Accepted += endOfLevelMessageBox_Accepted;
                    confirmBeginLevelMessageBox.Cancelled += endOfLevelMessageBox_Cancelled;

                    ScreenManager.AddScreen(confirmBeginLevelMessageBox, ControllingPlayer);
                }
            }
        }

        void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            // Cancelling rebuilds Level25 from a fresh instance.
            LoadingScreen.Load( ScreenManager, true, ControllingPlayer, new Level25());
        }

        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            // Accepting uses the loading screen overload that takes a message and goes on to
            // FinalLevel rather than another numbered level.
            LoadingScreen.Load("this is not the end, \n\tbut for now it is...", ScreenManager, true, ControllingPlayer, new FinalLevel());
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

        /// <summary>
        /// Uses the same array layout as the other levels. b is again floorHeight, which is 1, so
        /// floor cell (i, j) lands at x = i + 1, z = j + 1, and each branch sets its own y.
        /// </summary>
        public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b)
        {
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];
            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];
            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];


            // These two values are set before the landing pieces and the exit floor box, because
            // both read them. The back landing sits at y 16, one above the exit height.
            Ent_OffsetFromOrigin = 6;
            ExitHeight = 15;
            Pillar frontWall = new Pillar(Model_Landing, "FrontWall", new Vector3(0, 1, Ent_OffsetFromOrigin));
            Pillar backWall = new Pillar(Model_Landing, "BackWall", new Vector3(baseLength, ExitHeight+1, Ent_OffsetFromOrigin + 4));
            List_Pillar_ALL.Add(frontWall);
            List_Pillar_ALL.Add(backWall);

            #region Pillar_Floor


            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseWidth; j++)
                {
                    // Rows 6 to 9, columns 0 to 4, form a white platform at height 9.
                    if (i > 5 && i < 10 && j < 5)
                    {
                        Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 9, j * b + 1));
                        List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                    }
                    // The last four rows (116 to 119) form a full-width white landing at
                    // ExitHeight + 1 = 16.
                    if (i > baseLength - 5)
                    {
                        Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, ExitHeight + 1, j * b + 1));
                        List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                    }

                    // Rows 21 to 44 along column 3 form a gray walkway at height 11. Its last
                    // cell, row 44 (baseLength - 76), is green with bounce 0.15 instead.
                    if (i < baseLength - 75 && i > 20)
                    {
                        if (j == 3)
                        {
                            if (i == baseLength - 76)
                            {
                                Array_Pillar_Floor[i, j] = new GreenPillar(Model_GreenPillar, "Floor", new Vector3(i * b + 1, 11, j * b + 1));
                                Array_Pillar_Floor[i, j].GreenBounceAmount = 0.15f;
                                List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                                List_Pillar_Green.Add(Array_Pillar_Floor[i, j]);
                            }
                            else
                            {
                                Array_Pillar_Floor[i, j] = new Pillar(Model_GrayPillar, "Floor", new Vector3(i * b + 1, 11, j * b + 1));
                                List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                            }
                        }
                    }
                    if (i < 15 && j < 10 && j > 5)
                    {
                        if (i > 5 && i < 16 && j == 6)
                        {
                            // Rows 6 to 14 in column 6 are orange and climb half a unit per row: y
                            // = 1 + i * 0.5 - 2.5 gives 1.5 at row 6 and 5.5 at row 14. The other
                            // arguments are 12, then 15 - i (9 down to 1), then i * i * 1.5 (54 at
                            // row 6).
                            Array_Pillar_Floor[i, j] = new OrangePillar(Model_OrangePillar, "Floor", new Vector3(i * b + 1, 1 + i * .5f - 2.5f, j * b + 1),
                                12, 15 - i, i * i * 1.5f);
                            List_Pillar_Orange.Add(Array_Pillar_Floor[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        }
                        else
                        {
                            // The rest of columns 6 to 9 below row 15 is white floor at height 1.
                            // This includes column 6 in rows 0 to 5.
                            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 1, j * b + 1));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        }
                    }
                    if (j < 7)
                    {
                        if (i > 14 && i < 20)
                        {
                            // Rows 15 to 19, columns 0 to 6, form a white step at height 5.
                            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 5, j * b + 1));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        }
                    }

                    if (i == baseLength - 60 && j == 3 ||
                        i == baseLength - 45 && j == 9 ||
                        i == baseLength - 30 && j == 5 ||
                        i == baseLength - 15 && j == 7)
                    {
                        // Four green pads of 3 by 3 cells, centred at rows 60, 75, 90 and 105 in
                        // columns 3, 9, 5 and 7. Each centre must be at least one cell inside the
                        // grid, because AddGreenPillarGroup does not check bounds; column 9
                        // reaches 10, below width 12. No other branch matches these rows, so the
                        // pads are not overwritten.
                        AddGreenPillarGroup(i, j, (int)b);
                        AddGreenPillarGroup(i + 1, j, (int)b);
                        AddGreenPillarGroup(i - 1, j, (int)b);
                        AddGreenPillarGroup(i, j + 1, (int)b);
                        AddGreenPillarGroup(i + 1, j + 1, (int)b);
                        AddGreenPillarGroup(i - 1, j + 1, (int)b);
                        AddGreenPillarGroup(i, j - 1, (int)b);
                        AddGreenPillarGroup(i + 1, j - 1, (int)b);
                        AddGreenPillarGroup(i - 1, j - 1, (int)b);
                    }
                }
            }

            #endregion

            #region Pillar_Left amd Right

            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseHeight; j++)
                {
                    // Heights 9 to 11 across rows 15 to 17 hold gray pairs, left at z 0 and right
                    // at z 6 (baseWidth - 6). The cell at row 16, height 10 is a blue pair
                    // instead.
                    if (j > 8 && j < 12)
                    {
                        if (i == 16 && j == 10)
                        {
                            Array_Pillar_Left[i, j] = new BluePillar(Model_BluePillar, "LeftWall", new Vector3(i * b, j * b, 0));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_Blue.Add(Array_Pillar_Left[i, j]);

                            Array_Pillar_Right[i, j] = new BluePillar(Model_BluePillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth - 6));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                            List_Pillar_Blue.Add(Array_Pillar_Right[i, j]);
                        } 
                        else if (i > 14 && i < 18)
                        {
                            // stepWidth stays 0 here, so the gray pillars line up exactly with the
                            // blue pair at z 0 and z 6.
                            int stepWidth = 0;
                            Array_Pillar_Left[i, j] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(i * b, j * b, stepWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);

                            Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth - 6 - stepWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                        }
                    }

                    if (j == 11)
                    {
                        if (i == baseLength - 80 || i == baseLength - 85 || i == baseLength - 95 || i == baseLength - 92 ||  i == baseLength - 89)
                        {
                            // At height 11 the left wall has orange pillars at rows 40, 35, 25, 28
                            // and 31. The last two arguments are i * i / 25 and i * i / 2 - 275
                            // under integer division: row 25 gives 25 and 37, and row 40 gives 64
                            // and 525.
                            Array_Pillar_Left[i, j] = new OrangePillar(Model_OrangePillar, "LeftWall", new Vector3(i * b, j * b, 0), 4, baseWidth / 2,
                                (i * i / 25), (i * i) / 2 - 275);
                            List_Pillar_Orange.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                        }

                        // The right wall uses rows 33, 37, 27, 29 and 41 at z 6 with the same
                        // formulas; row 27 gives 729 / 25 = 29 and 364 - 275 = 89.
                        if (i == baseLength - 87 || i == baseLength - 83 || i == baseLength - 93 || i == baseLength - 91 || i == baseLength - 79)
                        {
                            Array_Pillar_Right[i, j] = new OrangePillar(Model_OrangePillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth - 6),
                                4, baseWidth / 2, (i * i / 25), (i * i) / 2 - 275);
                            List_Pillar_Orange.Add(Array_Pillar_Right[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                        }
                    }
                }
            }


            #endregion

            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, floorHeight, baseWidth));
            BB_Ceiling = new BoundingBox(new Vector3(0, baseHeight, 0), new Vector3(baseLength, baseHeight + 8, baseWidth));
            BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, baseHeight, baseWidth));
            BB_Back = new BoundingBox(new Vector3(baseLength, 0, 0), new Vector3(baseLength + 8, baseHeight, baseWidth));
            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(baseLength, baseHeight, 0));
            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth), new Vector3(baseLength, baseHeight, baseWidth + 8));
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0), new Vector3(0, floorHeight + 1, Ent_OffsetFromOrigin + Ent_Width));
            // The exit floor box is raised with the exit, spanning y 7 to 15 (ExitHeight - 8 to
            // ExitHeight), just under the landing at 16.
            BB_ExitFloor = new BoundingBox(new Vector3(baseLength, ExitHeight - 8, Ent_OffsetFromOrigin), new Vector3(baseLength + Ent_Length, ExitHeight, Ent_OffsetFromOrigin + Ent_Width));
        }

        /// <summary>
        /// Places one green floor pillar with bounce 0.5 at height 11 in cell (i, j) and adds it to
        /// the all and green lists. There is no bounds or occupancy check: an out-of-range cell
        /// throws, and an occupied cell is replaced in the array while the old pillar stays in both
        /// lists.
        /// </summary>
        public void AddGreenPillarGroup(int i, int j, int b)
        {
            
            Array_Pillar_Floor[i, j] = new GreenPillar(Model_GreenPillar, "Floor", new Vector3(i * b + 1, 11, j * b + 1));
            Array_Pillar_Floor[i, j].GreenBounceAmount = 0.5f;
            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
            List_Pillar_Green.Add(Array_Pillar_Floor[i, j]);
        }


    }
}
