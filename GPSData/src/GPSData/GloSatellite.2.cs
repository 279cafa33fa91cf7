/*
 * Keeps a static list of broadcast ephemeris entries shared by every caller and propagates a
 * satellite's state from one entry to a requested time. AppendEphemeris replaces the first entry
 * with the same prn and epoch, otherwise it appends. GetGloSatPosInPZ90 picks the entry for the
 * prn whose epoch is nearest the requested time and derives the clock value. It then integrates
 * position and velocity with fourth-order Runge-Kutta in 30-second steps, using f1, f2 and f3 as
 * the acceleration along each axis. An entry's epoch is its referenceTime when that is nonzero,
 * otherwise its Tb.
 */
using System;
using System.Collections.Generic;
using Position;

namespace GPSData
{
    public class GloSatellite
    {
        public struct Para7
        {
            public double dX, dY, dZ, fX, fY, fZ, m;
        };
        public static List<GLONav> EphemerisLists = new List<GLONav>();
        /// <summary>
        /// Sets slot prn - 1 to 1 for each stored prn; every stored prn must lie in 1..32, or the
        /// indexing throws IndexOutOfRangeException.
        /// </summary>
        public static int[] GetFlag()
        {
            int[] ff = new int[32];
            for (int i = 0; i < EphemerisLists.Count; i++)
            {
                ff[EphemerisLists[i].prn - 1] = 1;
            }
            return ff;
        }
        public static bool[] ValidPrn = new bool[25];

        public static void AppendEphemeris(GLONav g)
        {
            bool Added = false;
            for (int i = 0; i < EphemerisLists.Count; i++)
            {
                // The key that decides a match depends on the stored entry: a nonzero
                // referenceTime is compared with g.referenceTime, while a zero one falls back to
                // comparing Tb. A match is overwritten in place, so list order is kept and any
                // later duplicates are left alone.
                if (!EphemerisLists[i].referenceTime.Equals(new GPStime(0, 0.0)))
                {
                    if (EphemerisLists[i].prn == g.prn && EphemerisLists[i].referenceTime.Equals(g.referenceTime))
                    {
                        Added = true;
                        EphemerisLists[i] = g;
                        break;
                    }
                }
                else
                {
                    if (EphemerisLists[i].prn == g.prn && EphemerisLists[i].Tb == g.Tb)
                    {
                        Added = true;
                        EphemerisLists[i] = g;
                        break;
                    }
                }
            }
            if (!Added)
            {
                EphemerisLists.Add(g);
            }
        }
        //根据卫星时间，查找到最近的卫星星历，然后计算卫星位置。

