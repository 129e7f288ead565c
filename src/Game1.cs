using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// The game: a graphics device, the screen manager holding every screen, and the debug
    /// manager. It opens on the company splash, which leads to the title splash and the
    /// press-start screen.
    /// </summary>
    public class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        public Game1()
        {
            Content.RootDirectory = "Content";

            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            Components.Add(new DebugManager(this, "Fonts/TinyFont"));

            screenManager.AddScreen(new CompanySplashScreen(), null);
        }

        public ScreenManager ScreenManager
        {
            get { return screenManager; }
        }

        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);

            // The real drawing happens inside the screen manager component.
            base.Draw(gameTime);
        }
    }
}
