/*
 * Builds and runs level 23, a 70-by-16-by-15 room with floor only at its two ends. Between them
 * sit raised 2-by-2 white blocks, a long raised strip, and orange pillars along both side walls.
 * LoadContent sets the room size, runs the BaseGameplayScreen load, then calls CreateGrid to fill
 * the pillar arrays and List_Pillar_ALL, and then loads content for every listed pillar. Update
 * tests the player's box against the exit trigger and, while isDone is false, pushes an
 * end-of-level message box. Accepting that box loads Level24; cancelling it restarts this level.
 */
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
    public class Level23 : BaseGameplayScreen
    {
        //***********************************************
        //*****   functions

        public override void LoadContent()
        {
            // CreateGrid reads bLength and bHeight directly as well as through its parameters, so
            // these sizes must be set before it runs.
            levelNumber = 23;

            bLength = 70; //dependent on the distance between the two landing pads
            bWidth = 16;
            bHeight = 15;

            
            //**************************************

            floorHeight = 1.0f; //spacing offset for the floor !

            // CreateGrid runs after the base load and before the loop below, so every pillar it
            // adds to List_Pillar_ALL gets its LoadContent call.
            base.LoadContent();

            CreateGrid(bLength, bWidth, bHeight, 1.0f);

            foreach (Pillar pillar in List_Pillar_ALL)
            {
                pillar.LoadContent(content);
            }

            //*******************
            ScreenManager.Game.ResetElapsedTime();
            
            //*******************
            GameTitle = "level 23 : timing...timing and anticipation...";

            // The chapter song starts only when nothing is playing, so reloading this level while
            // the song plays does not restart it.
            if (MediaPlayer.State == MediaState.Stopped)
                MediaPlayer.Play(ScreenManager.Song_Chapter4);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // This test runs on each update after the base update, and the message box is pushed
            // only while isDone is false.
            if (this.Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                if (isDone == false)
                {

                    FinalString();

                    // FinalString is called before message and titleBlock are passed to the box.
                    EndOfLevelMessageBoxScreen confirmLoadMessageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);

                    confirmLoadMessageBox.Accepted += endOfLevelMessageBox_Accepted;
                    confirmLoadMessageBox.Cancelled += endOfLevelMessageBox_Cancelled;

                    ScreenManager.AddScreen(confirmLoadMessageBox, ControllingPlayer);
                }
            }
        }

        void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {

            // Cancelling loads a fresh Level23 instance through the loading screen, so the level
            // starts over.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level23());
        }

        /// <summary>
        /// Accepting loads Level24 through the loading screen.
        /// </summary>
        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            //so that we can proceed forward...

            //load the next level

            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level24());
        }
        
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

        /// <summary>
        /// Fills the pillar arrays and List_Pillar_ALL with this level's geometry and sets the
        /// collision boxes. b is the grid spacing, 1.0 from LoadContent, so a grid index and its
        /// world coordinate differ only by the fixed offset written into each position.
        /// </summary>
        public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b)
        {
            //create both the floor and the ceiling, just to be safe...
            //and they walls and the left array...
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];

            // Front and back walls are indexed [width, height] and the side walls [length,
            // height], matching the axes each wall spans.
            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];

            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];

            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];

            //**************************************
            //0) first create the room that holds the levelPackage... -- added for this level

            Pillar Pillar_EntranceWall_Front = new Pillar(Model_Landing, "FrontWall",
                new Vector3(0.0f, 1.0f, Ent_OffsetFromOrigin));

            // The exit pad sits at x = bLength, shifted 4 in z from the entrance pad at x = 0.
            // Both are at height 1.
            Pillar Pillar_ExitWall_Back = new Pillar(Model_Landing, "BackWall",
                new Vector3(bLength, 1.0f, Ent_OffsetFromOrigin + 4));

            List_Pillar_ALL.Add(Pillar_EntranceWall_Front);
            List_Pillar_ALL.Add(Pillar_ExitWall_Back);


            //******************************************
            //1) create the floor...
            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseWidth; j++)
                {
                    // Floor pillars go only in rows i 0 to 2 and i 66 to 69 (i > 70 - 5), so the
                    // middle rows have no floor. With b = 1, row i = 66 lands at x = 67.
                    if ((i < 3) || (i > (bLength - 5)))
                    {
                        Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor",
                            new Vector3(i * b + 1.0f, 1.0f, j * b + 1.0f));

                        List_Pillar_ALL.Add(Array_Pillar_Floor[i,j]);
                    }
                }
            }


            //******************************************
            //2) create the wall...
            for (int i = 0; i < baseWidth; i++)
            {
                for (int j = 0; j < baseHeight; j++)
                {
                    // Columns inside the entrance opening, from Ent_OffsetFromOrigin - 1 to
                    // Ent_OffsetFromOrigin + Ent_Width - 2, are left empty.
                    if ((i < (Ent_OffsetFromOrigin - 1)) || (i > (Ent_OffsetFromOrigin + Ent_Width - 2)))
                    {
                        // Of the remaining columns, only i 2 to 13 (i < bHeight - 1 = 14) get
                        // pillars, and only at heights j = 3 and 4. This gives a two-row band on
                        // both the front and back walls.
                        if ((i > 1) && (i < (bHeight - 1)) && ((j < 5) && (j > 2)))
                        {
                            // Front pillars are offset by +1 in z and back pillars are not, so the
                            // two bands are shifted one unit from each other.
                            Array_Pillar_Front[i, j] = new Pillar(Model_GrayPillar, "FrontWall",
                                new Vector3(0.0f, j * b, i * b + 1.0f));
                            Array_Pillar_Back[i, j] = new Pillar(Model_GrayPillar, "BackWall",
                                new Vector3(bLength, j * b, i * b));

                            List_Pillar_ALL.Add(Array_Pillar_Front[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Back[i, j]);
                        }
                    }
                }
            }


            //******************************************
            //3) create the wall...
            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseHeight; j++)
                {
                    // Each call below places a 2-by-2 block over indices i..i+1 and j..j+1 at
                    // height 1 plus the last argument. The j loop runs to baseHeight - 1 = 14, and
                    // j + 1 = 15 still fits the floor array's width of 16.
                    if (i == 5 && (j == 3))
                        AddWhitePillar_Floor(i, j, (int)b, 1);

                    if (i == 10 && (j == 9))
                        AddWhitePillar_Floor(i, j, (int)b, 3);

                    if (i == 15 && j == 6)
                        AddWhitePillar_Floor(i, j, (int)b, 2);


                    if ((i == 43) && (j == 12))
                        AddWhitePillar_Floor(i, j, (int)b, 0);

                    if (i == 42 && (j == 4))
                        AddWhitePillar_Floor(i, j, (int)b, 1);

                    if (i == 49 && j == 14)
                        AddWhitePillar_Floor(i, j, (int)b, 2);

                    if (i == 47 && j == 3)
                        AddWhitePillar_Floor(i, j, (int)b, 3);

                    if (i == 53 && j == 12)
                        AddWhitePillar_Floor(i, j, (int)b, 4);

                    if (i == 51 && j == 1)
                        AddWhitePillar_Floor(i, j, (int)b, 4);

                    if (i == 53 && j == 14)
                        AddWhitePillar_Floor(i, j, (int)b, 2);

                    if (i == 51 && j == 4)
                        AddWhitePillar_Floor(i, j, (int)b, 3);


                    // Even i from 42 to 66 on the middle row j = 8 gives touching 2-by-2 blocks at
                    // height 9. For example, i = 42 covers x 43 to 44 and i = 44 covers x 45 to
                    // 46, continuing up to x 68 as one unbroken strip two units wide.
                    if (i > 40 && i < (bLength - 3) && j == baseWidth / 2)
                        if ((i % 2) == 0)
                            AddWhitePillar_Floor(i, j, (int)b, 8);




                    // Orange pillars are placed only on row j = 0, with i between 16 and 40.
                    if (j == 0)
                    {
                        if (i > 15 && i < 41)
                        {
                            if (i == 19 || i == 25 || i == 30 || i == 33 || i == 40)
                            {
                                // The last two arguments grow with i. For i = 19 they are 361 / 2
                                // = 180 by integer division, and 190. For i = 40 they are 800 and
                                // 400.
                                Array_Pillar_Left[i, j] = new OrangePillar(Model_OrangePillar, "LeftWall",
                                    new Vector3(i * b, j * b, 0.0f), 16, bWidth, i * i / 2, i * 10);

                                List_Pillar_Orange.Add(Array_Pillar_Left[i, j]);
                                List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            }

                            if (i == 21 || i == 28 || i == 32 || i == 36)
                            {
                                // Right-side pillars sit one unit further in x and at z =
                                // baseWidth. For i = 21 the last two arguments are 441 / 2 = 220
                                // and 320 + 84 = 404.
                                Array_Pillar_Right[i, j] = new OrangePillar(Model_OrangePillar, "RightWall",
                                    new Vector3(i * b + 1.0f, j * b, baseWidth), 16, bWidth, i * i / 2, 320 + i * 4);

                                List_Pillar_Orange.Add(Array_Pillar_Right[i, j]);
                                List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                            }
                        }
                    }
                }
            }



            //*************************************************
            //*****   create all the boundingBoxes

            BB_Floor = new BoundingBox(new Vector3(0.0f, -10.0f, 0.0f), new Vector3(baseLength, 1.0f, baseWidth));
            // The ceiling, front, back and side boxes are 8-unit slabs just outside the room. The
            // floor box above reaches from y -10 up to 1 along the whole length, including where
            // no floor pillars exist.
            BB_Ceiling = new BoundingBox(new Vector3(0.0f, bHeight, 0.0f), new Vector3(baseLength, bHeight + 8, baseWidth));

            BB_Front = new BoundingBox(new Vector3(-8, 0.0f, 0.0f), new Vector3(0.0f, bHeight, baseWidth));
            BB_Back = new BoundingBox(new Vector3(bLength, 0.0f, 0.0f), new Vector3((bLength + 8), bHeight, baseWidth));

            //very important
            BB_LeftWall = new BoundingBox(new Vector3(0.0f, 0.0f, -8), new Vector3(bLength, bHeight, 0.0f));
            BB_RightWall = new BoundingBox(new Vector3(0.0f, 0.0f, baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));


            // The entrance floor box covers the Ent_Length area before x = 0, from z 0 to the far
            // edge of the opening, with its top at y 2.
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0.0f, 0.0f),
                new Vector3(0.0f, 2, Ent_OffsetFromOrigin + Ent_Width));

            // The exit floor box lies beyond x = bLength and under the exit opening, with its top
            // at y 0.
            BB_ExitFloor = new BoundingBox(new Vector3(bLength, -8, Ent_OffsetFromOrigin),
                new Vector3(bLength + Ent_Length, 0.0f, Ent_OffsetFromOrigin + Ent_Width));

        }

        /// <summary>
        /// Writes four floor entries, [i,j], [i,j+1], [i+1,j+1] and [i+1,j], so callers must keep i
        /// + 1 and j + 1 inside the floor array. For (5, 3, 1, 1) the block covers x 6 to 7 and z 4
        /// to 5 at y 2.
        /// </summary>
        private void AddWhitePillar_Floor(int i, int j, int b, int HeightInc)
        {
            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor",
                            new Vector3(i * b + 1, 1 + HeightInc, j * b + 1));
            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);

            Array_Pillar_Floor[i, j + 1] = new WhitePillar(Model_WhitePillar, "Floor",
                new Vector3(i * b + 1, 1 + HeightInc, j * b + 2));
            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j + 1]);

            Array_Pillar_Floor[i + 1, j + 1] = new WhitePillar(Model_WhitePillar, "Floor",
                new Vector3(i * b + 2, 1 + HeightInc, j * b + 2));
            List_Pillar_ALL.Add(Array_Pillar_Floor[i + 1, j + 1]);

            Array_Pillar_Floor[i + 1, j] = new WhitePillar(Model_WhitePillar, "Floor",
                new Vector3(i * b + 2, 1 + HeightInc, j * b + 1));
            List_Pillar_ALL.Add(Array_Pillar_Floor[i + 1, j]);
        }
    }//the end of the level...
}
