/*
 * Interpolates height anomalies from a binary grid file and fits the parameters for height
 * fitting, two-dimensional four-parameter transforms and seven-parameter spatial transforms. Each
 * least-squares fit builds a row-major design matrix V and an observation vector L and passes them
 * to the shared LeastSquares routine. On a nonzero return it reads the solved unknowns back from
 * the start of L. The four-parameter fits centre both point sets on their means and take rotation
 * and scale in closed form from cross and dot sums before any shift is found. Several public
 * methods end with a NaN check that resets the output to its default and reports false. The static
 * settings processingmode and helmertformula change the sign of one height observation and choose
 * the seven-parameter solver.
 */
using System;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 坐标库
    /// </summary>
    public partial class Coord
    {
        /// <summary>
        /// 高程异常 | Elevation anomaly
        /// </summary>
        /// <param name="h"></param>
        /// <param name="B"></param>
        /// <param name="L"></param>
        /// <param name="nm"></param>
        /// <param name="nr"></param>
        /// <returns></returns>
        private static float GetHeightAnomaly(ZHDBINHead h, double B, double L, int nm, int nr)
        {
            // A is the interpolated result, written through ref by SplineInterpolate; paths that
            // find no usable neighbourhood return 999 instead of A.
            float A = 0;

            // 判断点(B,L)在网格内的位置 方位判断
            // Determine the position of the point (B, L) in the grid
            int nBIndex1;
            int nLIndex1;

            // Rounds the fractional grid position to the nearest node: with GLAMN 30, DLA 0.5 and
            // B 31.2, (1.2 / 0.5) + 0.5 = 2.9, which truncates to row 2.
            nBIndex1 = (int)((B - h.GLAMN) / h.DLA + 0.5);
            nLIndex1 = (int)((L - h.GLOMN) / h.DLO + 0.5);

            // flag stays true only while the whole 5×5 window is free of the 999 gap marker, and
            // it chooses between the quadratic branch and the fallback branch.
            bool flag = true;
            // The unclamped indices are kept because the fallback branch clamps again from these
            // values to fit a 3×3 window instead of a 5×5 one.
            int initOnceBIndexn = nBIndex1;
            int initOnceLIndexn = nLIndex1;

            // The paired checks cascade: an index of 0 is raised to 1 by the first test and then
            // to 2 by the second, and 1 also ends at 2, while NLA-1 and NLA-2 both end at NLA-3.
            // This keeps the window from index-2 to index+2 inside rows 0..NLA-1 for nodes at the
            // edge.
            if (nBIndex1 == 0)
            {
                nBIndex1 += 1;
            }
            if (nBIndex1 == 1)
            {
                nBIndex1 += 1;
            }
            if (nBIndex1 == h.NLA - 1)
            {
                nBIndex1 -= 1;
            }
            if (nBIndex1 == h.NLA - 2)
            {
                nBIndex1 -= 1;
            }
            // The same cascade is applied to the longitude column, checked against NLO.
            if (nLIndex1 == 0)
            {
                nLIndex1 += 1;
            }
            if (nLIndex1 == 1)
            {
                nLIndex1 += 1;
            }
            if (nLIndex1 == h.NLO - 1)
            {
                nLIndex1 -= 1;
            }
            if (nLIndex1 == h.NLO - 2)
            {
                nLIndex1 -= 1;
            }

            // The grid file is opened read-only on each call and closed when the using block ends,
            // including on the early returns of 999. Every GetValueAt call shares this one reader,
            // and nm and nr are passed to it unchanged.
            using (var ds = new System.IO.FileStream(h.FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                // 一次模型
                // First model
                // 四方向判断
                // Four direction judgement
                // 定义存储文件流
                // Define the storage file stream
                System.IO.BinaryReader br = new System.IO.BinaryReader(ds);
                float Val;
                // i and j run from 1 to 5, so the offsets i-3 and j-3 cover -2..+2 around the
                // node. A value within 0.001 of 999 clears flag; break leaves only the inner loop,
                // and flag cannot turn true again.
                for (int i = 1; i < 6; i++)
                {
                    for (int j = 1; j < 6; j++)
                    {
                        Val = h.GetValueAt(br, nBIndex1 + i - 3, nLIndex1 + j - 3, nm, nr);
                        if (Math.Abs(Val - 999) < 0.001)
                        {
                            flag = false;
                            break;
                        }
                    }
                }

                // 一次或二次模型 判断完毕
                // First or second model judgement completed
                if (flag)
                {
                    float[] BB;
                    float[] LL;

                    // The arrays below are sized 6 and filled from index 1, with index 0 unused,
                    // which is the one-based layout the spline calls receive here.
                    int n = 5;
                    int m = 5;

                    float[,] xa;
                    float[,] aTranspose;

                    // 五点二次
                    // five-point second order
                    BB = new float[6];
                    LL = new float[6];
                    xa = new float[6, 6];
                    aTranspose = new float[6, 6];

                    // BB and LL hold the latitudes and longitudes of the five window rows and
                    // columns; with GLAMN 30, DLA 0.5 and nBIndex1 2, BB[1..5] are 30.0, 30.5,
                    // 31.0, 31.5 and 32.0.
                    for (int i = 1; i < 6; i++)
                    {
                        BB[i] = (float)(h.GLAMN + (nBIndex1 + i - 3) * h.DLA);
                        LL[i] = (float)(h.GLOMN + (nLIndex1 + i - 3) * h.DLO);
                    }

                    // Reads the same 25 cells again and stores them in xa[row, column] so that
                    // they line up with BB[row] and LL[column].
                    for (int i = 1; i < 6; i++)
                    {
                        for (int j = 1; j < 6; j++)
                        {
                            Val = h.GetValueAt(br, nBIndex1 + i - 3, nLIndex1 + j - 3, nm, nr);
                            xa[i, j] = (float)Val;
                        }
                    }

                    // aTranspose is passed empty to SplineSecondDerivatives and then, with the
                    // same nodes and values, to SplineInterpolate, which writes the value at (B,
                    // L) into A.
                    SplineSecondDerivatives(BB, LL, xa, n, m, aTranspose);
                    SplineInterpolate(BB, LL, xa, aTranspose, n, m, (float)B, (float)L, ref A);
                }

                else
                {
                    // Starts again from the unclamped indices and clamps by one step only, 0 to 1
                    // and NLA-1 to NLA-2, which is enough to keep a window from index-1 to index+1
                    // inside the grid.
                    nBIndex1 = initOnceBIndexn;
                    nLIndex1 = initOnceLIndexn;

                    // 五点一次
                    // five-point one-time
                    if (nBIndex1 == 0)
                    {
                        nBIndex1 += 1;
                    }
                    if (nBIndex1 == h.NLA - 1)
                    {
                        nBIndex1 -= 1;
                    }
                    if (nLIndex1 == 0)
                    {
                        nLIndex1 += 1;
                    }
                    if (nLIndex1 == h.NLO - 1)
                    {
                        nLIndex1 -= 1;
                    }

                    // isOk turns true when the 3×3 window holds a 999 gap. If it stays false, the
                    // 3×3 spline below runs directly on this node.
                    bool isOk = false;
                    for (int i = 1; i < 4; i++)
                    {
                        for (int j = 1; j < 4; j++)
                        {
                            Val = h.GetValueAt(br, nBIndex1 + i - 2, nLIndex1 + j - 2, nm, nr);
                            if (Math.Abs(Val - 999) < 0.001)
                            {
                                isOk = true;
                            }
                        }
                    }

                    // 23点中有空值 开始搜索四点
                    // If any of the points is null, start searching for four points
                    if (isOk)
                    {
                        isOk = false;
                        // Before any search, the centre cell is read, and a value within 0.001 of
                        // zero there returns 999 at once.
                        Val = h.GetValueAt(br, nBIndex1, nLIndex1, nm, nr);
                        if (Math.Abs(Val) < 0.001)
                        {
                            return 999;   // 中间数据为空则返回 | Return if the middle data is empty
                        }

                        // 判断5*5高程异常格网四角中有无空值 
                        // Determine whether there are null values ​​in the four corners of the 5 * 5 elevation anomaly grid
                        int[] retn = new int[9];
                        int[] retm = new int[9];

                        // Each of the nine window nodes is tested as a replacement centre. It
                        // qualifies only if its own 3×3 neighbourhood lies inside the grid with no
                        // 999 gap, and if (B, L) lies within DLA and DLO of it. ss counts the
                        // nodes that qualify, and retn and retm, sized 9, keep their row and
                        // column.
                        int ss = 0;
                        for (int n = 1; n < 4; n++)
                        {
                            for (int m = 1; m < 4; m++)
                            {
                                int i = nBIndex1 + n - 2;
                                int j = nLIndex1 + m - 2;
                                isOk = false;
                                for (int k = 1; k < 4; k++)
                                {
                                    for (int l = 1; l < 4; l++)
                                    {
                                        int nBIndex = i + k - 2;
                                        int nLIndex = j + l - 2;
                                        // A neighbour outside rows 0..NLA-1 or columns 0..NLO-1
                                        // rules out the candidate in the same way as a gap, so
                                        // GetValueAt is only reached with indices in range.
                                        if (nBIndex < 0 || nBIndex > h.NLA - 1 || nLIndex < 0 || nLIndex > h.NLO - 1)
                                        {
                                            isOk = true;
                                        }
                                        else
                                        {
                                            Val = h.GetValueAt(br, nBIndex, nLIndex, nm, nr);
                                            if (Math.Abs(Val - 999) < 0.001)
                                            {
                                                isOk = true;
                                            }
                                        }
                                    }
                                }

                                if (!isOk)
                                {
                                    // miBOfGrid and minLOfGrid are this candidate node's own
                                    // latitude and longitude.
                                    double miBOfGrid = h.GLAMN + i * h.DLA;
                                    double minLOfGrid = h.GLOMN + j * h.DLO;
                                    if (Math.Abs(B - miBOfGrid) <= h.DLA && Math.Abs(L - minLOfGrid) <= h.DLO)
                                    {
                                        retn[ss] = i;
                                        retm[ss] = j;
                                        ss += 1;
                                    }
                                }
                            }
                        }

                        // 如果都为空
                        // If they are all empty
                        if (ss > 0)
                        {
                            // Chooses the candidate nearest to (B, L) by squared distance,
                            // starting from DLA² + DLO². Only a strictly smaller distance replaces
                            // minIndex, which defaults to 0. With DLA = DLO = 0.5 the starting
                            // bound is 0.5, and a candidate offset by 0.2 and 0.1 scores 0.05 and
                            // is taken.
                            double mindist = (Math.Pow(h.DLA, 2) + Math.Pow(h.DLO, 2));
                            int minIndex = 0;
                            for (int i = 0; i < ss; i++)
                            {
                                double dh = h.GLAMN + retn[i] * h.DLA - B;
                                double dL = h.GLOMN + retm[i] * h.DLO - L;
                                double dist = Math.Pow(dh, 2) + Math.Pow(dL, 2);
                                if (dist < mindist)
                                {
                                    minIndex = i;
                                    mindist = dist;
                                }
                            }

                            nBIndex1 = retn[minIndex];
                            nLIndex1 = retm[minIndex];
                        }
                        else
                        {
                            // No node passed the test, so there is no gap-free neighbourhood near
                            // enough, and 999 is returned.
                            return 999;
                        }
                    }

                    // 四方向确定后 开始求取
                    // After determining the four directions, start to find
                    float[] Bs = new float[4];
                    float[] Ls = new float[4];

                    // Three points per axis; the arrays are sized 4 and used from index 1, in the
                    // same one-based layout as the 5×5 case.
                    int n1 = 3;
                    int m1 = 3;

                    float[,] xa = new float[4, 4];
                    float[,] aTranspose;

                    // 四点一次
                    // four points one time
                    for (int i = 1; i < 4; i++)
                    {
                        // Bs and Ls hold the coordinates of rows and columns index-1..index+1
                        // around the chosen centre, which after the search may not be the node
                        // nearest (B, L).
                        int mm = nBIndex1 + i - 2;
                        int nn = nLIndex1 + i - 2;
                        Bs[i] = (float)(h.GLAMN + mm * h.DLA);
                        Ls[i] = (float)(h.GLOMN + nn * h.DLO);
                    }

                    for (int i = 1; i < 4; i++)
                    {
                        for (int j = 1; j < 4; j++)
                        {
                            // xa[i, j] takes the value at row nBIndex1+i-2 and column
                            // nLIndex1+j-2, matching Bs[i] and Ls[j].
                            Val = h.GetValueAt(br, nBIndex1 + i - 2, nLIndex1 + j - 2, nm, nr);
                            xa[i, j] = (float)Val;
                        }
                    }

                    // The same two spline calls as in the 5×5 branch, applied to the 3×3 window.
                    aTranspose = new float[4, 4];
                    SplineSecondDerivatives(Bs, Ls, xa, n1, m1, aTranspose);
                    SplineInterpolate(Bs, Ls, xa, aTranspose, n1, m1, (float)B, (float)L, ref A);
                }
            }

            return A;
        }

        /// <summary>
        /// 求取垂直定位标准点的模型参数
        /// </summary>
        /// <param name="pXYZArray"></param>
        /// <param name="nUsed"></param>
        /// <param name="Model"></param>
        /// <param name="par"></param>
        /// <returns></returns>
        public static bool GetHFixPar(QUADATIACalusH[] pXYZArray, int nUsed, HFixEnum Model, ref ZHDHFixPar par)
        {
            // 检查参数有效性
            // Check parameter validity
            if (nUsed > pXYZArray.Length || nUsed < 1)
            {
                // nUsed must lie in 1..pXYZArray.Length, and only the first nUsed points are used;
                // par is not changed on this return.
                return false;
            }

            // initNum is the number of unknowns: 1 for a constant, 3 for a + bX + cY, and 6 for a
            // + bX + cY + dX² + eY² + fXY. Any other Model value leaves it at 0, so no case below
            // runs and par keeps what the caller passed.
            int initNum = 0;
            switch (Model)
            {
                case HFixEnum.Constant:
                    initNum = 1;
                    break;
                case HFixEnum.Pane:
                    initNum = 3;
                    break;
                case HFixEnum.Curve:
                    initNum = 6;
                    break;
            }

            // 初始化矩阵和变量
            // Initialize matrix and variables
            double[] V = new double[nUsed * initNum];
            // V is an nUsed × initNum design matrix stored row-major, with row i starting at V[i *
            // n]. L holds one observation per point, and qvv is an nUsed × nUsed buffer handed to
            // LeastSquares.
            double[] L = new double[nUsed];
            double[] qvv = new double[nUsed * nUsed];

            int m = nUsed;
            int n = initNum;
            int returnFlag = 0;

            double meanX = 0;
            double meanY = 0;

            for (int i = 0; i < nUsed; i++)
            {
                meanX += pXYZArray[i].X;
                meanY += pXYZArray[i].Y;
            }

            meanX /= nUsed;
            meanY /= nUsed;

            // 计算模型参数
            // Calculation model parameters
            switch (Model)
            {
                case HFixEnum.Constant:
                    for (int i = 0; i < nUsed; i++)
                    {
                        V[i * n] = 1;

                        // processingmode 0 gives the constant-model observation Z − H, and any
                        // other value gives H − Z. The other two models always use Z − H.
                        if (processingmode == 0)
                        {
                            L[i] = pXYZArray[i].Z - pXYZArray[i].H;
                        }
                        else
                        {
                            L[i] = pXYZArray[i].H - pXYZArray[i].Z;
                        }
                    }

                    // A nonzero result means the solve succeeded, and the coefficients are read
                    // from the start of L in design-column order. On zero, par is not written.
                    returnFlag = LeastSquares(V, m, n, L, qvv);
                    if (returnFlag != 0)
                    {
                        par.A = L[0];
                    }

                    break;
                case HFixEnum.Pane:
                    for (int i = 0; i < nUsed; i++)
                    {
                        V[i * n] = 1;
                        // Each point adds the row 1, X, Y. Three unknowns need at least three
                        // points that do not all lie on one line.
                        V[i * n + 1] = pXYZArray[i].X;
                        V[i * n + 2] = pXYZArray[i].Y;
                        L[i] = pXYZArray[i].Z - pXYZArray[i].H;
                    }

                    returnFlag = LeastSquares(V, m, n, L, qvv);
                    if (returnFlag != 0)
                    {
                        par.A = L[0];
                        par.B = L[1];
                        par.C = L[2];
                    }

                    break;
                case HFixEnum.Curve:
                    for (int i = 0; i < nUsed; i++)
                    {
                        // The columns are 1, X, Y, X², Y² and XY in that order, so par.F is the
                        // cross-term coefficient. A point with X = 2 and Y = 3 gives the row 1, 2,
                        // 3, 4, 9, 6.
                        V[i * n] = 1;
                        V[i * n + 1] = pXYZArray[i].X;
                        V[i * n + 2] = pXYZArray[i].Y;
                        V[i * n + 3] = Math.Pow(pXYZArray[i].X, 2);
                        V[i * n + 4] = Math.Pow(pXYZArray[i].Y, 2);
                        V[i * n + 5] = pXYZArray[i].X * pXYZArray[i].Y;
                        L[i] = pXYZArray[i].Z - pXYZArray[i].H;
                    }

                    returnFlag = LeastSquares(V, m, n, L, qvv);
                    if (returnFlag != 0)
                    {
                        par.A = L[0];
                        par.B = L[1];
                        par.C = L[2];
                        par.D = L[3];
                        par.E = L[4];
                        par.F = L[5];
                    }
                    break;
            }

            // 检查参数有效性
            // Check parameter validity
            if (Double.IsNaN(par.A) || Double.IsNaN(par.B) || Double.IsNaN(par.C) || Double.IsNaN(par.D) || Double.IsNaN(par.E) || Double.IsNaN(par.F))
            {
                // All six fields are checked for every model, so for the constant and plane models
                // the unused fields come from the incoming par. Any NaN resets par and reports
                // false.
                par = new ZHDHFixPar();
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Fits a plane of H − Z to coordinates centred on their means and returns the means as the
        /// origin N0, E0 that the slopes refer to.
        /// </summary>
        private static bool GetTGOHFixPar(QUADATIACalusH[] points, int count, ref ZHDTGOHFixPar par)
        {
            if (count > points.Length || count < 1)
            {
                return false;
            }

            // Three unknowns per point: 1, X − meanX and Y − meanY, stored row-major.
            int cols = 3;
            double[] V = new double[count * cols];
            double[] LL = new double[count];
            double[] qvv = new double[count * count];

            int rows = count;

            double B = 0;
            double L = 0;
            int i = 0;
            int flag = 0;

            for (i = 0; i < count; i++)
            {
                B += points[i].X;
                L += points[i].Y;
            }

            B /= count;
            L /= count;

            for (i = 0; i < count; i++)
            {
                V[i * cols] = 1;
                V[i * cols + 1] = points[i].X - B;
                V[i * cols + 2] = points[i].Y - L;
                // The observation is H − Z, the reverse sign of the Pane model in GetHFixPar.
                LL[i] = points[i].H - points[i].Z;
            }

            flag = LeastSquares(V, rows, cols, LL, qvv);
            if (flag != 0)
            {
                par.H0 = LL[0];
                // The slopes are scaled by 10^6, so a solved slope of 0.0000025 is stored as 2.5.
                par.Kb = LL[1] * 1e6;
                par.Kl = LL[2] * 1e6;
                par.N0 = B;
                par.E0 = L;
            }

            // Returns true only for a nonzero LeastSquares result, and par is written only in that
            // case.
            return flag != 0;
        }
        /// <summary>
        /// Fits the same centred plane about an origin rounded to whole arc-minutes. It stores the
        /// coefficients negated, so H0, Kb and Kl describe Z − H.
        /// </summary>
        private static bool GetFreeHFixPar(QUADATIACalusH[] points, int count, ref QUADATIAFreeHFixPar par)
        {
            double B = 0;
            double L = 0;
            int i = 0;
            while (i < count)
            {
                B += points[i].X;
                L += points[i].Y;
                i += 1;
            }

            // 弧度转角分后取整，再转回弧度
            par.B0 = (int)(B * 3437.7467707849396 / count + 0.5) * Math.PI / 10800.0;
            par.L0 = (int)(L * 3437.7467707849396 / count + 0.5) * Math.PI / 10800.0;

            int n = 3;
            double[] V = new double[count * n];
            double[] LL = new double[count];
            double[] qvv = new double[count * count];

            for (i = 0; i < count; i++)
            {
                V[i * n] = 1;
                // Coordinates are centred on the rounded origin B0, L0, not on the exact mean.
                V[i * n + 1] = points[i].X - par.B0;
                V[i * n + 2] = points[i].Y - par.L0;
                LL[i] = points[i].H - points[i].Z;
            }

            int flag = LeastSquares(V, count, n, LL, qvv);
            if (flag != 0)
            {
                // A fitted H − Z offset of 1.2 is stored as H0 = −1.2.
                par.H0 = -LL[0];
                par.Kb = -LL[1];
                par.Kl = -LL[2];
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 根据对应4参数联立计算变换四参数 | Calculate transformation four parameters according to the corresponding 4 parameters
        /// </summary>
        /// <param name="pFourArray"></param>
        /// <param name="nNum"></param>
        /// <param name="fPar"></param>
        /// <returns></returns>
        public static bool GetFourPar(QUADATIACalusFour[] pFourArray, int nNum, ref QUADATIAFourPar fPar)
        {
            // Fewer than two pairs cannot fix rotation and scale, so the method fails here and
            // leaves fPar unchanged.
            if (nNum < 2)
            {
                return false;
            }

            // Holds each pair shifted by the mean of its own set, so both centroids sit at the
            // origin and rotation and scale can be found without the shift.
            QUADATIACalusFour[] pNewFourArray = new QUADATIACalusFour[nNum];

            double SX;
            double SY;
            double DX;
            double DY;

            int i;
            double eleSinCos;
            double employCoordinateChange;

            double blockA4;
            double blockB4;
            double blockC4;
            double blockD4;

            // matrix
            int nr; // rows
            int nc; // columns

            SX = 0;
            SY = 0;
            DX = 0;
            DY = 0;

            for (i = 0; i < nNum; i++)
            {
                SX += pFourArray[i].SX;
                SY += pFourArray[i].SY;
                DX += pFourArray[i].DX;
                DY += pFourArray[i].DY;
            }

            SX = SX / nNum;
            SY = SY / nNum;
            DX = DX / nNum;
            DY = DY / nNum;

            for (i = 0; i < nNum; i++)
            {
                pNewFourArray[i].SX = pFourArray[i].SX - SX;
                pNewFourArray[i].SY = pFourArray[i].SY - SY;
                pNewFourArray[i].DX = pFourArray[i].DX - DX;
                pNewFourArray[i].DY = pFourArray[i].DY - DY;
            }

            blockD4 = 0;
            blockC4 = 0;
            blockB4 = 0;
            blockA4 = 0;
            double X3X3 = 0;
            double Y3Y3 = 0;
            double X3X;
            double Y3Y;
            double XX;

            // Over the centred pairs, blockD4 − blockC4 is the sum of the cross products sx·dy −
            // sy·dx, and blockB4 + blockA4 is the sum of the dot products sx·dx + sy·dy. X3X3 +
            // Y3Y3 is the spread of the source points.
            for (i = 0; i < nNum; i++)
            {
                blockD4 += pNewFourArray[i].DY * pNewFourArray[i].SX;
                blockC4 += pNewFourArray[i].SY * pNewFourArray[i].DX;
                blockB4 += pNewFourArray[i].SX * pNewFourArray[i].DX;
                blockA4 += pNewFourArray[i].SY * pNewFourArray[i].DY;
                X3X3 += pNewFourArray[i].SX * pNewFourArray[i].SX;
                Y3Y3 += pNewFourArray[i].SY * pNewFourArray[i].SY;
            }

            X3X = blockD4 - blockC4;
            Y3Y = blockB4 + blockA4;
            XX = X3X3 + Y3Y3;
            // If the dot sum or the source spread is exactly zero, the method returns true and
            // leaves fPar as the caller passed it.
            if (Y3Y == 0 || XX == 0)
            {
                eleSinCos = 0;
                employCoordinateChange = 0;
                return true;
            }

            // Example: centred source points (1, 0) and (−1, 0) mapped to (1, 1) and (−1, −1) give
            // cross 2, dot 2 and spread 2. That makes T = atan2(2, 2) = π/4 and K = √8 / 2 ≈
            // 1.414.
            eleSinCos = Math.Atan2(X3X, Y3Y);
            employCoordinateChange = (Math.Sqrt(X3X * X3X + Y3Y * Y3Y) / XX);

            // 列方程组
            // Column equations
            double[] V;
            double[] L;
            double[] qvv;

            // Two equations per point with two shift unknowns; each point adds the rows [1, 0] and
            // [0, 1], so V is (2·nNum) × 2.
            nr = nNum * 2;
            nc = 2;

            V = new double[nNum * 2 * 2];
            L = new double[nNum * 2];
            qvv = new double[nNum * 2 * nNum * 2];

            for (i = 0; i < nNum; i++)
            {
                V[i * 4] = 1;
                V[i * 4 + 1] = 0;
                V[i * 4 + 2] = 0;
                V[i * 4 + 3] = 1;
                // Each observation is the uncentred destination minus the rotated, scaled source:
                // K·(cos T·SX − sin T·SY) for X and K·(sin T·SX + cos T·SY) for Y. The solved L[0]
                // and L[1] are the shifts left after rotation and scaling.
                L[i * 2] = pFourArray[i].DX - pFourArray[i].SX * Math.Cos(eleSinCos) * employCoordinateChange + pFourArray[i].SY * Math.Sin(eleSinCos) * employCoordinateChange;
                L[i * 2 + 1] = pFourArray[i].DY - pFourArray[i].SY * Math.Cos(eleSinCos) * employCoordinateChange - pFourArray[i].SX * Math.Sin(eleSinCos) * employCoordinateChange;
            }

            int flag = LeastSquares(V, nr, nc, L, qvv);
            if (flag != 0)
            {
                // The results are written only for a nonzero solve. A NaN in any of the four then
                // resets fPar and reports false.
                fPar.DX = L[0];
                fPar.DY = L[1];
                fPar.T = eleSinCos;
                fPar.K = employCoordinateChange;
            }

            if (Double.IsNaN(fPar.DX) || Double.IsNaN(fPar.DY) || Double.IsNaN(fPar.T) || Double.IsNaN(fPar.K))
            {
                fPar = new QUADATIAFourPar();
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Computes the same rotation T and scale K as GetFourPar, but stores the shift as
        /// destination centroid minus source centroid, together with the source centroid X0, Y0.
        /// </summary>
        private static bool GetTGOFourPar(QUADATIACalusFour[] points, int count, ref ZHDTGOFourPar par)
        {
            int n = count;
            if (n < 2)
            {
                return false;
            }

            QUADATIACalusFour[] centered = new QUADATIACalusFour[count];
            double SX;
            double SY;
            double DX;
            double DY;
            double meanSX;
            double meanSY;
            double meanDX;
            double meanDY;

            int i;
            double t;
            double c;
            double blockD4;
            double blockC4;
            double blockB4;
            double blockA4;
            double X3X3;
            double Y3Y3;
            double X3X;
            double Y3Y;
            double XX;

            double[] V;
            double[] L;
            double[] qvv;
            int flag;

            SX = 0;
            SY = 0;
            DX = 0;
            DY = 0;
            for (i = 0; i < n; i++)
            {
                SX += points[i].SX;
                SY += points[i].SY;
                DX += points[i].DX;
                DY += points[i].DY;
            }

            SX /= n;
            SY /= n;
            DX = DX / n;
            DY = DY / n;
            meanSX = SX;//X0, Y0
            meanSY = SY;
            // A source mean of (100, 200) and a destination mean of (103, 198) give the shift 3,
            // −2.
            meanDX = DX - SX;
            meanDY = DY - SY;

            for (i = 0; i < n; i++)
            {
                centered[i].SX = points[i].SX - SX;
                centered[i].SY = points[i].SY - SY;
                centered[i].DX = points[i].DX - DX;
                centered[i].DY = points[i].DY - DY;
            }

            blockD4 = 0;
            blockC4 = 0;
            blockB4 = 0;
            blockA4 = 0;
            X3X3 = 0.0;
            Y3Y3 = 0.0;
            for (i = 0; i < n; i++)
            {
                blockD4 += centered[i].DY * centered[i].SX;
                blockC4 += centered[i].SY * centered[i].DX;
                blockB4 += centered[i].SX * centered[i].DX;
                blockA4 += centered[i].SY * centered[i].DY;
                X3X3 += centered[i].SX * centered[i].SX;
                Y3Y3 += centered[i].SY * centered[i].SY;
            }

            X3X = blockD4 - blockC4;
            Y3Y = blockB4 + blockA4;
            XX = X3X3 + Y3Y3;

            // The same zero guard as in GetFourPar: par is left as passed in and true is returned.
            if (Y3Y == 0 || XX == 0)
            {
                t = 0;
                c = 0;
                return true;
            }

            t = Math.Atan2(X3X, Y3Y);
            c = (Math.Sqrt(X3X * X3X + Y3Y * Y3Y) / XX);

            V = new double[n * 2 * 2];
            L = new double[n * 2];
            qvv = new double[n * 2 * n * 2];
            for (i = 0; i < n; i++)
            {
                V[i * 4] = 1;
                V[i * 4 + 1] = 0;
                V[i * 4 + 2] = 0;
                V[i * 4 + 3] = 1;
                L[i * 2] = points[i].DX - points[i].SX * Math.Cos(t) * c + points[i].SY * Math.Sin(t) * c;
                L[i * 2 + 1] = points[i].DY - points[i].SY * Math.Cos(t) * c - points[i].SX * Math.Sin(t) * c;
            }

            // par is written only for a nonzero LeastSquares result, but the method returns true
            // in either case.
            flag = LeastSquares(V, n * 2, 2, L, qvv);
            if (flag != 0)
            {
                par.DX = meanDX;
                par.DY = meanDY;
                par.T = t;
                par.K = c;
                par.X0 = meanSX;
                par.Y0 = meanSY;
            }

            return true;
        }
        /// <summary>
        /// Closed-form variant with no least-squares step. It stores the destination centroid as
        /// DX, DY, the negated source centroid as X0, Y0, and the rotation and scale from the
        /// centred sums.
        /// </summary>
        private static bool GetFreeFourPar(QUADATIACalusFour[] points, int count, ref QUADATIAFreeFourPar par)
        {
            int n = count;
            if (n < 2)
            {
                return false;
            }

            QUADATIACalusFour[] centered = new QUADATIACalusFour[count];
            double SX;
            double SY;
            double DX;
            double DY;

            int i;
            double t;
            double c;
            double blockD4;
            double blockC4;
            double blockB4;
            double blockA4;
            double X3X3;
            double Y3Y3;
            double X3X;
            double Y3Y;
            double XX;

            SX = 0;
            SY = 0;
            DX = 0;
            DY = 0;
            for (i = 0; i < n; i++)
            {
                SX += points[i].SX;
                SY += points[i].SY;
                DX += points[i].DX;
                DY += points[i].DY;
            }

            SX /= n;
            SY /= n;
            DX = DX / n;
            DY = DY / n;
            // These four fields are written before the zero guard below, so they are set even when
            // T and K are not.
            par.DX = DX;
            par.DY = DY;
            par.X0 = -SX;
            par.Y0 = -SY;

            for (i = 0; i < n; i++)
            {
                centered[i].SX = points[i].SX - SX;
                centered[i].SY = points[i].SY - SY;
                centered[i].DX = points[i].DX - DX;
                centered[i].DY = points[i].DY - DY;
            }

            blockD4 = 0;
            blockC4 = 0;
            blockB4 = 0;
            blockA4 = 0;
            X3X3 = 0.0;
            Y3Y3 = 0.0;
            for (i = 0; i < n; i++)
            {
                blockD4 += centered[i].DY * centered[i].SX;
                blockC4 += centered[i].SY * centered[i].DX;
                blockB4 += centered[i].SX * centered[i].DX;
                blockA4 += centered[i].SY * centered[i].DY;
                X3X3 += centered[i].SX * centered[i].SX;
                Y3Y3 += centered[i].SY * centered[i].SY;
            }

            X3X = blockD4 - blockC4;
            Y3Y = blockB4 + blockA4;
            XX = X3X3 + Y3Y3;

            if (Y3Y == 0 || XX == 0)
            {
                t = 0;
                c = 0;
                return true;
            }

            // The same formulas as in GetFourPar; cross 2 and dot 2 over spread 2 give T = π/4 and
            // K ≈ 1.414.
            t = Math.Atan2(X3X, Y3Y);
            c = (Math.Sqrt(X3X * X3X + Y3Y * Y3Y) / XX);

            par.T = t;
            par.K = c;

            return true;
        }

        /// <summary>
        /// 计算转换七参数 | Calculated conversion seven parameters
        /// </summary>
        /// <param name="pSevenArray"></param>
        /// <param name="nConvert"></param>
        /// <param name="nModel"></param>
        /// <param name="par"></param>
        /// <param name="sa"></param>
        /// <param name="sf"></param>
        /// <param name="da"></param>
        /// <param name="df"></param>
        /// <param name="sevenPar"></param>
        /// <returns></returns>
        public static bool GetSevenPar(QUADATIACalusSeven[] pSevenArray, ConvertEnum nConvert, ProjectionEnum nModel, QUADATIAProjPars par, double sa, double sf, double da, double df, ref QUADATIASevenPar sevenPar)
        {
            // nNum1 is the number of control points, and every element of pSevenArray is used.
            int nNum1 = pSevenArray.GetLength(0);

            // nReturn stays false for ConvertEnum.None and for any value without a case, but the
            // final NaN check still runs on the incoming sevenPar.
            bool nReturn = false;

            switch (nConvert)
            {
                // 无转换
                // No conversion
                case ConvertEnum.None:
                    break;

                // 不同椭球之间进行转换
                // Convert between different ellipsoids
                case ConvertEnum.Bursa:
                    // For each point, B, L and H go through BtoX on the ellipsoid given by sa and
                    // sf to form the old Cartesian set. x, y and h go with nModel and par into
                    // xtoB, whose first two outputs then go with h into BtoX on da and df to form
                    // the new set.
                    ZHDPT[] pointsNew = new ZHDPT[nNum1];
                    ZHDPT[] pointsOld = new ZHDPT[nNum1];
                    for (int i = 0; i < nNum1; i++)
                    {
                        double XX = 0;
                        double YY = 0;
                        double ZZ = 0;
                        double XNew = 0;
                        double YNew = 0;
                        double ZNew = 0;
                        BtoX(sa, sf, pSevenArray[i].B, pSevenArray[i].L, pSevenArray[i].H, ref XX, ref YY, ref ZZ);
                        pointsOld[i].X = XX;
                        pointsOld[i].Y = YY;
                        pointsOld[i].Z = ZZ;

                        double tempH = 0;
                        // XX and YY are reused here: the source values were copied above, and xtoB
                        // overwrites XX and YY with the inputs for the second BtoX.
                        xtoB(nModel, da, df, par, pSevenArray[i].x, pSevenArray[i].y, pSevenArray[i].h, ref XX, ref YY, ref tempH, true, true);
                        BtoX(da, df, XX, YY, pSevenArray[i].h, ref XNew, ref YNew, ref ZNew);
                        pointsNew[i].X = XNew;
                        pointsNew[i].Y = YNew;
                        pointsNew[i].Z = ZNew;
                    }

                    // 空间相似变换 | Space similarity transformation
                    if (helmertformula == 1)
                    {
                        // helmertformula 1 builds the bursa class from the old and new sets. Any
                        // other value solves with GetSevenParazis, whose result becomes the return
                        // value.
                        sevenPar = new QUADATIASevenPar();
                        bursa bursa = new bursa(pointsOld, pointsNew);
                        sevenPar = bursa.GetSevenPars();
                        nReturn = true;
                    }
                    else
                    {
                        nReturn = GetSevenParazis(nNum1, pointsOld, pointsNew, ref sevenPar);
                    }

                    break;

                // 椭球变换七参数的计算
                // Calculation of ellipsoid transformation seven parameters
                case ConvertEnum.Onetouch:
                    // Onetouch passes the raw point records and both ellipsoids straight to
                    // GetSevenPar2.
                    nReturn = GetSevenPar2(pSevenArray, nNum1, nModel, sa, sf, da, df, par, ref sevenPar);
                    break;

                // 通过高程异常值转换七参数
                // Seven parameters converted by elevation anomaly
                case ConvertEnum.Modensky:
                    pointsNew = new ZHDPT[nNum1];
                    pointsOld = new ZHDPT[nNum1];
                    for (int i = 0; i < nNum1; i++)
                    {
                        double XX = 0;
                        double YY = 0;
                        double ZZ = 0;
                        double XNew = 0;
                        double YNew = 0;
                        double ZNew = 0;
                        BtoX(sa, sf, pSevenArray[i].B, pSevenArray[i].L, pSevenArray[i].H, ref XX, ref YY, ref ZZ);

                        pointsOld[i].X = XX;
                        pointsOld[i].Y = YY;
                        pointsOld[i].Z = ZZ;

                        // Unlike the Bursa case, the third xtoB output is written into
                        // pSevenArray[i].dDH, so the caller's array is updated for each point.
                        xtoB(nModel, da, df, par, pSevenArray[i].x, pSevenArray[i].y, pSevenArray[i].h, ref XX, ref YY, ref pSevenArray[i].dDH, true, true);
                        BtoX(da, df, XX, YY, pSevenArray[i].h, ref XNew, ref YNew, ref ZNew);

                        pointsNew[i].X = XNew;
                        pointsNew[i].Y = YNew;
                        pointsNew[i].Z = ZNew;
                    }

                    // Solves with GetSevenparRule on Cartesian sets built the same way as in the
                    // Bursa case.
                    nReturn = GetSevenparRule(nNum1, pointsOld, pointsNew, ref sevenPar);
                    break;
            }

            // A NaN in any of the seven outputs resets sevenPar to its default and forces false,
            // whichever case ran.
            if (Double.IsNaN(sevenPar.DX) || Double.IsNaN(sevenPar.DY) || Double.IsNaN(sevenPar.DZ) || Double.IsNaN(sevenPar.WX) || Double.IsNaN(sevenPar.WY) || Double.IsNaN(sevenPar.WZ) || Double.IsNaN(sevenPar.K))
            {
                nReturn = false;
                sevenPar = new QUADATIASevenPar();
            }

            return nReturn;
        }
    }
}
