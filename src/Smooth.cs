using Microsoft.Xna.Framework;

namespace GRID_XNA_INDIE
{
    /// <summary>
    /// Eases a value toward a target: each call closes 1/factor of the remaining gap, so a
    /// larger factor moves more slowly. For example SmoothFloat(0, 1, 4) gives 0.25.
    /// </summary>
    public static class Smooth
    {
        public static float SmoothFloat(float current, float target, float factor)
        {
            return current + (target - current) / factor;
        }

        public static Vector3 SmoothVector(Vector3 current, Vector3 target, float factor)
        {
            return current + (target - current) / factor;
        }

        public static Color SmoothColor(Color current, Color target, float factor)
        {
            return Color.Lerp(current, target, 1 / factor);
        }
    }
}
