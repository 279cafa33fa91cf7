/*
 * Applies two kinds of empirical coordinate corrections held in parameter objects: a bilinear
 * regression in latitude and longitude that shifts geodetic B, L and H, and a quadratic fit in
 * scaled north/east offsets that maps plane N/E between two origins. Each public method changes
 * its arguments in place through ref parameters. When Coord.IsEncrypted is 1, the parameter object
 * is decrypted with its own EncryptionPWD before use and encrypted again afterwards, so the two
 * calls must stay paired around the arithmetic.
 */
using System;

namespace QUADATIA.CoordLib
{
	/// <summary>
	/// 提供马来西亚项目特殊坐标转换计算
	/// </summary>
	public class Malaysian
	{
		#region 多项式回归

		/// <summary>
		/// 根据多项式回归参数，执行正向坐标转换
		/// </summary>
		/// <param name="B"></param>
		/// <param name="L"></param>
		/// <param name="H"></param>
		/// <param name="reg"></param>
		public static void CalPolyRegForward(ref double B, ref double L, ref double H, ParaPolyRegression reg)
		{
			if (Coord.IsEncrypted == 1)
			{
				reg.Decrypt(reg.EncryptionPWD);
			}
			// B and L arrive in radians and are converted to degrees, the unit in which the
			// regression is evaluated.
			double a = B / Math.PI * 180.0;
			double b = L / Math.PI * 180.0;
			double d, e, f;
			//转换改正数单位为弧度
			d = PolyRegression(reg.N, a, b) / 30.0 / 3600.0 / 180.0 * Math.PI;
			e = PolyRegression(reg.E, a, b) / 30.0 / 3600.0 / 180.0 * Math.PI;
			f = PolyRegression(reg.U, a, b);
			B = B + d;
			L = L + e;
			H = H + f;
			if (Coord.IsEncrypted == 1)
			{
				reg.Encrypt(reg.EncryptionPWD);
			}

		}

		/// <summary>
		/// 根据多项式回归参数，执行反向坐标转换
		/// </summary>
		/// <param name="B"></param>
		/// <param name="L"></param>
		/// <param name="H"></param>
		/// <param name="reg"></param>
		public static void CalPolyRegBackward(ref double B, ref double L, ref double H, ParaPolyRegression reg)
		{
			if (Coord.IsEncrypted == 1)
			{
				reg.Decrypt(reg.EncryptionPWD);
			}
			double a = B / Math.PI * 180.0;
			double b = L / Math.PI * 180.0;
			double d, e, f;
			//转换改正数单位为弧度
			d = PolyRegression(reg.N, a, b) / 30.0 / 3600.0 / 180.0 * Math.PI;
			e = PolyRegression(reg.E, a, b) / 30.0 / 3600.0 / 180.0 * Math.PI;
			f = PolyRegression(reg.U, a, b);
			// The corrections are evaluated at the input point itself and subtracted, so this
			// undoes CalPolyRegForward only as far as the correction changes little between the
			// shifted and unshifted positions.
			B = B - d;
			L = L - e;
			H = H - f;
			if (Coord.IsEncrypted == 1)
			{
				reg.Encrypt(reg.EncryptionPWD);
			}
		}

		/// <summary>
		/// 多项式回归计算
		/// </summary>
		/// <param name="pa"></param>
		/// <param name="Lat"></param>
		/// <param name="Long"></param>
		/// <returns></returns>
		private static double PolyRegression(ParaPolyRegressionOne pa, double Lat, double Long)
		{
			// Bilinear surface in degrees: constant, longitude, latitude and cross term.
			return pa.A00 + pa.A01 * Long + pa.A10 * Lat + pa.A11 * Lat * Long;
		}
		#endregion

