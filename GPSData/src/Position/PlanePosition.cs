/*
 * Holds a point of a local horizon frame as north, east and up values. It can be copied through
 * the copy constructor or Clone, and Distance gives the straight-line distance between two points.
 * The three values are serialized by name through ISerializable.
 */
using System;
using System.Runtime.Serialization;

namespace Position
{
    /// <summary>
    /// 地平坐标系的平面点
    /// </summary>
    [Serializable]
    public class PlanePosition : ISerializable
    {
        public double n, e, u;

        public PlanePosition(double N, double E, double U)
        {
            n = N;
            e = E;
            u = U;
        }

        public PlanePosition()
        {
        }

        public PlanePosition(PlanePosition pos)
        {
            n = pos.n;
            e = pos.e;
            u = pos.u;
        }

        public PlanePosition Clone()
        {
            return new PlanePosition(n, e, u);
        }

        public static double Distance(PlanePosition pos1, PlanePosition pos2)
        {
            // This is the straight-line distance over all three axes, so a difference in u counts
            // as much as a horizontal one.
            return Math.Sqrt((pos1.n - pos2.n) * (pos1.n - pos2.n) + (pos1.e - pos2.e) * (pos1.e - pos2.e) + (pos1.u - pos2.u) * (pos1.u - pos2.u));
        }

        #region ISerializable 成员

        /// <summary>
        /// Reads back the entries that GetObjectData writes under the names n, e and u. A rename on
        /// either side must be matched on the other, or GetDouble throws while reading streams
        /// written earlier.
        /// </summary>
        public PlanePosition(SerializationInfo info, StreamingContext context)
        {
            n = info.GetDouble("n");
            e = info.GetDouble("e");
            u = info.GetDouble("u");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("n", n);
            info.AddValue("e", e);
            info.AddValue("u", u);
        }

        #endregion

    }
}
