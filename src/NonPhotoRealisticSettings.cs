namespace GRID_XNA_INDIE
{
    /// <summary>
    /// The look of the cartoon rendering: whether the post-process traces edges and whether it
    /// sketches, and how strongly. The screens read PresetSettings[0].
    /// </summary>
    public class NonPhotoRealisticSettings
    {
        public bool EnableEdgeDetect;
        public float EdgeWidth;
        public float EdgeIntensity;

        public bool EnableSketch;
        public bool SketchInColor;
        public float SketchThreshold;
        public float SketchBrightness;

        public static NonPhotoRealisticSettings[] PresetSettings =
        {
            // Edges traced over the toon-shaded scene, no sketching.
            new NonPhotoRealisticSettings { EnableEdgeDetect = true, EdgeWidth = 1, EdgeIntensity = 1 },
        };
    }
}
