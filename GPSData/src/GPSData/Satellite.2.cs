/*
 * Keeps one static, process-wide list of NavData broadcast ephemerides and computes clock offset
 * and Earth-fixed position from it. This follows the same flow as the CmpSatellite version, but
 * there is no epoch shift and no special orbit branch. A position is accepted only when its
 * distance from the Earth's centre lies between 15,000 km and 40,000 km. Constructing an instance
 * clears the shared list.
 */
using System;
using System.Collections.Generic;
using Position;

namespace GPSData
{
    public class Satellite
    {
        /// <summary>
        /// Shared by all callers; each new Satellite replaces it with an empty list.
        /// </summary>
        static public List<NavData> broadcastEphemeris = new List<NavData>();

        public Satellite()
        {
            broadcastEphemeris = new List<NavData>();
        }

        /// <summary>
        /// 放入广播星历
        /// </summary>
        /// <param name="bd"></param>
        public static void PutinBroadcastEphemeris(NavData bd)
        {
            // Records with equal PRN and reference time replace each other, so repeated loading
            // does not duplicate entries.
            bool bAdd = false;
            for (int i = 0; i < broadcastEphemeris.Count; i++)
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
        /// 根据周内秒计算卫星的位置
        /// </summary>
        /// <param name="epochTime"></param>
        /// <param name="prn"></param>
        /// <returns></returns>
        public static bool GetPositionBRDC(GPStime epochTime, int prn, out SpatialPosition SatePos, out double SateClk)
        {
            SatePos = new SpatialPosition();
            SateClk = 0;
            int index = 0; double minTT = double.MaxValue; bool isFind = false;
            // Selects the record of this PRN with the smallest absolute gap to the epoch; on a tie
            // the first one found is kept.
            for (int i = 0; i < broadcastEphemeris.Count; i++)
            {
                if ((int)broadcastEphemeris[i].ulPRN == prn)
                {
                    GPStime TimeOfEph = broadcastEphemeris[i].referenceTime.Clone();
                    double tt = epochTime - TimeOfEph;
                    if (Math.Abs(tt) < minTT)
                    {
                        index = i;
                        minTT = Math.Abs(tt);
                        isFind = true;
                    }
                }
            }
            // Fails when no record exists for the PRN, or when the nearest one is more than four
            // hours (14400 s) away.
            if (!isFind || minTT > 3600 * 4) { return false; }


            //键去一个周的秒数才是周内秒。
            NavData eph = broadcastEphemeris[index];
            //计算卫星钟差
            double dift = epochTime.Second - eph.lToc;
            // Wraps into ±302400 s, half a week, so a gap across a week boundary stays small.
            if (dift > 302400) dift -= 604800; else if (dift < -302400) dift += 604800;
            SateClk = eph.dAf0 + eph.dAf1 * dift + eph.dAf2 * dift * dift;
            dift = epochTime.Second - eph.referenceTime.Second;
            if (dift > 302400) dift -= 604800; else if (dift < -302400) dift += 604800;

            double A = eph.dSqr_A * eph.dSqr_A;
            // a^1.5 is formed from dSqr_A to give mean motion sqrt(GM/a³); GM here is 3.986005e14.
            double n0 = Math.Sqrt(3.986005e14) / (A * eph.dSqr_A);
            double n = n0 + eph.dDlta_N;
            double M = eph.dM0 + n * dift;
            //计算偏近点角
            double E = M;
            double En;
            // Solves Kepler's equation by fixed-point iteration down to a 1e-13 change.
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

            double deltaU = eph.dCuc * Math.Cos(2 * (ArgumentOfLatitude)) +
                eph.dCus * Math.Sin(2 * ArgumentOfLatitude);
            double deltaR = eph.dCrc * Math.Cos(2 * (ArgumentOfLatitude)) +
                eph.dCrs * Math.Sin(2 * ArgumentOfLatitude);
            double deltaI = eph.dCic * Math.Cos(2 * (ArgumentOfLatitude)) +
                eph.dCis * Math.Sin(2 * ArgumentOfLatitude);

            double u = ArgumentOfLatitude + deltaU;
            double c = Math.Pow(eph.dSqr_A, 2) * (1 - eph.dE * Math.Cos(E)) + deltaR;
            //计算轨道倾角
            double icl = eph.dI + deltaI + eph.dIdot * dift;

            double rpw_x = c * Math.Cos(u);
            double rpw_y = c * Math.Sin(u);
            //计算升交点赤经
            double corr_rk;
            // The node longitude includes Earth rotation, both over dt and since the reference
            // time, so a single rotation yields Earth-fixed X, Y and Z.
            corr_rk = eph.dOmega + (eph.dOmegaDot - 7.2921151467e-5) * dift - 7.2921151467e-5 * eph.lToe;

            double ecefx = rpw_x * Math.Cos(corr_rk) -
                rpw_y * Math.Cos(icl) * Math.Sin(corr_rk);
            double ecefy = rpw_x * Math.Sin(corr_rk) +
                rpw_y * Math.Cos(icl) * Math.Cos(corr_rk);
            double ecefz = rpw_y * Math.Sin(icl);


            SatePos.x = ecefx;
            SatePos.y = ecefy;
            SatePos.z = ecefz;

            double distance = Math.Sqrt(SatePos.x * SatePos.x + SatePos.y * SatePos.y + SatePos.z * SatePos.z);
            // A radius of, for example, 26,000,000 m passes; a radius below 15,000 km or above
            // 40,000 km returns false, although SatePos and SateClk are still filled.
            if (distance > 15000000 && distance < 40000000) { return true; } else { return false; }



        }

        public static int[] GetFlag()
        {
            // Covers PRNs 1 to 35, one slot per PRN at index PRN-1; each held PRN sets its slot to
            // 1.
            int[] flag = new int[35];
            for (int i = 0; i < broadcastEphemeris.Count; i++)
            {
                flag[broadcastEphemeris[i].ulPRN - 1] = 1;
            }
            return flag;
        }
    }
}
