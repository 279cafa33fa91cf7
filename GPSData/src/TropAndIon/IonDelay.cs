/*
 * Keeps two four-element coefficient arrays and a flag as static state shared by all callers.
 * GetIon returns 0.0 for any inputs.
 */
using GPSLib;
using CoordConvert;

namespace TropAndIon
{
    /// <summary>
    /// 定义一个电离层模型中的参数类别
    /// </summary>

    public class IonDelay
    {
        public static bool m_bCorrectData = false;
        /// <summary>
        /// Four alpha terms, the same length as the beta array below.
        /// </summary>
        public static double[] m_dIonoAlpha = new double[4];
        public static double[] m_dIonoBeta = new double[4];

        public static void SetIonParameter(double[] Alpha, double[] Beta)
        {
        }

        public static void ReSetIonParameter()
        {
        }
        public static double GetIon(Position.SpatialPosition StationPos, double t, double Ele, double Azi)
        {
            return 0.0;
        }
    }
}
