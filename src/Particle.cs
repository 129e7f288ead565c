/*
 * Describes a projectile whose position lives in the translation of Matrix_Ball and whose heading
 * is a normalized direction. Each Update moves it and rebuilds its collision sphere and box.
 * Subclasses set particleType and override the empty DrawPillar.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// Particle Class
    /// </summary>
    public class Particle
    {
        public string ColourOfPillar;
        public string Orientation;

        public BoundingBox BB_Box;
        public Matrix Matrix_BB;

        public Model model;
        public Matrix Matrix_Ball;

        public Vector3 Direction;
        public bool isAlive = true;
        public BoundingSphere bS;

        public BoundingSphere bS_FieldOfEffect;

        public Vector3 RequestedPosition = Vector3.Zero;
        public ParticleType particleType;

        public enum ParticleType
        {
            Eball,
            Stasis,
            Singularity,
        }
        public Particle(Vector3 position, Vector3 direction)
        {   
            RequestedPosition = position;
            Matrix_Ball = Matrix.Identity;
            Direction = direction;
            // Normalizing keeps the step length the same whatever the length of the passed vector.
            // A zero vector gives NaN components.
            Direction.Normalize();

            Matrix_Ball.Translation = position;
            bS = new BoundingSphere();
        }
        public virtual void UnloadContent()
        {

        }
        public virtual void Update(GameTime gameTime)
        {
            // Moves half a unit per call, with no use of elapsed time, so speed depends on how
            // often Update runs.
            Matrix_Ball.Translation += Direction / 2;
            bS = new BoundingSphere(Matrix_Ball.Translation, 0.05f);
            // The sphere has radius 0.05, so the box is its enclosing cube, 0.1 units per side.
            BB_Box = BoundingBox.CreateFromSphere(bS);
        }
        public virtual void DrawPillar(ScreenManager ScreenManager, Matrix view, Matrix projection, string effectTechniqueName)
        {
        }
        public virtual void Deactivate()
        {
            isAlive = false;
        }
    }
}