		#region 多项式拟合
		/// <summary>
		/// 根据多项式拟合参数，执行正向坐标转换
		/// </summary>
		/// <param name="N"></param>
		/// <param name="E"></param>
		/// <param name="fit"></param>
		public static void CalPolyFitForward(ref double N, ref double E, ParaPolyFit fit)
		{
			if (Coord.IsEncrypted == 1)
			{
				fit.Decrypt(fit.EncryptionPWD);
			}

			double MConversion = 20.11678249;
			// N and E are divided by MConversion, measured from OriRso and scaled by 1/10000 to
			// form the small arguments the polynomial expects.
			double NRS = (N / MConversion - fit.N.OriRso) / 10000.0f;
			double ERS = (E / MConversion - fit.E.OriRso) / 10000.0f;
			// A first pass evaluates the polynomial at the unshifted offsets to estimate the
			// shifted position; the second pass re-evaluates it at that estimate and subtracts it
			// from the original offset.
			double nr = NRS * 10000.0f - PolyFit(fit.N, NRS, ERS);
			double er = ERS * 10000.0f - PolyFit(fit.E, NRS, ERS);

			NRS = nr;
			ERS = er;
			N = N / MConversion - fit.N.OriRso - PolyFit(fit.N, NRS / 10000.0f, ERS / 10000.0f);
			E = E / MConversion - fit.E.OriRso - PolyFit(fit.E, NRS / 10000.0f, ERS / 10000.0f);
			// The result is placed relative to OriCsni and multiplied back by MConversion, so the
			// output has the same units as the input.
			N = (N + fit.N.OriCsni) * MConversion;
			E = (E + fit.E.OriCsni) * MConversion;

			if (Coord.IsEncrypted == 1)
			{
				fit.Encrypt(fit.EncryptionPWD);
			}


		}
		/// <summary>
		/// 根据多项式拟合参数，执行反向坐标转换
		/// </summary>
		/// <param name="N"></param>
		/// <param name="E"></param>
		/// <param name="fit"></param>
		public static void CalPolyFitBackward(ref double N, ref double E, ParaPolyFit fit)
		{
			if (Coord.IsEncrypted == 1)
			{
				fit.Decrypt(fit.EncryptionPWD);
			}

			double MConversion = 20.11678249;
			// The reverse runs from the OriCsni origin to OriRso with a single evaluation of
			// PolyRefFit, which has the same form as PolyFit, and adds the correction rather than
			// subtracting it.
			double NGT = (N / MConversion - fit.N.OriCsni) / 10000.0f;
			double EGT = (E / MConversion - fit.E.OriCsni) / 10000.0f;
			double NGTP = NGT * 10000.0f + fit.N.OriRso + PolyRefFit(fit.N, NGT, EGT);
			double EGTP = EGT * 10000.0f + fit.E.OriRso + PolyRefFit(fit.E, NGT, EGT);
			N = NGTP * MConversion;
			E = EGTP * MConversion;
			if (Coord.IsEncrypted == 1)
			{
				fit.Encrypt(fit.EncryptionPWD);
			}
		}
		/// <summary>
		/// 多项式拟合计算
		/// </summary>
		/// <param name="coefs"></param>
		/// <param name="NGT"></param>
		/// <param name="EGT"></param>
		/// <returns></returns>
		static double PolyFit(ParaPolyFitOne coefs, double NGT, double EGT)
		{
			// Second-order surface in u and v: constant R, linear terms A1 and A2, cross term A3
			// and squares A4 and A5.
			double u = NGT;
			double v = EGT;
			return (coefs.R + u * coefs.A1 + v * coefs.A2 + u * v * coefs.A3 + u * u * coefs.A4 + v * v * coefs.A5);
		}
		/// <summary>
		/// 多项式拟合计算
		/// </summary>
		/// <param name="coefs"></param>
		/// <param name="NGT"></param>
		/// <param name="EGT"></param>
		/// <returns></returns>
		 static double PolyRefFit(ParaPolyFitOne coefs, double NGT, double EGT)
		{
			double u = NGT;
			double v = EGT;
			return (coefs.R + u * coefs.A1 + v * coefs.A2 + u * v * coefs.A3 + u * u * coefs.A4 + v * v * coefs.A5);
		}



		#endregion

	}
}
