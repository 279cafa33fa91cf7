/*
 * Holds Earth-centred Cartesian coordinates. It provides copying and distance, hands conversions
 * off to PositionTransform, and serializes its three doubles by name.
 */
using System;
using System.Runtime.Serialization;

namespace Position
{
    /// <summary>
    /// 空间直角坐标：地心地固系的X、Y、Z（米）
    /// </summary>
    [Serializable]
    public class SpatialPosition : ISerializable
    {
        public double x, y, z;

        public SpatialPosition(double X, double Y, double Z)
        {
            x = X;
            y = Y;
            z = Z;
        }

        /// <summary>
        /// Leaves all three values at 0.
        /// </summary>
        public SpatialPosition()
        {
        }

        /// <summary>
        /// Copies the three values. A null pos throws NullReferenceException.
        /// </summary>
        public SpatialPosition(SpatialPosition pos)
        {
            x = pos.x;
            y = pos.y;
            z = pos.z;
        }

        public SpatialPosition Clone()
        {
            return new SpatialPosition(x, y, z);
        }

        public static double Distance(SpatialPosition pos1, SpatialPosition pos2)
        {
            // Straight-line distance in the units of the coordinates: (0,0,0) to (3,4,12) gives
            // sqrt(9+16+144)=13.
            return Math.Sqrt((pos1.x - pos2.x) * (pos1.x - pos2.x) + (pos1.y - pos2.y) * (pos1.y - pos2.y) + (pos1.z - pos2.z) * (pos1.z - pos2.z));
        }

        /// <summary>
        /// 空间坐标到大地坐标转换
        /// </summary>
        public GeoPosition ConvertToGeoPosition()
        {
            return PositionTransform.Spatial2Geo(this);
        }

        /// <summary>
        /// 转换到以carPosition0为站心的站心坐标系下
        /// </summary>
        public PlanePosition ConvertToZxdp(SpatialPosition carPosition0)
        {
            return PositionTransform.Spatial2Zxdp(this, carPosition0);
        }

        /// <summary>
        /// Reads back the "x", "y" and "z" entries that GetObjectData writes. Renaming a key on one
        /// side breaks reading existing data.
        /// </summary>
        public SpatialPosition(SerializationInfo info, StreamingContext context)
        {
            x = info.GetDouble("x");
            y = info.GetDouble("y");
            z = info.GetDouble("z");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("x", x);
            info.AddValue("y", y);
            info.AddValue("z", z);
        }
    }
}
