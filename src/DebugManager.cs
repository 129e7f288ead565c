/*
 * Holds shared debug-drawing resources. The constructor registers the instance as a game service
 * and switches off both updating and drawing. LoadContent then creates a SpriteBatch, loads the
 * SpriteFont named by the constructor argument, and builds a 1x1 white texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace GRID_XNA_INDIE
{
    public class DebugManager : DrawableGameComponent
    {
        private string debugFont;

        public SpriteBatch SpriteBatch { get; private set; }
        public Texture2D WhiteTexture { get; private set; }
        public SpriteFont DebugFont { get; private set; }

        public DebugManager(Game game, string debugFont)
            : base(game)
        {
            // Registering under its own type lets other code fetch this instance from
            // Game.Services. Adding a second DebugManager to the same game throws, because that
            // service type is already present.
            game.Services.AddService(typeof(DebugManager), this);
            this.debugFont = debugFont;
            Enabled = false;
            Visible = false;
        }

        protected override void LoadContent()
        {
            // Instantiates the SpriteBatch
            SpriteBatch = new SpriteBatch(this.GraphicsDevice);

            // Loads the SpriteFont
            DebugFont = Game.Content.Load<SpriteFont>(debugFont);

            // Generates a simple texture containing just one white pixel
            WhiteTexture = new Texture2D(GraphicsDevice, 1, 1);
            Color[] textureData = { Color.White };
            WhiteTexture.SetData(textureData);

            // Let Game load content
            base.LoadContent();
        }
    }
}
