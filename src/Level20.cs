/*
 * Builds level 20 as a gameplay screen. LoadContent sets a 50 by 15 by 40 box, lets the base
 * screen load, and calls CreateGrid to fill the shared pillar arrays and lists before every pillar
 * loads its content. The layout has a start platform at height 0, a chain of white 2x2 steps whose
 * heights rise by 4 in loop order, and an exit platform at height 30 between bands of wall
 * pillars. Update watches the exit trigger and offers a message box that either restarts this
 * level or loads level 21.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GRID_XNA_INDIE
{
    public class Level20 : BaseGameplayScreen
    {
        /// <summary>
        /// Running height added to each 2x2 step block in CreateGrid. It starts at 0 and is never
        /// reset, so the traced heights hold only for the first CreateGrid call on an instance; the
        /// restart handler keeps this true by building a new Level20.
        /// </summary>
        private int heightInc = 0;

        public override void LoadContent()
        {
            levelNumber = 20;
            bLength = 50;
            bWidth = 15;
            bHeight = 40;
           
            base.LoadContent();
            CreateGrid(bLength, bWidth, bHeight, 1);
            // This loop runs after CreateGrid, so every pillar created there, including the
            // entrance and exit landings, gets its content loaded.
            foreach (Pillar p in List_Pillar_ALL)
                p.LoadContent(content);
            

            GameTitle = "L. 20 : but what happened to the stairs?...";
            if (MediaPlayer.State == MediaState.Stopped)
                MediaPlayer.Play(ScreenManager.Song_Chapter3);
        }
        

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            if (Player.BB_Player.Intersects(BB_exitTriggerBox) == true)
            {
                
                
                if (isDone == false)
                {
                    FinalString();
                    EndOfLevelMessageBoxScreen messageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);

                    // Both handlers go through LoadingScreen, so the button chosen in the box
                    // decides whether the next screen is a fresh Level20 or Level21.
                    messageBox.Accepted += endOfLevelMessageBox_Accepted;
                    messageBox.Cancelled += endOfLevelMessageBox_Cancelled;

                    ScreenManager.AddScreen(messageBox, ControllingPlayer);
                }
            }
        }
        void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(this.ScreenManager, true, ControllingPlayer, new Level20());
        }

        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level21());
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

        /// <summary>
        /// Places four white floor pillars covering cells (i, j) to (i + 1, j + 1) at height 1 +
        /// HeightInc and adds each one to List_Pillar_ALL. The near edge uses i * b + floorHeight
        /// and the far edge i * b + 2, so i = 5 with b = 1 gives x = 5 + floorHeight and x = 7; z
        /// follows the same rule with j. i + 1 and j + 1 must stay inside Array_Pillar_Floor.
        /// </summary>
        private void AddWhitePillar_Floor(int i, int j, int b, int HeightInc)
        {
            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + (floorHeight - 0), 1 + HeightInc, j * b + (floorHeight - 0)));
            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
            Array_Pillar_Floor[i, j + 1] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + (floorHeight - 0), 1 + HeightInc, j * b + 2));
            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j + 1]);
            Array_Pillar_Floor[i + 1, j + 1] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 2, 1 + HeightInc, j * b + 2));
            List_Pillar_ALL.Add(Array_Pillar_Floor[i + 1, j + 1]);
            Array_Pillar_Floor[i + 1, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 2, 1 + HeightInc, j * b + (floorHeight -0)));
            List_Pillar_ALL.Add(Array_Pillar_Floor[i + 1, j]);
        }

        /// <summary>
        /// Fills the 3x3 block of Array_Pillar_Right centred on (i, j), with one white pillar in
        /// the middle and eight gray ones around it, and adds all nine to List_Pillar_ALL. Indices
        /// from i - 1 to i + 1 and j - 1 to j + 1 are written, so i and j must be at least 1 and
        /// below each dimension's last index.
        /// </summary>
        private void AddWhitePillar_RightWall(int i, int j, int b)
        {
            Array_Pillar_Right[i, j] = new WhitePillar(Model_WhitePillar, "RightWall", new Vector3(i * b + (floorHeight - 0), j * b, (bWidth - 6 + floorHeight * 5)));
            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
            Array_Pillar_Right[i - 1, j - 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3((i - 1) * b + (floorHeight - 0), (j - 1) * b + floorHeight, (bWidth - 6 + floorHeight * 5)));
            Array_Pillar_Right[(i - 1), j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3((i - 1) * b + (floorHeight - 0), j * b + (floorHeight - 0), 0));
            Array_Pillar_Right[(i - 1), j + 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3((i - 1) * b + (floorHeight - 0), (j + 1) * b + floorHeight, (bWidth - 6 + floorHeight * 5)));
            Array_Pillar_Right[i, j - 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + (floorHeight - 0), (j - 1) * b + floorHeight, (bWidth - 6 + floorHeight * 5)));
            Array_Pillar_Right[i, j + 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + (floorHeight - 0), (j + 1) * b + floorHeight, (bWidth - 6 + floorHeight * 5)));
            Array_Pillar_Right[i + 1, j - 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3((i + 1) * b + (floorHeight - 0), (j - 1) * b + floorHeight, (bWidth - 6 + floorHeight * 5)));
            Array_Pillar_Right[i + 1, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3((i + 1) * b + (floorHeight - 0), j * b + (floorHeight - 0), (bWidth - 6 + floorHeight * 5)));
            Array_Pillar_Right[i + 1, j + 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3((i + 1) * b + (floorHeight - 0), (j + 1) * b + floorHeight, (bWidth - 6 + floorHeight * 5)));
            List_Pillar_ALL.Add(Array_Pillar_Right[i - 1, j - 1]);
            List_Pillar_ALL.Add(Array_Pillar_Right[(i - 1), j]);
            List_Pillar_ALL.Add(Array_Pillar_Right[(i - 1), j + 1]);
            List_Pillar_ALL.Add(Array_Pillar_Right[i, j - 1]);
            List_Pillar_ALL.Add(Array_Pillar_Right[i, j + 1]);
            List_Pillar_ALL.Add(Array_Pillar_Right[(i + 1), j - 1]);
            List_Pillar_ALL.Add(Array_Pillar_Right[(i + 1), j]);
            List_Pillar_ALL.Add(Array_Pillar_Right[(i + 1), j + 1]);
        }

        /// <summary>
        /// Allocates every pillar array from the given sizes and places the entrance and exit
        /// landings. The floor pass over length and width then builds the platforms and steps, and
        /// the wall pass over length and height fills a band of wall rows near the exit height.
        /// With b = 1, each array index is one world unit.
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
            
            
            ExitHeight = 30;
            
            Pillar entrance = new Pillar(Model_Landing, "FrontWall", new Vector3(0, EntranceHeight, Ent_OffsetFromOrigin));
            Pillar exit = new Pillar(Model_Landing, "BackWall", new Vector3(bLength, ExitHeight, Ent_OffsetFromOrigin + 4));
            
            List_Pillar_ALL.Add(entrance);
            List_Pillar_ALL.Add(exit);

            int level = 1;
            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseWidth; j++)
                {

                    if ((i < 4))
                    {
                        if (j < 10)
                        {
                            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + (floorHeight - 0), 0, j * b + (floorHeight - 0)));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        }
                    }
                    // With baseLength 50 this holds for i = 47 to 49. With baseWidth 15 the j < 20
                    // test passes for every row, so these three columns are fully floored at
                    // ExitHeight.
                    if (i > (baseLength - 4))
                    {
                        if (j < 20)
                        {
                            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + (floorHeight - 0), ExitHeight, j * b + (floorHeight - 0)));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        }
                    }

                    // Each listed cell starts a 2x2 block at the current heightInc. Because i is
                    // the outer loop, blocks are made in i order: (5,4) at y = 1, (8,8) at 5,
                    // (8,12) at 9, then the four stair blocks for i = 14 to 17, and finally
                    // (18,12) at 29, which leaves heightInc at 32.
                    if ((i == 5 && j == 4) || (i == 8 && j == 8) || (i == 8 && j == 12) || (i == 18 && j == 12))
                    {
                        AddWhitePillar_Floor(i, j, (int)b, heightInc);
                        heightInc = heightInc + 4;
                    }
                    // The block starts at j - level, and level grows by 2 each time. So i = 14 to
                    // 17 place blocks at j = 13, 11, 9 and 7 with y = 13, 17, 21 and 25, each one
                    // column along and two rows back.
                    if (i > 13 && i < 18 && j == 14)
                    {
                        AddWhitePillar_Floor(i, j - level, (int)b, heightInc);
                        heightInc = heightInc + 4;
                        level = level + 2;

                    }
                }
            }
              
            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseHeight; j++)
                {

                     // Only wall rows 29 to 32 are filled, around the exit height of 30. Left
                     // pillars sit at z = bWidth - 6 (9) and right ones at z = bWidth (15). The
                     // branches are tested in order, so each cell takes the first that matches:
                     // blue, orange, row 32, then gray.
                     if (j > 28 && j < 33)
                     {
                        if ((i == 22 && j == 30) || (i == 26 && j == 30) || (i == 30 && j == 30))
                        {
                            Array_Pillar_Left[i, j] = new BluePillar(Model_BluePillar, "LeftWall", new Vector3(i * b, j * b, (bWidth - 6)));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i
                                , j]);
                            List_Pillar_Blue.Add(Array_Pillar_Left[i, j]);
                            Array_Pillar_Right[i, j] = new BluePillar(Model_BluePillar, "RightWall", new Vector3(i * b + (floorHeight - 0), j * b, bWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                            List_Pillar_Blue.Add(Array_Pillar_Right[i, j]);
                        }
                        else if (j == 30 && i > 32 && i < 45)
                        {
                            // The last argument uses integer division, so it grows from 15 at i =
                            // 33 (1089 / 70) to 27 at i = 44 (1936 / 70).
                            Array_Pillar_Left[i, j] = new OrangePillar(Model_OrangePillar, "LeftWall", new Vector3(i * b, j * b, (bWidth - 6)), 8, 3, i*i/70);
                            Array_Pillar_Right[i, j] = new OrangePillar(Model_OrangePillar, "RightWall", new Vector3(i * b + (floorHeight - 0), j * b, bWidth), 8, 3, i* i /70 );
                            List_Pillar_Orange.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_Orange.Add(Array_Pillar_Right[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                        }
                        else if (j == 32)
                        {
                            // Every cell in row 32 reaches this branch, so row 32 never gets gray
                            // pillars. Only i = 20, 24 and so on up to 48 get laser walls, on both
                            // sides, and these also go into List_Transparent.
                            if (i % 4 == 0 && i > 19)
                            {
                                Array_Pillar_Left[i, j] = new LaserWallPillar(Model_LaserWall, "LeftWall", new Vector3(i * b, j * b, (bWidth - 6)));
                                List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                                List_Transparent.Add(Array_Pillar_Left[i, j]);
                                Array_Pillar_Right[i, j] = new LaserWallPillar(Model_LaserWall, "RightWall", new Vector3(i * b + 4, j * b, bWidth));
                                List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                                List_Transparent.Add(Array_Pillar_Right[i, j]);
                            }
                        }
                        else if (i > 20 && i < 45)
                        {
                            // Reached on rows 29 and 31 for i = 21 to 44. On row 30 it is reached
                            // only where blue and orange do not apply: i = 21, 23 to 25, 27 to 29,
                            // 31 and 32.
                            Array_Pillar_Left[i, j] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(i * b, j * b, (bWidth - 6)));

                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);

                            Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + (floorHeight - 0), j * b, bWidth));

                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                        }
                     }
                     
                }
            }

            // Boundary boxes sit just outside the level: the floor box spans y = -10 to
            // floorHeight - 1, and each wall box is 8 units thick beyond its face. BB_ExitFloor
            // spans y = 22 to 30.
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, floorHeight - 1, baseWidth));
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0), new Vector3(baseLength, bHeight + 8, baseWidth));
            BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, bHeight, baseWidth));
            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0), new Vector3(bLength + 8, bHeight, baseWidth));
            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(bLength, bHeight, 0));
            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0), new Vector3(0, 2, Ent_OffsetFromOrigin + Ent_Width));
            BB_ExitFloor = new BoundingBox(new Vector3(bLength, ExitHeight - 8, Ent_OffsetFromOrigin), new Vector3(bLength + Ent_Length, ExitHeight, Ent_OffsetFromOrigin + Ent_Width));
          
        }

      
    }
}
