#region Using Statements and Variables
//Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
#endregion

namespace GRID_XNA_INDIE
{
    // Game State Screen
    public class Level15 : BaseGameplayScreen 
    {
 #region Level 15             

      /// <summary>
      /// Sphere of radius 1 centred at (1, 0, 7). Update tests the player's box against it to hand
      /// out the singularity weapon. The on-screen message added in CreateGrid sits at (1, 1, 7),
      /// one unit above its centre.
      /// </summary>
      private BoundingSphere capBS;

         #region LoadContent

        /// <summary>
        /// Sets the board size first, because CreateGrid and its bounding boxes read bLength,
        /// bWidth and bHeight. CreateGrid also reads the Model_ and Ent_ members, which this class
        /// never assigns, so it runs after base.LoadContent.
        /// </summary>
        public override void LoadContent()
        {
            levelNumber = 15;

            // Length runs along X, width along Z and height along Y, which matches how CreateGrid
            // places pillars: floor cells at (i, 0, j) and side walls at z = 0 and z = bWidth.
            bLength = 30;
            bWidth = 12;
            bHeight = 6;
            
            //set cap
            capBS = new BoundingSphere(new Vector3(1, 0, 7), 1f);

            base.LoadContent();
            // The last argument is the spacing between pillars, so with 1 each grid index maps to
            // one world unit.
            CreateGrid(bLength, bWidth, bHeight, 1);

            // Every pillar that CreateGrid placed in List_Pillar_ALL gets its content loaded here,
            // including the two landings and the laser walls.
            foreach (Pillar pillar in List_Pillar_ALL)
            {
                pillar.LoadContent(content);
            }

            // The level starts with one weapon. Picking up the cap raises the limit to 2 and
            // selects the singularity.
            MaxWeapon = 1;

            GameTitle = "level 15 : fun with quantum singularities...";

            MediaPlayer.Play(this.ScreenManager.Song_Chapter3);
        }

        #endregion

        #region Updating the Level

        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The base screen updates first. The level's own trigger checks run after it in the
            // same frame.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            //////////////////////EVENTS///////////////////////////
            //below is code needed to check if the player is over the cap

            if (Player.BB_Player.Intersects(capBS))
            {
                // Because showCap is cleared on the first overlap, the equip sound and the weapon
                // change happen only once, even if the player stays inside the sphere on later
                // frames.
                if (showCap == true)
                {
                    showCap = false;
                    showOSM = false;
                    SndEfctInt_Equip1.Play();

                    MaxWeapon = 2; currentWeapon = Weapons.singularity;
                }
            }

                         //if player is over the exit
            if(Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                // FinalString runs before the box is built, because the box takes message and
                // titleBlock, and this class does not assign either one. Only while isDone is
                // false does a box get added.
                if(isDone == false)
                {
                    FinalString();

                    // Create our menu entries.
                    EndOfLevelMessageBoxScreen messageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);

                    // Accepting moves on to Level16. Cancelling reloads this level from scratch.
                    messageBox.Accepted += endOfLevelMessageBox_Accepted;
                    messageBox.Cancelled += endOfLevelMessageBox_Cancelled;

                    ScreenManager.AddScreen(messageBox, ControllingPlayer);
                }
            }               
        }

        /// <summary>
        /// Event handler for when the user cancels the match ending.
        /// </summary>
        private void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            // Starts a new Level15 instance, so all state returns to its LoadContent values,
            // including the cap and MaxWeapon.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level15());
        }


        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            
            // Advances to the next level through the loading screen.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level16());
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // This level draws nothing of its own. All rendering comes from the base screen.
            base.Draw(gameTime);
        }

