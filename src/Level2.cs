/*
 * Level 2 screen. Loading sets a 20 by 16 by 6 arena, builds its pillars, loads each pillar's
 * content, sets MaxWeapon to 0 and starts the chapter 1 song when playback is stopped. CreateGrid
 * leaves a twelve-row gap in the floor between two white platforms, lines the gap's walls with
 * orange pillars, puts laser walls above them and attaches an on-screen hint to one orange pillar.
 * Touching the exit trigger offers an end-of-level box: accept loads Level3, and cancel restarts
 * Level2.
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
    public class Level2 : BaseGameplayScreen
    {
        #region LoadContent

        public override void LoadContent()
        {
            levelNumber = 2;

            bLength = 20;
            bWidth = 16;
            bHeight = 6;
            floorHeight = 1;

            base.LoadContent();
            // CreateGrid must fill List_Pillar_ALL before the loop below loads each pillar's
            // content.
            CreateGrid(bLength, bWidth, bHeight, 1);
            foreach (Pillar pillar in List_Pillar_ALL)
            {
                pillar.LoadContent(content);
            }

            GameTitle = "level 2 : don't think, just run...";
         
            MaxWeapon = 0;

           

            if (MediaPlayer.State == MediaState.Stopped) MediaPlayer.Play(ScreenManager.Song_Chapter1);

            // Resets the game's elapsed time so that the time spent loading does not show up as
            // elapsed time in the next update.
            ScreenManager.Game.ResetElapsedTime();
        }

        #endregion

        #region Update



        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The end-of-level box is built only while isDone is false, after FinalString has run.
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

        /// <summary>
        /// Cancel reloads a fresh Level2 through the loading screen.
        /// </summary>
        private void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                        new Level2());
        }

        /// <summary>
        /// Accept moves on to Level3.
        /// </summary>
        private void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                            new Level3());

        }


        #endregion

        #region Draw

        public override void Draw(GameTime gameTime)
        {

            base.Draw(gameTime);
        }



        #endregion

        #region CreateGrid
        public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b)
        {
            // Face arrays are sized by the two axes each face spans; Ent_Length and Ent_Width size
            // the entrance and exit arrays.
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];
            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];
            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];


            Pillar LandingPadFront = new Pillar(Model_Landing, "FrontWall", new Vector3(0, 1, Ent_OffsetFromOrigin));
            Pillar LandingPadBack = new Pillar(Model_Landing, "BackWall",
                new Vector3(bLength, 1, Ent_OffsetFromOrigin + 4));
            List_Pillar_ALL.Add(LandingPadFront);
            List_Pillar_ALL.Add(LandingPadBack);


            // A floor pillar at cell (i, j) sits at (i*b + 1, 1, j*b + 1).
            for (int i = 0; i < baseLength; i++)  //X
            {
                for (int j = 0; j < baseWidth; j++) //Z
                {
                    // White floor rows at i 0..4 and 17..19 across the full width make 128 pillars
                    // and leave rows 5..16 open between them.
                    if ((i < 5 || i > 16))
                    {
                        Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 1, j * b + 1));
                        List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                    }

                }
            }
            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseHeight; j++)
                {
                    if (j == 0)
                    {
                        // Orange pairs at ground height j 0 on both walls cover exactly the open
                        // rows 5..16. The last argument i*i/5 truncates, so 5 gives 5 and 16 gives
                        // 51.
                        if ((i >= 5 && i <= 16))
                        {
                            Array_Pillar_Left[i, j] = new OrangePillar(Model_OrangePillar, "LeftWall",
                            new Vector3(i * b, j * b, 0), 8, bWidth / 2, i * i / 5);
                            Array_Pillar_Right[i, j] = new OrangePillar(Model_OrangePillar, "RightWall",
                                new Vector3(i * b + 1, j * b, baseWidth), 8, bWidth / 2, i * i / 5);

                            List_Pillar_Orange.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_Orange.Add(Array_Pillar_Right[i, j]);

                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                        }
                    }
                    if (j == 1)
                    {
                        // Laser walls at j 1 for i 0, 4, 8, 12 and 16, five per side. The right
                        // one sits 4 further along X, so the last reaches X 20.
                        if ((i % 4 == 0))
                        {
                            Array_Pillar_Left[i, j] = new LaserWallPillar(Model_LaserWall, "LeftWall",
                               new Vector3(i * b, j * b, 0));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            List_Transparent.Add(Array_Pillar_Left[i, j]);

                            Array_Pillar_Right[i, j] = new LaserWallPillar(Model_LaserWall, "RightWall",
                                new Vector3(i * b + 4, j * b, baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                            List_Transparent.Add(Array_Pillar_Right[i, j]);
                        }
                    }


                }
            }
            //Bounding Boxes
            BB_Floor = new BoundingBox(new Vector3(0, -10,  0),
            new Vector3(baseLength, 1, baseWidth));

            // Each face box is 8 units thick outside its face; the floor box under it runs from Y
            // -10 up to 1.
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0),
            new Vector3(baseLength, bHeight + 8, baseWidth));

            BB_Front = new BoundingBox(new Vector3(-8, 0, 0),
            new Vector3(0, bHeight, baseWidth));

            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0),
            new Vector3(bLength + 8, bHeight, baseWidth));

            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8),
            new Vector3(bLength, bHeight, 0));

            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth),
            new Vector3(bLength, bHeight, baseWidth + 8));

           
            // This must follow the wall pass. Array_Pillar_Left[15, 0] holds the orange pillar at
            // i 15, because 15 lies in 5..16; earlier, the cell would still be null.
            List_OnScreeMessages.Add(new OnScreenMessage(Array_Pillar_Left[15, 0], "Orange Pillars", "- Patterned Extension\n- timing is key"));

            // The entrance floor reaches Ent_Length back from X 0 and rises 2 high. The exit floor
            // extends Ent_Length past bLength, with its top at Y 0.
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0),
           new Vector3(0, 2, Ent_OffsetFromOrigin + Ent_Width));

            BB_ExitFloor = new BoundingBox(new Vector3(bLength, -8, Ent_OffsetFromOrigin),
            new Vector3(bLength + Ent_Length, 0, Ent_OffsetFromOrigin + Ent_Width));




        }

        #endregion


    }
}
