/*
 * Represents one pillar cell with an orientation, a colour type and two renderable pieces: a
 * translucent selector block and the coloured pillar itself. LoadContent must run before either
 * draw, because it derives MovementAxis and both world matrices from Orientation and the
 * constructor's position, then overwrites OriginialPosition with the pillar's resting point.
 * ChangePillarTyp cycles the colour. DrawAlphaModelPillar places the pillar at OriginialPosition
 * plus PillarExtension along MovementAxis, and MoveAlongAxis accumulates a separate
 * RequestedPosition. Both draw methods clear Highlight, so callers must set it again each frame
 * before drawing.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// A pillar is unit that makes up the stages walls, floors and deadly pillars
    /// </summary>
    public class SB_Pillar
    {

        #region Variable

        /// <summary>
        /// Holds the grid position from the constructor until LoadContent replaces it with the
        /// pillar matrix's translation. After that it is the rest point DrawAlphaModelPillar
        /// extends from.
        /// </summary>
        public Vector3 OriginialPosition = Vector3.Zero;

        /// <summary>
        /// A unit vector chosen by Orientation in LoadContent. It stays zero until LoadContent
        /// runs.
        /// </summary>
        public Vector3 MovementAxis = Vector3.Zero;

        public int timeTillRetract = 300;

        public bool Highlight = false;

        public string ColourOfPillar;

        public string Orientation;

        /// <summary>
        /// Distance along MovementAxis applied on every DrawAlphaModelPillar call. For example, 1.5
        /// on a floor pillar raises it 1.5 units.
        /// </summary>
        public float PillarExtension = 0.0f;
        
        private float BBOffset = 0.1f;

        private float BBDepth = 0.5f;

        public float GreenBounceAmount = 0.5f;

        public Matrix Matrix_BB;

        public int Int_StayTime = 0;

        public Model model;

        public Matrix Matrix_Selector;

        public Matrix Matrix_Pillar;

        public int Int_Extention = 0;

        public int resp = 0;

        public Random responseTime;

        public double respTme;

        public int WaitToStartTime = 0;

        public Color defulatColor;

        /// <summary>
        /// A pillar of type Empty has no model in DrawAlphaModelPillar, so it draws nothing.
        /// </summary>
        public PillarType pillarType = PillarType.Empty;

        public int PillarIndex = 0;

        /// <summary>
        /// ChangePillarTyp steps through these with enum arithmetic, so the values must stay
        /// consecutive from Empty = 0 to Green = 6.
        /// </summary>
        public enum PillarType
        {
            Empty = 0,
            White = 1,
            Grey = 2,
            Red = 3,
            Orange = 4,
            Blue = 5,
            Green = 6
        }

        #endregion

        public SB_Pillar()
        {

        }

        public SB_Pillar(string orientation, Vector3 position)
        {
            Orientation = orientation;

            OriginialPosition = position;
        }

        #region Loading and Unloading

        /// <summary>
        /// Load Pillar Model
        /// </summary>
        public virtual void LoadContent(ContentManager content)
        {
            //Model stuff
            Matrix_Selector = Matrix.Identity;

            // MoveAlongAxis replaces this with the caller's value.
            respTme = 9;
           
            // Matching is exact and case-sensitive, so callers must pass the same spelling,
            // including "Cieling". Unknown strings get no rotation and the +X axis, the same as
            // "FrontWall".
            switch (Orientation)
            {
                case "Floor":
                    Matrix_Selector = Matrix_Selector * Matrix.CreateFromAxisAngle(new Vector3(0, 0, 1), (MathHelper.PiOver2));
                    MovementAxis = new Vector3(0, 1, 0);
                    break;

                case "Cieling":
                    Matrix_Selector = Matrix_Selector * Matrix.CreateFromAxisAngle(new Vector3(0, 0, -1), (MathHelper.PiOver2));
                    MovementAxis = new Vector3(0, -1, 0);
                    break;

                case "LeftWall":
                    Matrix_Selector = Matrix_Selector * Matrix.CreateFromAxisAngle(new Vector3(0, 1, 0), (-MathHelper.PiOver2));
                    MovementAxis = new Vector3(0, 0, 1);
                    break;

                case "RightWall":
                    Matrix_Selector = Matrix_Selector * Matrix.CreateFromAxisAngle(new Vector3(0, 1, 0), (MathHelper.PiOver2));
                    MovementAxis = new Vector3(0, 0, -1);
                    break;
                case "BackWall":
                    Matrix_Selector = Matrix_Selector * Matrix.CreateFromAxisAngle(new Vector3(0, 1, 0), MathHelper.Pi);
                    MovementAxis = new Vector3(-1, 0, 0);
                    break;
                case "FrontWall":
                    MovementAxis = new Vector3(1, 0, 0);
                    break;
                default:
                    MovementAxis = new Vector3(1, 0, 0);
                    break;
            }
            
            //Fix to Grid
            Matrix_Selector = Matrix_Selector * Matrix.CreateScale(0.5f);
            Matrix_Selector.Translation = OriginialPosition;

            // Both matrices copy the selector before the per-orientation offsets below, so each
            // one can be shifted separately.
            Matrix_BB = Matrix_Selector;
            Matrix_Pillar = Matrix_Selector;

            switch (Orientation)
            {
                case "Floor":
                    //Bounding Box
                    Matrix_Selector.Translation += new Vector3(1, 0, -0);
                    // For a floor pillar built at (1, 0, 1), the selector moves to (2, 0, 1) and
                    // the pillar to (2, 0, 2).
                    Matrix_Pillar.Translation += new Vector3(1, 0, 1);
                    break;
 
                case "Cieling":
                    //Bounding Box
                    Matrix_Selector.Translation += new Vector3(0, 0, -0);
                    break;
                case "LeftWall":
                    //Bounding Box
                    Matrix_Selector.Translation += new Vector3(1, 0, -0);
                    break;
                case "RightWall":
                    //Bounding Box
                    Matrix_Selector.Translation += new Vector3(0, 0, -0);
                    Matrix_Pillar.Translation += new Vector3(1, 0, 0);
                    break;
                case "BackWall":
                    //Bounding Box
                    Matrix_Selector.Translation += new Vector3(0, 0, 1);
                    Matrix_Pillar.Translation += new Vector3(0, 0, 0);
                    break;
                default:
                    //Bounding Box
                    Matrix_Selector.Translation += new Vector3(0, 0, -0);
                    Matrix_Pillar.Translation += new Vector3(0, 0, 1);
                    break;
            }

            // Lifts the selector 0.01 along its axis, off the surface it sits on. For the floor
            // example, it ends at (2, 0.01, 1).
            Matrix_Selector.Translation += MovementAxis * 0.01f;
            // From here on, OriginialPosition is the pillar's offset resting translation, for
            // example (2, 0, 2), and no longer the constructor's value.
            OriginialPosition = Matrix_Pillar.Translation;
        }

        /// <summary>
        /// Extra Cleanup
        /// </summary>
        public void UnloadContent()
        {
        }

        #endregion

        #region Update

        public virtual void Update(GameTime gameTime, ScreenManager screenManager)
        {
        }
        #endregion

        #region Draw

        /// <summary>
        /// used for drawring the selector
        /// </summary>
        public void DrawAlphaModel(ScreenManager ScreenManager,Matrix view, Matrix projection)
        {
            // Uses Matrix_Selector exactly as LoadContent left it. MoveAlongAxis and
            // PillarExtension do not move the selector.
            Matrix thisWorld = Matrix_Selector;

            Model ThisModel = ScreenManager.Model_BlankModel;

            if (Highlight == true)
            {
                // The highlighted blank model is used only for the frame where the caller set
                // Highlight.
                ThisModel = ScreenManager.Model_BlankModel_Highlight;
            }

            ScreenManager.GraphicsDevice.BlendState = BlendState.AlphaBlend;
            ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
        
            Matrix[] modelTransforms = new Matrix[ThisModel.Bones.Count];
            ThisModel.CopyAbsoluteBoneTransformsTo(modelTransforms);

            foreach (ModelMesh mesh in ThisModel.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {

                    effect.EnableDefaultLighting();
                    effect.World = modelTransforms[mesh.ParentBone.Index] * thisWorld;
                    // Half alpha together with full emissive colour gives an evenly lit,
                    // see-through block.
                    effect.Alpha = 0.5f;
                    effect.EmissiveColor = new Vector3(1f,1f,1f);
                    effect.View = view;
                    effect.Projection = projection;
                }

                mesh.Draw();
                // Clearing Highlight here means a later DrawAlphaModelPillar call in the same
                // frame sees it as false.
                Highlight = false;
            }
        }

        public void ChangePillarTyp()
        {
            // Green + 1 becomes 7, which is past Green, so the cycle wraps back to Empty: Empty →
            // White → Grey → Red → Orange → Blue → Green → Empty.
            pillarType = pillarType + 1;

            if(pillarType > PillarType.Green){pillarType = PillarType.Empty;}
        }

        /// <summary>
        /// used for drawing the pillers extra
        /// </summary>
        public void DrawAlphaModelPillar(ScreenManager ScreenManager, Matrix view, Matrix projection)
        {
            // The position is rebuilt on every draw. For example, a rest point of (2, 0, 2), axis
            // (0, 1, 0) and extension 1.5 give (2, 1.5, 2).
            Matrix_Pillar.Translation = OriginialPosition + MovementAxis * PillarExtension;

            Matrix thisWorld = Matrix_Pillar;

            // When no type below matches (Empty), ThisModel stays null and only the device states
            // are set.
            Model ThisModel =  null;

            if (pillarType == PillarType.White)
            {
                ThisModel = ScreenManager.Model_Pillar_White;
            }

            if (pillarType == PillarType.Grey)
            {
                ThisModel = ScreenManager.Model_Pillar_Grey;
            }

            if (pillarType == PillarType.Red)
            {
                ThisModel = ScreenManager.Model_Pillar_Red;
            }

            if (pillarType == PillarType.Orange)
            {
                ThisModel = ScreenManager.Model_Pillar_Orange;
            }

            if (pillarType == PillarType.Green)
            {
                ThisModel = ScreenManager.Model_Pillar_Green;
            }

            if (pillarType == PillarType.Blue)
            {
                ThisModel = ScreenManager.Model_Pillar_Blue;
            }

            ScreenManager.GraphicsDevice.BlendState = BlendState.AlphaBlend;
            ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            // Unhighlighted pillars get no specular and 0.75 emissive. A highlight raises these to
            // 0.5 specular and full emissive.
            float specForce = 0;
            float emissiveC = 0.75f;

            if (Highlight == true)
            {
                emissiveC = 1f;
                specForce = 0.5f;
            }

            if (ThisModel != null)
            {
                Matrix[] modelTransforms = new Matrix[ThisModel.Bones.Count];
                ThisModel.CopyAbsoluteBoneTransformsTo(modelTransforms);

                foreach (ModelMesh mesh in ThisModel.Meshes)
                {
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        effect.EnableDefaultLighting();
                        effect.World = modelTransforms[mesh.ParentBone.Index] * thisWorld;
                        effect.SpecularPower = specForce;
                        effect.SpecularColor = new Vector3(specForce, specForce, specForce);
                        effect.EmissiveColor = new Vector3(emissiveC,emissiveC, emissiveC);
                        effect.View = view;
                        effect.Projection = projection;
                    }

                    mesh.Draw();
                    // Highlight is cleared only when a model was drawn, so an Empty pillar keeps
                    // its flag.
                    Highlight = false;
                }
            }
        }

        #endregion

        #region Movement and Timer

        /// <summary>
        /// This is a public method that moves the pillar
        /// </summary>
        public virtual void MoveAlongAxis(float Length, int NewRespTime)
        {
            // Each call adds to the running total rather than replacing it. For example, a floor
            // pillar called twice with Length 2 reaches (0, 4, 0). The draw methods read
            // PillarExtension, not this value.
            RequestedPosition += MovementAxis * Length;
            respTme = NewRespTime;
        }

        /// <summary>
        /// The backing field starts as Vector3.Zero, so RequestedPosition begins at the origin.
        /// </summary>
        private Vector3 bc;
        public Vector3 RequestedPosition
        {
            get { return bc; }
            set { bc = value; }
        }
        #endregion
    }
}
