using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// A thin lit strip that sweeps across one face of the arena, drawn as a plain pillar. Length
    /// is how far it travels before it starts over and height how far it reaches across the face:
    /// a "LeftWall" or "FrontWall" strip stands upright, a "Floor" strip lies across the floor;
    /// "FrontWall" travels along Z, the others along X. It takes no part in collisions.
    /// </summary>
    public class EnviroSlit : Pillar
    {
        int length;
        int height;
        float travelled = 0;

        public EnviroSlit(string orientation, Vector3 position, int length, int height)
        {
            Orientation = orientation;
            OriginialPosition = position;
            this.length = length;
            this.height = height;
        }

        public override void LoadContent(ContentManager content)
        {
            model = content.Load<Model>("MiscPillars/EnviroSlit/Model_EnviroSlit");
        }

        /// <summary>
        /// Moves the strip one unit a second along its face.
        /// </summary>
        public override void Update(GameTime gameTime, ScreenManager screenManager)
        {
            travelled = (travelled + (float)gameTime.ElapsedGameTime.TotalSeconds) % length;

            switch (Orientation)
            {
                case ("Floor"):
                    Matrix_Pillar = Matrix.CreateScale(0.1f, 0.1f, height) *
                                    Matrix.CreateTranslation(OriginialPosition + new Vector3(travelled, 0, height / 2f));
                    break;
                case ("FrontWall"):
                    Matrix_Pillar = Matrix.CreateScale(0.1f, height, 0.1f) *
                                    Matrix.CreateTranslation(OriginialPosition + new Vector3(0, height / 2f, travelled));
                    break;
                default:
                    Matrix_Pillar = Matrix.CreateScale(0.1f, height, 0.1f) *
                                    Matrix.CreateTranslation(OriginialPosition + new Vector3(travelled, height / 2f, 0));
                    break;
            }
        }
    }
}
