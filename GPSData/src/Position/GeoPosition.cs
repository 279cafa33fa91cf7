/*
 * Stores a geodetic position as three public doubles, b, l and h, and supports ISerializable-based
 * serialization. Conversion to Earth-centred or station-centred coordinates is handed to
 * PositionTransform. The copy constructor and Clone each produce a separate object with the same
 * three values.
 */
using System;
using System.Runtime.Serialization;

namespace Position
{
    /// <summary>
    /// 大地坐标：坐标系是以地心为原点的椭球面
    /// 以WGS84参考椭球为例子：椭球的长短半轴为a=6378137,b=a*(1-1/f)=6356752.31424。其f(扁率)=(a-b)/a。
    /// 大地纬度：B-----以参考椭球面法线为基准。方向与参考椭球短轴平行。N=>正数。S=>复数。
    /// 大地经度：L-----以参考椭球长轴为基准。E=>正数。W=>复数。
    /// 大地高度：H------对于空间上一点，必须添加一个突出椭球面的垂直高度或者其反方向值。
    /// </summary>
    [Serializable]
    public class GeoPosition : ISerializable
    {
        /// <summary>
        /// No unit conversion happens in this class; b and l are passed to PositionTransform
        /// exactly as stored.
        /// </summary>
        public double b, l, h;

        public GeoPosition(double B, double L, double H)
        {
            b = B;
            l = L;
            h = H;
        }

        public GeoPosition()
        {
            b = 0;
            l = 0;
            h = 0;
        }
        public GeoPosition(GeoPosition pos)
        {
            b = pos.b;
            l = pos.l;
            h = pos.h;
        }

        /// <summary>
        /// 大地坐标到空间坐标转换
        /// </summary>
        /// <returns></returns>
        public SpatialPosition ConvertToSpatialPosition()
        {
            return PositionTransform.Geo2Spatial(this);
        }

        /// <summary>
        /// 大地坐标系转换到站心坐标系下。(y加上270°)
        /// </summary>
        /// <param name="carPosition0"></param>
        /// <returns></returns>
        public PlanePosition ConvertToZxdp(SpatialPosition carPosition0)
        {
            // The station is given as an Earth-centred SpatialPosition, while this object is
            // geodetic.
            return PositionTransform.Geo2Zxdp(this, carPosition0);
        }

        public GeoPosition Clone()
        {
            GeoPosition m = new GeoPosition(b, l, h);
            return m;
        }

        # region 序列化相关的方法
        /// <summary>
        /// This constructor must read the same three keys that GetObjectData writes; renaming a key
        /// on either side makes previously serialized positions fail to load.
        /// </summary>
        public GeoPosition(SerializationInfo info, StreamingContext context)
        {
            b = info.GetDouble("b");
            l = info.GetDouble("l");
            h = info.GetDouble("h");
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("b", b);
            info.AddValue("l", l);
            info.AddValue("h", h);
        }
        # endregion
    }
}
