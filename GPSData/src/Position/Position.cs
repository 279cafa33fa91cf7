/*
 * Converts positions between geodetic latitude, longitude and height with angles in degrees,
 * Earth-centred Cartesian x, y, z, and local North/East/Up offsets around a reference point, and
 * builds 3x3 linearization matrices between these frames. GeoPosition holds one geodetic point and
 * hands its conversions to the static PositionTransform methods. Geo2Zxdp chains Geo2Spatial with
 * Spatial2Zxdp, which in turn calls Spatial2Geo to find the reference point's latitude and
 * longitude. Geo2Spatial uses its own ellipsoid constants, while Spatial2Geo and the matrix
 * builders use Func.sj298 and Func.nj298.
 */
using System;
using System.Runtime.Serialization;
using Algorithm;

namespace Position
{
    /// <summary>
    /// 地球坐标系提供的点：地心经纬度
    /// </summary>
    [Serializable]
    public class GeoPosition : ISerializable
    {
        public double Latitude, Longitude, Height;

        public GeoPosition(double B, double L, double H)
        {
            Latitude = B;
            Longitude = L;
            Height = H;
        }
        public GeoPosition()
        {
        }

        public GeoPosition(GeoPosition pos)
        {
            Latitude = pos.Latitude;
            Longitude = pos.Longitude;
            Height = pos.Height;
        }

        public GeoPosition Clone()
        {
            return new GeoPosition(Latitude, Longitude, Height);
        }

        /// <summary>
        /// 将地心坐标转成地心空间坐标
        /// </summary>
        /// <returns></returns>
        public SpatialPosition ConvertToSpatialPosition()
        {
            return PositionTransform.Geo2Spatial(this);
        }

        /// <summary>
        /// 将地心坐标转成站心坐标系N,E,U(参考站为carPosition0)
        /// </summary>
        /// <param name="gpos"></param>
        /// <returns></returns>
        public PlanePosition ConvertToZxdp(SpatialPosition carPosition0)
        {
            return PositionTransform.Geo2Zxdp(this, carPosition0);
        }

        #region ISerializable 成员

        public GeoPosition(SerializationInfo info, StreamingContext context)
        {
            // The keys b, l and h must stay in step with GetObjectData below.
            Latitude = info.GetDouble("b");
            Longitude = info.GetDouble("l");
            Height = info.GetDouble("h");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("b", Latitude);
            info.AddValue("l", Longitude);
            info.AddValue("h", Height);
        }

        #endregion
    }

    /// <summary>
    /// 坐标变换工具类
    /// </summary>
    public class PositionTransform
    {
        /// <summary>
        /// 将地心坐标转成地心空间直角坐标系
        /// </summary>
        /// <param name="wgsPosition"></param>
        /// <returns></returns>
        public static SpatialPosition Geo2Spatial(GeoPosition wgsPosition)
        {
            double e2;//椭球第一偏心率平方
            double c = 6399593.6258;//极曲率半径
            double V;
            double X, Y, Z;
            double ee;
            double B, sinB, cosB, L, sinL, cosL, H;
            B = wgsPosition.Latitude; L = wgsPosition.Longitude; H = wgsPosition.Height;
            sinB = Math.Sin((B * Math.PI) / 180.0); cosB = Math.Cos((B * Math.PI) / 180.0);
            sinL = Math.Sin((L * Math.PI) / 180.0); cosL = Math.Cos((L * Math.PI) / 180.0);
            // e2 = 2f - f² with inverse flattening 298.257223563, and ee is the second
            // eccentricity squared, e2/(1 - e2).
            e2 = 2 / 298.257223563 - 1 / (298.257223563 * 298.257223563);
            ee = e2 / (1 - e2);
            // c / V is the prime-vertical radius of curvature N, so X and Y are (N + H)·cosB times
            // cosL or sinL, and Z uses N(1 - e2) + H. For B = 0, L = 0, H = 0, c / V ≈ 6378137,
            // giving X ≈ 6378137 and Y = Z = 0; at B = 90, V is 1 and Z ≈ 6356752.
            V = Math.Sqrt(1 + ee * cosB * cosB);
            X = (c / V + H) * cosB * cosL;
            Y = (c / V + H) * cosB * sinL;
            Z = (c / V * (1 - e2) + H) * (sinB);
            SpatialPosition pos = new SpatialPosition();
            pos.x = X;
            pos.y = Y;
            pos.z = Z;
            return pos;
        }

