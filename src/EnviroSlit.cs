using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// A thin lit strip that sweeps across one face of the arena. Length is how far it travels
    /// before it starts over and height how far it reaches across the face: a "LeftWall" or
    /// "FrontWall" strip stands upright, a "Floor" strip lies across the floor; "FrontWall"
    /// travels along Z, the others along X.
    /// </summary>
    public class EnviroSlit
    {
        public Matrix Matrix_Pillar = Matrix.Identity;

        Model model;
        string orientation;
        Vector3 position;
        int length;
        int height;
        float travelled = 0;

        public EnviroSlit(string orientation, Vector3 position, int length, int height)
        {
            this.orientation = orientation;
            this.position = position;
            this.length = length;
            this.height = height;
        }

        public void LoadContent(ContentManager content)
        {
            model = content.Load<Model>("MiscPillars/EnviroSlit/Model_EnviroSlit");
        }

        /// <summary>
        /// Moves the strip one unit a second along its face.
        /// </summary>
        public void Update(GameTime gameTime, ScreenManager screenManager)
        {
            travelled = (travelled + (float)gameTime.ElapsedGameTime.TotalSeconds) % length;

            switch (orientation)
            {
                case ("Floor"):
                    Matrix_Pillar = Matrix.CreateScale(0.1f, 0.1f, height) *
                                    Matrix.CreateTranslation(position + new Vector3(travelled, 0, height / 2f));
                    break;
                case ("FrontWall"):
                    Matrix_Pillar = Matrix.CreateScale(0.1f, height, 0.1f) *
                                    Matrix.CreateTranslation(position + new Vector3(0, height / 2f, travelled));
                    break;
                default:
                    Matrix_Pillar = Matrix.CreateScale(0.1f, height, 0.1f) *
                                    Matrix.CreateTranslation(position + new Vector3(travelled, height / 2f, 0));
                    break;
            }
        }

        public void DrawPillarNORMALLY(ScreenManager ScreenManager, Matrix view, Matrix projection)
        {
            ScreenManager.GraphicsDevice.BlendState = BlendState.AlphaBlend;
            ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            Matrix[] transforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.EmissiveColor = Vector3.One;
                    effect.Alpha = 0.5f;
                    effect.World = transforms[mesh.ParentBone.Index] * Matrix_Pillar;
                    effect.View = view;
                    effect.Projection = projection;
                }
                mesh.Draw();
            }
        }
    }
}
