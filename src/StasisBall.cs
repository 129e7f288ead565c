/*
 * Implements a stasis particle that keeps the base movement and draws in two passes. First comes a
 * translucent, camera-facing halo, then the solid stasis model scaled to 0.05 at the particle's
 * position. Both passes set alpha blending and default depth state on the device and leave them
 * set. In debug mode the collision box and sphere are queued with DebugShapeRenderer. Clearing
 * isAlive stops all drawing.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace GRID_XNA_INDIE
{
    public class StasisBall : Particle
    {
        
        /// <summary>
        /// Both draw passes share this field. DrawAlphaModel writes it first, and DrawPillar then
        /// overwrites it, so it must not be read between the two.
        /// </summary>
        Matrix world;
        Model modelToDraw;
        /// <summary>
        /// Scales the halo's emissive colour, so 0.5 gives (0.5, 0.5, 0.5).
        /// </summary>
        float em = 0.5f;

        public StasisBall(Vector3 position, Vector3 direction)
            : base(position, direction)
        {
            // Tags the instance so code holding a Particle can tell stasis balls apart.
            particleType = ParticleType.Stasis;
        }
        public override void UnloadContent()
        {
            base.UnloadContent();
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
        public override void DrawPillar(ScreenManager ScreenManager, Matrix view, Matrix projection, string effectTechniqueName)
        {
            base.DrawPillar(ScreenManager, view, projection, effectTechniqueName);
            // Only drawing is gated. The base Update still moves dead particles.
            if (isAlive)
            {
                // The halo is drawn before the ball with depth writes on, so the ball is
                // depth-tested against the halo's geometry.
                DrawAlphaModel(ScreenManager, view, projection);
                

                // Scaling comes first, so the model is shrunk about its own origin, and
                // Matrix_Ball's transform then places it at the particle.
                world =  (Matrix.CreateScale(.05f)) * Matrix_Ball;

                model = ScreenManager.Model_Particle_Stasis;

                ScreenManager.GraphicsDevice.BlendState = BlendState.AlphaBlend;
                ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

                Matrix[] ModelArrayTransform = new Matrix[model.Bones.Count];
                // Absolute bone transforms place each mesh within the model before the world
                // matrix applies.
                model.CopyAbsoluteBoneTransformsTo(ModelArrayTransform);



                foreach (ModelMesh mesh in model.Meshes)
                {
                    foreach (BasicEffect BE_Basic3D in mesh.Effects)
                    {
                        BE_Basic3D.EnableDefaultLighting();
                        BE_Basic3D.World = ModelArrayTransform[mesh.ParentBone.Index] * world;
                        BE_Basic3D.SpecularPower = 0.5f;
                        BE_Basic3D.SpecularColor = Vector3.One;
                        // With emissive and diffuse both set to one, the model renders bright
                        // white under the default lights.
                        BE_Basic3D.EmissiveColor = Vector3.One;
                        BE_Basic3D.DiffuseColor = Vector3.One;
                        BE_Basic3D.View = view;
                        BE_Basic3D.Projection = projection;

                    }
                    mesh.Draw();
                }
                // Draws the bounding shapes in debug mode

                if (ScreenManager.IsDebug)
                {
                    // These shapes are queued each frame and shown only while
                    // ScreenManager.IsDebug is true.
                    DebugShapeRenderer.AddBoundingBox(BB_Box, Color.Green);
                    DebugShapeRenderer.AddBoundingSphere(bS, Color.Orange);
                }
            }
        }
        public void DrawAlphaModel(ScreenManager ScreenManager, Matrix view, Matrix projection)
        {
            // Multiplying by the inverse view gives the halo the camera's rotation, which the view
            // then cancels, so the halo faces the camera. The translation is then replaced by the
            // particle's position.
            world = (Matrix.CreateRotationX(MathHelper.PiOver2)) * (Matrix.CreateScale(.15f))* Matrix.Invert(view);
            world.Translation = Matrix_Ball.Translation;

            modelToDraw = ScreenManager.Model_Particle_Stasis_Halo;
       

            ScreenManager.GraphicsDevice.BlendState = BlendState.AlphaBlend;
            ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            Matrix[] ModelArrayTransform = new Matrix[modelToDraw.Bones.Count];
            modelToDraw.CopyAbsoluteBoneTransformsTo(ModelArrayTransform);

            foreach (ModelMesh mesh in modelToDraw.Meshes)
            {
                foreach (BasicEffect BE_Basic3D in mesh.Effects)
                {
                    BE_Basic3D.EnableDefaultLighting();

                    BE_Basic3D.World = ModelArrayTransform[mesh.ParentBone.Index] * world;
                    // With AlphaBlend set, an alpha of 0.5 draws the halo at half opacity over
                    // what lies behind it.
                    BE_Basic3D.Alpha = 0.5f;
                    BE_Basic3D.EmissiveColor = Vector3.One*em;

                    BE_Basic3D.View = view;
                    BE_Basic3D.Projection = projection;
                }
                mesh.Draw();
            }
        }

        public override void Deactivate()
        {
            
            // Does the same as the base Deactivate.
            isAlive = false;
        }
    }
}
