/*
 * Builds a level whose white floor is split by a gap, with a row of orange pillars along the right
 * wall spanning the same stretch, one blue pillar on the floor and one on the left wall.
 * LoadContent sets the grid size, runs the base load, builds every pillar in CreateGrid and only
 * after that loads each pillar's content. Update runs the base update first. When the player's
 * bounding box meets the exit trigger while isDone is false, it builds the final text and pushes
 * an end-of-level message box. Accepting the box loads Level9, and cancelling it reloads Level8
 * through the loading screen.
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
    public class Level8 : BaseGameplayScreen
    {
        #region Initialization
        public override void LoadContent()
        {
            // Grid size is 20 × 12 × 6. CreateGrid reads these values, and also reads bLength,
            // bWidth and bHeight directly as fields.
            levelNumber = 8;
            bLength = 20;
            bWidth = 12;
            bHeight = 6;
            floorHeight = 1f;

            base.LoadContent();

            // floorHeight doubles as the tile spacing b, so each grid step is one unit.
            CreateGrid(bLength, bWidth, bHeight, floorHeight);


            // Must follow CreateGrid, because that is where the pillars are put into
            // List_Pillar_ALL.
            foreach (Pillar pillar in List_Pillar_ALL)
                pillar.LoadContent(content);

            updateOrange = false;

            GameTitle = "level 8 : we advise against licking the blue parts...";
            MaxWeapon = 1;
            // Unlike Level10, this call does not check MediaPlayer.State, so the chapter song is
            // started on every load of this level.
            MediaPlayer.Play(ScreenManager.Song_Chapter2);
        }
        #endregion

        #region Update and Draw
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                if (isDone == false)
                {
                    // FinalString runs before message and titleBlock are passed into the box.
                    FinalString();
                    EndOfLevelMessageBoxScreen confirmExitMessageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);
                    confirmExitMessageBox.Accepted += endOfLevelMessageBox_Accepted;
                    confirmExitMessageBox.Cancelled += endOfLevelMessageBox_Cancelled;

                    ScreenManager.AddScreen(confirmExitMessageBox, ControllingPlayer);
                }
            }
        }
        private void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            // Cancelling ("retry") builds a fresh Level8, so every list and array is rebuilt from
            // LoadContent.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                           new Level8());

        }

        private void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                           new Level9());

        }
        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

        /// <summary>
        /// Fills the floor, left wall and right wall arrays. The ceiling, front, back, entrance and
        /// exit arrays are only allocated.
        /// </summary>
        public void CreateGrid(int baseLength, int baseWidth,int baseHeight, float b)
        {
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];

            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];

            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];

            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];



           // this is just a wall blocker to show the player looks like hes walking into a wall and so different scenery 
            Pillar walla = new Pillar(Model_Landing, "FrontWall", new Vector3(0, 1f, Ent_OffsetFromOrigin));
            // Reads the bLength field rather than baseLength. The two are equal when called from
            // LoadContent.
            Pillar wallb = new Pillar(Model_Landing, "BackWall", new Vector3(bLength, 1f, Ent_OffsetFromOrigin + 4));
            List_Pillar_ALL.Add(walla);
            List_Pillar_ALL.Add(wallb);

            //code to make floor
            for (int j = 0; j < baseLength; j++)
            {
                for (int i = 0; i < baseWidth; i++)
                {
                    // With baseLength 20, rows j = 0..4 and 17..19 each get a full row of 12
                    // tiles. Rows 5..16 stay null, forming the gap.
                    if (j < 5 || j > 16)
                    {

                        // The single blue floor pillar is at j = 3, i = 4, which puts it at (4, 1,
                        // 5) with b = 1. It is added to the blue list before the wall one, so it
                        // comes first there.
                        if (j == 3 && i == 4)
                        {
                            Array_Pillar_Floor[j, i] = new BluePillar(Model_BluePillar, "Floor",
                                                       new Vector3(j * b + 1f, 1f, i * b + 1f));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[j, i]);
                            List_Pillar_Blue.Add(Array_Pillar_Floor[j, i]);
                        }
                        else
                        {
                        Array_Pillar_Floor[j, i] = new WhitePillar(Model_WhitePillar, "Floor",
                                                      new Vector3(j * b + 1f, 1f, i * b + 1f));


                        List_Pillar_ALL.Add(Array_Pillar_Floor[j, i]);
                        }
                    }
                }
            }
           
            //code to make left and right walls
            for (int j = 0; j < baseLength; j++)
            {
                for (int i = 0; i < baseHeight; i++)
                {
                    // Left-wall tiles appear only in height rows i = 2..4, and only for j = 2..4.
                    // This gives a 3 × 3 patch at z = 0 with the blue pillar at its centre, (3, 3,
                    // 0).
                    if (i > 1 && i < 5 ) 
                    {
                        if (j == 3 && i == 3)
                        {
                            Array_Pillar_Left[j, i] = new BluePillar(Model_BluePillar, "LeftWall",
                                                     new Vector3(j * b, i * b, 0));
                            List_Pillar_ALL.Add(Array_Pillar_Left[j, i]);
                            List_Pillar_Blue.Add(Array_Pillar_Left[j, i]);
                        }
                        else if( j > 1 && j < 5)
                        {
                            Array_Pillar_Left[j, i] = new Pillar(Model_GrayPillar, "LeftWall",
                                                     new Vector3(j * b, i * b, 0));
                            List_Pillar_ALL.Add(Array_Pillar_Left[j, i]);
                        }
                    }
                    //walking rhythm platform
                    if (i == 0 )
                    {
                        // The empty branch keeps orange pillars out of rows j = 0..4 and 17..19.
                        // The twelve orange pillars (j = 5..16) therefore match the floor gap, at
                        // x = j + 1, y = 0, z = baseWidth.
                        if (j< 5 || j > 16)
                        {
                        }
                        else
                        {
                            // Both integer arguments use integer division: bWidth / 2 is 6, and j
                            // * j / 5 gives 5 for j = 5, 20 for j = 10 and 51 for j = 16.
                            Array_Pillar_Right[j, i] = new OrangePillar(Model_OrangePillar, "RightWall",
                                                     new Vector3(j * b + 1f, i * b, baseWidth), 8f, bWidth / 2, j * j / 5);
                            
                            List_Pillar_Orange.Add(Array_Pillar_Right[j, i]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[j, i]);
                        }
                    }
                    else if (i == 1)
                    {
                        // Laser walls go on height row 1 at j = 0, 4, 8, 12 and 16, five in all,
                        // at x = j + 4. Each is also added to List_Transparent.
                        if (j % 4 == 0 ) //isometric walking rhythm backdrop
                        {
                            Array_Pillar_Right[j, i] = new LaserWallPillar(Model_LaserWall, "RightWall",
                                                     new Vector3(j * b + 4, i * b, baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Right[j, i]);

                            List_Transparent.Add(Array_Pillar_Right[j, i]);
                        }
                    }
                }
            }
            
            // The floor box spans the whole grid, gap included, from y = -10 to 1. The other five
            // boxes are 8-unit slabs just outside each face.
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, 1, baseWidth));
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0), new Vector3(baseLength, bHeight + 8, baseWidth));
            BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, bHeight, baseWidth));
            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0), new Vector3(bLength + 8, bHeight, baseWidth));
            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(bLength, bHeight, 0));
            BB_RightWall = new BoundingBox(new Vector3(0, 0,baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));

            // Needs at least one blue pillar in the list. The floor pillar at (4, 1, 5) is the
            // first one CreateGrid adds.
            List_OnScreeMessages.Add(new OnScreenMessage(List_Pillar_Blue[0], "Blue Pillars", 
                "- Extends With Electric Charge\n- Complete Circuit with at least \n One other Blue Pillar to Activate \n Orange Pillars"));

            // The entrance floor lies before x = 0. The exit floor lies past bLength with its top
            // at y = 0, across Ent_Width along z.
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0), new Vector3(0, 2, Ent_OffsetFromOrigin + Ent_Width));

            BB_ExitFloor = new BoundingBox(new Vector3(bLength, -8, Ent_OffsetFromOrigin), new Vector3(bLength+Ent_Length, 0, Ent_OffsetFromOrigin + Ent_Width));
        }
        #endregion
    }
}
