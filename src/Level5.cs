/*
 * Builds and runs the fifth level, a 30 by 16 by 5 room. Its floor is solid only at both ends,
 * with one red pillar and its eight sunken neighbours in the gap, a gray column at row 7 and rows
 * of laser walls along both sides. LoadContent sets the room size, builds the geometry, loads
 * every pillar's content and starts music. Update watches the exit trigger and raises an
 * end-of-level box; accepting it loads Level6 and cancelling it reloads this level.
 */
using System;
using GRID_XNA_INDIE;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace GRID_XNA_INDIE
{
    public class Level5 : BaseGameplayScreen
    {
        #region Level 5

        public override void LoadContent()
        {
            // The dimensions go into the inherited fields before CreateGrid runs; it sizes its
            // arrays from its arguments, but some of its bounding boxes read these fields
            // directly.
            levelNumber = 5;
            bLength = 30;
            bWidth = 16;
            bHeight = 5;
            base.LoadContent();
            CreateGrid(bLength, bWidth, bHeight, 1);
            // Runs after CreateGrid so that every pillar it added to List_Pillar_ALL gets its
            // content loaded.
            foreach (Pillar p in List_Pillar_ALL)
            {
                p.LoadContent(content);
            }
            GameTitle = "level 5 : jump...jump and aim...";


            ScreenManager.Game.ResetElapsedTime();

            MaxWeapon = 1;

            // Only starts the song when nothing is playing, so music that is already running
            // carries on across level loads.
            if (MediaPlayer.State == MediaState.Stopped)
            {
                MediaPlayer.Play(ScreenManager.Song_Chapter1);
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Touching the exit trigger builds the completion text and shows a next/retry box; the
            // two handlers below decide which level loads.
            if (Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                if (!isDone)
                {
                    FinalString();
                    EndOfLevelMessageBoxScreen confirmExitMessageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);

                    confirmExitMessageBox.Accepted += new EventHandler<PlayerIndexEventArgs>(endOfLevelMessageBox_Accepted);
                    confirmExitMessageBox.Cancelled += new EventHandler<PlayerIndexEventArgs>(endOfLevelMessageBox_Cancelled);

                    ScreenManager.AddScreen(confirmExitMessageBox, ControllingPlayer);
                }
            }
        }

        private void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            // Retry: loads a fresh Level5 through the loading screen.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level5());
        }

        private void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            // Next: advances to Level6.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level6());
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

        public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b)
        {
            // Floor and ceiling arrays are indexed [length, width], side walls [length, height]
            // and end walls [width, height].
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];
            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];

            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];

            #region EntranceExit

            Pillar FrontWall = new Pillar(Model_Landing, "FrontWall", new Vector3(0, EntranceHeight, Ent_OffsetFromOrigin));


            Pillar BackWall = new Pillar(Model_Landing, "BackWall", new Vector3(bLength, ExitHeight, Ent_OffsetFromOrigin + 4));

            List_Pillar_ALL.Add(FrontWall);
            List_Pillar_ALL.Add(BackWall);

            #endregion

            #region Floor_Ceiling
            for (int z = 0; z < baseLength; z++)
            {
                for (int x = 0; x < baseWidth; x++)
                {
                    // Solid floor exists only in rows 0–6 and 26–29, leaving rows 7–25 as a 19-row
                    // gap to cross. With b = 1, cell (0, 0) sits at (1, 0, 1).
                    if(z<7||z>25)
                    {
                        Array_Pillar_Floor[z, x] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(z * b + 1f, 0, x * b + 1f));

                        List_Pillar_ALL.Add(Array_Pillar_Floor[z, x]);
                    }
                    else if(z == 18 && x == 8)
                    {
                        // Cell (18, 8) gets a red pillar at (19, 0, 9). The eight surrounding
                        // cells, rows 17–19 and columns 7–9, get white pillars sunk to y = -4. All
                        // of them lie inside the gap, so no other branch writes those cells.
                        RedPillar temp = new RedPillar(Model_RedPillar, "Floor", new Vector3(z * b + 1f, 0, x * b + 1f));
                        Array_Pillar_Floor[z-1, x-1] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3((z-1) * b + 1f, -4, (x-1) * b + 1f));

                        Array_Pillar_Floor[z - 1, x] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3((z - 1) * b + 1f, -4, (x) * b + 1f));

                        Array_Pillar_Floor[z - 1, x+1] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3((z - 1) * b + 1f, -4, (x+1) * b + 1f));

                        Array_Pillar_Floor[z, x-1] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3((z) * b + 1f, -4, (x - 1) * b + 1f));

                        Array_Pillar_Floor[z, x+1] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3((z) * b + 1f, -4, (x + 1) * b + 1f));

                        Array_Pillar_Floor[z + 1, x-1] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3((z + 1) * b + 1f, -4, (x - 1) * b + 1f));

                        Array_Pillar_Floor[z + 1, x] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3((z + 1) * b + 1f, -4, (x) * b + 1f));

                        Array_Pillar_Floor[z + 1, x+1] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3((z + 1) * b + 1f, -4, (x + 1) * b + 1f));

                        // The eight neighbours are listed on the red pillar so it can act on them
                        // as a group.
                        temp.List_ThisPillar_List.Add(Array_Pillar_Floor[z - 1, x - 1]);

                        temp.List_ThisPillar_List.Add(Array_Pillar_Floor[z - 1, x]);

                        temp.List_ThisPillar_List.Add(Array_Pillar_Floor[z-1, x+1]);

                        temp.List_ThisPillar_List.Add(Array_Pillar_Floor[z,x-1]);

                        temp.List_ThisPillar_List.Add(Array_Pillar_Floor[z,x+1]);

                        temp.List_ThisPillar_List.Add(Array_Pillar_Floor[z+1,x-1]);

                        temp.List_ThisPillar_List.Add(Array_Pillar_Floor[z+ 1, x]);

                        temp.List_ThisPillar_List.Add(Array_Pillar_Floor[z + 1, x + 1]);

                        

                        Array_Pillar_Floor[z, x] = temp;

                        List_Pillar_ALL.Add(Array_Pillar_Floor[z, x]);

                        foreach (Pillar wp in temp.List_ThisPillar_List)
                        {
                            List_Pillar_ALL.Add(wp);
                        }

                        // Also registered as red, which the on-screen message below depends on.
                        List_Pillar_Red.Add(Array_Pillar_Floor[z, x]);
                    }

                }
            }
            #endregion

            #region LeftRight
            for (int z = 0; z < baseLength; z++)
            {
                for (int y = 0; y < baseHeight; y++)
                {
                    // Row 7 gets a four-high gray column: the left piece at X 7 and the right at X
                    // 8, both at Z 8, which is baseWidth - 8 and the width's midpoint when
                    // baseWidth is 16.
                    if (z == 7 && y < 4)
                    {
                        Array_Pillar_Left[z, y] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(z * b, y * b, 8));
                        Array_Pillar_Right[z, y] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(z * b + 1f, y * b, baseWidth - 8));
                        List_Pillar_ALL.Add(Array_Pillar_Left[z, y]);
                        List_Pillar_ALL.Add(Array_Pillar_Right[z, y]);
                    }
                    else if(y==0)
                    {
                        // On the ground row, every fourth length step (0, 4, …, 28) gets a laser
                        // wall on each side: the left one at Z 0, the right one shifted 4 along X
                        // at Z = baseWidth.
                        if(z % 4 == 0)
                        {
                            LaserWallPillar temp = new LaserWallPillar(Model_LaserWall, "LeftWall", new Vector3(z * b, y * b, 0));

                            List_Pillar_ALL.Add(temp);

                            // Laser walls go into List_Transparent as well as into the full pillar
                            // list.
                            List_Transparent.Add(temp);

                            temp = new LaserWallPillar (Model_LaserWall, "RightWall", new Vector3(z * b + 4f, y * b, baseWidth));
                            List_Pillar_ALL.Add(temp);
                            List_Transparent.Add(temp);
                        }
                    }
                }
            }
            #endregion

            // Collision slabs sit just outside the room: 10 units deep under the floor and 8 units
            // thick beyond the ceiling and each wall.
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, 0, baseWidth));
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0), new Vector3(baseLength, bHeight + 8, baseWidth));

            BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, bHeight, baseWidth));
            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0), new Vector3(bLength + 8, bHeight, baseWidth));

            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(bLength, bHeight, 0));
            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));


            #region OnScreenMessages
            // Attaches the explanation to the first red pillar, so List_Pillar_Red must already
            // hold at least one entry at this point.
            List_OnScreeMessages.Add(new OnScreenMessage(List_Pillar_Red[0], "Red Pillars", "- Extends With Electric Charge\n- Extends Surrounding Pillars\n- Allows for Better Landing"));
            #endregion

            #region EntranceExitStuff
            // The entrance floor extends back from X 0 by Ent_Length and is 2 units high; the exit
            // floor starts at bLength and lies below Y 0.
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0), new Vector3(0, 2, Ent_OffsetFromOrigin+Ent_Width));
            BB_ExitFloor = new BoundingBox(new Vector3(bLength, -8, Ent_OffsetFromOrigin), new Vector3(bLength + Ent_Length, 0, Ent_OffsetFromOrigin + Ent_Width));
            #endregion
        }

        #endregion
    }
}