        /// <summary>
        /// 地心空间直角坐标系转地心经纬高
        /// </summary>
        /// <param name="carPosition"></param>
        /// <returns></returns>
        public static GeoPosition Spatial2Geo(SpatialPosition carPosition)
        {
            double X = carPosition.x;
            double Y = carPosition.y;
            double Z = carPosition.z;
            double H, N, Bn, Ln;
            double B, L;
            double a = Func.sj298;
            // The semi-axes come from Func.sj298 and Func.nj298, and e1 is the first eccentricity
            // sqrt(a² - b²)/a.
            double b = Func.sj298 * (1 - 1 / Func.nj298);
            double e1;
            e1 = Math.Sqrt((a * a - b * b)) / a;
            double W, u, v;
            // Longitude has a closed form through Atan2, which also puts it in the right quadrant;
            // only latitude and height need iteration.
            L = Math.Atan2(carPosition.y, carPosition.x);
            // The first latitude estimate is the point's geocentric angle above the equatorial
            // plane.
            u = Math.Atan2(carPosition.z, Math.Sqrt(carPosition.x * carPosition.x + carPosition.y * carPosition.y));
            do
            {
                Bn = u;
                W = Math.Sqrt(1 - e1 * e1 * Math.Sin(Bn) * Math.Sin(Bn));
                N = a / W;
                // Each pass derives N and H from the current latitude estimate, then solves a new
                // latitude v that takes the flattening into account through N/(N + H). H divides
                // by cos(Bn), so the point must lie off the polar axis.
                H = Math.Sqrt(X * X + Y * Y) / Math.Cos(Bn) - N;
                v = Math.Atan2(Z, Math.Sqrt(X * X + Y * Y) * (1 - e1 * e1 * N / (N + H)));
                // Ln holds the previous latitude estimate; the loop ends once two successive
                // estimates differ by no more than 1/180/3600 radians, and B and H come from that
                // last pass.
                Ln = u;
                u = v;
            }
            while (Math.Abs(u - Ln) > 1.0 / 180 / 3600.0);
            B = v;
            GeoPosition gpos = new GeoPosition();
            gpos.Latitude = Func.Radian2Degree(B);
            gpos.Longitude = Func.Radian2Degree(L);
            gpos.Height = H;
            return gpos;
        }

        /// <summary>
        /// 将地心坐标转换成站心坐标的线性化对角阵
        /// 简化成站心=R.(地心-地心坐标)
        /// 该矩阵中仅仅关心纬度和经度，与高程无关
        /// </summary>
        /// <param name="gpos"></param>
        /// <returns></returns>
        public static Matrix GetXYZToBLHDiffMatrix(GeoPosition gpos)
        {
            double[] data = new double[3 * 3];
            double B, L, H;

            // Only B and L enter the matrix; H is read but not used. With the data laid out as r*3
            // + c, row 0 is the local North unit vector, row 1 East and row 2 Up, the same
            // rotation Spatial2Zxdp applies. At B = 0, L = 0 the rows are (0,0,1), (0,1,0),
            // (1,0,0), so dZ becomes North, dY East and dX Up.
            B = gpos.Latitude; L = gpos.Longitude; H = gpos.Height;
            double sinB = Math.Sin(Func.Degree2Radian(B)), cosB = Math.Cos(Func.Degree2Radian(B));
            double sinL = Math.Sin(Func.Degree2Radian(L)), cosL = Math.Cos(Func.Degree2Radian(L));

            //0
            data[0 * 3 + 0] = -sinB * cosL;
            data[0 * 3 + 1] = -sinB * sinL;
            data[0 * 3 + 2] = cosB;

            //1
            data[1 * 3 + 0] = -sinL;
            data[1 * 3 + 1] = cosL;
            data[1 * 3 + 2] = 0;

            //2
            data[2 * 3 + 0] = cosB * cosL;
            data[2 * 3 + 1] = cosB * sinL;
            data[2 * 3 + 2] = sinB;

            return Matrix.CreateMatrixFromData(data, 3, 3);
        }

