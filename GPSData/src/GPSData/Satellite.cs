/*
 * Keeps broadcast navigation records in a shared static list and offers static lookups of a
 * satellite's position and clock at an epoch. Both public GetPositionBRDC overloads and the
 * private Near and New variants set every out parameter to zero, a fresh position or a fixed time,
 * and return true. None of them reads broadcastEphemeris, and PutinBroadcastEphemeris does not add
 * to it. GetFlag returns null.
 */
using System;
using System.Collections.Generic;
using Position;
using CoordConvert;
using GPSLib;
namespace GPSData
{
    public class Satellite
    {
        /// <summary>
        /// Because the list is static, every Satellite instance and every caller in the process
        /// shares this one list.
        /// </summary>
        public static List<NavData> broadcastEphemeris = new List<NavData>();        //暂时存各历元的所有卫星星历信息
        /// <summary>
        /// 构造函数
        /// </summary>
        public Satellite()
        { }

        /// <summary>
        /// 放置广播星历信息
        /// </summary>
        public static void PutinBroadcastEphemeris(NavData bd)
        {
        }
        /// <summary>
        /// 移植广播星历计算卫星位置算法
        /// </summary>
        /// <param name="epochTime"></param>
        /// <param name="prn"></param>
        /// <param name="SatePos"></param>
        /// <param name="SateClk"></param>
        /// <returns></returns>
        public static bool GetPositionBRDC(GPStime epochTime, Int32 prn, out SpatialPosition SatePos, out double SateClk)
        {
            SatePos = new SpatialPosition();
            // 0f is a float literal that widens to the double 0.0.
            SateClk = 0f;
            return true;
        }
        private static bool GetPositionBRDC_Near(Object epochTime, Int32 prn, out SpatialPosition SatePos, out double SateClk, out double navtoc, out double navtk, out double navaf0, out double relativeclk, out int iode, out GPStime satetime)
        {
            SatePos = new SpatialPosition();
            SateClk = 0f;
            relativeclk = 0.0;
            satetime = new GPStime(1980, 1, 6, 0, 0, 0.0);
            iode = 0;
            navtoc = 0.0;
            navtk = 0.0;
            navaf0 = 0.0;
            return true;
        }

        private static bool GetPositionBRDC_New(Object epochTime, Int32 prn, out SpatialPosition SatePos, out double SateClk, out double navtoc, out double navtk, out double navaf0, out double relativeclk, out int iode, out GPStime satetime)
        {
            SatePos = new SpatialPosition();
            SateClk = 0f;
            relativeclk = 0.0;
            satetime = new GPStime(1980, 1, 6, 0, 0, 0.0);
            iode = 0;
            navtoc = 0.0;
            navtk = 0.0;
            navaf0 = 0.0;
            return true;
        }

        /// <summary>
        /// Besides position and clock, this overload fills the clock terms and IODE with zeros,
        /// sets the satellite time to a fixed value, and returns true.
        /// </summary>
        public static bool GetPositionBRDC(GPStime epochTime, Int32 prn, out SpatialPosition SatePos, out double SateClk, out double navtoc, out double navtk, out double navaf0, out double relativeclk, out int iode, out GPStime satetime, bool isUserNewEphermeris)
        {
            SatePos = new SpatialPosition();
            SateClk = 0f;
            relativeclk = 0.0;
            // The satellite time is built from constant constructor arguments, not from epochTime.
            satetime = new GPStime(1980, 1, 6, 0, 0, 0.0);
            iode = 0;
            navtoc = 0.0;
            navtk = 0.0;
            navaf0 = 0.0;
            return true;
        }
        /// <summary>
        /// 添加系统时间标志,以确定据该RefTime最近的星历时间在第Flags[]历元中
        /// </summary>
        /// <param name="RefTime">数据历元时间序列</param>
        /// <returns>该数据时间标志</returns>
        public static int[] GetFlag(ref System.DateTime[] RefTime)
        {
            int[] flags = null;
            return flags;
        }
    }
}
