using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// The player's body: where its feet are, how fast it moves, and the shapes that touch
    /// pillars, triggers and laser walls. BaseGameplayScreen moves it, lands it and pushes it;
    /// forces applied in a frame are added to the velocity in ResolveForces, after landing has
    /// cleared the velocity, so a jump from the ground still lifts off.
    /// </summary>
    public class Player
    {
        /// <summary>
        /// Its translation is the point between the player's feet; the camera sits one unit
        /// above it.
        /// </summary>
        public Matrix Matrix_Player = Matrix.Identity;
        public Vector3 startingPoint;

        /// <summary>
        /// Cleared by the screen's first update, which puts the player at startingPoint.
        /// </summary>
        public bool firstRun = true;
        public bool isPlayerOnGround = false;

        /// <summary>
        /// Units per update.
        /// </summary>
        public Vector3 Vec3_Velocity = Vector3.Zero;
        Vector3 force = Vector3.Zero;

        /// <summary>
        /// Two units square around the feet and from 0.1 below them to 1.2 above. The floor
        /// pillars' landing boxes are given corner to corner the wrong way round, so they meet
        /// this box only while the feet stand within the pillar's one-unit cell; in Y the box
        /// reaches the landing band while standing, and leaves it after the first 0.2 of a jump.
        /// </summary>
        public BoundingBox BB_Player;
        public BoundingSphere BS_Player;
        public BoundingSphere BS_Player_Torso;

        static readonly Vector3 HalfWidth = new Vector3(1, 0, 1);

        /// <summary>
        /// A first-person body has no model of its own to load.
        /// </summary>
        public void LoadContent(ContentManager content)
        {
        }

        public void ApplyForce(Vector3 force)
        {
            this.force += force;
        }

        public void ResolveForces(GameTime gameTime)
        {
            Vec3_Velocity += force;
            force = Vector3.Zero;

            Matrix_Player.Translation += Vec3_Velocity;
        }

        /// <summary>
        /// Moves the shapes to where the player now stands.
        /// </summary>
        public void Update()
        {
            Vector3 feet = Matrix_Player.Translation;

            BB_Player = new BoundingBox(feet - HalfWidth - new Vector3(0, 0.1f, 0), feet + HalfWidth + new Vector3(0, 1.2f, 0));
            BS_Player = new BoundingSphere(feet + new Vector3(0, 0.55f, 0), 1);
            BS_Player_Torso = new BoundingSphere(feet + new Vector3(0, 0.5f, 0), 0.5f);
        }

        /// <summary>
        /// In first person nothing of the body is seen; the screen draws the gun.
        /// </summary>
        public void Draw()
        {
        }
    }
}
