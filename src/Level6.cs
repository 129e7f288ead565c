using System;
using GRID_XNA_INDIE;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace GRID_XNA_INDIE
{
    /// <summary>
    /// Level six: a floor broken by a long gap with two red pillars in it, each ringed by sunken
    /// white pillars, and a row of orange wall pillars sweeping across the gap between them.
    /// Reaching the exit box offers the next level or a retry.
    /// </summary>
    public class Level6 : BaseGameplayScreen
    {
        #region Level 6

        public override void LoadContent()
        {
            levelNumber = 6;
            // These dimensions must be set before base.LoadContent and CreateGrid, since both read
            // bLength, bWidth and bHeight.
            bLength = 30;
            bWidth = 16;
            bHeight = 6;
            base.LoadContent();
            CreateGrid(bLength, bWidth, bHeight, 1);
            // Pillars are only created in CreateGrid, so their content has to be loaded after the
            // grid exists.
            foreach (Pillar p in List_Pillar_ALL)
            {
                p.LoadContent(content);
            }
            GameTitle = "level 6 : mind the gap...";

            ScreenManager.Game.ResetElapsedTime();

            // Electric ball and stasis, as in level five.
            MaxWeapon = 1;

            if (MediaPlayer.State == MediaState.Stopped)
            {
                MediaPlayer.Play(ScreenManager.Song_Chapter1);
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // isDone is the only guard against opening a popup each frame the player overlaps
            // the trigger.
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

        /// <summary>
        /// Cancel means retry: a fresh Level6 is loaded rather than resetting this one.
        /// </summary>
        private void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level6());
        }

        private void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level7());
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

        /// <summary>
        /// Builds every pillar and bounding box for the level. Any pillar that is not added to
        /// List_Pillar_ALL is never loaded or drawn.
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
                    // Rows 0 to 5 and 25 to 29 get a full floor; rows 6 to 24 are the gap.
                    if (z < 6 || z > 24)
                    {
                        Array_Pillar_Floor[z, x] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(z * b + 1f, 0, x * b + 1f));

                        List_Pillar_ALL.Add(Array_Pillar_Floor[z, x]);
                    }
                }
            }

            // Two stepping stones in the gap: each red pillar stands at floor height and raises its
            // ring of white pillars from y = -4 when charged.
            AddRedPillar(11, b, 5, "Floor", 0, -4);
            AddRedPillar(19, b, 10, "Floor", 0, -4);
            #endregion

            #region LeftRight
            for (int z = 0; z < baseLength; z++)
            {
                for (int y = 0; y < baseHeight; y++)
                {
                    // Between the two red pillars, orange pillars at the lower four rows of both
                    // side walls sweep halfway across the room, so the jump between the stones
                    // has to be timed, or the pillars slowed with stasis.
                    if (z == 15 && y < 4)
                    {
                        Array_Pillar_Left[z, y] = new OrangePillar(Model_OrangePillar, "LeftWall",
                            new Vector3(z * b, y * b, 0), 8, baseWidth / 2, (y + 2) * 4);
                        Array_Pillar_Right[z, y] = new OrangePillar(Model_OrangePillar, "RightWall",
                            new Vector3(z * b + 1f, y * b, baseWidth), 8, baseWidth / 2, (y + 2) * 4);

                        List_Pillar_Orange.Add(Array_Pillar_Left[z, y]);
                        List_Pillar_Orange.Add(Array_Pillar_Right[z, y]);

                        List_Pillar_ALL.Add(Array_Pillar_Left[z, y]);
                        List_Pillar_ALL.Add(Array_Pillar_Right[z, y]);
                    }
                }
            }
            #endregion

            // The floor box runs from y = -10 up to 0, so anything that falls below the surface
            // still intersects it.
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, 0, baseWidth));
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0), new Vector3(baseLength, bHeight + 8, baseWidth));

            BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, bHeight, baseWidth));
            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0), new Vector3(bLength + 8, bHeight, baseWidth));

            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(bLength, bHeight, 0));
            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));

            #region EntranceExitStuff
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0), new Vector3(0, 2, Ent_OffsetFromOrigin+Ent_Width));
            BB_ExitFloor = new BoundingBox(new Vector3(bLength, -8, Ent_OffsetFromOrigin), new Vector3(bLength + Ent_Length, 0, Ent_OffsetFromOrigin + Ent_Width));
            #endregion
        }

        #endregion
    }
}
