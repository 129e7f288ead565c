/*
 * Draws an electric-ball particle as two layered models placed by the inherited Matrix_Ball: a
 * half-transparent halo first, then a smaller core, both only while isAlive is true. Construction
 * tags the particle as ParticleType.Eball, and Update and UnloadContent only call the Particle
 * versions. Deactivate just clears isAlive, which stops both models from drawing on later calls to
 * DrawPillar.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GRID_XNA_INDIE
{
    public class ElectricBall_Final : Particle
    {
        public ElectricBall_Final(Vector3 position, Vector3 direction)
            : base(position, direction)
        {
            // The base constructor runs first, so this assignment is the particleType value the
            // object ends up with.
            particleType = ParticleType.Eball;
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

            // Both models are skipped once isAlive is false, but the base drawing above still runs
            // on every call.
            if (isAlive == true)
            {
                // The halo is drawn before the core, and DrawAlphaModel sets the same blend and
                // depth states that are set again below.
                DrawAlphaModel(ScreenManager, view, projection);
                
                // XNA multiplies row vectors, so the 0.05 scale is applied in model space before
                // Matrix_Ball places the ball. The halo uses 0.15, three times this factor.
                Matrix matScale = Matrix.CreateScale(.05f) *
                                Matrix_Ball;

                // This overwrites the inherited model field on every draw, so model refers to the
                // core mesh after this call.
                model = ScreenManager.Model_Particle_Eball;

                //sets the render states... 

                ScreenManager.GraphicsDevice.BlendState = BlendState.AlphaBlend;
                ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

                // The absolute bone transforms place each mesh within the model before the scale
                // and the ball matrix are applied.
                Matrix[] transforms = new Matrix[model.Bones.Count];
                model.CopyAbsoluteBoneTransformsTo(transforms);

                foreach (ModelMesh mesh in model.Meshes)
                {
                    // The foreach casts each effect to BasicEffect, so a mesh with any other
                    // effect type throws InvalidCastException here.
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        effect.EnableDefaultLighting();

                        effect.World = transforms[mesh.ParentBone.Index] * matScale;
                        effect.SpecularPower = 1.0f;
                        // White emissive and diffuse colours make the core render at full
                        // brightness whatever the default lights give.
                        effect.EmissiveColor = Vector3.One;
                        effect.DiffuseColor = Vector3.One;

                        effect.View = view;
                        effect.Projection = projection;
                    }
                    mesh.Draw();
                }

                // The bounding box and sphere are queued with DebugShapeRenderer only when debug
                // mode is on.
                if(ScreenManager.IsDebug)
                {
                    DebugShapeRenderer.AddBoundingBox(BB_Box, Color.Green);
                    DebugShapeRenderer.AddBoundingSphere(bS, Color.Blue);
                }
            }
        }

        public void DrawAlphaModel(ScreenManager ScreenManager, Matrix view, Matrix projection)
        {
            // A quarter turn about Z is applied before the 0.15 scale, turning the halo mesh
            // relative to the core.
            Matrix matScale = Matrix.CreateRotationZ(MathHelper.PiOver2) * Matrix.CreateScale(.15f) *
                            Matrix_Ball;

            Model Model_Particle_Eball_Halo = ScreenManager.Model_Particle_Eball_Halo;

            //sets the render states... 

            ScreenManager.GraphicsDevice.BlendState = BlendState.AlphaBlend;
            ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            Matrix[] transforms = new Matrix[Model_Particle_Eball_Halo.Bones.Count];
            Model_Particle_Eball_Halo.CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh mesh in Model_Particle_Eball_Halo.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();

                    effect.World = transforms[mesh.ParentBone.Index] * matScale;
                    // Half alpha, together with the AlphaBlend state set above, lets what lies
                    // behind show through the halo.
                    effect.Alpha = 0.5f;

                    effect.EmissiveColor = Vector3.One * 0.75f;

                    effect.View = view;
                    effect.Projection = projection;
                }
                mesh.Draw();
            }
        }


        public override void Deactivate()
        {
            // Clearing isAlive is all this override does. DrawPillar checks the flag before
            // drawing either model.
            isAlive = false;
        }
    }
}
