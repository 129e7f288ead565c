/*
 * A floor block that moves out along its MovementAxis when activated and, once counter passes
 * timeTillRetract, returns to where it was built and takes itself out of updating.
 * PlayerHit_Activate starts the cycle by setting RequestedPosition and updatePillar and zeroing
 * counter. Update counts frames, then switches RequestedPosition back to OriginialPosition. The
 * motion toward RequestedPosition is not coded here; this class only sets the target and respTme.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace GRID_XNA_INDIE
{
    public class GreenPillar : Pillar
    {
        /// <summary>
        /// Both RequestedPosition and OriginialPosition start at the build position, so a new
        /// pillar has no pending move until it is activated.
        /// </summary>
        public GreenPillar(Model modelToAdd, string orientation, Vector3 position)
        {
            model = modelToAdd;
            Orientation = orientation;

            RequestedPosition = position;
            OriginialPosition = position;
            ColourOfPillar = "Green";
        }

        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);
        }

        public override void Update(GameTime gameTime, ScreenManager screenManager)
        {
            base.Update(gameTime, screenManager);

            // respTme is set back to 8 every frame, so the 80 below holds only on frames where the
            // block is returning and is still at least one unit away in Y.
            respTme = 8;
            counter++;
            if (counter > timeTillRetract)
            {
                RequestedPosition = OriginialPosition;
                respTme = 80;

                // Snaps home and drops out of the update loop once it is within 0.001 of its
                // original position.
                if (Vector3.Distance(Matrix_Pillar.Translation, OriginialPosition) < 0.001f)
                {
                    Matrix_Pillar.Translation = OriginialPosition;
                    removeFromUpdate = true;
                    counter = 0;
                }
                else if (Math.Abs(Matrix_Pillar.Translation.Y - OriginialPosition.Y) < 1.0f)
                {
                    respTme = 8;
                }
            }
        }

        public override void DrawPillar(ScreenManager ScreenManager, Matrix view, Matrix projection, String effectTechniqueName)
        {
            base.DrawPillar(ScreenManager, view, projection, effectTechniqueName);
        }

        /// <summary>
        /// Calls the base EBallHit_Activate, then zeroes counter so each new hit restarts the
        /// retract countdown. The target is measured from OriginialPosition, so repeated hits keep
        /// it two axis lengths out instead of pushing it further.
        /// </summary>
        public void PlayerHit_Activate()
        {
            base.EBallHit_Activate();

            respTme = 8;
            updatePillar = true;
            counter = 0;
            RequestedPosition = OriginialPosition + MovementAxis * 2;
        }
    }
}
