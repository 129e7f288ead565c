/*
 * Draws a label tied to a point in the world. Each Update copies the tracked pillar's translation
 * into Position. Each Draw projects that point to the screen and draws a spinning marker there,
 * with title and body text offset from it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace GRID_XNA_INDIE
{
    public class OnScreenMessage
    {

        Vector2 TitlePosition;
        public Vector3 Position;

        float time;
        string Title;
        string BodyText;
        Vector3 screenPos = new Vector3();

        /// <summary>
        /// The Pillar constructor replaces this with the given pillar. The position constructors
        /// keep it and store the fixed point in its translation. Position stays at its default
        /// until the first Update copies it.
        /// </summary>
        Pillar Pillar = new Pillar();

        /// <summary>
        /// An empty title and body at a fixed point.
        /// </summary>
        public OnScreenMessage(Vector3 position) : this(position, "", "")
        {
        }

        public OnScreenMessage(Pillar pillar, string title, string bodyText)
        {
            Pillar = pillar;
            Title = title;
            BodyText = bodyText;
        }


        public OnScreenMessage(Vector3 position, string title, string bodyText)
        {
            Position = position;

            Pillar.Matrix_Pillar.Translation = Position;

            Title = title;
            BodyText = bodyText;
        }


        public virtual void UnloadContent()
        { }

        public virtual void Update(GameTime gameTime)
        {
            // Total game seconds are used directly as the rotation in radians for the marker
            // textures, so they turn at a steady rate.
            time = (float)gameTime.TotalGameTime.TotalSeconds;

            Position = Pillar.Matrix_Pillar.Translation;
        }


        public virtual void Draw(ScreenManager ScreenManager, Matrix view, Matrix projection)
        {
            // The world matrix is Identity because Position is already in world space; only X and
            // Y of the result are used.
            screenPos = ScreenManager.GraphicsDevice.Viewport.Project(
                                    Position,
                                    projection,
                                    view,
                                    Matrix.Identity);

            // The body line lands at title + (-125, 40), which is screenPos + (200, -169).
            TitlePosition = new Vector2(screenPos.X + 325, screenPos.Y - 209);

            ScreenManager.SpriteBatch.Begin();

            ScreenManager
                  .SpriteBatch.Draw(ScreenManager.Texture_OnScreenMsg_MesageBack, new Vector2(screenPos.X + 35, screenPos.Y-285), Color.White);
                             
            // The rotator turns forward with time, while the inner and outer reticules turn the
            // other way at 1.2x and 1.4x speed, each around its own centre.
            ScreenManager.SpriteBatch
                  .Draw(ScreenManager.Texture_OnScreenMsg_Rotator, new Rectangle((int)(screenPos.X), (int)(screenPos.Y), 100, 100), null, Color.White, 
                                time, new Vector2( 50,50), SpriteEffects.None, 0);

            ScreenManager.SpriteBatch
               .Draw(ScreenManager.Texture_Reticule_Inner, new Rectangle((int)(screenPos.X), (int)(screenPos.Y), 115, 115), null, Color.SkyBlue ,
               -time * 1.2f, new Vector2(ScreenManager.Texture_Reticule_Inner.Width / 2, ScreenManager.Texture_Reticule_Inner.Height / 2), SpriteEffects.None, 0);

            ScreenManager.SpriteBatch
               .Draw(ScreenManager.Texture_Reticule_Outter, new Rectangle((int)(screenPos.X), (int)(screenPos.Y), 65, 65), null, Color.SkyBlue,
               -time * 1.4f, new Vector2(ScreenManager.Texture_Reticule_Outter.Width / 2, ScreenManager.Texture_Reticule_Outter.Height / 2), SpriteEffects.None, 0);
           
            ScreenManager.SpriteBatch.DrawString(ScreenManager.SmallFont, Title, TitlePosition, Color.White);
            ScreenManager.SpriteBatch.DrawString(ScreenManager.TinyFont, BodyText, TitlePosition + new Vector2(-125,40), Color.White);
            ScreenManager.SpriteBatch.End();
        }

  
    }
}
