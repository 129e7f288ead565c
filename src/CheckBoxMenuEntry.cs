/*
 * A menu entry that draws its text plus a checked or unchecked box texture, chosen by the public
 * isChecked field, and runs its own fade of the selection highlight.
 */
using System;
using Microsoft.Xna.Framework;

namespace GRID_XNA_INDIE {
  internal class CheckBoxMenuEntry : MenuEntry {

    public bool isChecked = false;

    public CheckBoxMenuEntry(string text,bool ischecked)
      : base(text) {
      this.text = text;
      isChecked = ischecked;
    }

    public override void Update(MenuScreen screen, bool isSelected, GameTime gameTime) {
      // Multiplying elapsed seconds by 4 makes a full fade from 0 to 1 take a quarter second; at
      // 60 frames per second each step is about 0.067.
      float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

     

      if (isSelected)
        selectionFade = Math.Min(selectionFade + fadeSpeed, 1f);
      else
        selectionFade = Math.Max(selectionFade - fadeSpeed, 0f);
    }

    public override void Draw(MenuScreen screen, bool isSelected,GameTime gameTime) {
      base.Draw(screen, isSelected, gameTime);
      // The 24 by 24 box sits 175 pixels right of the entry position and is shifted up 12, so it
      // is centred vertically on position.Y.
      Rectangle rectangle = new Rectangle((int)position.X + 175, (int)position.Y - 12, 24, 24);
      if (isChecked)
        screen.ScreenManager.SpriteBatch.Draw(screen.ScreenManager.Texture_CheckBox_True, rectangle, color);
      else
        screen.ScreenManager.SpriteBatch.Draw(screen.ScreenManager.Texture_CheckBox_False, rectangle, color);
    }
  }
}
