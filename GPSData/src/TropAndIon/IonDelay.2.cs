/*
 * Computes a slant ionospheric delay in metres for one station and satellite from static state
 * shared by every caller. SetIonParameter stores four alpha and four beta coefficients and
 * switches GetIon to the GPS broadcast ionosphere model; ReSetIonParameter zeroes them and
 * switches back to a fixed-profile model. Because the state is static, each change affects all
 * later calls in the process.
 */
using System;
namespace TropAndIon
{
    /// <summary>
    /// 电离层峰延迟修正类
    /// </summary>
    public class IonDelay
    {
        public static bool m_bCorrectData = false;
        public static double[] m_dIonoAlpha = new double[4];
        public static double[] m_dIonoBeta = new double[4];

        /// <summary>
        /// 设置Ion参数
        /// </summary>
        /// <param name="Alpha"></param>
        /// <param name="Beta"></param>
        public static void SetIonParameter(double[] Alpha, double[] Beta)
        {
            // Exactly four values are read from each array, so a shorter array throws before the
            // flag is set.
            for (int i = 0; i < 4; i++)
            {
                m_dIonoAlpha[i] = Alpha[i];
                m_dIonoBeta[i] = Beta[i];
            }

            m_bCorrectData = true;
        }
        /// <summary>
        /// 清空Ion参数信息
        /// </summary>
        public static void ReSetIonParameter()
        {
            for (int i = 0; i < 4; i++)
            {
                m_dIonoAlpha[i] = 0;
                m_dIonoBeta[i] = 0;
            }

            m_bCorrectData = false;
        }
        /// <summary> 
        /// 获取电离层延迟
        /// </summary>
        /// <param name="StationPos">测站的空间直角位置</param>
        /// <param name="t">测站处的卫星时刻-时延修正)</param>
        /// <param name="Ele">观测卫星的高度角</param>
        /// <param name="Azi">观测卫星的方位角</param>
        /// <returns>返回电离平延迟修正值，单位米</returns>
        public static double GetIon(Position.SpatialPosition StationPos, double t, double Ele, double Azi)
        {
            double dIon = 0;
            Position.GeoPosition StationPosToGeo = StationPos.ConvertToGeoPosition();
            double s = StationPosToGeo.h;
            // A station higher than 100 km gets no correction.
            if (s > 100 * 1000) return 0.0;

            if (m_bCorrectData == false)
            {
                double RE = 6377397.2, hight = 350 * 1.0E3;
                double a = 1.0E17, b = 3.0E17;
                double F1 = 1.57542E9, F2 = 1.2276E9;//电离层延迟率修正系数
                // Thin-shell mapping: beta is the zenith angle at a 350 km shell, written as
                // asin(alph) through atan. 1/cos(beta) then scales a vertical content of 1e17 that
                // rises to 4e17 at 14 h local time, giving at zenith about 6.49 m at 14 h and 1.62
                // m outside 8 to 20 h.
                double tempE = (Math.PI / 2) - Ele;
                double r = RE + StationPosToGeo.h;
                double alph = r / (RE + hight) * Math.Sin(tempE);
                double temp = Math.Sqrt(1 - alph * alph);
                double beta = Math.Atan(alph / temp);
                // Local hour from t in seconds plus longitude in radians, where π radians equal 12
                // hours; only one 24-hour wrap is applied.
                double Th = t / 3600 + StationPosToGeo.l * 12 / Math.PI;
                if (Th < 0) Th = Th + 24;
                if (Th > 24) Th = Th - 24;
                double temp1 = a;
                if (Th > 8 && Th < 20)
                    temp1 = temp1 + (b * Math.Cos(((Th - 14) / 12) * Math.PI));

                dIon = ((40.3 / F1 / F1) / Math.Cos(beta)) * (temp1);
                return dIon;
            }
            else
            {
                double E = Ele, A = Azi;
                // Angles are in semicircles, as the broadcast coefficients expect.
                double ET = E / Math.PI;
                double AT = A / (2 * Math.PI);
                double BT = StationPosToGeo.b / Math.PI;
                double LT = StationPosToGeo.l / Math.PI;
                // Earth-central angle from elevation; the pierce-point latitude is then clamped to
                // ±0.416 semicircles.
                double c = 0.0137 / (ET + 0.11) - 0.022;
                double B_TO = BT + c * Math.Cos(AT * 2 * Math.PI);
                if (B_TO > 0.416)
                    B_TO = 0.416;
                if (B_TO < -0.416)
                    B_TO = -0.416;
                double L_TO = LT + c * Math.Sin(AT * 2 * Math.PI) / Math.Cos(B_TO * Math.PI);
                double B_M = B_TO + 0.064 * Math.Cos((L_TO - 1.617) * Math.PI);
                double A1 = 0;
                double P = 0;
                for (int i = 0; i < 4; i++)
                {
                    A1 += m_dIonoAlpha[i] * Math.Pow(B_M, i);
                    P += m_dIonoBeta[i] * Math.Pow(B_M, i);
                }
                // A negative amplitude is set to zero and the period is held at 72000 s or more.
                if (A1 < 0) A1 = 0;
                if (P < 0.72 * 1E5) P = 0.72 * 1E5;
                double tt = 43200 * L_TO + t;
                // Local time of day, from seconds of the week.
                tt = tt % 86400;
                // C# % keeps the sign of the dividend, so a negative remainder is moved into 0 to
                // 86400: L_TO -0.5 and t 10000 give -11600, then 74800.
                if (tt < 0) tt = tt + 86400;
                double X = 2 * Math.PI * (tt - 50400) / P;
                double F = 1 + 16 * Math.Pow((0.53 - ET), 3);
                double I_T = 0;
                // Within |X| < 1.57 the daytime cosine is replaced by its series; otherwise only
                // the 5e-9 s night term remains, in both cases scaled by the obliquity factor F.
                if (Math.Abs(X) < 1.57)
                    I_T = F * (5E-9 + A1 * (1 - Math.Pow(X, 2) / 2 + Math.Pow(X, 4) / 24));
                else I_T = F * 5E-9;
                // The delay in seconds times the speed of light gives metres.
                dIon = I_T * 2.99792458E8;
                return dIon;

            }
        }
    }
}