        public static bool GetGloSatPosInPZ90(int prn, GPStime gt, out SpatialPosition satePos, out double Clk, out short channel)
        {
            // The outs are set first so that every early false return leaves an empty position,
            // Clk 0 and channel -99.
            satePos = new SpatialPosition();
            Clk = 0.0;
            channel = -99;
            int index = 0;
            int mindex = 0;
            double minDeltaT = Double.MaxValue;
            double deltaT;
            bool hasEph = false;
            if (EphemerisLists.Count < 1) return false;
            for (index = 0; index < EphemerisLists.Count; index++)
            {
                if (EphemerisLists[index].prn == prn)
                {
                    if (!EphemerisLists[index].referenceTime.Equals(new GPStime(0, 0.0)))
                    {
                        deltaT = gt - EphemerisLists[index].leapseconds - EphemerisLists[index].referenceTime;
                    }
                    else
                    {
                        // The Tb path works on a one-day cycle, so the difference is wrapped into
                        // -43200..43200 s: with a converted time of 100 and Tb 86300, deltaT is
                        // -86200, and adding 86400 gives 200.
                        deltaT = Constant.GetTKFromUTC(gt - EphemerisLists[index].leapseconds) - EphemerisLists[index].Tb;
                        if (deltaT < -43200) deltaT += 86400;
                        if (deltaT > 43200) deltaT -= 86400;
                      
                    }
                    // Ties keep the earlier entry because the comparison is strict.
                    if (Math.Abs(deltaT) < minDeltaT)
                    {
                        mindex = index;
                        minDeltaT = Math.Abs(deltaT);
                        hasEph = true;
                    }
                }
            }
            // Entries more than 14400 s from the requested time are rejected; deltaT is then
            // recomputed below for the chosen entry with the same two formulas.
            if (!hasEph || minDeltaT > 14400) return false;
            //Runge-Kutta
            GLONav h = EphemerisLists[mindex];

            GPStime sateTime = gt - h.leapseconds;
            if (!h.referenceTime.Equals(new GPStime(0, 0.0)))
            {
                deltaT = sateTime - h.referenceTime;
            }
            else
            {
                deltaT = Constant.GetTKFromUTC(sateTime) - h.Tb;
                if (deltaT < -43200) deltaT += 86400;
                if (deltaT > 43200) deltaT -= 86400;
            }
            // The clock value is linear in time from the entry epoch: deltaT 600 gives TauN + 600
            // * GammaN.
            Clk = h.TauN + h.GammaN * deltaT;
            channel = (short)h.channel;
            int step = 0;
            double stepSec = 30;
            double Step = stepSec;
            if (deltaT < 0) Step = -stepSec;
            // step counts whole 30 s steps, truncated toward zero, and the loop runs step + 1
            // times so the last pass covers the remainder. For deltaT 95, step is 3, the passes
            // start with 95, 65, 35 and 5 s left, and the last one shrinks Step to 5; a negative
            // deltaT walks backward the same way.
            step = (int)(deltaT / Step);
            
            // Index 0 holds the entry's state; index step + 1 holds the state at the requested
            // time.
            double[] X = new double[step + 2];
            double[] Y = new double[step + 2];
            double[] Z = new double[step + 2];
            double[] VX = new double[step + 2];
            double[] VY = new double[step + 2];
            double[] VZ = new double[step + 2];
            X[0] = h.x;
            Y[0] = h.y;
            Z[0] = h.z;
            VX[0] = h.u;
            VY[0] = h.v;
            VZ[0] = h.w;
            double xls, yls, zls;
            xls = h.xls;
            yls = h.yls;
            zls = h.zls;
            // Rows 0 to 2 hold velocity increments from f1, f2 and f3, rows 3 to 5 hold position
            // increments from the velocity; the columns are the four stages.
            double[,] k = new double[6, 4];
            for (index = 0; index < step + 1; index++)
            {
                double dT = deltaT - index * Step;
                // When deltaT is an exact multiple of 30, or zero, the last pass sees dT 0 and
                // makes a zero step, leaving the state unchanged.
                if (Math.Abs(dT) < Math.Abs(Step))
                {
                    Step = dT;
                }
                k[0, 0] = Step * f1(X[index], Y[index], Z[index], VX[index], VY[index], VZ[index], xls);
                k[1, 0] = Step * f2(X[index], Y[index], Z[index], VX[index], VY[index], VZ[index], yls);
                k[2, 0] = Step * f3(X[index], Y[index], Z[index], VX[index], VY[index], VZ[index], zls);
                k[3, 0] = Step * VX[index];
                k[4, 0] = Step * VY[index];
                k[5, 0] = Step * VZ[index];

                k[0, 1] = Step * f1(X[index] + k[3, 0] / 2, Y[index] + k[4, 0] / 2, Z[index] + k[5, 0] / 2, VX[index] + k[0, 0] / 2, VY[index] + k[1, 0] / 2, VZ[index] + k[2, 0] / 2, xls);
                k[1, 1] = Step * f2(X[index] + k[3, 0] / 2, Y[index] + k[4, 0] / 2, Z[index] + k[5, 0] / 2, VX[index] + k[0, 0] / 2, VY[index] + k[1, 0] / 2, VZ[index] + k[2, 0] / 2, yls);
                k[2, 1] = Step * f3(X[index] + k[3, 0] / 2, Y[index] + k[4, 0] / 2, Z[index] + k[5, 0] / 2, VX[index] + k[0, 0] / 2, VY[index] + k[1, 0] / 2, VZ[index] + k[2, 0] / 2, zls);
                k[3, 1] = Step * (VX[index] + k[0, 0] / 2);
                k[4, 1] = Step * (VY[index] + k[1, 0] / 2);
                k[5, 1] = Step * (VZ[index] + k[2, 0] / 2);

                k[0, 2] = Step * f1(X[index] + k[3, 1] / 2, Y[index] + k[4, 1] / 2, Z[index] + k[5, 1] / 2, VX[index] + k[0, 1] / 2, VY[index] + k[1, 1] / 2, VZ[index] + k[2, 1] / 2, xls);
                k[1, 2] = Step * f2(X[index] + k[3, 1] / 2, Y[index] + k[4, 1] / 2, Z[index] + k[5, 1] / 2, VX[index] + k[0, 1] / 2, VY[index] + k[1, 1] / 2, VZ[index] + k[2, 1] / 2, yls);
                k[2, 2] = Step * f3(X[index] + k[3, 1] / 2, Y[index] + k[4, 1] / 2, Z[index] + k[5, 1] / 2, VX[index] + k[0, 1] / 2, VY[index] + k[1, 1] / 2, VZ[index] + k[2, 1] / 2, zls);
                k[3, 2] = Step * (VX[index] + k[0, 1] / 2);
                k[4, 2] = Step * (VY[index] + k[1, 1] / 2);
                k[5, 2] = Step * (VZ[index] + k[2, 1] / 2);

                k[0, 3] = Step * f1(X[index] + k[3, 2], Y[index] + k[4, 2], Z[index] + k[5, 2], VX[index] + k[0, 2], VY[index] + k[1, 2], VZ[index] + k[2, 2], xls);
                k[1, 3] = Step * f2(X[index] + k[3, 2], Y[index] + k[4, 2], Z[index] + k[5, 2], VX[index] + k[0, 2], VY[index] + k[1, 2], VZ[index] + k[2, 2], yls);
                k[2, 3] = Step * f3(X[index] + k[3, 2], Y[index] + k[4, 2], Z[index] + k[5, 2], VX[index] + k[0, 2], VY[index] + k[1, 2], VZ[index] + k[2, 2], zls);
                k[3, 3] = Step * (VX[index] + k[0, 2]);
                k[4, 3] = Step * (VY[index] + k[1, 2]);
                k[5, 3] = Step * (VZ[index] + k[2, 2]);


                // Each new value weights the four stages 1, 2, 2, 1 and divides by 6.
                VX[index + 1] = VX[index] + (k[0, 0] + 2 * k[0, 1] + 2 * k[0, 2] + k[0, 3]) / 6;
                VY[index + 1] = VY[index] + (k[1, 0] + 2 * k[1, 1] + 2 * k[1, 2] + k[1, 3]) / 6;
                VZ[index + 1] = VZ[index] + (k[2, 0] + 2 * k[2, 1] + 2 * k[2, 2] + k[2, 3]) / 6;

                X[index + 1] = X[index] + (k[3, 0] + 2 * k[3, 1] + 2 * k[3, 2] + k[3, 3]) / 6;
                Y[index + 1] = Y[index] + (k[4, 0] + 2 * k[4, 1] + 2 * k[4, 2] + k[4, 3]) / 6;
                Z[index + 1] = Z[index] + (k[5, 0] + 2 * k[5, 1] + 2 * k[5, 2] + k[5, 3]) / 6;
            }
            //卫星位置
            double resultX = X[step + 1] * 1000;
            // The position is scaled by 1000, the unit that the 1.5e7 to 4e7 distance check below
            // is written for.
            double resultY = Y[step + 1] * 1000;
            double resultZ = Z[step + 1] * 1000;
            satePos = new SpatialPosition(resultX, resultY, resultZ);
            double dis = Math.Sqrt(satePos.x * satePos.x + satePos.y * satePos.y + satePos.z * satePos.z);
            // Even when this check fails and false is returned, satePos, Clk and channel already
            // hold the computed values.
            if (dis > 1.5E7 && dis < 4E7) return true;
            else return false;
        }

