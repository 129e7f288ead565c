/*
 * Builds a test level: a 20 by 12 floor of white pillars with one cell raised, a ground row of
 * wall pillars on both sides, and laser wall pillars every fourth column above them. An on-screen
 * message is pinned to one right-wall pillar. LoadContent sets the size, runs the base setup,
 * builds the grid and loads each pillar's content. It then marks level 0 as open and saves the
 * profile. Update shows the end-of-level box at the exit trigger; accepting loads Level1 and
 * cancelling reloads this level.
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
    public class TestLevel : BaseGameplayScreen
    {
        public override void LoadContent()
        {
            ///Set Stats
            levelNumber = 0;
            // CreateGrid reads these for its arrays, loops and bounding boxes.
            bLength = 20; bWidth = 12;  bHeight = 4;

            base.LoadContent();

            CreateGrid(bLength, bWidth, bHeight, 1);

            foreach (Pillar p in List_Pillar_ALL)
            {
                p.LoadContent(content);
            }

            GameTitle = "level 1 : all things...";

            // Resets XNA's elapsed-time tracking, so the time spent loading is not treated as one
            // long frame.
            ScreenManager.Game.ResetElapsedTime();

            ///Setup Weapons
            MaxWeapon = 0;

            MediaPlayer.Play(this.ScreenManager.Song_Chapter1);

            // Level 0 is made playable and the profile saved each time this level loads.
            LevelStats.LevelValues[levelNumber].Bool_OpenToPlay = true;
            this.ScreenManager.Profile.SaveProfile();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // While isDone is false and the player overlaps the exit trigger, the final text is
            // built and a message box is added with both handlers attached.
            if (Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                if (!isDone)
                {
                    FinalString();

                    EndOfLevelMessageBoxScreen endOfLevelMessageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);
                    endOfLevelMessageBox.Accepted += endOfLevelMessageBox_Accepted;
                    endOfLevelMessageBox.Cancelled += endOfLevelMessageBox_Cancelled;

                    ScreenManager.AddScreen(endOfLevelMessageBox, ControllingPlayer);
                }
            }
        }

        void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            // Cancelling restarts with a new TestLevel; accepting, below, moves on to Level1.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new TestLevel());
        }

        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level1());
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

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

            #region Floor And Ceiling

            Pillar X_Entrance = new Pillar(Model_Landing, "FrontWall", new Vector3(0, EntranceHeight, Ent_OffsetFromOrigin));
            Pillar X_Exit = new Pillar(Model_Landing, "BackWall", new Vector3(bLength, ExitHeight, Ent_OffsetFromOrigin + 4));

            List_Pillar_ALL.Add(X_Entrance);
            List_Pillar_ALL.Add(X_Exit);

                    for (int i = 0; i < baseLength; i++)
                    {
                        for (int j = 0; j < baseWidth; j++)
                        {
                            // Cell (5,5) sits at y = 4 instead of 0, a single raised pillar in the
                            // flat floor. x and z are offset by 1, so cell (0,0) is at (1, 0, 1)
                            // when b is 1.
                            if (i == 5 && j == 5)
                            {
                                Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 4, j * b + 1));
                                List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);

                            }
                            else
                            {
                                Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 0, j * b + 1));
                                List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                            }
                        }
                    }
#endregion

            #region Walls

            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseHeight; j++)
                {
                    if (j == 20)
                    {
                        //No Pillar /Reached Limit
                    }
                    else
                    {
                        // Ground row: columns 4 to 17 are white, and the ends (0 to 3 and 18 to
                        // 19) are gray. Left pillars sit on z = 0 and right ones on z = baseWidth,
                        // one unit further along x. Right-wall cell [5,0], a white pillar, is the
                        // one the on-screen message follows, so this loop must run before the
                        // message is added.
                        if (j == 0)
                        {
                            if (i > 3 && i < 18)
                            {
                                Array_Pillar_Left[i, j] = new WhitePillar(Model_WhitePillar, "LeftWall", new Vector3(i * b, j * b, 0));
                                Array_Pillar_Right[i, j] = new WhitePillar(Model_WhitePillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth));
                            }
                            else
                            {
                                Array_Pillar_Left[i, j] = new Pillar(Model_GrayPillar, "LeftWall", new Vector3(i * b, j * b, 0));
                                Array_Pillar_Right[i, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + 1, j * b, baseWidth));
                            }


                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);

                        }
                        else
                        {
                            if (j == 1)
                            {
                                // Row 1 gets laser wall pillars only at columns 0, 4, 8, 12 and
                                // 16. They go into List_Pillar_ALL and List_Transparent but not
                                // into the wall arrays, and the right-side one is shifted 4 along
                                // x.
                                if (i % 4 == 0)
                                {
                                    LaserWallPillar LO = new LaserWallPillar(Model_LaserWall, "LeftWall", new Vector3(i * b, j * b, 0));
                                    List_Pillar_ALL.Add(LO);
                                    List_Transparent.Add(LO);

                                    LO = new LaserWallPillar(Model_LaserWall, "RightWall", new Vector3(i * b + 4, j * b, baseWidth));
                                    List_Pillar_ALL.Add(LO);
                                    List_Transparent.Add(LO);

                                }
                            }
                        }
                    }
                }
            }
            #endregion


            //Setup Bounding Boxes
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, 0, baseWidth));
            // Each boundary box is 8 units thick around the 20 by 4 by 12 room.
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0), new Vector3(baseLength, bHeight + 8, baseWidth));

            BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, bHeight, baseWidth));
            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0), new Vector3(bLength + 8, bHeight, baseWidth));

            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(bLength, bHeight, 0));
            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));

            /// ON SCREEN MESSAGSE ///

            List_OnScreeMessages.Add(new OnScreenMessage(Array_Pillar_Right[5, 0], "White Pillars", "- Extends With Electric Charge\n- Slows with Stasis Field\n- Influenced By Singularity Pulses"));

            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0), new Vector3(0, 2, Ent_OffsetFromOrigin + Ent_Width));
            // The exit floor box runs from y = -8 to 0 beyond the back wall, at the same level as
            // the main floor.
            BB_ExitFloor = new BoundingBox(new Vector3(bLength, -8, Ent_OffsetFromOrigin), new Vector3(bLength + Ent_Length, 0, Ent_OffsetFromOrigin + Ent_Width));
        }
    }
}
