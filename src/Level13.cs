/*
 * Builds and runs one level of the grid game. LoadContent sets the level's dimensions, lets the
 * base screen load, calls CreateGrid to place pillars into the floor and left-wall arrays and the
 * shared lists, then loads content for every collected pillar. CreateGrid picks each pillar's kind
 * from index ranges of its loops. Update runs the base update, then checks the player's box
 * against the exit trigger and, while isDone is false, shows an end-of-level box whose accept
 * loads Level14 and whose cancel reloads Level13 through the loading screen.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GRID_XNA_INDIE
{
    public class Level13 : BaseGameplayScreen
    {
        #region update and draw

        /// <summary>
        /// The dimensions are assigned first because CreateGrid reads bLength, bHeight and
        /// floorHeight directly as well as through its parameters. The foreach must follow
        /// CreateGrid so that every pillar it added to List_Pillar_ALL gets its content loaded.
        /// </summary>
        public override void LoadContent()
        {
            #region assign variables
            levelNumber = 13;
            bLength = 60;
            bWidth = 12;
            bHeight = 8;
            floorHeight = 1f;
            base.LoadContent();
            CreateGrid(bLength, bWidth, bHeight, 1f);
            foreach (Pillar P in List_Pillar_ALL)
                P.LoadContent(content);

            GameTitle = "level 13 : stairs?";

            // this is to stop the box from moving forever after the timer for
            // level 13 starts
            ScreenManager.Game.ResetElapsedTime();

            MaxWeapon = 1;
            #endregion

            // The chapter song starts only when nothing is playing, so a song already running from
            // an earlier screen carries on instead of restarting.
            if ((MediaPlayer.State == MediaState.Stopped))
                MediaPlayer.Play(ScreenManager.Song_Chapter2);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            //triggers the end of level
            if (Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                if (!isDone)
                {
                    // FinalString runs before the message box is built, and the box takes message
                    // and titleBlock as its text.
                    FinalString();
                    //win!
                    // If the player was successfully able to exit the game, then transition
                    // to the next level.
                    EndOfLevelMessageBoxScreen endOfLevelMessageBox = new EndOfLevelMessageBoxScreen(
                                                                    message, titleBlock);

                    endOfLevelMessageBox.Accepted += endOfLevelMessageBox_Accepted;
                    endOfLevelMessageBox.Cancelled += endOfLevelMessageBox_Cancelled;

                    ScreenManager.AddScreen(endOfLevelMessageBox, ControllingPlayer);
                }
            }
        }


        /// <summary>
        /// Cancel reloads this level as a new Level13 instance through the loading screen, so the
        /// grid and lists are built again.
        /// </summary>
        void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level13());
        }

        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level14());
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }
        #endregion

        #region create the level
        /// <summary>
        /// b is the world size of one cell, so floor cell (x, z) sits at x*b + 1, z*b + 1, and
        /// left-wall cell (x, y) sits at x*b, y*b. Cells no branch matches stay null in their array
        /// and are absent from every list, which leaves gaps in the level.
        /// </summary>
        public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b)
        {
            #region create the base
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];
            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];
            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];
            #endregion

            #region landings
            // The back landing uses the name b2 because b already names the cell size, and it sits
            // 4 further along z than the front one.
            Pillar f = new Pillar(Model_Landing, "FrontWall",
                new Vector3(0, floorHeight, Ent_OffsetFromOrigin));
            Pillar b2 = new Pillar(Model_Landing, "BackWall",
                new Vector3(bLength, floorHeight, Ent_OffsetFromOrigin + 4));
            List_Pillar_ALL.Add(f);
            List_Pillar_ALL.Add(b2);
            #endregion



            #region update floors
            for (int x = 0; x < baseLength; x++)
            {
                for (int z = 0; z < baseWidth; z++)
                {
                    // First floor band, x 0 to 14 at floorHeight. With x < 15 already true, the
                    // orange row covers x 6 to 14 at z 3. Its last argument is x*x/5 in integer
                    // maths, so x 6 gives 7 and x 14 gives 39. Other cells with z below 8 are
                    // white, and z 8 to 11 stay empty.
                    if (x < 15)
                    {
                        if (x > 5 && x < 16 && z == 3)
                        {
                            Array_Pillar_Floor[x, z] = new OrangePillar(Model_OrangePillar, "Floor",
                                new Vector3(x * b + 1, floorHeight, z * b + 1),
                                8f, 4f, x * x / 5);
                            List_Pillar_Orange.Add(Array_Pillar_Floor[x, z]);
                            List_Pillar_ALL.Add(Array_Pillar_Floor[x, z]);
                        }
                        else if (z < 8)
                        {
                            Array_Pillar_Floor[x, z] = new WhitePillar(Model_WhitePillar, "Floor",
                                new Vector3(x * b + 1, floorHeight, z * b + 1));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[x, z]);
                        }
                    }
                    else if (x < 30 && x > 26)
                    {

                        // Raised band, x 27 to 29 at four times floorHeight. Column x 28 is green
                        // for z 0 to 4 with bounce 0.2. Every other cell with z below 6 is white,
                        // including x 28, z 5.
                        if (x == 28 && z < 5)
                        {
                            Array_Pillar_Floor[x, z] = new GreenPillar(Model_GreenPillar, "Floor",
                                new Vector3(x * b + 1, floorHeight * 4, z * b + 1));
                            Array_Pillar_Floor[x, z].GreenBounceAmount = 0.2f;
                            List_Pillar_ALL.Add(Array_Pillar_Floor[x, z]);
                            List_Pillar_Green.Add(Array_Pillar_Floor[x, z]);


                        }
                        else if (z < 6)
                        {
                            Array_Pillar_Floor[x, z] = new WhitePillar(Model_WhitePillar, "Floor",
                                new Vector3(x * b + 1, floorHeight * 4, z * b + 1));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[x, z]);
                        }
                    }

                    // This check sits outside both bands, so the lone red pillar at x 50, z 6 is
                    // placed regardless of them.
                    if (x == 50 && z == 6)
                    {
                        AddRedPillar(x, b, z, "Floor", 1f, -3f);
                    }
                }
            }
            #endregion

            #region update walls
            for (int x = 0; x < baseLength; x++)
            {

                for (int y = 0; y < baseHeight; y++)
                {
                    // Only the left wall is filled, and only for x below 30. Rows y 0 and 5 to 7
                    // get nothing, and the right-wall array stays empty.
                    if (x < 30)
                    {
                        if (y == 3)
                        {
                            // The orange row at height 3 covers x 15 to 26. bWidth/2 is integer
                            // division, 6 here, and x*x/5 gives 45 at x 15 and 135 at x 26.
                            if (x >= 15 && x <= 26)
                            {

                                Array_Pillar_Left[x, y] = new OrangePillar(Model_OrangePillar, "LeftWall",
                                    new Vector3(x * b, y * b, 0),
                                    8f, bWidth / 2, x * x / 5);
                                List_Pillar_Orange.Add(Array_Pillar_Left[x, y]);
                                List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);

                            }
                        }
                        else if (y == 4)
                        {
                            // Laser walls at height 4 go in every fourth column, x 0, 4, ..., 28,
                            // and are also added to List_Transparent.
                            if ((x % 4 == 0))
                            {
                                Array_Pillar_Left[x, y] = new LaserWallPillar(Model_LaserWall, "LeftWall",
                                        new Vector3(x * b, y * b, 0));
                                List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
                                List_Transparent.Add(Array_Pillar_Left[x, y]);

                            }// laserwall
                        }
                        else if (y < 4 && y > 0)
                        {
                            // Since y 3 is caught above, this branch covers only y 1 and 2. Every
                            // fifth column, such as x 0, 5 or 10, is left open as a door.
                            if ((x % 5 == 0))
                            {
                                //door
                            }
                            else
                            {
                                Array_Pillar_Left[x, y] = new Pillar(Model_GrayPillar, "LeftWall",
                                new Vector3(x * b, y * b, 0));
                                List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
                            }
                        }
                    }
                }
            }
            #endregion

            #region setup boundingboxes
            // The floor box runs from -10 up to floorHeight, so its top matches the raised floor
            // level. The other boundary boxes are eight-unit slabs just outside the grid.
            BB_Floor = new BoundingBox(         //Bottom Wall
                new Vector3(0, -10, 0),
                new Vector3(
                    baseLength,
                    floorHeight,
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

            // The entrance floor extends back from x 0 by Ent_Length, 2 high. The exit floor lies
            // below y 0, beyond bLength.
            BB_EntranceFloor = new BoundingBox( //Start Plaform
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
