/*
 * Converts between WGS84 geodetic coordinates (latitude b and longitude l in radians, height h),
 * Earth-centred Cartesian coordinates, and local north-east-up offsets. It also builds the 3×3
 * matrices that carry small differences between these frames. Geo2Spatial is closed-form,
 * Spatial2Geo iterates on latitude, and the topocentric conversions call Spatial2Geo on the
 * station before rotating the difference vector. Every method is static and keeps no state; the
 * ellipsoid constants a = 6378137 m and e² = 0.0066943799901413165 are written inline in each.
 */
using System;
using Algorithm;
using Position;

namespace Position//能处理两种位置之间的转换关系（WGS84 坐标和 ECF 坐标之间的转换，以及直角坐标和平面坐标之间的转换）
{
    public class PositionTransform
    {
        #region 坐标系之间的转换

        /// <summary>
        /// Closed-form conversion from geodetic to Cartesian coordinates. Example: b = 0, l = 0, h
        /// = 0 gives N = 6378137, so X = 6378137, Y = 0 and Z = 0. At b = π/2 the point lies on the
        /// Z axis at N(1 − e²) + h.
        /// </summary>
        public static SpatialPosition Geo2Spatial(GeoPosition wgsPosition)
        {//WGS84坐标（纬度B，经度L）换算为ECF坐标
            SpatialPosition CarPosition;
            // Prime-vertical radius N = a / sqrt(1 − e² sin²b). It grows from 6378137 m at the
            // equator to about 6399593.6 m at the poles.
            double PrimeVertical = 6378137.0 / Math.Sqrt(1.0 - 0.0066943799901413165 * Math.Pow(Math.Sin(wgsPosition.b), 2));
            double ECFX = (PrimeVertical + wgsPosition.h) * Math.Cos(wgsPosition.b) * Math.Cos(wgsPosition.l);
            double ECFY = (PrimeVertical + wgsPosition.h) * Math.Cos(wgsPosition.b) * Math.Sin(wgsPosition.l);
            // Z uses N(1 − e²) instead of N because the ellipsoid is flattened toward the poles.
            double ECFZ = (PrimeVertical * (1.0 - 0.0066943799901413165) + wgsPosition.h) * Math.Sin(wgsPosition.b);
            CarPosition = new SpatialPosition(ECFX, ECFY, ECFZ);
            return CarPosition;
        }

        /// <summary>
        /// Converts Cartesian coordinates in metres to geodetic ones by fixed-point iteration on
        /// latitude. Longitude and height then follow from the converged latitude, and the output
        /// angles are in radians.
        /// </summary>
        public static GeoPosition Spatial2Geo(SpatialPosition carPosition)
        {
            GeoPosition wgsPosition;
            double beforeB, numerator, denominator;
            double W;
            // Longitude needs no iteration. Atan2 returns it in the range −π to π, taking the
            // quadrant from the signs of x and y.
            double wgsL = Math.Atan2(carPosition.y, carPosition.x);
            double wgsB;
            double wgsH;
            double RD = Math.Sqrt(carPosition.x * carPosition.x + carPosition.y * carPosition.y + carPosition.z * carPosition.z);

            // The starting guess is the geocentric latitude atan(z / p), where p is the distance
            // from the Z axis. wgsB keeps this starting value for the height formula below.
            wgsB = Math.Atan(carPosition.z / Math.Sqrt(carPosition.x * carPosition.x + carPosition.y * carPosition.y));
            beforeB = wgsB;

            do
            {
                denominator = beforeB;
                W = Math.Sqrt(1.0 - 0.0066943799901413165 * Math.Sin(beforeB) * Math.Sin(beforeB));

                numerator = 6378137.0 / W;

                // Refines the geodetic latitude as tan B = (z + a e² sin B / W) / p. Each pass uses
                // the latitude from the previous pass.
                beforeB = Math.Atan((carPosition.z + 6378137.0 * 0.0066943799901413165 * Math.Sin(beforeB) / W) / Math.Sqrt(carPosition.x * carPosition.x + carPosition.y * carPosition.y));

                // Because wgsB is the geocentric latitude, RD·cos(wgsB) equals p. This line
                // therefore computes h = p / cos B − N with the newest latitude, and only the
                // value from the last pass is kept.
                wgsH = RD * Math.Cos(wgsB) / Math.Cos(beforeB) - numerator;
            } while (Math.Abs((beforeB - denominator)) > (1E-11));

            wgsPosition = new GeoPosition(beforeB, wgsL, wgsH);
            return wgsPosition;
        }