        /// <summary>
        /// 将站心转地心坐标的线性化矩阵(近似求解参见基础测绘综合程补11.6.2)
        /// </summary>
        /// <param name="gpos"></param>
        /// <returns></returns>
        public static Matrix GetBLHToXYZDiffMatrix(GeoPosition gpos)
        {
            double[] data = new double[3 * 3];
            double B, L, H;

            // The entries are the transpose of GetXYZToBLHDiffMatrix, with North, East and Up as
            // columns; that matrix is a rotation, so its transpose maps N, E, U offsets back to X,
            // Y, Z differences.
            B = gpos.Latitude; L = gpos.Longitude; H = gpos.Height;
            double sinB = Math.Sin(Func.Degree2Radian(B)), cosB = Math.Cos(Func.Degree2Radian(B));
            double sinL = Math.Sin(Func.Degree2Radian(L)), cosL = Math.Cos(Func.Degree2Radian(L));

            //0
            data[0 * 3 + 0] = -sinB * cosL;
            data[0 * 3 + 1] = -sinL;
            data[0 * 3 + 2] = cosB * cosL;

            //1
            data[1 * 3 + 0] = -sinB * sinL;
            data[1 * 3 + 1] = cosL;
            data[1 * 3 + 2] = cosB * sinL;

            //2
            data[2 * 3 + 0] = cosB;
            data[2 * 3 + 1] = 0;
            data[2 * 3 + 2] = sinB;

            return Matrix.CreateMatrixFromData(data, 3, 3) * Matrix.CreateUnitDiagonalMatrix(3);
        }

        /// <summary>
        /// 将xyz转换到站心xyh的线性化对角阵
        /// 该矩阵中关心纬度、经度、高程
        /// </summary>
        /// <param name="gpos"></param>
        /// <returns></returns>
        public static Matrix GetXYZToxyHDiffMatrix(GeoPosition gpos)
        {
            double[] data = new double[3 * 3];
            double B, L, H;

            // Output rows are ordered longitude, latitude, height. Row 0 is the East direction
            // divided by (Func.sj298 + H)·cosB, and row 1 is North divided by (Func.sj298 + H);
            // together they turn Cartesian offsets into angle changes in radians on a sphere of
            // that radius. Row 2 is Up. cosB is a denominator, so latitude must not be ±90°.
            B = gpos.Latitude; L = gpos.Longitude; H = gpos.Height;
            double sinB = Math.Sin(Func.Degree2Radian(B)), cosB = Math.Cos(Func.Degree2Radian(B));
            double sinL = Math.Sin(Func.Degree2Radian(L)), cosL = Math.Cos(Func.Degree2Radian(L));

            //0
            data[0 * 3 + 0] = -sinL / (Func.sj298 + H) / cosB;
            data[0 * 3 + 1] = cosL / (Func.sj298 + H) / cosB;
            data[0 * 3 + 2] = 0;

            //1
            data[1 * 3 + 0] = -sinB * cosL / (Func.sj298 + H);
            data[1 * 3 + 1] = -sinB * sinL / (Func.sj298 + H);
            data[1 * 3 + 2] = cosB / (Func.sj298 + H);

            //2
            data[2 * 3 + 0] = cosB * cosL;
            data[2 * 3 + 1] = cosB * sinL;
            data[2 * 3 + 2] = sinB;

            return Matrix.CreateMatrixFromData(data, 3, 3);
        }

