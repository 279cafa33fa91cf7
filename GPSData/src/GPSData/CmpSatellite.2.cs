/*
 * Keeps one static, process-wide list of CMPNav broadcast ephemerides and computes a satellite's
 * clock offset and Earth-fixed position from it. PutinBroadcastEphemeris adds records, replacing
 * any with the same PRN and reference time. GetPositionBRDC picks the record of the requested PRN
 * nearest to the shifted epoch and solves Kepler's equation with harmonic corrections. It then
 * rotates the result into Earth-fixed axes, using an extra tilt and spin for PRNs below 6.
 * Creating an instance empties the shared list, so ephemerides must be loaded after any
 * construction.
 */
using System;
using System.Collections.Generic;
using Position;

namespace GPSData
{
    public class CmpSatellite
    {
        /// <summary>
        /// Static and shared by all callers; every new CmpSatellite replaces it with an empty list.
        /// </summary>
        static public List<CMPNav> broadcastEphemeris = new List<CMPNav>();

        public CmpSatellite()
        {
            broadcastEphemeris = new List<CMPNav>();
        }

        /// <summary>
        /// 放入广播星历
        /// </summary>
        /// <param name="bd"></param>
        public static void PutinBroadcastEphemeris(CMPNav bd)
        {
            // A record matches when both the reference time and the PRN are equal; the later
            // record then overwrites the earlier one in place, and otherwise it is appended.
            bool bAdd = false;
            for(int i = 0;i < broadcastEphemeris.Count;i++)
            {
                if (broadcastEphemeris[i].referenceTime.Equals(bd.referenceTime) && broadcastEphemeris[i].ulPRN == bd.ulPRN)
                {
                    broadcastEphemeris[i] = bd;
                    bAdd = true;
                    break;
                }
            }
            if (!bAdd)
            { 
                broadcastEphemeris.Add(bd);
            }
        }

