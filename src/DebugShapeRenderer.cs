using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// Queues lines, boxes and spheres in world space during a frame and draws them all as
    /// coloured lines in one go; the queue is emptied by every Draw.
    /// </summary>
    public static class DebugShapeRenderer
    {
        const int SphereSegments = 24;

        static BasicEffect effect;
        static List<VertexPositionColor> vertices = new List<VertexPositionColor>();

        public static void Initialize(GraphicsDevice graphicsDevice)
        {
            effect = new BasicEffect(graphicsDevice);
            effect.VertexColorEnabled = true;
            effect.LightingEnabled = false;
            effect.TextureEnabled = false;
        }

        public static void AddLine(Vector3 a, Vector3 b, Color color)
        {
            vertices.Add(new VertexPositionColor(a, color));
            vertices.Add(new VertexPositionColor(b, color));
        }

        public static void AddBoundingBox(BoundingBox box, Color color)
        {
            // GetCorners gives the near face (Max.Z) and then the far face (Min.Z), each in
            // the same order around the face.
            Vector3[] corners = box.GetCorners();

            for (int i = 0; i < 4; i++)
            {
                AddLine(corners[i], corners[(i + 1) % 4], color);
                AddLine(corners[i + 4], corners[(i + 1) % 4 + 4], color);
                AddLine(corners[i], corners[i + 4], color);
            }
        }

        /// <summary>
        /// Drawn as three circles, one around each axis.
        /// </summary>
        public static void AddBoundingSphere(BoundingSphere sphere, Color color)
        {
            for (int i = 0; i < SphereSegments; i++)
            {
                float a = MathHelper.TwoPi * i / SphereSegments;
                float b = MathHelper.TwoPi * (i + 1) / SphereSegments;

                Vector2 from = new Vector2((float)Math.Cos(a), (float)Math.Sin(a)) * sphere.Radius;
                Vector2 to = new Vector2((float)Math.Cos(b), (float)Math.Sin(b)) * sphere.Radius;

                AddLine(sphere.Center + new Vector3(from.X, from.Y, 0), sphere.Center + new Vector3(to.X, to.Y, 0), color);
                AddLine(sphere.Center + new Vector3(from.X, 0, from.Y), sphere.Center + new Vector3(to.X, 0, to.Y), color);
                AddLine(sphere.Center + new Vector3(0, from.X, from.Y), sphere.Center + new Vector3(0, to.X, to.Y), color);
            }
        }

        public static void Draw(GameTime gameTime, Matrix view, Matrix projection)
        {
            if (vertices.Count > 0)
            {
                effect.World = Matrix.Identity;
                effect.View = view;
                effect.Projection = projection;
                effect.CurrentTechnique.Passes[0].Apply();

                effect.GraphicsDevice.DrawUserPrimitives(PrimitiveType.LineList, vertices.ToArray(), 0, vertices.Count / 2);
            }

            vertices.Clear();
        }
    }
}
