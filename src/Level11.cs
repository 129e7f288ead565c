/*
 * Builds level 11, an 80 by 30 by 6 arena. Its floor is a white landing strip at each end, joined
 * only by five 3x3 clusters of high-bounce green pillars. LoadContent sets the dimensions, lets
 * the base screen load, then builds the grid and loads every pillar in List_Pillar_ALL. Update
 * watches the player's box against the exit trigger and pushes an end-of-level message box.
 * Accepting it loads Level12; cancelling it reloads Level11.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GRID_XNA_INDIE
{
public class Level11 :  BaseGameplayScreen {
			public override void LoadContent()
		{
			// The dimensions are set before base.LoadContent and CreateGrid, because CreateGrid
			// and the wall bounding boxes read them.
			levelNumber = 11;
			bLength = 80;
			bWidth = 30;
			bHeight = 6;
			floorHeight = 1f;
			
			base.LoadContent();
			CreateGrid(bLength,bWidth,bHeight,1);
				// Must follow CreateGrid, which is what fills List_Pillar_ALL with the pillars to
				// load.
				foreach (var p in List_Pillar_ALL) p.LoadContent(content);
            updateOrange = false;
			
			GameTitle = "level 11 : lilly pad jumping, level: win...";
			
            MaxWeapon = 1;
            // The chapter song starts only if nothing is playing, so music already running from an
            // earlier level carries on without a restart.
            if(MediaPlayer.State == MediaState.Stopped) MediaPlayer.Play(ScreenManager.Song_Chapter2);
        }
		
		public override void Update(GameTime gameTime,bool otherScreenHasFocus,bool coveredByOtherScreen)
		{
			base.Update(gameTime,otherScreenHasFocus,coveredByOtherScreen);
			if(Player.BB_Player.Intersects(BB_exitTriggerBox))
			{
				// The message box is added only while isDone is false. FinalString builds the
				// message and titleBlock passed to it.
				if(!isDone)
				{
					FinalString();
					
					EndOfLevelMessageBoxScreen endOfLevelMessageBox = new EndOfLevelMessageBoxScreen(message,titleBlock);
					endOfLevelMessageBox.Accepted += endOfLevelMessageBox_Accepted;
					endOfLevelMessageBox.Cancelled += endOfLevelMessageBox_Cancelled;
					ScreenManager.AddScreen(endOfLevelMessageBox, ControllingPlayer);
				}
			}
		}
		
		void endOfLevelMessageBox_Cancelled (object sender, PlayerIndexEventArgs e)
		{
			// Cancelling restarts the level from a fresh Level11 instance.
			LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level11());
		}
		
		void endOfLevelMessageBox_Accepted (object sender, PlayerIndexEventArgs e)
		{
			LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level12());			
		}
		public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
		}
		/// <summary>
		/// Fills the floor array and the pillar lists, then sets the collision boxes. Each pillar
		/// sits at (i*b+1, 1, j*b+1); with b = 1, cell (15,4) lands at (16,1,5). Only floor cells
		/// are filled here.
		/// </summary>
		public void CreateGrid(int baseLength,int baseWidth,int baseHeight,float b)
		{
			Array_Pillar_Floor = new Pillar[baseLength,baseWidth];
			Array_Pillar_Ceiling = new Pillar[baseLength,baseWidth];
			
			Array_Pillar_Front = new Pillar[baseWidth,baseHeight];
			Array_Pillar_Back = new Pillar[baseWidth,baseHeight];
			
			Array_Pillar_Left = new Pillar[baseLength,baseHeight];
			Array_Pillar_Right = new Pillar[baseLength,baseHeight];
			
			Array_Pillar_Entrance = new Pillar[Ent_Length,Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length,Ent_Width];
			
			
			GRID_XNA_INDIE.Pillar frontWall = new GRID_XNA_INDIE.Pillar(Model_Landing,"FrontWall",new Vector3(0,1f,Ent_OffsetFromOrigin));
			// The landing pillars sit at x = 0 and x = bLength (80). The back one is 4 units
			// further along z than the front one.
			GRID_XNA_INDIE.Pillar backWall = new GRID_XNA_INDIE.Pillar(Model_Landing,"BackWall",new Vector3(bLength,1f,Ent_OffsetFromOrigin + 4));
			List_Pillar_ALL.Add(frontWall);
			List_Pillar_ALL.Add(backWall);
			
			for (int i = 0; i < baseLength; i=i+1)
			{
				for (int j = 0; j < baseWidth; j=j+1)
				{
					// Only rows j = 4 to 25 get pillars, which leaves a 4-cell margin on each side
					// of the 30-wide base.
					if(j > 3 && j < baseWidth - 4)
					{
						// Start strip i = 0 to 4 and end strip i = 78 to 79, with white pillars
						// for j below 14. Row i = 3, j = 4 to 9, is green instead, with a mild
						// bounce of 0.3.
						if(i < 5 || i > 77)
						{
							if(i == 3 && j > 3 && j < 10)
							{
								Array_Pillar_Floor[i,j] = new GreenPillar(Model_GreenPillar,"Floor",new Vector3(i*b+1,1f,j*b+1));
					            Array_Pillar_Floor[i,j].GreenBounceAmount = 0.3f;
								List_Pillar_ALL.Add(Array_Pillar_Floor[i,j]);
								List_Pillar_Green.Add(Array_Pillar_Floor[i,j]);
							}
							else if(j < 14)
							{
								Array_Pillar_Floor[i,j] = new WhitePillar(Model_WhitePillar,"Floor",new Vector3(i*b+1,1f,j*b+1));
								List_Pillar_ALL.Add(Array_Pillar_Floor[i,j]);
							}
						}
						else if((i == 15 && j == 4) || (i == 25 && j == 10) || (i == 35 && j == 25) || (i == 45 && j == 15) || (i == 55 && j == 5))
						{
							AddGreenPillarGroup(i,j,(int)b);
							AddGreenPillarGroup(i+1,j,(int)b);
							AddGreenPillarGroup(i-1,j,(int)b);
							AddGreenPillarGroup(i,j+1,(int)b);
							AddGreenPillarGroup(i+1,j+1,(int)b);
							AddGreenPillarGroup(i-1,j+1,(int)b);
							AddGreenPillarGroup(i,j-1,(int)b);
							AddGreenPillarGroup(i+1,j-1,(int)b);
							AddGreenPillarGroup(i-1,j-1,(int)b);
						}
					}
				}
			}
			
			// The floor box runs from y = -10 up to 1, the top of the pillars. Its height is what
			// catches the player between pillars.
			BB_Floor = new BoundingBox(new Vector3(0,-10,0),new Vector3(baseLength,1,baseWidth));
			BB_Ceiling = new BoundingBox(new Vector3(0,bHeight,0),new Vector3(baseLength,bHeight + 8,baseWidth));
			
			// Each wall box is 8 units thick and lies just outside the play volume, from 0 to
			// bHeight in y.
			BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, bHeight, baseWidth));
			BB_Back = new BoundingBox(new Vector3(bLength, 0, 0), new Vector3(bLength + 8, bHeight, baseWidth));
			
			BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(bLength, bHeight, 0));
			BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));
			
			BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length,0,0),new Vector3(0,2,Ent_OffsetFromOrigin + Ent_Width));
            // The exit floor lies below y = 0, past the far end (x = 80 to 80 + Ent_Length).
            BB_ExitFloor = new BoundingBox(new Vector3(bLength,-8,Ent_OffsetFromOrigin),new Vector3(bLength + Ent_Length,0,Ent_OffsetFromOrigin + Ent_Width));
		}
		/// <summary>
		/// Overwrites cell (i,j) with a green pillar of bounce 0.75, stronger than the 0.3 start
		/// row, and adds it to both lists. The caller must keep i and j inside the floor array.
		/// </summary>
		public void AddGreenPillarGroup(int i,int j,int b)
		{
			Array_Pillar_Floor[i,j] = new GreenPillar(Model_GreenPillar,"Floor",new Vector3(i*b+1,1f,j*b+1));
			Array_Pillar_Floor[i,j].GreenBounceAmount = 0.75f;
			List_Pillar_ALL.Add(Array_Pillar_Floor[i,j]);
			List_Pillar_Green.Add(Array_Pillar_Floor[i,j]);
		}
}
}
