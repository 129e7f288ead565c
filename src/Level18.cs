using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;

namespace GRID_XNA_INDIE
{
    public class Level18 : BaseGameplayScreen
    {
        #region Update and Draw

        /// <summary>
        /// These are the devault variables that are in place for the level.
        /// Things like the size of the grid, the speed the player is at, the
        /// gravity modifyer, the title that is displayed at the top of the 
        /// screen, and what happens when the player won the level.
        /// </summary>
        public override void LoadContent()
        {
            // Dimensions are set first. CreateGrid is passed them and also reads bLength and
            // bHeight directly, so they must hold before it runs.
            levelNumber = 18;
            bLength = 60;                   // z axis
            bWidth = 8;                    // x axis
            bHeight = 4;                    // y axis
            base.LoadContent();
            CreateGrid(bLength, bWidth, bHeight, 1f);
            // Pillars load their content only after CreateGrid has added them all to
            // List_Pillar_ALL. A pillar added to the list later would be skipped by this loop.
            foreach(Pillar P in List_Pillar_ALL)
                P.LoadContent(content);

            GameTitle = "L. 18 : jump...jump and pray...";
            // Music starts only when nothing is playing, so a song that is already running keeps
            // going across level loads.
            if (MediaPlayer.State == MediaState.Stopped)
                MediaPlayer.Play(ScreenManager.Song_Chapter3);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            //triggers the end of level
            if (Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                // Update keeps running while the player stays inside the exit trigger. This check
                // alone limits the end-of-level box to updates where isDone is false.
                if (!isDone)
                {
                    #region player won the level
                    // This runs before the box is built, and the box takes message and titleBlock.
                    FinalString();
                    //win!
                    // If the player was successfully able to exit the game, then transition
                    // to the next level.
                    EndOfLevelMessageBoxScreen endOfLevelMessageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);

                    endOfLevelMessageBox.Accepted += endOfLevelMessageBox_Accepted;
                    endOfLevelMessageBox.Cancelled += endOfLevelMessageBox_Cancelled;

                    ScreenManager.AddScreen(endOfLevelMessageBox, ControllingPlayer);
                    #endregion
                }
            }
        }

