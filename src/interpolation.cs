/*
 * Computes Y at Xx on the line through (X1,Y1) and (X2,Y2): (0,0), (10,100) and 2.5 give 25.
 */
namespace GRID_XNA_INDIE
{
    public class Interpolation
    {

        #region Linear Interpolation
        
        public static float linearInterpolate(float X1, float Y1, float X2, float Y2, float Xx)
        {
            return Y1 + ((Y2 - Y1) * (Xx - X1) / (X2 - X1));
        }

        #endregion


    }
}
