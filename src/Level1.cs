/*
 * Builds and runs a 20 by 12 by 4 room whose floor is two landings with a 14-column gap between
 * them, lined with white and gray wall pillars and laser walls. LoadContent sets the room size and
 * runs the base load. It then calls CreateGrid to fill the shared pillar arrays, lists and
 * collision boxes, and loads each pillar's content. Update shows a welcome popup once, near the
 * start. It also raises an end-of-level popup when the player's box meets the exit trigger; that
 * popup either reloads this level or loads Level2.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
#endregion

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// Of its own state, this screen holds only the welcome popup and the flag that stops it being
    /// queued twice.
    /// </summary>
    public class Level1 : BaseGameplayScreen
    {

        #region Initialization
        /// <summary>
        /// Kept in a field so the Accepted handler can close this same popup instance.
        /// </summary>
        private OneOp_LevelMessageBoxScreen InitLevelMessageBox;

        public override void LoadContent()
        {
            // The size and level number are set before base.LoadContent, so they already hold this
            // level's values while the base screen loads. CreateGrid reads them afterwards, both
            // as arguments and through bLength and bHeight directly.
            levelNumber = 1;

            bLength = 20; bWidth = 12; bHeight = 4;
          
            base.LoadContent();

            // A cell size of 1 makes each grid cell one world unit, so floor cell (i, j) lands at
            // x = i + 1, z = j + 1.
            CreateGrid(bLength, bWidth, bHeight, 1);
            // Runs after CreateGrid because only pillars already in List_Pillar_ALL get their
            // content loaded here.
            foreach (Pillar p in List_Pillar_ALL)
                p.LoadContent(content);


            GameTitle = "level 1 : all things...";
            // reset time   
            ScreenManager.Game.ResetElapsedTime();

            MaxWeapon = 0;

            // Play is called with no state check, so each load of this level, including a retry,
            // starts the chapter 1 song from the beginning.
            MediaPlayer.Play(ScreenManager.Song_Chapter1);
        }

        #endregion

        /// <summary>
        /// Never reset, so the welcome popup appears once per Level1 instance; a retry builds a new
        /// Level1, which shows it again.
        /// </summary>
        bool hasInitialScreen = false;

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Only show Initial At the beginning of the game
            if (Player.Matrix_Player.Translation.Y < 2 && !hasInitialScreen)
            {
                // The flag is set before the popup is added, so later frames in which the player
                // is still below height 2 do not queue another box.
                hasInitialScreen = true;

                // The (message, title) constructor appends a "next" prompt below this text, so the
                // text carries no prompt of its own.
                String first = "Welcome to Pixel!\n\n The Objective of the game is to get from point 'A' to point 'B' in the quickest time.\n\n" +
                    "You are outfitted with a pulsation gun which fires different projectiles which you unlock throughout the game!\n\n" +
                    "Your also equiped with jet packs, allowing you to manoeuvre through the air while jumping, where you \n" +
                    "look is where you'll go.\n\nMove around and get a feel for the controls";


                InitLevelMessageBox = new OneOp_LevelMessageBoxScreen(first, "Pixel");
                // Only Accepted is wired. The popup exits by itself on cancel as well, so the
                // welcome box always closes.
                InitLevelMessageBox.Accepted += new EventHandler<PlayerIndexEventArgs>(InitLevelMessageBox_Accepted);
                ScreenManager.AddScreen(InitLevelMessageBox, ControllingPlayer);

            }

            // if the player collides with the exit then advance a level
            if (this.Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                if (!isDone)
                {
                    // FinalString runs before the popup is built because the popup takes message
                    // and titleBlock as they stand at this point.
                    FinalString();
                    EndOfLevelMessageBoxScreen endOfLevelMessageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);

                    endOfLevelMessageBox.Accepted += new EventHandler<PlayerIndexEventArgs>(endOfLevelMessageBox_Accepted);
                    endOfLevelMessageBox.Cancelled += new EventHandler<PlayerIndexEventArgs>(endOfLevelMessageBox_Cancelled);
                    ScreenManager.AddScreen(endOfLevelMessageBox, ControllingPlayer);
                }
            }
        }


        void InitLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            InitLevelMessageBox.ExitScreen();

        }

        void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {

            // Cancel acts as retry: a fresh Level1 goes through the loading screen, so every
            // pillar and box is rebuilt from scratch.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level1());
        }

        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            // Accept advances to the next level through the loading screen.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level2());
        }

        public override void Draw(GameTime gameTime)
        {


            base.Draw( gameTime);
        
        }

        /// <summary>
        /// Floor arrays are indexed [length, width], front and back arrays [width, height], and
        /// side-wall arrays [length, height]; a cell left null holds no pillar. Positions are i * b
        /// and j * b, so b is the world size of one cell.
        /// </summary>
        public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b)
        {

            // Load 3D Pillar Objects
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];

            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];

            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];

            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];

            // Front and Back for Level
            Pillar frontWall = new Pillar(Model_Landing, "FrontWall", new Vector3(0, EntranceHeight , Ent_OffsetFromOrigin));
            // This uses the bLength field rather than baseLength, which match because LoadContent
            // passes bLength in. The back landing sits 4 units further along z than the front one.
            Pillar backWall = new Pillar(Model_Landing, "BackWall", new Vector3(bLength, ExitHeight, Ent_OffsetFromOrigin + 4));
            List_Pillar_ALL .Add(frontWall);
            List_Pillar_ALL.Add(backWall);

            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseWidth; j++)
                {
                    // the bit in the middle is the part drop to death
                    if (i < 4 || i > 17 )
                    {
                        // Only columns 0 to 3 and 18 to 19 get floor, which is 6 columns times 12
                        // rows, or 72 pillars. Columns 4 to 17 are left open.
                        Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 0, j * b + 1));

                        List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                    }
                    

                }


            }


            // Creating Left/Right Walls
            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseHeight; j++)
                {
                    if(j == 20)
                    {
                    }
                    else
                    {


                        // Solid Walls
                        if (j == 0)
                        {
                            //don't spawn in the exit
                            if(i > 3 && i < 18)
                            {
                                // In row 0, the gap columns 4 to 17 get white pillars on both
                                // sides, while the landing columns get gray ones. The left wall
                                // sits at z = 0 and the right at z = baseWidth, which is 12.
                                Array_Pillar_Left[i, j] = new WhitePillar(Model_WhitePillar, "LeftWall", new Vector3(i * b, j * b,0));
                                List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);

                                // This right-wall cell at column 5 later anchors the White Pillars
                                // on-screen message, so the cell must be filled before that
                                // message is added.
                                Array_Pillar_Right[i, j] = new WhitePillar(Model_WhitePillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth ));
                                List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                            }
                            else
                            {
                                Array_Pillar_Left[i, j] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(i * b, j * b, 0));
                                List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);

                                Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth));
                                List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                            }
                        }

                        // laser walls
                        if (j == 1)
                        {

                            // i % 4 == 0 picks columns 0, 4, 8, 12 and 16, giving five laser wall
                            // pairs at height 1.
                            if (i %4== 0)
                            {
                                // Laser pillars are not stored in the side arrays; they go only
                                // into List_Pillar_ALL and List_Transparent.
                                LaserWallPillar p = new LaserWallPillar(Model_LaserWall, "LeftWall", new Vector3(i * b, j * b, 0));

                                List_Pillar_ALL.Add(p);
                                List_Transparent.Add(p);

                                 // The right laser sits 4 units further along x than the left one;
                                 // for example, column 8 puts the left at x = 8 and the right at x
                                 // = 12. Reusing p is harmless because the first object is already
                                 // in both lists.
                                 p = new LaserWallPillar(Model_LaserWall, "RightWall", new Vector3(i * b + 4, j * b, baseWidth));

                                List_Pillar_ALL.Add(p);
                                List_Transparent.Add(p);

                            }
                        }
                      
                    }
                }
            }

            // Creating Bounding Boxes
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, 0, baseWidth));
            // Each boundary box is a slab just outside the room, 8 units thick (the floor is 10
            // deep). For bHeight 4, for example, the ceiling spans y 4 to 12.
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0), new Vector3(baseLength, bHeight + 8, baseWidth));
            // Front of Pillar
            BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, bHeight, baseWidth));
            // Back of Pillar
            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0), new Vector3(bLength + 8, bHeight, baseWidth));
            // Left Wall of Pillar
            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(bLength, bHeight, 0));
            // Right Wall of Pillar
            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));

            //On Screen In level message
            List_OnScreeMessages.Add(new OnScreenMessage(Array_Pillar_Right[5, 0], "White Pillars","- Extends With Electric Charge\n- Slows with Stasis Field\n- Influenced By Singularity Pulses"));

            //Bounding Box for Entrance
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0), new Vector3(0, 2, Ent_OffsetFromOrigin + Ent_Width));
            
            // Bounding Box for Exit
            BB_ExitFloor = new BoundingBox(new Vector3(bLength, -8, Ent_OffsetFromOrigin), new Vector3(bLength + Ent_Length, 0, Ent_OffsetFromOrigin + Ent_Width));

        }


    }
}
