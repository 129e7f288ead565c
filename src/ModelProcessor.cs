using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// Reads a model's vertex positions once, each placed by its mesh's bone, so the box around
    /// the model can be worked out under any transform.
    /// </summary>
    public class ModelProcessor
    {
        List<Vector3> positions = new List<Vector3>();

        public ModelProcessor(Model model)
        {
            Matrix[] transforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (ModelMeshPart part in mesh.MeshParts)
                {
                    int stride = part.VertexBuffer.VertexDeclaration.VertexStride;
                    Vector3[] partPositions = new Vector3[part.NumVertices];

                    // The position is the first element of every vertex the content pipeline
                    // writes.
                    part.VertexBuffer.GetData(part.VertexOffset * stride, partPositions, 0, part.NumVertices, stride);

                    foreach (Vector3 position in partPositions)
                        positions.Add(Vector3.Transform(position, transforms[mesh.ParentBone.Index]));
                }
            }
        }

        /// <summary>
        /// The axis-aligned box around the model under the given transform.
        /// </summary>
        public BoundingBox UpdateBoundingBox(Matrix world)
        {
            Vector3[] transformed = new Vector3[positions.Count];

            for (int i = 0; i < positions.Count; i++)
                transformed[i] = Vector3.Transform(positions[i], world);

            return BoundingBox.CreateFromPoints(transformed);
        }
    }
}
