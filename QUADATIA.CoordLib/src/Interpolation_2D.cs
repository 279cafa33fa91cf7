/*
 * Interpolates an east and a north value at one point from a binary grid in which each node holds
 * two doubles. doInterpolation opens the file, and loadArrays reads the six-double header and
 * fills the monomials ff and the 16 neighbour record numbers nc. The loop reads both values of
 * each neighbour into separate arrays, and each array goes through BSplineInterpolation to give
 * shift_value_E and shift_value_N. Values are used as stored, with no offset table. A 999 in
 * either component of any neighbour fails the call, and the getters have meaning only after
 * doInterpolation returns 0.
 */
using System;
using System.IO;

//高级插值

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 二维插值类
    /// </summary>
    /// <remarks>
    /// 接受三个参数，东向（经度）坐标，北向（纬度）坐标，文件路径。
    /// </remarks>
    public class Interpolation_2D
    {
        private string cfileName;
        private double shift_value_E;
        private double shift_value_N;
        private double cNorth;
        private double cEast;
        private double cHGeoid;
        /// <summary>
        /// Uses the same header layout and neighbourhood as Interpolation_1D.loadArrays. Returns -1
        /// on an IOException while reading the header, or when the point is within one step of an
        /// edge.
        /// </summary>
        protected int loadArrays(BinaryReader fs)
        {
            double xxs, yys;
            long nx, ny, nz;
            double geoidBegin, geoidEnd;
            double hStepDef, latEnd, vStepDef, dCols;

            try
            {
                fs.BaseStream.Seek(0, SeekOrigin.Begin);
                geoidBegin = fs.ReadDouble();
                geoidEnd = fs.ReadDouble();
                hStepDef = fs.ReadDouble();
                latEnd = fs.ReadDouble();
                vStepDef = fs.ReadDouble();
                dCols = fs.ReadDouble();
            }
            catch (IOException e)
            {
                return -1;
            }
            // cEast is moved into 0–360 in place, so the stored field changes after the first
            // call.
            if (cEast < 0.0)
            {
                cEast += 3.600E+02;
            }
            else if (cEast > 3.600E+02)
            {
                cEast -= 3.600E+02;
            }

            // Here ny is rounded rather than given a 0.01 guard, and a negative start longitude is not shifted by 360.
            ny = (long)Math.Round((geoidEnd - geoidBegin) / vStepDef + 1);
            // Keeps the point more than one step from every edge, so rows nz-1 to nz+2 and columns
            // nx-1 to nx+2 all exist.
            if ((cEast <= geoidBegin + vStepDef) || (cEast >= geoidEnd - vStepDef) || (cNorth <= hStepDef + dCols) || (cNorth >= latEnd - dCols))
                return -1;

            // Zero-based column and row of the cell's lower-left node; xxs and yys become the
            // 0-to-1 fractions across the cell.
            nx = Math.Abs((long)((cEast - geoidBegin) / vStepDef));
            nz = Math.Abs((long)((cNorth - hStepDef) / dCols));
            xxs = geoidBegin + nx * vStepDef;
            yys = hStepDef + nz * dCols;
            xxs = (cEast - xxs) / vStepDef;
            yys = (cNorth - yys) / dCols;
            // Monomial slots match the coefficient order written by BSplineInterpolation.
            ff[1] = 1.0;
            ff[2] = xxs;
            ff[3] = xxs * xxs;
            ff[4] = xxs * xxs * xxs;
            ff[5] = yys;
            ff[6] = xxs * yys;
            ff[7] = xxs * xxs * yys;
            ff[8] = xxs * xxs * xxs * yys;
            ff[9] = yys * yys;
            ff[10] = xxs * yys * yys;
            ff[11] = xxs * xxs * yys * yys;
            ff[12] = xxs * xxs * xxs * yys * yys;
            ff[13] = yys * yys * yys;
            ff[14] = xxs * yys * yys * yys;
            ff[15] = xxs * xxs * yys * yys * yys;
            ff[16] = xxs * xxs * xxs * yys * yys * yys;
            // One-based node numbers; each entry is computed on its own, so the order of these
            // assignments does not matter.
            nc[6] = nz * ny + nx + 1;
            nc[1] = (nz - 1) * ny + nx;
            nc[2] = (nz - 1) * ny + nx + 1;
            nc[3] = (nz - 1) * ny + nx + 2;
            nc[4] = (nz - 1) * ny + nx + 3;
            nc[5] = nz * ny + nx;
            nc[7] = nz * ny + nx + 2;
            nc[8] = nz * ny + nx + 3;
            nc[9] = (nz + 1) * ny + nx;
            nc[10] = (nz + 1) * ny + nx + 1;
            nc[11] = (nz + 1) * ny + nx + 2;
            nc[12] = (nz + 1) * ny + nx + 3;
            nc[13] = (nz + 2) * ny + nx;
            nc[14] = (nz + 2) * ny + nx + 1;
            nc[15] = (nz + 2) * ny + nx + 2;
            nc[16] = (nz + 2) * ny + nx + 3;
            return 0;
        }

        //双线性插值用数组
        protected long[] nc = new long[17];
        // 双线性插值坐标
        protected double[] ff = new double[17];

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <remarks>
        /// 接受三个参数，东向（经度）坐标，北向（纬度）坐标，文件路径。
        /// </remarks>
        public Interpolation_2D(double cEast, double cNorth, string cfileName)
        {
            // Arguments come east first, then north, the reverse of the Interpolation_1D
            // constructor, which takes latitude first.
            this.cNorth = cNorth;
            this.cEast = cEast;
            this.cfileName = cfileName;
        }


        /// <summary>
        /// 获取双三次B样条插值后的东西坐标偏差值
        /// </summary>
        /// <returns>
        /// 东西坐标偏差值shift_value_E。
        /// </returns>
        // 双三次B样条插值结果有效时有效
        public double getShift_value_E()
        {
            return shift_value_E;
        }
        /// <summary>
        /// 获取双三次B样条插值后的南北坐标偏差值
        /// </summary>
        /// <returns>
        /// 南北坐标偏差值shift_value_N。
        /// </returns>
        public double getShift_value_N()
        {
            return shift_value_N;
        }
        /// <summary>
        /// 双三次B样条插值
        /// </summary>
        /// <returns>
        /// 成功返回0，失败则返回-1。
        /// </returns>
        public int doInterpolation()
        {
            // A missing or unreadable file returns -1, because the stream is opened inside the
            // try block.
            int returnvalue = 0;
            double[] a = new double[17];
            double[] b = new double[17];
            double v = 0;
            int bd = 0;
            BinaryReader f = null;
            try
            {
                FileStream _bsInt_fileStream = new FileStream(cfileName, FileMode.Open, FileAccess.Read);
                f = new BinaryReader(_bsInt_fileStream);
                returnvalue = loadArrays(f);
                if (returnvalue == 0)
                {
                    for (int i = 1; i <= 16; i++)
                    {
                        // Node n takes 16 bytes after the 48-byte header, east value first.
                        // Example: node 1 has its east value at byte 48 and its north value at
                        // byte 56.
                        f.BaseStream.Seek(nc[i] * 16 - 16 + 48, SeekOrigin.Begin);
                        v = f.ReadDouble();
                        // The cast truncates, so any stored value from 999 up to but not including
                        // 1000 counts as missing; Interpolation_1D rounds instead.
                        if ((int)v == 999)
                            bd = -1;
                        a[i] = v;

                        f.BaseStream.Seek(nc[i] * 16 - 8 + 48, SeekOrigin.Begin);
                        v = f.ReadDouble();
                        if ((int)v == 999)
                            bd = -1;
                        b[i] = v;
                    }
                    if (bd != 0)
                    {
                        f.Close();
                        return -1;
                    }
                    // Separate arrays are needed because doBSInterpolation overwrites its input.
                    // ff is only read and shift_value is reset on each call, so one instance
                    // serves both components.
                    BSplineInterpolation bspli = new BSplineInterpolation();
                    bspli.doBSInterpolation(ff, a);
                    shift_value_E = bspli.getShift_value();

                    bspli.doBSInterpolation(ff, b);
                    shift_value_N = bspli.getShift_value();
                }
                else
                {
                    f.Close();
                    return -1;
                }
            }
            catch (IOException e)
            {
                // A missing file, a read past the end and other I/O failures end here; other
                // exception types reach the caller after the finally block closes the reader.
                return -1;
            }
            catch (UnauthorizedAccessException)
            {
                return -1;
            }
            finally
            {
                if (f != null)
                    f.Close();
            }
            return 0;
        }

        #region Funs
        /// <summary>
        /// 线性内插
        /// </summary>
        /// <param name="ff">插值坐标</param>
        /// <param name="az">格网值</param>
        private double fliner(double[] ff, double[] az)//线性内插
        {
            // Returns the value of the corner nearest the point by its x and y fractions; exactly
            // 0.5 picks the lower side.
            double xb = ff[2];
            double yb = ff[5];
            double shift_value;
            if (xb > 0.5)
                if (yb > 0.5)
                    shift_value = az[11];
                else
                    shift_value = az[7];
            else
                if (yb > 0.5)
                    shift_value = az[10];
                else
                    shift_value = az[6];

            return shift_value;
        }
        /// <summary>
        /// 双线性内插
        /// </summary>
        /// <param name="ff">插值坐标</param>
        /// <param name="az">格网值</param>
        private double duinlinefun(double[] ff, double[] az)//双线性内插
        {
            double xb = ff[2];
            double yb = ff[5];

            double fv = az[6];
            double fw = az[7];
            double fv1 = az[10];
            double fw1 = az[11];
            // Bilinear blend of the cell's four corners: fractions 0,0 return az[6] and fractions
            // 1,1 return az[11].
            double shift_value = fv + (fw - fv) * xb + (fv1 - fv) * yb + (fv - fw - fv1 + fw1) * xb * yb;

            return shift_value;
        }
        #endregion

    }

}
