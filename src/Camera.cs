/*
 * Keeps a first-person camera's position and yaw and pitch angles, and turns them each frame into
 * world, view and projection matrices. Update reads the right gamepad stick to turn the camera,
 * rebuilds the world matrix and inverts it for the view. The Move methods step along that world
 * matrix's axes, so they follow the orientation set by the latest Update. The first Update also
 * records the angles that ResetCamera later restores.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GRID_XNA_INDIE
{
    public class Camera
    {
        #region properties

        private float yaw;
        private float pitch;
        private Vector3 position;
        private float speed;
        private Matrix viewMatrix;
        private Matrix projectionMatrix;
        private Matrix worldMatrix;
        private BaseGameplayScreen game;

        public Vector3 Position
        {
            get { return position; }
            set { position = value; }
        }

        public float Yaw
        {
            get { return yaw; }
            // Wrapping keeps yaw within [-π, π], so continuous turning never makes the value grow
            // without bound.
            set { yaw = MathHelper.WrapAngle(value); }
        }

        public float Pitch
        {
            get { return pitch; }
            // Clamped to ±π/2 so the camera cannot flip over past straight up or straight down.
            set { pitch = MathHelper.Clamp(value, -MathHelper.PiOver2, MathHelper.PiOver2); }
        }

        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        public Matrix ViewMatrix
        {
            get { return viewMatrix; }
            set { viewMatrix = value; }
        }

        public Matrix ProjectionMatrix
        {
            get { return projectionMatrix; }
            set { projectionMatrix = value; }
        }

        public Matrix WorldMatrix
        {
            get { return worldMatrix; }
            set { worldMatrix = value; }
        }

        public BaseGameplayScreen Game
        {
            get { return game; }
            private set { game = value; }
        }

        float OriginalYaw = 0f;
        float OriginalPitch = 0f;
        bool isFirstRun = true;
        #endregion
        float currentPitch = 0f;
        float currentYaw = 0f;

        public Camera(Vector3 position, float speed)
        {
            Position = position;
            Speed = speed;
            // 45-degree vertical field of view at a fixed 4:3 aspect, showing everything from 0.1
            // to 1000 units away.
            ProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, 4f / 3f, 0.1f, 1000f);

            Mouse.SetPosition(200, 200);
            // Goes through the wrapping setter, so the camera starts at yaw -π/2.
            Yaw -= MathHelper.PiOver2;
        }

        public void ResetCamera()
        {
            // Tilts 0.5 radians below the first-frame pitch; the Pitch setter clamps, so an
            // original pitch of -1.3 gives -π/2 rather than -1.8.
            Pitch = OriginalPitch-.5f;
            Yaw = OriginalYaw;
        }

        public void MoveForward(float dt)
        {
            // Until the first Update the world matrix is the all-zero struct default, so Forward
            // is zero and this call does not move the camera.
            Position += WorldMatrix.Forward * (dt * Speed);
        }

        public void MoveRight(float dt)
        {
            Position += WorldMatrix.Right * (dt * Speed);
        }

        public void MoveUp(float dt)
        {
            // Moves straight along world Y, ignoring both pitch and yaw.
            Position += new Vector3(0, dt * Speed, 0);
        }

        public void Update(ScreenManager scrnMngr, float dt, KeyboardState ks, MouseState ms, GamePadState gamePadState)
        {
            // Turn amount is stick deflection times profile sensitivity times elapsed seconds,
            // divided by 1.3; pushing the stick right lowers yaw.
            Yaw = Yaw + (-gamePadState.ThumbSticks.Right.X * scrnMngr.Profile.Sensitivity * dt / 1.3f);
            Pitch = Pitch + (gamePadState.ThumbSticks.Right.Y * scrnMngr.Profile.isInverted * scrnMngr.Profile.Sensitivity * dt/1.3f);
            Mouse.SetPosition(200, 200);

            currentPitch = Pitch;
            currentYaw = Yaw;

            // Pitch about X is applied before yaw about Y, then the translation; the view matrix
            // is the inverse of this camera-to-world transform.
            worldMatrix = Matrix.CreateFromAxisAngle(Vector3.Right, currentPitch) * Matrix.CreateFromAxisAngle(Vector3.Up, currentYaw);
            worldMatrix *= Matrix.CreateTranslation(Position);
            viewMatrix = Matrix.Invert(worldMatrix);

            // Captures the angles from the first frame only; ResetCamera returns to these values.
            if (isFirstRun)
            {
                OriginalPitch = Pitch;
                OriginalYaw = Yaw;
                isFirstRun = false;
            }
        }
    }
}
