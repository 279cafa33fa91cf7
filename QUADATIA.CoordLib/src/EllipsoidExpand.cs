/*
 * Computes changes of semi-major axis and flattening, and the latitude, longitude and height
 * increments that follow from them, for moving or reshaping an ellipsoid by a height H0 at a
 * reference point. Init stores the ellipsoid, the point and the method in static fields that every
 * getter reads, so it must run first, and a later Init changes results for all callers. GetDeltaB
 * and GetDeltaH call GetDeltaA and GetDeltaF, then scale them by radii of curvature at the point's
 * latitude B. Every getter branches on the stored method.
 */
using System;

namespace QUADATIA.CoordLib
{
	/// <summary>
	/// 椭球变换到高程面辅助类
	/// </summary>
	/// <remarks>所有角度计算都是弧度</remarks>
	public static class EllipsoidExpand
	{
		//椭球长半轴
		public static double A = 0;
		//椭球扁率
		public static double F = 0;
		//第一偏心率平方
		public static double E1 = 0;

		/// <summary>
		/// 参考经纬度（弧度）
		/// </summary>
		/// <remarks>
		/// 中国2000和WGS84采用标准椭球扩展， 
		/// 其余椭球扩展都以建站点为标准点， 额外提供一个椭球扩展点。 
		/// 按点为基础算出 E2， W0， V0
		/// </remarks>
		public static double B0 = 0;
		/// <summary>
		/// Only the translation branches read L0, to aim the shift vector.
		/// </summary>
		public static double L0 = 0;
		//参考点高（米）
		public static double H0 = 0;

		/// <summary>
		/// 比例改正， 旋转改正， 平移改正字段
		/// </summary>
		private static ExpandMethod expandmethod = ExpandMethod.unknow;

		/// <summary>
		/// This is the only way to set the private method field. All angles are radians.
		/// </summary>
		public static void Init(double a, double f, double iB0, double iL0, double iH0, ExpandMethod iexpandmethod)
		{
			A = a;
			// Since b = a(f − 1)/f, f is the inverse flattening. With f = 1, b = 0 and E1 = 1, so
			// the sqrt(1 − E1) divisors below become zero.
			double b = a * ((f - 1) / f);
			F = f;
			E1 = (a * a - b * b) / (a * a);
			B0 = iB0;
			L0 = iL0;
			H0 = iH0;
			expandmethod = iexpandmethod;
		}

		/// <summary>
		/// 改正数dA与平均高h的微分关系 dA= M1 H0 dB
		/// M1为子午圈曲率半径。
		/// 对于小区域近似M1在高程面上的计算子午圈半径等于子午圈半径。
		/// 所以高程间的关系可用子午圈半径替代。 点上的半径计算用点的参考椭球差。 
		/// 比例改正应该是B0依据B的变化
		/// </summary>
		/// <returns></returns>
		public static double GetDeltaA()
		{
			if (expandmethod == ExpandMethod.expand)
			{
				// Δa = H0 · W0² / sqrt(1 − e²). With B0 = 0 and H0 = 100, W0² = 1 and sqrt(1 −
				// 0.00669) ≈ 0.99665, so Δa ≈ 100.34 m.
				double deltaa = (1 - E1 * Math.Sin(B0) * Math.Sin(B0)) / Math.Sqrt(1 - E1) * H0;
				return deltaa;
			}
			else if (expandmethod == ExpandMethod.translation)
			{
				double deltaa = 0;
				return deltaa;
			}
			else if (expandmethod == ExpandMethod.morph)
			{
				double N = A / Math.Sqrt(1 - E1 * Math.Sin(B0) * Math.Sin(B0));
				// N is the prime-vertical radius at B0, and the result is the new semi-major axis
				// minus A. With H0 = 0 this reduces to A − A = 0.
				double deltaa = (N + H0) * Math.Sqrt(1 - N * E1 * Math.Sin(B0) * Math.Sin(B0) / (N + H0)) - A;
				return deltaa;
			}
			else
			{
				// The unknow value lands here and uses the expand formula.
				double deltaa = (1 - E1 * Math.Sin(B0) * Math.Sin(B0)) / Math.Sqrt(1 - E1) * H0;
				return deltaa;
			}
		}

