/*
 * Builds level 24 as a gameplay screen. LoadContent sets a 40 by 12 by 30 box with floorHeight 1,
 * lets the base screen load, and calls CreateGrid to fill the pillar arrays and lists before every
 * pillar loads its content. The floor pass lays a low floor, a rising orange ramp, a white ledge
 * at height 5 with green pillars set into it, and high ledges at 16. The wall pass adds a short
 * walled band at rows 15 to 17. Update offers a restart or level 25 at the exit trigger.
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
    public class Level24 : BaseGameplayScreen
    {

        public override void LoadContent()
        {
            levelNumber = 24;
            bLength = 40;
            bWidth = 12;
            bHeight = 30;
            // CreateGrid reads floorHeight for pillar heights, for the entrance and exit landings,
            // and for the top of BB_Floor, so it is set before that call.
            floorHeight = 1;
            base.LoadContent();
            CreateGrid(bLength, bWidth, bHeight, 1);
            foreach (Pillar p in List_Pillar_ALL)
                p.LoadContent(content);
            updateOrange = false;
            GameTitle = "level 24 : stairs...more stairs...";
            this.MaxWeapon = 2;
            if (MediaPlayer.State == MediaState.Stopped)
                MediaPlayer.Play(ScreenManager.Song_Chapter4);
            //Keeps the framerate normal
            ScreenManager.Game.ResetElapsedTime();
        }
        

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // While the player overlaps the exit trigger and isDone is false, a message box is
            // added. Cancelling it builds a new Level24, and accepting it loads Level25.
            if (Player.BB_Player.Intersects(BB_exitTriggerBox) == true)
            {
                
                
                if (isDone == false)
                {
                    FinalString();
                    EndOfLevelMessageBoxScreen messageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);

                    messageBox.Accepted += endOfLevelMessageBox_Accepted;
                    messageBox.Cancelled += endOfLevelMessageBox_Cancelled;

                    ScreenManager.AddScreen(messageBox, ControllingPlayer);
                }
            }
        }
        void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(this.ScreenManager, true, ControllingPlayer, new Level24());
        }

        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level25());
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

        /// <summary>
        /// Allocates the pillar arrays, sets the entrance offset to 6 and the exit height to 15,
        /// places both landings, and fills the floor and wall cells. A later floor branch can
        /// overwrite an array slot filled earlier in the same cell, while the first pillar stays in
        /// its lists.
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
            
            
            Ent_OffsetFromOrigin = 6;
            ExitHeight = 15;
            
            // With floorHeight 1, the entrance landing sits at y = 1 and the exit landing at y =
            // 16, level with the exit platform pillars.
            Pillar entrance = new Pillar(Model_Landing, "FrontWall", new Vector3(0, floorHeight, Ent_OffsetFromOrigin));
            Pillar exit = new Pillar(Model_Landing, "BackWall", new Vector3(bLength, ExitHeight + floorHeight, Ent_OffsetFromOrigin + 4));

            List_Pillar_ALL.Add(entrance);
            List_Pillar_ALL.Add(exit);

            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseWidth; j++)
                {
                    
                        // High ledge for i = 6 to 9 and j = 0 to 5 at y = 16. The next branch lays
                        // the exit platform at the same height for i = 36 to 39.
                        if (i > 5 && i < 10 && j < 6)
                        {
                            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + (floorHeight - 0), 16, j * b + (floorHeight - 0)));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        }
                        if (i > (baseLength - 5))
                        {
                            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + (floorHeight - 0), ExitHeight + floorHeight, j * b + (floorHeight - 0)));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        }
                        // Orange row along j = 5 for i = 17 to 34 at y = 0. The last argument, i *
                        // i / 25, uses integer division, so it runs from 11 at i = 17 to 46 at i =
                        // 34.
                        if (i < baseLength - 5 && i > 16 )
                        {
                            if (j == 5)
                            {
                                Array_Pillar_Floor[i, j] = new OrangePillar(Model_OrangePillar, "Floor", new Vector3(i * b + (floorHeight - 0), 0, j * b + (floorHeight - 0)), 20, 15, i*i /25 );
                                List_Pillar_Orange.Add(Array_Pillar_Floor[i, j]);
                                List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                            }
                        }
                        // Rows 6 to 9 for i = 0 to 14. Row 6 from i = 6 to 14 is an orange ramp,
                        // and every other cell is white floor at y = 1.
                        if (i < 15 && j < 10 && j > 5)
                        {
                            if (i > 5 && i < 16 && j == 6)
                            {
                                // Height 1 + 0.5i - 2.5 climbs half a unit per column, from 1.5 at
                                // i = 6 to 5.5 at i = 14, next to the height-5 ledge. The last
                                // argument, i * i / 5, runs from 7 to 39.
                                Array_Pillar_Floor[i, j] = new OrangePillar(Model_OrangePillar, "Floor", new Vector3(i * b + (floorHeight - 0), floorHeight + i * 0.5f - 2.5f, j * b + (floorHeight - 0)), 8, 4, i*i/5);
                                List_Pillar_Orange.Add(Array_Pillar_Floor[i, j]);
                                List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                            }
                            else 
                            {
                                Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + (floorHeight - 0), floorHeight, j * b + (floorHeight - 0)));
                                List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                            }
                        }
                        // Green pillars at i = 17 and 18, j = 2 to 4, set at y = 1 inside the
                        // height-5 ledge, each with GreenBounceAmount 0.4.
                        if (i > 16 && i < 19 && j > 1 && j < 5)
                        {
                            Array_Pillar_Floor[i, j] = new GreenPillar(Model_GreenPillar, "Floor", new Vector3(i * b + (floorHeight - 0), floorHeight, j * b + (floorHeight - 0)));
                            Array_Pillar_Floor[i, j].GreenBounceAmount = 0.4f;
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                            List_Pillar_Green.Add(Array_Pillar_Floor[i, j]);
                            
                        }
                        else if (j < 7) 
                        {
                            // Ledge at y = 5 for i = 15 to 19 and j = 0 to 6, except the green
                            // cells. At j = 5 for i = 17 to 19 this runs after the orange branch,
                            // so the array slot ends up holding the white pillar while both
                            // pillars stay in List_Pillar_ALL.
                            if (i > 14 && i < 20)
                            {
                                Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + (floorHeight - 0), 5, j * b + (floorHeight - 0)));
                                List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                            }
                        }

                    
                }
            }

            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseHeight; j++)
                {

                     // The wall pass fills only rows 15 to 17 for i = 15 to 17, with left pillars
                     // at z = 0 and right ones at z = baseWidth - 6 (6). Cell (16, 16) gets blue
                     // pillars on both sides instead of gray.
                     if (j > 14 && j < 18)
                     {
                        if(i == 16 && j == 16)
                        {
                            Array_Pillar_Left[i, j] = new BluePillar(Model_BluePillar, "LeftWall", new Vector3(i * b, j * b, 0));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_Blue.Add(Array_Pillar_Left[i, j]);
                            Array_Pillar_Right[i, j] = new BluePillar(Model_BluePillar, "RightWall", new Vector3(i * b + (floorHeight - 0), j * b, (baseWidth - 6)));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                            List_Pillar_Blue.Add(Array_Pillar_Right[i, j]);
                            

                        }else if(i > 14 && i < 18)
                        {
                            // On row 15 the offset moves the left wall to z = 2 and the right wall
                            // to z = 4, narrowing the gap there to 2 units.
                            int offset = 0;
                            if (j == 15)
                                offset = 2;
                            Array_Pillar_Left[i, j] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(i * b, j * b, offset));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);

                            Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + (floorHeight - 0), j * b, (baseWidth - 6 - offset)));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);

                            
                                
                        }
                     }
                }
            }

            // The floor box top here is floorHeight itself (y = 1), and BB_ExitFloor spans y = 7
            // to 15.
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, floorHeight, baseWidth));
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