        /// <summary>
        /// Acceleration along x: a term in 1 / r^3, a term in 1 / r^5 that depends on z^2 / r^2, a
        /// term proportional to x, a term in the velocity vi, and the supplied xl; ui and wi are
        /// not read.
        /// </summary>
        public static double f1(double xi, double yi, double zi, double ui, double vi, double wi, double xl)
        {
            double X = 0;
            double ri = (Math.Sqrt(xi * xi + yi * yi + zi * zi));
            X = -398600.44 / Math.Pow(ri, 3) * xi + -2.633277576645831E+10
                   / Math.Pow(ri, 5) * xi * (1 - 5 * zi * zi / ri / ri) + 5.3174941173225e-9
                   * xi + 1.458423E-4 * vi + xl;
            return X;
        }
        /// <summary>
        /// Same form as f1 for the y axis, except that the velocity term uses ui and has the
        /// opposite sign.
        /// </summary>
        public static double f2(double xi, double yi, double zi, double ui, double vi, double wi, double yl)
        {
            double Y = 0;
            double ri = (Math.Sqrt(xi * xi + yi * yi + zi * zi));
            Y = -398600.44 / Math.Pow(ri, 3) * yi + -2.633277576645831E+10
                          / Math.Pow(ri, 5) * yi * (1 - 5 * zi * zi / ri / ri) + 5.3174941173225e-9
                          * yi - 1.458423E-4 * ui + yl;
            return Y;
        }
        /// <summary>
        /// The z acceleration has no position-proportional or velocity term and uses 3 instead of 1
        /// inside the 1 / r^5 factor.
        /// </summary>
        public static double f3(double xi, double yi, double zi, double ui, double vi, double wi, double zl)
        {
            double Z = 0;
            double ri = (Math.Sqrt(xi * xi + yi * yi + zi * zi));
            Z = -398600.44 / Math.Pow(ri, 3) * zi + -2.633277576645831E+10
                 / Math.Pow(ri, 5) * zi * (3 - 5 * zi * zi / ri / ri) + zl;
            return Z;
        }
    }
}
