/*
 * A level-select menu entry that also draws the level's name and recorded time to the left of its
 * position. This text fades in while the entry is selected and out otherwise. Levels not yet open
 * to play show dash placeholders in gray instead of the name and time, and unlocked levels use
 * black text.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace GRID_XNA_INDIE
{
	public class LevelMenuEntry : MenuEntry
	{	
		TimeSpan timeSpan ;
		Color textColor ;
		Vector2 Vec2_Level_Title = new Vector2(200,200);
		int levelIndex = 0;
		float textAlpha = 0f;
        public LevelMenuEntry(string text,int levelInd)
            : base(text)
        {
            this.text = text;
			levelIndex = levelInd;
			// The time is read once when the entry is built, so later changes in LevelStats show
			// only in a newly built entry.
			timeSpan = TimeSpan.FromMilliseconds(LevelStats.LevelValues[levelInd].Double_LevelTimeInMilliSeconds);
        }
		
        public override void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
			base.Update(screen,isSelected,gameTime);
        }
		
		public override void Draw(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
			base.Draw(screen,isSelected,gameTime);
			
			// This uses the IsSelected property, not the parameter. SmoothFloat eases textAlpha
			// toward 1 or 0 at rate 4 on each draw.
			if(IsSelected)textAlpha = Smooth.SmoothFloat(textAlpha,1f,4f);
			else textAlpha = Smooth.SmoothFloat(textAlpha,0f,4f);
			
            // The colour is scaled by both fades, so the text also vanishes during screen
            // transitions.
            textColor = Color.Gray * textAlpha * screen.TransitionAlpha;
			
			string title =  "-------";
			string time =  "--:--:--";
			if(LevelStats.LevelValues[levelIndex].Bool_OpenToPlay)
			{
				textColor = Color.Black * textAlpha * screen.TransitionAlpha;
				
				title =  LevelStats.LevelValues[levelIndex].String_Level_Name;
				time =  screen.ScreenManager.ProcessTimeSpan(timeSpan);
			}
            

            // Both strings are right-aligned so that each ends 40 px left of Position. The title
            // sits 25 px above Position; the time sits 30 px up, then 25 px back down, so 5 px
            // above Position.
            Vec2_Level_Title = Position - new Vector2(screen.ScreenManager.SmallFont.MeasureString(title).X + 40, 25);
            screen.ScreenManager.SpriteBatch.DrawString(screen.ScreenManager.SmallFont, 		title,		Vec2_Level_Title, 			textColor);
             Vec2_Level_Title = Position - new Vector2(screen.ScreenManager.SmallFont.MeasureString(time).X + 40, 30);
			screen.ScreenManager.SpriteBatch.DrawString(screen.ScreenManager.SmallFont, time,Vec2_Level_Title + new Vector2(0,25), textColor);
		}
	}
}
