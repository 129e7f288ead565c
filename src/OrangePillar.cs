/*
 * Drives an orange pillar that, after an optional start delay, repeatedly moves between its
 * original position and a point Int_Extention units along MovementAxis. It holds each end for a
 * time set by Int_StayTime. Update only sets RequestedPosition and respTme, and the base
 * Pillar.Update is called only once the pillar has started. The inherited counter first times the
 * start delay and then each hold.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GRID_XNA_INDIE;
namespace GRID_XNA_INDIE
{
    public class OrangePillar : Pillar
    {
        /// <summary>
        /// This is the hold length in steps of 20 updates, because the pillar flips once counter
        /// exceeds Int_StayTime * 20. A value of 4 flips on the 81st update after each reset.
        /// </summary>
        public float Int_StayTime = 4;
        public float Int_Extention = 4;
        public float resp;
        public int WaitToStartTime = 0;
        Boolean canStart = false;
        Boolean Bool_Extend = false;

        public OrangePillar(Model modelToAdd, string orientation, Vector3 position, float stayTime, float extention, float responseTime)
        {
            model = modelToAdd;
            Orientation = orientation;
            RequestedPosition = position;
            OriginialPosition = position;
            ColourOfPillar = "Orange";
            Int_StayTime = stayTime;
            Int_Extention = extention;
            resp = responseTime;
            originalResp = responseTime;
        }

        /// <summary>
        /// Same as the first constructor, but also sets WaitToStartTime, the counter value at which
        /// movement begins. The first constructor leaves it at 0.
        /// </summary>
        public OrangePillar(Model modelToAdd, string orientation, Vector3 position, float stayTime, float extention, float responseTime, int waitToStartTime)
        {
            model = modelToAdd;
            Orientation = orientation;
            RequestedPosition = position;
            OriginialPosition = position;
            ColourOfPillar = "Orange";
            Int_StayTime = stayTime;
            Int_Extention = extention;
            resp = responseTime;
            originalResp = responseTime;
            WaitToStartTime = waitToStartTime;
        }

        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);
        }
        public override void Update(GameTime gameTime, ScreenManager screenManager)
        {
            // The counter is not reset when the pillar starts, so the first hold includes the
            // wait. With WaitToStartTime 30 and Int_StayTime 4, the first flip comes when counter
            // reaches 81, about 50 updates after starting.
            if (counter == WaitToStartTime)
            {
                canStart = true;
            }
            counter++;
            if (canStart)
            {
                // resp is copied into the inherited respTme on every update once the pillar has
                // started.
                respTme = resp;

                if (counter > Int_StayTime * 20)
                {
                    Bool_Extend = !Bool_Extend;
                    counter = 0;
                }


                // Bool_Extend picks the target only; the base update moves the pillar toward
                // RequestedPosition.
                if (Bool_Extend)
                {
                    RequestedPosition = OriginialPosition + (MovementAxis * Int_Extention);
                }
                else
                {
                    RequestedPosition = OriginialPosition;
                }

                base.Update(gameTime, screenManager);
            }
        }

        public override void DrawPillar(ScreenManager ScreenManager, Matrix view, Matrix projection, string effectTechniqueName)
        {
            base.DrawPillar(ScreenManager, view, projection, effectTechniqueName);
        }
        /// <summary>
        /// Empty override, so an EBall hit has no effect on this pillar.
        /// </summary>
        public override void EBallHit_Activate()
        {

        }
    }
}
