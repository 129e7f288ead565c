/*
 * Drives a pillar that rises when hit by an electric ball and sinks back home once contact ends.
 * EBallHit_Activate sets a target four units along MovementAxis from home. Each Update first lets
 * the base class move toward that target, then adjusts the target and the smoothing value for the
 * next frame. After timeTillRetract frames without contact, the target becomes home again. While
 * isBlueInContact holds, it runs a PillarHitAnim that DrawAlpha renders.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
//Reference Directives
using System;


namespace GRID_XNA_INDIE
{
    public class BluePillar : Pillar
    {
        /// <summary>
        /// Built in the constructor, so DrawAlpha never sees it unset. It is replaced every 50
        /// frames of contact.
        /// </summary>
        PillarHitAnim pha;
        /// <summary>
        /// Counts contact frames and is never reset, so the animation is rebuilt each time the
        /// count reaches a multiple of 50, for example at 50 and 100.
        /// </summary>
        int count = 0;
        public BluePillar(Model modelToAdd, string orientation, Vector3 position)
        {
            this.model = modelToAdd;
            this.Orientation = orientation;
            this.RequestedPosition = position;
            this.OriginialPosition = position;
            // "Blue" is one of the five colours that base.Update actually moves.
            this.ColourOfPillar = "Blue";
            this.pha = new PillarHitAnim(this, 0);
        }

        public override void LoadContent(ContentManager content)
        {
                base.LoadContent(content);
        }

        public override void Update(GameTime gameTime, ScreenManager screenManager)
        {
            // The base call runs first, so it uses the respTme left from the previous frame; the
            // values set below take effect next frame.
            base.Update(gameTime, screenManager);
            this.respTme = 8;

            this.counter++;
            
            if (this.isBlueInContact == false)
            {
                // With the default 300, retraction starts on the 301st frame without contact.
                if (this.counter > this.timeTillRetract)
                {
                    this.RequestedPosition = this.OriginialPosition;
                    // The smoothing value is 80 while far from home and drops back to 8 once Y is
                    // within 1 unit.
                    this.respTme = 80;
                    
                    // Once within 0.001 of home, the pillar snaps home and leaves the update
                    // list.
                    if (Vector3.Distance(Matrix_Pillar.Translation, OriginialPosition) < 0.001f)
                    {
                        this.Matrix_Pillar.Translation = this.OriginialPosition;
                        this.removeFromUpdate = true;
                        this.counter = 0;
                    }
                    else if (Math.Abs(Matrix_Pillar.Translation.Y - OriginialPosition.Y) < 1)
                    {
                        this.respTme = 8;
                    }
                }
            }
            else
            {
            // The retract delay counts frames without contact only.
            this.counter = 0;
            count++;
            if(count % 50 ==0)
                pha = new PillarHitAnim(this, 0);
            pha.Update(gameTime, screenManager);
            }
        }

        public override void DrawPillar(ScreenManager ScreenManager, Matrix view,
            Matrix projection, String effectTechniqueName)
        {
            base.DrawPillar(ScreenManager, view, projection, effectTechniqueName);
            
        }
        /// <summary>
        /// Draws the current hit animation; it is separate from DrawPillar.
        /// </summary>
        public void DrawAlpha(ScreenManager ScreenManager, Matrix view, Matrix projection)
        {
            pha.DrawBallNORMALLY(ScreenManager, view, projection);
        }
        public override void EBallHit_Activate()
        {
            base.EBallHit_Activate();
            this.respTme = 8;
            this.updatePillar = true;
            this.counter = 0;
            // The target is absolute rather than added, so repeated hits don't stack. For a Floor
            // pillar, an axis of (0,1,0) gives home + (0,4,0).
            this.RequestedPosition = OriginialPosition + MovementAxis * 4;
        }
    }
}
