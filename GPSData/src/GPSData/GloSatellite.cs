/*
 * Keeps ephemeris records and a per-PRN validity table in static state shared by all callers, with
 * static methods to append records, get a satellite's position, clock and channel, and compute
 * partials; the shown methods return fixed values (null, zero, true or a new default position) and
 * read none of that state.
 */
using System;
using System.Collections.Generic;
using Position;

namespace GPSData
{
    public class GloSatellite
    {
        public static List<GLONav> EphemerisLists = new List<GLONav>();        //暂时存各历元的所有卫星星历信息
        /// <summary>
        /// Indexed by PRN; with 25 slots the usable indices are 0 to 24.
        /// </summary>
        public static bool[] ValidPrn = new bool[25];             //初始化,记录卫星是否在星历
        /// <summary>
        /// Holds seven doubles: three d components, three f components and a scale.
        /// </summary>
        public struct Para7
        {
            public double dX, dY, dZ;
            public double fX, fY, fZ;
            public double Scale;
        }
        public static int[] GetFlag(ref DateTime[] RefTime)
        {
            int[] flags = null;
            return flags;
        }
        public static void AppendEphemeris(GLONav g)
        {
        }
        /// <summary>
        /// Always returns true, with a zero clock, channel 0 and a fresh position.
        /// </summary>
        public static bool GetGloSatPosInPZ90(Int32 prn, GPStime gt, out SpatialPosition satePos, out double Clk, out Int16 channel)
        {
            satePos = new SpatialPosition();
            Clk = 0.0;
            channel = 0;
            return true;
        }


        #region 7参数龙格-库塔
        public static double ComputeXPartial(double xi, double yi, double zi, double ui, double vi, double wi, double xl)
        {return 0;}
        public static double ComputeYPartial(double xi, double yi, double zi, double ui, double vi, double wi, double yl)
        { return 0; }
        public static double ComputeZPartial(double xi, double yi, double zi, double ui, double vi, double wi, double zl)
        { return 0; }
        #endregion 7参数龙格-库塔
    }
}
