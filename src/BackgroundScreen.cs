#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
#endregion

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// The background screen sits behind all the other menu screens.
    /// It draws a background image that remains fixed in place regardless
    /// of whatever transitions the screens on top of it may be doing.
    /// </summary>
    class BackgroundScreen : GameScreen
    {
        #region Fields
        /// <summary>
        /// Always preset 0, looked up again on every access. Changing that index changes which
        /// passes Draw runs and which technique ApplyPostprocess picks.
        /// </summary>
        NonPhotoRealisticSettings Settings
        {
            get { return NonPhotoRealisticSettings.PresetSettings[0]; }
        }

        ContentManager content;


        Random random = new Random();


        float pauseAlpha;

        List<OpeningCube> List_OpeningCube = new List<OpeningCube>();
        Model Model_WhiteCube, Model_OrangeCube, Model_GrayCube;

        

        Texture2D sketchTexture;
        Texture2D playerTexture;
        

        Vector2 sketchJitter;
        TimeSpan timeToNextJitter;

        int ins = 0;
        #endregion

        // Post Process
        #region
        // Shader render targets:
        RenderTarget2D sceneRenderTarget;
        RenderTarget2D normalDepthRenderTarget;

        // Effects:
        Effect postprocessEffect;
        Effect cartoonShader;

        // REDRAW THE MENU LOGO
        Rectangle[,] drawRectangle = new Rectangle[48, 14];
        Rectangle[,] sourceRectangle = new Rectangle[48, 14];
        /// <summary>
        /// Flat list with one entry per cell, 672 in all, added with y varying fastest, so cell (x,
        /// y) is at index x * 14 + y.
        /// </summary>
        List<float> alphaGrid = new List<float>();

        Vector2 LogoPlacement = new Vector2(100, 75);

        #endregion

        #region Initialization

        public BackgroundScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Loads graphics content for this screen.
        /// </summary>
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // CARTOON EFFECT

            // Load the postprocess effect, and the stylized shader we will apply to
            // the 3D models, which will be rendered into rendertargets.
            cartoonShader = content.Load<Effect>("Shaders/CartoonEffect");
            postprocessEffect = content.Load<Effect>("Shaders/PostprocessEffect");

            // render targets:
            PresentationParameters pp = ScreenManager.GraphicsDevice.PresentationParameters;
            sceneRenderTarget = new RenderTarget2D(ScreenManager.GraphicsDevice,
                            pp.BackBufferWidth, pp.BackBufferHeight, false,
                            pp.BackBufferFormat, pp.DepthStencilFormat);

            normalDepthRenderTarget =
                new RenderTarget2D(ScreenManager.GraphicsDevice,
                                   pp.BackBufferWidth, pp.BackBufferHeight,
                                   false, pp.BackBufferFormat, pp.DepthStencilFormat);

            // models:
            Model_WhiteCube = content.Load<Model>("Cubes/White/Model_cube");
            Model_OrangeCube = content.Load<Model>("Cubes/Orange/Model_Orange Cube");
            Model_GrayCube = content.Load<Model>("Cubes/Gray/Model_Cube_Gray");

            // change shaders:
            ChangeEffectUsedByModel(Model_WhiteCube, cartoonShader);
            ChangeEffectUsedByModel(Model_OrangeCube, cartoonShader);
            ChangeEffectUsedByModel(Model_GrayCube, cartoonShader);

            // "player" texture used for sketch shader:
            playerTexture = ScreenManager.blankTexture;


            // create the controlled logo textures
            for (int x = 0; x < 48; x++)
            {
                for (int y = 0; y < 14; y++)
                {
                    // place on the screen in a certain order...
                    drawRectangle[x, y] = new Rectangle((int)LogoPlacement.X + (x * 8), (int)LogoPlacement.Y + (y * 8), 8, 8);
                    sourceRectangle[x, y] = new Rectangle((x * 8), (y * 8), 8, 8);
                    alphaGrid.Add(1f);
                }
            }

            // create the starter cubes
            for (int i = 0; i < 50; i++)
            {
                if (i % 3 == 0)
                    List_OpeningCube.Add(new OpeningCube(new Vector3(i * i * 500, i * 300, -2000 - (i * 100)), Model_WhiteCube, i));
                else
                    List_OpeningCube.Add(new OpeningCube(new Vector3(i * i * 500, i * 300, -2000 - (i * 100)), Model_OrangeCube, i));
            }

            // Second layer, higher and further back in Z. The list index i is passed as the cube
            // counter, which also sets its offset and spin in OpeningCube.
            for(int i = 0; i < 50; i++)
            {
                if (i % 4 == 0)
                    List_OpeningCube.Add(new OpeningCube(new Vector3(i * i * 500, i * 1000, -5000 - (i * 100)), Model_GrayCube, i));
                else if (i % 3 == 0)
                    List_OpeningCube.Add(new OpeningCube(new Vector3(i * i * 500, i * 1000, -5000 - (i * 100)), Model_OrangeCube, i));
                else
                    List_OpeningCube.Add(new OpeningCube(new Vector3(i * i * 500, i * 1000, -5000 - (i * 100)), Model_WhiteCube, i));
            }

            for (int i = 0; i < 50; i++)
            {
                if (i % 2 == 0)
                    List_OpeningCube.Add(new OpeningCube(new Vector3(i * i * 400, i * 1000, -8000 - (i * 100)), Model_WhiteCube, i));
                else if (i % 3 == 0)
                    List_OpeningCube.Add(new OpeningCube(new Vector3(i * i * 400, i * 1000, -8000 - (i * 100)), Model_OrangeCube, i));
                else
                    List_OpeningCube.Add(new OpeningCube(new Vector3(i * i * 400, i * 1000, -8000 - (i * 100)), Model_GrayCube, i));
            }
        }


        /// <summary>
        /// Unloads graphics content for this screen.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
            sceneRenderTarget.Dispose();
            normalDepthRenderTarget.Dispose();
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the background screen. Unlike most screens, this should not
        /// transition off even if it has been covered by another screen: it is
        /// supposed to be covered, after all! This overload forces the
        /// coveredByOtherScreen parameter to false in order to stop the base
        /// Update method wanting to transition off.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Falls by 1/32 per update and stops at 0, so a value of 1 takes 32 updates to clear.
            pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);

            foreach (OpeningCube oc in List_OpeningCube)
            {
                oc.UpdateCube(gameTime);

                if (oc.Matrix_Cube.Translation.Z > 3000)
                    oc.StartPosition += new Vector3(0, 0, -5000);
            }

            base.Update(gameTime, otherScreenHasFocus, false);
        }


        /// <summary>
        /// Draws the background screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            ScreenManager.GraphicsDevice.SamplerStates[0] =  SamplerState.LinearWrap;

            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.GhostWhite, 0, 0);

            // CARTOON EFFECT begins here -----------------

            GraphicsDevice device = ScreenManager.Game.GraphicsDevice;

            // Choose which main technique to use from the stylization shader.
            // For more about how these techniques work, see the body of the
            // CartoonEffect.fx shader file.
            string technique = "Toon";
            float height = 150;

            // The camera looks along +X from (-400, 150, -200) with Y up, so X is depth here and Y
            // and Z spread the cubes across the view.
            Matrix view = Matrix.CreateLookAt(new Vector3(-400, height, -200),
                                                new Vector3(0, height, -200), Vector3.Up);

            Matrix projection =
                Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4,
                ScreenManager.GraphicsDevice.Viewport.AspectRatio, 0.1f, 30000f);

            // Render the NormalDepth texture.

            if (Settings.EnableEdgeDetect)
            {
                // The normal/depth pass has to be drawn before the scene pass, because
                // ApplyPostprocess reads this target for edge detection.
                ScreenManager.GraphicsDevice.SetRenderTarget(normalDepthRenderTarget);
                ScreenManager.GraphicsDevice.Clear(Color.Black);

                foreach (OpeningCube oc in List_OpeningCube)
                    DrawModel(oc.Model_Cube, oc.Matrix_Cube, view, projection, "NormalDepth");
            }

            // Choose the appropriate render target.
            if (Settings.EnableEdgeDetect || Settings.EnableSketch)
                device.SetRenderTarget(sceneRenderTarget);
            else
                device.SetRenderTarget(null);

            // Clear the background of the render target to ghost white.
            device.Clear(Color.GhostWhite);

            foreach (OpeningCube oc in List_OpeningCube)
                DrawModel(oc.Model_Cube, oc.Matrix_Cube, view, projection, technique);

            // Resolve the scene so we can generate a texture with the 3d content in it.

            // If we are using a postprocesss, resolve to one rendertarget (since another
            // postprocess stage will follow), otherwise resolve to the back buffer:
            if (Settings.EnableEdgeDetect || Settings.EnableSketch)
            {
                // The scene target has to be unbound before ApplyPostprocess samples it as a
                // texture. XNA does not allow a texture that is still set as a render target to be
                // used.
                device.SetRenderTarget(null);
                ApplyPostprocess();
            }


            // Logo and version number (LOGO SECTION)
            #region
            spriteBatch.Begin();

            // Drawn after post-processing so the logo is not stylized. It is drawn at half size at
            // (100, 75), the same spot as LogoPlacement.
            spriteBatch.Draw(ScreenManager.LogoTexture, new Rectangle(100, 75, ScreenManager.LogoTexture.Width / 2, ScreenManager.LogoTexture.Height / 2), Color.White * TransitionAlpha * .95f);
            spriteBatch.Draw(ScreenManager.blankTexture, new Rectangle(30, ScreenManager.GraphicsDevice.Viewport.Height - 40, 125, 25), Color.Black * TransitionAlpha * .75f);
            spriteBatch.DrawString(ScreenManager.TinyFont, "v 1.7.8.3052", new Vector2(35, ScreenManager.GraphicsDevice.Viewport.Height - 40), Color.White * TransitionAlpha * .85f);

            spriteBatch.End();
            #endregion


            // FADE TO BLACK PORTION
            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // With pauseAlpha at 0 the fade is just 1 - TransitionAlpha, which is 0 when fully
                // on. With TransitionAlpha 1 and pauseAlpha 1 it gives Lerp(0, 1, 0.5) = 0.5.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }

        }
        /// <summary>
        /// Helper method to draw all normal meshes in the scene, overriding the
        /// effect technique to use one of our custom stylized rendering techniques.
        /// </summary>
        void DrawModel(Model modelToDraw, Matrix world, Matrix view, Matrix projection, string effectTechniqueName)
        {
            // Set up some default settings:
            ScreenManager.GraphicsDevice.BlendState = BlendState.Opaque;
            // SpriteBatch leaves its own blend and depth states behind, so these are reset before
            // every model. Otherwise the cubes could be drawn blended or without depth testing.
            ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            ScreenManager.GraphicsDevice.SamplerStates[1] = SamplerState.PointClamp;

            // Look up what bone transforms we will be using in order to position the pieces:
            Matrix[] transforms = new Matrix[modelToDraw.Bones.Count];
            modelToDraw.CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh mesh in modelToDraw.Meshes)
            {
                // Apply our techniques etc.
                foreach (Effect effect in mesh.Effects)
                {
                    effect.CurrentTechnique = effect.Techniques[effectTechniqueName];

                    // The mesh is placed relative to the model root first, then moved by the
                    // cube's world matrix.
                    Matrix worldMatrix = transforms[mesh.ParentBone.Index] * world;

                    effect.Parameters["World"].SetValue(worldMatrix);
                    effect.Parameters["View"].SetValue(view);
                    effect.Parameters["Projection"].SetValue(projection);
                }

                // Draw the mesh.
                mesh.Draw();
            }
        }
        /// <summary>
        /// Helper for replacing all the Effect objects on the specified model,
        /// by copying over the texture settings to a new effect of a different type.
        /// </summary>
        public static void ChangeEffectUsedByModel(Model model, Effect replacementEffect)
        {
            // Table mapping the original effects to our replacement versions.
            Dictionary<Effect, Effect> effectMapping = new Dictionary<Effect, Effect>();

            // The mapping spans all meshes, so an effect shared by several meshes gets one shared
            // clone. Every effect must still be a BasicEffect, because the foreach casts to it, so
            // each model can go through this only once.
            foreach (ModelMesh mesh in model.Meshes)
            {
                // Scan over all the effects currently on the model.
                foreach (BasicEffect oldEffect in mesh.Effects)
                {
                    // If we haven't already seen this effect...
                    if (effectMapping.ContainsKey(oldEffect) == false)
                    {
                        // Make a clone of our replacement effect. We can't just use it
                        // directly, because the same effect might need to be applied
                        // several times to different parts of the model using a different
                        // texture each time, so we need a fresh copy each time we use it.
                        Effect newEffect = replacementEffect.Clone();

                        // Copy across the texture from the original effect.
                        newEffect.Parameters["Texture"].SetValue(oldEffect.Texture);
                        newEffect.Parameters["TextureEnabled"].SetValue(oldEffect.TextureEnabled);

                        // Store this mapping, so we know to use the same new effect
                        // if the model references the old one from several places.
                        effectMapping.Add(oldEffect, newEffect);
                    }
                }

                // Now that we've found all the effects in use on this model,
                // update the ModelMeshParts to reference our new replacements.
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                    meshPart.Effect = effectMapping[meshPart.Effect];
            }
        }
        /// <summary>
        /// Called only when edge detection or sketching is on, so the final else branch is reached
        /// only with sketching enabled. Sketch parameters are set only when sketching is on.
        /// </summary>
        void ApplyPostprocess()
        {
            EffectParameterCollection parameters = postprocessEffect.Parameters;

            // Which postprocess technique should we use?
            // Are we doing edge detect and/or sketch stylization?
            if (Settings.EnableSketch)
            {
                parameters["SketchThreshold"].SetValue(Settings.SketchThreshold);
                parameters["SketchBrightness"].SetValue(Settings.SketchBrightness);
                parameters["SketchJitter"].SetValue(sketchJitter);
                parameters["SketchTexture"].SetValue(sketchTexture);
            }

            string postprocessTechniqueName;

            if (Settings.EnableEdgeDetect)
            {
                // Set postprocess parameters:
                Vector2 resolution = new Vector2(sceneRenderTarget.Width, sceneRenderTarget.Height);
                Texture2D normalDepthTexture = normalDepthRenderTarget;

                parameters["EdgeWidth"].SetValue(Settings.EdgeWidth);
                parameters["EdgeIntensity"].SetValue(Settings.EdgeIntensity);
                parameters["ScreenResolution"].SetValue(resolution);
                parameters["NormalDepthTexture"].SetValue(normalDepthTexture);

                if (Settings.EnableSketch)
                {
                    postprocessTechniqueName = Settings.SketchInColor
                                                   ? "EdgeDetectColorSketch"
                                                   : "EdgeDetectMonoSketch";
                }
                else
                    postprocessTechniqueName = "EdgeDetect";
            }
            else
            {
                postprocessTechniqueName = Settings.SketchInColor
                                               ? "ColorSketch"
                                               : "MonoSketch";
            }

            postprocessEffect.CurrentTechnique =
                postprocessEffect.Techniques[postprocessTechniqueName];

            // Opaque blending makes the processed scene replace the back buffer. The render target
            // matches the back buffer size, so drawing at Vector2.Zero maps it pixel for pixel.
            ScreenManager.SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque, null, null, null, postprocessEffect);
            ScreenManager.SpriteBatch.Draw(sceneRenderTarget, Vector2.Zero, Color.White * TransitionAlpha);
            ScreenManager.SpriteBatch.End();
        }
        #endregion
    }

    /// <summary>
    /// One background cube. Counter sets its start offset, its spin direction (CC) and its spin
    /// rate. StartPosition keeps changing after construction.
    /// </summary>
    public class OpeningCube
    {
        public Matrix Matrix_Cube;
        public Model Model_Cube;

        public Vector3 StartPosition;

        public float position;

        public int Counter;
        public float CC = 1;

        public OpeningCube(Vector3 startPos, Model model, int counter)
        {
            Model_Cube = model;
            // The translation set here lasts only until the first UpdateCube, which replaces it
            // with the adjusted StartPosition.
            Matrix_Cube = Matrix.CreateScale(300);
            Matrix_Cube.Translation = startPos;
            StartPosition = startPos;
            Counter = counter;

            // These checks add up, and later ones overwrite Y and CC. Counter 0 meets every one: Z
            // ends up shifted by 400 + 200 - 350 + 500 = +750, Y ends at -5000 and CC at -0.8.
            // Counter 30 gives Z +1100, Y -5000, CC -0.8.
            if (Counter % 2 == 0)
            {
                StartPosition.Z += 400; StartPosition.Y = 0;
            }

            if (Counter % 3 == 0)
            {
                StartPosition.Z += 200; StartPosition.Y = 0;
                CC = -1.5f;
            }

            if (Counter % 4 == 0)
            {
                StartPosition.Z += -350; StartPosition.Y = -1000;
            }

            if (Counter % 5 == 0)
            {
                StartPosition.Y = 1000; CC = -.8f;
            }

            if (Counter % 6 == 0)
            {
                StartPosition.Y = -5000; StartPosition.Z += 500;
            }


        }

        public void UpdateCube(GameTime gameTime)
        {
            float timer = (float)gameTime.TotalGameTime.TotalSeconds;

            // Integer division: Counter 0 to 9 adds 0 and Counter 25 adds 2 on each update.
            position += Counter / 10;
            // The drift is per update rather than per second, so its speed follows the update
            // rate.
            StartPosition.Z += 1;

            // Angles come from total game time, so they are absolute rather than accumulated. For
            // Counter 7 with CC 1, the Y spin is -7/15 ≈ -0.47 rad/s and the Z spin is 0.2 rad/s.
            // Counter 0 never spins about Y.
            Matrix_Cube = Matrix.CreateScale(300) * Matrix.CreateRotationY(-timer * Counter * CC / 15) * Matrix.CreateRotationZ(timer * CC / 5);
            Matrix_Cube.Translation = StartPosition;
        }
    }
}