        /// <summary>
        /// 计算地固系、大地系坐标转换矩阵
        /// </summary>
        /// <param name="gpos">大地系坐标</param>
        /// <returns>转换矩阵</returns>
        public static Matrix GetXYZToBLHDiffMatrix(GeoPosition gpos)
        {
            // Linear map from Cartesian differences (dX, dY, dZ) to geodetic differences (dB, dL,
            // dH). res1 rotates into north, east and up. res2 then scales north by 1/(M + h) and
            // east by 1/((N + h) cos B), turning metres into radians, where M is the meridian
            // radius and N the prime-vertical radius computed below.
            Matrix res1 = new Matrix(3, 3);
            Matrix res2 = new Matrix(3, 3);
            Matrix res = new Matrix(3, 3);
            double sinB = Math.Sin(gpos.b);
            double cosB = Math.Cos(gpos.b);
            double sinL = Math.Sin(gpos.l);
            double cosL = Math.Cos(gpos.l);
            double e_WGS84 = 0.0066943799901413165;
            double R_WGS84 = 6378137;
            double m = R_WGS84 / Math.Pow(1 - e_WGS84 * sinB * sinB, 1.5);
            double n = R_WGS84 / Math.Pow(1 - e_WGS84 * sinB * sinB, 0.5);

            res1[0, 0] = -1 * sinB * cosL;
            res1[0, 1] = -1 * sinB * sinL;
            res1[0, 2] = 1 * cosB;
            res1[1, 0] = -1 * sinL;
            res1[1, 1] = 1 * cosL;
            res1[1, 2] = 0;
            res1[2, 0] = cosB * cosL;
            res1[2, 1] = cosB * sinL;
            res1[2, 2] = sinB;

           
            res2[0, 0] = 1 / (m + gpos.h);
            res2[1, 1] = 1 / ((n + gpos.h) * cosB);
            res2[2, 2] = 1;
            // The rotation must be applied before the scaling, so res2 multiplies from the left.
            res = res2 * res1; //原矩阵
            return res;
        }

        /// <summary>
        /// 计算大地系、地固系坐标转换矩阵
        /// </summary>
        /// <param name="gpos">大地系坐标</param>
        /// <returns>转换矩阵</returns>
        public static Matrix GetBLHToXYZDiffMatrix(GeoPosition gpos)
        {
            // Inverse of GetXYZToBLHDiffMatrix. Here res1 is the transpose of that rotation and
            // res2 holds the reciprocal scales, so res1·res2 maps (dB, dL, dH) back to (dX, dY,
            // dZ). Example: at b = 0 and h = 0, M = a(1 − e²) ≈ 6335439 m, so dB = 1e-6 rad moves
            // Z by about 6.34 m.
            Matrix res1 = new Matrix(3, 3);
            Matrix res2 = new Matrix(3, 3);
            Matrix res = new Matrix(3, 3);
            double sinB = Math.Sin(gpos.b);
            double cosB = Math.Cos(gpos.b);
            double sinL = Math.Sin(gpos.l);
            double cosL = Math.Cos(gpos.l);
            double e_WGS84 = 0.0066943799901413165;
            double R_WGS84 = 6378137;
            double m = R_WGS84 / Math.Pow(1 - e_WGS84 * sinB * sinB, 1.5);
            double n = R_WGS84 / Math.Pow(1 - e_WGS84 * sinB * sinB, 0.5);

            res1[0, 0] = -1 * sinB * cosL;//-sinB * cosL, -sinL, cosB* cosL, -sinB * sinL, cosL, cosB* sinL, cosB, 0, sinB
            res1[0, 1] = -1 * sinL;
            res1[0, 2] = cosB * cosL;
            res1[1, 0] = -1 * sinB * sinL;
            res1[1, 1] = 1 * cosL;
            res1[1, 2] = cosB * sinL;
            res1[2, 0] = cosB;
            res1[2, 1] = 0;
            res1[2, 2] = sinB;

            res2[0, 0] = m + gpos.h;
            res2[1, 1] = (n + gpos.h) * cosB;
            res2[2, 2] = 1;
            // The scaling acts first here, so res2 sits on the right.
            res = res1 * res2;
            return res;
        }

        /// <summary>
        /// 计算地固系、站心系坐标转换矩阵
        /// </summary>
        /// <param name="gpos">大地系坐标</param>
        /// <returns>转换矩阵</returns>
        public static Matrix GetXYZToxyHDiffMatrix(GeoPosition gpos)
        {
            // Only the rotation from Cartesian differences to north, east and up, with the same
            // rows as res1 in GetXYZToBLHDiffMatrix. There is no scaling, so results stay in
            // metres.
            Matrix res1 = new Matrix(3, 3);
            Matrix res = new Matrix(3, 3);
            double sinB = Math.Sin(gpos.b);
            double cosB = Math.Cos(gpos.b);
            double sinL = Math.Sin(gpos.l);
            double cosL = Math.Cos(gpos.l);
            double e_WGS84 = 0.0066943799901413165;
            double R_WGS84 = 6378137;

            res1[0, 0] = -1 * sinB * cosL;
            res1[0, 1] = -1 * sinB * sinL;
            res1[0, 2] = 1 * cosB;
            res1[1, 0] = -1 * sinL;
            res1[1, 1] = 1 * cosL;
            res1[1, 2] = 0;
            res1[2, 0] = cosB * cosL;
            res1[2, 1] = cosB * sinL;
            res1[2, 2] = sinB;
            res = res1; //原矩阵
            return res;
        }

