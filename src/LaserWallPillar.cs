/*
 * Animated see-through laser wall pillar. LoadContent builds an out-of-bounds box on the outer
 * side of the wall and loads the plane and laser models. It also fills the laser matrix list, so
 * it must run before DrawAlpha, which indexes and draws that list. Each DrawAlpha call steps a
 * counter that sweeps one laser copy upward while its alpha rises and falls. A pause follows whose
 * length depends on a random offset, and then the cycle restarts. Update and DrawPillar only defer
 * to Pillar.
 */
using System;
using System.Collections.Generic;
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
    public class LaserWallPillar : Pillar
    {
         #region Properties

        /// <summary>
        /// Stepped by 2 on each DrawAlpha call, so the animation follows the frame rate. A cycle
        /// resets at 120 + 30 * (int)offset; with the starting offset of 1, the first reset comes
        /// at 150, after 75 calls.
        /// </summary>
        float counter = 0;
        float amount = 0;
        /// <summary>
        /// Triangle ramp over the sweep: amount 0.3 gives 0.3, amount 0.5 gives the peak 0.5, and
        /// amount 0.8 gives 0.2.
        /// </summary>
        float alpha = 0;
        /// <summary>
        /// LoadContent adds two entries, and DrawAlpha moves only index 0, so index 1 stays at the
        /// pillar's own matrix.
        /// </summary>
        List<Matrix> List_LaserRun = new List<Matrix>();
        /// <summary>
        /// Sideways shift of the moving laser, which also sets the pause length. It is redrawn in
        /// [0, 3) at each reset, so (int)offset is 0, 1 or 2.
        /// </summary>
        float offset = 1;

        float buzzCountDown = 0;
        #endregion

         #region Constructors

        public LaserWallPillar(Model modelToAdd, string orientation, Vector3 position)
        {
            model = modelToAdd;
            Orientation = orientation;
            RequestedPosition = position;
            OriginialPosition = position;
            ColourOfPillar = "LaserWall";
            // Seeded from the X position truncated to an integer, so pillars sharing that integer
            // produce the same offset sequence.
            randomNumber = new Random((int)OriginialPosition.X);
        }
        #endregion

         #region LoadContent

        //Model
        Model Model_LaserPlane;
        Model Model_LaserRun;
        Model Model_LaserBuzz;
        Matrix Matrix_Buzz;

        Random randomNumber;

        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);

            // A LeftWall pillar at X 40 gets a box over X 40..44, Y up 4 and Z -8..-1. RightWall
            // mirrors this with Z +1..+8 and X back 4. Other orientations keep whatever the base
            // left in BB_OutOfBounds.
            switch (Orientation)
            {
                case "LeftWall":
                    BB_OutOfBounds = new BoundingBox(OriginialPosition + new Vector3(0, 0, -8), OriginialPosition + new Vector3(4, 4, -1));
                    break;
                case "RightWall":
                    BB_OutOfBounds = new BoundingBox(OriginialPosition + new Vector3(-4, 0, 1), OriginialPosition + new Vector3(0, 4, 8));
                    break;
            }

            Model_LaserPlane = content.Load<Model>("MiscPillars/LaserWall/Model_LaserWall_Plane");
            Model_LaserRun = content.Load<Model>("MiscPillars/LaserWall/Model_LaserWall_LaserRun");
            Model_LaserBuzz = content.Load<Model>("MiscPillars/LaserWall/Model_LaserWall_LaserBuzz");

            List_LaserRun.Add(Matrix_Pillar);
            List_LaserRun.Add(Matrix_Pillar);
            // The rotation is multiplied after the pillar transform, so it turns about the world Z
            // axis through the origin.
            Matrix_Buzz = Matrix_Pillar * Matrix.CreateRotationZ(MathHelper.Pi / 2);
            buzzCountDown = Matrix_Buzz.Translation.Y + 3;


        }
        #endregion

         #region Update
        public override void Update(GameTime gameTime, ScreenManager screenManager)
        {
            base.Update(gameTime, screenManager);
        }
        #endregion

         #region Draw


        public override void DrawPillar(ScreenManager ScreenManager, Matrix view, Matrix projection, string effectTechniqueName)
        {
            base.DrawPillar(ScreenManager, view, projection, effectTechniqueName);

        }



        bool firstDraw = true;
        public void DrawAlpha(ScreenManager ScreenManager, Matrix view, Matrix projection)
        {
             // Registers once with List_LWP; the flag stops repeat adds on later frames.
             if (firstDraw)
            {
                firstDraw = false;
                ScreenManager.List_LWP.Add(this);        
            }

            counter += 2;

            // While counter is under 100, amount runs 0.02..0.98 and copy 0 rises 4 * amount in Y.
            // Its X shifts by +offset on the left wall and -offset on the right. From 100 until
            // the reset, the last values hold, with alpha 0.02.
            if (counter < 100)
            {
                amount = counter / 100;
                if (amount < 0.5) alpha = amount;
                if (amount >= 0.5) alpha = 1 - amount;
                switch (Orientation)
                {
                    case "LeftWall":
                        List_LaserRun[0] = Matrix_Pillar * Matrix.CreateTranslation(new Vector3(1 * offset, (4) * amount, MovementAxis.Z * 0.001f));
                        break;
                    case "RightWall":
                        List_LaserRun[0] = Matrix_Pillar * Matrix.CreateTranslation(new Vector3((-1) * offset, (4) * amount, MovementAxis.Z * 0.001f));
                        break;
                }
            }
            // Exact float equality works here because counter holds small even whole numbers and
            // every threshold (120, 150, 180) is even. The old offset picks this threshold before
            // the new one is drawn.
            if (counter == 120 + (30 * (int)offset))
            {
                counter = 0;
                offset = (float)randomNumber.NextDouble() * 3;
            }
            
            DrawAlphaModel(Model_LaserPlane, ScreenManager, view, projection);

            foreach (Matrix matrix in List_LaserRun)
            {
                DrawAlphaModel(Model_LaserRun, matrix, ScreenManager, view, projection, alpha);

            }



        }

        /// <summary>
        /// Draws at Matrix_Pillar with fixed alpha 0.9. It casts every mesh effect to BasicEffect,
        /// so a model with another effect type throws InvalidCastException.
        /// </summary>
        private void DrawAlphaModel(Model modelToDraw, ScreenManager ScreenManager, Matrix view, Matrix projection)
        {
            ScreenManager.GraphicsDevice.BlendState = BlendState.AlphaBlend;
            ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            // Copy any parent transforms.
            Matrix[] transforms = new Matrix[modelToDraw.Bones.Count];
            modelToDraw.CopyAbsoluteBoneTransformsTo(transforms);

            // Draw the model. A model can have multiple meshes, so loop.
            foreach (ModelMesh mesh in modelToDraw.Meshes)
            {
                // This is where the mesh orientation is set, as well
                // as our camera and projection.
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.World = transforms[mesh.ParentBone.Index] * Matrix_Pillar;
                    effect.Alpha = 0.9f;
                    effect.EmissiveColor = new Vector3(1, 1, 1);
                    effect.View = view;
                    effect.Projection = projection;
                }
                // Draw the mesh, using the effects set above.
                mesh.Draw();
            }

        }

        /// <summary>
        /// Same as the overload above, but the world matrix and alpha come from the caller.
        /// </summary>
        private void DrawAlphaModel(Model modelToDraw, Matrix ModelMatrix, ScreenManager ScreenManager, Matrix view, Matrix projection, float alpha)
        {
            ScreenManager.GraphicsDevice.BlendState = BlendState.AlphaBlend;
            ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            // Copy any parent transforms.
            Matrix[] transforms = new Matrix[modelToDraw.Bones.Count];
            modelToDraw.CopyAbsoluteBoneTransformsTo(transforms);

            // Draw the model. A model can have multiple meshes, so loop.
            foreach (ModelMesh mesh in modelToDraw.Meshes)
            {
                // This is where the mesh orientation is set, as well
                // as our camera and projection.
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.World = transforms[mesh.ParentBone.Index] * ModelMatrix;
                    effect.Alpha = alpha;
                    effect.EmissiveColor = new Vector3(1, 1, 1);
                    effect.View = view;
                    effect.Projection = projection;
                }
                // Draw the mesh, using the effects set above.
                mesh.Draw();
            }

        }

        #endregion

         #region Methods


        public override void EBallHit_Activate()
        {

        }
        #endregion
    }
}