#endregion

        #region Level Grid

        /// <summary>
        /// Creates all huge grid of pillars
        /// </summary>
        public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b)
        {
            //declare the grids for the floor and ceiling              
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            // The ceiling array is allocated but stays empty in this level. Only floor and
            // side-wall cells are filled below.
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];

            //declare the grids for the walls
            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            // The front and back arrays are sized but left empty. The ends are covered by the two
            // landing models instead.
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];

            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];

            // The landings at the entrance (front) and exit (back).
            Pillar frontWall = new Pillar(this.Model_Landing, "FrontWall", new Vector3(0, 0, Ent_OffsetFromOrigin));
            // The exit landing sits at the far end, x = bLength (30), and 4 units further along Z
            // than the entrance landing.
            Pillar backWall = new Pillar(this.Model_Landing, "BackWall", new Vector3(bLength, 0, Ent_OffsetFromOrigin + 4));

            List_Pillar_ALL.Add(frontWall);
            List_Pillar_ALL.Add(backWall);

            for (int i = 0; i < baseLength; i++)
            {
                for (int j = 0; j < baseWidth; j++)
                {
                    // Only the first five columns get floor pillars. For example, i=0, j=0 lands
                    // at (1, 0, 1) and i=4, j=11 at (5, 0, 12). Cells with i of 5 or more stay
                    // null in Array_Pillar_Floor.
                    if (i < 5)
                    {
                        Array_Pillar_Floor[i, j] = new Pillar(this.Model_GrayPillar, "Floor", new Vector3(i * b + 1.0f, 0, j * b + 1.0f));

                        List_Pillar_ALL.Add(Array_Pillar_Floor[i, j]);
                    }
                }
            }

            for (int i = 0; i < baseLength; i++)
            {
                // Rows 0 to 2 hold wall pillars and row 3 holds laser walls. Rows 4 and 5
                // (baseHeight is 6) get nothing.
                for (int j = 0; j < baseHeight; j++)
                {
                    //left and right pillar walls
                    if (j == 0)
                    {                          
                        // Columns 6 through 24 of the bottom row, 19 per side, use WhitePillar.
                        // The remaining bottom-row columns are gray.
                        if (i > 5 && i < 25)
                        {
                            Array_Pillar_Left[i, j] = new WhitePillar(this.Model_WhitePillar, "LeftWall", new Vector3(i * b, j * b, 0));
                            // Right-wall pillars sit at z = baseWidth and are shifted 1 unit along
                            // X compared with the left wall.
                            Array_Pillar_Right[i, j] = new WhitePillar(this.Model_WhitePillar, "RightWall", new Vector3(i * b + 1.0f, j * b, baseWidth));
                        }
                        else
                        {
                            Array_Pillar_Left[i, j] = new Pillar(this.Model_GrayPillar, "LeftWall", new Vector3(i * b, j * b, 0));
                            Array_Pillar_Right[i, j] = new Pillar(this.Model_GrayPillar, "RightWall", new Vector3(i * b + 1.0f, j * b, baseWidth));
                        }

                        List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                        List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                    }
                    else if (j == 3)//laser bariers
                    {
                        // Laser walls go in columns 0, 4, 8 … 28, which is 8 per side. They are
                        // stored only in the lists, never in the wall arrays, so
                        // Array_Pillar_Left[i, 3] stays null.
                        if (i % 4 == 0)
                        {
                            LaserWallPillar p = new LaserWallPillar(this.Model_LaserWall, "LeftWall", new Vector3(i * b, j * b, 0));
                            List_Pillar_ALL.Add(p);
                            List_Transparent.Add(p);

                            // The right-side laser wall is offset 4 units along X, where the left
                            // one has no offset. For example, i=4 gives x=4 on the left and x=8 on
                            // the right.
                            p = new LaserWallPillar(this.Model_LaserWall, "RightWall", new Vector3(i * b + 4.0f, j * b, baseWidth));

                            List_Pillar_ALL.Add(p);
                            List_Transparent.Add(p);
                        }
                    }
                    else if(j == 2 || j == 1)//top and bottom half of wall
                    {
                        // Every fifth column (0, 5, 10, 15, 20, 25) leaves a gap in rows 1 and 2.
                        // Those array cells stay null.
                        if (i % 5 == 0)
                        {
                            
                        }
                        else
                        {

                            Array_Pillar_Left[i, j] = new Pillar(this.Model_GrayPillar, "LeftWall", new Vector3(i * b, j * b, 0));
                            Array_Pillar_Right[i, j] = new Pillar(this.Model_GrayPillar, "RightWall", new Vector3(i * b + 1.0f, j * b, baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Left[i, j]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[i, j]);
                        }

                    }
                }
            }

            //setup the bounding boxes
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0), new Vector3(baseLength, 0, baseWidth));
            // Each face gets a slab outside the room: 10 units thick below the floor and 8 units
            // for the others. For example, the ceiling spans y 6 to 14 and the right wall z 12 to
            // 20.
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0), new Vector3(baseLength, bHeight + 8, baseWidth));
            BB_Front = new BoundingBox(new Vector3(-8, 0, 0), new Vector3(0, bHeight, baseWidth));
            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0), new Vector3(bLength + 8, bHeight, baseWidth));
            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8), new Vector3(bLength, bHeight, 0));
            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth), new Vector3(bLength, bHeight, baseWidth + 8));

            // The message is placed one unit above the cap sphere's centre.
            List_OnScreeMessages.Add(new OnScreenMessage(new Vector3(1,1,7),"Singularity","- Pulls out Pillars from a distance\n-Allows for field of effect"));
            
            //SETUP THE BOUNDING BOX FOR THE ENTRANCE AND EXIT
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length,0, 0), new Vector3(0, 2, Ent_OffsetFromOrigin + Ent_Width));
            // The exit floor lies just past x = bLength and below y = 0. The entrance floor lies
            // before x = 0, spans y 0 to 2, and starts at z = 0 rather than at the offset.
            BB_ExitFloor = new BoundingBox(new Vector3(bLength, -8,Ent_OffsetFromOrigin), new Vector3(bLength + Ent_Length, 0, Ent_OffsetFromOrigin + Ent_Width));
        }

        #endregion
#endregion

    }
}
