using System;

namespace AutoDXF
{
    public class GeometryMath
    {

        /// <summary>
        /// Fonction Qui renvoie la distance entre un point(cx,cy) et une ligne((ax,ay,(bx,by))
        /// </summary>
        /// <param name="ax"></param>
        /// <param name="ay"></param>
        /// <param name="bx"></param>
        /// <param name="by"></param>
        /// <param name="cx"></param>
        /// <param name="cy"></param>
        /// <returns></returns>
        public static double Point2LineDistance(double ax, double ay, double bx, double by, double cx, double cy)
        {
            // The two side tests decide whether endpoint A or B is the nearest point. Otherwise the
            // result is the distance to the infinite line, |cross product| / |AB|: A(0, 0), B(4,
            // 0), C(2, 3) gives sqrt(144 / 16) = 3.
            double d1 = Side(cx - ax, cy - ay, bx - ax, by - ay, false);
            if (d1 <= 0) return Math.Sqrt((ax - cx) * (ax - cx) + (ay - cy) * (ay - cy));
            double d2 = Side(cx - bx, cy - by, bx - ax, by - ay, true);
            if (d2 <= 0) return Math.Sqrt((bx - cx) * (bx - cx) + (by - cy) * (by - cy));
            return Math.Sqrt(Math.Pow((by - ay) * (ax - cx) - (ay - cy) * (bx - ax), 2) / ((bx - ax) * (bx - ax) + (by - ay) * (by - ay)));
        }


        /// <summary>
        /// pour le cas du float 
        /// </summary>
        /// <param name="ax"></param>
        /// <param name="ay"></param>
        /// <param name="bx"></param>
        /// <param name="by"></param>
        /// <param name="cx"></param>
        /// <param name="cy"></param>
        /// <returns></returns>
        public static double Point2LineDistance(float ax, float ay, float bx, float by, double cx, double cy)
        {
            double d1 = Side(cx - ax, cy - ay, bx - ax, by - ay, false);
            if (d1 <= 0) return Math.Sqrt((ax - cx) * (ax - cx) + (ay - cy) * (ay - cy));
            double d2 = Side(cx - bx, cy - by, bx - ax, by - ay, true);
            if (d2 <= 0) return Math.Sqrt((bx - cx) * (bx - cx) + (by - cy) * (by - cy));
            return Math.Sqrt(Math.Pow((by - ay) * (ax - cx) - (ay - cy) * (bx - ax), 2) / ((bx - ax) * (bx - ax) + (by - ay) * (by - ay)));
        }


        /// <summary>
        /// Dot product of p and q; swap flips the direction of q, so one formula serves both end tests.
        /// </summary>
        private static double Side(double px, double py, double qx, double qy, bool swap)
        {
            return (swap ? -1 : 1) * (px * qx + py * qy);
        }
    }
}
