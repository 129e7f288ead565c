/*
 * Builds level 17 in code as a 50 by 12 by 4 grid: a short floor at the start, side walls of gray,
 * white and orange pillars, and laser walls along the top row. LoadContent sets the level number
 * and size, runs base loading, then calls CreateGrid. CreateGrid adds every pillar it creates to
 * List_Pillar_ALL, and orange and laser pillars also to List_Pillar_Orange and List_Transparent.
 * LoadContent then loads content for each pillar in List_Pillar_ALL. Update watches for the player
 * reaching the exit trigger and shows a message box: accepting it loads Level18, and cancelling it
 * reloads Level17.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using GRID_XNA_INDIE;

namespace GRID_XNA_INDIE
{
    public class Level17 : BaseGameplayScreen
    {




        public override void LoadContent()
        {
            levelNumber = 17;

            // These are fields. CreateGrid receives them as parameters but also reads bLength and
            // bHeight directly for the exit wall and several bounding boxes, so the two must
            // agree.
            bLength = 50;
            bWidth = 12;
            bHeight = 4;

            // CreateGrid runs after base loading and before the pillar loop, because that loop
            // loads content only for the pillars CreateGrid has already put in List_Pillar_ALL.
            base.LoadContent();
            // Passed to CreateGrid as b, which multiplies each grid index: with 1, the pillar at
            // index i sits at x = i or i + 1.
            float scale = 1;
            CreateGrid(bLength, bWidth, bHeight, scale);

          
            foreach (Pillar p in List_Pillar_ALL)
                p.LoadContent(content);

            GameTitle = "L. 17 : refrain from looking directly into the tear in space-time";

            // When the song is still playing, for example after a retry creates a new Level17, it
            // keeps running instead of restarting.
            if(MediaPlayer.State==MediaState.Stopped)
            MediaPlayer.Play(ScreenManager.Song_Chapter3);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Checked on every update after the base update, and it acts only while isDone is
            // false.
            if (Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                if (!isDone)
                {
                    // FinalString is called right before message and titleBlock are handed to the
                    // message box.
                    FinalString();
                    EndOfLevelMessageBoxScreen confirmAcceptMessageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);

                    confirmAcceptMessageBox.Accepted += endOfLevelMessageBox_Accepted;

                    confirmAcceptMessageBox.Cancelled += endOfLevelMessageBox_Cancelled;

                    ScreenManager.AddScreen(confirmAcceptMessageBox, ControllingPlayer);
                }
            }


        }

        void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            // Cancelling loads a new Level17 instance, so the level restarts with a freshly built
            // grid.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level17());
        }

        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            // Accepting moves on to Level18.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level18());
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }



        #region create Grid

        /// <summary>
        /// Allocates all eight pillar arrays but fills only the floor, left and right ones. Any
        /// cell that gets no pillar stays null, and the ceiling, front, back, entrance and exit
        /// arrays are left entirely null. Laser walls and the two landing walls go only into the
        /// lists.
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

            //This sets up entrance. 
            Pillar entrancewall = new Pillar(Model_Landing, "FrontWall", new Vector3(0, 0, Ent_OffsetFromOrigin));
            // Uses the bLength field, not baseLength, and sits 4 units further along z than the
            // entrance wall.
            Pillar exitwall = new Pillar(Model_Landing, "BackWall", new Vector3(bLength, 0, Ent_OffsetFromOrigin + 4));

           // This is for the entrance "pit in the wall"
            List_Pillar_ALL.Add(entrancewall);
            List_Pillar_ALL.Add(exitwall);

            //This loop sets up floor
            for (int i = 0; i < baseLength; i++)
            {
                for (int k = 0; k < baseWidth; k++)
                {

                    // Only i 0 to 4 with k 5 to 11 get a floor pillar, 35 in all. Each is placed
                    // at (i*b+1, 0, k*b+1), so i=0, k=5 gives (1, 0, 6).
                    if (i < 5 && k > 4)
                    {
                        Array_Pillar_Floor[i, k] = new Pillar(Model_GrayPillar, "Floor", new Vector3(i * b + 1, 0, k * b + 1));
                        List_Pillar_ALL.Add(Array_Pillar_Floor[i, k]);
                    }
                    
                   
                }
            }



            // i runs along the length and k is the height row from 0 to 3. Row 0, row 3 and rows 1
            // to 2 each follow their own layout.
            for (int i = 0; i < baseLength; i++)
            {
                for (int k = 0; k < baseHeight; k++)
                {
                    if (k == 0)
                    {
                        // The branches are tested in order, so i 6 to 19 is taken here first and
                        // the next branch only ever sees i 20 to 31, even though its test starts
                        // at 16.
                        if (i > 5 && i < 20)
                        {
                            Array_Pillar_Right[i, k] = new WhitePillar(Model_WhitePillar, "RightWall", new Vector3(i * b + 1, k * b, baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, k]);
                        }
                        else if (i > 15 && i < 32)
                        {
                            Array_Pillar_Left[i, k] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(i * b, k * b, 4));

                            // The last argument uses integer division: i=20 gives 400/30 = 13, and
                            // i=31 gives 961/30 = 32.
                            Array_Pillar_Right[i, k] = new OrangePillar(Model_OrangePillar, "RightWall", new Vector3(i * b + 1, k * b, baseWidth), 8, 4, i * i / 30);
                            List_Pillar_Orange.Add(Array_Pillar_Right[i, k]);
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, k]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, k]);
                        }
                        else if (i > 31 && i < 40)
                        {

                            Array_Pillar_Left[i, k] = new WhitePillar(Model_WhitePillar, "LeftWall", new Vector3(i * b, k * b, 0));
                            Array_Pillar_Right[i, k] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + 1, k * b, baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, k]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, k]);

                        }
                        else if (i > 42 && i < 57)
                        {
                            // With baseLength 50, this branch covers i 43 to 49, and its right
                            // pillars sit at x = i*b with no +1.
                            Array_Pillar_Right[i, k] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b, k * b, baseWidth));

                            // i=43 gives 1849/60 = 30, and i=49 gives 2401/60 = 40.
                            Array_Pillar_Left[i, k] = new OrangePillar(Model_OrangePillar, "LeftWall", new Vector3(i * b, k * b, 0), 8, 4, i * i / 60);
                            List_Pillar_Orange.Add(Array_Pillar_Left[i, k]);
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, k]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, k]);


                        }
                        else
                        {
                            // This branch covers i 0 to 5 and 40 to 42. The left wall is only
                            // placed for 40 to 42, leaving the start of the left side open on row
                            // 0.
                            if (i > 5)
                            {
                                Array_Pillar_Left[i, k] = new WhitePillar(Model_WhitePillar, "LeftWall", new Vector3(i * b, k * b, 0));
                                List_Pillar_ALL.Add(Array_Pillar_Left[i, k]);
                            }

                            Array_Pillar_Right[i, k] = new WhitePillar(Model_WhitePillar, "RightWall", new Vector3(i * b + 1, k * b, baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, k]);

                        }


                    }
                    else if (k == 3)
                    {

                        // Laser walls go only on every fourth i. A left one is created for each
                        // such i but is added only when i > 16, that is at 20, 24 and so on up to
                        // 48. The right one is added for all 13 multiples from 0 to 48, at x = i*b
                        // + 4.
                        if (i % 4 == 0)
                        {
                            LaserWallPillar wall = new LaserWallPillar(Model_LaserWall, "LeftWall", new Vector3(i * b, k * b, 0));

                            if (i > 16)
                            {
                                List_Pillar_ALL.Add(wall);

                                List_Transparent.Add(wall);
                            }

                            wall = new LaserWallPillar(Model_LaserWall, "RightWall", new Vector3(i * b + 4, k * b, baseWidth));

                            List_Pillar_ALL.Add(wall);

                            List_Transparent.Add(wall);

                        }



                    }

                    else
                    {
                        if (i == 20)
                        {
                            Array_Pillar_Left[i, k] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(i * b, k * b, 0));
                            // At i=20 the right pillar is pulled in to z = baseWidth - 4, which is
                            // 8 here.
                            Array_Pillar_Right[i, k] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + 1, k * b, baseWidth - 4));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, k]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, k]);

                        }
                        else if (i == 25)
                        {
                            // At i=25 the left pillar sits at z = 4, matching the gray left
                            // pillars on row 0 for i 20 to 31.
                            Array_Pillar_Left[i, k] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(i * b, k * b, 4));
                            Array_Pillar_Right[i, k] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + 1, k * b, baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, k]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, k]);

                        }

                        else if (i > 25)
                        {
                            Array_Pillar_Left[i, k] = new WhitePillar(Model_WhitePillar, "LeftWall", new Vector3(i * b, k * b, 0));
                            Array_Pillar_Right[i, k] = new WhitePillar(Model_WhitePillar, "RightWall", new Vector3(i * b + 1, k * b, baseWidth));

                            List_Pillar_ALL.Add(Array_Pillar_Left[i, k]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, k]);
                        }

                        else
                        {
                            // This covers i below 20 and i 21 to 24, where only the right side
                            // gets a pillar.
                            Array_Pillar_Right[i, k] = new WhitePillar(Model_WhitePillar, "RightWall", new Vector3(i * b + 1, k * b, baseWidth));


                            List_Pillar_ALL.Add(Array_Pillar_Right[i, k]);
                        }


                    }

                }
            }

            // Each box spans the full length and width whatever pillars exist. With these sizes
            // the floor box runs from (0, -10, 0) to (50, 0, 12), and each side box is 8 thick, so
            // the right wall spans z 12 to 20.
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, 0, baseWidth));
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0), new Vector3(baseLength, bHeight + 8, baseWidth));
            BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, bHeight, baseWidth));
            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0), new Vector3(bLength + 8, bHeight, baseWidth));
            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(bLength, bHeight, 0));
            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));

            // The entrance floor lies before x = 0, from y 0 to 2. The exit floor lies below y =
            // 0, beyond x = bLength.
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, -0, 0), new Vector3(0, 2, Ent_OffsetFromOrigin + Ent_Width));
            BB_ExitFloor = new BoundingBox(new Vector3(bLength, -8, Ent_OffsetFromOrigin), new Vector3(bLength + Ent_Length, 0, Ent_OffsetFromOrigin + Ent_Width));

        }

        #endregion
    }
}
