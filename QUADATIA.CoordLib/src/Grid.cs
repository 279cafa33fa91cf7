/*
 * Computes grid-based corrections by interpolating values stored in a grid file described by a
 * ZHDBINHead: a single height correction from latitude/longitude in radians, or a north/east pair
 * from plane X/Y. The public entry points dispatch on head.Model. Model 4 hands the work to
 * Interpolation_1D or Interpolation_2D. Models 1–3 check the point against the header bounds and
 * call the bilinear, biquadratic or cubic-spline routines. Those routines find the nearest node
 * from GLAMN/GLOMN and the DLA/DLO spacing, clamp it so the needed neighbourhood fits inside
 * NLA×NLO, and read each node through head.GetValueAt on a freshly opened FileStream of
 * head.FilePath; the spline helpers use 1-based arrays with index 0 unused, and 999 marks nodes
 * without data.
 */
using System;

namespace QUADATIA.CoordLib
{
	/// <summary>
	/// 提供格网网格改正计算
	/// </summary>
	public class Grid
	{
		#region 格网改正
		/// <summary>
		/// 获取格网的大地高改正数
		/// </summary>
		public static double GridFixHeight(ZHDBINHead head, double dB, double dL)
		{
			// NaN inputs yield 0, meaning no height correction is applied rather than a NaN being
			// passed on.
			if (double.IsNaN(dB)) return 0;
			if (double.IsNaN(dL)) return 0;

			double result=0;

			//插值点经纬度，由弧度转换到以度为单位
			if (head.Model == 4)
			{
				int nTag = 0;

				// Model 4 gives the point, converted from radians to degrees, and the file path to
				// Interpolation_1D instead of using the header bounds and the interpolators in
				// this class.
				Interpolation_1D g = new Interpolation_1D(dB / Math.PI * 180, dL / Math.PI * 180, head.FilePath);
				// When the header holds a nonempty buffer, a BinaryReader over a MemoryStream copy
				// of it is assigned to g.memfs before interpolation runs.
				if(head.buffer!=null && head.buffer.Length>0)
				{
					System.IO.MemoryStream ms = new System.IO.MemoryStream();
					ms.Write(head.buffer,0,head.buffer.Length);
					g.memfs = new System.IO.BinaryReader(ms);
				}

				//执行插值计算

				nTag = g.doInterpolation();

				// Any nonzero status from doInterpolation is treated as no correction and returns
				// 0.
				if (nTag != 0) return 0;
				else return g.getShift_value1();
			}
			else
			{
				double latitude = dB / Math.PI * 180.0;
				double longitude = dL / Math.PI * 180.0;
				// Negative longitudes are moved up by 360 before the bounds test, so a grid whose
				// longitude limits are stored in the 0–360 range still accepts western points,
				// e.g. -10 becomes 350.
				if (longitude < 0) longitude += 360;
				// A point outside the header's rectangle gets 0 rather than an extrapolated value.
				if (latitude > head.GLAMX || latitude < head.GLAMN ||
					longitude > head.GLOMX || longitude < head.GLOMN)
				{
					return 0;
				}

				// nObj 1 and n 1 select the height component read by GetValueAt; a Model other
				// than 1–3 leaves result at 0.
				switch (head.Model)
				{
					case 1:
						//双线性内插： M(p,q)
						result = BilinearInterpolate(head, latitude, longitude, 1, 1);
						break;
					case 2:
						//双二次多项式内插： LU(pq)
						result = BiquadraticInterpolate(head, latitude, longitude, 1, 1);
						break;
					// The cubic routine returns 999 when it finds no usable neighbourhood, and
					// that marker is turned into 0 here.
					case 3:
						//三次多项式内插： FP
						result = CubicInterpolate(head, latitude, longitude, 1, 1);
						//无有效数据时不做改正
						if (result == 999f) result = 0;
						break;
					default:
						break;
				}
				return result;
			}
		}

