/*
 * A menu entry holding a float Value kept within Min and Max, moved by ChangeAmount with left and
 * right. It is drawn as a filled bar inside a border, with the value appended to its label. Update
 * and Draw each come in a MenuScreen and a GameScreen overload. The two Update overloads have the
 * same logic; the Draw overloads differ only in bar size and offset. Input is edge-triggered: a
 * key press, or the left thumbstick crossing ±0.5, changes the value once.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace GRID_XNA_INDIE
{
    class SliderMenuEntry:MenuEntry
    {
		/// <summary>
		/// Cast to PlayerIndex when polling the gamepad; the default of 0 reads PlayerIndex.One.
		/// </summary>
		public int playerIndex;
		private KeyboardState keyboardState = new KeyboardState();
		private GamePadState gamePadState = new GamePadState();
		/// <summary>
		/// Starts as a default state with centred sticks, so a stick already pushed past 0.5 on the
		/// first frame counts as a crossing.
		/// </summary>
		private GamePadState previousGamePadState;
		public bool isChecked = false;
		private string placeHolderText = "";
		
        public float Max = 10f;
        public float Min = 0f;
        public float Value = 5f;
        public float ChangeAmount = 1f;
		
		private KeyboardState previousKeyboardState = new KeyboardState();
		/// <summary>
		/// The int arguments become float fields. Note the order: max comes before min.
		/// </summary>
		public SliderMenuEntry(string text,int max,int min,int val,int changeAmount)
            : base(text)
        {
            this.text = text;
			placeHolderText = text;
            Max = max;
            Min = min;
            Value = val;
            ChangeAmount = changeAmount;
			keyboardState = new KeyboardState();
			gamePadState = new GamePadState();
        }
		
		public override void Update(MenuScreen screen,bool isSelected,GameTime gameTime)
        {
            keyboardState = Keyboard.GetState();
			gamePadState = GamePad.GetState((PlayerIndex)playerIndex);
			
			// Stepping is gated by the IsSelected property, while the fade below uses the
			// isSelected parameter.
			if(IsSelected)
			{
				// Increment the value on right/left.
				
				if ((keyboardState.IsKeyDown(Keys.Left) &&previousKeyboardState.IsKeyUp(Keys.Left)) ||
					 (gamePadState.ThumbSticks.Left.X < -0.5f && previousGamePadState.ThumbSticks.Left.X > -0.5f))
				{
					// A stick going from -0.3 to -0.7 steps once. Staying at -0.7 on the next
					// frame does not, because the previous X is no longer above -0.5.
					Decrement();
				}
				else if ((keyboardState.IsKeyDown(Keys.Right) && previousKeyboardState.IsKeyUp(Keys.Right)) || 
					(gamePadState.ThumbSticks.Left.X > 0.5f && previousGamePadState.ThumbSticks.Left.X < 0.5f))
				{
					Increment();
				}
			}
			
			// The previous states are stored every frame, so a held key or stick counts as only
			// one step.
			previousKeyboardState = keyboardState;
			previousGamePadState = gamePadState;
			
			// Smoothly animate the selection fade
			// The entry is selected, fade in.
			float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;
			// The fade moves 4 units per second, so at 60 frames a second it takes about 0.0667
			// per frame and reaches full in a quarter second.
			if (isSelected)	selectionFade = Math.Min(selectionFade + fadeSpeed, 1.0f);
			// The entry is not selected, fade out.	
			else selectionFade = Math.Max(selectionFade - fadeSpeed, 0.0f);
        }
		/// <summary>
		/// Same input and fade logic as above, for hosts that are plain GameScreens.
		/// </summary>
		public override void Update(GameScreen screen,bool isSelected,GameTime gameTime)
        {
			keyboardState = Keyboard.GetState();
			gamePadState = GamePad.GetState((PlayerIndex)playerIndex);
			
			if(IsSelected)
			{
				// Increment the value on right/left.
				if ((keyboardState.IsKeyDown(Keys.Left) &&previousKeyboardState.IsKeyUp(Keys.Left)) ||
					 (gamePadState.ThumbSticks.Left.X < -0.5f && previousGamePadState.ThumbSticks.Left.X > -0.5f))
				{
					Decrement();
				}
				else if ((keyboardState.IsKeyDown(Keys.Right) && previousKeyboardState.IsKeyUp(Keys.Right)) || 
					(gamePadState.ThumbSticks.Left.X > 0.5f && previousGamePadState.ThumbSticks.Left.X < 0.5f))
				{
					Increment();
				}
			}
			previousKeyboardState = keyboardState;
			previousGamePadState = gamePadState;
			
			// Smoothly animate the selection fade
			// The entry is selected, fade in.
			float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;
			if (isSelected)	selectionFade = Math.Min(selectionFade + fadeSpeed, 1.0f);
			// The entry is not selected, fade out.	
			else selectionFade = Math.Max(selectionFade - fadeSpeed, 0.0f);
        }
		
		/// <summary>
		/// The value is clamped after stepping. For example, Value 9, ChangeAmount 2 and Max 10
		/// gives 11, which is clamped to 10. Decrement clamps to Min the same way.
		/// </summary>
		public void Increment()
		{
			Value += ChangeAmount;
			if(Value > Max) Value = Max;
		}
		public void Decrement()
		{
			Value -= ChangeAmount;
			if(Value < Min) Value = Min;
		}
		public override void Draw(MenuScreen screen,bool isSelected,GameTime gameTime)
        {
			// The fill width is 75*Value/Max pixels; for example, Value 5 and Max 10 fills 37 of
			// 75 px. The bar starts 130 px right of the label and 10 px above it.
			Rectangle sliderBorderRect_Border = new Rectangle((int)Position.X + 130,(int)Position.Y - 10,75,24);
			Rectangle sliderBorderRect = new Rectangle((int)Position.X + 130,(int)Position.Y - 10,(int) (75f*Value/Max),24);
			// The label is rebuilt from placeHolderText on each draw, so the number is replaced
			// rather than appended again.
			text = placeHolderText + "     " + Value.ToString();
			// The fill is drawn before the border, so the border overlays it. The border uses the
			// entry's inherited color, while the fill is always white.
			screen.ScreenManager.SpriteBatch.Draw(screen.ScreenManager.Texture_Slider,sliderBorderRect,Color.White);
			screen.ScreenManager.SpriteBatch.Draw(screen.ScreenManager.Texture_SliderBorder,sliderBorderRect_Border,color);
			
			base.Draw (screen,isSelected,gameTime);
		}
		public override void Draw(GameScreen screen,bool isSelected,GameTime gameTime)
        {
			// The GameScreen layout uses a 100 px bar starting 100 px right and 12 px up. For
			// example, Value 5 and Max 10 fills 50 px.
			Rectangle sliderBorderRect_Border = new Rectangle((int)Position.X + 100,(int)Position.Y - 12,100,24);
			Rectangle sliderBorderRect = new Rectangle((int)Position.X + 100,(int)Position.Y - 12,(int) (100f*Value/Max),24);
			text = placeHolderText + "      " + Value.ToString();
			screen.ScreenManager.SpriteBatch.Draw(screen.ScreenManager.Texture_Slider,sliderBorderRect,Color.White);
			screen.ScreenManager.SpriteBatch.Draw(screen.ScreenManager.Texture_SliderBorder,sliderBorderRect_Border,color);
			
			base.Draw (screen,isSelected,gameTime);
		}
	}
}
