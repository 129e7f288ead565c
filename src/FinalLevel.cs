/*
 * Builds and runs the final level: a 70 by 20 by 40 arena with an entry pad, a rising staircase of
 * floor pads, a bridge that lifts into place, and a platform at height 20 holding a spinning goal
 * cube. LoadContent sets the level size and goal position, then CreateGrid fills List_Pillar_ALL,
 * and only after that is every pillar in the list loaded. Each Update eases the bridge pillars
 * toward their requested positions and shifts their collision boxes by the same amount. When the
 * player's box touches the goal sphere, a white fade starts and the main menu loads later. Draw
 * shows the goal effects only once the player is high enough, then draws the fade and "the end"
 * text over everything.
 */
using System.Collections.Generic;
using GRID_XNA_INDIE;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace GRID_XNA_INDIE {
    public class FinalLevel : BaseGameplayScreen {
        /// <summary>
        /// Sphere of radius 1 at the goal, tested against the player's box on every Update to end
        /// the level.
        /// </summary>
        BoundingSphere BS_FinalCube;
        ElectricBall_Final finalCubeBack;
        EnviroSlit esone, estwo;

        /// <summary>
        /// Goes up by 3 after each staircase pad, so the seven pads sit at heights 1, 4, 7 and so
        /// on up to 19. It is never reset, so calling CreateGrid a second time would keep raising
        /// the pads.
        /// </summary>
        int heightInc = 0;
        /// <summary>
        /// Gray pillars in row j = 4 for columns 24 to 54; these are the only pillars Update moves.
        /// </summary>
        List<Pillar> List_PillarBridge = new List<Pillar>();
        /// <summary>
        /// Latch that makes the bridge raise request happen once, not on every frame past the
        /// trigger.
        /// </summary>
        bool HasHitTriggerPoint = false;
        Vector3 FinalCubePos = new Vector3();
        float finalAlpha = 0;
        /// <summary>
        /// finalTrigger is set by EndGame and stays set; finalCount counts frames from that point.
        /// </summary>
        bool finalTrigger      = false; int finalCount   = 1;

        float rot = 0;

        public override void LoadContent() {
            levelNumber = 26;
            bLength = 70;
            bWidth = 20;
            bHeight = 40;
            System.Threading.Thread.Sleep(2000);

            // With bLength 70, the goal sits at X 62, Y 21.5, Z 4.5, just above the platform that
            // CreateGrid builds at height 20.
            FinalCubePos = new Vector3(bLength - 8, 21.5f, 4.5f);
            BS_FinalCube = new BoundingSphere(FinalCubePos, 1f);



            base.LoadContent();

            // Both slits get their translation from the goal position again on every Update.
            esone = new EnviroSlit("LeftWall",FinalCubePos,bWidth,bHeight);
            estwo  = new EnviroSlit("Floor",FinalCubePos,bWidth,bHeight);

            esone.LoadContent(content);
             estwo.LoadContent(content);

            Model_FinalCube = Model_WhiteCube;

            // Must run before the loop below, because CreateGrid is what fills List_Pillar_ALL.
            CreateGrid(bLength, bWidth, bHeight, 1f);

            foreach (Pillar p in List_Pillar_ALL) p.LoadContent(content);

            finalCubeBack = new ElectricBall_Final(FinalCubePos,Vector3.Zero);
            GameTitle = "L. 26 : ";
            MediaPlayer.Play(ScreenManager.Song_Final);

        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Scales the cube to 0.35 and spins it about X and Y by one radian per second of
            // gameTimeMillisecs, then places it at the goal.
            Matrix_FinalCube = Matrix.CreateScale(.35f) * Matrix.CreateRotationX(gameTimeMillisecs / 1000f) * Matrix.CreateRotationY(gameTimeMillisecs / 1000f) * Matrix.CreateTranslation(FinalCubePos);

            esone.Update(gameTime,ScreenManager);
            estwo.Update(gameTime,ScreenManager);

            // Set after each slit's Update call on every frame, so each slit stays 2.5 units from
            // the goal, one along Z and one along Y.
            esone.Matrix_Pillar.Translation = FinalCubePos + new Vector3(.2f,0,2.5f);
            estwo.Matrix_Pillar.Translation = FinalCubePos + new Vector3(.2f, 2.5f, 0);

            // Passing X 18 brings the player to the pads at height 20. Each bridge pillar is then
            // asked to move to the X and Z of its OriginialPosition with Y replaced by 20.
            if (Player.Matrix_Player.Translation.X > 18 && !HasHitTriggerPoint) {
                HasHitTriggerPoint = true;
                foreach (Pillar p in List_PillarBridge) {
                    p.RequestedPosition = p.OriginialPosition * (new Vector3(1, 0, 1)) + new Vector3(0, 20, 0);

                }

            }

            // Runs on every frame, even before the trigger. The third argument is the pillar's
            // column index (24 to 54), set in CreateGrid, so each pillar moves at a different
            // rate.
            foreach (Pillar p in List_PillarBridge) {
                p.PreviousPosition = p.Matrix_Pillar.Translation;
                p.Matrix_Pillar.Translation = Smooth.SmoothVector(p.Matrix_Pillar.Translation, p.RequestedPosition, p.FinalRespTime);
                // All bridge pillars are built as "Floor", so the other cases do not run for this
                // list. The default case moves Matrix_BB by -1 in Z on each call instead of
                // setting a CenterPoint.
                switch (p.Orientation) {
                    case "Floor":
                        p.CenterPoint = p.Matrix_Pillar.Translation - new Vector3(.5f, 4, .5f);
                        break;
                    case "LeftWall":
                        p.CenterPoint = p.Matrix_Pillar.Translation + new Vector3(.5f, .5f, -4);
                        break;
                    case "RightWall":
                        p.CenterPoint = p.Matrix_Pillar.Translation + new Vector3(-.5f, .5f, 4);
                        break;
                    default:
                        p.Matrix_BB.Translation += new Vector3(0, 0, -1);
                        break;
                }


                // The movement for this frame is added to all seven boxes so that collision
                // follows the drawn pillar. Without this step, the boxes would stay at the
                // starting height of -50.
                p.DifferenceBtwnPosition = p.Matrix_Pillar.Translation - p.PreviousPosition;
                p.BB_Main.Max += p.DifferenceBtwnPosition; p.BB_Main.Min += p.DifferenceBtwnPosition;
                p.BB_Upper.Max += p.DifferenceBtwnPosition; p.BB_Upper.Min += p.DifferenceBtwnPosition;
                p.BB_Back.Max += p.DifferenceBtwnPosition; p.BB_Back.Min += p.DifferenceBtwnPosition;
                p.BB_Front.Max += p.DifferenceBtwnPosition; p.BB_Front.Min += p.DifferenceBtwnPosition;
                p.BB_Left.Max += p.DifferenceBtwnPosition; p.BB_Left.Min += p.DifferenceBtwnPosition;
                p.BB_Lower.Max += p.DifferenceBtwnPosition; p.BB_Lower.Min += p.DifferenceBtwnPosition;
                p.BB_Right.Max += p.DifferenceBtwnPosition; p.BB_Right.Min += p.DifferenceBtwnPosition;

            }

            // Touching the sphere on later frames calls EndGame again, but that only sets the flag
            // again and does not restart finalCount.
            if (Player.BB_Player.Intersects(BS_FinalCube)) {
                    if (!isDone) {
                        EndGame();
                }
            }

            // finalCount starts at 1 and counts frames, so the menu load fires on frame 300 after
            // the goal is touched, which is about five seconds at 60 updates per second, and only
            // on that frame, though this screen keeps updating while it transitions off.
            if (finalTrigger) {
                // Eases the fade toward fully opaque, and keeps running until the screen leaves.
                finalAlpha = Smooth.SmoothFloat(finalAlpha, 1, 30);
                finalCount++;
                if (finalCount == 301)  LoadingScreen.Load(ScreenManager, true, null, new BackgroundScreen(), new MainMenuScreen());
            }

        }

        void EndGame() {
            finalTrigger = true;
        }

        public override void Draw(GameTime gameTime) {
            base.Draw(gameTime);

            // The goal backdrop and slits are drawn only once the player is above Y 19, which
            // means up at the level of the height-20 platform.
            if (Player.Matrix_Player.Translation.Y > 19) {
                // The backdrop is placed at five times scale at the goal on each draw.
                finalCubeBack.Matrix_Ball = Matrix.CreateScale(5) * Matrix.CreateTranslation(FinalCubePos);
                finalCubeBack.DrawAlphaModel(ScreenManager, Camera.ViewMatrix, Camera.ProjectionMatrix);
                esone.DrawPillarNORMALLY(ScreenManager, Camera.ViewMatrix, Camera.ProjectionMatrix);
                estwo.DrawPillarNORMALLY(ScreenManager, Camera.ViewMatrix, Camera.ProjectionMatrix);
            }

            ScreenManager.SpriteBatch.Begin();
            // A white quad over the full viewport. finalAlpha is 0 until the goal is reached, so
            // the quad is invisible before that, and it also fades with the screen transition.
            ScreenManager.SpriteBatch.Draw(ScreenManager.blankTexture, new Rectangle(0, 0, ScreenManager.GraphicsDevice.Viewport.Width, ScreenManager.GraphicsDevice.Viewport.Height), Color.White * finalAlpha * TransitionAlpha);

            string text = "the end";
            // Centered by subtracting half the measured text size from the viewport center. The
            // text is black times finalAlpha, so it appears with the fade.
            ScreenManager.SpriteBatch.DrawString(ScreenManager.SmallFont, text, new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 - ScreenManager.SmallFont.MeasureString(text).X / 2, ScreenManager.GraphicsDevice.Viewport.Height / 2 - ScreenManager.SmallFont.MeasureString(text).Y / 2), Color.Black * finalAlpha);

            ScreenManager.SpriteBatch.End();

        }


        /// <summary>
        /// Places a 2 by 2 block of white pads in cells (i, j) to (i+1, j+1) at height 1 +
        /// HeightInc. For example, i 5, j 4, b 1 puts pads at X 6 and 7, Z 5 and 6, and height 1.
        /// It needs i+1 and j+1 to be inside the array, and it replaces any pillar already in those
        /// cells.
        /// </summary>
        void AddWhitePillar_Floor(int i, int j, int b, int HeightInc) {

            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 1 + HeightInc, j * b + 1));
            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);

            Array_Pillar_Floor[i, j + 1] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 1 + HeightInc, j * b + 2));
            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j + 1]);

            Array_Pillar_Floor[i + 1, j + 1] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 2, 1 + HeightInc, j * b + 2));
            List_Pillar_ALL.Add(Array_Pillar_Floor[i + 1, j + 1]);

            Array_Pillar_Floor[i + 1, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 2, 1 + HeightInc, j * b + 1));
            List_Pillar_ALL.Add(Array_Pillar_Floor[i + 1, j]);

        }

        /// <summary>
        /// Fills a 3 by 3 block around (i, j) in the right-wall array: a white center with eight
        /// gray pillars around it. It needs i and j to be at least 1 and i+1 and j+1 to be inside
        /// the array. The center goes into List_Pillar_ALL first, then the eight neighbors.
        /// </summary>
        void AddWhitePillar_RightWall(int i, int j, int b) {

            Array_Pillar_Right[i, j] = new WhitePillar(Model_WhitePillar, "RightWall", new Vector3(i * b + 1, j * b, bWidth - 1));
            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
            Array_Pillar_Right[i - 1, j - 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3((i - 1) * b + 1, (j - 1) * b + 1, bWidth - 1));
            Array_Pillar_Right[i - 1, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3((i - 1) * b + 1, j * b + 1, 0));
            Array_Pillar_Right[i - 1, j + 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3((i - 1) * b + 1, (j + 1) * b + 1, bWidth - 1));
            Array_Pillar_Right[i, j - 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + 1, (j - 1) * b + 1, bWidth - 1));
            Array_Pillar_Right[i, j + 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3(i * b + 1, (j + 1) * b + 1, bWidth - 1));
            Array_Pillar_Right[i + 1, j - 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3((i + 1) * b + 1, (j - 1) * b + 1, bWidth - 1));
            Array_Pillar_Right[i + 1, j] = new Pillar(Model_GrayPillar, "RightWall", new Vector3((i + 1) * b + 1, j * b + 1, bWidth - 1));
            Array_Pillar_Right[i + 1, j + 1] = new Pillar(Model_GrayPillar, "RightWall", new Vector3((i + 1) * b + 1, (j + 1) * b + 1, bWidth - 1));

            List_Pillar_ALL.Add(Array_Pillar_Right[i - 1, j - 1]);
            List_Pillar_ALL.Add(Array_Pillar_Right[i - 1, j]);
            List_Pillar_ALL.Add(Array_Pillar_Right[i - 1, j + 1]);
            List_Pillar_ALL.Add(Array_Pillar_Right[i, j - 1]);
            List_Pillar_ALL.Add(Array_Pillar_Right[i, j + 1]);
            List_Pillar_ALL.Add(Array_Pillar_Right[i + 1, j - 1]);
            List_Pillar_ALL.Add(Array_Pillar_Right[i + 1, j]);
            List_Pillar_ALL.Add(Array_Pillar_Right[i + 1, j + 1]);

        }

        public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b) {


            // The arrays are sized from the arguments, but the loop bounds further down mix in the
            // fields bLength and bWidth.
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];
            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];
            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];


            // Raises the exit landing and exit floor to Y 1000, far above the 40-high arena.
            ExitHeight = 1000;

            Pillar p_Ent = new Pillar(Model_Landing, "FrontWall", new Vector3(0, EntranceHeight, Ent_OffsetFromOrigin));
            Pillar p_Ext = new Pillar(Model_Landing, "BackWall", new Vector3(bLength, ExitHeight, Ent_OffsetFromOrigin + 4));

            List_Pillar_ALL.Add(p_Ent);
            List_Pillar_ALL.Add(p_Ext);

            int c = 1;
            for (int i = 0; i < baseLength; i++) {
                for (int j = 0; j < baseWidth; j++) {
                    // Entry pad: columns 0 to 3 and rows 0 to 9 at ground level.
                    if (i < 4) {
                        if (j < 10) {

                            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 0, j * b + 1));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);

                        }
                    }

                    // With baseLength 70 this covers columns 67 to 69.
                    if (i > baseLength - 4) {
                        if (j < 10) {
                            Array_Pillar_Floor[i, j] = new WhitePillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, ExitHeight, j * b + 1));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);

                        }
                    }

                    // Seven staircase cells. Each one adds a 2 by 2 pad three units higher than
                    // the one before, from height 1 at (5, 4) to height 19 at (16, 4).
                    if ((i == 5 && j == 4)
                        || (i == 7 && j == 8)
                        || (i == 8 && j == 12)
                        || (i == 10 && j == 12)
                        || (i == 12 && j == 14)
                        || (i == 14 && j == 8)
                        || (i == 16 && j == 4)) {
                                                AddWhitePillar_Floor(i, j, (int)b, heightInc);
                                                heightInc += 3;


                                            }

                    // Columns 19 to 22 with rows 2, 4 and 6 give 2 by 2 pads at height 20 (1 +
                    // 19). Neighboring columns overlap, so later pads replace earlier entries in
                    // the array, while the earlier ones stay in List_Pillar_ALL.
                    if (i > 18 && i < 23) {
                        if (j % 2 == 0 && j < 8 && j > 1) {
                            AddWhitePillar_Floor(i, j, (int)b, 19);
                        }
                    }

                    // Columns 24 to 54 in row 4 form the bridge, starting at Y -50, below the
                    // floor, until Update raises it.
                    if (i > 23 && i < bLength - 15) {
                        if (j == 4) {
                            Array_Pillar_Floor[i, j] = new Pillar(Model_GrayPillar, "Floor", new Vector3(i * b + 1, -50, j * b + 1));
                            Array_Pillar_Floor[i, j].FinalRespTime = i;
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                            List_PillarBridge.Add(Array_Pillar_Floor[i, j]);
                        }
                    }

                    // Columns 57 to 69 and rows 1 to 7 form the goal platform at height 20. The
                    // outer ring is white, the next ring in is gray, and the inside is white.
                    if (i < bLength && i > bLength - 14 && j < 8 && j > 0) {
                        if (i == bLength - 1 || i == bLength - 13 || j == 7 || j == 1) {
                            Array_Pillar_Floor[i, j] = new Pillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 20, j * b + 1));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);

                                }
                        else if (i == bLength - 2 || i == bLength - 12 || j == 6 || j == 2) {

                            Array_Pillar_Floor[i, j] = new Pillar(Model_GrayPillar, "Floor", new Vector3(i * b + 1, 20, j * b + 1));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);


                        }
                        else {
                            // hInc is always 0 here, so the inner pads sit level with the rings
                            // around them.
                            int hInc = 0;
                            Array_Pillar_Floor[i, j] = new Pillar(Model_WhitePillar, "Floor", new Vector3(i * b + 1, 20 + hInc, j * b + 1));
                            List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);

                        }

                    }
                }
            }


            // Each bound is an 8-unit slab just outside one face of the arena. The floor slab is
            // 10 deep and lies below Y 0.
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, 0, baseWidth));
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0), new Vector3(baseLength, bHeight + 8, baseWidth));
            BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, bHeight, baseWidth));
            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0), new Vector3(bLength + 8, bHeight, baseWidth));
            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(bLength, bHeight, 0));
            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0), new Vector3(0, 2, Ent_OffsetFromOrigin + Ent_Width));
            // Exit floor slab, 8 units deep directly under ExitHeight, past the back wall.
            BB_ExitFloor = new BoundingBox(new Vector3(bLength, ExitHeight - 8, Ent_OffsetFromOrigin), new Vector3(bLength + Ent_Length, ExitHeight, Ent_OffsetFromOrigin + Ent_Width));

        }

    }
}
