/*
 * Builds a bicubic patch from a 4x4 block of grid values and evaluates it against weights the
 * caller supplies. doBSInterpolation reads sixteen values from az. Its difference stencils step by
 * 1 along one axis and by 4 along the other, so the inner corners are az[6], az[7], az[10] and
 * az[11]. It overwrites az with coefficients and stores their dot product with ff, which
 * getShift_value returns.
 */
namespace QUADATIA.CoordLib
{
    public class BSplineInterpolation
    {
        /// <summary>
        /// Holds the result of the most recent doBSInterpolation call and is 0 before the first
        /// one.
        /// </summary>
        double m_shift_value;
        public double getShift_value()
        {
            return this.m_shift_value;
        }
        /// <summary>
        /// Both arrays are read at indexes 1 through 16, so each needs at least 17 elements, and
        /// index 0 is ignored. az is overwritten in place. Example: if all sixteen az values equal
        /// c, every difference term is 0, only az[1] keeps c, and the result is c * ff[1].
        /// </summary>
        public void doBSInterpolation(double[] ff, double[] az)
        {
            double[] a = new double[17];
            a[1] = az[6];
            a[2] = az[7];
            a[3] = az[10];
            a[4] = az[11];
            // a[5]..a[8] are halved three-point one-sided differences along the step-1 axis, and
            // a[9]..a[12] are the same along the step-4 axis. For example, values 1, 2, 3 at
            // az[6], az[7], az[8] give a[5] = (-3 + 8 - 3) / 2 = 1.
            a[5] = (-az[8] + 4.0 * az[7] - 3.0 * az[6]) / 2.0;
            a[6] = (3.0 * az[7] - 4.0 * az[6] + az[5]) / 2.0;
            a[7] = (-az[12] + 4.0 * az[11] - 3.0 * az[10]) / 2.0;
            a[8] = (3.0 * az[11] - 4.0 * az[10] + az[9]) / 2.0;
            a[9] = (-az[14] + 4.0 * az[10] - 3.0 * az[6]) / 2.0;
            a[10] = (-az[15] + 4.0 * az[11] - 3.0 * az[7]) / 2.0;
            a[11] = (3.0 * az[10] - 4.0 * az[6] + az[2]) / 2.0;
            a[12] = (3.0 * az[11] - 4.0 * az[7] + az[3]) / 2.0;
            // a[13]..a[16] are cross differences taken from the four diagonal neighbours of each
            // corner, divided by 4.
            a[13] = (az[1] + az[11] - (az[3] + az[9])) / 4.0;
            a[14] = (az[2] + az[12] - (az[4] + az[10])) / 4.0;
            a[15] = (az[5] + az[15] - (az[7] + az[13])) / 4.0;
            a[16] = (az[6] + az[16] - (az[8] + az[14])) / 4.0;

            // These lines read only a, so overwriting az here does not change any later term.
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
            this.m_shift_value = 0.0;
            // a.Length is 17, so the loop adds az[i] * ff[i] for i = 1..16.
            for (int i = 1; i < a.Length; i++)
            {
                this.m_shift_value += az[i] * ff[i];
            }
        }
    }
}