		/// <summary>
		/// 获取格网的Qx改正数，Qy改正数
		/// </summary>
		public static double GridFixXY(ZHDBINHead head, double X, double Y, ref double dEast, ref double dNorth)
		{
			// Unlike the height method, failure is signalled by returning -1 and leaving dEast and
			// dNorth untouched; 0 means both were written.
			if (double.IsNaN(X)) return -1;
			if (double.IsNaN(Y)) return -1;

			if (head.Model == 4)
			{
				int nTag = 0;

				// Y is passed before X, and no buffer is attached here, so Interpolation_2D works
				// from head.FilePath alone.
				Interpolation_2D g = new Interpolation_2D(Y, X, head.FilePath);

				//执行插值计算

				nTag = g.doInterpolation();

				if (nTag == 0)
				{
					dNorth = g.getShift_value_N();
					dEast = g.getShift_value_E();

					return 0;
				}
				else return -1;
			}
			else
			{
				// X is tested against the latitude limits and Y against the longitude limits, with
				// no unit conversion or 360 shift, so callers must pass values in the same units
				// and range as the header.
				if (X > head.GLAMX || X < head.GLAMN || Y > head.GLOMX || Y < head.GLOMN)
				{
					return -1;
				}

				// nObj 2 selects the plane-shift grid; n 1 reads the north component and n 2 the
				// east component, each through a separate interpolation that reopens the file.
				switch (head.Model)
				{
					case 1:
						//双线性内插： M(p,q)
						dNorth = BilinearInterpolate(head, X, Y, 2, 1);
						dEast = BilinearInterpolate(head, X, Y, 2, 2);
						break;
					case 2:
						//双二次多项式内插： LU(pq)
						dNorth = BiquadraticInterpolate(head, X, Y, 2, 1);
						dEast = BiquadraticInterpolate(head, X, Y, 2, 2);
						break;
					// If either cubic component is the 999 no-data marker, the whole call fails
					// and neither output is changed.
					case 3:
						//三次多项式内插： FP
						double qNorth = CubicInterpolate(head, X, Y, 2, 1);
						double qEast = CubicInterpolate(head, X, Y, 2, 2);
						//无有效数据时不做改正
						if (qNorth == 999f || qEast == 999f) return -1;
						dNorth = qNorth;
						dEast = qEast;
						break;
					default:
						break;
				}
				// A Model outside 1–4 still returns 0 but leaves both outputs as the caller passed
				// them.
				return 0;
			}
		}
		#endregion

