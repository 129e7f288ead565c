/*
 * A menu screen with one back entry that closes it, which draws its text field at a fixed position
 * over the base menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GRID_XNA_INDIE
{
    class GraphicsInfoMenuScreen : MenuScreen
    {
        string text = "";
        Vector2 textPosition = new Vector2(100, 50);

        public GraphicsInfoMenuScreen() : base("")
        {
            MenuEntry back = new MenuEntry("");
            back.Selected += OnCancel;
            MenuEntries.Add(back);
        }

        public override void LoadContent()
        {
            base.LoadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            ScreenManager.SpriteBatch.Begin();
            // Scaling the colour by TransitionAlpha fades the text along with the screen; it gets
            // its own Begin/End after the base menu has drawn.
            ScreenManager.SpriteBatch.DrawString(ScreenManager.SmallFont, text, textPosition, Color.Black * TransitionAlpha);
            ScreenManager.SpriteBatch.End();
        }

    }
}
