/*
 * Estimates datum and plane transformation parameters from matched control points by least
 * squares. The four-parameter routines center both point sets on their centroids and get rotation
 * and scale in closed form. The height-fix, Bursa, six-unknown and three-shift routines each build
 * a row-major design matrix and an observation vector and pass them to LinearRegression.
 * LinearRegression solves through the Householder QR in QRDecompose and leaves the unknowns in the
 * first entries of the observation array. The GetSevenPar overload converts control points to
 * Cartesian or projected form and dispatches on the conversion kind; the one-step path chains
 * GetFourPar, a plane rotation and the six-unknown fit.
 */
using System;

namespace QUADATIA.CoordLib
{
	public partial class Coord
	{
		/// <summary>
		/// Fits Z - H ≈ H0 + Kb·(X - B0) + Kl·(Y - L0) by least squares, with X and Y in radians;
		/// the regression solves for H - Z, so its coefficients are stored negated. Fewer than
		/// three points makes QRDecompose refuse, giving false.
		/// </summary>
		static bool GetFreeHFixPar(QUADATIACalusH[] big, int num, ref QUADATIAFreeHFixPar parameter)
		{
			double tmpB = 0, tmpL = 0;
			int i;
			for ( i = 0; i < num; ++i )
			{
				tmpB += big[i].X;
				tmpL += big[i].Y;
			}
			// The mean is converted from radians to arc-minutes, rounded to a whole minute and
			// converted back. For example, a mean of 0.5 rad is 1718.87 minutes, which becomes
			// 1719 minutes, about 0.500037 rad; the int cast truncates toward zero, so the +0.5
			// rounds to nearest only for non-negative means.
			parameter.B0 = (int)(tmpB * (180 * 60 / Math.PI) / num + 0.5) * Math.PI / (180 * 60);
			parameter.L0 = (int)(tmpL * (180 * 60 / Math.PI) / num + 0.5) * Math.PI / (180 * 60);
			int paraDim = 3;
			double[] pMatL = new double[num * paraDim];
			double[] pMatZ = new double[num];
			double[] pMatQvv = new double[num * num];
			for ( i = 0; i < num; ++i )
			{
				// Each row is [1, X-B0, Y-L0] in a num×3 row-major matrix; measuring the offsets
				// from the rounded centre keeps those columns small.
				pMatL[i * paraDim] = 1;
				pMatL[i * paraDim + 1] = big[i].X - parameter.B0;
				pMatL[i * paraDim + 2] = big[i].Y - parameter.L0;
				pMatZ[i] = big[i].H - big[i].Z;
			}

			// On success pMatZ is overwritten so its first three entries are the coefficients; on
			// failure H0, Kb and Kl are not written.
			int bRtn = LinearRegression(pMatL, num, paraDim, pMatZ, pMatQvv);
			if ( bRtn != 0 )
			{
				parameter.H0 = -pMatZ[0];
				parameter.Kb = -pMatZ[1];
				parameter.Kl = -pMatZ[2];
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Fits a plane similarity (rotation T, scale K, shift DX/DY) from SX/SY to DX/DY: rotation
		/// and scale come from centroid-reduced sums, then the shift is the least-squares mean of
		/// residuals after rotating and scaling the original coordinates.
		/// </summary>
		public static bool GetFourPar(QUADATIACalusFour[] pFourArray, int nNum, ref QUADATIAFourPar fPar)
		{
			double T, M;
			int num = nNum;
			if ( num < 2 )
				return false;

			//去核心
			QUADATIACalusFour[] pFourArray1 = new QUADATIACalusFour[nNum];
			double SX0 = 0, SY0 = 0, DX0 = 0, DY0 = 0;
			for ( int i = 0; i < num; ++i )
			{
				SX0 += pFourArray[i].SX;
				SY0 += pFourArray[i].SY;

				DX0 += pFourArray[i].DX;
				DY0 += pFourArray[i].DY;
			}
			SX0 /= num;
			SY0 /= num;

			DX0 /= num;
			DY0 /= num;

			// Subtracting each set's own centroid removes the shift, so the sums below depend only
			// on rotation and scale.
			for ( int i = 0; i < num; ++i )
			{
				pFourArray1[i].SX = pFourArray[i].SX - SX0;
				pFourArray1[i].SY = pFourArray[i].SY - SY0;

				pFourArray1[i].DX = pFourArray[i].DX - DX0;
				pFourArray1[i].DY = pFourArray[i].DY - DY0;
			}

			//计算回转系数
			double fy = 0, fy1 = 0, fx = 0, fx1 = 0, fz = 0, fz1 = 0, fax = 0, fay = 0, fz2 = 0;
			for ( int i = 0; i < num; ++i )
			{
				fy += pFourArray1[i].DY * pFourArray1[i].SX;
				fy1 += pFourArray1[i].SY * pFourArray1[i].DX;

				fx += pFourArray1[i].SX * pFourArray1[i].DX;
				fx1 += pFourArray1[i].SY * pFourArray1[i].DY;

				fax += pFourArray1[i].SX * pFourArray1[i].SX;
				fay += pFourArray1[i].SY * pFourArray1[i].SY;
			}
			// fz collects cross terms and fz1 dot terms, so atan2(fz, fz1) is the rotation and
			// their length over fz2 the scale. Example: source (0,0),(2,0) and destination
			// (0,0),(1,1) center to (-1,0),(1,0) and (-0.5,-0.5),(0.5,0.5), giving fz = 1, fz1 =
			// 1, fz2 = 2, so T = π/4 and M ≈ 0.7071.
			fz = fy - fy1;
			fz1 = fx + fx1;
			fz2 = fax + fay;

			// When fz1 or fz2 is exactly zero the method returns true without writing fPar, so the
			// caller keeps whatever fPar held on entry.
			if ( fz1 == 0 || fz2 == 0 )//两点重合时，计算不出转换角度
			{
				return true;
			}
			else
			{
				T = Math.Atan2(fz, fz1);
				M = Math.Sqrt(fz * fz + fz1 * fz1) / fz2;

				//计算Dxy
				double[] pMatL = new double[num * 2 * 2];
				double[] pMatZ = new double[num * 2];
				double[] pMatQvv = new double[num * 2 * num * 2];
				for ( int i = 0; i < num; ++i )
				{
					int j = 0;
					pMatL[i * 2 * 2 + j * 2] = 1;
					pMatL[i * 2 * 2 + 1 + j * 2] = 0;
					j++;
					pMatL[i * 2 * 2 + j * 2] = 0;
					pMatL[i * 2 * 2 + 1 + j * 2] = 1;

					// Residuals are DX - M(SX·cosT - SY·sinT) and DY - M(SY·cosT + SX·sinT); in
					// the example both points give zero, so DX = DY = 0.
					pMatZ[i * 2] = pFourArray[i].DX - pFourArray[i].SX * Math.Cos(T) * M + pFourArray[i].SY * Math.Sin(T) * M;
					pMatZ[i * 2 + 1] = pFourArray[i].DY - pFourArray[i].SY * Math.Cos(T) * M - pFourArray[i].SX * Math.Sin(T) * M;
				}
				int n = num * 2;
				int p = 2;
				int flag = LinearRegression(pMatL, n, p, pMatZ, pMatQvv);

				// A failed regression leaves fPar unwritten; only the NaN check below can then
				// reject the result.
				if ( flag != 0 )
				{
					fPar.DX = pMatZ[0];
					fPar.DY = pMatZ[1];
					fPar.T = T;
					fPar.K = M;
				}
				if ( double.IsNaN(fPar.DX) || double.IsNaN(fPar.DY) || double.IsNaN(fPar.T) || double.IsNaN(fPar.K) )
				{
					fPar = new QUADATIAFourPar();
					return false;
				}
				return true;
			}
		}
		/// <summary>
		/// Uses the same rotation and scale as GetFourPar, but stores the centroid difference as
		/// the shift and the source centroid in X0/Y0. All six fields are written only when the
		/// regression returns nonzero; in the degenerate case fPar stays as passed in while the
		/// method still returns true.
		/// </summary>
		static bool GetTGOFourPar(QUADATIACalusFour[] pFourArray, int nNum, ref ZHDTGOFourPar fPar)
		{
			double T, K, fSX0, fSY0, fDXX, fDXY;
			int num = nNum;
			if ( num < 2 )
				return false;

			//去核心
			QUADATIACalusFour[] pFourArray1 = new QUADATIACalusFour[nNum];
			double SX0 = 0, SY0 = 0, DX0 = 0, DY0 = 0;
			for ( int i = 0; i < num; ++i )
			{
				SX0 += pFourArray[i].SX;
				SY0 += pFourArray[i].SY;
				DX0 += pFourArray[i].DX;
				DY0 += pFourArray[i].DY;
			}
			SX0 /= num;
			SY0 /= num;
			DX0 /= num;
			DY0 /= num;

			// Centroid values are captured here, before the points are centered below.
			fSX0 = SX0;
			fSY0 = SY0;
			fDXX = DX0 - SX0;
			fDXY = DY0 - SY0;

			for ( int i = 0; i < num; ++i )
			{
				pFourArray1[i].SX = pFourArray[i].SX - SX0;
				pFourArray1[i].SY = pFourArray[i].SY - SY0;

				pFourArray1[i].DX = pFourArray[i].DX - DX0;
				pFourArray1[i].DY = pFourArray[i].DY - DY0;
			}

			//计算回转系数
			double fn = 0, fn1 = 0, fz = 0, fz1 = 0, fa = 0, fax = 0, fay = 0, fz2 = 0, fz3 = 0;
			for ( int i = 0; i < num; ++i )
			{
				fn += pFourArray1[i].DY * pFourArray1[i].SX;
				fn1 += pFourArray1[i].SY * pFourArray1[i].DX;

				fz += pFourArray1[i].SX * pFourArray1[i].DX;
				fz1 += pFourArray1[i].SY * pFourArray1[i].DY;

				fax += pFourArray1[i].SX * pFourArray1[i].SX;
				fay += pFourArray1[i].SY * pFourArray1[i].SY;
			}
			fz2 = fn - fn1;
			fz3 = fz + fz1;
			fa = fax + fay;

			if ( fz3 == 0 || fa == 0 )//两点重合时，计算不出转换角度
			{
				return true;
			}
			else
			{
				//计算Dxy
				T = Math.Atan2(fz2, fz3);
				K = Math.Sqrt(fz2 * fz2 + fz3 * fz3) / fa;

				double[] pMatL = new double[num * 2 * 2];
				double[] pMatZ = new double[num * 2];
				double[] pMatQvv = new double[num * 2 * num * 2];

				for ( int i = 0; i < num; ++i )
				{
					int j = 0;
					pMatL[i * 2 * 2 + j * 2] = 1;
					pMatL[i * 2 * 2 + 1 + j * 2] = 0;
					j++;
					pMatL[i * 2 * 2 + j * 2] = 0;
					pMatL[i * 2 * 2 + 1 + j * 2] = 1;

					pMatZ[i * 2] = pFourArray[i].DX - pFourArray[i].SX * Math.Cos(T) *
						K + pFourArray[i].SY * Math.Sin(T) *
						K;
					pMatZ[i * 2 + 1] = pFourArray[i].DY -
						pFourArray[i].SY * Math.Cos(T) * K
						- pFourArray[i].SX * Math.Sin(T) *
						K;
				}
				int n = num * 2;
				int p = 2;
				int flag = LinearRegression(pMatL, n, p, pMatZ, pMatQvv);

				if ( flag != 0 )
				{
					fPar.DX = fDXX;
					fPar.DY = fDXY;
					fPar.T = T;
					fPar.K = K;
					fPar.X0 = fSX0;
					fPar.Y0 = fSY0;
				}
				return true;
			}
		}
		/// <summary>
		/// Stores the destination centroid as DX/DY and the negated source centroid as X0/Y0, then
		/// T and K from centroid-reduced sums, with no regression. These four centroid fields are
		/// set before the degenerate check, so when fz3 or fa is zero they are filled while T and K
		/// keep their incoming values.
		/// </summary>
		static bool GetFreeFourPar(QUADATIACalusFour[] pFourArray, int nNum, ref QUADATIAFreeFourPar fPar)
		{
			double T, K;
			int num = nNum;
			if ( num < 2 )
				return false;

			//去核心
			QUADATIACalusFour[] pFourArray1 = new QUADATIACalusFour[nNum];
			double SX0 = 0, SY0 = 0, DX0 = 0, DY0 = 0;
			for ( int i = 0; i < num; ++i )
			{
				SX0 += pFourArray[i].SX;
				SY0 += pFourArray[i].SY;
				DX0 += pFourArray[i].DX;
				DY0 += pFourArray[i].DY;
			}
			SX0 /= num;
			SY0 /= num;
			DX0 /= num;
			DY0 /= num;

			fPar.DX = DX0;
			fPar.DY = DY0;
			fPar.X0 = -SX0;
			fPar.Y0 = -SY0;

			for ( int i = 0; i < num; ++i )
			{
				pFourArray1[i].SX = pFourArray[i].SX - SX0;
				pFourArray1[i].SY = pFourArray[i].SY - SY0;

				pFourArray1[i].DX = pFourArray[i].DX - DX0;
				pFourArray1[i].DY = pFourArray[i].DY - DY0;
			}

			//计算回转系数
			double fn = 0, fn1 = 0, fz = 0, fz1 = 0, fa = 0, fax = 0, fay = 0, fz2 = 0, fz3 = 0;
			for ( int i = 0; i < num; ++i )
			{
				fn += pFourArray1[i].DY * pFourArray1[i].SX;
				fn1 += pFourArray1[i].SY * pFourArray1[i].DX;

				fz += pFourArray1[i].SX * pFourArray1[i].DX;
				fz1 += pFourArray1[i].SY * pFourArray1[i].DY;

				fax += pFourArray1[i].SX * pFourArray1[i].SX;
				fay += pFourArray1[i].SY * pFourArray1[i].SY;
			}
			fz2 = fn - fn1;
			fz3 = fz + fz1;
			fa = fax + fay;

			if ( fz3 == 0 || fa == 0 )//两点重合时，计算不出转换角度
			{
				return true;
			}
			else
			{
				T = Math.Atan2(fz2, fz3);
				K = Math.Sqrt(fz2 * fz2 + fz3 * fz3) / fa;

				fPar.T = T;
				fPar.K = K;
				return true;
			}
		}
		/// <summary>
		/// A NaN in any of the seven outputs of SevenParameterSolver replaces sevenPar with a new
		/// default and returns false.
		/// </summary>
		public static bool GetSevenPar(ZHDPT[] pXYZSArray, ZHDPT[] pXYZDArray, ref QUADATIASevenPar sevenPar)
		{
			bool bRtn = true;
			SevenParameterSolver sevenPar1 = new SevenParameterSolver(pXYZSArray, pXYZDArray);
			sevenPar = sevenPar1.Solve();
			if ( double.IsNaN(sevenPar.DX) || double.IsNaN(sevenPar.DY) || double.IsNaN(sevenPar.DZ) ||
				double.IsNaN(sevenPar.WX) || double.IsNaN(sevenPar.WY) || double.IsNaN(sevenPar.WZ) || double.IsNaN(sevenPar.K) )
			{
				bRtn = false;
				sevenPar = new QUADATIASevenPar();
			}
			return bRtn;
		}
		/// <summary>
		/// Builds matching point sets according to nConvert and solves for datum parameters;
		/// ConvertEnum.None and unlisted values leave bFlag false and sevenPar as passed in, apart
		/// from the final NaN reset.
		/// </summary>
		public static bool GetSevenPar(QUADATIACalusSeven[] pSevenArray, ConvertEnum nConvert, ProjectionEnum nModel, QUADATIAProjPars par, double sa, double sf, double da, double df, ref QUADATIASevenPar sevenPar)
		{
			int nNum = pSevenArray.GetLength(0);
			bool bFlag = false;
			double X1, Y1, Z1, X2, Y2, Z2;
			switch ( nConvert )
			{
				case ConvertEnum.None:
				break;
				case ConvertEnum.Bursa:
				{
					ZHDPT[] fPtSArray;
					ZHDPT[] fPtDArray;
					fPtSArray = new ZHDPT[nNum];
					fPtDArray = new ZHDPT[nNum];
					for ( int i = 0; i < nNum; i++ )
					{
						X1 = 0;
						Y1 = 0;
						Z1 = 0;
						X2 = 0;
						Y2 = 0;
						Z2 = 0;
						// Source point: B, L, H on the ellipsoid (sa, sf) are converted by BtoX
						// into X1, Y1, Z1.
						BtoX(sa, sf, pSevenArray[i].B, pSevenArray[i].L, pSevenArray[i].H, ref X1, ref Y1, ref Z1);
						fPtSArray[i].X = X1;
						fPtSArray[i].Y = Y1;
						fPtSArray[i].Z = Z1;

						double h = 0;
						// Destination plane x, y, h go through xtoB with the destination ellipsoid
						// and projection; its first two outputs are passed to BtoX in the B, L
						// positions, with the plane height h as height.
						xtoB(nModel, da, df, par, pSevenArray[i].x, pSevenArray[i].y, pSevenArray[i].h, ref X1, ref Y1, ref h, true, true);

						BtoX(da, df, X1, Y1, pSevenArray[i].h, ref X2, ref Y2, ref Z2);
						fPtDArray[i].X = X2;
						fPtDArray[i].Y = Y2;
						fPtDArray[i].Z = Z2;
					}
					// helmertformula chooses between the SevenParameterSolver (1) and the Bursa
					// design in GetSevenPar_Bursa.
					if ( helmertformula == 1 )//1-七参数法
					{
						SevenParameterSolver sevenPar2 = new SevenParameterSolver(fPtSArray, fPtDArray);
						sevenPar = sevenPar2.Solve();
						bFlag = true;
					}
					else
						bFlag = GetSevenPar_Bursa(nNum, fPtSArray, fPtDArray, ref sevenPar);
				}
				break;
				case ConvertEnum.Onetouch:
				{
					// This path works on projected plane coordinates instead of Cartesian ones.
					bFlag = GetSevenPar_OneStep(pSevenArray, nNum, nModel, sa, sf, da, df, par, ref sevenPar);
				}
				break;
				case ConvertEnum.Modensky:
				{
					ZHDPT[] fPtSArray;
					ZHDPT[] fPtDArray;
					fPtSArray = new ZHDPT[nNum];
					fPtDArray = new ZHDPT[nNum];
					for ( int i = 0; i < nNum; i++ )
					{
						X1 = 0;
						Y1 = 0;
						Z1 = 0;
						X2 = 0;
						Y2 = 0;
						Z2 = 0;
						BtoX(sa, sf, pSevenArray[i].B, pSevenArray[i].L, pSevenArray[i].H, ref X1, ref Y1, ref Z1);
						fPtSArray[i].X = X1;
						fPtSArray[i].Y = Y1;
						fPtSArray[i].Z = Z1;
						// Unlike the Bursa branch, the third output of xtoB is written into
						// pSevenArray[i].dDH, so this branch changes the caller's array.
						xtoB(nModel, da, df, par, pSevenArray[i].x, pSevenArray[i].y, pSevenArray[i].h, ref X1, ref Y1, ref pSevenArray[i].dDH, true, true);

						BtoX(da, df, X1, Y1, pSevenArray[i].h, ref X2, ref Y2, ref Z2);
						fPtDArray[i].X = X2;
						fPtDArray[i].Y = Y2;
						fPtDArray[i].Z = Z2;
					}
					// Only the three shifts are solved; rotations and scale come back as zero.
					bFlag = GetThreePar(nNum, fPtSArray, fPtDArray, ref sevenPar);
				}
				break;
				default:
					break;
			}
			// This check also runs for the None case, so a NaN already present in the incoming
			// sevenPar is cleared there.
			if ( double.IsNaN(sevenPar.DX) || double.IsNaN(sevenPar.DY) || double.IsNaN(sevenPar.DZ) ||
				double.IsNaN(sevenPar.WX) || double.IsNaN(sevenPar.WY) || double.IsNaN(sevenPar.WZ) || double.IsNaN(sevenPar.K) )
			{
				bFlag = false;
				sevenPar = new QUADATIASevenPar();
			}
			return bFlag;
		}

		//一步法
		static bool GetSevenPar_OneStep(QUADATIACalusSeven[] pSevenArray, int nNum, ProjectionEnum nModel, double sa, double sf, double da, double df, QUADATIAProjPars par, ref QUADATIASevenPar sevenPar)
		{
			// Needs at least three control points, the same minimum the six-unknown fit below
			// requires.
			if ( nNum < 3 )
				return false;
			else
			{
				double X1 = 0, Y1 = 0;
				ZHDPT[] fPtSArray;
				ZHDPT[] fPtDArray;
				fPtSArray = new ZHDPT[nNum];
				fPtDArray = new ZHDPT[nNum];
				QUADATIACalusFour[] pFourArray;
				pFourArray = new QUADATIACalusFour[nNum];
				double ZZX = 0;
				for ( int i = 0; i < nNum; i++ )
				{
					X1 = 0;
					Y1 = 0;
					Btox(nModel, sa, sf, par, pSevenArray[i].B, pSevenArray[i].L, ref ZZX, ref X1, ref Y1, true, true);
					// pFourArray pairs projected source and destination plane coordinates for the
					// plane fit; fPtSArray adds the source height H and fPtDArray the destination
					// height h.
					pFourArray[i].SX = X1;
					pFourArray[i].SY = Y1;
					pFourArray[i].DX = pSevenArray[i].x;
					pFourArray[i].DY = pSevenArray[i].y;

					fPtSArray[i].X = X1;
					fPtSArray[i].Y = Y1;
					fPtSArray[i].Z = pSevenArray[i].H;

					fPtDArray[i].X = pSevenArray[i].x;
					fPtDArray[i].Y = pSevenArray[i].y;
					fPtDArray[i].Z = pSevenArray[i].h;
				}
				double ZW = 0;
				QUADATIAFourPar fourPar;
				fourPar = new QUADATIAFourPar();
				// Only the rotation from the plane fit is used; negating it turns the destination
				// points back into the source orientation.
				GetFourPar(pFourArray, nNum, ref fourPar);
				ZW = -fourPar.T;//反旋转
				ZHDPT[] pPtXYZ;//旋转后的点
				pPtXYZ = new ZHDPT[nNum];
				for ( int i = 0; i < nNum; i++ )
				{
					X1 = pFourArray[i].DX;
					Y1 = pFourArray[i].DY;
					// Zero shift and unit scale, so only the angle ZW acts on each point.
					xtox(new QUADATIAFourPar { DX = 0, DY = 0, T = ZW, K = 1 }, ref X1, ref Y1);
					pPtXYZ[i].X = X1;
					pPtXYZ[i].Y = Y1;
					pPtXYZ[i].Z = pSevenArray[i].h;
				}
				// Rotated destination points act as the source and projected source points as the
				// target of a fit with no rotation about Z; that rotation is supplied on the next
				// line.
				GetSevenPar_New(nNum, pPtXYZ, fPtSArray, ref sevenPar);
				// WZ takes back the plane rotation fourPar.T, replacing the zero written by
				// GetSevenPar_New.
				sevenPar.WZ = -ZW;

				// Each projected source point is transformed by XtoX_Bursa_False with the fitted
				// parameters and its height compared with the destination h.
				double dlt_H = 0.0;
				for ( int i = 0; i < nNum; i++ )
				{
					double tmpX = fPtSArray[i].X;
					double tmpY = fPtSArray[i].Y;
					double tmpH = fPtSArray[i].Z;
					XtoX_Bursa_False(sevenPar, ref tmpX, ref tmpY, ref tmpH);

					double tmpdH = tmpH - fPtDArray[i].Z;
					dlt_H += tmpdH;
				}
				// The mean height misfit is added to DZ only when it exceeds 0.02 in magnitude: a
				// mean of 0.05 adds 0.05, while 0.01 leaves DZ as fitted.
				if ( Math.Abs(dlt_H / nNum) > 0.02 )
				{
					sevenPar.DZ = sevenPar.DZ + dlt_H / nNum;
				}

				return true;
			}
		}

		/// <summary>
		/// Linearized seven-parameter fit with small rotations: per point three rows D - S ≈ shifts
		/// + rotation terms + m·S, unknowns ordered DX, DY, DZ, WX, WY, WZ, m. Returns true for
		/// three or more points even when the regression fails and fPar is not written.
		/// </summary>
		public static bool GetSevenPar_Bursa(int nNum, ZHDPT[] pXYZSArray, ZHDPT[] pXYZDArray, ref QUADATIASevenPar fPar)
		{
			int num = nNum;
			if ( num < 3 )
				return false;
			double[] pMatL = new double[num * 3 * 7];
			double[] pMatZ = new double[num * 3];
			double[] pMatQvv = new double[num * 3 * num * 3];
			for ( int i = 0; i < num; i++ )
			{
				int j = 0;
				// Row (3i + j) starts at offset (3i + j)·7, so point i begins at 21i; rows are
				// [1,0,0,0,-Z,Y,X], [0,1,0,Z,0,-X,Y] and [0,0,1,-Y,X,0,Z].
				pMatL[i * 21 + j * 7] = 1;
				pMatL[i * 21 + 1 + j * 7] = 0;
				pMatL[i * 21 + 2 + j * 7] = 0;
				pMatL[i * 21 + 3 + j * 7] = 0;
				pMatL[i * 21 + 4 + j * 7] = -pXYZSArray[i].Z;
				pMatL[i * 21 + 5 + j * 7] = pXYZSArray[i].Y;
				pMatL[i * 21 + 6 + j * 7] = pXYZSArray[i].X;
				j++;
				pMatL[i * 21 + j * 7] = 0;
				pMatL[i * 21 + 1 + j * 7] = 1;
				pMatL[i * 21 + 2 + j * 7] = 0;
				pMatL[i * 21 + 3 + j * 7] = pXYZSArray[i].Z;
				pMatL[i * 21 + 4 + j * 7] = 0;
				pMatL[i * 21 + 5 + j * 7] = -pXYZSArray[i].X;
				pMatL[i * 21 + 6 + j * 7] = pXYZSArray[i].Y;
				j++;
				pMatL[i * 21 + j * 7] = 0;
				pMatL[i * 21 + 1 + j * 7] = 0;
				pMatL[i * 21 + 2 + j * 7] = 1;
				pMatL[i * 21 + 3 + j * 7] = -pXYZSArray[i].Y;
				pMatL[i * 21 + 4 + j * 7] = pXYZSArray[i].X;
				pMatL[i * 21 + 5 + j * 7] = 0;
				pMatL[i * 21 + 6 + j * 7] = pXYZSArray[i].Z;
				// Observations are coordinate differences, so the unknowns are corrections to the
				// source coordinates.
				pMatZ[i * 3] = pXYZDArray[i].X - pXYZSArray[i].X;
				pMatZ[i * 3 + 1] = pXYZDArray[i].Y - pXYZSArray[i].Y;
				pMatZ[i * 3 + 2] = pXYZDArray[i].Z - pXYZSArray[i].Z;
			}

			int n = num * 3;
			int p = 7;
			int bRtn = LinearRegression(pMatL, n, p, pMatZ, pMatQvv);

			if ( bRtn != 0 )
			{
				fPar.DX = pMatZ[0];
				fPar.DY = pMatZ[1];
				fPar.DZ = pMatZ[2];

				fPar.WX = pMatZ[3];
				fPar.WY = pMatZ[4];
				fPar.WZ = pMatZ[5];

				// The unitless scale is stored in parts per million; a solved value of 2.5e-6
				// becomes K = 2.5.
				fPar.K = pMatZ[6] * 1000000;
			}
			return true;
		}

		/// <summary>
		/// Same as GetSevenPar_Bursa without the WZ column: six unknowns DX, DY, DZ, WX, WY and
		/// scale, with WZ set to zero.
		/// </summary>
		static bool GetSevenPar_New(int nNum, ZHDPT[] pXYZSArray, ZHDPT[] pXYZDArray, ref QUADATIASevenPar fPar)
		{

			int num = nNum;
			if ( num < 3 )
				return false;
			double[] pMatL = new double[num * 3 * 6];
			double[] pMatZ = new double[num * 3];
			double[] pMatQvv = new double[num * 3 * num * 3];

			for ( int i = 0; i < num; i++ )
			{
				int j = 0;
				// Stride is 6 per row and 18 per point.
				pMatL[i * 18 + j * 6] = 1;
				pMatL[i * 18 + 1 + j * 6] = 0;
				pMatL[i * 18 + 2 + j * 6] = 0;
				pMatL[i * 18 + 3 + j * 6] = 0;
				pMatL[i * 18 + 4 + j * 6] = -pXYZSArray[i].Z;
				pMatL[i * 18 + 5 + j * 6] = pXYZSArray[i].X;
				j++;
				pMatL[i * 18 + j * 6] = 0;
				pMatL[i * 18 + 1 + j * 6] = 1;
				pMatL[i * 18 + 2 + j * 6] = 0;
				pMatL[i * 18 + 3 + j * 6] = pXYZSArray[i].Z;
				pMatL[i * 18 + 4 + j * 6] = 0;
				pMatL[i * 18 + 5 + j * 6] = pXYZSArray[i].Y;
				j++;
				pMatL[i * 18 + j * 6] = 0;
				pMatL[i * 18 + 1 + j * 6] = 0;
				pMatL[i * 18 + 2 + j * 6] = 1;
				pMatL[i * 18 + 3 + j * 6] = -pXYZSArray[i].Y;
				pMatL[i * 18 + 4 + j * 6] = pXYZSArray[i].X;
				pMatL[i * 18 + 5 + j * 6] = pXYZSArray[i].Z;
				pMatZ[i * 3] = pXYZDArray[i].X - pXYZSArray[i].X;
				pMatZ[i * 3 + 1] = pXYZDArray[i].Y - pXYZSArray[i].Y;
				pMatZ[i * 3 + 2] = pXYZDArray[i].Z - pXYZSArray[i].Z;
			}

			int n = num * 3;
			int p = 6;
			int bRtn = LinearRegression(pMatL, n, p, pMatZ, pMatQvv);

			if ( bRtn != 0 )
			{
				fPar.DX = pMatZ[0];
				fPar.DY = pMatZ[1];
				fPar.DZ = pMatZ[2];
				fPar.WX = pMatZ[3];
				fPar.WY = pMatZ[4];
				fPar.WZ = 0;
				fPar.K = pMatZ[5] * 1000000;
			}
			return true;
		}
		/// <summary>
		/// Identity design with three columns, so each shift is the mean of D - S on that axis;
		/// differences of 1 and 3 in X give DX = 2. With no points QRDecompose rejects the system
		/// and fPar is left as is; the method returns true either way.
		/// </summary>
		static bool GetThreePar(int nNum, ZHDPT[] pXYZSArray, ZHDPT[] pXYZDArray, ref QUADATIASevenPar fPar)
		{
			int num = nNum;
			double[] pMatL = new double[num * 3 * 3];
			double[] pMatZ = new double[num * 3];
			double[] pMatQvv = new double[num * 3 * num * 3];

			for ( int i = 0; i < num; i++ )
			{
				int j = 0;
				pMatL[i * 9 + j * 3] = 1;
				pMatL[i * 9 + 1 + j * 3] = 0;
				pMatL[i * 9 + 2 + j * 3] = 0;
				j++;
				pMatL[i * 9 + j * 3] = 0;
				pMatL[i * 9 + 1 + j * 3] = 1;
				pMatL[i * 9 + 2 + j * 3] = 0;
				j++;
				pMatL[i * 9 + j * 3] = 0;
				pMatL[i * 9 + 1 + j * 3] = 0;
				pMatL[i * 9 + 2 + j * 3] = 1;

				pMatZ[i * 3] = pXYZDArray[i].X - pXYZSArray[i].X;
				pMatZ[i * 3 + 1] = pXYZDArray[i].Y - pXYZSArray[i].Y;
				pMatZ[i * 3 + 2] = pXYZDArray[i].Z - pXYZSArray[i].Z;
			}
			int n = num * 3;
			int p = 3;
			int bRtn = LinearRegression(pMatL, n, p, pMatZ, pMatQvv);
			if ( bRtn != 0 )
			{
				fPar.DX = pMatZ[0];
				fPar.DY = pMatZ[1];
				fPar.DZ = pMatZ[2];
				fPar.WX = 0;
				fPar.WY = 0;
				fPar.WZ = 0;
				fPar.K = 0;
			}
			return true;
		}

		/// <summary>
		/// Solves the f×f row-major system pMatV·x = pMatZ in place by Gauss-Jordan elimination
		/// with full pivoting; on success pMatZ holds x and pMatV is overwritten. pIndex needs f
		/// entries and records the column swapped into place at each step.
		/// </summary>
		static bool LU(double[] pMatV, int f, double[] pMatZ, int[] pIndex)
		{
			double tmp = 0;
			int i = 0, j = 0, k = 0, l = 0;
			for ( k = 0; k < f; k++ )
			{
				double fMax = 0;
				for ( i = k; i < f; i++ )
				{
					for ( j = k; j < f; j++ )
					{
						if ( Math.Abs(pMatV[i * f + j]) > fMax )
						{
							fMax = Math.Abs(pMatV[i * f + j]);
							pIndex[k] = j;
							l = i;
						}
					}
				}
				// A pivot too small to change 1.0 marks the system singular and returns false,
				// leaving both arrays partly reduced.
				if ( fMax + 1.0 == 1.0 )
					return false;
				// A column swap reorders unknowns and is undone at the end; a row swap reorders
				// equations, so pMatZ is swapped with it.
				if ( pIndex[k] != k )
				{
					for ( i = 0; i < f; i++ )
					{
						tmp = pMatV[i * f + k];
						pMatV[i * f + k] = pMatV[i * f + pIndex[k]];
						pMatV[i * f + pIndex[k]] = tmp;
					}
				}
				if ( l != k )
				{
					// Only columns k onward are swapped, since earlier columns are no longer read.
					for ( j = k; j < f; j++ )
					{
						tmp = pMatV[k * f + j];
						pMatV[k * f + j] = pMatV[l * f + j];
						pMatV[l * f + j] = tmp;
					}
					tmp = pMatZ[k];
					pMatZ[k] = pMatZ[l];
					pMatZ[l] = tmp;
				}
				for ( j = k + 1; j < f; j++ )
				{
					pMatV[k * f + j] = 1.0 * pMatV[k * f + j] / pMatV[k * f + k];
				}
				pMatZ[k] = pMatZ[k] * 1.0 / pMatV[k * f + k];
				// Column k is cleared in every other row, above and below, so no back substitution
				// is needed.
				for ( i = 0; i < f; i++ )
				{
					if ( i != k )
					{
						for ( j = k + 1; j < f; j++ )
						{
							pMatV[i * f + j] = pMatV[i * f + j] - pMatV[i * f + k] * pMatV[k * f + j];
						}
						pMatZ[i] = pMatZ[i] - pMatV[i * f + k] * pMatZ[k];
					}
				}
			}
			// Column swaps are reversed from last to first to restore the original order of
			// unknowns.
			for ( k = f - 1; k > -1; k-- )
			{
				if ( pIndex[k] != k )
				{
					tmp = pMatZ[k];
					pMatZ[k] = pMatZ[pIndex[k]];
					pMatZ[pIndex[k]] = tmp;
				}
			}
			return true;
		}

		/// <summary>
		/// Evaluates π/2 - 2·atan(fa·((1 - fe2·sin fb)/(1 + fe2·sin fb))^(fe2/2)), with fb in
		/// radians.
		/// </summary>
		static double LatitudeStep(double fa, double fe2, double fb)
		{
			double Y = Math.PI / 2 - 2 * Math.Atan(fa * Math.Pow((1 - fe2 * Math.Sin(fb)) / (1 + fe2 * Math.Sin(fb)), fe2 / 2));
			return Y;
		}

		/// <summary>
		/// Returns tan(π/4 + fb/2)·((1 - fa·sin fb)/(1 + fa·sin fb))^(fa/2) minus fe2, so zeros are
		/// where that expression equals fe2; here fa plays the role fe2 has in LatitudeStep.
		/// </summary>
		static double IsometricResidual(double fa, double fe2, double fb)
		{
			double Y = Math.Tan(Math.PI / 4 + fb / 2) * Math.Pow((1 - fa * Math.Sin(fb)) / (1 + fa * Math.Sin(fb)), fa / 2) - fe2;
			return Y;
		}
		/// <summary>
		/// Scans from b to about l + dDxy/2 in steps of dDxy for zeros of IsometricResidual, stores
		/// them in B and returns how many it found. e2 is both the value tolerance and the
		/// bracket-width tolerance; after each root the scan resumes half a step past it.
		/// </summary>
		static int FindLatitudeRoots(double fa, double fe2, double b, double l, double dDxy, double e2, double[] B, int maxN)
		{
			int count = 0;
			int flag;
			double bi = b;
			double Y = IsometricResidual(fa, fe2, bi);
			// Each pass records at most one root, so count stops at maxN and B needs maxN slots.
			while ( bi <= l + dDxy / 2.0 && count != maxN )
			{
				if ( Math.Abs(Y) < e2 )
				{
					count++;
					B[count - 1] = bi;
					bi = bi + dDxy / 2.0;
					Y = IsometricResidual(fa, fe2, bi);
				}
				else
				{
					// Probes one step ahead; a value within tolerance there is taken as the root
					// directly.
					double bj = bi + dDxy;
					double Yj = IsometricResidual(fa, fe2, bj);
					if ( Math.Abs(Yj) < e2 )
					{
						count++;
						B[count - 1] = bj;
						bi = bj + dDxy / 2;
						Y = IsometricResidual(fa, fe2, bi);
					}
					else
					{
						// Same sign at both ends means no bracketed root, so the scan advances.
						// Example: with b = 0, dDxy = 0.1 and a sign change between 0.3 and 0.4,
						// bisection runs on [0.3, 0.4].
						if ( Y * Yj > 0 )
						{
							Y = Yj;
							bi = bj;
						}
						else
						{
							flag = 0;
							while ( flag == 0 )
							{
								// Once the bracket is narrower than e2, its midpoint is recorded
								// as the root.
								if ( Math.Abs(bj - bi) < e2 )
								{
									count++;
									B[count - 1] = (bj + bi) / 2;
									bi = bj + dDxy / 2;
									Y = IsometricResidual(fa, fe2, bi);
									flag = 1;
								}
								else
								{
									double bz = (bj + bi) / 2;
									double Yz = IsometricResidual(fa, fe2, bz);
									if ( Math.Abs(Yz) < e2 )
									{
										B[count] = bz;
										count++;
										flag = 1;
										bi = bz + dDxy / 2.0;
										Y = IsometricResidual(fa, fe2, bi);
									}
									else if ( Y * Yz < 0 )
									{
										// Keeps the half whose ends differ in sign.
										bj = bz;
										Yj = Yz;
									}
									else
									{
										bi = bz;
										Y = Yz;
									}
								}
							}
						}
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Least-squares solution of pMatB·x ≈ pMatL, pMatB being nRow×nRank row-major and pMatW an
		/// nRow×nRow workspace that receives Q. The solution replaces the first nRank entries of
		/// pMatL and pMatB is overwritten with R. Returns 1, or 0 when QRDecompose rejects the
		/// system.
		/// </summary>
		static int LinearRegression(double[] pMatB, int nRow, int nRank, double[] pMatL, double[] pMatW)
		{
			int i, j;
			double sum;
			double[] pMatC = new double[nRank];

			if ( QRDecompose(pMatB, nRow, nRank, pMatW) == 0 )
				return 0;

			// pMatW[j·nRow + i] is Q[j][i], so this sum forms the first nRank entries of Qᵀ·L.
			for ( i = 0; i <= nRank - 1; i++ )
			{
				sum = 0;
				for ( j = 0; j <= nRow - 1; j++ )
					sum = sum + pMatW[j * nRow + i] * pMatL[j];
				pMatC[i] = sum;
			}

			// Back substitution on upper-triangular R; index nRank·nRank - 1 is its last diagonal
			// entry, and entries j > i already hold solved unknowns.
			pMatL[nRank - 1] = pMatC[nRank - 1] / pMatB[nRank * nRank - 1];
			for ( i = nRank - 2; i >= 0; i-- )
			{
				sum = 0;
				for ( j = i + 1; j <= nRank - 1; j++ )
					sum = sum + pMatB[i * nRank + j] * pMatL[j];
				pMatL[i] = (pMatC[i] - sum) / pMatB[i * nRank + i];
			}
			return 1;
		}

		/// <summary>
		/// Householder QR of the nRow×nRank row-major pMatB: R replaces it with zeros below the
		/// diagonal and pMatW ends holding Q. Returns 0 when rows are fewer than columns or a
		/// column's remaining norm is negligible.
		/// </summary>
		static int QRDecompose(double[] pMatB, int nRow, int nRank, double[] pMatW)
		{
			int i = 0, j = 0;
			int d = 0;

			if ( nRow < nRank )
				return 0;

			//初始化单位阵
			i = 0;
			// pMatW starts as the nRow×nRow identity and accumulates the reflections.
			while ( i <= nRow - 1 )
			{
				j = 0;
				while ( j <= nRow - 1 )
				{
					d = i * nRow + j;
					pMatW[d] = 0;
					if ( i == j )
						pMatW[d] = 1;
					j++;
				}
				i++;
			}

			int KK = nRank;
			// A square matrix needs no reflection for its last column.
			if ( nRow == nRank )
				KK = nRow - 1;

			double q, mq, h, bb;
			int k, idx;
			for ( j = 0; j <= KK - 1; j++ )
			{
				// Dividing by the column's largest magnitude keeps the sum of squares from
				// overflowing or underflowing.
				mq = 0;
				d = j * nRank + j;

				for ( i = j; i <= nRow - 1; i++ )
				{
					h = Math.Abs(pMatB[i * nRank + j]);
					if ( h > mq ) mq = h;
				}
				q = 0;
				for ( i = j; i <= nRow - 1; i++ )
				{
					bb = pMatB[i * nRank + j] / mq;
					q = q + bb * bb;
				}

				// q takes the sign opposite to the diagonal so q - B[d] adds magnitudes instead of
				// cancelling. Example: column (3, 4) gives mq = 4 and a scaled sum of 1.5625, so q
				// = -4·1.25 = -5.
				if ( pMatB[d] > 0 ) mq = -mq;
				q = mq * Math.Sqrt(q);
				if ( Math.Abs(q) + 1 == 1 ) return 0;

				// ‖x - q·e1‖² = 2q(q - x1), so dividing by mq makes the Householder vector unit
				// length; in the example mq = √80 ≈ 8.944, the vector is (0.894, 0.447) and the
				// reflection maps (3, 4) to (-5, 0).
				mq = Math.Sqrt(2 * q * (q - pMatB[d]));
				if ( mq + 1 != 1 )
				{
					pMatB[d] = (pMatB[d] - q) / mq;
					for ( i = j + 1; i <= nRow - 1; i++ )
					{
						k = i * nRank + j;
						pMatB[k] = pMatB[k] / mq;
					}

					// Applies I - 2uuᵀ to each column of pMatW over rows j onward.
					for ( i = 0; i <= nRow - 1; i++ )
					{
						bb = 0;
						for ( k = j; k <= nRow - 1; k++ ) bb = bb + pMatB[k * nRank + j] * pMatW[k * nRow + i];
						for ( k = j; k <= nRow - 1; k++ )
						{
							idx = k * nRow + i;
							pMatW[idx] = pMatW[idx] - 2 * bb * pMatB[k * nRank + j];
						}
					}

					// Applies the same reflection to the columns of pMatB right of j.
					for ( i = j + 1; i <= nRank - 1; i++ )
					{
						bb = 0;
						for ( k = j; k <= nRow - 1; k++ ) bb = bb + pMatB[k * nRank + j] * pMatB[k * nRank + i];
						for ( k = j; k <= nRow - 1; k++ )
						{
							idx = k * nRank + i;
							pMatB[idx] = pMatB[idx] - 2 * bb * pMatB[k * nRank + j];
						}
					}
					// The reflected column is q·e1, so the diagonal becomes q and the entries
					// below become zero.
					pMatB[d] = q;
					for ( k = j + 1; k <= nRow - 1; k++ ) pMatB[k * nRank + j] = 0;
				}
			}

			// Transposing pMatW in place turns the accumulated product of reflections into Q, the
			// form LinearRegression reads.
			for ( i = 0; i <= nRow - 2; i++ )
			{
				for ( j = i + 1; j <= nRow - 1; j++ )
				{
					d = i * nRow + j;
					k = j * nRow + i;
					bb = pMatW[d];
					pMatW[d] = pMatW[k];
					pMatW[k] = bb;
				}
			}
			return 1;
		}
	}
}