        void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            // Cancel reloads a fresh Level18, and Accept below moves on to Level19.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level18());
        }

        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {


            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level19());
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }
        #endregion
        #region Create and Destroy the Level
        /// <summary>
        /// This is what creats the level in essentially one function.
        /// There are a few things that need to be in this function to 
        /// make it work correctly, at least for me.
        /// 1. We have to create an actual grid on the XZ plane.  This
        /// grid lets us add the cartesian coordinated layout to the
        /// level, that is if the player is at 0,0 and the second floor
        /// tile is at 5,5.
        /// 2. The Orange/White/GreenBlock System.  This is an important
        /// aspect of the game due to the fact that even though it is an
        /// easier concept to grasp than the download/upload system, drawing
        /// 10,000+ WhiteBlocks at once is just a bad idea.  Instead we have
        /// a list of each Block so we only have to draw the blocks that are important.
        /// For example, the floor is all white blocks, so we can make it so that
        /// only the first floor is a White Block, but we only have to draw one
        /// White Block instead of a few hundred.
        /// 3. Entrance and Exit
        /// </summary>
        public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b)
        {
            #region Create the Base
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];
            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];
            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];

            #endregion

            #region Entrance & Exit
            // The landings sit at x = 0 and x = bLength, and the back one is shifted 4 further
            // along z. These use the bLength field, not baseLength, which match only because
            // LoadContent passes bLength in.
            Pillar f = new Pillar(Model_Landing, "FrontWall",
                new Vector3(0, 0, Ent_OffsetFromOrigin));
            List_Pillar_ALL.Add(f);
            Pillar b2 = new Pillar(Model_Landing, "BackWall",
                new Vector3(bLength, 0, Ent_OffsetFromOrigin + 4));
            List_Pillar_ALL.Add(b2);
            #endregion

            #region update floors
            for (int x = 0; x < baseLength; x++)
            {
                for (int z = 0; z < baseWidth; z++)
                {
                    // Only rows x = 0 to 4 get floor tiles, and everything past them has none. In
                    // row 3 the tiles with z from 2 to baseWidth - 3 (2 to 5 when the width is 8)
                    // are green bounce pads, and the rest are white.
                    if (x < 5)
                    {
                        if (x == 3 && z > 1 && z < baseWidth - 2)
                        {
                            Array_Pillar_Floor[x, z] = new GreenPillar(Model_GreenPillar, "Floor",
                                new Vector3(x * b + 1, 0, z * b + 1));
                            Array_Pillar_Floor[x, z].GreenBounceAmount = 0.2f;
                            List_Pillar_ALL.Add(Array_Pillar_Floor[x, z]);
                            List_Pillar_Green.Add(Array_Pillar_Floor[x, z]);

                        }
                        else
                        {
                            // Tiles are placed at x * b + 1 and z * b + 1, one unit in from the
                            // grid index.
                            Array_Pillar_Floor[x, z] = new WhitePillar(Model_WhitePillar, "Floor",
                                new Vector3(x * b + 1, 0, z * b + 1));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[x, z]);
                        }
                    }

                }
            }
            #endregion

            #region update walls
            for (int x = 0; x < baseLength; x++)
            {
                for (int y = 0; y < baseHeight; y++)
                {
                    // Ground-level walls are chosen by branches tested in order, and the first
                    // match wins. x 0 to 19 is open and x = 20 falls through to gray. x 21 to 31
                    // is orange. x 32 to 39 is white on the left and gray on the right, with 39
                    // caught here before the next branch. x 40 to 56 is orange on the left and
                    // white on the right, and 57 to 59 is gray.
                    if (y == 0)
                    {
                        //left and right walls
                        if (x < 20)
                        {
                            //blue room
                        }
                        else if ((x > 20 && x < 32))
                        {
                            // The last argument uses integer division: x = 21 gives 441 / 30 = 14,
                            // and x = 31 gives 961 / 30 = 32.
                            Array_Pillar_Left[x, y] = new OrangePillar(Model_OrangePillar, "LeftWall",
                                new Vector3(x * b, y * b, 0), 8f, 4f, (x* x /30));
                            Array_Pillar_Right[x, y] = new OrangePillar(Model_OrangePillar, "RightWall",
                                new Vector3(x * b + 1, y * b, baseWidth), 8f, 4f, (x * x / 30));
                            List_Pillar_Orange.Add(Array_Pillar_Left[x, y]);
                            List_Pillar_Orange.Add(Array_Pillar_Right[x, y]);
                            List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[x, y]);
                        }
                        else if ((x > 31 && x < 40))
                        {
                            Array_Pillar_Left[x, y] = new WhitePillar(Model_WhitePillar, "LeftWall",
                                new Vector3(x * b, y * b, 0));
                            Array_Pillar_Right[x, y] = new Pillar(Model_GrayPillar, "RightWall",
                                new Vector3(x * b + 1, y * b, baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[x, y]);
                        }
                        else if ((x > 38 && x < 57))
                        {
                            Array_Pillar_Right[x, y] = new WhitePillar(Model_WhitePillar, "RightWall",
                                new Vector3(x * b + 1, y * b, baseWidth));
                            // Here the divisor is 60: x = 40 gives 1600 / 60 = 26, and x = 56
                            // gives 3136 / 60 = 52.
                            Array_Pillar_Left[x, y] = new OrangePillar(Model_OrangePillar, "LeftWall",
                                new Vector3(x * b, y * b, 0), 8f, 4f, (x * x / 60));
                            List_Pillar_Orange.Add(Array_Pillar_Left[x, y]);
                            List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[x, y]);
                        }
                        else
                        {
                            Array_Pillar_Left[x, y] = new Pillar(Model_GrayPillar, "LeftWall",
                                new Vector3(x * b, y * b, 0));
                            Array_Pillar_Right[x, y] = new Pillar(Model_GrayPillar, "RightWall",
                                new Vector3(x * b + 1, y * b, baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[x, y]);
                        }
                    }
                    else if (y == 1 && x % 4 == 0 && x > 20)
                    {
                        LaserWallPillar p = new LaserWallPillar(Model_LaserWall, "LeftWall",
                            new Vector3(x * b, y * b, 0));
                        List_Pillar_ALL.Add(p);
                        List_Transparent.Add(p);

                        p = new LaserWallPillar(Model_LaserWall, "RightWall",
                            new Vector3(x * b + 4, y * b, baseWidth));
                        List_Pillar_ALL.Add(p);
                        List_Transparent.Add(p);

                    }
                    else
                    {
                        // Above ground only three gray pieces are built, at x = 21, 30 and 50, for
                        // y = 1 to bHeight - 1. None of those x values is a multiple of 4, so they
                        // never meet a laser at y = 1. With width 8, x = 21 pulls both sides in to
                        // z = 4, x = 30 pulls in only the left, and x = 50 only the right.
                        if (x < 19)
                        {
                            //blue room
                        }
                        else if (x == 21)
                        {
                            Array_Pillar_Left[x, y] = new Pillar(Model_GrayPillar, "LeftWall",
                                new Vector3(x * b, y * b, 4));
                            Array_Pillar_Right[x, y] = new Pillar(Model_GrayPillar, "RightWall",
                                new Vector3(x * b + 1, y * b, baseWidth - 4));
                            List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[x, y]);
                        }
                        else if (x == 30)
                        {
                            Array_Pillar_Left[x, y] = new Pillar(Model_GrayPillar, "LeftWall",
                                new Vector3(x * b, y * b, 4));
                            Array_Pillar_Right[x, y] = new Pillar(Model_GrayPillar, "RightWall",
                                new Vector3(x * b + 1, y * b, baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[x, y]);
                        }
                        else if (x == 50)
                        {
                            Array_Pillar_Left[x, y] = new Pillar(Model_GrayPillar, "LeftWall",
                                new Vector3(x * b, y * b, 0));
                            Array_Pillar_Right[x, y] = new Pillar(Model_GrayPillar, "RightWall",
                                new Vector3(x * b + 1, y * b, baseWidth - 4));
                            List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[x, y]);
                        }



                    }
                }
            }

            #endregion

            #region setup boundingboxes
            // The floor box spans y from -10 to 0, so its top is level with the floor tiles. The
            // ceiling box starts at bHeight and the back box at bLength.
            BB_Floor = new BoundingBox(         //Bottom Wall
                new Vector3(0, -10, 0),
                new Vector3(
                    baseLength,
                    0,
                    baseWidth
                    ));

            BB_Ceiling = new BoundingBox(       //Top Wall
                    new Vector3(0, bHeight, 0),
                    new Vector3(
                    baseLength,
                    bHeight + 8,
                    baseWidth
                    ));

            BB_Front = new BoundingBox(         //Front Wall
                    new Vector3(-8, 0, 0),
                    new Vector3(
                    0,
                    bHeight,
                    baseWidth
                    ));

            BB_Back = new BoundingBox(          //Back Wall
                    new Vector3(bLength, 0, 0),
                    new Vector3(
                    bLength + 8,
                    bHeight,
                    baseWidth
                    ));

            BB_LeftWall = new BoundingBox(      //Left Wall
                    new Vector3(0, 0, -8),
                    new Vector3(
                    bLength,
                    bHeight,
                    0
                    ));

            BB_RightWall = new BoundingBox(     //Right Wall
                    new Vector3(0, 0, baseWidth),
                    new Vector3(
                    bLength,
                    bHeight,
                    baseWidth + 8
                    ));

            BB_EntranceFloor = new BoundingBox(     //Start Plaform
                    new Vector3(-Ent_Length, 0, 0),
                    new Vector3(
                    0,
                    2,
                    Ent_OffsetFromOrigin + Ent_Width
                    ));

            BB_ExitFloor = new BoundingBox(     //Exit Plaform
                    new Vector3(bLength, -8, Ent_OffsetFromOrigin),
                    new Vector3(
                    bLength + Ent_Length,
                    0,
                    Ent_OffsetFromOrigin + Ent_Width
                    ));
            #endregion
        }
        #endregion
    }
}
