/*
 * IterateLatitude refines x0 in place by repeating LatitudeStep with Aitken-style acceleration. It
 * stops once two successive steps differ by less than e2, which serves here as the tolerance, or
 * after maxN passes.
 */
using System;
namespace QUADATIA.CoordLib
{
    public partial class Coord
    {

		static int IterateLatitude(ref double x0, double e2, int maxN, double fa, double fe2)
		{
			int n = 0;
			int flag;
			double xi;
			double xj;
			double x = x0;
			flag = 0;
			while ( flag == 0 && n != maxN )
			{
				n++;
				xi = LatitudeStep(fa, fe2, x);
				xj = LatitudeStep(fa, fe2, xi);
				if ( Math.Abs(xi - xj) < e2 )
				{
					x = xj;
					flag = 1;
				}
				else
					x = xj - (xj - xi) * (xj - xi) / (xj - 2.0 * xi + x);
			}
			x0 = x;
			// Returns the passes left over. For example, maxN = 10 with convergence on pass 3
			// gives 7, while 0 means every pass was used.
			n = maxN - n;
			return n;
		}
    }
}
