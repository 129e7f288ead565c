/*
 * Defines level 9, a 38 by 12 by 6 grid with a raised floor at y 1 that exists only near the two
 * ends. It also holds four blue pillars along the floor and left wall, short gray blocks around
 * the wall ones, and a band of orange pillars on both walls near the far end. LoadContent sets the
 * dimensions and floor height, runs the base setup, builds the grid and loads every pillar in
 * List_Pillar_ALL; it then clears updateOrange and sets MaxWeapon to 1. Update opens an
 * end-of-level dialog at the exit trigger, and that dialog either restarts level 9 or loads level
 * 10.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;

namespace GRID_XNA_INDIE
{
    public class Level9 : BaseGameplayScreen
    {
          #region ____________________________________________________________________ Loading stuff

        public override void LoadContent()
        {
            levelNumber = 9;
            #region Array Width and Height
            bLength = 38;
            bWidth = 12;
            bHeight = 6;
            // floorHeight 1 matches the y used for the floor pillars, the landings and the top of
            // the floor box in CreateGrid.
            floorHeight = 1;
            #endregion

            base.LoadContent();

            // CreateGrid reads the fields set above and the Model_ fields, and it runs after
            // base.LoadContent.
            CreateGrid(bLength, bWidth, bHeight, 1.0f);

            foreach (Pillar pillar in List_Pillar_ALL)
            {
                pillar.LoadContent(content);
            }
            // updateOrange is cleared after the orange pillars have been built and loaded.
            updateOrange = false;

            GameTitle = "level 9 : run, jump, shoot, repeat...";
            MaxWeapon = 1;

            // The chapter 2 song starts only when the player is stopped, so a song already playing
            // carries on.
            if (MediaPlayer.State == MediaState.Stopped)
                MediaPlayer.Play(ScreenManager.Song_Chapter2);

        }

        #endregion

        #region _________________________________________________________________ Update Stuff
        //Update Method_________ ______________U_P_D_A_T_E ________________B_A_S_I_C_S

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // While the player overlaps the exit trigger box this is true on each frame, and
            // isDone decides whether a dialog is built.
            if (Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                if (isDone)
                {
                    return;
                }
                else
                {
                    // FinalString runs first, then message and titleBlock are handed to the
                    // dialog.
                    FinalString();
                    EndOfLevelMessageBoxScreen level = new EndOfLevelMessageBoxScreen(message, titleBlock);

                    // Accepting loads level 10; cancelling restarts level 9.
                    level.Accepted += endOfLevelMessageBox_Accepted;
                    level.Cancelled += endOfLevelMessageBox_Cancelled;

                    ScreenManager.AddScreen(level, ControllingPlayer);
                }
            }

        }//end Update

        /// <summary>
        /// A new Level9 instance is loaded, so the restart builds its grid again from scratch.
        /// </summary>
        void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            // Raised by the confirmation dialog
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                          new Level9()); // inserted when cancelled
        }

        /// <summary>
        /// Moves on to a new Level10 through the loading screen.
        /// </summary>
        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            // Raised by the confirmation dialog
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                          new Level10()); // inserted when completed level 

        }

        #endregion

        #region ________________________________________________________________________ Draw Stuff
        //Draw Method_________ ______________D_R_A_W ________________B_A_S_I_C_S
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);


        }
        #endregion

        #region ________________________________________________________________ Custom Grid Generator


        //Methods_________ ______________B_A_S_E__________________ ________________P_I_L_L_A_R_S
        
        public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b)
        {
            // Every face array is allocated, but only the floor, left and right arrays get filled
            // here. Any cell not assigned below stays null.
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];
            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];

            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];

            #region Landing Pillars
            // The landings sit at y 1, level with the raised floor.
            Pillar pillarE1 = new Pillar(Model_Landing, "FrontWall", new Vector3(0, 1, Ent_OffsetFromOrigin));

            Pillar pillarE3 = new Pillar(Model_Landing, "BackWall", new Vector3(bLength, 1, Ent_OffsetFromOrigin + 4));

            List_Pillar_ALL.Add(pillarE1);
            List_Pillar_ALL.Add(pillarE3);

            #endregion

            // On the floor, rows 0 to 4 and 33 to 37 get white pillars at y 1, but only in columns
            // from Ent_OffsetFromOrigin to 11, since width > Ent_OffsetFromOrigin - 1. The middle
            // rows have no floor pillars.
            for (int length = 0; length < baseLength; length++)
            {
                for (int width = 0; width < baseWidth; width++)
                {
                    // Initialize the FLOOOR
                    if (length < 5 || length > 32)
                    {
                        if (width > Ent_OffsetFromOrigin - 1)
                        {
                            Array_Pillar_Floor[length, width] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(length * b + 1, 1, width * b + 1));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[length, width]);
                        }
                    }
                    // blue laser pillar
                    if (length == 3 && width == 4
                   || length == 8 && width == 4
                   || length == 13 && width == 4
                   || length == 18 && width == 4)
                    {
                        // This check is separate from the floor test above. Rows 3, 8, 13 and 18
                        // at column 4 each get a blue pillar from AddBluePillar, whether or not a
                        // white floor pillar was placed there.
                        AddBluePillar(length, b, width, "Floor", 1, 1);
                    }

                }//width loop
            }//length loop

            for (int length = 0; length < baseLength; length++)
            {
                for (int height = 0; height < baseHeight; height++)
                {
                    // Initialize the RIGHT + LEFT WALLS
                    if (height > 2 && height < 6)
                    {
                        // At heights 3 to 5 on the left wall only, height 4 in rows 3, 8, 13 and
                        // 18 holds a blue pillar in line with the floor ones. These are stored in
                        // Array_Pillar_Left and List_Pillar_Blue.
                        if (length == 3 && height == 4
                        || length == 8 && height == 4
                        || length == 13 && height == 4
                        || length == 18 && height == 4)
                        {
                            // laser pillar
                            Array_Pillar_Left[length, height] = new BluePillar(Model_BluePillar, "LeftWall", new Vector3(length * b + 0, height * b + 0, 0));
                            List_Pillar_ALL.Add(Array_Pillar_Left[length, height]);
                            List_Pillar_Blue.Add(Array_Pillar_Left[length, height]);
                        }// end laser pillar
                        else
                        {
                            // The other cells at heights 3 to 5 get gray pillars only in the rows
                            // on either side of each blue row (2-4, 7-9, 12-14, 17-19). This forms
                            // four 3 by 3 blocks, each with a blue centre.
                            if (length >1 && length <5
                            || length >6 && length <10
                            || length >11 && length <15
                            || length > 16 && length < 20
                            )
                            { 
                                Array_Pillar_Left[length, height] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(length * b + 0, height * b + 0, 0));
                                List_Pillar_ALL.Add(Array_Pillar_Left[length, height]);
                            }
                        }
                    }

                    // width and subtractor are set again on every pass. width 0 puts left pillars
                    // at z 0 and right ones at z baseWidth.
                    int width = 0;
                    int subtractor = 30;
                    //Make Orange Pillar
                    if (length > 23 && length < 31)
                    {
                        // In rows 24 to 29, heights 3 to 5 get gray pillars on both walls; height
                        // <= baseHeight holds for every height the loop reaches. Heights 0 and 1
                        // in rows 24 to 30 get nothing.
                        if (height>2 && height <=baseHeight && length < 30)
                        {
                            Array_Pillar_Left[length, height] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(length * b + 0, height * b + 0, width));
                            List_Pillar_ALL.Add(Array_Pillar_Left[length, height]);
                            Array_Pillar_Right[length, height] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(length * b + 1, height * b + 0, baseWidth - width));
                            List_Pillar_ALL.Add(Array_Pillar_Right[length, height]);
                        }
                        else if (height ==2)
                        {
                            // Height 2 across rows 24 to 30 gets orange pillars on both walls.
                            // They receive 7, half the width (12 / 2 = 6) and the row squared over
                            // 30 by integer division: row 25 gives 625 / 30 = 20 and row 30 gives
                            // 30.
                            Array_Pillar_Left[length, height] = new OrangePillar(Model_OrangePillar, "LeftWall", new Vector3(length * b + 0, height * b + 0, width), 7, bWidth / 2, (int)(length * length / subtractor));
                            Array_Pillar_Right[length, height] = new OrangePillar(Model_OrangePillar, "RightWall", new Vector3(length * b + 1, height * b + 0, baseWidth - width), 7, bWidth / 2, (int)(length * length / subtractor));
                            // Each orange pillar is listed in List_Pillar_Orange as well as
                            // List_Pillar_ALL.
                            List_Pillar_Orange.Add(Array_Pillar_Left[length, height]);
                            List_Pillar_Orange.Add(Array_Pillar_Right[length, height]);
                            List_Pillar_ALL.Add(Array_Pillar_Left[length, height]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[length, height]);
                        }
                        else if (length == 30 && height > 2)
                        {
                            // Row 30 above height 2 also gets orange pillars, but with 6 instead
                            // of 7. Row 30 at height 2 is already caught by the branch above, so
                            // that cell keeps 7.
                            Array_Pillar_Left[length, height] = new OrangePillar(Model_OrangePillar, "LeftWall", new Vector3(length * b + 0, height * b + 0, width), 6, bWidth / 2, (int)(length * length / subtractor));
                            Array_Pillar_Right[length, height] = new OrangePillar(Model_OrangePillar, "RightWall", new Vector3(length * b + 1, height * b + 0, baseWidth - width), 6, bWidth / 2, (int)(length * length / subtractor));
                            List_Pillar_Orange.Add(Array_Pillar_Left[length, height]);
                            List_Pillar_Orange.Add(Array_Pillar_Right[length, height]);
                            List_Pillar_ALL.Add(Array_Pillar_Left[length, height]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[length, height]);
                        }
                    }
                }//height loop 2
            }//length loop 2
           
            // create our triggerboxes aka boundingboxen
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, 1, baseWidth));
            // Here the top of the floor box is y 1 to match the raised floor, and the ceiling box
            // starts at bHeight 6.
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0), new Vector3(baseLength, bHeight + 8, baseWidth));
            
            // The front, back and side boxes are 8 units thick and sit just outside the room on
            // each side.
            BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, bHeight, baseWidth));
            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0), new Vector3(bLength + 8, bHeight, baseWidth));
            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(bLength, bHeight, 0));
            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));
            
            // The entrance box spans x -Ent_Length to 0 with y 0 to 2, and the exit box spans x
            // bLength to bLength + Ent_Length with y -8 to 0.
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0), new Vector3(0, 2, Ent_OffsetFromOrigin + Ent_Width));
            BB_ExitFloor = new BoundingBox(new Vector3(bLength, -8, Ent_OffsetFromOrigin), new Vector3(bLength + Ent_Length, 0, Ent_OffsetFromOrigin + Ent_Width));
        }//CreateGrid Method
        #endregion
    }//class Level9
}
