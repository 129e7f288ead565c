/*
 * Runs a level editor screen built around a box whose size can change and whose six faces each
 * hold a grid of SB_Pillar objects. LoadContent builds every face at its full 60-by-60 size and
 * then fills it from the slot's save file. On each frame, Update copies the menu sliders into the
 * box size and into the selected pillar's extension. HandleInput switches between the three menu
 * groups, picks a face and moves a cursor over that face's grid. Draw orbits a camera around the
 * box centre, outlines the faces, draws the pillars inside the current size and overlays the side
 * panels and menu. Saving and loading share one text format, written through EasyStorage's
 * SaveDevice.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using EasyStorage;

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// The screen owns all six face grids for its whole life, so resizing the box never creates or
    /// drops pillars; it only changes which of them are drawn and saved.
    /// </summary>
    class Sandbox : GameScreen
    {
        #region Variables
        ContentManager content;
        /// <summary>
        /// Each current state is paired with the state from the last active frame, so that a key or
        /// button counts only on the frame it goes down, not for as long as it is held.
        /// </summary>
        KeyboardState keyboardState, previousKeyboardState;
        GamePadState gamePadState, previousGamePadState;
        MouseState mouseState, previousMouseState;
        Rectangle Rect_MenuBackPic;

        string menuTitle;
        /// <summary>
        /// Holds 0, 1 or 2, which HandleInput maps to the global, construction and pillar groups.
        /// It starts at 1, so the screen opens on construction with no menu on screen.
        /// </summary>
        private int menuGroupSelect = 1;
        /// <summary>
        /// Refers to one of the two entry lists below rather than to a copy. It starts as an empty
        /// list of its own until Update first points it at the global or pillar list.
        /// </summary>
        private List<MenuEntry> menuEntriesToModify = new List<MenuEntry>();
        private List<MenuEntry> MenuEntries_Global = new List<MenuEntry>();
        private List<MenuEntry> MenuEntries_PillarVar = new List<MenuEntry>();

        protected IList<MenuEntry> MenuEntries { get { return menuEntriesToModify; } }

        /// <summary>
        /// One index serves both menu lists, which is why HandleMenuInput first pulls it back into
        /// range.
        /// </summary>
        int selectedEntry = 0;
        int selectedEntry_Global = 0;
        int selectedEntry_PillarVar = 0;
        #region Global Variables:
        private SliderMenuEntry MenuEntry_Global_Length;
        private SliderMenuEntry MenuEntry_Global_Width;
        private SliderMenuEntry MenuEntry_Global_Height;
        private MenuEntry MenuEntry_Global_Save;
        private MenuEntry MenuEntry_Global_Play;
        private MenuEntry MenuEntry_Global_Quit;
        #endregion
        #region Pillar Variables:
        private MenuEntry MenuEntry_Pillar_Type;
        private SliderMenuEntry MenuEntry_Pillar_Height;
        private SliderMenuEntry MenuEntry_Pillar_Orng_StayTime;
        private SliderMenuEntry MenuEntry_Pillar_Orng_Extention;
        private SliderMenuEntry MenuEntry_Pillar_Orng_Response;
        #endregion
        MenuEntry LevelTitle;

        /// <summary>
        /// Set only from menuGroupSelect in HandleInput, and read by Update, HandleInput and
        /// UpdateMenuEntryLocation to choose the title, the entry list and where the list is
        /// placed.
        /// </summary>
        private MenuGroup menuGroup = MenuGroup.MainConstruction;
        private enum MenuGroup
        {
            GlobalVariables,
            MainConstruction,
            PillarVariables
        }

        /// <summary>
        /// Starts away from the box so that Update's smoothing makes the camera glide toward the
        /// real box centre over the first frames.
        /// </summary>
        private Vector3 Vec3_CenterPosition = new Vector3(-25, 15, 25);
        private Vector3 Vec3_SideSelection = new Vector3(0, 0, 0);
        private Vector3 Vec3_CamerPosition = new Vector3();

        /// <summary>
        /// Both values change only while selectionState is SideSelect, and each is clamped to -1..1
        /// by the movement keys in HandleInput.
        /// </summary>
        private int RadialSelect = 0;//Right is +1, Left is -1, Center is 0
        private int AxialSelect = 0;//Up is +1, Down is -1, Center is 0
        /// <summary>
        /// SideSelect means the cursor picks a face of the box. Every other value means a face grid
        /// is open and the cursor moves over its pillars.
        /// </summary>
        private SelectionState selectionState = SelectionState.SideSelect;
        private enum SelectionState
        {
            SideSelect,
            FloorSelect,
            CielingSelect,
            FrontSelect,
            BackSelect,
            LeftSelect,
            RightSelect
        }
        /// <summary>
        /// Chosen in HandleInput from AxialSelect and RadialSelect. It decides which face Enter
        /// opens and which box outline Draw colours orange.
        /// </summary>
        private HighLight highLight = HighLight.FloorHighlight;
        private enum HighLight
        {
            FloorHighlight,
            CielingHighlight,
            FrontHighlight,
            BackHighlight,
            LeftHighlight,
            RightHighlight
        }

        #region Construction Related:
        //Some Information:
        private readonly int X_Length_Max = 60;
        private readonly int Y_Height_Max = 60;
        private readonly int Z_Width_Max = 60;
        /// <summary>
        /// The current box size, which each frame is set from the sliders as whole numbers. The
        /// face arrays are always sized by the maxima, so any size up to 60 indexes into existing
        /// pillars.
        /// </summary>
        private int X_Length = 10, Y_Height = 10, Z_Width = 10;

        /// <summary>
        /// Floor and ceiling are indexed [x, z], left and right are [x, y], and front and back are
        /// [z, y], matching the positions given to the pillars in LoadContent.
        /// </summary>
        public SB_Pillar[,] Array_Pillar_Floor;
        public SB_Pillar[,] Array_Pillar_Ceiling;
        public SB_Pillar[,] Array_Pillar_Front;
        public SB_Pillar[,] Array_Pillar_Back;
        public SB_Pillar[,] Array_Pillar_Left;
        public SB_Pillar[,] Array_Pillar_Right;
        /// <summary>
        /// Refers to one of the six face arrays once a face is opened. Until then it is a
        /// 100-by-100 array with no pillars in it, which is why the code checks for null or catches
        /// failures when reading it.
        /// </summary>
        public SB_Pillar[,] Array_Pillar_SelectionGrid;//Determines which array of pillars is targetted

        /// <summary>
        /// Remembers which pillar the height slider was last synced from. It starts as a new pillar
        /// that sits in no grid, so the first real selection always counts as a change.
        /// </summary>
        SB_Pillar Pillar_CurrentSelected = new SB_Pillar();

        /// <summary>
        /// During LoadCutomFile this refers to whichever face array the latest section header
        /// named, and the pillar records that follow are written into it.
        /// </summary>
        public SB_Pillar[,] Array_Pillar_Loding;

        /// <summary>
        /// Cursor position inside the open face grid. It is kept when the cursor leaves a face or
        /// opens another one, and because every face array is 60 by 60, it stays a valid index.
        /// </summary>
        private int SlctX = 0, SlctY = 0;

        /// <summary>
        /// Used as the save file's name, with ".sav" appended, for both saving and loading.
        /// </summary>
        private string SlotName = "Not Specified";

        #endregion

        #region Loading
        private enum loadMode
        {
            floor,
            cieling,
            left,
            right,
            front,
            back
        }
        private loadMode LoadMode = loadMode.floor;
        #endregion
        #region Drawing
        Texture Texture_TransBlank;
        /// <summary>
        /// Lets the first HandleInput call copy the current input into the previous states, so keys
        /// already held when the screen opens are not taken as fresh presses.
        /// </summary>
        bool firstRun = true;
        Rectangle Rect_GlobalVar;
        Rectangle Rect_PilVar;
        #endregion

        //Rotation and radius vars:
        float yRot, yHeight, pauseAlpha;
        /// <summary>
        /// Eased each Draw toward a radius based on the box's floor diagonal, so the camera zooms
        /// smoothly when the size sliders move.
        /// </summary>
        float CameraRadius;
        /// <summary>
        /// Milliseconds added up by UpdateMenuEntry. It drives the slow sideways sway of the menu
        /// entries.
        /// </summary>
        float t = 0;
        #endregion
        #region Initialization
        /// <summary>
        /// Sets half-second transitions in and out. The slot name picks which save file LoadContent
        /// reads and which one SaveCustomFile writes.
        /// </summary>
        public Sandbox(string slotName)
        {
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);

            SlotName = slotName;
        }
        /// <summary>
        /// Builds the two menus, allocates and loads every pillar of all six faces at the maximum
        /// size, then loads the slot file and syncs the size sliders to it.
        /// </summary>
        public override void LoadContent()
        {
            // The content manager is created only once, so calling this again reuses it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            try
            {
                // Any exception from initialising the line renderer is swallowed, and loading goes
                // on.
                DebugShapeRenderer.Initialize(ScreenManager.GraphicsDevice);
            }
            catch
            {
            }
            menuTitle = "";

            // Each size slider is built with its axis maximum of 60 and the current size.
            // SetGlobalVariables later reads its Value back as the box size on every frame.
            MenuEntry_Global_Length = new SliderMenuEntry("Length    ", X_Length_Max, 1, X_Length, 1);
            MenuEntry_Global_Length.SelectedColour = Color.DarkOrange;
            MenuEntry_Global_Width = new SliderMenuEntry("Width    ", Z_Width_Max, 1, Z_Width, 1);
            MenuEntry_Global_Width.SelectedColour = Color.DarkOrange;
            MenuEntry_Global_Height = new SliderMenuEntry("Height    ", Y_Height_Max, 1, Y_Height, 1);
            MenuEntry_Global_Height.SelectedColour = Color.DarkOrange;
            // The leading newline in these three labels pushes their text down a line, which sets
            // the buttons apart from the sliders above them.
            MenuEntry_Global_Play = new MenuEntry("\nPlay Custom Level");
            MenuEntry_Global_Play.SelectedColour = Color.DarkOrange;
            MenuEntry_Global_Play.Selected += MenuEntry_Global_Play_Selected;
            MenuEntry_Global_Save = new MenuEntry("\nSave Custom Level");
            MenuEntry_Global_Save.SelectedColour = Color.DarkOrange;
            MenuEntry_Global_Save.Selected += MenuEntry_Global_Save_Selected;
            MenuEntry_Global_Quit = new MenuEntry("\nQuit Custom Level");
            MenuEntry_Global_Quit.SelectedColour = Color.DarkOrange;
            MenuEntry_Global_Quit.Selected += MenuEntry_Global_Quit_Selected;
            // The order of adding is the order on screen and the index HandleMenuInput moves
            // through: 0 to 2 are the sliders, 3 is play, 4 is save and 5 is quit.
            MenuEntries_Global.Add(MenuEntry_Global_Length);
            MenuEntries_Global.Add(MenuEntry_Global_Width);
            MenuEntries_Global.Add(MenuEntry_Global_Height);
            MenuEntries_Global.Add(MenuEntry_Global_Play);
            MenuEntries_Global.Add(MenuEntry_Global_Save);
            MenuEntries_Global.Add(MenuEntry_Global_Quit);

            MenuEntry_Pillar_Type = new MenuEntry("Type");
            MenuEntry_Pillar_Type.SelectedColour = Color.DarkOrange;
            // Built with 40, -40 and a starting value of 0. Each frame, SetPillarVariables copies
            // its Value into the PillarExtension of the selected pillar.
            MenuEntry_Pillar_Height = new SliderMenuEntry("Height", 40, -40, 0, 1);
            MenuEntry_Pillar_Height.SelectedColour = Color.DarkOrange;
            
            // Choosing "Type" in the pillar menu does the same as pressing Enter on the grid: it
            // asks the selected pillar to change its type.
            MenuEntry_Pillar_Type.Selected += MenuEntry_Pillar_Type_Selected;
            MenuEntries_PillarVar.Add(MenuEntry_Pillar_Type);
            MenuEntries_PillarVar.Add(MenuEntry_Pillar_Height);

            // Every face is allocated at its maximum size of 60 by 60, so shrinking and regrowing
            // the box keeps the pillars and their settings.
            Array_Pillar_Floor = new SB_Pillar[X_Length_Max, Z_Width_Max];
            Array_Pillar_Ceiling = new SB_Pillar[X_Length_Max, Z_Width_Max];
            Array_Pillar_Front = new SB_Pillar[Z_Width_Max, Y_Height_Max];
            Array_Pillar_Back = new SB_Pillar[Z_Width_Max, Y_Height_Max];
            Array_Pillar_Left = new SB_Pillar[X_Length_Max, Y_Height_Max];
            Array_Pillar_Right = new SB_Pillar[X_Length_Max, Y_Height_Max];
            // These two arrays are placeholders only; opening a face and reading a section header
            // replace them with references to face arrays.
            Array_Pillar_SelectionGrid = new SB_Pillar[100, 100];
            Array_Pillar_Loding = new SB_Pillar[100, 100];

            // Floor pillars sit at y = 0. Ceiling pillars start at the current Y_Height, which
            // SetLengthHeightWidth later keeps in step with the slider.
            for (int i = 0; i < X_Length_Max; i++)
            {
                for ( int j = 0; j < Z_Width_Max; j++)
                {
                    Array_Pillar_Floor[i, j] = new SB_Pillar("Floor", new Vector3(i, 0, j));
                    Array_Pillar_Ceiling[i, j] = new SB_Pillar("Cieling", new Vector3(i, Y_Height, j));

                    Array_Pillar_Floor[i, j].LoadContent(content);
                    Array_Pillar_Ceiling[i, j].LoadContent(content);
                }
            }
            // Left-wall pillars sit at z = 0 and right-wall pillars sit at the current Z_Width.
            // The second index is the height y.
            for (int i = 0; i < X_Length_Max; i++)
            {
                for (int j = 0; j < Y_Height_Max; j++)
                {
                    Array_Pillar_Left[i, j] = new SB_Pillar("LeftWall", new Vector3(i, j, 0));
                    Array_Pillar_Right[i, j] = new SB_Pillar("RightWall", new Vector3(i, j, Z_Width));

                    Array_Pillar_Left[i, j].LoadContent(content);
                    Array_Pillar_Right[i, j].LoadContent(content);
                }
            }
            // Front-wall pillars sit at x = 0 and back-wall pillars sit at the current X_Length.
            // The first index is z and the second is y.
            for (int i = 0; i < Z_Width_Max; i++)
            {
                for (int j = 0; j < Y_Height_Max; j++)
                {
                    Array_Pillar_Front[i, j] = new SB_Pillar("FrontWall", new Vector3(0, j, i));
                    Array_Pillar_Back[i, j] = new SB_Pillar("BackWall", new Vector3(X_Length, j, i));

                    Array_Pillar_Front[i, j].LoadContent(content);
                    Array_Pillar_Back[i, j].LoadContent(content);
                }
            }
            // Loading has to run after all six arrays are filled, because it writes into existing
            // pillars rather than creating new ones. It also overwrites X_Length, Y_Height and
            // Z_Width, which the sliders then take, since Update sets the box size from them.
            LoadCutomFile();
            // Without these three lines the next Update would reset the loaded size back to the
            // sliders' starting value of 10.
            MenuEntry_Global_Length.Value = X_Length;
            MenuEntry_Global_Height.Value = Y_Height;
            MenuEntry_Global_Width.Value = Z_Width;
            // Tells the game loop to ignore the time spent loading, so the first frames do not try
            // to catch up on it.
            ScreenManager.Game.ResetElapsedTime();
        }

        #endregion

        #region MenuHandlers

        /// <summary>
        /// Quitting first asks for confirmation; nothing is saved on this path.
        /// </summary>
        void MenuEntry_Global_Quit_Selected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("Are you sure you want to quit?\n Unsaved data will be lost!");

            confirmQuitMessageBox.Accepted += confirmQuitMessageBox_Accepted;

            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }

        /// <summary>
        /// Accepting leaves the editor through the loading screen and opens a new background and
        /// main menu, with unsaved edits dropped.
        /// </summary>
        void confirmQuitMessageBox_Accepted(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(),
                                                           new MainMenuScreen());
        }

        /// <summary>
        /// Saving is triggered only by this menu entry; leaving the screen does not save.
        /// </summary>
        private void MenuEntry_Global_Save_Selected(object sender, PlayerIndexEventArgs e)
        {
            SaveCustomFile();
        }
        private void MenuEntry_Global_Play_Selected(object sender, PlayerIndexEventArgs e)
        {
        }

        /// <summary>
        /// Writes the save format: three size lines, a marker line, then for each face a section
        /// header followed by one record per non-empty pillar inside the current box. If the save
        /// device is not ready, nothing is written and no error is shown.
        /// </summary>
        private void SaveCustomFile()
        {
            if (Global.SaveDevice.IsReady)
            {
                // Actually save the data
                Global.SaveDevice.SaveAsync(Global.containerName, SlotName + ".sav", delegate(Stream stream)
                {
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        // Written in the order length, height, width, which is the order
                        // LoadCutomFile parses them back.
                        writer.WriteLine(X_Length);
                        writer.WriteLine(Y_Height);
                        writer.WriteLine(Z_Width);

                        // The loader reads this line as a header that matches nothing, so it is
                        // passed over.
                        writer.WriteLine("PILLAR INFORMATION");

                        writer.WriteLine("floor");

                        // Only pillars inside the current size are written. For example, with
                        // X_Length 10 a floor pillar at index 15 stays in memory but is left out
                        // of the file.
                        for (int j = 0; j < X_Length; j++)
                        {
                            for (int k = 0; k < Z_Width; k++)
                            {
                                if (Array_Pillar_Floor[j, k].pillarType != SB_Pillar.PillarType.Empty)
                                {
                                    processPillar(writer, Array_Pillar_Floor[j, k], j, k);
                                }
                            }
                        }
                        writer.WriteLine("cieling");

                        for (int j = 0; j < X_Length; j++)
                        {
                            for (int k = 0; k < Z_Width; k++)
                            {
                                if (Array_Pillar_Ceiling[j, k].pillarType != SB_Pillar.PillarType.Empty)
                                {
                                    processPillar(writer, Array_Pillar_Ceiling[j, k], j, k);
                                }
                            }
                        }

                        // The left and right walls loop x and then height, matching their [x, y]
                        // indexing.
                        writer.WriteLine("left");

                        for (int j = 0; j < X_Length; j++)
                        {
                            for (int k = 0; k < Y_Height; k++)
                            {
                                if (Array_Pillar_Left[j, k].pillarType != SB_Pillar.PillarType.Empty)
                                {
                                    processPillar(writer, Array_Pillar_Left[j, k], j, k);
                                }
                            }
                        }
                        writer.WriteLine("right");

                        for (int j = 0; j < X_Length; j++)
                        {
                            for (int k = 0; k < Y_Height; k++)
                            {
                                if (Array_Pillar_Right[j, k].pillarType != SB_Pillar.PillarType.Empty)
                                {
                                    processPillar(writer, Array_Pillar_Right[j, k], j, k);
                                }
                            }
                        }
                        writer.WriteLine("front");

                        // The front and back walls loop z and then height, matching their [z, y]
                        // indexing.
                        for (int j = 0; j < Z_Width; j++)
                        {
                            for (int k = 0; k < Y_Height; k++)
                            {
                                if (Array_Pillar_Front[j, k].pillarType != SB_Pillar.PillarType.Empty)
                                {
                                    processPillar(writer, Array_Pillar_Front[j, k], j, k);
                                }
                            }
                        }
                        writer.WriteLine("back");
                        
                        for (int j = 0; j < Z_Width; j++)
                        {
                            for (int k = 0; k < Y_Height; k++)
                            {
                                if (Array_Pillar_Back[j, k].pillarType != SB_Pillar.PillarType.Empty)
                                {
                                    processPillar(writer, Array_Pillar_Back[j, k],j,k);
                                }
                            }
                        }
                               
                    }
                });
            }
        }
        /// <summary>
        /// Picks the record writer by pillar type. A type that is not one of the six listed writes
        /// nothing, so no record appears for it.
        /// </summary>
        private void processPillar(StreamWriter writer, SB_Pillar pillar, int i, int j)
        {
            if (pillar.pillarType == SB_Pillar.PillarType.White)
                saveWhitePillar(writer, pillar, i, j);
            if (pillar.pillarType == SB_Pillar.PillarType.Red)
                saveRedPillar(writer, pillar, i, j);
            if (pillar.pillarType == SB_Pillar.PillarType.Blue)
                saveBluePillar(writer, pillar, i, j);
            if (pillar.pillarType == SB_Pillar.PillarType.Grey)
                saveGreyPillar(writer, pillar, i, j);
            if (pillar.pillarType == SB_Pillar.PillarType.Green)
                saveGreenPillar(writer, pillar, i, j);
            if (pillar.pillarType == SB_Pillar.PillarType.Orange)
                saveOrangePillar(writer, pillar, i, j);
        }
        /// <summary>
        /// Each record is: a type code, the two grid indices, the extension, then the pillar's
        /// translation as three lines. The loader reads the indices and extension; it then reads
        /// the three translation lines as headers, which match nothing and are skipped.
        /// </summary>
        private void saveWhitePillar(StreamWriter writer, SB_Pillar pillar, int i, int j)
        {
            writer.WriteLine("w");
            writer.WriteLine(i);
            writer.WriteLine(j);

            writer.WriteLine(pillar.PillarExtension);

            writer.WriteLine(pillar.Matrix_Pillar.Translation.X);
            writer.WriteLine(pillar.Matrix_Pillar.Translation.Y);
            writer.WriteLine(pillar.Matrix_Pillar.Translation.Z);
        }
        private void saveRedPillar(StreamWriter writer, SB_Pillar pillar, int i, int j)
        {
            writer.WriteLine("r");
            writer.WriteLine(i);
            writer.WriteLine(j);

            writer.WriteLine(pillar.PillarExtension);

            writer.WriteLine(pillar.Matrix_Pillar.Translation.X);
            writer.WriteLine(pillar.Matrix_Pillar.Translation.Y);
            writer.WriteLine(pillar.Matrix_Pillar.Translation.Z);
        }
        private void saveBluePillar(StreamWriter writer, SB_Pillar pillar, int i, int j)
        {
            writer.WriteLine("b");
            writer.WriteLine(i);
            writer.WriteLine(j);

            writer.WriteLine(pillar.PillarExtension);

            writer.WriteLine(pillar.Matrix_Pillar.Translation.X);
            writer.WriteLine(pillar.Matrix_Pillar.Translation.Y);
            writer.WriteLine(pillar.Matrix_Pillar.Translation.Z);
        }
        private void saveGreyPillar(StreamWriter writer, SB_Pillar pillar, int i, int j)
        {
            writer.WriteLine("g");
            writer.WriteLine(i);
            writer.WriteLine(j);

            writer.WriteLine(pillar.PillarExtension);

            writer.WriteLine(pillar.Matrix_Pillar.Translation.X);
            writer.WriteLine(pillar.Matrix_Pillar.Translation.Y);
            writer.WriteLine(pillar.Matrix_Pillar.Translation.Z);
        }
        private void saveGreenPillar(StreamWriter writer, SB_Pillar pillar, int i, int j)
        {
            // "gr" is compared as a whole string when loading, so it cannot be confused with
            // grey's "g".
            writer.WriteLine("gr");
            writer.WriteLine(i);
            writer.WriteLine(j);

            // Green records carry one extra line, the bounce amount, between the extension and the
            // translation.
            writer.WriteLine(pillar.PillarExtension);

            writer.WriteLine(pillar.GreenBounceAmount);

            writer.WriteLine(pillar.Matrix_Pillar.Translation.X);
            writer.WriteLine(pillar.Matrix_Pillar.Translation.Y);
            writer.WriteLine(pillar.Matrix_Pillar.Translation.Z);
        }
        /// <summary>
        /// Orange records carry four extra lines after the extension: stay time, extension, resp
        /// and wait time. The loader reads them in the same order.
        /// </summary>
        private void saveOrangePillar(StreamWriter writer, SB_Pillar pillar, int i, int j)
        {
            writer.WriteLine("o");
            writer.WriteLine(i);
            writer.WriteLine(j);

            writer.WriteLine(pillar.PillarExtension);

            writer.WriteLine(pillar.Int_StayTime);
            writer.WriteLine(pillar.Int_Extention);
            writer.WriteLine(pillar.resp);
            writer.WriteLine(pillar.WaitToStartTime);

            writer.WriteLine(pillar.Matrix_Pillar.Translation.X);
            writer.WriteLine(pillar.Matrix_Pillar.Translation.Y);
            writer.WriteLine(pillar.Matrix_Pillar.Translation.Z);
        }

        /// <summary>
        /// Reads the slot file, if there is one, into the pillars that already exist. The size
        /// lines are applied first, and after that each header either switches the target face or
        /// reads one pillar record.
        /// </summary>
        private void LoadCutomFile()
        {
            // With no file, the default size of 10 and the all-default pillars are kept.
            if (Global.SaveDevice.FileExists(Global.containerName, SlotName + ".sav"))
            {
                Global.SaveDevice.Load(Global.containerName, SlotName + ".sav", delegate(Stream stream)
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        // int.Parse throws on a line that is not a number, and that stops the
                        // load.
                        X_Length = int.Parse(reader.ReadLine());
                        Y_Height = int.Parse(reader.ReadLine());
                        Z_Width = int.Parse(reader.ReadLine());

                        // Every line not used by a record reader passes through here as a header;
                        // lines matching none of the names, such as the marker and the translation
                        // values, do nothing. The loop ends once Peek reports no more characters.
                        do
                        {
                            string header = reader.ReadLine();
                            if (header == "floor")
                            {
                                LoadMode = loadMode.floor;
                                // Records that follow are written into the floor array itself, not
                                // into a copy.
                                Array_Pillar_Loding = Array_Pillar_Floor;
                            }
                            if (header == "cieling")
                            {
                                LoadMode = loadMode.cieling;
                                Array_Pillar_Loding = Array_Pillar_Ceiling;

                            }
                            if (header == "left")
                            {
                                LoadMode = loadMode.left;
                                Array_Pillar_Loding = Array_Pillar_Left;

                            }
                            if (header == "right")
                            {
                                LoadMode = loadMode.right;
                                Array_Pillar_Loding = Array_Pillar_Right;
                            }
                            if (header == "front")
                            {
                                LoadMode = loadMode.front;
                                Array_Pillar_Loding = Array_Pillar_Front;
                            }
                            if (header == "back")
                            {
                                LoadMode = loadMode.back;
                                Array_Pillar_Loding = Array_Pillar_Back;
                            }


                            // A record that comes before any face header goes into the initial
                            // 100-by-100 placeholder array, which holds no pillars.
                            if (header == "w")
                                LoadWhitePillar(reader);
                            if (header == "r")
                                LoadRedPillar(reader);
                            if (header == "b")
                                LoadBluePillar(reader);
                            if (header == "g")
                                LoadGreyPillar(reader);
                            if (header == "gr")
                                LoadGreenPillar(reader);
                            if (header == "o")
                                LoadOrangePillar(reader);

                        } while (reader.Peek() != -1);
                    }
                });
            }
        }
        /// <summary>
        /// Reads the two indices and the extension, then sets the type last. The translation lines
        /// are left for the header loop, and a pillar's position itself is not restored from the
        /// file.
        /// </summary>
        private void LoadWhitePillar(StreamReader reader)
        {
            int tempX = int.Parse(reader.ReadLine());
            int tempZ = int.Parse(reader.ReadLine());

            Array_Pillar_Loding[tempX, tempZ].PillarExtension = float.Parse(reader.ReadLine());

            Array_Pillar_Loding[tempX, tempZ].pillarType = SB_Pillar.PillarType.White;
        }
        private void LoadRedPillar(StreamReader reader)
        {
            int tempX = int.Parse(reader.ReadLine());
            int tempZ = int.Parse(reader.ReadLine());

            Array_Pillar_Loding[tempX, tempZ].PillarExtension = float.Parse(reader.ReadLine());

            Array_Pillar_Loding[tempX, tempZ].pillarType = SB_Pillar.PillarType.Red;

        }
        private void LoadBluePillar(StreamReader reader)
        {
            int tempX = int.Parse(reader.ReadLine());
            int tempZ = int.Parse(reader.ReadLine());

            Array_Pillar_Loding[tempX, tempZ].PillarExtension = float.Parse(reader.ReadLine());

            Array_Pillar_Loding[tempX, tempZ].pillarType = SB_Pillar.PillarType.Blue;
        }
        private void LoadGreyPillar(StreamReader reader)
        {
            int tempX = int.Parse(reader.ReadLine());
            int tempZ = int.Parse(reader.ReadLine());

            Array_Pillar_Loding[tempX, tempZ].PillarExtension = float.Parse(reader.ReadLine());

            Array_Pillar_Loding[tempX, tempZ].pillarType = SB_Pillar.PillarType.Grey;
        }
        private void LoadGreenPillar(StreamReader reader)
        {
            int tempX = int.Parse(reader.ReadLine());
            int tempZ = int.Parse(reader.ReadLine());

            Array_Pillar_Loding[tempX, tempZ].PillarExtension = float.Parse(reader.ReadLine());
            // The bounce amount follows the extension, as saveGreenPillar wrote it.
            Array_Pillar_Loding[tempX, tempZ].GreenBounceAmount = float.Parse(reader.ReadLine());


            Array_Pillar_Loding[tempX, tempZ].pillarType = SB_Pillar.PillarType.Green;
        }
        private void LoadOrangePillar(StreamReader reader)
        {
            int tempX = int.Parse(reader.ReadLine());
            int tempZ = int.Parse(reader.ReadLine());

            Array_Pillar_Loding[tempX, tempZ].PillarExtension = float.Parse(reader.ReadLine());
            // The order stay time, extension, resp, wait time mirrors saveOrangePillar; if the two
            // orders differ, the values land in the wrong fields.
            Array_Pillar_Loding[tempX, tempZ].Int_StayTime = int.Parse(reader.ReadLine());
            Array_Pillar_Loding[tempX, tempZ].Int_Extention = int.Parse(reader.ReadLine());
            Array_Pillar_Loding[tempX, tempZ].resp = int.Parse(reader.ReadLine());
            Array_Pillar_Loding[tempX, tempZ].WaitToStartTime = int.Parse(reader.ReadLine());

            Array_Pillar_Loding[tempX, tempZ].pillarType = SB_Pillar.PillarType.Orange;
        }
        /// <summary>
        /// Does nothing until a face has been opened, because the placeholder grid holds only null
        /// entries.
        /// </summary>
        private void MenuEntry_Pillar_Type_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (Array_Pillar_SelectionGrid[SlctX, SlctY] != null)
                Array_Pillar_SelectionGrid[SlctX, SlctY].ChangePillarTyp();
        }

        #endregion

        /// <summary>
        /// Releases everything loaded through this screen's own content manager.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }

        /// <summary>
        /// Per-frame work: fades the pause overlay and, while active, moves the camera target,
        /// picks the menu title and list, and writes the sliders back into the box and the selected
        /// pillar.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // The base always receives false for covered; the real flag is used only for the pause
            // fade below.
            base.Update(gameTime, otherScreenHasFocus, false);
            // Moves 1/32 per update, so a full fade in or out takes 32 updates.
            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 32, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);
            if (IsActive)
            {
                // Integer division places the target on whole units. For example, a length of 11
                // gives a centre x of 5, not 5.5.
                Vec3_CenterPosition = Smooth.SmoothVector(Vec3_CenterPosition, new Vector3(X_Length / 2, Y_Height / 2, Z_Width / 2), 12f);

                // Marks the cursor's pillar every frame while a face is open; nothing here clears
                // the mark.
                if (selectionState != SelectionState.SideSelect)
                {
                    Array_Pillar_SelectionGrid[SlctX, SlctY].Highlight = true;
                }
                // The global and pillar groups each switch the shared list and title. The
                // construction group only clears the title and leaves the list as it was.
                if (menuGroup == MenuGroup.GlobalVariables)
                {
                    menuTitle = "Global Variables - " + SlotName;
                    menuEntriesToModify = MenuEntries_Global;
                }
                if (menuGroup == MenuGroup.MainConstruction)
                {
                    menuTitle = "";
                }
                if (menuGroup == MenuGroup.PillarVariables)
                {
                    menuTitle = "Pillar";
                    menuEntriesToModify = MenuEntries_PillarVar;

                }

                // This runs every frame. The slider values overwrite the box size, and the Height
                // slider overwrites the extension of the selected pillar, once it has taken that
                // pillar's extension when the selection moved to it.
                SetGlobalVariables();
                SetPillarVariables();
                UpdateMenuEntry(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            }
        }

        /// <summary>
        /// Loads the height slider from a pillar only on the frame the cursor reaches it. After
        /// that, the slider is the source of the pillar's extension every frame.
        /// </summary>
        private void SetPillarVariables()
        {
            if (Array_Pillar_SelectionGrid[SlctX, SlctY] != null)
            {
                // This compares references, so moving to another pillar with the same settings
                // still resets the slider from it.
                if (Pillar_CurrentSelected != Array_Pillar_SelectionGrid[SlctX, SlctY])
                {
                    Pillar_CurrentSelected = Array_Pillar_SelectionGrid[SlctX, SlctY];
                    MenuEntry_Pillar_Height.Value = Pillar_CurrentSelected.PillarExtension;
                }
                // The label shows the enum value's name, for example "Type: Red".
                MenuEntry_Pillar_Type.Text = "Type: " + Array_Pillar_SelectionGrid[SlctX, SlctY].pillarType;
                Array_Pillar_SelectionGrid[SlctX, SlctY].PillarExtension = MenuEntry_Pillar_Height.Value;
            }
        }
        /// <summary>
        /// The slider values are cast to int, so a value such as 12.7 would give 12.
        /// </summary>
        private void SetGlobalVariables()
        {
            X_Length = (int)MenuEntry_Global_Length.Value;
            Y_Height = (int)MenuEntry_Global_Height.Value;
            Z_Width = (int)MenuEntry_Global_Width.Value;

            SetLengthHeightWidth();
        }
        /// <summary>
        /// Moves the three faces that sit on the far side of the box to the current size, for all
        /// 60-by-60 pillars and not only those inside the box. Floor, left and front stay at 0.
        /// </summary>
        private void SetLengthHeightWidth()
        {
            for (int i = 0; i < X_Length_Max; i++)
            {
                for (int j = 0; j < Z_Width_Max; j++)
                {
                    // Only the coordinate that lies across the face changes; the in-plane
                    // coordinates of OriginialPosition are kept.
                    Array_Pillar_Ceiling[i, j].Matrix_Selector.Translation = new Vector3(i, Y_Height, j);
                    Array_Pillar_Ceiling[i, j].OriginialPosition = new Vector3
                            (Array_Pillar_Ceiling[i, j].OriginialPosition.X, Y_Height, Array_Pillar_Ceiling[i, j].OriginialPosition.Z);
                }
            }
            for (int i = 0; i < X_Length_Max; i++)
            {
                for (int j = 0; j < Y_Height_Max; j++)
                {
                    Array_Pillar_Right[i, j].Matrix_Selector.Translation = new Vector3(i, j, Z_Width);
                    Array_Pillar_Right[i, j].OriginialPosition = new Vector3
                            (Array_Pillar_Right[i, j].OriginialPosition.X, Array_Pillar_Right[i, j].OriginialPosition.Y, Z_Width);
                }
            }
            for (int i = 0; i < Z_Width_Max; i++)
            {
                for (int j = 0; j < Y_Height_Max; j++)
                {
                    Array_Pillar_Back[i, j].Matrix_Selector.Translation = new Vector3(X_Length, j, i);
                    Array_Pillar_Back[i, j].OriginialPosition = new Vector3
                            (X_Length, Array_Pillar_Back[i, j].OriginialPosition.Y, Array_Pillar_Back[i, j].OriginialPosition.Z);
                }
            }
        }
        #region Handle Input:
        /// <summary>
        /// Reads one player's keyboard and gamepad, handles pause, menu-group switching, face and
        /// cursor movement and type changes. The previous states are stored at the end only while
        /// the screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            // Input is taken only for ControllingPlayer. Its .Value throws if the screen has no
            // controlling player.
            keyboardState = input.CurrentKeyboardStates[playerIndex];
            gamePadState = input.CurrentGamePadStates[playerIndex];

            if (firstRun)
            {
                mouseState = Mouse.GetState();
                previousKeyboardState = keyboardState;
                previousGamePadState = gamePadState;
                previousMouseState = mouseState;
                firstRun = false;
            }

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // Pausing pushes a pause menu on top, and the rest of this frame's input is still
            // processed.
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }


            if (IsActive)
            {
                // Q and the left shoulder step the group down, E and the right shoulder step it
                // up; the clamp below keeps the result in range.
                if ((keyboardState.IsKeyDown(Keys.Q) && previousKeyboardState.IsKeyUp(Keys.Q)) || (gamePadState.Buttons.LeftShoulder == ButtonState.Pressed && previousGamePadState.Buttons.LeftShoulder == ButtonState.Released))
                {
                    menuGroupSelect--;
                }
                if ((keyboardState.IsKeyDown(Keys.E) && previousKeyboardState.IsKeyUp(Keys.E)) || (gamePadState.Buttons.RightShoulder == ButtonState.Pressed && previousGamePadState.Buttons.RightShoulder == ButtonState.Released))
                {
                    menuGroupSelect++;
                }
                // While choosing a face, the pillar group (2) cannot be reached. For example,
                // leaving a face with the group at 2 gets it clamped to 1, construction, on the
                // next call.
                if (selectionState == SelectionState.SideSelect)
                {
                    if (menuGroupSelect > 1) menuGroupSelect = 1;
                    if (menuGroupSelect < 0) menuGroupSelect = 0;
                }
                else
                {
                    if (menuGroupSelect > 2) menuGroupSelect = 2;
                    if (menuGroupSelect < 0) menuGroupSelect = 0;                   
                }
                if (menuGroupSelect == 0)
                    menuGroup = MenuGroup.GlobalVariables;
                if (menuGroupSelect == 1)
                    menuGroup = MenuGroup.MainConstruction;
                if (menuGroupSelect == 2)
                    menuGroup = MenuGroup.PillarVariables;

                // Menu navigation runs only when a menu group is shown; in construction the same
                // keys move the face or cursor instead.
                if (menuGroup == MenuGroup.GlobalVariables || menuGroup == MenuGroup.PillarVariables)
                {
                    HandleMenuInput(input);
                }
                #region Mouse
                // The mouse is read and then put back at 200,200 on every active frame, so it
                // stays in one place.
                mouseState = Mouse.GetState();

                // The right stick orbits the camera around the box and raises or lowers it, scaled
                // by the profile's sensitivity. Vertical movement is also multiplied by the
                // profile's isInverted value.
                yRot += (-gamePadState.ThumbSticks.Right.X * ScreenManager.Profile.Sensitivity * .05f);
                yHeight += (gamePadState.ThumbSticks.Right.Y * ScreenManager.Profile.isInverted * ScreenManager.Profile.Sensitivity * .05f);

                Mouse.SetPosition(200, 200);
                #endregion

                #region DPad Line Manipulation
                // In side selection, up and down step AxialSelect; with a face open, they move the
                // cursor along the second grid index instead.
                if ((keyboardState.IsKeyDown(Keys.W) && previousKeyboardState.IsKeyUp(Keys.W)) || (gamePadState.DPad.Up == ButtonState.Pressed && previousGamePadState.DPad.Up == ButtonState.Released))
                {
                    if (selectionState == SelectionState.SideSelect)
                    {
                        AxialSelect++;
                        if (AxialSelect > 1) AxialSelect = 1;
                    }
                    else SelectionUp();
                }
                if ((keyboardState.IsKeyDown(Keys.S) && previousKeyboardState.IsKeyUp(Keys.S)) || (gamePadState.DPad.Down == ButtonState.Pressed && previousGamePadState.DPad.Down == ButtonState.Released))
                {
                    if (selectionState == SelectionState.SideSelect)
                    {
                        AxialSelect--;
                        if (AxialSelect < -1) AxialSelect = -1;
                    }
                    else SelectionDown();
                }
                // Left and right reset AxialSelect to 0 before stepping RadialSelect, so a
                // sideways move always leaves the front or back choice.
                if ((keyboardState.IsKeyDown(Keys.A) && previousKeyboardState.IsKeyUp(Keys.A)) || (gamePadState.DPad.Left == ButtonState.Pressed && previousGamePadState.DPad.Left == ButtonState.Released))
                {
                    if (selectionState == SelectionState.SideSelect)
                    {
                        AxialSelect = 0;
                        RadialSelect--;
                        if (RadialSelect < -1) RadialSelect = -1;
                    }
                    else SelectionLeft();
                }
                if ((keyboardState.IsKeyDown(Keys.D) && previousKeyboardState.IsKeyUp(Keys.D)) || (gamePadState.DPad.Right == ButtonState.Pressed && previousGamePadState.DPad.Right == ButtonState.Released))
                {
                    if (selectionState == SelectionState.SideSelect)
                    {
                        AxialSelect = 0;
                        RadialSelect++;
                        if (RadialSelect > 1) RadialSelect = 1;
                    }
                    else SelectionRight();
                }
                #endregion

                #region Enter Side Select
                // The face is opened from the highlight left by the previous frame, because the
                // highlight is worked out again only after the Enter check.
                if (selectionState == SelectionState.SideSelect)
                {
                    // As when changing a pillar's type, only the construction group takes Enter
                    // and A here, so selecting a menu entry does not also enter a face.
                    if (menuGroup == MenuGroup.MainConstruction && ((keyboardState.IsKeyDown(Keys.Enter) && previousKeyboardState.IsKeyUp(Keys.Enter)) || (gamePadState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A == ButtonState.Released)))
                    {
                        // The grid now refers to the chosen face's array, so cursor moves and type
                        // changes act on that face's pillars directly.
                        if (highLight == HighLight.FloorHighlight)
                        {
                            selectionState = SelectionState.FloorSelect;
                            Array_Pillar_SelectionGrid = Array_Pillar_Floor;
                        }
                        if (highLight == HighLight.CielingHighlight)
                        {
                            selectionState = SelectionState.CielingSelect;
                            Array_Pillar_SelectionGrid = Array_Pillar_Ceiling;
                        }
                        if (highLight == HighLight.LeftHighlight)
                        {
                            selectionState = SelectionState.LeftSelect;
                            Array_Pillar_SelectionGrid = Array_Pillar_Left;
                        }
                        if (highLight == HighLight.RightHighlight)
                        {
                            selectionState = SelectionState.RightSelect;
                            Array_Pillar_SelectionGrid = Array_Pillar_Right;
                        }
                        if (highLight == HighLight.FrontHighlight)
                        {
                            selectionState = SelectionState.FrontSelect;
                            Array_Pillar_SelectionGrid = Array_Pillar_Front;
                        }
                        if (highLight == HighLight.BackHighlight)
                        {
                            selectionState = SelectionState.BackSelect;
                            Array_Pillar_SelectionGrid = Array_Pillar_Back;
                        }
                    }
                    // Only a vector of all zeros selects the floor. Any non-zero choice is then
                    // overridden in order, so a radial choice wins over an axial one.
                    Vec3_SideSelection = new Vector3(AxialSelect, 0, RadialSelect);
                    if (Vec3_SideSelection == new Vector3(0, 0, 0))
                    {
                        highLight = HighLight.FloorHighlight;
                    }
                    if (AxialSelect == 1)
                    {
                        highLight = HighLight.BackHighlight;
                    }
                    if (AxialSelect == -1)
                    {
                        highLight = HighLight.FrontHighlight;
                    }
                    // For example, with RadialSelect 1 and then W pressed, AxialSelect becomes 1
                    // and Back is set, but Right replaces it. Up and down therefore show no change
                    // until a sideways move resets the radial choice.
                    if (RadialSelect == 1)
                    {
                        highLight = HighLight.RightHighlight;
                    }
                    if (RadialSelect == -1)
                    {
                        highLight = HighLight.LeftHighlight;
                    }
                }
                #endregion
                #region Leave Side Select
                // An else, so the press that entered a face above does not also change its first
                // pillar's type.
                else
                {

                    // Space or B returns to face selection. The cursor position is kept for the
                    // next face opened.
                    if ((keyboardState.IsKeyDown(Keys.Space) && previousKeyboardState.IsKeyUp(Keys.Space)) || (gamePadState.Buttons.B == ButtonState.Pressed && previousGamePadState.Buttons.B == ButtonState.Released))
                    {
                        selectionState = SelectionState.SideSelect;
                    }
                    if (menuGroup == MenuGroup.MainConstruction)
                    {
                        if ((keyboardState.IsKeyDown(Keys.Enter) && previousKeyboardState.IsKeyUp(Keys.Enter)) || (gamePadState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A == ButtonState.Released))
                        {
                            // Changing the pillar type here only happens in the construction
                            // group, so menu input is not handled twice.
                            Array_Pillar_SelectionGrid[SlctX, SlctY].ChangePillarTyp();
                        }
                    }
                }
                #endregion

                #region Save Buttons:
                // These are stored only on active frames, so after a spell of inactivity the first
                // comparison uses the states from the last active frame.
                previousKeyboardState = keyboardState;
                previousGamePadState = gamePadState;
                previousMouseState = mouseState;
                #endregion
            }
        }
        #endregion

        #region Draw

        /// <summary>
        /// Draws the 3D view first, then the text and side panels, then the menu, and finally the
        /// fade for transitions and pause.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.SteelBlue, 0, 0);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            float transparent_Alpha = 0.75f;

            float left_BarWidth = 0.1f;
            float right_BarWidth = 0.9f;
            float left_BarLength_Share = 0.3f;
            float right_BarLength_Share = 0.9f;
            float boundary = 20;
            float viewPortWidth = ScreenManager.GraphicsDevice.Viewport.Width;
            // The share for each group sets how wide the side panels are. Only the global group
            // widens the left panel, and only the pillar group widens the right one.
            if (menuGroupSelect == 0)
            {
                left_BarLength_Share = 0.25f;
                right_BarLength_Share = 0.95f;
            }
            if (menuGroupSelect == 1)
            {
                left_BarLength_Share = 0.05f;
                right_BarLength_Share = 0.95f;
            }
            if (menuGroupSelect == 2)
            {
                left_BarLength_Share = 0.05f;
                right_BarLength_Share = 0.75f;
            }

            // For example, with a viewport 1280 wide in the global group, the left panel is 320
            // pixels wide and the right panel starts at 1216.
            left_BarWidth = viewPortWidth * left_BarLength_Share;
            right_BarWidth = viewPortWidth * right_BarLength_Share;

            Rect_GlobalVar = new Rectangle(0, 0, (int)left_BarWidth, ScreenManager.GraphicsDevice.Viewport.Height);
            Rect_PilVar = new Rectangle((int)right_BarWidth, 0, ScreenManager.GraphicsDevice.Viewport.Width, ScreenManager.GraphicsDevice.Viewport.Height);

            GraphicsDevice device = ScreenManager.GraphicsDevice;
            //---VECTORS/MATRICIES---:
            float time = (float)gameTime.TotalGameTime.TotalSeconds;

            // Rotates about the vertical axis by the stick-driven yRot, then moves to the eased
            // box centre, so the camera circles that centre.
            Matrix tempRot = Matrix.CreateRotationY(yRot) * Matrix.CreateTranslation(Vec3_CenterPosition);

            // The target radius is three quarters of the floor diagonal. For example, for 10 by 10
            // it is 0.75 × √200 ≈ 10.6.
            CameraRadius = Smooth.SmoothFloat(CameraRadius, (float)Math.Sqrt(X_Length * X_Length + Z_Width * Z_Width) * .75f, 12f);

            // The camera starts at (-radius, yHeight, radius) relative to the centre and is then
            // rotated with the orbit, so yHeight raises it straight up.
            Vec3_CamerPosition = Vector3.Transform(new Vector3(-CameraRadius, yHeight, CameraRadius), tempRot);

            Matrix viewMatrix = Matrix.CreateLookAt(Vec3_CamerPosition, Vec3_CenterPosition, Vector3.Up);
            // A 45-degree field of view, clipping between 1 and 500 units.
            Matrix projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, device.Viewport.AspectRatio, 1f, 500f);

            ScreenManager.GraphicsDevice.BlendState = BlendState.Additive;
            ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.None;
            ScreenManager.GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;
            
            //Selection Line's COLOR
            Color Color_FFloorLine = Color.White;
            Color Color_FCielingLine = Color.White;
            Color Color_FLeftLine = Color.White;
            Color Color_FRightLine = Color.White;
            Color Color_FFrontLine = Color.White;
            Color Color_FBackLine = Color.White;
            // Only face selection colours a face outline. Each box edge belongs to two faces and
            // is added once for each, so an edge is drawn twice.
            Color colHigh = Color.DarkOrange;
            //Floor or Cieling
            if (selectionState == SelectionState.SideSelect && highLight == HighLight.FloorHighlight)
            {
                Color_FFloorLine = colHigh;
            }
            if (selectionState == SelectionState.SideSelect && highLight == HighLight.CielingHighlight)
            {
                Color_FCielingLine = colHigh;
            }
            //Can't have both.
            DebugShapeRenderer.AddLine(new Vector3(0, 0, 0), new Vector3(X_Length, 0, 0), Color_FFloorLine);
            DebugShapeRenderer.AddLine(new Vector3(0, 0, Z_Width), new Vector3(X_Length, 0, Z_Width), Color_FFloorLine);
            //
            DebugShapeRenderer.AddLine(new Vector3(0, 0, 0), new Vector3(0, 0, Z_Width), Color_FFloorLine);
            DebugShapeRenderer.AddLine(new Vector3(X_Length, 0, 0), new Vector3(X_Length, 0, Z_Width), Color_FFloorLine);
            
            DebugShapeRenderer.AddLine(new Vector3(0, Y_Height, 0), new Vector3(X_Length, Y_Height, 0), Color_FCielingLine);
            DebugShapeRenderer.AddLine(new Vector3(0, Y_Height, Z_Width), new Vector3(X_Length, Y_Height, Z_Width), Color_FCielingLine);
            //
            DebugShapeRenderer.AddLine(new Vector3(0, Y_Height, 0), new Vector3(0, Y_Height, Z_Width), Color_FCielingLine);
            DebugShapeRenderer.AddLine(new Vector3(X_Length, Y_Height, 0), new Vector3(X_Length, Y_Height, Z_Width), Color_FCielingLine);
            
            //Left or Right
            if (selectionState == SelectionState.SideSelect && highLight == HighLight.LeftHighlight)
            {
                Color_FLeftLine = colHigh;
            }
            if (selectionState == SelectionState.SideSelect && highLight == HighLight.RightHighlight)
            {
                Color_FRightLine = colHigh;
            }
            //Can't have both.
            DebugShapeRenderer.AddLine(new Vector3(0, 0, 0), new Vector3(0, Y_Height, 0), Color_FLeftLine);
            DebugShapeRenderer.AddLine(new Vector3(X_Length, 0, 0), new Vector3(X_Length, Y_Height, 0), Color_FLeftLine);
            //
            DebugShapeRenderer.AddLine(new Vector3(0, 0, 0), new Vector3(X_Length, 0, 0), Color_FLeftLine);
            DebugShapeRenderer.AddLine(new Vector3(0, Y_Height, 0), new Vector3(X_Length, Y_Height, 0), Color_FLeftLine);
            
            DebugShapeRenderer.AddLine(new Vector3(0, 0, Z_Width), new Vector3(0, Y_Height, Z_Width), Color_FRightLine);
            DebugShapeRenderer.AddLine(new Vector3(X_Length, 0, Z_Width), new Vector3(X_Length, Y_Height, Z_Width), Color_FRightLine);
            //
            DebugShapeRenderer.AddLine(new Vector3(0, 0, Z_Width), new Vector3(X_Length, 0, Z_Width), Color_FRightLine);
            DebugShapeRenderer.AddLine(new Vector3(0, Y_Height, Z_Width), new Vector3(X_Length, Y_Height, Z_Width), Color_FRightLine);

            //Front or Back
            if (selectionState == SelectionState.SideSelect && highLight == HighLight.FrontHighlight)
            {
                Color_FFrontLine = colHigh;
            }
            if (selectionState == SelectionState.SideSelect && highLight == HighLight.BackHighlight)
            {
                Color_FBackLine = colHigh;
            }
            //Can't have both.
            DebugShapeRenderer.AddLine(new Vector3(0, 0, 0), new Vector3(0, Y_Height, 0), Color_FFrontLine);
            DebugShapeRenderer.AddLine(new Vector3(0, 0, Z_Width), new Vector3(0, Y_Height, Z_Width), Color_FFrontLine);
            //  
            DebugShapeRenderer.AddLine(new Vector3(0, 0, 0), new Vector3(0, 0, Z_Width), Color_FFrontLine);
            DebugShapeRenderer.AddLine(new Vector3(0, Y_Height, 0), new Vector3(0, Y_Height, Z_Width), Color_FFrontLine);

            DebugShapeRenderer.AddLine(new Vector3(X_Length, 0, 0), new Vector3(X_Length, 0, Z_Width), Color_FBackLine);
            DebugShapeRenderer.AddLine(new Vector3(X_Length, Y_Height, 0), new Vector3(X_Length, Y_Height, Z_Width), Color_FBackLine);
            //
            DebugShapeRenderer.AddLine(new Vector3(X_Length, 0, 0), new Vector3(X_Length, Y_Height, 0), Color_FBackLine);
            DebugShapeRenderer.AddLine(new Vector3(X_Length, 0, Z_Width), new Vector3(X_Length, Y_Height, Z_Width), Color_FBackLine);

            //Draw the placed pillars inside the box, then the selector over them:
            DrawPillars(Array_Pillar_Floor, X_Length, Z_Width, viewMatrix, projection);
            DrawPillars(Array_Pillar_Ceiling, X_Length, Z_Width, viewMatrix, projection);
            DrawPillars(Array_Pillar_Left, X_Length, Y_Height, viewMatrix, projection);
            DrawPillars(Array_Pillar_Right, X_Length, Y_Height, viewMatrix, projection);
            DrawPillars(Array_Pillar_Front, Z_Width, Y_Height, viewMatrix, projection);
            DrawPillars(Array_Pillar_Back, Z_Width, Y_Height, viewMatrix, projection);

            //Draw Object Information:
            try
            {
                // The exception is swallowed, for example while the grid is still the placeholder
                // with no pillar at the cursor.
                Array_Pillar_SelectionGrid[SlctX, SlctY].DrawAlphaModel(ScreenManager, viewMatrix, projection);
            }
            catch
            {
            }

            //Line Drwaing Code: Drag the lines to object lenght width and height
            DebugShapeRenderer.AddLine(new Vector3(0, Y_Height, 0), new Vector3(0, 0, 0), Color.Yellow);
            // Axis markers from the origin: yellow along height, red along width (z), green along
            // length (x).
            DebugShapeRenderer.AddLine(new Vector3(0, 0, Z_Width), new Vector3(0, 0, 0), Color.Red);
            DebugShapeRenderer.AddLine(new Vector3(X_Length, 0, 0), new Vector3(0, 0, 0), Color.Green);

            // Renders all the lines queued above with this frame's camera.
            DebugShapeRenderer.Draw(gameTime, viewMatrix, projection);


            spriteBatch.Begin();
            string text = "Debug Text";
            // The first assignment is replaced at once. The shown text is the selection mode, a
            // rule line and, when the cursor's pillar exists, its type.
            text = "Selection Mode: " + selectionState + "\n=================\n";
            try
            {
                text = text + "Pillar Type: " + Array_Pillar_SelectionGrid[SlctX, SlctY].pillarType;
            }
            catch
            {
            }
            // Anchored 300 pixels above the bottom edge, 50 from the left.
            spriteBatch.DrawString(ScreenManager.tinyFont, text, new Vector2(50, ScreenManager.GraphicsDevice.Viewport.Height - 300), Color.White);

            // Both panels are drawn every frame, at the widths chosen above; in construction they
            // are thin strips.
            spriteBatch.Draw(ScreenManager.blankTexture, Rect_GlobalVar, Color.Black * transparent_Alpha);
            spriteBatch.Draw(ScreenManager.blankTexture, Rect_PilVar, Color.Black * transparent_Alpha);
            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            DrawMenu(gameTime);
            // The fade runs during transitions or whenever the pause fade is above zero.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // For example, fully transitioned in with pauseAlpha at 1, Lerp(0, 1, 0.5) gives
                // an alpha of 0.5.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }

        /// <summary>
        /// Draws the pillars of one face inside the current box; empty ones draw nothing.
        /// </summary>
        private void DrawPillars(SB_Pillar[,] pillars, int sizeI, int sizeJ, Matrix view, Matrix projection)
        {
            // The loops stop at the current box size, so pillars beyond it stay in the arrays but
            // are not drawn, in the same way that SaveCustomFile skips them.
            for (int i = 0; i < sizeI; i++)
            {
                for (int j = 0; j < sizeJ; j++)
                {
                    pillars[i, j].DrawAlphaModelPillar(ScreenManager, view, projection);
                }
            }
        }
        #endregion
        
        #region Selection Movements:
        /// <summary>
        /// Moves the cursor one step by trying the new index and undoing the step if reading it
        /// throws. The limit is therefore the face array's 0..59 range, not the current box size.
        /// </summary>
        private void SelectionUp()
        {
            if (selectionState == SelectionState.FloorSelect
               || selectionState == SelectionState.CielingSelect)
            {
            }
            try
            {
                SlctY++;
                Array_Pillar_SelectionGrid[SlctX, SlctY].Highlight = true;
            }
            catch
            {
                SlctY--;
            }
            // Runs after either outcome, so the cursor's pillar is marked whether the step worked
            // or was undone.
            Array_Pillar_SelectionGrid[SlctX, SlctY].Highlight = true;
        }
        /// <summary>
        /// Same step-and-undo rule as SelectionUp, toward index 0 on the second axis.
        /// </summary>
        private void SelectionDown()
        {
            try
            {
                SlctY--;
                Array_Pillar_SelectionGrid[SlctX, SlctY].Highlight = true;
            }
            catch
            {
                SlctY++;
            }
            Array_Pillar_SelectionGrid[SlctX, SlctY].Highlight = true;
        }
        /// <summary>
        /// Same step-and-undo rule, toward index 0 on the first axis.
        /// </summary>
        private void SelectionLeft()
        {
            try
            {
                SlctX--;
                Array_Pillar_SelectionGrid[SlctX, SlctY].Highlight = true;
            }
            catch
            {
                SlctX++;
            }
            Array_Pillar_SelectionGrid[SlctX, SlctY].Highlight = true;
        }
        /// <summary>
        /// Same step-and-undo rule, toward the array's end on the first axis.
        /// </summary>
        private void SelectionRight()
        {
            try
            {
                SlctX++;
                Array_Pillar_SelectionGrid[SlctX, SlctY].Highlight = true;
            }
            catch
            {
                SlctX--;
            }
            Array_Pillar_SelectionGrid[SlctX, SlctY].Highlight = true;
        }
        #endregion
        #region Menu Stuff:
        /// <summary>
        /// Moves the shared index through the shown list with wrap-around and plays the menu
        /// sounds. For example, index 4 left over from the six global entries falls back to 0 when
        /// the two-entry pillar list is shown.
        /// </summary>
        public void HandleMenuInput(InputState input)
        {
            // The index is shared between the menu groups, so it is first brought into the range
            // of the list now shown.
            if (selectedEntry >= menuEntriesToModify.Count)
                selectedEntry = 0;

            if (input.IsMenuUp(ControllingPlayer))
            {
                ScreenManager.SoundEffect_MenuSound1.Play();
                selectedEntry--;

                // The selection wraps around at both ends.
                if (selectedEntry < 0)
                    selectedEntry = menuEntriesToModify.Count - 1;

            }

            if (input.IsMenuDown(ControllingPlayer))
            {
                ScreenManager.SoundEffect_MenuSound1.Play();
                selectedEntry++;

                if (selectedEntry >= menuEntriesToModify.Count)
                    selectedEntry = 0;
            }

            PlayerIndex player;
            if (input.IsMenuSelect(ControllingPlayer, out player))
            {
                ScreenManager.SoundEffect_MenuConfirm.Play();
                OnSelectEntry(selectedEntry, player);
            }
        }


        /// <summary>
        /// Raises the entry's own Selected event, which reaches the handlers attached in
        /// LoadContent.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            menuEntriesToModify[entryIndex].OnSelectEntry(playerIndex);
        }
        /// <summary>
        /// Places each entry of the shown list, one under another, from a start point chosen by the
        /// menu group, with a slide during transitions and a slow sideways sway.
        /// </summary>
        protected void UpdateMenuEntryLocation()
        {
            // make the menu slide into place during transitions, using a
            // power curve to make things look more interesting (this makes
            // the movement slow down as it nears the end).
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);
            Vector2 position;

            // The global list starts on the left and the pillar list at 80% of the viewport width.
            // Construction puts the list at -200,-200, off the top-left, so the list left over
            // from the last group is not seen.
            if (menuGroup == MenuGroup.GlobalVariables)
            {
                position = new Vector2(50, 200);
            }
            else if (menuGroup == MenuGroup.MainConstruction)
            {
                position = new Vector2(-200, -200);
            }
            else if (menuGroup == MenuGroup.PillarVariables)
            {
                position = new Vector2(this.ScreenManager.GraphicsDevice.Viewport.Width * .8f, 200);
            }
            else
            {
                position = new Vector2(-200, -200);
            }

            // update each menu entry's location in turn
            for (int i = 0; i < menuEntriesToModify.Count; i++)
            {
                MenuEntry menuEntry = menuEntriesToModify[i];

                // LEFT JUSTIFIED:
                if (ScreenState == ScreenState.TransitionOn)
                    position.X -= transitionOffset * 256;
                else
                    position.X += transitionOffset * 512;

                // The sway swings 30 pixels either way. With t in milliseconds, sin(t/5000)
                // repeats about every 31 seconds.
                menuEntry.Position = position + new Vector2(30 * (float)Math.Sin(t / 5000), 0);
                // Each next entry goes 18 pixels below the bottom of this one.
                position.Y += menuEntry.GetHeight(this) + 18;
            }
        }

        /// <summary>
        /// Updates the menu.
        /// </summary>
        public void UpdateMenuEntry(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Adds only the milliseconds part of the elapsed time, which is enough for per-frame
            // steps under a second.
            t += gameTime.ElapsedGameTime.Milliseconds;
            // Update each nested MenuEntry object.
            for (int i = 0; i < menuEntriesToModify.Count; i++)
            {
                // No entry counts as selected while the screen is inactive, so no entry shows its
                // selected look while another screen has focus.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntriesToModify[i].Update(this, isSelected, gameTime);
            }
        }

        /// <summary>
        /// Draws the menu.
        /// </summary>
        public void DrawMenu(GameTime gameTime)
        {
            // make sure our entries are in the right place before we draw them
            UpdateMenuEntryLocation();
            
            GraphicsDevice device = ScreenManager.GraphicsDevice;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            Vector2 titlePosition = new Vector2(device.Viewport.Width / 5, 80);
            // The origin is the centre of the title text, so the title is drawn centred on its
            // anchor point.
            Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;
            Color titleColor = Color.DarkOrange * TransitionAlpha;
            float titleScale = 1.0f;

            titlePosition.Y -= transitionOffset * 50;

            // Draw each menu entry in turn.
            spriteBatch.Begin();

            for (int i = 0; i < menuEntriesToModify.Count; i++)
            {
                MenuEntry menuEntry = menuEntriesToModify[i];

                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, isSelected, gameTime);

            }
            // The title is anchored to the first entry, 8 pixels to the right and 18 pixels above
            // it, so it moves and sways with the list; with an empty list no title is drawn.
            if (menuEntriesToModify.Count > 0)
            {
                spriteBatch.DrawString(font, menuTitle, menuEntriesToModify[0].Position - new Vector2(-8, 18), titleColor, 0,
                   titleOrigin, titleScale, SpriteEffects.None, 0);

            }
            spriteBatch.End();
        }
        #endregion
    }
}
