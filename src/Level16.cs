/*
 * Defines level 16, a 40 by 12 by 4 grid whose floor exists only in its first five rows. Those
 * rows include a strip of bouncing green pillars, the walls are made of gray, white and
 * transparent laser pillars, and bounding boxes frame the room and its entrance and exit landings.
 * LoadContent sets the dimensions, runs the base setup, builds the grid and then loads content for
 * every pillar collected in List_Pillar_ALL. Update watches the exit trigger box and, on contact,
 * shows an end-of-level dialog whose accept and cancel handlers load level 17 or restart level 16.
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
    public class Level16 : BaseGameplayScreen
    {
        //Methods_________ ______________L_O_A_D_C_O_N_T_E_N_T__________ ________________B_A_S_I_C_S

        #region ____________________________________________________________________ Loading stuff

        public override void LoadContent()
        {
            // These fields are set before CreateGrid, which gets bLength, bWidth and bHeight as
            // arguments and also reads the bLength and bHeight fields directly for the landings
            // and bounding boxes.
            levelNumber = 16;
            #region Array Width and Height
            bLength = 40;
            bWidth = 12;
            bHeight = 4;
            #endregion
            base.LoadContent();

            // b scales every position. With 1.0, a floor pillar in row 3 sits at x = 3 * 1 + 1 =
            // 4.
            CreateGrid(bLength, bWidth, bHeight, 1.0f);

            // Content is loaded only after CreateGrid, so every pillar it put into
            // List_Pillar_ALL, laser walls included, gets loaded here. A pillar added to the list
            // later would not be loaded by this loop.
            foreach (Pillar pillar in List_Pillar_ALL)
            {
                pillar.LoadContent(content);
            }
            GameTitle = "level 16 : multi-tasking...";

            // The chapter 3 song starts only when nothing is playing, so music still running from
            // an earlier level is not restarted.
            if (MediaPlayer.State == MediaState.Stopped)
                MediaPlayer.Play(ScreenManager.Song_Chapter3);
        }

        #endregion

        #region _________________________________________________________________ Update Stuff
        //Update Method_________ ______________U_P_D_A_T_E ________________B_A_S_I_C_S

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The exit check runs after the base update on each frame. While the player's box
            // overlaps the exit trigger box this test stays true, and isDone decides whether
            // anything more happens.
            if (Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                if (isDone)
                {
                    return;
                }
                else
                {
                    // FinalString runs before the dialog is built, and message and titleBlock are
                    // then passed to EndOfLevelMessageBoxScreen.
                    FinalString();
                    EndOfLevelMessageBoxScreen level = new EndOfLevelMessageBoxScreen(message, titleBlock);

                    // Both outcomes lead to a LoadingScreen: accepting moves to level 17 and
                    // cancelling restarts level 16.
                    level.Accepted += endOfLevelMessageBox_Accepted;
                    level.Cancelled += endOfLevelMessageBox_Cancelled;

                    // The dialog is pushed for ControllingPlayer, the player controlling this
                    // level.
                    ScreenManager.AddScreen(level, ControllingPlayer);
                } 
            }

        }//end Update

        /// <summary>
        /// Loads a new Level16 instance, so a restart builds its grid and pillar lists again
        /// through LoadContent instead of reusing this screen's.
        /// </summary>
        void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            // Raised by the confirmation dialog
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                          new Level16()); // inserted when cancelled
        }

        /// <summary>
        /// Moves on to a new Level17 through the loading screen.
        /// </summary>
        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            // Raised by the confirmation dialog
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                          new Level17()); // inserted when completed level 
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
            // All face arrays are allocated, but only the floor, left and right arrays get filled
            // below. The rest stay null, as do floor rows 5 and up and the wall cells that are
            // skipped.
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];
            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];

            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];

            #region Landing Pillars
            // The landing pillars sit at the front end (x 0) and the back end (x bLength), offset
            // along z by Ent_OffsetFromOrigin, with the back one shifted a further 4.
            Pillar pillarE1 = new Pillar(Model_Landing, "FrontWall", new Vector3(0, 0, Ent_OffsetFromOrigin));

            Pillar pillarE3 = new Pillar(Model_Landing, "BackWall", new Vector3(bLength, 0, Ent_OffsetFromOrigin + 4));

            List_Pillar_ALL.Add(pillarE1);
            List_Pillar_ALL.Add(pillarE3);

            #endregion


            // Only rows 0 to 4 get floor pillars, 5 rows by 12 columns for 60 in all, so the rest
            // of the level has none.
            for (int length = 0; length < baseLength; length++)
            {
                for (int width = 0; width < baseWidth; width++)
                {
                    // Initialize the FLOOOR
                    if (length < 5)
                    {
                        // Row 3, columns 6 to 9, become four green pillars; for example column 6
                        // lands at (4, 0, 7). They go into both List_Pillar_ALL and
                        // List_Pillar_Green.
                        if (length == 3 && width > 5 && width < 10)
                        {
                            // green floor
                            Array_Pillar_Floor[length, width] = new GreenPillar(Model_GreenPillar, "Floor", new Vector3(length * b + 1, 0, width * b + 1));
                            // Sets the bounce strength for each of these green pillars.
                            Array_Pillar_Floor[length, width].GreenBounceAmount = 0.3f;
                            List_Pillar_ALL.Add(Array_Pillar_Floor[length, width]);
                            List_Pillar_Green.Add(Array_Pillar_Floor[length, width]);
                        }
                        else
                        {
                            // Every other cell in rows 0 to 4 gets a plain gray floor pillar at y
                            // 0.
                            Array_Pillar_Floor[length, width] = new Pillar(Model_GrayPillar, "Floor", new Vector3(length * b + 1, 0, width * b + 1));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[length, width]);
                        }
                    }
                }//width loop
            }//length loop




            // The two walls are filled as mirror images, left at z 0 and right at z baseWidth,
            // with each right pillar shifted +1 on x.
            for (int length = 0; length < baseLength; length++)
            {
                for (int height = 0; height < baseHeight; height++)
                {
                    // Initialize the RIGHT + LEFT WALLS
                    if (height == 1)
                    {
                        // At height 1, rows 21 to 36 are white and the rest of the row is gray,
                        // giving an unbroken band along both walls.
                        if (length > 20 && length < 37)
                        {
                            Array_Pillar_Left[length, height] = new WhitePillar(Model_WhitePillar, "LeftWall", new Vector3(length * b + 0, height * b + 0, 0));
                            Array_Pillar_Right[length, height] = new WhitePillar(Model_WhitePillar, "RightWall", new Vector3(length * b + 1, height * b + 0, baseWidth));
                        }
                        else
                        {
                            Array_Pillar_Left[length, height] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(length * b + 0, height * b + 0, 0));
                            Array_Pillar_Right[length, height] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(length * b + 1, height * b + 0, baseWidth));
                        }

                        List_Pillar_ALL.Add(Array_Pillar_Left[length, height]);
                        List_Pillar_ALL.Add(Array_Pillar_Right[length, height]);
                    } // height loop 1

                    else if (height == 3)
                    {
                        // At height 3, laser walls appear only on every fourth row (0, 4, ..., 36,
                        // which is ten per side). They go into List_Pillar_ALL and
                        // List_Transparent but not into the wall arrays.
                        if (length % 4 == 0)
                        {
                            // transparent laser pillar
                            LaserWallPillar lp = new LaserWallPillar(Model_LaserWall, "LeftWall", new Vector3(length * b + 0, height * b + 0, 0));
                            List_Pillar_ALL.Add(lp);
                            List_Transparent.Add(lp);

                            // The right-hand laser is shifted +4 on x, unlike the +1 used for the
                            // right-hand wall pillars.
                            lp = new LaserWallPillar(Model_LaserWall, "RightWall", new Vector3(length * b + 4, height * b + 0, baseWidth));
                            List_Pillar_ALL.Add(lp);
                            List_Transparent.Add(lp);
                        }
                    }

                    else  // height generator
                    {
                        // Heights 0 and 2 are gray, with a gap on every fifth row (0, 5, ..., 35),
                        // which leaves eight gaps per side.
                        if (length % 5 == 0)
                        {
                            // skip length
                        }
                        else
                        {
                            Array_Pillar_Left[length, height] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(length * b + 0, height * b + 0, 0));
                            Array_Pillar_Right[length, height] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(length * b + 1, height * b + 0, baseWidth));

                            List_Pillar_ALL.Add(Array_Pillar_Left[length, height]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[length, height]);
                        }
                    }
                }//height loop 2
            }//length loop 2

            // create our triggerboxes aka boundingboxen
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, 0, baseWidth));
            // The ceiling box starts at bHeight and reaches 8 units up. The floor box before it
            // runs from y -10 to 0 under the whole room.
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0), new Vector3(baseLength, bHeight + 8, baseWidth));

            // The front, back and side boxes are each 8 units thick and bHeight tall, lying just
            // outside the 0..bLength by 0..baseWidth room.
            BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, bHeight, baseWidth));
            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0), new Vector3(bLength + 8, bHeight, baseWidth));
            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(bLength, bHeight, 0));
            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));

            // The entrance box spans x -Ent_Length to 0 and y 0 to 2, and the exit box spans x
            // bLength to bLength + Ent_Length and y -8 to 0. On z, the entrance box runs from 0
            // and the exit box from Ent_OffsetFromOrigin, both up to Ent_OffsetFromOrigin +
            // Ent_Width.
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0), new Vector3(0, 2, Ent_OffsetFromOrigin + Ent_Width));
            BB_ExitFloor = new BoundingBox(new Vector3(bLength, -8, Ent_OffsetFromOrigin), new Vector3(bLength + Ent_Length, 0, Ent_OffsetFromOrigin + Ent_Width));
        }//CreateGrid Method
        #endregion
    }//class Level16
}