		/// <summary>
		/// 旋转改正 f ≈(1-Sqrt(1-Ne2/(N+H0)))-1/f
		/// </summary>
		/// <returns></returns>
		public static double GetDeltaF()
		{
			if (expandmethod == ExpandMethod.expand)
			{
				return 0;
			}
			else if (expandmethod == ExpandMethod.translation)
			{
				return 0;
			}
			else if (expandmethod == ExpandMethod.morph)
			{
				double N = A / Math.Sqrt(1 - E1 * Math.Sin(B0) * Math.Sin(B0));
				// With H0 = 0, 1 − sqrt(1 − e²) equals 1 − b/a, which is 1/F, so Δf is 0.
				double deltaf = 1 - Math.Sqrt(1 - N * E1 / (N + H0)) - 1 / F;
				return deltaf;
			}
			else
			{
				return 0;
			}
 		}

		/// <summary>
		/// n * sin'(B0)
		/// 子午圈曲率的绝对变化，
		/// 比例改正和旋转改正极小，可视为常数。
		/// </summary>
		/// <param name="B"></param>
		/// <param name="L"></param>
		/// <param name="H"></param>
		/// <returns></returns>
		public static double GetDeltaB(double B, double L, double H)
		{
			if (H0 != 0)
			{
				double W = 0;
				double M = 0;
				double deltaa = 0;
				double deltaB = 0;

				if (expandmethod == ExpandMethod.expand)
				{
					// W holds the prime-vertical radius at B. Dividing by M + H0 turns a length
					// change into radians of latitude.
					W = A / Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
					M = A * (1 - E1) / Math.Sqrt(Math.Pow(1 - E1 * Math.Sin(B) * Math.Sin(B), 3));
					deltaa = GetDeltaA();
					deltaB = deltaa * (W * E1 * Math.Sin(B) * Math.Cos(B) / (M + H0) / A);
					return deltaB;
				}
				else if (expandmethod == ExpandMethod.translation)
				{
					// The shift vector has length H0 along the unit normal at (B0, L0). For B0 =
					// L0 = 0 it is (H0, 0, 0).
					double x = H0 * Math.Cos(B0) * Math.Cos(L0);
					double y = H0 * Math.Cos(B0) * Math.Sin(L0);
					double z = H0 * Math.Sin(B0);
					W = A / Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
					M = A * (1 - E1) / Math.Sqrt(Math.Pow(1 - E1 * Math.Sin(B) * Math.Sin(B), 3));
					deltaB = -Math.Sin(B) * Math.Cos(L) / (M + H0) * x
						- Math.Sin(B) * Math.Sin(L) / (M + H0) * y
						+ Math.Cos(B) / (M + H0) * z;
					return deltaB;
				}
				else if (expandmethod == ExpandMethod.morph)
				{
					W = A / Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
					M = A * (1 - E1) / Math.Sqrt(Math.Pow(1 - E1 * Math.Sin(B) * Math.Sin(B), 3));
					deltaa = GetDeltaA();
					double deltaf = GetDeltaF();

					// This sums the Δa term and the Δf term. Both are zero when H0 is 0, but the
					// guard above returns first.
					deltaB = W * E1 * Math.Sin(B) * Math.Cos(B) / (M + H0) / A * deltaa + M * (2 - E1 * Math.Sin(B) * Math.Sin(B)) * Math.Sin(B) * Math.Cos(B) / (M + H0) / (1 - 1 / F) * deltaf;
					return deltaB;
				}
				else
				{
					double W2 = 1 - E1 * Math.Sin(B) * Math.Sin(B);
					M = A * (1 - E1) / Math.Sqrt(Math.Pow(1 - E1 * Math.Sin(B) * Math.Sin(B), 3));
					W = A / W2;
					// This branch uses the point's own H. H0 enters only through the guard.
					deltaB = E1 * Math.Sin(B) * Math.Cos(B) / (M + H) / W2;
					return deltaB;
				}
			}
			else
			{
				return 0;
			}
		}

