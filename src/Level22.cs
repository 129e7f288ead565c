/*
 * Level 22 builds a climbing course: a low start pad, an exit pad at height 20, and twenty 2x2
 * stepping blocks, each one unit higher than the block before it in loop order. LoadContent sets
 * the room size and runs the base setup. CreateGrid then fills the pillar arrays and
 * List_Pillar_ALL, and each listed pillar loads its content. Update watches the exit trigger and
 * opens an end-of-level message box; its Accepted and Cancelled handlers load Level23 or a fresh
 * Level22.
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
    public class Level22 : BaseGameplayScreen
    {
        /// <summary>
        /// Height offset for the next stepping block; CreateGrid raises it by one after each block.
        /// It starts at 0 for each new instance, so a reload through a new Level22 starts the climb
        /// again from y = 1.
        /// </summary>
        int heightInc = 0;

        public override void LoadContent()
        {
            ///Set Stats
            levelNumber = 22;
            // The room is 70 long, 20 wide and 40 high. CreateGrid sizes its arrays and bounding
            // boxes from these, so they must be set before it runs.
            bLength = 70; bWidth = 20; bHeight = 40;

            base.LoadContent();

            CreateGrid(bLength, bWidth, bHeight, 1);

            foreach (Pillar p in List_Pillar_ALL)
            {
                p.LoadContent(content);
            }


            GameTitle = "L. 22 : climbin' time...";

            MediaPlayer.Play(this.ScreenManager.Song_Chapter4);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Runs every frame after the base update. While isDone is false and the player
            // overlaps the exit trigger, the final text is built and a new message box is added
            // with both result handlers attached.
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
            // Cancelling restarts with a new instance, which also resets heightInc to 0.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level22());
        }

        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level23());
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

        /// <summary>
        /// Places a 2x2 block of white floor pillars in cells (i,j), (i,j+1), (i+1,j+1) and
        /// (i+1,j), all at y = 1 + HeightInc, and adds each to List_Pillar_ALL. The +1 and +2
        /// offsets on i*b and j*b line up with the neighbouring cells only when b is 1. Callers
        /// must keep i+1 and j+1 inside Array_Pillar_Floor.
        /// </summary>
        private void AddWhitePillar_Floor(int i, int j, int b, int HeightInc)
        {
            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 1 + HeightInc, j * b + 1));
            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);

            Array_Pillar_Floor[i, j + 1] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 1 + HeightInc, j * b +2));
            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j + 1]);

            Array_Pillar_Floor[i + 1, j + 1] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 2, 1 + HeightInc, j * b + 2));
            List_Pillar_ALL.Add(Array_Pillar_Floor[i + 1, j + 1]);

            Array_Pillar_Floor[i + 1, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b +2, 1 + HeightInc, j * b + 1));
            List_Pillar_ALL.Add(Array_Pillar_Floor[i + 1, j]);
        }

        /// <summary>
        /// Places a white right-wall pillar at (i,j) and gray pillars in the eight cells around it,
        /// then adds all nine to List_Pillar_ALL. i and j must be at least 1 and at least one below
        /// their last index, so the neighbours stay in bounds.
        /// </summary>
        private void AddWhitePillar_RightWall(int i, int j, int b)
        {
            Array_Pillar_Right[i, j] = new WhitePillar(Model_WhitePillar, "RightWall", new Vector3(i * b + 1, j * b, bWidth - 1));
            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);

            Array_Pillar_Right[i-1, j - 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3( (i-1)* b + 1, (j-1) * b + 1, bWidth - 1));
            Array_Pillar_Right[i - 1, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3((i - 1) * b + 1, j * b + 1, 0));
            Array_Pillar_Right[i - 1, j + 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3( (i - 1) * b + 1, (j+1) * b + 1, bWidth - 1));
            Array_Pillar_Right[i , j - 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3( i * b + 1, (j -1) * b + 1, bWidth - 1));
            Array_Pillar_Right[i, j + 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3( (i ) * b + 1,(j+1) * b + 1, bWidth - 1));
            Array_Pillar_Right[i + 1, j - 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3( (i + 1) * b + 1,(j-1) * b + 1, bWidth - 1));
            Array_Pillar_Right[i + 1, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3( (i + 1) * b + 1,j * b + 1,bWidth - 1));
            Array_Pillar_Right[i + 1, j + 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3( (i + 1) * b + 1, (j+1) * b + 1, bWidth - 1));
            List_Pillar_ALL.Add(Array_Pillar_Right[i - 1, j - 1]);
            List_Pillar_ALL.Add(Array_Pillar_Right[i - 1, j]);
            List_Pillar_ALL.Add(Array_Pillar_Right[i - 1, j+1]);
            List_Pillar_ALL.Add(Array_Pillar_Right[i, j - 1]);
            List_Pillar_ALL.Add(Array_Pillar_Right[i, j+1]);
            List_Pillar_ALL.Add(Array_Pillar_Right[i+1, j- 1]);
            List_Pillar_ALL.Add(Array_Pillar_Right[i+1, j]);
            List_Pillar_ALL.Add(Array_Pillar_Right[i + 1, j + 1]);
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

            // Set before the exit landing, the exit floor pillars and BB_ExitFloor are built,
            // because all three read it. 20 also equals the height of the last stepping block.
            ExitHeight = 20;

            Pillar X_Entrance = new Pillar(Model_Landing, "FrontWall", new Vector3(0, EntranceHeight, Ent_OffsetFromOrigin));
            Pillar X_Exit = new Pillar(Model_Landing, "BackWall", new Vector3(bLength, ExitHeight, Ent_OffsetFromOrigin+4));

            List_Pillar_ALL.Add(X_Entrance);
            List_Pillar_ALL.Add(X_Exit);

            int test = 1;

            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseWidth; j++)
                {
                    // Start pad: columns 0 to 3 and rows 0 to 9, at ground level.
                    if (i < 4)
                    {
                        if (j < 10)
                        {
                            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 0, j * b + 1));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        }
                    }
                    // Exit pad: with baseLength 70 this covers columns 67 to 69 and rows 0 to 9,
                    // at ExitHeight.
                    if( i > baseLength-4)
                    {
                        if (j < 10)
                        {
                            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, ExitHeight, j * b + 1));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                        }
                    }

                    // && binds tighter than ||, so each pair names one block. The loop visits
                    // cells column by column, then row by row, so heights follow that order and
                    // not the order written. (5,4) gets y = 1, (22,8) comes before (22,14), and
                    // (54,5) comes before (57,12). The last block, (63,14), gets heightInc 19, so
                    // y = 20, level with the exit pad.
                    if (i == 5 && j == 4 || i == 8 && j == 8||i ==8 && j == 12|| i == 18 && j == 12||i ==22 && j == 14||i ==22 && j == 8||i ==24 && j == 4
                        || i==26 && j == 6||i ==30 && j == 5|| i== 30 && j == 12||i==36 && j==16||i==40 && j == 6||i==39&& j ==12||i==45 && j ==16||i==46 && j == 8
                        ||i==52&& j == 4 || i==52&& j ==9 || i==57 && j ==12 || i==63 && j ==14|| i == 54 && j == 5)
                    {
                        AddWhitePillar_Floor(i, j, (int)b, heightInc);
                        // Raised after the call, so the first block uses 0.
                        heightInc++;
                    }
                }
           }
            #endregion

            //Setup Bounding Boxes
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, 0, baseWidth));
            // Each boundary box is 8 units thick and sits just outside the room: below y = 0,
            // above bHeight, or outside each wall face.
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0), new Vector3(baseLength, bHeight + 8, baseWidth));

            BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, bHeight, baseWidth));
            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0), new Vector3(bLength + 8, bHeight, baseWidth));

            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(bLength, bHeight, 0));
            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));

            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0), new Vector3(0, 2, Ent_OffsetFromOrigin + Ent_Width));
            // Covers the 8 units just below ExitHeight beyond the back wall, so its top matches
            // the raised exit landing.
            BB_ExitFloor = new BoundingBox(new Vector3(bLength, ExitHeight - 8, Ent_OffsetFromOrigin), new Vector3(bLength + Ent_Length, ExitHeight, Ent_OffsetFromOrigin + Ent_Width));
        }
     
    }
}
