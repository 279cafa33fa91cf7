/*
 * Measures the shortest distance from point C to the segment AB in the plane, in two overloads
 * that differ only in whether the segment ends come in as double or float. Each projects C onto
 * the line through A and B, moves to the nearer end when the projection falls outside the segment,
 * and takes the Euclidean distance through the private Dist helper.
 */
using System;

namespace AutoDXF
{
    public class ABC
    {
        public static double Point2LineDistance(double ax,double ay,double bx,double by, double cx, double cy)
        {
            double ABx = (bx - ax), ABy = (by - ay);
            double ACx = (cx - ax), ACy = (cy - ay);
            double PAB = ABx * ACx + ABy * ACy;
            // Dividing the dot product by the squared length of AB (Dist with false) gives the
            // projection parameter t along AB: for A(0,0), B(2,0), C(1,1) the dot product is 2 and
            // the squared length 4, so t is 0.5.
            PAB /= Dist(ax, bx, ay, by, false);
            // A t below 0 puts the foot of the perpendicular before A, and a t above 1 puts it
            // past B, so the nearest point is that end.
            if (PAB < 0)
                return Dist(ax, cx, ay, cy,true);
            else if (PAB > 1)
            {
                return Dist(bx, cx, by, cy,true);
            }
            else
            {
                // The foot is A + t·AB, which in the example is (1,0), giving a distance of 1 from
                // C.
                double x, y;
                x = ABx;
                y = ABy;
                x *= PAB;
                y *= PAB;
                x += ax;
                y += ay;
                return Dist(cx, x, cy, y,true);
            }
        }

        /// <summary>
        /// Same computation, with the float ends widened to double in the subtractions.
        /// </summary>
        public static double Point2LineDistance(float ax, float ay, float bx, float by, double cx, double cy)
        {
            double ABx = (bx - ax), ABy = (by - ay);
            double ACx = (cx - ax), ACy = (cy - ay);
            double PAB = ABx * ACx + ABy * ACy;
            PAB /= Dist(ax, bx, ay, by, false);
            if (PAB < 0)
                return Dist(ax, cx, ay, cy, true);
            else if (PAB > 1)
            {
                return Dist(bx, cx, by, cy, true);
            }
            else
            {
                double x, y;
                x = ABx;
                y = ABy;
                x *= PAB;
                y *= PAB;
                x += ax;
                y += ay;
                return Dist(cx, x, cy, y, true);
            }
        }
        /// <summary>
        /// 获取两点距离
        /// </summary>
        private static double Dist(double Ax, double Bx, double Ay, double By,bool issqr)
        {
            // Arguments come as both x values, then both y values; with issqr false the square
            // root is skipped and the squared distance is returned, as the projection step needs.
            double dx = Ax - Bx;
            double dy = Ay - By;
            if(issqr)
                return Math.Sqrt(dx * dx + dy * dy);
            return dx * dx + dy * dy ;
        }
    }
}
