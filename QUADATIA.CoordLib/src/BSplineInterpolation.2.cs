//该类提供双三次B样条曲线内插函数

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 三次B样条曲线内插类
    /// </summary>
    /// <remarks>
    /// 双三次B样条曲线内插
    /// </remarks>
    public class BSplineInterpolation
    {
    /// <summary>
    /// Holds the result of the latest doBSInterpolation call. It is reset to 0 at the start of each
    /// call, so one instance can be reused, as Interpolation_2D does for its two components.
    /// </summary>
    private double shift_value;

    public double getShift_value()
    {
        return shift_value;
    }

    /// <summary>
    /// 执行内插操作
    /// </summary>
    public void doBSInterpolation(double[] ff, double[] az)
    {
        // Index 0 of a, az and ff is never used. Slots 1 to 16 of az hold a 4x4 neighbourhood read
        // row by row, so az[6], az[7], az[10] and az[11] are the corners of the cell that holds
        // the point.
        double[] a = new double[17];
        a[1] = az[6];
        a[2] = az[7];
        a[3] = az[10];
        a[4] = az[11];
        // Slopes along the row at the four corners, from three-point one-sided differences; the
        // division by 2 reflects neighbouring points being one grid step apart.
        a[5] = (-az[8] + 4.0 * az[7] - 3.0 * az[6]) / 2.0;
        a[6] = (3.0 * az[7] - 4.0 * az[6] + az[5]) / 2.0;
        a[7] = (-az[12] + 4.0 * az[11] - 3.0 * az[10]) / 2.0;
        a[8] = (3.0 * az[11] - 4.0 * az[10] + az[9]) / 2.0;
        // Slopes across rows at the same four corners, each taken from neighbours in the row above
        // or below.
        a[9] = (-az[14] + 4.0 * az[10] - 3.0 * az[6]) / 2.0;
        a[10] = (-az[15] + 4.0 * az[11] - 3.0 * az[7]) / 2.0;
        a[11] = (3.0 * az[10] - 4.0 * az[6] + az[2]) / 2.0;
        a[12] = (3.0 * az[11] - 4.0 * az[7] + az[3]) / 2.0;
        // Cross slopes at each corner from its four diagonal neighbours, divided by 4.
        a[13] = (az[1] + az[11] - (az[3] + az[9])) / 4.0;
        a[14] = (az[2] + az[12] - (az[4] + az[10])) / 4.0;
        a[15] = (az[5] + az[15] - (az[7] + az[13])) / 4.0;
        a[16] = (az[6] + az[16] - (az[8] + az[14])) / 4.0;
        // The caller's az is overwritten with 16 polynomial coefficients, each matching the
        // monomial in the same slot of ff.
        az[1] = a[1];
        az[2] = a[5];
        az[3] = -3.0 * a[1] + 3.0 * a[2] - 2.0 * a[5] - a[6];
        az[4] = 2.0 * a[1] - 2.0 * a[2] + a[5] + a[6];
        az[5] = a[9];
        az[6] = a[13];
        az[7] = -3.0 * a[9] + 3.0 * a[10] - 2.0 * a[13] - a[14];
        az[8] = 2.0 * a[9] - 2.0 * a[10] + a[13] + a[14];
        az[9] = -3.0 * a[1] + 3.0 * a[3] - 2.0 * a[9] - a[11];
        az[10] = -3.0 * a[5] + 3.0 * a[7] - 2.0 * a[13] - a[15];
        az[11] = 9.0 * a[1] - 9.0 * a[2] - 9.0 * a[3] + 9.0 * a[4] + 6.0 * a[5] + 3.0 * a[6] - 6.0 * a[7] - 3.0 * a[8] + 6.0 * a[9] - 6.0 * a[10] + 3.0 * a[11] - 3.0 * a[12] + 4.0 * a[13] + 2.0 * a[14] + 2.0 * a[15] + a[16];
        az[12] = -6.0 * a[1] + 6.0 * a[2] + 6.0 * a[3] - 6.0 * a[4] - 3.0 * a[5] - 3.0 * a[6] + 3.0 * a[7] + 3.0 * a[8] - 4.0 * a[9] + 4.0 * a[10] - 2.0 * a[11] + 2.0 * a[12] - 2.0 * a[13] - 2.0 * a[14] - a[15] - a[16];
        az[13] = 2.0 * a[1] - 2.0 * a[3] + a[9] + a[11];
        az[14] = 2.0 * a[5] - 2.0 * a[7] + a[13] + a[15];
        az[15] = -6.0 * a[1] + 6.0 * a[2] + 6.0 * a[3] - 6.0 * a[4] - 4.0 * a[5] - 2.0 * a[6] + 4.0 * a[7] + 2.0 * a[8] - 3.0 * a[9] + 3.0 * a[10] - 3.0 * a[11] + 3.0 * a[12] - 2.0 * a[13] - a[14] - 2.0 * a[15] - a[16];
        az[16] = 4.0 * a[1] - 4.0 * a[2] - 4.0 * a[3] + 4.0 * a[4] + 2.0 * a[5] + 2.0 * a[6] - 2.0 * a[7] - 2.0 * a[8] + 2.0 * a[9] - 2.0 * a[10] + 2.0 * a[11] - 2.0 * a[12] + a[13] + a[14] + a[15] + a[16];
        shift_value = 0;
        // Sums coefficient times monomial. At fractions 0,0 only ff[1] is 1, which gives the
        // original az[6]. At 1,0 the first four coefficients add up to a[2], the original az[7],
        // so the surface passes through the cell corners.
        for (int f = 1; f < a.Length; f++)
            {
                shift_value += az[f] * ff[f];
            }
        }
    }
}