        /// <summary>
        /// 根据广播星历计算某一历元卫星位置
        /// </summary>
        /// <param name="gt"></param>
        /// <param name="prn"></param>
        /// <param name="SatePos"></param>
        /// <param name="SateClk"></param>
        /// <returns></returns>
        public static bool GetPositionBRDC(GPStime gt, int prn,out SpatialPosition SatePos,out double SateClk)
        {
            // The epoch is shifted back by 14 before both the ephemeris search and all later time
            // differences.
            GPStime time = gt - 14;//减去14
            SatePos = new SpatialPosition();
            SateClk = 0;
            bool isFind = false;
            int index = 0;
            double minTT = double.MaxValue;
            // Picks the record of this PRN with the smallest absolute time gap; on a tie the first
            // one found is kept.
            for (int i = 0; i < broadcastEphemeris.Count; i++)
            {
                if ((int)broadcastEphemeris[i].ulPRN == prn)
                {
                    GPStime TimeOfEph = broadcastEphemeris[i].referenceTime.Clone();
                    double tt = time - TimeOfEph;
                    if (Math.Abs(tt) < minTT)
                    {
                        index = i;
                        minTT = Math.Abs(tt);
                        isFind = true;
                    }
                }
            }
            // Fails when no record exists for the PRN, or when the nearest one is more than 14400
            // seconds (four hours) away.
            if (!isFind || minTT > 3600 * 4) { return false; }
            
            //键去一个周的秒数才是周内秒。
            CMPNav eph = broadcastEphemeris[index];
            //计算卫星钟差
            double dift = time.Second - eph.lToc;
            // Wraps the gap into half a week either side. For example, 600000 becomes 600000 -
            // 604800 = -4800.
            if (dift > 302400) dift -= 604800; else if (dift < -302400) dift += 604800;
            // The clock offset is the quadratic polynomial af0 + af1·dt + af2·dt², evaluated at
            // the wrapped gap from the clock reference time.
            SateClk = eph.dAf0 + eph.dAf1 * dift + eph.dAf2 * dift * dift;
            dift = time.Second - eph.referenceTime.Second;
            if (dift > 302400) dift -= 604800; else if (dift < -302400) dift += 604800;
            double A = eph.dSqr_A * eph.dSqr_A;
            // dSqr_A is the square root of the semi-major axis, so A·dSqr_A equals a^1.5 and n0 =
            // sqrt(GM/a³).
            double n0 = Math.Sqrt(3.986004418e14) / (A * eph.dSqr_A);

            double n = n0 + eph.dDlta_N;
            double M = eph.dM0 + n * dift;
            //计算偏近点角
            double E = M;
            double En;
            // Fixed-point iteration of E = M + e·sin E until successive values differ by at most
            // 1e-13; there is no cap on the number of iterations.
            do
            {
                En = E;
                E = M + eph.dE * Math.Sin(En);
            }
            while (Math.Abs(E - En) > 1e-13);

            double div = 1 - eph.dE * Math.Cos(E);
            double sinTrueAnomaly = Math.Sqrt(1 - eph.dE * eph.dE) * Math.Sin(E) / div;
            double cosTrueAnomaly = (Math.Cos(E) - eph.dE) / div;
            // 计算轨道真近点角
            double TrueAnomaly = Math.Atan2(sinTrueAnomaly, cosTrueAnomaly);

            // 计算升交距角
            double ArgumentOfLatitude = TrueAnomaly + eph.dW;

            double deltaU = eph.dCuc * Math.Cos(2 * (ArgumentOfLatitude)) + eph.dCus * Math.Sin(2 * ArgumentOfLatitude);
            double deltaR = eph.dCrc * Math.Cos(2 * (ArgumentOfLatitude)) + eph.dCrs * Math.Sin(2 * ArgumentOfLatitude);
            double deltaI = eph.dCic * Math.Cos(2 * (ArgumentOfLatitude)) + eph.dCis * Math.Sin(2 * ArgumentOfLatitude);

            double u = ArgumentOfLatitude + deltaU;
            // Radius a(1 - e·cos E) plus the second-harmonic radial correction.
            double c = Math.Pow(eph.dSqr_A, 2) * (1 - eph.dE * Math.Cos(E)) + deltaR;
            //计算轨道倾角
            double icl = eph.dI + deltaI + eph.dIdot * dift;

            double doublex = c * Math.Cos(u);
            double doubley = c * Math.Sin(u);

            //计算升交点赤经
            double d;

            // For PRN below 6, the node longitude leaves out Earth rotation over dt. The position
            // is then tilted by -π/36 (-5°) about X and turned by the Earth rotation angle ω·dt
            // about Z.
            if (prn < 6)//GEO卫星
            {
                d = eph.dOmega + eph.dOmegaDot * dift - 7.2921151467e-5 * eph.lToe;
                double ecefx = doublex * Math.Cos(d) - doubley * Math.Cos(icl) * Math.Sin(d);
                double ecefy = doublex * Math.Sin(d) + doubley * Math.Cos(icl) * Math.Cos(d);
                double ecefz = doubley * Math.Sin(icl);
                double dift1 = 7.2921151467e-5 * dift;
                double dS = -Math.PI / 36;
                double x = ecefx * Math.Cos(dift1) + ecefy * Math.Cos(dS) * Math.Sin(dift1) + ecefz * Math.Sin(dift1) * Math.Sin(dS);
                double y = -ecefx * Math.Sin(dift1) + ecefy * Math.Cos(dS) * Math.Cos(dift1) + ecefz * Math.Cos(dift1) * Math.Sin(dS);
                double z = -ecefy * Math.Sin(dS) + ecefz * Math.Cos(dS);
                SatePos.x = x;
                SatePos.y = y;
                SatePos.z = z;
            }
            else//MEO IGSO卫星
            {
                // For other PRNs, Earth rotation over dt and since the reference time is folded
                // into the node longitude, so one rotation gives Earth-fixed coordinates.
                d = eph.dOmega + (eph.dOmegaDot - 7.2921151467e-5) * dift - 7.2921151467e-5 * eph.lToe;
                double ecefx = doublex * Math.Cos(d) - doubley * Math.Cos(icl) * Math.Sin(d);
                double ecefy = doublex * Math.Sin(d) + doubley * Math.Cos(icl) * Math.Cos(d);
                double ecefz = doubley * Math.Sin(icl);
                SatePos.x = ecefx;
                SatePos.y = ecefy;
                SatePos.z = ecefz;
            }
            double distance = Math.Sqrt(SatePos.x * SatePos.x + SatePos.y * SatePos.y + SatePos.z * SatePos.z);
            // Here success depends only on finding an ephemeris within four hours; the radius is
            // not checked.
            return true;
        }

        public static int[] GetFlag()
        {
            int size = 36;
            foreach (CMPNav nav in broadcastEphemeris) if ((int)nav.ulPRN > size) size = (int)nav.ulPRN;
            int[] flag = new int[size];
            for (int i = 0; i < broadcastEphemeris.Count; i++)
            {
                // The array covers at least 36 PRNs and grows to the largest PRN held; index
                // PRN-1 is set to 1 when an ephemeris is held.
                flag[broadcastEphemeris[i].ulPRN - 1] = 1;
            }
            return flag;
        }
    }
}
