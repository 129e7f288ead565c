using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// A cube drifting past a level's arena along +X while it spins, like the menu's
    /// OpeningCube. Counter sets its drift speed and spin rate; ResetCube sends it back to where
    /// it started.
    /// </summary>
    public class FloatingCube
    {
        public Matrix Matrix_Cube;
        public Model Model_Cube;

        Vector3 StartPosition;
        Vector3 position;

        int Counter;

        public FloatingCube(Vector3 startPos, Model model, int counter)
        {
            Model_Cube = model;
            StartPosition = startPos;
            position = startPos;
            Counter = counter;
            Matrix_Cube = Matrix.CreateTranslation(startPos);
        }

        public void UpdateCube(GameTime gameTime)
        {
            float timer = (float)gameTime.TotalGameTime.TotalSeconds;

            // Per update, like OpeningCube: counter 0 drifts 0.01 units a frame, counter 24
            // 0.034.
            position.X += 0.01f + Counter / 1000f;

            Matrix_Cube = Matrix.CreateScale(0.5f) *
                          Matrix.CreateRotationY(timer * (Counter + 1) / 15) *
                          Matrix.CreateRotationZ(timer / 5) *
                          Matrix.CreateTranslation(position);
        }

        public void ResetCube()
        {
            position = StartPosition;
            Matrix_Cube.Translation = position;
        }
    }
}