        /// <summary>
        /// 将站心转地心坐标的线性化矩阵(近似求解参见基础测绘综合程补11.6.2)
        /// </summary>
        /// <param name="gpos"></param>
        /// <returns></returns>
        public static Matrix GetxyHToXYZDiffMatrix(GeoPosition gpos)
        {
            double[] data = new double[3 * 3];
            double B, L, H;

            // Columns are ordered latitude, longitude, height. Column 0 is (Func.sj298 + H) times
            // the North direction, column 1 is (Func.sj298 + H)·cosB times East, and column 2 is
            // Up, so a (dB, dL, dH) vector with angles in radians maps to X, Y, Z changes.
            B = gpos.Latitude; L = gpos.Longitude; H = gpos.Height;
            double sinB = Math.Sin(Func.Degree2Radian(B)), cosB = Math.Cos(Func.Degree2Radian(B));
            double sinL = Math.Sin(Func.Degree2Radian(L)), cosL = Math.Cos(Func.Degree2Radian(L));

            //0
            data[0 * 3 + 0] = -(Func.sj298 + H) * sinB * cosL;
            data[0 * 3 + 1] = -(Func.sj298 + H) * sinL * cosB;
            data[0 * 3 + 2] = cosB * cosL;

            //1
            data[1 * 3 + 0] = -(Func.sj298 + H) * sinB * sinL;
            data[1 * 3 + 1] = (Func.sj298 + H) * cosL * cosB;
            data[1 * 3 + 2] = cosB * sinL;

            //2
            data[2 * 3 + 0] = (Func.sj298 + H) * cosB;
            data[2 * 3 + 1] = 0;
            data[2 * 3 + 2] = sinB;

            return Matrix.CreateMatrixFromData(data, 3, 3) * Matrix.CreateUnitDiagonalMatrix(3);
        }

        /// <summary>
        /// 地心坐标转换坐标系转站心坐标系(参考站为carPosition0)
        /// 传进来一个世界点pos,然后先把世界点转换成地心点,接着把转换成站心点进行判断
        /// </summary>
        /// <param name="wgsPosition"></param>
        /// <returns></returns>
        public static PlanePosition Geo2Zxdp(GeoPosition wgsPosition, SpatialPosition carPosition0)
        {
            // The point is converted to Cartesian first because the local offset is taken between
            // two Cartesian positions.
            SpatialPosition carPosition = Geo2Spatial(wgsPosition);
            return Spatial2Zxdp(carPosition, carPosition0);
        }


        /// <summary>
        /// 地心坐标转换为站心坐标系(参考站为carPosition0)
        /// </summary>
        /// <param name="carPosition"></param>
        /// <returns></returns>
        public static PlanePosition Spatial2Zxdp(SpatialPosition carPosition, SpatialPosition carPosition0)
        {
            PlanePosition zxdpPosition = new PlanePosition();
            //参考站的经纬度
            GeoPosition gpos0 = Spatial2Geo(carPosition0);
            // The reference's geodetic latitude and longitude fix the rotation, so Spatial2Geo
            // iterates once on each call.
            double sinB0 = Math.Sin(Func.Degree2Radian(gpos0.Latitude)), cosB0 = Math.Cos(Func.Degree2Radian(gpos0.Latitude));
            double sinL0 = Math.Sin(Func.Degree2Radian(gpos0.Longitude)), cosL0 = Math.Cos(Func.Degree2Radian(gpos0.Longitude));
            // dX, dY, dZ form the Cartesian vector from the reference to the point, which the
            // lines below rotate with the same rows as GetXYZToBLHDiffMatrix. For a reference on
            // the equator at longitude 0 (x ≈ 6378137, y = z = 0) and a point 10 further along x,
            // dX = 10 gives Up = 10 and North = East = 0.
            double dX = carPosition.x - carPosition0.x;
            double dY = carPosition.y - carPosition0.y;
            double dZ = carPosition.z - carPosition0.z;
            //地心坐标转换坐标系转站心坐标系
            zxdpPosition.North = -sinB0 * cosL0 * dX - sinB0 * sinL0 * dY + cosB0 * dZ;
            zxdpPosition.East = -sinL0 * dX + cosL0 * dY;
            zxdpPosition.Up = cosB0 * cosL0 * dX + cosB0 * sinL0 * dY + sinB0 * dZ;
            return zxdpPosition;
        }
    }
}
