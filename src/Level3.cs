/*
 * Builds and runs level three: a 30 by 16 by 4 board whose middle columns have no floor tiles and
 * are lined with orange pillars, staggered gray pillars and laser walls. LoadContent fixes the
 * board size, lets the base screen load its resources, builds the board with CreateGrid and then
 * loads content into every pillar that CreateGrid collected in List_Pillar_ALL. Update runs the
 * base gameplay logic. Once the player's box meets the exit trigger, it shows an end-of-level box:
 * accepting moves on to Level4 and cancelling restarts this level. All shared state lives in
 * fields inherited from BaseGameplayScreen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;


namespace GRID_XNA_INDIE
{
    /// <summary>
    /// EXTENDS GAMEPLAY BASE SCREEN
    /// </summary>

    public class Level3 : BaseGameplayScreen
    {

        //=====================================================================================================================\\
        //        _                                                                   
        //       | |                                    
        //   ___ | |__     __ _   ___   _ __    ___  ___  
        //  / __|| '_ \   / _` | / __| | '__|  / _ \/ __|
        // | (__ | | | | | (_| || (__  | |    |  __/\__ \
        //  \___||_| |_|  \__,_| \___||_|     \___||___/ 
        //
        //=====================================================================================================================\\
        public override void LoadContent()
        {
            // The board size must be set before CreateGrid runs. CreateGrid receives these values
            // as arguments but also reads the fields bLength, bWidth and bHeight directly for the
            // exit wall, the orange pillars and every bounding box. The two sources agree only
            // because they are set here. The pillar loading loop must stay after CreateGrid, since
            // that call is what fills List_Pillar_ALL.
            levelNumber = 3;
            // bLength runs along x, bWidth along z and bHeight along y. With the spacing of 1
            // passed to CreateGrid, each grid index is one world unit, so the board spans x 0 to
            // 30, z 0 to 16 and y 0 to 4.
            bLength = 30;
            bWidth = 16;
            bHeight = 4;
            floorHeight = 1f;


            //1. LOAD RESOURCES
            base.LoadContent();

            //2. BUILD GAME BOARD
            CreateGrid(bLength, bWidth, bHeight, 1.0f);

            //3. LOAD CONTENT IN PILLARS
            foreach (Pillar p in List_Pillar_ALL)
                p.LoadContent(content);

            MaxWeapon = 0;
            // Resetting the game clock after loading keeps the time spent loading from reaching
            // the next Update as one large elapsed step.
            ScreenManager.Game.ResetElapsedTime();
            GameTitle = "level 3 : timing...timing and anticipation...";
            // A song is started only when the media player is stopped, so one already playing from
            // an earlier screen continues instead of restarting.
            if (MediaPlayer.State == MediaState.Stopped)
                MediaPlayer.Play(ScreenManager.Song_Chapter1);
        }

        //=====================================================================================================================\\
        //                       _                
        //                      | |                             
        //  _   _   _ __    __| |   __ _  | |_    ___ 
        // | | | | | '_ \  / _` |  / _` | | __|  / _ \
        // | |_| | | |_) || (_| | | (_| | | |_  |  __/
        //  \__,_| | .__/  \__,_|  \__,_|  \__|  \___|
        //         | |                                 
        //=====================================================================================================================\\
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The overlap is tested on every frame while the player's box touches the exit
            // trigger. The isDone check is what decides whether another end-of-level box gets
            // built.
            if (Player.BB_Player.Intersects(BB_exitTriggerBox))
            {
                if (!isDone)
                {
                    // FinalString is called just before the box is built. The box constructor
                    // receives message and titleBlock as they stand after that call.
                    FinalString();
                    EndOfLevelMessageBoxScreen levelDoneMessageBox = new EndOfLevelMessageBoxScreen(message, titleBlock);

                    // Both handlers go through LoadingScreen.Load with ControllingPlayer:
                    // accepting continues to Level4, and cancelling reloads Level3.
                    levelDoneMessageBox.Accepted += endOfLevelMessageBox_Accepted;
                    levelDoneMessageBox.Cancelled += endOfLevelMessageBox_Cancelled;
                    ScreenManager.AddScreen(levelDoneMessageBox, ControllingPlayer);
                }
            }
        }


        //=====================================================================================================================\\
        //                 _  _   _                             _  _  _ 
        //                | || | | |                           | || || |
        //   ___    ___  | || | | |__     __ _   ___  ___   ___ | || || |
        //  / _ \  / __| | || | | '_ \   / _` | / __|/ __| / _ \| || || |
        // |  __/ | (__  | || | | |_) | | (_| || (__ \__ \|  __/| ||_||_|
        //  \___|  \___| |_||_| |_.__/   \__,_| \___||___/ \___||_||_||_|
        //
        //=====================================================================================================================\\
        void endOfLevelMessageBox_Cancelled(object sender, PlayerIndexEventArgs e)
        {

            // Cancelling restarts the level with a fresh Level3 instance, so the board is rebuilt
            // from scratch through LoadContent and CreateGrid rather than reset in place.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level3());
        }



        //=====================================================================================================================\\
        //                 _  _   _                              _   _               _____                     _ 
        //                | || | | |  _                        | | (_)             / ____|                   | |
        //   ___    ___  | || | | | (_)   _ __  ______   _   _ | |  _  _ __    ___ | (___    ___ _ __   ___  ___ | |__
        //  / _ \  / __| | || | | | | |  | '_ \|______| | | | || | | || '_ \  / __| \___ \  / __| '__| / _ \/ _ \| '_ \
        // |  __/ | (__  | || | | | | |  | |_) |        | |_| || | | || | | || (__  ____) || (__| |   |  __/  __/| |_) |
        //  \___|  \___| |_||_| |_| | |  | .__/          \__,_||_| |_||_| |_| \___||_____/  \___|_|    \___|\___||_.__/
        //                        _/ |  | |
        //                       |__/   |_|
        //=====================================================================================================================\\
        void endOfLevelMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            // Accepting continues to a new Level4, handed to LoadingScreen.Load with the same
            // controlling player that the box was added for.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Level4());
        }


        //=====================================================================================================================\\
        //  FFFF RRRR   AA  M  M EEEE
        //  F    R   R A  A MM MM E
        //  FFF  RRRR  AAAA M  M EEE
        //  F    R R   A  A M  M E
        //  F    R  R  A  A M  M EEEE
        //=====================================================================================================================\\
        public override void Draw(GameTime gameTime)
        {
           
            // All drawing is done by the base screen; this level adds nothing to it.
            base.Draw(gameTime);
        }


        //=====================================================================================================================\\
        //   ___  _ __  ___   __ _ | |_   ___
        //  / __|| '__|/ _ \ / _` || __| / _ \
        // | (__ | |  |  __/| (_| || |_ |  __/
        //  \___||_|   \___| \__,_| \__| \___|
        //
        //.....................................................................................................................\\
        //=====================================================================================================================\\
        //       _                                                                   
        //      | |                                    
        //   ___| |__     __ _   ___   _ __    ___  ___  
        //  / __| '_ \   / _` | / __| | '__|  / _ \/ __|
        // | (__| | | | | (_| || (__  | |    |  __/\__ \
        //  \___|_| |_|  \__,_| \___||_|     \___||___/ 
        //=====================================================================================================================\\
        //#-------------------------------------------------------------------------------------------------------------------#\\
        public void CreateGrid(int baseLength, int baseWidth, int baseHeight, float b)
        {
            // Each array is sized by the face it covers: floor and ceiling by length and width,
            // front and back by width and height, left and right by length and height. With
            // LoadContent's values that gives 30 by 16 for the floor and 30 by 4 for each side
            // wall. Below, only the floor, left and right arrays receive pillars, and only at some
            // indices. The ceiling, front, back, entrance and exit arrays are allocated but not
            // filled by this method, so their elements stay null.
            Array_Pillar_Floor = new Pillar[baseLength, baseWidth];
            Array_Pillar_Ceiling = new Pillar[baseLength, baseWidth];
            Array_Pillar_Front = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Back = new Pillar[baseWidth, baseHeight];
            Array_Pillar_Left = new Pillar[baseLength, baseHeight];
            Array_Pillar_Right = new Pillar[baseLength, baseHeight];


            // The entrance and exit arrays are sized by Ent_Length and Ent_Width, fields not set
            // in this class.
            Array_Pillar_Entrance = new Pillar[Ent_Length, Ent_Width];
            Array_Pillar_Exit = new Pillar[Ent_Length, Ent_Width];


            //#-ENTRACE-EXIT----------------------------------------------------------------------------------------------------#\\
            Pillar pillar_ENTRANCEWALL = new Pillar(Model_Landing, "FrontWall",
                                              new Vector3(0, 1f, Ent_OffsetFromOrigin));
            // The entrance wall sits at the start of the board, at x 0 and z =
            // Ent_OffsetFromOrigin. The exit wall sits at x = bLength, which is 30, with z shifted
            // 4 units further. Neither is stored in an array, so List_Pillar_ALL holds their only
            // reference here.
            Pillar pillar_EXITWALL = new Pillar(Model_Landing, "BackWall",
                                                 new Vector3(bLength, 1f, Ent_OffsetFromOrigin + 4));
            List_Pillar_ALL.Add(pillar_ENTRANCEWALL);
            List_Pillar_ALL.Add(pillar_EXITWALL);

            //=====================================================================================================================\\
            //                       _                          
            //                      (_)                          
            //  ______  _ __    ___  _              _   _   _ __ 
            // |______|| '_ \  / _ \| | _____ _   _ | | | | | '_ \
            //         | | | ||  __/| ||  ___|| | | || |_| || |_) |
            //         |_| |_| \___||_||_|     \__,_|| .__/ | .__/ 
            //                                       |_|    |_|                         
            //=====================================================================================================================\\
            for (int x = 0; x < baseLength; x++)
            {
                for (int z = 0; z < baseWidth; z++)
                {
                    // Floor tiles exist only in columns 0 to 6 and 26 to 29: 7 plus 4 columns by
                    // 16 rows, or 176 tiles. Columns 7 to 25 stay null in Array_Pillar_Floor and
                    // form the floorless stretch that the orange pillars line.
                    if (x < 7 || x > 25)
                    {
                        // Each tile is offset by one unit from its index in both x and z. With b =
                        // 1, the tile at index 0, 0 sits at (1, 1, 1) and the tile at index 29, 15
                        // sits at (30, 1, 16).
                        Array_Pillar_Floor[x, z] = new WhitePillar(Model_WhitePillar, "Floor",
                                                           new Vector3(
                                                                        (x * b) + 1f,
                                                                        1f,
                                                                        (z * b) + 1f));
                        List_Pillar_ALL.Add(Array_Pillar_Floor[x, z]);
                    }
                }
            }

            //=====================================================================================================================\\
            //  _  _                         _       _   _   _ __ 
            // (_)| |                       | |     | | | | | '_ \
            //  _ | |      ___   ___   __   | |___  | | | | | |_) |
            // | || |     / _ \ / _ \ / _| | / __| | | | | | .__/ 
            // | || |____|  __/| (_) || (_| |_\__ \ | | | | | |    
            // |_||______|\___| \___/  \__,_(_)___/ |_| |_| |_|    
            //                                                    
            //=====================================================================================================================\\
            //--------------------------------------------------------------------WALL BUILDER
            for (int x = 0; x < baseLength; x++)
            {
                for (int y = 0; y < baseHeight; y++)
                {
                    // Row y 0 holds only orange pillars and then moves straight on to the next
                    // row. Rows 1 to 3 hold the gray pillars, and row 1 also holds the laser
                    // walls.
                    if ((y <= 0))
                    {
                        // Columns 7 to 25 are exactly the columns without floor tiles, so orange
                        // pillars run along both sides of the gap, 19 per side.
                        if (x > 6 && x < 26)
                        {
                            // The last argument uses integer division, x*x/5, so column 7 gives
                            // 49/5 = 9 and column 25 gives 625/5 = 125. The left pillar stands at
                            // z 0.
                            Array_Pillar_Left[x, y] = new OrangePillar(
                                                        Model_OrangePillar, "LeftWall",
                                                        new Vector3(x * b, y * b, 0), 8,
                                                        bWidth / 2,
                                                        (x * x /5));

                            // The right pillar mirrors the left one at z = baseWidth, which is 16,
                            // and one unit further along x. It is the only one of the pair given
                            // the extra 320 argument.
                            Array_Pillar_Right[x, y] = new OrangePillar(
                                                        Model_OrangePillar, "RightWall",
                                                        new Vector3(x * b + 1f, y * b, baseWidth),
                                                        8,bWidth/2,(x*x/5),320);

                            List_Pillar_Orange.Add(Array_Pillar_Left[x, y]);
                            List_Pillar_Orange.Add(Array_Pillar_Right[x, y]);
                            
                            List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[x, y]);
                        }

                        // For row 0 this ends the iteration, so none of the gray or laser
                        // placement below applies to it.
                        continue;
                    }
                    else
                    {
                        // Gray pillars alternate between the centre line and the edges. At columns
                        // 6, 15 and 26 the left one stands on z 8 and the right one at z 15.99. At
                        // columns 11 and 21 the left one is at z 0.01 and the right one on z 8.
                        // Columns 6 and 26 are the last and first floored columns around the gap.
                        // Each of these columns gets a pillar on both sides in each of rows 1 to
                        // 3.
                        if (x == 6 || x == 15 || x == 26) 
                        {
                            Array_Pillar_Left[x, y] = new Pillar(
                                                        Model_GrayPillar, "LeftWall",
                                                        new Vector3(x * b, y * b, 8));
                            Array_Pillar_Right[x, y] = new Pillar(
                                                        Model_GrayPillar, "RightWall",
                                                        new Vector3(x * b + 1f, y * b, baseWidth-0.01f));

                            List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[x, y]);
                        }
                        else if (x == 11||x==21)
                        {
                            Array_Pillar_Left[x, y] = new Pillar(
                                                        Model_GrayPillar, "LeftWall",
                                                        new Vector3(x * b, y * b, 0.01f));
                            Array_Pillar_Right[x, y] = new Pillar(
                                                        Model_GrayPillar, "RightWall",
                                                        new Vector3(x * b + 1f, y * b, baseWidth-8));

                            List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
                            List_Pillar_ALL.Add(Array_Pillar_Right[x, y]);
                        }
                    }

                    if (y == 1)
                    {
                        // Laser walls go on row 1 at every column divisible by 4, from 0 to 28,
                        // which makes eight per side. None of the gray columns (6, 11, 15, 21, 26)
                        // is a multiple of 4, so a laser never takes an array slot that already
                        // holds a gray pillar. If one did, the array would keep only the laser
                        // while both pillars stayed in List_Pillar_ALL.
                        if (x % 4 == 0)
                        {
                            Array_Pillar_Left[x, y] = new LaserWallPillar(Model_LaserWall, "LeftWall",
                                                                 new Vector3(x * b, y * b, 0));
                            List_Pillar_ALL.Add(Array_Pillar_Left[x, y]);
                            // Laser walls are the only pillars this method also adds to
                            // List_Transparent.
                            List_Transparent.Add(Array_Pillar_Left[x, y]);

                            // The right laser is placed 4 units further along x than its column,
                            // so the one for column 28 sits at x 32, beyond bLength.
                            Array_Pillar_Right[x, y] = new LaserWallPillar(Model_LaserWall, "RightWall",
                                                                 new Vector3(x * b + 4, y * b, baseWidth));
                            List_Pillar_ALL.Add(Array_Pillar_Right[x, y]);
                            List_Transparent.Add(Array_Pillar_Right[x, y]);
                        }
                    }



                }

            }

            //=====================================================================================================================\\
            //   _                       _       
            //  (_)                     | |     
            //   _   _      _   _   _ __ | |  ___
            //  | | | |    | | | | | '__|| | / _ \
            //  | | | |____| |_| | | |   | ||  __/
            //  |_| |_|     \__,_| |_|   |_| \___|
            //                                    
            //=====================================================================================================================\\
            BB_Floor = new BoundingBox(new Vector3(0, -10, 0),
                                       new Vector3(baseLength,
                                                   1f,
                                                   baseWidth));

            // Like the floor box above, which spans y -10 to 1 over the whole board including the
            // floorless gap, the ceiling box is a slab outside the play volume, running from
            // bHeight, which is 4, up to 12.
            BB_Ceiling = new BoundingBox(new Vector3(0, bHeight, 0),
                                        new Vector3(baseLength,
                                                    bHeight + 8,
                                                    baseWidth));

            // The front and back slabs lie at x -8 to 0 and x 30 to 38. Each covers heights 0 to
            // bHeight across the full width.
            BB_Front = new BoundingBox(new Vector3(-8, 0, 0),
                                        new Vector3(0, bHeight, baseWidth));

            BB_Back = new BoundingBox(new Vector3(bLength, 0, 0),
                                        new Vector3(bLength + 8, bHeight, baseWidth));

            // The left and right slabs lie at z -8 to 0 and z 16 to 24, along the full length of
            // the board.
            BB_LeftWall = new BoundingBox(new Vector3(0, 0, -8),
                                          new Vector3(bLength, bHeight, 0));

            BB_RightWall = new BoundingBox(new Vector3(0, 0, baseWidth),
                                           new Vector3(bLength, bHeight, baseWidth + 8));

            // The entrance floor box extends Ent_Length units before x 0 with its top at y 2. It
            // covers z from 0 up to Ent_OffsetFromOrigin + Ent_Width.
            BB_EntranceFloor = new BoundingBox(new Vector3(-Ent_Length, 0, 0),
                                                new Vector3(0, 2, Ent_OffsetFromOrigin + Ent_Width));

            // The exit floor box starts at x = bLength and lies below y 0, reaching down to -8. It
            // spans z from Ent_OffsetFromOrigin to Ent_OffsetFromOrigin + Ent_Width.
            BB_ExitFloor = new BoundingBox(new Vector3(bLength, -8, Ent_OffsetFromOrigin),
                                           new Vector3(bLength + Ent_Length, 0, Ent_OffsetFromOrigin + Ent_Width));
        }
    }
}
