/*
 * Represents a red pillar that carries its own list of child pillars. LoadContent and Update
 * handle the pillar itself through the base class and then pass the call on to each child, while
 * EBallHit_Activate passes only to the children.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace GRID_XNA_INDIE
{
    public class RedPillar : Pillar
    {
        /// <summary>
        /// Pillars in this list are loaded and updated together with this one, but DrawPillar draws
        /// only this pillar.
        /// </summary>
        public List<Pillar> List_ThisPillar_List = new List<Pillar>();

        bool Bool_Extend = false;

//Methods_________ ______________C_O_N_S_T_R_U_C_T_O_R_S

        public RedPillar(Model modelToAdd, string orientation, Vector3 position)
        {
            model = modelToAdd;
            Orientation = orientation;
            // RequestedPosition and OriginialPosition start out equal.
            RequestedPosition = position;
            OriginialPosition = position;
            ColourOfPillar = "Red";
        }

        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);
            foreach (Pillar pillar in List_ThisPillar_List)
            {
                pillar.LoadContent(content);
            }
        }

        public override void Update(GameTime gameTime, ScreenManager screenManager)
        {
            base.Update(gameTime, screenManager);
            foreach (Pillar pillar in List_ThisPillar_List)
            {
                pillar.Update(gameTime, screenManager);
            }
        }

        public override void DrawPillar(ScreenManager ScreenManager, Matrix view, Matrix projection, string effectTechniqueName)
        {
            base.DrawPillar(ScreenManager, view, projection, effectTechniqueName);
        }

        /// <summary>
        /// The base version is not called, so a hit reaches only the children; with an empty list
        /// it does nothing.
        /// </summary>
        public override void EBallHit_Activate()
        {
            foreach (Pillar pillar in List_ThisPillar_List)
            {
                pillar.EBallHit_Activate();
            }
        }
    }
}
