/*
 * A particle that starts at a radius of .01 and draws as a core model scaled by that radius plus a
 * camera-facing translucent halo. Update recomputes the radius through Smooth.SmoothFloat with .15
 * and 8, and rebuilds the collision sphere from it. DrawPillar draws the halo and then the core,
 * but only while isAlive is set. Deactivate clears that flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GRID_XNA_INDIE {
  public class Singularity : Particle {
    float radius = .01f;
    public Singularity(Vector3 position, Vector3 direction)
      : base(position, direction) {
      particleType = ParticleType.Singularity;
    }
    public override void UnloadContent() {
      base.UnloadContent();
    }
    public override void Update(GameTime gameTime) {
      base.Update(gameTime);
      radius = Smooth.SmoothFloat(radius, .15f, 8);
      // The sphere radius is scaled so that a radius of .15 maps to 5: at the starting .01 it is
      // about 0.33, and at .15 it is 5.
      bS = new BoundingSphere(Matrix_Ball.Translation, radius * 5 / .15f); 
    }
    public override void DrawPillar(ScreenManager ScreenManager, Matrix view ,Matrix projection, string effectTechniqueName) {

      base.DrawPillar(ScreenManager,view,projection, effectTechniqueName);

      if (isAlive) {

        DrawAlphaModel(ScreenManager, view, projection);

        // The scale is applied before Matrix_Ball, so the core is sized about its own origin and
        // then placed by the ball's transform.
        Matrix matrix = Matrix.CreateScale(radius) * Matrix_Ball;
        model = ScreenManager.Model_Particle_Singularity;

        ScreenManager.GraphicsDevice.BlendState = BlendState.AlphaBlend;
        ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
        // Absolute bone transforms place each mesh by its parent bone before the world matrix is
        // applied.
        Matrix[] transforms = new Matrix[model.Bones.Count];
        model.CopyAbsoluteBoneTransformsTo(transforms);
        foreach (ModelMesh mesh in model.Meshes) {
          foreach (BasicEffect effect in mesh.Effects) {
            effect.EnableDefaultLighting();
            effect.World = transforms[mesh.ParentBone.Index] * matrix;
            effect.DiffuseColor = Vector3.One;
            effect.View = view;
            effect.Projection = projection;
          }
          mesh.Draw();
        }
        if (ScreenManager.IsDebug) {
          DebugShapeRenderer.AddBoundingBox(BB_Box, Color.Green);
          DebugShapeRenderer.AddBoundingSphere(bS, Color.Violet);
          DebugShapeRenderer.AddBoundingSphere(bS_FieldOfEffect, Color.Violet);
        }
      }
    }

    public void DrawAlphaModel(ScreenManager ScreenManager, Matrix view, Matrix projection) {
      // Multiplying by the inverse view gives the halo the camera's rotation, which the view then
      // cancels, so the halo faces the camera; the translation is replaced by the ball's.
      Matrix matrix = Matrix.CreateRotationX(MathHelper.PiOver2) * Matrix.CreateScale(.22f) * Matrix.Invert(view);
      matrix.Translation = Matrix_Ball.Translation;
      Model model = ScreenManager.Model_Particle_Singularity_Halo;
      ScreenManager.GraphicsDevice.BlendState = BlendState.AlphaBlend;
      ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
      Matrix[] transforms = new Matrix[model.Bones.Count];
      model.CopyAbsoluteBoneTransformsTo(transforms);
      foreach (ModelMesh mesh in model.Meshes) {
        foreach (BasicEffect effect in mesh.Effects) {
          effect.EnableDefaultLighting();
          effect.World = transforms[mesh.ParentBone.Index] * matrix;
          // The halo is drawn half transparent, with a constant half-strength emissive term added
          // to its lighting.
          effect.Alpha = .5f;
          effect.EmissiveColor = Vector3.One * .5f;
          effect.View = view;
          effect.Projection = projection;
        }
        mesh.Draw();
      }
    }

    /// <summary>
    /// Only clears isAlive, which stops DrawPillar from drawing the halo, the core and the debug
    /// shapes; the base call in DrawPillar still runs.
    /// </summary>
    public override void Deactivate() {
      isAlive = false;
    }
  }
}
