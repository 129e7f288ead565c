/*
 * Level 19 screen. Loading sets a 70 by 8 by 14 arena, builds its pillars, loads each pillar's
 * content and starts the chapter 3 song when playback is stopped. CreateGrid places a start
 * platform with a green pad, gray floor barriers, orange pillars on the floor and walls, laser
 * walls on both sides, a gray wall column and a second green pad near the end. It then sets the
 * face, entrance and exit bounding boxes. Touching the exit trigger offers an end-of-level box:
 * accept loads Level20, and cancel restarts this level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
namespace GRID_XNA_INDIE
{
    public class Level19 : BaseGameplayScreen
    {
        #region LoadContent
        public override void LoadContent()
        {
            // These sizes are set first because CreateGrid reads bLength, bWidth and bHeight
            // directly as well as through its parameters.
            levelNumber = 19;

            bLength = 70;
            bWidth = 8;
            bHeight = 14;
            floorHeight = 1;

            base.LoadContent();
            CreateGrid(bLength, bWidth, bHeight, 1);
            // This runs after CreateGrid so that every pillar in List_Pillar_ALL, the landing pads
            // included, has its content loaded.
            foreach (Pillar pillar in List_Pillar_ALL)
            {
                pillar.LoadContent(content);
            }
            updateOrange = false;

            GameTitle = "L. 19 : bridge the gap...";

            // Music already playing from an earlier level carries on, because the song starts only
            // from a stopped state.
            if (MediaPlayer.State == MediaState.Stopped) MediaPlayer.Play(ScreenManager.Song_Chapter3);

            

        }
        #endregion

        #region Update

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // This is checked every update, after base.Update. Only while isDone is false does it
            // call FinalString and build the box from message and titleBlock.
            if (Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                if (!isDone)
                {
                    FinalString();

                    EndOfLevelMessageBoxScreen endOfLevelMessageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);

                    endOfLevelMessageBox.Accepted += endOfLevelMessageBox_Accepted;
                    endOfLevelMessageBox.Cancelled += endOfLevelMessageBox_Cancelled;

                    ScreenManager.AddScreen(endOfLevelMessageBox, ControllingPlayer);

                }


            }

        }

        /// <summary>
        /// Cancel loads a fresh Level19 through the loading screen, restarting the level.
        /// </summary>
        private void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                        new Level19());
        }

        /// <summary>
        /// Accept moves on to Level20.
        /// </summary>
        private void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                        new Level20());

        }



        #endregion

        #region Draw

        public override void Draw(GameTime gameTime)
        {

            base.Draw(gameTime);
        }



        #endregion

        #region CreateGrid
        /// <summary>
        /// Fills each face array by grid cell, and puts every pillar in List_Pillar_ALL plus its
        /// type list (green, orange, blue or transparent). With b = 1, a cell index maps straight
        /// to world units.
        /// </summary>
        public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b)
        {
            // Each face array is indexed by the two axes it spans: floor and ceiling by length and
            // width, front and back by width and height, left and right by length and height.
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];
            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];
            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];


            // The back pad uses the field bLength rather than baseLength; the two agree because
            // LoadContent passes bLength in.
            Pillar LandingPadFront = new Pillar(Model_Landing, "FrontWall", new Vector3(0, 1, Ent_OffsetFromOrigin));
            Pillar LandingPadBack = new Pillar(Model_Landing, "BackWall",
                new Vector3(bLength, 1, Ent_OffsetFromOrigin + 4));
            List_Pillar_ALL.Add(LandingPadFront);
            List_Pillar_ALL.Add(LandingPadBack);


            // Floor pass over X (i) and Z (j). A floor pillar at cell (i, j) sits at (i*b + 1,
            // height, j*b + 1).
            for (int i = 0; i < baseLength; i++) //X
            {
                for (int j = 0; j < baseWidth; j++) //Z
                {
                    // Only cells with i 0..2 and j 4..6 get pillars: eight white ones around the
                    // green pad at (1, 5). Rows i 3, 4, 68 and 69 stay empty.
                    if ((i < 5 || i > 67))
                    {
                        if (i == 1 && j == baseWidth - 3)
                        {
                            Array_Pillar_Floor[i, j] = new GreenPillar(Model_GreenPillar, "Floor",
                                new Vector3(i * b + 1, 1, j * b + 1));
                            Array_Pillar_Floor[i, j].GreenBounceAmount = 0.2f;

                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                            List_Pillar_Green.Add(Array_Pillar_Floor[i, j]);
                        }
                        else if ((i == 0 && j == baseWidth - 3) || (i == 2 && j == baseWidth - 3)
                        || (i == 0 && j == baseWidth - 2) || (i == 1 && j == baseWidth - 2) || (i == 2 && j == baseWidth - 2)
                        || (i == 0 && j == baseWidth - 4) || (i == 1 && j == baseWidth - 4) || (i == 2 && j == baseWidth - 4))
                        {
                            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor",
                                new Vector3(i * b + 1, 1, j * b + 1));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        }

                        
                    }
                    else if ((i % 10 == 0 && i < 55))
                    {
                        // Rows i = 10, 20, 30, 40 and 50 get gray pillars across the full width,
                        // raised to height 4. Row 0 never reaches here because the edge branch
                        // takes it first.
                        Array_Pillar_Floor[i, j] = new Pillar(Model_GrayPillar, "Floor", new Vector3(i * b + 1, 4, j * b + 1));
                        List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                    }
                    else if ((i > 10 && i < 40 && i % 10 != 0))
                    {
                        // In rows 11..39 that are not multiples of 10, only lane j 4 gets an
                        // orange pillar. The last argument i*i/10 truncates, so 11 gives 12 and 39
                        // gives 152, and it grows along the row.
                        if (j == baseWidth - 4)
                        {
                            Array_Pillar_Floor[i, j] = new OrangePillar(Model_OrangePillar, "Floor",
                                new Vector3(i * b + 1, 1, j * b + 1), 20, 3, i * i / 10);
                            List_Pillar_Orange.Add(Array_Pillar_Floor[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        }
                        
                    }

                    // This is a separate if, not part of the chain. Row 58 falls in none of the
                    // branches above, so the cell is still empty when this pad, with the larger
                    // bounce of 0.25, is placed.
                    if (i == 58 && j == 3)    //SUPER GREEN PILLAR
                    {
                        Array_Pillar_Floor[i, j] = new GreenPillar(Model_GreenPillar, "Floor", new Vector3(i * b + 1, 1, j * b + 1));
                        Array_Pillar_Floor[i, j].GreenBounceAmount = 0.25f;
                        List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        List_Pillar_Green.Add(Array_Pillar_Floor[i, j]);
                    }
                }
            }
            // Wall pass over X (i) and height (j), placing left and right wall pillars in mirrored
            // pairs.
            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseHeight; j++)
                {
                    // Heights 8..10 across i 2..7 form gray blocks on both walls. At j 8 they are
                    // pushed inward by 4 (left Z 5, right Z 4); at j 9 and 10 they sit at left Z 1
                    // and right Z 8. Cell (6, 9) gets a blue pair instead of gray.
                    if (j > 7 && j < 11)
                    {
                        if (i == 6 && j == 9)
                        {
                            Array_Pillar_Left[i, j] = new BluePillar(Model_BluePillar, "LeftWall", new Vector3(i * b, j * b, 1));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_Blue.Add(Array_Pillar_Left[i, j]);

                            Array_Pillar_Right[i, j] = new BluePillar(Model_BluePillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                            List_Pillar_Blue.Add(Array_Pillar_Right[i, j]);
                        }
                        else if (i > 1 && i < 8)
                        {
                            int ofset = 0;
                            if (j == 8)
                            {
                                ofset = 4;
                            }

                            Array_Pillar_Left[i, j] = new Pillar(Model_GrayPillar, "LeftWall",
                           new Vector3(i * b, j * b, 1 + ofset));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);


                            Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall",
                                new Vector3(i * b + 1, j * b, baseWidth - ofset));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                        }
                    }
                    if (j == 3)
                    {
                        // Orange wall pairs at height 3 for i 41..49. The last argument i*i/70
                        // truncates, so 41 gives 24 and 49 gives 34.
                        if (i > 40 && i < 50)
                        {
                            Array_Pillar_Left[i, j] = new OrangePillar(Model_OrangePillar, "LeftWall",
                                  new Vector3(i * b, j * b, 0), 8, bWidth / 2, i * i / 70);
                            Array_Pillar_Right[i, j] = new OrangePillar(Model_OrangePillar, "RightWall",
                            new Vector3(i * b + 1, j * b, baseWidth), 8, bWidth / 2, i * i / 70);

                            List_Pillar_Orange.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_Orange.Add(Array_Pillar_Right[i, j]);

                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                        }

                    }
                    else if (j == 4)
                    {
                        // Laser walls at height 4 for i 40, 44 and so on up to 68, eight per side.
                        // The right pillar sits 4 further along X than the left. Both go into
                        // List_Transparent as well as List_Pillar_ALL.
                        if ((i % 4 == 0 && i > 39))
                        {
                            Array_Pillar_Left[i, j] = new LaserWallPillar(Model_LaserWall, "LeftWall",
                               new Vector3(i * b, j * b, 0));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            List_Transparent.Add(Array_Pillar_Left[i, j]);

                            Array_Pillar_Right[i, j] = new LaserWallPillar(Model_LaserWall, "RightWall",
                                new Vector3(i * b + 4, j * b, baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                            List_Transparent.Add(Array_Pillar_Right[i, j]);
                        }                       
                    }
                    // Column 65 fills every height on both walls. Heights 5..7 sit at left Z 2 and
                    // right Z 5, and every other height puts both at Z 4. No other branch uses i
                    // 65, so nothing is overwritten.
                    if (i == 65)
                    {
                        if (j == 5 || j == 6 || j == 7)
                        {
                            Array_Pillar_Left[i, j] = new Pillar(Model_GrayPillar, "LeftWall",
                           new Vector3(i * b, j * b, 2));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);

                            Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall",
                                new Vector3(i * b + 1, j * b, baseWidth-3));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                        }
                        else
                        {
                            Array_Pillar_Left[i, j] = new Pillar(Model_GrayPillar, "LeftWall",
                            new Vector3(i * b, j * b, baseWidth/2));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);

                            Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall",
                            new Vector3(i * b + 1, j * b, baseWidth / 2));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                        }
                    }
                }
            }
            //Bounding Boxes
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0),
            new Vector3(baseLength, 1, baseWidth));

            // Each face box is 8 units thick outside its face (the floor box runs from Y -10 up to
            // 1). These boxes read bHeight and bLength from the fields.
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0),
            new Vector3(baseLength, bHeight + 8, baseWidth));

            BB_Front = new BoundingBox(new Vector3(-8, 0, 0),
            new Vector3(0, bHeight, baseWidth));

            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0),
            new Vector3(bLength + 8, bHeight, baseWidth));

            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8),
            new Vector3(bLength, bHeight, 0));

            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth),
            new Vector3(bLength, bHeight, baseWidth + 8));

            // The entrance floor reaches Ent_Length back from X 0 and rises 2 high. The exit floor
            // extends Ent_Length past bLength, with its top at Y 0.
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0),
           new Vector3(0, 2, Ent_OffsetFromOrigin + Ent_Width));

            BB_ExitFloor = new BoundingBox(new Vector3(bLength, -8, Ent_OffsetFromOrigin),
            new Vector3(bLength + Ent_Length, 0, Ent_OffsetFromOrigin + Ent_Width));
          




        }

        #endregion


    }
}
