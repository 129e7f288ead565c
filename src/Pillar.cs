/*
 * Base type for grid pillars: it places the model, moves it, and keeps its collision boxes in
 * step. LoadContent must run before Update or any draw, since it builds Matrix_Pillar from
 * Orientation, picks MovementAxis and the side boxes, and computes BB_Main from the model. Update
 * eases the position toward RequestedPosition through Smooth and shifts every box by the same
 * per-frame delta, but only for the five moving colours. The hit methods and MoveAlongAxis change
 * the target, the flags and the smoothing values that Update reads. A stasis hit raises a
 * multiplier to 8, and it falls back to 1 after 1000 frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
//Reference Directives
using System;
using System.Collections.Generic;


namespace GRID_XNA_INDIE
{
    public class Pillar
    {

        //Necessary Variables for Collision Detection for Plane
        ModelProcessor ModelProcessor;

        /// <summary>
        /// Compared as a plain string. Only "Red", "Blue", "Green", "Orange" and "White" move in
        /// Update, and "Orange" ignores electric hits.
        /// </summary>
        public string ColourOfPillar;

        /// <summary>
        /// Matched exactly, including the spelling "Cieling". Any other value gets axis (1,0,0), no
        /// rotation and no side boxes.
        /// </summary>
        public string Orientation;
        /// <summary>
        /// Passed to ModelProcessor to build BB_Main after an orientation offset; DrawPillar later
        /// overwrites it with Matrix_Pillar.
        /// </summary>
        public Matrix Matrix_BB;
        /// <summary>
        /// World matrix of the pillar; its Translation is the pillar's live position and every draw
        /// method uses it.
        /// </summary>
        public Matrix Matrix_Pillar;
        public Model model;
        public Random responseTime;
        public Color defulatColor;
        /// <summary>
        /// Once set, these boxes are moved only by the per-frame delta in Update and are never
        /// rebuilt from the model.
        /// </summary>
        public BoundingBox BB_Main;
        public BoundingBox BB_Upper;
        public BoundingBox BB_Lower;
        public BoundingBox BB_Front;
        public BoundingBox BB_Back;
        public BoundingBox BB_Left;
        public BoundingBox BB_Right;
        public float originalResp;
        Matrix world;

        //Variables for Pillar Movement
        public Vector3 RequestedPosition = Vector3.Zero;
        /// <summary>
        /// Last frame's movement, added to the Min and Max of every box.
        /// </summary>
        public Vector3 DifferenceBtwnPosition = Vector3.Zero;
        public Vector3 PreviousPosition = Vector3.Zero;
        public Vector3 OriginialPosition = Vector3.Zero;
        /// <summary>
        /// Unit direction of travel chosen per orientation, used by MoveAlongAxis and by
        /// BluePillar's hit target.
        /// </summary>
        public Vector3 MovementAxis = Vector3.Zero;
        /// <summary>
        /// Recomputed each Update only for Floor, LeftWall and RightWall.
        /// </summary>
        public Vector3 CenterPoint = Vector3.Zero;
        /// <summary>
        /// BluePillar uses it as the count of frames without contact.
        /// </summary>
        public int counter = 0;

        public float GreenBounceAmount = 0.2f;

        public bool isBlueInContact = false;
        /// <summary>
        /// Smoothing argument passed to Smooth.SmoothVector after being multiplied by
        /// RespTime_Multiple.
        /// </summary>
        public double respTme = 9;
        public int timeTillRetract = 300;
        public bool updatePillar = false;
        public bool isPhysicsActive = false;
        public bool isInWithContactPlayer = false;
        public bool removeFromUpdate = false;
        public bool isInUpateList = false;
        public bool hitByElectBall = false;
        public bool hitByStasisBall = false;

        //Variables for Electric Ball
        public BoundingBox BB_OutOfBounds = new BoundingBox();

        //Variables for Stasis Ball
        int BeenHitStartCount = 0;
        /// <summary>
        /// Eased toward RespTime_Multiple_WhatItShouldBe with factor 4 on each moving Update.
        /// </summary>
        public float RespTime_Multiple = 1.0f;
        /// <summary>
        /// Set to 8 by a stasis hit and back to 1 after 1000 further Updates.
        /// </summary>
        float RespTime_Multiple_WhatItShouldBe = 1.0f;

        //Variables for Death Wall
        public float minCheckPoint = 0.5f;
        public float FinalRespTime = 8f;

        /// <summary>
        /// BoundingBox is a struct, so LoadContent adds copies taken before the orientation switch
        /// assigns the boxes; later changes don't reach these entries.
        /// </summary>
        List<BoundingBox> List_BB = new List<BoundingBox>();
        float BBOffset = 0.1f;
        float BBDepth = 0.5f;

        /// <summary>
        /// Offsets from the translation to CenterPoint. For example, a Floor pillar at (2,0,3) gets
        /// centre (1.5,-4,2.5).
        /// </summary>
        Vector3 Vec3_Flr = new Vector3(0.5f, 4f, 0.5f);
        Vector3 Vec3_LftWll = new Vector3(0.5f, 0.5f, -4f);
        Vector3 Vec3_RgtWll = new Vector3(-0.5f, 0.5f, 4f);

        /// <summary>
        /// Lets subclasses such as BluePillar set the fields themselves.
        /// </summary>
        public Pillar()
        {
        }

        /// <summary>
        /// PreviousPosition starts at home so the first delta is small.
        /// </summary>
        public Pillar(Model modelToAdd, string orientation, Vector3 position)
        {
            this.model = modelToAdd;
            this.Orientation = orientation;
            this.RequestedPosition = position;
            this.OriginialPosition = position;
            this.PreviousPosition = position;
        }

        /// <summary>
        /// Each call resets Matrix_Pillar to identity but appends three more entries to List_BB.
        /// </summary>
        public virtual void LoadContent(ContentManager content)
        {
            this.Matrix_Pillar = Matrix.Identity;

            // originalResp keeps this starting value as a float.
            respTme = 9;
            originalResp = (float)respTme;
            List_BB.Add(this.BB_Front);
            List_BB.Add(this.BB_Left);
            List_BB.Add(this.BB_Upper);

            switch (this.Orientation)
            {
                case ("Floor"):

                    // Quarter turn about Z for a pillar standing on the floor.
                    this.Matrix_Pillar *= Matrix.CreateFromAxisAngle(new Vector3(0, 0, 1), MathHelper.ToRadians(90));


                    this.MovementAxis = new Vector3(0, 1, 0);

                    this.BB_Upper = new BoundingBox(OriginialPosition + new Vector3(0, 0.25f, 0),
                        OriginialPosition + new Vector3(-1, 0, -1));

                    this.BB_Front = new BoundingBox(OriginialPosition + new Vector3(-1.05f, -8, -1),
                        OriginialPosition + new Vector3(0.05f, -1, 0));

                    this.BB_Left = new BoundingBox(OriginialPosition + new Vector3(-1, -8, -1.25f), 
                        OriginialPosition + new Vector3(0, -1, 0.25f));

                    this.CenterPoint = this.OriginialPosition - new Vector3(0.5f, 0, 0.5f);

                    break;

                // Sets only rotation and axis; the side boxes keep their default values.
                case ("Cieling"):

                    this.Matrix_Pillar *= Matrix.CreateFromAxisAngle(new Vector3(0, 0, -1), MathHelper.ToRadians(90));
                    this.MovementAxis = new Vector3(0, -1, 0);

                    break;

                case ("RightWall"):

                    this.Matrix_Pillar *= Matrix.CreateFromAxisAngle(new Vector3(0, 1, 0), MathHelper.ToRadians(90));

                    this.MovementAxis = new Vector3(0, 0, -1);

                    this.BB_Upper = new BoundingBox(OriginialPosition + new Vector3(-0.75f, 1, 0.75f),
                        OriginialPosition + new Vector3(-0.25f, 1.1f, 8));
                    this.BB_Front = new BoundingBox(OriginialPosition + new Vector3(-1.5f, 0, 0),
                        OriginialPosition + new Vector3(0.5f, 1, 8));
                    this.BB_Left = new BoundingBox(OriginialPosition + new Vector3(-1f, 0.1f, -0.5f),
                         OriginialPosition + new Vector3(0f, 0.9f, 0.5f));

                    this.CenterPoint = this.OriginialPosition + new Vector3(-0.5f, 0.5f, 0);

                    // ColourOfPillar is set by each subclass's constructor; only LaserWallPillar
                    // sets "LaserWall".
                    if (ColourOfPillar == "LaserWall")
                    {
                        // A laser wall gets a wider contact box: 4 units across X and up to 4.9 in
                        // Y.
                        BB_Left = new BoundingBox(OriginialPosition + new Vector3(-4f, 0.1f, -0.5f),
                         OriginialPosition + new Vector3(0f, 4.9f, 0.5f));
                    }
                    break;

                case ("LeftWall"):

                    this.Matrix_Pillar *= Matrix.CreateFromAxisAngle(new Vector3(0, 1, 0), MathHelper.ToRadians(-90));

                    this.MovementAxis = new Vector3(0, 0, 1);

                    this.BB_Upper = new BoundingBox(OriginialPosition + new Vector3(0.25f, 1, -7.5f),
                        OriginialPosition + new Vector3(0.75f, 1.1f, -0.75f));
                    this.BB_Front = new BoundingBox(OriginialPosition + new Vector3(-0.25f, 0, -7.5f),
                        OriginialPosition + new Vector3(1.25f, 1, -0.25f));
                    this.BB_Left = new BoundingBox(OriginialPosition + new Vector3(0.1f, 0.1f, 0f),
                         OriginialPosition + new Vector3(0.9f, 0.9f, 0.5f));

                     this.CenterPoint = this.OriginialPosition + new Vector3(0.5f, 0.5f, 0);

                    if (ColourOfPillar == "LaserWall")
                    {
                        BB_Left = new BoundingBox(OriginialPosition + new Vector3(0.1f, 0.1f, 0f),
                         OriginialPosition + new Vector3(3.9f, 4.9f, 0.5f));
                    }

                    break;

                case ("BackWall"):

                    // A half turn about Y.
                    this.Matrix_Pillar *= Matrix.CreateFromAxisAngle(new Vector3(0, 1, 0), MathHelper.Pi);
                    this.MovementAxis = new Vector3(-1, 0, 0);

                    this.BB_Upper = new BoundingBox(OriginialPosition + new Vector3(0.5f, 1, 0.25f),
                        OriginialPosition + new Vector3(7.5f, 1.25f, 0.75f));
                    this.BB_Front = new BoundingBox(OriginialPosition + new Vector3(-0.75f, 0.1f, 0.1f),
                        OriginialPosition + new Vector3(0f, 0.9f, 0.9f));
                    this.BB_Left = new BoundingBox(OriginialPosition + new Vector3(0f, 0, -0.25f),
                         OriginialPosition + new Vector3(7.75f, 1, 1.25f));

                    break;

                // No rotation; the model's own facing is used.
                case ("FrontWall"):

                    this.MovementAxis = new Vector3(1, 0, 0);

                    this.BB_Upper = new BoundingBox(OriginialPosition + new Vector3(-7.5f, 1, -0.75f),
                        OriginialPosition + new Vector3(-0.5f, 1.25f, -0.25f));
                    this.BB_Front = new BoundingBox(OriginialPosition + new Vector3(0f, 0.1f, -0.9f),
                        OriginialPosition + new Vector3(0.75f, 0.9f, -0.1f));
                    this.BB_Left = new BoundingBox(OriginialPosition + new Vector3(-7.75f, 0, -1.25f),
                         OriginialPosition + new Vector3(0f, 1, 0.25f));
                    break;

                default:

                    this.MovementAxis = new Vector3(1, 0, 0);
                    break;
            }

            // Scaling comes after the rotation, so the model is turned first and then halved.
            this.Matrix_Pillar *= Matrix.CreateScale(0.5f);
            // Setting Translation overwrites the fourth row, so the position is neither scaled nor
            // rotated.
            this.Matrix_Pillar.Translation = this.OriginialPosition;
            this.Matrix_BB = this.Matrix_Pillar;
         

            // Side walls raise minCheckPoint to 4; Floor and both side walls place CenterPoint
            // from the final translation.
            switch (this.Orientation)
            {
                case ("Floor"):
                    this.CenterPoint = this.Matrix_Pillar.Translation - Vec3_Flr;
                    
                    break;

                case ("LeftWall"):
                    this.CenterPoint = this.Matrix_Pillar.Translation + Vec3_LftWll;
                    minCheckPoint = 4f;
                    break;

                case ("RightWall"):
                    this.CenterPoint = this.Matrix_Pillar.Translation + Vec3_RgtWll;
                    minCheckPoint = 4f;

                    break;
                default:
                Matrix_BB.Translation += new Vector3(0, 0, -1);
                    break;
            }
            // Built only after Matrix_BB holds its first offset.
            ModelProcessor = new ModelProcessor(model);

            // Together with the switch above, the offsets of Matrix_BB are: Floor (0,0,-1),
            // LeftWall (1,0,0), RightWall (-1,0,0), BackWall (0,0,0), and Cieling, FrontWall or
            // any unknown orientation (0,0,-2).
            switch (this.Orientation)
            {
                case ("Floor"):

                    this.Matrix_BB.Translation += new Vector3(0, 0, -1);
                    break;
                case ("Cieling"):

                    this.Matrix_BB.Translation += new Vector3(0, 0, -1);
                    break;
                case ("LeftWall"):
                    Matrix_BB.Translation += new Vector3(1, 0, 0);
                    break;
                case ("RightWall"):
                    Matrix_BB.Translation += new Vector3(-1, 0, 0);
                    break;
                case ("BackWall"):
                    Matrix_BB.Translation += new Vector3(0, 0, 1);
                    break;
                default:
                    Matrix_BB.Translation += new Vector3(0, 0, -1);
                    break;
            }



            // The only place BB_Main is computed from the model.
            BB_Main = ModelProcessor.UpdateBoundingBox(Matrix_BB);

        }

        public void UnloadContent()
        {
        }

        /// <summary>
        /// Moves the pillar one smoothing step and drags every box with it by the same delta.
        /// </summary>
        public virtual void Update(GameTime gameTime, ScreenManager screenManager)
        {
            // The boxes below follow each step the model takes, in every scene state, so they
            // stay on the model.
            PreviousPosition = Matrix_Pillar.Translation;

            // Stasis timer: the target of 8 returns to 1 on the 1001st Update after a hit, then
            // the multiplier eases down.
            if (RespTime_Multiple_WhatItShouldBe == 8f)
            {
                BeenHitStartCount++;
                if (BeenHitStartCount > 1000)
                {
                    RespTime_Multiple_WhatItShouldBe = 1f;
                    BeenHitStartCount = 0;
                }
            }
          
            // Pillars of other colours, including an unset or "LaserWall" colour, keep their
            // position and boxes unchanged here.
            if (this.ColourOfPillar == "Red" || this.ColourOfPillar == "Blue" ||
                this.ColourOfPillar == "Green" || this.ColourOfPillar == "Orange" || this.ColourOfPillar == "White")
            {
                RespTime_Multiple = Smooth.SmoothFloat(RespTime_Multiple, RespTime_Multiple_WhatItShouldBe, 4f);
                // For example, a respTme of 8 with a multiplier of 8 passes 64 to SmoothVector.
                Matrix_Pillar.Translation = Smooth.SmoothVector(Matrix_Pillar.Translation, RequestedPosition, (float)respTme * RespTime_Multiple);

                switch (Orientation)
                {
                    case ("Floor"):
                        this.CenterPoint = this.Matrix_Pillar.Translation - this.Vec3_Flr;
                        break;

                    case ("LeftWall"):
                        this.CenterPoint = this.Matrix_Pillar.Translation + this.Vec3_LftWll;

                        break;

                    case ("RightWall"):
                        this.CenterPoint = this.Matrix_Pillar.Translation + this.Vec3_RgtWll;

                        break;
                    default:
                        // BB_Main is not rebuilt from Matrix_BB in Update; it follows through the
                        // delta below instead.
                        Matrix_BB.Translation += Vector3.Forward;
                        break;
                }
                // For example, moving from (0,0,0) to (0,0.5,0) lifts every box by 0.5 on Y.
                DifferenceBtwnPosition = Matrix_Pillar.Translation - PreviousPosition;

                BB_Main.Max += DifferenceBtwnPosition;
                BB_Main.Min += DifferenceBtwnPosition;

                BB_Upper.Max += DifferenceBtwnPosition;
                BB_Upper.Min += DifferenceBtwnPosition;

                BB_Back.Max += DifferenceBtwnPosition;
                BB_Back.Min += DifferenceBtwnPosition;

                BB_Front.Max += DifferenceBtwnPosition;
                BB_Front.Min += DifferenceBtwnPosition;

                BB_Left.Max += DifferenceBtwnPosition;
                BB_Left.Min += DifferenceBtwnPosition;

                BB_Lower.Max += DifferenceBtwnPosition;
                BB_Lower.Min += DifferenceBtwnPosition;

                BB_Right.Max += DifferenceBtwnPosition;
                BB_Right.Min += DifferenceBtwnPosition;

            }

        }

        /// <summary>
        /// Every mesh effect must be a BasicEffect, since foreach casts each one. The blend and
        /// depth states set here are left on the device.
        /// </summary>
        public virtual void DrawPillarNORMALLY(ScreenManager ScreenManager, Matrix view,
            Matrix projection)
        {
            Matrix world = Matrix_Pillar;
            ScreenManager.GraphicsDevice.BlendState = BlendState.AlphaBlend;
            ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            
            Matrix[] transforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {

                    effect.EnableDefaultLighting();
                    // Bone transforms come first so each mesh part keeps its place inside the
                    // model before the pillar matrix applies.
                    effect.World = transforms[mesh.ParentBone.Index] * world;
                    effect.View = view;
                    effect.Projection = projection;
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// Draws ScreenManager.Model_Lightning at the pillar's place, lit white and at 0.75 alpha;
        /// BluePillar reaches it through its hit animation.
        /// </summary>
        public virtual void DrawBallNORMALLY(ScreenManager ScreenManager, Matrix view, Matrix projection)
        {
            // The 3x scale acts before the pillar's 0.5 scale, giving a net factor of 1.5.
            Matrix world = Matrix.CreateScale(3)*Matrix_Pillar;
            Model mod = ScreenManager.Model_Lightning;
           
           ScreenManager.GraphicsDevice.BlendState = BlendState.AlphaBlend;
            ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            Matrix[] transforms = new Matrix[mod.Bones.Count];
            mod.CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh mesh in mod.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.World = transforms[mesh.ParentBone.Index] * world;
                    effect.EmissiveColor = Vector3.One;
                    effect.Alpha = .75f;
                    effect.View = view;
                    effect.Projection = projection;
                }
                mesh.Draw();
            }
        }
        
        /// <summary>
        /// Each mesh effect needs a technique with this name and World, View and Projection
        /// parameters.
        /// </summary>
        public virtual void DrawPillar(ScreenManager ScreenManager, Matrix view,
            Matrix projection, String effectTechniqueName)
        {
            // Discards the LoadContent offsets of Matrix_BB; BB_Main is not recomputed from it
            // here.
            Matrix_BB = Matrix_Pillar;
            Matrix[] transforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    //Changing the technique to the correct one
                    effect.CurrentTechnique = effect.Techniques[effectTechniqueName];

                    Matrix world =transforms[mesh.ParentBone.Index] * Matrix_Pillar;

                    effect.Parameters["World"].SetValue(world);
                    effect.Parameters["View"].SetValue(view);
                    effect.Parameters["Projection"].SetValue(projection);
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// Subclasses call this first and add their own movement.
        /// </summary>
        public virtual void EBallHit_Activate()
        {
            if (this.ColourOfPillar == "Orange")
            {
                //Can't be hit by electric ball
            }
            else
            {
                this.removeFromUpdate = false;
                this.isInUpateList = true;
                this.hitByElectBall = true;
            }

        }

        /// <summary>
        /// Works for every colour, including Orange. Resetting the counter makes a repeated hit
        /// restart the 1000-frame window.
        /// </summary>
        public virtual void StasisBallHit_Activate()
        {
            this.removeFromUpdate = false;
            this.isInUpateList = true; 
            RespTime_Multiple_WhatItShouldBe = 8f;
            BeenHitStartCount = 0;
          
        }

        /// <summary>
        /// Adds to the existing target, so two calls with Length 2 on a Floor pillar raise it by 4.
        /// </summary>
        public virtual void MoveAlongAxis(float Length, int NewRespTime)
        {
            RequestedPosition += MovementAxis * Length;

            this.respTme = NewRespTime;

        }
        /// <summary>
        /// Clears only updatePillar; the target and position stay as they are.
        /// </summary>
        public virtual void DeactivatePillar()
        {
            this.updatePillar = false;
        }

    }
}
