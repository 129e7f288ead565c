/*
 * A white block that moves four units along its MovementAxis when EBallHit_Activate is called.
 * Once counter passes timeTillRetract, it heads back to where it was built and drops out of
 * updating. Unlike the green block, it starts returning only while the screen manager's sceneState
 * is Normal.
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
    public class WhitePillar : Pillar
    {
        /// <summary>
        /// The rest and target positions both start at the build position, so nothing moves until
        /// the block is hit.
        /// </summary>
        public WhitePillar(Model modelToAdd, string orientation, Vector3 position)
        {
            model = modelToAdd;
            Orientation = orientation;

            RequestedPosition = position;
            OriginialPosition = position;
            ColourOfPillar = "White";
        }

        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);
        }

        public override void Update(GameTime gameTime, ScreenManager screenManager)
        {
            base.Update(gameTime, screenManager);

            // respTme goes back to 8 every frame; it is 80 only while the block is returning and
            // more than one unit away in Y.
            respTme = 8;
            counter++;
            if (counter > timeTillRetract)
            {
                // In any other scene state counter keeps rising and the block stays extended. It
                // starts back on the first Normal frame after the countdown.
                if (screenManager.sceneState == ScreenManager.SceneState.Normal)
                {
                    RequestedPosition = OriginialPosition;
                    respTme = 80;

                    // Once within 0.001 of its rest position the block snaps exactly home and
                    // leaves the update loop.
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
        }

        public override void DrawPillar(ScreenManager ScreenManager, Matrix view, Matrix projection, String effectTechniqueName)
        {
            base.DrawPillar(ScreenManager, view, projection, effectTechniqueName);
        }

        /// <summary>
        /// Zeroing counter restarts the countdown on every hit. The target is measured from
        /// OriginialPosition, so repeated hits keep the block four axis lengths out rather than
        /// pushing it further.
        /// </summary>
        public override void EBallHit_Activate()
        {
            base.EBallHit_Activate();

            respTme = 8;
            updatePillar = true;
            counter = 0;
            RequestedPosition = OriginialPosition + MovementAxis * 4;
        }
    }
}