        /// <summary>
        /// 计算站心系、地固系坐标转换矩阵
        /// </summary>
        /// <param name="gpos">大地系坐标</param>
        /// <returns>转换矩阵</returns>
        public static Matrix GetxyHToXYZDiffMatrix(GeoPosition gpos)
        {
            // Transpose of GetXYZToxyHDiffMatrix. Because that rotation is orthogonal, this matrix
            // is also its inverse and turns north, east and up offsets back into Cartesian
            // differences.
            Matrix res1 = new Matrix(3, 3);
            Matrix res = new Matrix(3, 3);
            double sinB = Math.Sin(gpos.b);
            double cosB = Math.Cos(gpos.b);
            double sinL = Math.Sin(gpos.l);
            double cosL = Math.Cos(gpos.l);

            res1[0, 0] = -1 * sinB * cosL;//-sinB * cosL, -sinL, cosB* cosL, -sinB * sinL, cosL, cosB* sinL, cosB, 0, sinB
            res1[0, 1] = -1 * sinL;
            res1[0, 2] = cosB * cosL;
            res1[1, 0] = -1 * sinB * sinL;
            res1[1, 1] = 1 * cosL;
            res1[1, 2] = cosB * sinL;
            res1[2, 0] = cosB;
            res1[2, 1] = 0;
            res1[2, 2] = sinB;
            res = res1;
            return res;
        }

        /// <summary>
        /// Converts a geodetic point to north, east and up offsets from a station given in
        /// Cartesian coordinates. Example: a station at (6378137, 0, 0), which is b = 0, l = 0, and
        /// a point at b = 0, l = 0, h = 10 give the difference (10, 0, 0), so n = 0, e = 0 and u =
        /// 10.
        /// </summary>
        public static PlanePosition Geo2Zxdp(GeoPosition wgsPosition, SpatialPosition carPosition0)
        {
            //WGS84坐标转换为站心直角坐标系N,E,U
            PlanePosition p = new PlanePosition();
            SpatialPosition xyz = new SpatialPosition();
            GeoPosition wgsPosition0 = new GeoPosition();

            xyz = Geo2Spatial(wgsPosition);
            // The rotation depends on the station's own latitude and longitude, so the station
            // goes through the iterative Spatial2Geo on every call.
            wgsPosition0 = Spatial2Geo(carPosition0);

            xyz.x = xyz.x - carPosition0.x;
            xyz.y = xyz.y - carPosition0.y;
            xyz.z = xyz.z - carPosition0.z;

            // These are the same rotation rows as GetXYZToxyHDiffMatrix, written out element by
            // element.
            p.n = -Math.Sin(wgsPosition0.b) * Math.Cos(wgsPosition0.l) * xyz.x - Math.Sin(wgsPosition0.b) * Math.Sin(wgsPosition0.l) * xyz.y + Math.Cos(wgsPosition0.b) * xyz.z;
            p.e = -Math.Sin(wgsPosition0.l) * xyz.x + Math.Cos(wgsPosition0.l) * xyz.y;
            p.u = Math.Cos(wgsPosition0.b) * Math.Cos(wgsPosition0.l) * xyz.x + Math.Cos(wgsPosition0.b) * Math.Sin(wgsPosition0.l) * xyz.y + Math.Sin(wgsPosition0.b) * xyz.z;

            return p;
        }

        /// <summary>
        /// Same computation as Geo2Zxdp, except the target is already Cartesian, so only the
        /// station needs converting.
        /// </summary>
        public static PlanePosition Spatial2Zxdp(SpatialPosition carPosition, SpatialPosition carPosition0)
        {
            //卫星空间直角坐标转换为站心直角坐标系N,E,U
            PlanePosition p = new PlanePosition();
            SpatialPosition xyz = new SpatialPosition();
            GeoPosition wgsPosition0 = new GeoPosition();

            wgsPosition0 = Spatial2Geo(carPosition0);
            xyz.x = carPosition.x - carPosition0.x;
            xyz.y = carPosition.y - carPosition0.y;
            xyz.z = carPosition.z - carPosition0.z;

            p.n = -Math.Sin(wgsPosition0.b) * Math.Cos(wgsPosition0.l) * xyz.x - Math.Sin(wgsPosition0.b) * Math.Sin(wgsPosition0.l) * xyz.y + Math.Cos(wgsPosition0.b) * xyz.z;
            p.e = -Math.Sin(wgsPosition0.l) * xyz.x + Math.Cos(wgsPosition0.l) * xyz.y;
            p.u = Math.Cos(wgsPosition0.b) * Math.Cos(wgsPosition0.l) * xyz.x + Math.Cos(wgsPosition0.b) * Math.Sin(wgsPosition0.l) * xyz.y + Math.Sin(wgsPosition0.b) * xyz.z;

            return p;
        }
        #endregion
    }
}