		/// <summary>
		/// 格网改正数计算（双线性内插）
		/// </summary>
		/// <param name="head"></param>
		/// <param name="dLat"></param>
		/// <param name="dLon"></param>
		/// <param name="nObj"></param>
		/// <param name="n"></param>
		/// <returns></returns>
		private static float BilinearInterpolate(ZHDBINHead head,double dLat,double dLon,int nObj,int n)
		{
			float grid_value=0;
			//定义格网方阵，给出格网改正参数矩阵
			//    |   xy(0,0)     xy(0,1)       xy(0,2)    |
			//    |                                        |
			//    |   xy(1,0)     xy(1,1)       xy(1,2)    |
			//    |                                        |
			//    |   xy(2,0)     xy(2,1)       xy(2,2)    |
			//    |                                        |
			float z1, z2, z3, z4;
			int Lat_index,Lon_index;
		   
			double grid_x,grid_y;

			// Rounds to the nearest grid node, e.g. GLAMN 20, DLA 0.5, dLat 21.3 gives
			// (1.3/0.5)+0.5 = 3.1, index 3.
			Lat_index=(int)(((dLat-head.GLAMN)/head.DLA)+0.5);
            Lon_index = (int)(((dLon - head.GLOMN) / head.DLO) + 0.5);
			
			//确保能做双线性内插
			double Lat_coor,Lon_coor;
            Lat_coor = head.GLAMN + Lat_index * head.DLA;
            Lon_coor = head.GLOMN + Lon_index * head.DLO;

			// Stepping back when the point lies below the rounded node turns the nearest node into
			// the lower-left corner of the enclosing cell: node 3 sits at 21.5, above 21.3, so the
			// index becomes 2.
			if(dLat-Lat_coor < 0) Lat_index--;
			if (dLon-Lon_coor < 0) Lon_index--;
			// A point on the last row or column would need index+1 beyond the grid, so the cell is
			// moved one step inward and the point then sits at fraction 1 of that cell.
			if (Lat_index == head.NLA - 1) Lat_index--;
			if (Lon_index == head.NLO - 1) Lon_index--;

			// The file is opened and closed on every call, and the four corners are read through
			// GetValueAt with the given nObj and n.
			using (System.IO.FileStream fs = new System.IO.FileStream(head.FilePath,
				System.IO.FileMode.Open, System.IO.FileAccess.Read))
			{
				System.IO.BinaryReader br = new System.IO.BinaryReader(fs);

				z1 = head.GetValueAt(br, Lat_index, Lon_index, nObj, n);
				z2 = head.GetValueAt(br, Lat_index, Lon_index+1, nObj, n);
				z3 = head.GetValueAt(br, Lat_index+1, Lon_index, nObj, n);
				z4 = head.GetValueAt(br, Lat_index+1, Lon_index+1, nObj, n);
			}
			//计算出要求点的坐标与最近的两条格网线的相对值
			 grid_x=(dLat-(head.GLAMN +Lat_index * head.DLA))/head.DLA;
			 // grid_x and grid_y are the fractional offsets inside the cell along latitude and
			 // longitude; in the example above grid_x = (21.3 - 21.0)/0.5 = 0.6.
			 grid_y = (dLon - (head.GLOMN + Lon_index * head.DLO)) / head.DLO; 
			
			// Bilinear form: at (0,0) it returns z1, at (0,1) z2, at (1,0) z3 and at (1,1) z4,
			// with z2 and z4 one column east and z3 and z4 one row north.
			grid_value= (float)(z1+(z2-z1)*grid_y		
			+		(z3-z1)*grid_x
			+		(z1-z2-z3+z4)*(grid_x*grid_y));

			return grid_value;
		}
		/// <summary>
		/// 格网改正数计算（双二次内插）
		/// </summary>
		/// <param name="head"></param>
		/// <param name="dLat"></param>
		/// <param name="dLon"></param>
		/// <param name="nObj"></param>
		/// <param name="n"></param>
		/// <returns></returns>
		private static float BiquadraticInterpolate(ZHDBINHead head,double dLat,double dLon,int nObj,int n)
		{
			float grid_value=0;
			float z1,z2,z3,z4,z5,z6,z7,z8,z9;	//定义格网方阵，给出格网改正参数矩阵
												//    | z1 z2 z3 |
												//    | z4 z5 z6 |
												//    | z7 z8 z9 |
			int Lat_index,Lon_index;
		
			double grid_x,grid_y;
			double Lat_coor=0,Lon_coor=0;

            // Here the nearest node is kept as the centre of a 3×3 window, without the step back
            // used by the bilinear routine.
            Lat_index = (int)(((dLat - head.GLAMN) / head.DLA) + 0.5);
            Lon_index = (int)(((dLon - head.GLOMN) / head.DLO) + 0.5);
            Lat_coor = head.GLAMN + Lat_index*head.DLA;
            Lon_coor = head.GLOMN + Lon_index * head.DLO;
				
			//确保能做双二次内插
			if(Lat_index==0) Lat_index++;
			if(Lat_index==head.NLA-1) Lat_index--;
			if(Lon_index==0) Lon_index++;
			if(Lon_index==head.NLO-1) Lon_index--;

            using (System.IO.FileStream fs = new System.IO.FileStream(head.FilePath,
                System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                System.IO.BinaryReader br = new System.IO.BinaryReader(fs);

                // z1, z4, z7 come from the row south of the centre at increasing longitude, z2,
                // z5, z8 from the centre row and z3, z6, z9 from the row north, so each
                // QuadraticInterpolate call below runs along one row.
                z1 = head.GetValueAt(br, Lat_index - 1, Lon_index - 1, nObj, n);
                z4 = head.GetValueAt(br, Lat_index - 1, Lon_index, nObj, n);
                z7 = head.GetValueAt(br, Lat_index - 1, Lon_index + 1, nObj, n);
                z2 = head.GetValueAt(br, Lat_index, Lon_index - 1, nObj, n);
                z5 = head.GetValueAt(br, Lat_index, Lon_index, nObj, n);
                z8 = head.GetValueAt(br, Lat_index, Lon_index + 1, nObj, n);
                z3 = head.GetValueAt(br, Lat_index + 1, Lon_index - 1, nObj, n);
                z6 = head.GetValueAt(br, Lat_index + 1, Lon_index, nObj, n);
                z9 = head.GetValueAt(br, Lat_index + 1, Lon_index + 1, nObj, n);
            }
				//计算出要求点的坐标与最近的两条格网线的相对值
		    //以dLat方向插值计算
			grid_x=(dLat-(head.GLAMN+(Lat_index-1) * head.DLA))/head.DLA;
			//以dLon方向插值计算
			grid_y=(dLon-(head.GLOMN+(Lon_index-1) * head.DLO))/head.DLO;
			// grid_x and grid_y are measured from the window's first node, so they run from about
			// 0 to 2 with 1 at the centre node; each row is interpolated in longitude first, then
			// the three row results are interpolated in latitude.
			float value1=QuadraticInterpolate(grid_y,z1,z4,z7);
			float value2= QuadraticInterpolate(grid_y,z2,z5,z8);
			float value3= QuadraticInterpolate(grid_y,z3,z6,z9);
			grid_value=QuadraticInterpolate(grid_x,value1,value2,value3);

			return grid_value;
		}
		/// <summary>
		/// 三点二次内插
		/// </summary>
		/// <param name="t"></param>
		/// <param name="z1"></param>
		/// <param name="z2"></param>
		/// <param name="z3"></param>
		/// <returns></returns>
		private static float QuadraticInterpolate(double t, float z1, float z2, float z3)
		{
			// Newton forward-difference form through equally spaced points at t = 0, 1, 2,
			// returning z1, z2 and z3 there; e.g. z 1, 4, 9 at t 1.5 gives 1 + 1.5·3 +
			// 0.5·1.5·0.5·2 = 6.25.
			double d1 = z2 - z1;
			double d2 = z3 - z2;
			double d12 = d2 - d1;
			return (float)(z1 + t * d1 + 0.5 * t * (t - 1) * d12);
		}
		/// <summary>
		/// 三次多项式内插
		/// </summary>
		/// <param name="Xi"></param>
		/// <param name="Yi"></param>
		/// <param name="nNum"></param>
		/// <param name="YPi"></param>
		/// <param name="YPn"></param>
		/// <param name="Y2i"></param>
		private static void Spline(float[]Xi, float[]Yi, int nNum, double YPi, double YPn,float[] Y2i)
		{
			// Computes second derivatives of a cubic spline through Xi[1..nNum], Yi[1..nNum] into
			// Y2i[1..nNum] with a tridiagonal sweep: a forward pass stores factors in Y2i and u,
			// then back substitution. Arrays are 1-based, so callers size them at least nNum+1,
			// and Xi must be strictly increasing for the divisions to hold.
			int i,n;
			float aa,bb,cc,dd;
			float[] u=new float[nNum];
			// A start derivative above 0.99e30 selects a natural end with zero second derivative;
			// otherwise the end is fitted to the given first derivative YPi. Callers in this class
			// always pass 1e30.
			if (YPi > 0.99e+30)
				Y2i[1] = u[1] = 0.0f;
			else
			{
				Y2i[1] = -0.5f;
				u[1] = (float)((3.0 / (Xi[2] - Xi[1])) * ((Yi[2] - Yi[1]) / (Xi[2] - Xi[1]) -  YPi));
			}
			for (i = 2; i <= nNum - 1; i++)
			{
				cc = (Xi[i] - Xi[i - 1]) / (Xi[i + 1] - Xi[i - 1]);
				aa = (float)(cc * Y2i[i - 1] + 2.0);
				Y2i[i] = (float)((cc - 1.0) / aa);
				u[i] = (float)(Yi[i + 1] - Yi[i]) / (Xi[i + 1] - Xi[i]) - (Yi[i] - Yi[i - 1]) / (Xi[i] - Xi[i - 1]);
				u[i] = (float)((6.0 * u[i] / (Xi[i + 1] - Xi[i - 1]) - cc * u[i - 1]) / aa);
			}
			// The same rule applies at the last point with YPn.
			if (YPn > 0.99e+30)
				dd = bb = 0.0f;
			else
			{
				dd = 0.5f;
				bb = (float)(3.0 / (Xi[nNum] - Xi[nNum - 1]) * (YPn - (Yi[nNum] - Yi[nNum - 1]) / (Xi[nNum] - Xi[nNum - 1])));
			}
			Y2i[nNum] = (float)((bb - dd * u[nNum - 1]) / (dd * Y2i[nNum - 1] + 1.0));
			// Back substitution turns the stored factors into the actual second derivatives, last
			// point first.
			for (n = nNum - 1; n >= 1; n--) Y2i[n] = Y2i[n] * Y2i[n + 1] + u[n];
		}
		/// <summary>
		/// 三次多项式内插
		/// </summary>
		/// <param name="Xi"></param>
		/// <param name="Yi"></param>
		/// <param name="Y2i"></param>
		/// <param name="nNum"></param>
		/// <param name="dX"></param>
		/// <param name="dY"></param>
		private static void SplineInterpolate(float[] Xi, float[] Yi, float[] Y2i, int nNum, float dX,ref float dY)
		{
			int k;
			// Binary search for the interval with Xi[klow] <= dX < Xi[khigh], assuming ascending
			// Xi; a dX outside the range lands in the first or last interval and is extrapolated
			// from it.
			int klow = 1;
			int khigh = nNum;
			while (khigh - klow > 1)
			{
				k = (khigh + klow) >> 1;
				if (Xi[k] > dX)
					khigh = k;
				else	
					klow = k;
			}
			float hh = Xi[khigh] - Xi[klow];
			float cj;
			// ca and cj weight the two interval ends and sum to 1; at dX = Xi[klow] ca is 1 and cj
			// 0, so dY equals Yi[klow] and the second-derivative term vanishes.
			float ca = (Xi[khigh] - dX) / hh;
			cj = (dX - Xi[klow]) / hh;
			dY = (float)(ca * Yi[klow] + cj * Yi[khigh] + ((ca * ca * ca - ca) * Y2i[klow] + (cj * cj * cj - cj) * Y2i[khigh]) * (hh * hh) / 6.0);
		}
		/// <summary>
		/// 三次多项式内插
		/// </summary>
		/// <param name="Xi"></param>
		/// <param name="Yi"></param>
		/// <param name="Zi"></param>
		/// <param name="nRows"></param>
		/// <param name="nCols"></param>
		/// <param name="dZ"></param>
		private static void Spline2D(float[] Xi, float[] Yi, float[,] Zi, int nRows, int nCols,float[,] dZ)
		{
			int i;
			float[] Pi=new float[nCols+1];
			float[] Y2j=new float[nCols+1];
			// For each row i, the values along the longitude nodes Yi are copied out and a natural
			// spline is fitted across the columns; its second derivatives are stored back into dZ
			// row i for Spline2DInterpolate. Xi is not used here.
			for (i = 1; i <= nRows; i++)
			{
				int j;
				for (j = 0; j <nCols+1; j++)
				{
					Pi[j] = Zi[i,j];
					Y2j[j] = dZ[i,j];
				}
				Spline(Yi, Pi, nCols, 1e30, 1e30, Y2j);
				for (j = 0; j <nCols+1; j++)
				{
					dZ[i,j] = Y2j[j];
				}
			}
		}
		/// <summary>
		/// 三次多项式内插
		/// </summary>
		private static void Spline2DInterpolate(float[] Xi, float[] Yi, float[,] Zi, float[,] dZ, int nRows, int nCols, float dXp, float dYp,ref float dZp)
		{
			int i;
			float[] Y2x=new float[nRows+1];
		    float[] Yz=new float[nRows+1];
			float[] Y2j=new float[nCols+1];
			float[] Y2z=new float[nCols+1];
			// First evaluates each row's spline at dYp, giving one value per row in Yz[1..nRows];
			// then fits a natural spline through those values along Xi and evaluates it at dXp. dZ
			// must already hold the row second derivatives from Spline2D.
			for (i = 1; i <=  nRows; i++)
			{
				int j;
				for (j = 0; j <nCols+1; j++)
				{
					Y2j[j] = Zi[i,j];
					Y2z[j] = dZ[i,j];
				}
                SplineInterpolate(Yi, Y2j, Y2z, nCols, dYp, ref Yz[i]);
				for (j = 0; j <nCols+1; j++)
				{
					Zi[i,j] = Y2j[j];
					dZ[i,j] = Y2z[j];
				}
			}
			Spline(Xi, Yz, nRows, 1e30, 1e30, Y2x);
			SplineInterpolate(Xi, Yz, Y2x, nRows, dXp, ref dZp);
		}
		/// <summary>
		/// 三次多项式内插
		/// </summary>
		/// <param name="head"></param>
		/// <param name="dLat"></param>
		/// <param name="dLon"></param>
		/// <param name="nObj"></param>
		/// <param name="n"></param>
		/// <returns></returns>
		private static float CubicInterpolate(ZHDBINHead head, double dLat, double dLon, int nObj, int n)
		{
			// A value within Match_dif of 999 counts as missing, and the method returns 999 when
			// no usable neighbourhood exists.
			const float Noval=999f;
			int nRowsNum=4;

			int nRows,nCols,i,j;
			const int nMaxArow = 6;
			const int nMaxAcol = 6;
			// Arrays are sized 6 so the 1-based indices 1..5 fit; index 0 stays 0.
			float[] dLatArr = new float[nMaxArow];
			float[] dLonArr = new float[nMaxAcol];
			float grid_value=0.0f;
			float value;
			const double Match_dif = 0.001;

			float[,] Hi=new float[nMaxArow,nMaxAcol];
			float[,] XYPHi=new float[nMaxArow,nMaxAcol];

			int temp_1 = (int)(((dLat - head.GLAMN) / head.DLA) + 0.5);
			int temp_2 = (int)(((dLon - head.GLOMN) / head.DLO) + 0.5);
			double Lat_coor ,Lon_coor ;
			Lat_coor = head.GLAMN + temp_1 * head.DLA;
			Lon_coor = head.GLOMN + temp_2 * head.DLO;
			int Lat_index=temp_1;
			int Lon_index=temp_2;
			//确保能做三次多项式内插
			if (Lat_index == 0) Lat_index++;
			if (Lat_index == 1) Lat_index++;
			if (Lat_index == head.NLA - 1) Lat_index--;
			if (Lat_index == head.NLA - 2) Lat_index--;
			if (Lon_index == 0) Lon_index++;
			if (Lon_index == 1) Lon_index++;
			if (Lon_index == head.NLO - 1) Lon_index--;
			if (Lon_index == head.NLO - 2) Lon_index--;

			bool flag = false;

            using (System.IO.FileStream fs = new System.IO.FileStream(head.FilePath,
                System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                System.IO.BinaryReader br = new System.IO.BinaryReader(fs);


                // Any missing node in the 5×5 window sets flag, which stays set and routes the
                // point to the 3×3 fallback.
                for (i = 1; i <= 5; i++)
                {
                    for (j = 1; j <= 5; j++)
                    {
                        value = head.GetValueAt(br, Lat_index + i - 3, Lon_index + j - 3, nObj, n);
                        if (Math.Abs(value - (double)Noval) < Match_dif)
                        {
                            //不能直接做三次插值
                            flag = true;
                            break;
                        }
                    }
                }

                if (!flag)
                {
                    // With a complete window, node coordinates are rebuilt from the header and a
                    // 5×5 row-by-column spline is fitted and evaluated at the point.
                    nRows = 5;
                    nCols = 5;
                    for (i = 1; i <= nRows; i++)
                    {
                        dLatArr[i] = (float)(head.GLAMN + head.DLA * (Lat_index + i - 3));
                    }
                    for (i = 1; i <= nCols; i++)
                    {
                        dLonArr[i] = (float)(head.GLOMN + head.DLO * (Lon_index + i - 3));
                    }
                    for (i = 1; i <= nRows; i++)
                    {
                        for (j = 1; j <= nCols; j++)
                        {
                            value = head.GetValueAt(br, Lat_index + i - 3, Lon_index + j - 3, nObj, n);
                            Hi[i, j] = value;
                        }
                    }
                    Spline2D(dLatArr, dLonArr, Hi, nRows, nCols, XYPHi);
                    Spline2DInterpolate(dLatArr, dLonArr, Hi, XYPHi, nRows, nCols, (float)dLat, (float)dLon, ref grid_value);
                }
                else
                {
                    // The fallback restarts from the nearest node and clamps only to 1..NLA-2 and
                    // 1..NLO-2, enough for a 3×3 window.
                    Lat_index = temp_1;
                    Lon_index = temp_2;
                    if (Lat_index == 0) Lat_index++;
                    if (Lat_index == head.NLA - 1) Lat_index--;
                    if (Lon_index == 0) Lon_index++;
                    if (Lon_index == head.NLO - 1) Lon_index--;
                    flag = false;

                    //先判断各个矩阵点的属性，如果矩阵四周都是有效数值进行插值点查找
                    for (i = 1; i <= nRowsNum - 1; i++)
                    {
                        for (j = 1; j <= nRowsNum - 1; j++)
                        {
                            value = head.GetValueAt(br, Lat_index + i - 2, Lon_index + j - 2, nObj, n);
                            if (Math.Abs(value - (double)Noval) < Match_dif) flag = true;
                        }
                    }
                    //元素都不为零则插值点为格网的定义域内的点
                    if (flag)
                    {
                        //最近点（定义域内）查找过程
                        flag = false;
                        //存在零元素表明，当前参考点附近的内插点是定义域边缘
                        value = head.GetValueAt(br, Lat_index, Lon_index, nObj, n);
                        // A centre value near zero is treated as lying outside the defined area,
                        // and the point gets the no-data marker.
                        if (Math.Abs(value) < Match_dif) return Noval;

                        int[] nearestRows = new int[9], nearestCols = new int[9];
                        int landfall_ptr = 0;
                        // Each of the nine window nodes is a candidate centre; it qualifies only
                        // if its own 3×3 neighbourhood lies inside the grid with no missing
                        // values, and it lies within one grid step of the point in both latitude
                        // and longitude.
                        for (i = 1; i < nRowsNum; i++)
                        {
                            for (j = 1; j < nRowsNum; j++)
                            {
                                int iStation = Lat_index + i - 2;
                                int jStation = Lon_index + j - 2;
                                flag = false;
                                int ii;
                                for (ii = 1; ii < nRowsNum; ii++)
                                {
                                    int stx;
                                    for (stx = 1; stx < nRowsNum; stx++)
                                    {
                                        int checkRow = iStation + ii - 2;
                                        int checkCol = jStation + stx - 2;
                                        if ((checkRow < 0) || (checkRow > head.NLA - 1)
                                            || (checkCol < 0) || (checkCol > head.NLO - 1))
                                        {
                                            flag = true;
                                            break;
                                        }
                                        else
                                        {
                                            value = head.GetValueAt(br, checkRow, checkCol, nObj, n);
                                            if (Math.Abs(value - (double)Noval) < Match_dif) flag = true;
                                        }
                                    }
                                    if (flag) break;
                                }
                                if (!flag)
                                {
                                    double Lat = head.GLAMN + iStation * head.DLA;
                                    double Lon = head.GLOMN + jStation * head.DLO;
                                    if ((Math.Abs(dLat - Lat) <= head.DLA) && (Math.Abs(dLon - Lon) <= head.DLO))
                                    {
                                        nearestRows[landfall_ptr] = iStation;
                                        nearestCols[landfall_ptr] = jStation;
                                        landfall_ptr += 1;
                                    }
                                }
                            }
                        }
                        if (landfall_ptr > 0)
                        {
                            // Picks the qualifying candidate with the smallest squared distance to
                            // the point; the bound starts at DLA²+DLO² and closest starts at 0, so
                            // the first candidate is used when none is strictly nearer than that
                            // bound.
                            double dist = (Math.Pow(head.DLA, 2) + Math.Pow(head.DLO, 2));

                            int closest = 0;
                            for (int index = 0; index < landfall_ptr; index++)
                            {
                                double latDif = head.GLAMN + nearestRows[index] * head.DLA - dLat;
                                double lonDif = head.GLOMN + nearestCols[index] * head.DLO - dLon;
                                double this_dist = Math.Pow(latDif, 2) + Math.Pow(lonDif, 2);
                                if (this_dist < dist)
                                {
                                    closest = index;
                                    dist = this_dist;
                                }
                            }
                            Lat_index = nearestRows[closest];
                            Lon_index = nearestCols[closest];
                        }
                        else
                        {
                            // With no qualifying candidate there is nothing to interpolate from,
                            // so no-data is returned.
                            return Noval;
                        }
                    }
                    // (nRowsNum+1)/2 is 2 by integer division, so the coordinate arrays and values
                    // below are centred on the chosen node; since candidates lie within one grid
                    // step of the point, it stays within the 3×3 window's span.
                    nRowsNum = 3;
                    //以上过程用于特殊地点的插值点查找
                    for (i = 1; i <= nRowsNum; i++)
                    {
                        dLatArr[i] = (float)(head.GLAMN + head.DLA * (Lat_index + i - (nRowsNum + 1) / 2));
                    }
                    for (i = 1; i <= nRowsNum; i++)
                    {
                        dLonArr[i] = (float)(head.GLOMN + head.DLO * (Lon_index + i - (nRowsNum + 1) / 2));
                    }
                    for (i = 1; i <= nRowsNum; i++)
                    {
                        for (j = 1; j <= nRowsNum; j++)
                        {
                            value = head.GetValueAt(br, Lat_index + i - 2, Lon_index + j - 2, nObj, n);
                            Hi[i, j] = value;
                        }
                    }
                    Spline2D(dLatArr, dLonArr, Hi, nRowsNum, nRowsNum, XYPHi);
                    Spline2DInterpolate(dLatArr, dLonArr, Hi, XYPHi, nRowsNum, nRowsNum, (float)dLat, (float)dLon, ref grid_value);
                }
            }

			return grid_value;
		}
	}
	
}
