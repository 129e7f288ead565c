/*
 * Builds and runs level 7, a 30-by-14-by-20 room with a ground floor at height 0 near the entrance
 * and an exit floor at height 20. CreateGrid lays the ground floor, five red blocks whose two
 * counter-based arguments rise by 4 each, two columns of orange pillars with gray pillars on both
 * sides on each side wall, and a gray column at i = 21. Reaching the exit trigger shows an
 * end-of-level box. Accepting it unlocks level entry 8, saves the profile, then either loads
 * Level8 or, in trial mode, shows a message that returns to the main menu. Cancelling restarts the
 * level.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GRID_XNA_INDIE
{
    public class Level7 : BaseGameplayScreen
    {
        /// <summary>
        /// Stored in a field so its Accepted handler can be attached after it is created. It is
        /// only created in trial mode.
        /// </summary>
        EndOfTrialLevelMessageBoxScreen InitLevelMessageBox;

        /// <summary>
        /// Counts red blocks as CreateGrid places them. It starts at 1 on each new Level7, and a
        /// restart creates a new instance.
        /// </summary>
        int blockCounter = 1;

        //***********************************************
        //*****   functions

        public override void LoadContent()
        {
            // CreateGrid reads bLength and bHeight directly as well as through its parameters, so
            // the sizes are set first.
            levelNumber = 7;

            bLength = 30;
            bWidth = 14;
            bHeight = 20;

            base.LoadContent();

            CreateGrid(bLength, bWidth, bHeight, 1.0f);

            foreach (Pillar pillar in List_Pillar_ALL)
            {
                pillar.LoadContent(content);
            }

            GameTitle = "level 7 : going up...";

            MaxWeapon = 1;

            //*******************
            ScreenManager.Game.ResetElapsedTime();

            // Song_Chapter1 starts only if nothing is playing, so a restart keeps the current
            // track running.
            if (MediaPlayer.State == MediaState.Stopped)
                MediaPlayer.Play(ScreenManager.Song_Chapter1);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // This test runs on each update after the base update, and the box is pushed only
            // while isDone is false.
            if (this.Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                if (isDone == false)
                {
                    FinalString();

                    EndOfLevelMessageBoxScreen confirmLoadMessageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);

                    confirmLoadMessageBox.Accepted += endOfLevelMessageBox_Accepted;
                    confirmLoadMessageBox.Cancelled += endOfLevelMessageBox_Cancelled;

                    ScreenManager.AddScreen(confirmLoadMessageBox, ControllingPlayer);
                }
            }
        }

        void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            // Cancelling restarts the level with a fresh Level7 instance.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level7());
        }

        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            // Entry 8 is unlocked and the profile is saved before the trial check, so the unlock
            // persists in both branches.
            LevelStats.LevelValues[8].Bool_OpenToPlay = true;
            ScreenManager.Profile.SaveProfile();
            
            
            //move on to the next level...
            if (Guide.IsTrialMode)
            {
                // In trial mode, this message is shown instead of loading Level8, and its Accepted
                // handler returns to the main menu.
                InitLevelMessageBox = new EndOfTrialLevelMessageBoxScreen("This is a trial version of the game,\nIf you'd like to purchase the full game, \n and unlock all the chapters,\n you can do so from the main menu!", "Trial Mode");
                InitLevelMessageBox.Accepted += InitLevelMessageBox_Accepted;

                ScreenManager.AddScreen(InitLevelMessageBox, ControllingPlayer);
            }
            else
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level8());
        }


        private void InitLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            // Loads the background and main menu screens together through the loading screen.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new BackgroundScreen(), new MainMenuScreen());
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

        /// <summary>
        /// Builds the level's pillars and collision boxes. Floor and ceiling arrays are indexed
        /// [length, width], front and back [width, height], and the sides [length, height]. With b
        /// = 1 from LoadContent, a grid index and its world coordinate differ only by each
        /// position's fixed offset.
        /// </summary>
        public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b)
        {
            //create both the floor and the ceiling, just to be safe...
            //and they walls and the left array...
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];

            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];

            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];

            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];

            //*********************************************
            //for this chapter
            ExitHeight = 20.0f;


            //**************************************
            //0) first create the room that holds the levelPackage... -- added for this level

            Pillar Pillar_EntranceWall_Front = new Pillar(Model_Landing, "FrontWall",
                new Vector3(0.0f, EntranceHeight, Ent_OffsetFromOrigin));

            // ExitHeight, set to 20 just above, raises this pad to match the exit floor pillars
            // and the exit floor box. The entrance pad uses the inherited EntranceHeight.
            Pillar Pillar_ExitWall_Back = new Pillar(Model_Landing, "BackWall",
                new Vector3(bLength, ExitHeight, Ent_OffsetFromOrigin + 4));

            List_Pillar_ALL.Add(Pillar_EntranceWall_Front);
            List_Pillar_ALL.Add(Pillar_ExitWall_Back);



            //******************************************
            //1) create the floor...
            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseWidth; j++)
                {
                    // Floor rows are i 0 to 4 and i 22 to 29 (i > 30 - 9). The rows between them
                    // hold only red blocks.
                    if ((i < 5) || (i > (baseLength - 9)))
                    {
                        if (i > (baseLength - 9))
                        {
                            // In the exit rows, only the four columns j = Ent_OffsetFromOrigin to
                            // Ent_OffsetFromOrigin + 3 get pillars, placed at y = baseHeight = 20.
                            if (j > (Ent_OffsetFromOrigin - 1) && j < (Ent_OffsetFromOrigin + 4))
                            {
                                Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor",
                            new Vector3(i * b + 1.0f, baseHeight, j * b + 1.0f));

                                List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                            }

                        }
                        else
                        {
                            // Rows 0 to 4 form a full-width ground floor at y 0, the height the
                            // floor box's top is set to below.
                            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor",
                            new Vector3(i * b + 1.0f, 0, j * b + 1.0f));

                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        }
                    }
                    else
                    {
                        // The loops visit i first and then j, so blockCounter numbers the blocks
                        // (9,4) = 1, (9,10) = 2, (15,4) = 3, (15,10) = 4 and (19,4) = 5.
                        if ((i == 9 && j == 4) || (i == 9 && j == 10) || (i == 15 && j == 4) ||
                            (i == 15 && j == 10) || (i == 19 && j == 4))
                        {
                            // The last two arguments are blockCounter * 4 and four less. They are
                            // 4 and 0 for the first block, 8 and 4 for the second, and so on up to
                            // 20 and 16 for the fifth.
                            AddRedPillar(i, b, j, "Floor",
                                blockCounter * 4, (blockCounter * 4) - 4);

                            blockCounter++;
                        }
                    }
                }
            }


            //******************************************
            //2) create the wall...
            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseHeight; j++)
                {
                    // At i = 21, a full-height gray column runs from j 0 to 19 on both sides. The
                    // left one is at z 8, and the right one at x 22, z baseWidth - 8 = 6.
                    if (i == 21)
                    {
                        Array_Pillar_Left[i, j] = new Pillar(Model_GrayPillar, "LeftWall",
                            new Vector3(i * b, j * b, 8));

                        Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall",
                            new Vector3(i * b + 1.0f, j * b, baseWidth - 8));


                        List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                        List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                    }
                    else if(i == 13)
                    {
                        // Orange pillars fill heights 8 to 13. Their last argument, j*j/10, uses
                        // integer division, so j = 8 gives 6 and j = 13 gives 16.
                        if (j > 7 && j < 14)
                        {
                            Array_Pillar_Left[i, j] = new OrangePillar(Model_OrangePillar, "LeftWall",
                                new Vector3(i * b, j * b, 0.0f), 8, baseWidth / 2, j*j/10);
                            
                            Array_Pillar_Right[i, j] = new OrangePillar(Model_OrangePillar, "RightWall",
                                new Vector3(i * b + 1.0f, j * b, baseWidth), 8, baseWidth / 2, j*j/10);

                            List_Pillar_Orange.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_Orange.Add(Array_Pillar_Right[i, j]);

                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);

                            // Gray pillars are written at i + 1 and i - 1 beside each orange pair.
                            // The loop does nothing at i = 12 or i = 14, so these entries are not
                            // overwritten later.
                            Array_Pillar_Left[i + 1, j] = new Pillar(Model_GrayPillar, "LeftWall",
                                new Vector3(i * b + 1.0f, j * b, 0.0f));

                            Array_Pillar_Right[i + 1, j] = new Pillar(Model_GrayPillar, "RightWall",
                                new Vector3(i * b + 2.0f, j * b, baseWidth));

                            List_Pillar_ALL.Add(Array_Pillar_Left[i + 1, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i + 1, j]);

                            Array_Pillar_Left[i - 1, j] = new Pillar(Model_GrayPillar, "LeftWall",
                                new Vector3(i * b - 1.0f, j * b, 0.0f));

                            Array_Pillar_Right[i - 1, j] = new Pillar(Model_GrayPillar, "RightWall",
                                new Vector3(i * b, j * b, baseWidth));

                            List_Pillar_ALL.Add(Array_Pillar_Left[i - 1, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i - 1, j]);
                        }

                        
                    }
                    else if (i == 17)
                    {
                        // The test allows j up to 20, but the loop stops at baseHeight - 1 = 19,
                        // so this column spans heights 15 to 19. Here j*j/10 gives 22 at j = 15
                        // and 36 at j = 19.
                        if (j > 14 && j < 21)
                        {
                            Array_Pillar_Left[i, j] = new OrangePillar(Model_OrangePillar, "LeftWall",
                                new Vector3(i * b, j * b, 0.0f), 6, baseWidth / 2, j * j / 10);

                            Array_Pillar_Right[i, j] = new OrangePillar(Model_OrangePillar, "RightWall",
                                new Vector3(i * b + 1.0f, j * b, baseWidth), 6, baseWidth / 2, j * j / 10);

                            List_Pillar_Orange.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_Orange.Add(Array_Pillar_Right[i, j]);

                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);


                            // The same flanking as at i = 13 writes entries 16 and 18, which the
                            // loop leaves untouched.
                            Array_Pillar_Left[i + 1, j] = new Pillar(Model_GrayPillar, "LeftWall",
                                new Vector3(i * b + 1.0f, j * b, 0.0f));

                            Array_Pillar_Right[i + 1, j] = new Pillar(Model_GrayPillar, "RightWall",
                                new Vector3(i * b + 2.0f, j * b, baseWidth));

                            List_Pillar_ALL.Add(Array_Pillar_Left[i + 1, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i + 1, j]);

                            Array_Pillar_Left[i - 1, j] = new Pillar(Model_GrayPillar, "LeftWall",
                                new Vector3(i * b - 1.0f, j * b, 0.0f));

                            Array_Pillar_Right[i - 1, j] = new Pillar(Model_GrayPillar, "RightWall",
                                new Vector3(i * b, j * b, baseWidth));

                            List_Pillar_ALL.Add(Array_Pillar_Left[i - 1, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i - 1, j]);
                        }
                    }


                   
                }
            }



            //*************************************************
            //*****   create all the boundingBoxes

            //adjust the floor as well...
            BB_Floor = new BoundingBox(new Vector3(0.0f, -10.0f, 0.0f), new Vector3(baseLength, 0, baseWidth));
            // The floor box above tops out at y 0 to match the ground pillars, and the ceiling box
            // starts at bHeight = 20.
            BB_Ceiling = new BoundingBox(new Vector3(0.0f, bHeight, 0.0f), new Vector3(baseLength, bHeight + 8, baseWidth));

            BB_Front = new BoundingBox(new Vector3(-8, 0.0f, 0.0f), new Vector3(0.0f, bHeight, baseWidth));
            BB_Back = new BoundingBox(new Vector3(bLength, 0.0f, 0.0f), new Vector3((bLength + 8), bHeight, baseWidth));

            //very important
            BB_LeftWall = new BoundingBox(new Vector3(0.0f, 0.0f, -8), new Vector3(bLength, bHeight, 0.0f));
            // The side boxes are 8-unit slabs outside z 0 and z baseWidth, spanning the full
            // length and height.
            BB_RightWall = new BoundingBox(new Vector3(0.0f, 0.0f, baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));


            // The entrance floor box covers the area before x 0, up to the far edge of the
            // opening, with its top at y 2.
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0.0f, 0.0f),
                new Vector3(0.0f, 2, Ent_OffsetFromOrigin + Ent_Width));

            // This box is raised with ExitHeight to span y 12 to 20 beyond x = bLength, so its top
            // matches the exit floor pillars at y 20.
            BB_ExitFloor = new BoundingBox(new Vector3(bLength, ExitHeight - 8, Ent_OffsetFromOrigin),
                new Vector3(bLength + Ent_Length, ExitHeight, Ent_OffsetFromOrigin + Ent_Width));

        }


    }//the end of the level...
}
