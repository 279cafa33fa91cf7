using System;

namespace Graphic
{
    /// <summary>
    /// Liang-Barsky 线段裁剪。
    /// </summary>
    public static class Barsky
    {
        /// <summary>
        /// Clips the segment p1-p2 to the box [xmin, xmax] x [ymin, ymax]. Returns 1 when some part
        /// of it lies in the box, and then p1 and p2 hold the ends of that part; returns 0 and
        /// leaves the points as they were otherwise.
        /// </summary>
        public static int GetP1P2(ref double p1x, ref double p1y, ref double p2x, ref double p2y,
            double xmin, double ymin, double xmax, double ymax)
        {
            double dx = p2x - p1x;
            double dy = p2y - p1y;
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { p1x - xmin, xmax - p1x, p1y - ymin, ymax - p1y };
            double u1 = 0.0;
            double u2 = 1.0;

            for (int i = 0; i < 4; i++)
            {
                if (p[i] == 0.0)
                {
                    // 平行于该边界且在其外侧
                    if (q[i] < 0.0)
                        return 0;
                }
                else
                {
                    double t = q[i] / p[i];
                    if (p[i] < 0.0)
                    {
                        if (t > u2)
                            return 0;
                        if (t > u1)
                            u1 = t;
                    }
                    else
                    {
                        if (t < u1)
                            return 0;
                        if (t < u2)
                            u2 = t;
                    }
                }
            }

            double x0 = p1x;
            double y0 = p1y;
            p1x = x0 + u1 * dx;
            p1y = y0 + u1 * dy;
            p2x = x0 + u2 * dx;
            p2y = y0 + u2 * dy;
            return 1;
        }
    }
}
