/*
 * Builds and runs level twelve on a 38 by 8 by 12 grid whose floor exists only at both ends. Gray,
 * blue and orange pillars, laser walls and a row of green bounce pads are placed between those
 * ends. LoadContent sets the dimensions, calls the base loader, fills the pillar arrays and shared
 * lists through CreateGrid, then loads every pillar's content. Update tests the player against the
 * exit trigger and, on finishing, shows the end-of-level box. That box's buttons load either level
 * thirteen or a fresh copy of this level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace GRID_XNA_INDIE
{
    public class Level12 : BaseGameplayScreen
    {
        public override void LoadContent()
        {
            // Set before CreateGrid, which reads bLength, bWidth and bHeight directly as well as
            // taking them as arguments, so the arguments and the fields must stay equal.
            levelNumber = 12;

            bLength = 38;
            bWidth = 8;
            bHeight = 12;

            floorHeight = 1;
            base.LoadContent();

            // The last argument is the spacing per grid cell; with 1f pillars sit on whole units,
            // so floor cell (3, 2) lands at x 4, z 3.
            CreateGrid(bLength, bWidth, bHeight, 1f);

            // This loop runs after CreateGrid so every pillar it added, including the two landing
            // pillars, gets its content loaded.
            foreach (Pillar pillar in List_Pillar_ALL)
                pillar.LoadContent(content);

            updateOrange = false;

            GameTitle = "level 12 : sure, jump without looking, see if i care";

            // The amount of weapons that the player has.
            MaxWeapon = 1;

            //Start playing the Level Music.
            if (MediaPlayer.State == MediaState.Stopped)
                MediaPlayer.Play(ScreenManager.Song_Chapter2);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                        bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Check to see if the player has reached the exit point at the end of the level.
            if (Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                // If the level has NOT been completed then, 
                if (!isDone)
                {
                    // FinalString runs before the box is built because the box is given message
                    // and titleBlock; the box is only created while isDone is false.
                    FinalString();

                    // Create instance of the end of level message box.
                    EndOfLevelMessageBoxScreen endOfLevelMessageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);
                    // Accepted moves on to level thirteen and Cancelled reloads this level; both
                    // load through LoadingScreen for ControllingPlayer.
                    endOfLevelMessageBox.Accepted += endOfLevelMessageBox_Accepted;
                    endOfLevelMessageBox.Cancelled += endOfLevelMessageBox_Cancelled;

                    ScreenManager.AddScreen(endOfLevelMessageBox, ControllingPlayer);

                }
            }
        }

        void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            // A new Level12 is built rather than reusing this one, so the grid and pillar lists
            // start over; the music isn't stopped, so LoadContent leaves the current song playing.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level12());
        }

        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level13());
        }

        public override void Draw(GameTime gameTime)
        {
            // This method draws the gameplay screen onto the display, including the grid and other 3D objects.
            base.Draw(gameTime);
        }

        /// <summary>
        /// Fills the wall and floor arrays and the shared lists, then sets the bounding boxes.
        /// List_Pillar_ALL receives every pillar, while the colour lists and List_Transparent
        /// receive only their kinds. Array slots that no branch fills stay null.
        /// </summary>
        public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b)
        {
            // This method creates the level by rendering pillars in various locations and creating 3D bounding Boxes

            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];

            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];

            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];

            // Ent_Length and Ent_Width must already be set before this call, since they size these
            // arrays and the entrance and exit boxes.
            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];

            // This variable holds how many blocks away the level should be starting out on the side view camera.
            Ent_OffsetFromOrigin = 2;

            // Entrance/Exit pillars. //

            Pillar pillarE1 = new Pillar(Model_Landing, "FrontWall", new Vector3(0, 1, (Ent_OffsetFromOrigin)));
            // The landing pillars sit at the grid's ends: the entrance at x 0, z 2, and the exit
            // at x 38 (bLength), z 6, four units past the entrance offset.
            Pillar pillarE2 = new Pillar(Model_Landing, "BackWall", new Vector3(bLength, 1, (Ent_OffsetFromOrigin + 4)));

            List_Pillar_ALL.Add(pillarE1);
            List_Pillar_ALL.Add(pillarE2);

            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseWidth; j++)
                {
                    // Floor/Ceiling pillars.
                    if (i < 5 || i > 30)
                    {
                        // Column 3 gets green bounce pillars for j from 2 to 5, since baseWidth -
                        // 2 is 6. That makes four in all, e.g. j 2 at (4, 1, 3). Every other floor
                        // cell in those columns is white.
                        if (i == 3 &&
                            j > 1 && j < baseWidth - 2)
                        {
                            Array_Pillar_Floor[i, j] = new GreenPillar(Model_GreenPillar, "Floor", new Vector3((i * b) + 1, 1, (j * b) + 1));
                            Array_Pillar_Floor[i, j].GreenBounceAmount = 0.2f;
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                            List_Pillar_Green.Add(Array_Pillar_Floor[i, j]);
                        }
                        else
                        {
                            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3((i * b) + 1, 1, (j * b) + 1));

                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        }
                    }
                }
            }

            // Front/Back/Left/Right pillars.
            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseHeight; j++)
                {
                    // The lowest three rows of columns 12 to 14 form a gray block on both walls at
                    // z 0 and z 8. Cell (13, 1) is the exception: blue pillars there stand one
                    // unit inside each wall, at z 1 and z 7.
                    if (j < 3)
                    {
                        if (i == 13 && j == 1)
                        {
                            Array_Pillar_Left[i, j] = new BluePillar(Model_BluePillar, "LeftWall", new Vector3((i * b), (j * b), 1));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_Blue.Add(Array_Pillar_Left[i, j]);

                            Array_Pillar_Right[i, j] = new BluePillar(Model_BluePillar, "RightWall", new Vector3((i * b) + 1, (j * b), baseWidth - 1));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                            List_Pillar_Blue.Add(Array_Pillar_Right[i, j]);
                        }
                        else if (i > 11 && i < 15)
                        {
                            Array_Pillar_Left[i, j] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3((i * b), (j * b), 0));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);

                            Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3((i * b) + 1, (j * b), baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                        }
                    }

                    // Creating moving 'balance beam' firing platforms 
                    int platformSpacing = 30;
                    // Column 17 is a full gray column on both walls, all 12 rows high.
                    if (i == 17)
                    {
                        int whichJ = 0;

                        Array_Pillar_Left[i, j] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3((i * b), (j * b), whichJ));
                        List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);

                        Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3((i * b) + 1, (j * b), baseWidth - whichJ));
                        List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                    }

                    // Column 18 holds an orange pillar in each of the 12 rows on each wall, all
                    // with the arguments 6, 4 (bWidth / 2) and 10.
                    if (i == 18)
                    {
                        int whichJ = 0;

                        Array_Pillar_Left[i, j] = new OrangePillar(Model_OrangePillar, "LeftWall", new Vector3((i * b), (j * b), whichJ), 6f, bWidth / 2, (i * i) / platformSpacing);
                        Array_Pillar_Right[i, j] = new OrangePillar(Model_OrangePillar, "RightWall", new Vector3((i * b) + 1, (j * b), baseWidth - whichJ), 6, bWidth / 2, (i * i) / platformSpacing);
                        List_Pillar_Orange.Add(Array_Pillar_Left[i, j]);
                        List_Pillar_Orange.Add(Array_Pillar_Right[i, j]);
                        List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                        List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                    }

                    // Columns 19 to 27 get orange pillars only in row 4 and laser walls only in
                    // row 5; rows 0 to 3 and 6 to 11 of these columns stay empty.
                    if (i > 18 && i < 28)
                    {
                        // Create lasers turret.
                        if (j > 4 && j <= baseHeight)
                        {
                            // Within this branch j <= baseHeight and i < 30 always hold, so the
                            // filter that decides is row 5 with i divisible by 4, which picks
                            // columns 20 and 24.
                            if (i < 30)
                            {
                                if (j == 5)
                                {
                                    if (i % 4 == 0)
                                    {
                                        Array_Pillar_Left[i, j] = new LaserWallPillar(Model_LaserWall, "LeftWall", new Vector3((i * b), (j * b), 0));
                                        List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                                        List_Transparent.Add(Array_Pillar_Left[i, j]);

                                        // The right laser wall is shifted 4 units along x instead
                                        // of 1, so column 20 puts it at x 24, and laser walls also
                                        // go into List_Transparent.
                                        Array_Pillar_Right[i, j] = new LaserWallPillar(Model_LaserWall, "RightWall", new Vector3((i * b) + 4, (j * b), baseWidth));
                                        List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                                        List_Transparent.Add(Array_Pillar_Right[i, j]);
                                    }
                                }
                            }
                        }
                        else if (j == 4)
                        {
                            int whichJ = 0;
                            Array_Pillar_Left[i, j] = new OrangePillar(Model_OrangePillar, "LeftWall", new Vector3((i * b), (j * b), whichJ), 12, bWidth / 2, (i * i) / platformSpacing);
                            Array_Pillar_Right[i, j] = new OrangePillar(Model_OrangePillar, "RightWall", new Vector3((i * b) + 1, (j * b), baseWidth - whichJ), 12, bWidth / 2, (i * i) / platformSpacing);
                            List_Pillar_Orange.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_Orange.Add(Array_Pillar_Right[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                        }
                    }
                }
            }

            // Bounding Boxes for the grid
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, 1, baseWidth));
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0), new Vector3(baseLength, bHeight + 8, baseWidth));

            BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, bHeight, baseWidth));
            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0), new Vector3(bLength + 8, bHeight, baseWidth));

            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(bLength, bHeight, 0));
            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));

            // The entrance floor box reaches up to y 2 and covers z 0 to Ent_OffsetFromOrigin +
            // Ent_Width. The exit floor box lies below y 0 and starts at z Ent_OffsetFromOrigin.
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0), new Vector3(0, 2, Ent_OffsetFromOrigin + Ent_Width));
            BB_ExitFloor = new BoundingBox(new Vector3(bLength, -8, Ent_OffsetFromOrigin), new Vector3(bLength + Ent_Length, 0, Ent_OffsetFromOrigin + Ent_Width));
        }
    }
}
