/*
 * Plays a short spinning burst at a pillar's position once the pillar has been hit. The
 * constructor stores the pillar and a type. Each Update call advances a counter by 0.3, spins the
 * model and slides it along or against the pillar's movement axis depending on the pillar's
 * orientation, then stops once the counter passes 8. The draw method renders the stasis model for
 * type 1 and the lightning model otherwise, and only while the animation is still running. Update
 * must run before the first draw, because world is a default all-zero matrix until Update assigns
 * it.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace GRID_XNA_INDIE
{
    public class PillarHitAnim
    {
        #region Varibles

        //declare a reference to the pillar
        private Pillar pillar;
        
        //declare the matrix
        private Matrix world;
        
        //declare the model
        private Model model;

        //declare a bool describing if this pillar should continue to detroy it self
        private bool keepUpdating = true;

        /// <summary>
        /// A value of 1 selects the stasis model in DrawBallNORMALLY. Any other value draws the
        /// lightning model.
        /// </summary>
        private int Type = 0;

        //count draw
        private float drawCount = 0;

        //change translation
        Vector3 Vec3_XZ = new Vector3(0.5f, 0.0f, 0.5f);
        /// <summary>
        /// These half-unit offsets are added after the axis movement, shifting wall effects by half
        /// a cell in X and Y. The left and right walls use opposite X signs.
        /// </summary>
        Vector3 Vec3_XY = new Vector3(0.5f, 0.5f, 0.0f);
        Vector3 Vec3_NegXY = new Vector3(-0.5f, 0.5f, 0.0f);
        #endregion

        public PillarHitAnim() { }

        public PillarHitAnim(Pillar pil, int type)
        {
            pillar = pil;
            Type = type;
        }

        #region UnloadContent

        /// <summary>
        /// Extra Cleanup
        /// </summary>
        public void UnloadContent()
        {
        }

        #endregion

        #region HandleInteraction

        public virtual void Update(GameTime gameTime, ScreenManager screenManager)
        {
            if (keepUpdating == true)
            {
                
                // The step is per call and not scaled by gameTime, so the animation's speed
                // follows the update rate. The spin angle is drawCount × 2 radians.
                drawCount = drawCount + 0.3f;

                world = Matrix.Identity;
                //move in the direction its hit

                
                
                if(pillar.Orientation == "Floor")
                {
                    // Floor hits move by (1 − drawCount) along the axis. After the first call that
                    // is +0.7, it reaches 0 at drawCount 1, and it ends near −7.1. Vec3_XZ pulls
                    // the effect back half a unit in X and Z.
                    world = Matrix.CreateRotationZ(drawCount * 2) * Matrix.CreateRotationX(drawCount * 2) * Matrix.CreateTranslation(pillar.Matrix_Pillar.Translation + pillar.MovementAxis * (1f - drawCount) - Vec3_XZ);
                }

                // Wall hits move against MovementAxis by the full drawCount. Orientations other
                // than these three keep the identity world and draw at the origin.
                if (pillar.Orientation == "LeftWall")
                {
                    world = Matrix.CreateRotationZ(drawCount * 2) * Matrix.CreateRotationX(drawCount * 2) * Matrix.CreateTranslation(pillar.Matrix_Pillar.Translation - pillar.MovementAxis * (drawCount) + Vec3_XY);
                }
                if (pillar.Orientation == "RightWall")
                {
                    world = Matrix.CreateRotationZ(drawCount * 2) * Matrix.CreateRotationX(drawCount * 2) * Matrix.CreateTranslation(pillar.Matrix_Pillar.Translation - pillar.MovementAxis * (drawCount) + Vec3_NegXY);
                }

                // 27 calls bring drawCount to about 8.1, which ends the animation. After that,
                // both Update and the draw method do nothing.
                if (drawCount > 8) { keepUpdating = false; }
            }           
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draw this BALL NORMALLY
        /// </summary>
        public virtual void DrawBallNORMALLY(ScreenManager ScreenManager, Matrix view, Matrix projection)
        {
            if (keepUpdating == true)
            {
                // The model is looked up from ScreenManager on every draw rather than cached at
                // construction.
                model = ScreenManager.Model_Lightning;

                if (Type == 1)
                {
                    model = ScreenManager.Model_StasisHit;
                }
                
                // These device states stay set after this call and carry over to whatever draws
                // next.
                ScreenManager.GraphicsDevice.BlendState = BlendState.AlphaBlend;
                ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

                Matrix[] modelTransforms = new Matrix[model.Bones.Count];
                model.CopyAbsoluteBoneTransformsTo(modelTransforms);

                foreach (ModelMesh mesh in model.Meshes)
                {
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        effect.EnableDefaultLighting();
                        // Each mesh's bone transform is applied first, then the animated world
                        // matrix.
                        effect.World = modelTransforms[mesh.ParentBone.Index] * world;

                        // Full emissive colour makes the effect glow at full brightness whatever
                        // the scene lighting.
                        effect.EmissiveColor = Vector3.One;
                        effect.Alpha = 1f;

                        effect.View = view;
                        effect.Projection = projection;
                    }

                    mesh.Draw();
                }
            }
        }

        #endregion
    }
}
