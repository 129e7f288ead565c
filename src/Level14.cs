/*
 * Builds and runs a 60 long, 8 wide, 14 high room with its floor raised to height 1. The floor has
 * a near landing on columns 0 to 14 covering only rows 4 to 7, a small island around column 40,
 * and a strip at columns 58 and 59, with open gaps between them. The walls add orange pillars, a
 * blue pair high up near the start, gray ledges and laser walls. LoadContent sets the size, runs
 * the base load, calls CreateGrid and then loads every listed pillar. Update raises an
 * end-of-level popup when the player touches the exit; it either reloads this level or loads
 * Level15.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

#endregion

namespace GRID_XNA_INDIE
{
    public class Level14 : BaseGameplayScreen
    {

        #region Initialization

        public override void LoadContent()
        {
            levelNumber = 14;

            bLength = 60;
            bWidth = 8;
            bHeight = 14;

            // The floor height of 1 matches the floor pillars placed at y = 1 and the top of
            // BB_Floor at 1 in CreateGrid. It is set before base.LoadContent, like the room size.
            floorHeight = 1.0f;
           
            base.LoadContent();
           
            CreateGrid(bLength, bWidth, bHeight, 1);
            // Runs after CreateGrid because only pillars already in List_Pillar_ALL get their
            // content loaded here.
            foreach (Pillar p in List_Pillar_ALL)
                p.LoadContent(content);

            // Set only after CreateGrid has created and listed the orange pillars.
            updateOrange = false;

            MaxWeapon = 1;
            GameTitle = "level 14 : where's the light switch?";

            // The chapter 2 song starts only when nothing is playing, so a song carried over from
            // a previous level or a retry keeps going instead of restarting.
            if (MediaPlayer.State == MediaState.Stopped)
                MediaPlayer.Play(ScreenManager.Song_Chapter2);

        }

        #endregion


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // if the player collides with the exit then advance a level
            if (this.Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                if (!isDone)
                {
                    FinalString();
                    // FinalString runs first because the popup takes message and titleBlock as
                    // they stand at this point.
                    EndOfLevelMessageBoxScreen endOfLevelMessageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);

                    endOfLevelMessageBox.Accepted += new EventHandler<PlayerIndexEventArgs>(endOfLevelMessageBox_Accepted);
                    endOfLevelMessageBox.Cancelled += new EventHandler<PlayerIndexEventArgs>(endOfLevelMessageBox_Cancelled);
                    ScreenManager.AddScreen(endOfLevelMessageBox, ControllingPlayer);
                }
            }

        
        }


        void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {

            // Cancel acts as retry: a fresh Level14 goes through the loading screen, so every
            // pillar and box is rebuilt.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level14());
        }

        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            // Accept advances to Level15.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level15());
        }

        public override void Draw(GameTime gameTime)
        {


            base.Draw( gameTime);
        
        }

        /// <summary>
        /// This fills the same shared arrays, lists and boxes as other levels, but with a raised
        /// floor. Orange, green and blue pillars also go into their own lists beside
        /// List_Pillar_ALL.
        /// </summary>
        public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b)
        {

            // Load 3D Pillar Objects
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];

            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];

            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];

            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];

            // Front and Back for Level
            Pillar frontWall = new Pillar(Model_Landing, "FrontWall", new Vector3(0, 1, Ent_OffsetFromOrigin));
            // Both landings sit at y = 1 to meet the raised floor.
            Pillar backWall = new Pillar(Model_Landing, "BackWall", new Vector3(bLength, 1, Ent_OffsetFromOrigin + 4));
            List_Pillar_ALL.Add(frontWall);
            List_Pillar_ALL.Add(backWall);

            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseWidth; j++)
                {
                    // the bit in the middle is the part drop to death
                    if (i < 15 || i > 57)
                    {

                        // There is a single green pillar at column 2, row 4, with a bounce of 0.2.
                        if (i == 2 && j == 4)
                        {
                            Array_Pillar_Floor[i, j] = new GreenPillar(Model_GreenPillar, "Floor", new Vector3(i * b + 1, 1, j * b + 1));
                            Array_Pillar_Floor[i, j].GreenBounceAmount = 0.2f;

                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                            List_Pillar_Green.Add(Array_Pillar_Floor[i, j]);
                        }
                        else if (i > 5 && i < 16 && j == baseWidth -3)
                        {
                            // The outer i < 15 narrows this run to columns 6 to 14 in row 5
                            // (baseWidth - 3). The last argument uses integer division: column 6
                            // gives 36 / 5 = 7, and column 14 gives 196 / 5 = 39.
                            Array_Pillar_Floor[i, j] = new OrangePillar(Model_OrangePillar, "Floor", new Vector3(i * b + 1, 1, j * b + 1), 8, 4, (i*i)/5);
                            List_Pillar_Orange.Add(Array_Pillar_Floor[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        }
                        else // All others
                        {
                            // White fill covers only rows 4 to 7, leaving rows 0 to 3 of the near
                            // landing open. The cells at row 4, column 2 and at row 5, columns 6
                            // to 14 are already taken by the branches above.
                            if (j > 3)
                            {
                                Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 1, j * b + 1));
                                List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                            }
                        }
                    }

                    // This check runs for every cell, independent of the first block, but fires
                    // only for columns 39 to 41, which the first block never writes. Together with
                    // the next branch it forms a 3 by 3 island over rows 2 to 4, with a green
                    // pillar at (40, 3) and a bounce of 0.25.
                    if (i == 40 && j == 3)
                    {
                        Array_Pillar_Floor[i, j] = new GreenPillar(Model_GreenPillar, "Floor", new Vector3(i * b + 1, 1, j * b + 1));
                        Array_Pillar_Floor[i, j].GreenBounceAmount = 0.25f;

                        List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        List_Pillar_Green.Add(Array_Pillar_Floor[i, j]);
                    }
                    else if (j > 1 && j < 5)
                    {
                        if (i > 38 && i < 42)
                        {
                            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 1, j * b + 1));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        }
                    }
                   
                }


            }


            // Creating Left/Right Walls
            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseHeight; j++)
                {


                    // Solid Walls
                    if (j > 8 && j < 12)
                    {
                        // In rows 9 to 11, columns 2 to 4 form a gray block on both sides near the
                        // start. Cell (3, 10) is blue on both sides instead, and is also added to
                        // List_Pillar_Blue.
                        if (i == 3 && j == 10)
                        {
                            // New Light Switch
                            Array_Pillar_Left[i, j] = new BluePillar(Model_BluePillar, "LeftWall", new Vector3(i * b, j * b, 1));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_Blue.Add(Array_Pillar_Left[i, j]);

                            Array_Pillar_Right[i, j] = new BluePillar(Model_BluePillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                            List_Pillar_Blue.Add(Array_Pillar_Right[i, j]);

                        }
                        else if (i > 1 && i < 5)
                        {
                            //dark progression light wall buffer
                            int buffer = 0;
                            // Punch a doorway into the Pillars
                            if (j == 9)
                            {
                                // Row 9 moves 2 units inward: the left wall goes from z 1 to 3 and
                                // the right from z 8 to 6, while rows 10 and 11 stay at the walls.
                                buffer = 2;
                            }

                            Array_Pillar_Left[i, j] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(i * b, j * b, 1+buffer));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);

                            Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth-buffer));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                        }
                    }

                    if (j == 4)
                    {
                        if (i > 25 && i < 35)
                        {
                            // In row 4, columns 26 to 34 get orange pillars on the right side
                            // only. The second argument is bWidth / 2 = 4. The last argument is i
                            // * i / 50, which gives 13 at column 26 and 23 at column 34.
                            Array_Pillar_Right[i, j] = new OrangePillar(Model_OrangePillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth), 8, bWidth / 2, i * i / 50);
                            List_Pillar_Orange.Add(Array_Pillar_Right[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                        }
                        else if (i > 15 && i < 26)
                        {

                            // In columns 16 to 25, the right wall is pulled in to z = 4, the
                            // middle of the width.
                            Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth-4));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                        }
                        else if (i > 45 && i < 55)
                        {
                            // Columns 46 to 54 get orange pillars on the left side only, with an
                            // extra argument of 320. The last argument runs from 2116 / 50 = 42 at
                            // column 46 to 58 at column 54.
                            Array_Pillar_Left[i, j] = new OrangePillar(Model_OrangePillar, "LeftWall", new Vector3(i * b, j * b, 0), 8, bWidth / 2, i * i / 50, 320);
                            List_Pillar_Orange.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                        }
                        else if (i > 15)
                        {
                            // The remaining columns past 15 (35 to 45 and 55 to 59) get gray
                            // pillars on both sides at height 4.
                            Array_Pillar_Left[i, j] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(i * b + 1, j * b, 0));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);

                            Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                        }
                    }

                    if (j == 1)
                    {
                        // Columns 16, 20 and so on up to 56 give eleven laser pairs. They sit at a
                        // fixed y = 5 whatever j is, and are stored in the side arrays at row 1 as
                        // well as in both lists.
                        if (i > 15 && i % 4 == 0)
                        {
                            Array_Pillar_Left[i, j] = new LaserWallPillar(Model_LaserWall, "LeftWall", new Vector3(i * b, 4+1, 0));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            List_Transparent.Add(Array_Pillar_Left[i, j]);

                            // The right laser sits 4 units further along x than the left one.
                            Array_Pillar_Right[i, j] = new LaserWallPillar(Model_LaserWall, "RightWall", new Vector3(i * b + 4, 4+1, baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                            List_Transparent.Add(Array_Pillar_Right[i, j]);
                        }
                    }

                    if (i == 15)
                    {
                        if (j < 5)
                        {
                            // At column 15, rows 0 to 4, both sides place gray pillars at z = 4,
                            // at x 15 and 16, on the edge of the first gap. No other branch writes
                            // column 15, so nothing is overwritten.
                            Array_Pillar_Left[i, j] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(i * b, j * b, baseWidth / 2));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth / 2));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                        }
                    }
                   
                }

            }

            // Creating Bounding Boxes
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, 1, baseWidth));
            // The boxes match Level1 except that the floor's top is at 1; the ceiling spans y 14
            // to 22.
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0), new Vector3(baseLength, bHeight +8, baseWidth));
            // Front of Pillar
            BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, bHeight, baseWidth));
            // Back of Pillar
            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0), new Vector3(bLength + 8, bHeight, baseWidth));
            // Left Wall of Pillar
            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(bLength, bHeight, 0));
            // Right Wall of Pillar
            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));

            //Bounding Box for Entrance
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0), new Vector3(0, 2, Ent_OffsetFromOrigin + Ent_Width));
         
            // Bounding Box for Exit
            BB_ExitFloor = new BoundingBox(new Vector3(bLength, -8, Ent_OffsetFromOrigin), new Vector3(bLength + Ent_Length, 0, Ent_OffsetFromOrigin + Ent_Width));

        }


    }
}