		public static double GetDeltaL(double B, double L, double H)
		{
			if (expandmethod == ExpandMethod.expand)
			{
				return 0;
			}
			else if (expandmethod == ExpandMethod.translation)
			{
				double x = H0 * Math.Cos(B0) * Math.Cos(L0);
				double y = H0 * Math.Cos(B0) * Math.Sin(L0);
				double z = H0 * Math.Sin(B0);
				double W = A / Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
				// As B nears ±π/2, cos B tends to 0 and the result grows without bound.
				double deltaL = -Math.Sin(L) / (W + H0) / Math.Cos(B) * x + Math.Cos(L) / (W + H0) / Math.Cos(B) * y;
				return deltaL;
			}
			else if (expandmethod == ExpandMethod.morph)
			{
				return 0;
			}
			else if (expandmethod == ExpandMethod.unknow)
			{
				return 0;
			}
			else
			{
				return 0;
			}

		}

		/// <summary>
		/// deltah 公式可以简化^2 项。
		/// 这就证明两个高程面的高不同。
		/// 用仿射变换的高程也会改变。
		/// </summary>
		/// <param name="B"></param>
		/// <param name="L"></param>
		/// <param name="H"></param>
		/// <returns></returns>
		public static double GetDeltaH(double B, double L, double H)
		{
			// There is no H0 guard here, but every branch gives 0 when H0 is 0, because Δa, Δf and
			// the shift vector all vanish.
			if (expandmethod == ExpandMethod.expand)
			{
				double N = A / Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
				double deltaa = GetDeltaA();
				// At B = 0, N = A and the factor is −1, so ΔH = −Δa, about −100.34 m for H0 = 100.
				double deltaH = deltaa * (N * (E1 * Math.Sin(B) * Math.Sin(B) - 1) / A);
				return deltaH;
			}
			else if (expandmethod == ExpandMethod.translation)
			{
				double x = H0 * Math.Cos(B0) * Math.Cos(L0);
				double y = H0 * Math.Cos(B0) * Math.Sin(L0);
				double z = H0 * Math.Sin(B0);
				// This is the shift vector's component along the normal at (B, L). At B = L = B0 =
				// L0 = 0 it equals H0.
				double deltaH = Math.Cos(B) * Math.Cos(L) * x + Math.Cos(B) * Math.Sin(L) * y + Math.Sin(B) * z;
				return deltaH;
			}
			else if (expandmethod == ExpandMethod.morph)
			{
				double N = A / Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
				double M = A * (1 - E1) / Math.Sqrt(Math.Pow(1 - E1 * Math.Sin(B) * Math.Sin(B), 3));
				double deltaa = GetDeltaA();
				double deltaf = GetDeltaF();
				double deltaH = N * (E1 * Math.Sin(B) * Math.Sin(B) - 1) / A * deltaa + M * (1 - E1 * Math.Sin(B) * Math.Sin(B)) * Math.Sin(B) * Math.Sin(B) / (1 - 1 / F) * deltaf;
				return deltaH;
			}
			else if (expandmethod == ExpandMethod.unknow)
			{
				return 0;
			}
			else
			{
				// This recomputes the expand Δa inline and scales it by −W², where W here is 1 −
				// e² sin²B.
				double deltaa = (1 - E1 * Math.Sin(B0) * Math.Sin(B0)) / Math.Sqrt(1 - E1) * H0;
				double W = 1 - E1 * Math.Sin(B) * Math.Sin(B);
				double deltaH = -deltaa * W;
				return deltaH;
			}
		}

	}

}
