/*
 * Builds a level whose floor is two separate patches of white tiles with a long open gap between
 * them, plus four green bounce pillars near the start. LoadContent sets the grid size, runs the
 * base load, builds the pillars in CreateGrid and only then loads each pillar's content. An
 * on-screen hint is attached to List_Pillar_Green[3], so the green list must hold at least four
 * entries by then, and CreateGrid adds exactly four. Update runs the base update first, then
 * pushes an end-of-level message box when the player's bounding box meets the exit trigger while
 * isDone is false. Accepting that box loads Level11, and cancelling it reloads this level.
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
    public class Level10 : BaseGameplayScreen
    {
        #region Initialization
        public override void LoadContent()
        {
            // These values are set before base.LoadContent and are read by CreateGrid, which also
            // reads bLength and bHeight directly as fields.
            levelNumber = 10;
            bLength = 30;
            bWidth = 16;
            bHeight = 6;
            floorHeight = 1f;

            base.LoadContent();


            // The last argument is the tile spacing b, so each grid step is one world unit.
            CreateGrid(bLength, bWidth, bHeight, 1f);


            // Pillars exist only after CreateGrid has run, so their content can only be loaded
            // here, after it.
            foreach (Pillar pillar in List_Pillar_ALL)
                pillar.LoadContent(content);

            updateOrange = false;

            GameTitle = "level 10 : don't look down...";
            MaxWeapon = 1;
            // The chapter song starts only when nothing is playing, so a song left running by an
            // earlier screen carries on.
            if (MediaPlayer.State == MediaState.Stopped)
                MediaPlayer.Play(ScreenManager.Song_Chapter2);
        }
        #endregion

        #region Update and Draw
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);



            if (Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                // FinalString is called before message and titleBlock are handed to the box.
                if (isDone == false)
                {
                    FinalString();
                    EndOfLevelMessageBoxScreen confirmExitMessageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);
                    // Accepted is raised by the menu-select input, shown as "next", and Cancelled
                    // by the menu-cancel input, shown as "retry".
                    confirmExitMessageBox.Accepted += endOfLevelMessageBox_Accepted;
                    confirmExitMessageBox.Cancelled += endOfLevelMessageBox_Cancelled;

                    ScreenManager.AddScreen(confirmExitMessageBox, ControllingPlayer);
                }
            }
        }
        private void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            // Retry builds a fresh Level10 so the grid and pillar lists start over from
            // LoadContent.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                           new Level10());

        }

        private void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                           new Level11());

        }
        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
             base.Draw(gameTime);
        }

        /// <summary>
        /// Fills only the floor array. The ceiling, wall, entrance and exit arrays are sized to
        /// their faces but left empty here.
        /// </summary>
        public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b)
        {
            //generate a band of tiles halfway across the level
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];
 
            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];

            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];

            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];

            // Both blockers use the landing model. One sits at x = 0 and the other at x = bLength,
            // offset 4 further along z.
            Pillar walla = new Pillar(Model_Landing, "FrontWall", new Vector3(0, 1f, Ent_OffsetFromOrigin));
            Pillar wallb = new Pillar(Model_Landing, "BackWall", new Vector3(bLength, 1f, Ent_OffsetFromOrigin + 4));
            List_Pillar_ALL.Add(walla);
            List_Pillar_ALL.Add(wallb);

            for (int j = 0; j < baseLength; j++)
            {
                for (int i = 0; i < baseWidth; i++)
                {
                    // With baseWidth 16, only columns i = 4..11 get tiles, an eight-wide strip.
                    // Rows j = 0..4 and 28..29 are filled, and rows 5..27 stay null.
                    if (i > 3 && i < baseWidth-4)
                    {
                        if (j < 5 || j > 27)
                        {
                            // The four green pillars are at j = 3 and i = 6..9. With b = 1 the
                            // first is at (4, 1, 7). Each is added to both the full list and the
                            // green list.
                            if (j == 3 && i > 5 && i < 10)
                            {
                                Array_Pillar_Floor[j, i] = new GreenPillar(Model_GreenPillar, "Floor",
                                                           new Vector3(j * b + 1f, 1f, i * b + 1f));
                                Array_Pillar_Floor[j, i].GreenBounceAmount = .3f;
                                List_Pillar_ALL.Add(Array_Pillar_Floor[j, i]);
                                List_Pillar_Green.Add(Array_Pillar_Floor[j, i]);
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
            }
            

            // The floor box covers the whole length and width, from y = -10 up to the tile tops at
            // y = 1.
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, 1, baseWidth));

            // The ceiling and wall boxes are 8-unit-thick slabs lying just outside the grid on
            // each side.
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0), new Vector3(baseLength, bHeight + 8, baseWidth));
            BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, bHeight, baseWidth));
            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0), new Vector3(bLength + 8, bHeight, baseWidth));
            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(bLength, bHeight, 0));
            BB_RightWall = new BoundingBox(new Vector3(0, 0,baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));

            // adding on screen messages
           
            List_OnScreeMessages.Add(new OnScreenMessage(List_Pillar_Green[3], "Green Pillars", 
                "- Launches Player Across Map\n- Look where you want to go\n- Timing is Key"));


            // The entrance floor runs from x = -Ent_Length to 0. The exit floor runs from bLength
            // to bLength + Ent_Length, with its top at y = 0.
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0), new Vector3(0, 2, Ent_OffsetFromOrigin + Ent_Width));
            BB_ExitFloor = new BoundingBox(new Vector3(bLength, -8, Ent_OffsetFromOrigin), new Vector3(bLength + Ent_Length, 0, Ent_OffsetFromOrigin + Ent_Width));
         
        }

        #endregion
    }
}
