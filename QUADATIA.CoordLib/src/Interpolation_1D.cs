/*
 * Interpolates one value at a latitude and longitude from a binary grid file. doInterpolation uses
 * the reader in memfs if one is set, and otherwise opens cfileName. It builds a 100-entry offset
 * table from the file's last 16 bytes, then calls loadArrays to read the header and fill ff and
 * nc. It reads the 16 grid values named by nc, removes the offsets, and passes them with ff to
 * BSplineInterpolation, whose result getShift_value1 returns. The result has meaning only after
 * doInterpolation returns 0; a failed call leaves the previous value in place.
 */
using System;
using System.IO;

// 提供基于双精度格网数据文件的插值计算功能
// 本类提供任意一对经纬度（单位：°）坐标的插值计算
// 数据格式：文件头含6个双精度数（48字节），格网数据从48字节开始，每格8字节
//           当格网数据缺失时，以999存放
//           文件末尾的两个数据（各8字节）是种子和标志，用于恢复格网数据

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 一维插值算法
    /// </summary>
    /// <remarks>
    /// 实现双精度格网数据文件的插值计算功能，可提供X，Y值的插值。
    /// </remarks>
    public class Interpolation_1D
    {
        /// <summary>
        /// Query latitude and longitude in degrees; loadArrays rewrites cla in place when it moves
        /// it into the grid's 0–360 range, so the field changes after the first call.
        /// </summary>
        private double cphi,
            cla;
        private string cfileName;//路径文件名
        private double shift_value1;
        /// <summary>
        /// When set before doInterpolation, this reader is used instead of opening cfileName, and
        /// the finally block closes it just like a reader opened from the file.
        /// </summary>
        public BinaryReader memfs = null;
        /// <summary>
        /// Offsets subtracted from stored values, picked by the value's zero-based record index
        /// modulo 100.
        /// </summary>
        private double[] db = new double[100];
        //双线性插值用数组
        protected long[] nc = new long[17];
        // 双线性插值坐标
        protected double[] ff = new double[17];
        /// <summary>
        /// 构造函数1
        /// </summary>
        /// <remarks>
        /// 在此构造函数中初始化cphi，cla，cfileName数值。
        /// </remarks>
        /// <param name="cla">要插值点的经度坐标（以度为单位）</param>
        /// <param name="cphi">要插值点的纬度坐标（以度为单位）</param>
        /// <param name="cfileName">文件路径</param>
        public Interpolation_1D(double cphi, double cla, string cfileName)
        {
            this.cphi = cphi;
            this.cla = cla;
            this.cfileName = cfileName;
        }


        /// <summary>
        /// 插值结果
        /// </summary>
        /// <returns>
        /// 插值点的距离偏差值。
        /// </returns>
        public double getShift_value1()
        {
            return shift_value1;
        }


        /// <summary>
        /// Reads six header doubles, used as start longitude, end longitude, start latitude, end
        /// latitude, longitude step and latitude step. Returns -1 if they cannot be read or if the
        /// point lies within one step of an edge.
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
            catch
            {
                return -1;
            }
            //0-360转换
            if (cla < 0.0)
                cla += 3.600E+02;
            else
                if (cla > 3.600E+02)
                    cla -= 3.600E+02;

            // A grid that starts west of 0 is moved into 0–360 together with the point. Example:
            // grid -10 to 30 becomes 350 to 390; point 20 is below 350 and is moved to 380, and
            // point -5 was already made 355 above.
            if (geoidBegin < 0.0)
            {
                geoidBegin += 3.600E+02;
                geoidEnd += 3.600E+02;
                if (cla < geoidBegin)
                    cla += 3.600E+02;
            }

            // Values per grid row; the added 0.01 keeps a quotient such as 140.9999 from
            // truncating one short. Example: 70 to 140 in 0.5 steps gives 141.
            ny = (long)((geoidEnd - geoidBegin) / vStepDef + 1 + 0.01);
            // The point must be more than one step inside each edge, so that the row and column
            // before its cell and the two after it exist.
            if ((cla <= geoidBegin + vStepDef) || (cla >= geoidEnd - vStepDef) || (cphi <= hStepDef + dCols) || (cphi >= latEnd - dCols))
                return -1;
            // Zero-based column and row of the node at the cell's lower-left corner; xxs and yys
            // then become the point's 0-to-1 fractions across that cell.
            nx = Math.Abs((long)((cla - geoidBegin) / vStepDef));
            nz = Math.Abs((long)((cphi - hStepDef) / dCols));
            xxs = geoidBegin + nx * vStepDef;
            yys = hStepDef + nz * dCols;
            xxs = (cla - xxs) / vStepDef;
            yys = (cphi - yys) / dCols;
            // Monomials x^i·y^j, in the same slot order as the coefficients BSplineInterpolation
            // writes.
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
            // One-based record numbers of the 4x4 nodes, rows nz-1 to nz+2 and columns nx-1 to
            // nx+2; nc[6] = nz*ny+nx+1 is the lower-left corner node itself.
            nc[1] = (nz - 1) * ny + nx;
            nc[2] = (nz - 1) * ny + nx + 1;
            nc[3] = (nz - 1) * ny + nx + 2;
            nc[4] = (nz - 1) * ny + nx + 3;
            nc[5] = nz * ny + nx;
            nc[6] = nz * ny + nx + 1;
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
        /// <summary>
        /// bsplinters算法插值
        /// </summary>
        /// <remarks>
        /// 执行内插操作
        /// </remarks>
        /// <returns>
        /// 成功返回0，失败则返回-1。
        /// </returns>
        // 执行内插操作
        public int doInterpolation()
        {
            int returnvalue = 0;
            double[] a = new double[17];
            double v = 0;
            int bd = 0;
            BinaryReader f;
            // 若数据已在内存中
            if (memfs != null)
            {
                f = memfs;
            }
            else
            {
                if (File.Exists(cfileName))
                {
                    // The stream is opened outside the try block, so an exception while opening it
                    // reaches the caller instead of producing -1.
                    FileStream _bsInt_fileStream = new FileStream(cfileName, FileMode.Open, FileAccess.Read);
                    f = new BinaryReader(_bsInt_fileStream);
                }
                else
                    return -1;
            }
            try
            {
                // rand.r receives the seed before the table is built. db is recreated on every
                // call, so offsets never carry over from an earlier call. If the flag is anything
                // but exactly 1, the table stays zero and stored values are used unchanged.
                f.BaseStream.Seek(f.BaseStream.Length - 16, SeekOrigin.Begin);
                double rand = f.ReadDouble();
                double flag = f.ReadDouble();
                global::QUADATIA.CoordLib.rand.r = rand;
                db = new double[100];
                if (flag == 1)
                {
                    for (int i = 0; i < 100; i++)
                        db[i] = global::QUADATIA.CoordLib.rand.NextInt(99999);
                }
                returnvalue = loadArrays(f);
                if (returnvalue == 0)
                {
                    for (int i = 1; i <= 16; i++)
                    {
                        // Value n lies at byte 48 + (n-1)*8, just after the 48-byte header.
                        f.BaseStream.Seek((nc[i] - 1) * 8 + 48, SeekOrigin.Begin);
                        v = f.ReadDouble() - db[(nc[i] - 1) % 100];
                        // The 999 test rounds to the nearest integer after the offset is removed;
                        // a single such node among the 16 fails the whole call.
                        if (Math.Round(v) == 999)
                            bd = -1;
                        a[i] = v;
                    }

                    if (bd != 0)
                    {
                        f.Close();
                        return -1;
                    }
                    BSplineInterpolation bspli = new BSplineInterpolation();
                    // This call overwrites a with the polynomial coefficients.
                    bspli.doBSInterpolation(ff, a);
                    shift_value1 = bspli.getShift_value();
                }
            }
            catch
            {
                // Any exception while seeking or reading, including one from loadArrays, ends in
                // -1.
                return -1;
            }
            finally
            {
                f.Close();
            }
            return returnvalue;
        }

        #region Funs
        /// <summary>
        /// 线性内插
        /// </summary>
        /// <param name="ff">插值坐标</param>
        /// <param name="az">格网值</param>
        private double fliner(double[] ff, double[] az)//线性内插
        {
            // Returns the value of the cell corner nearest the point, using the x and y fractions
            // in ff[2] and ff[5]; a fraction of exactly 0.5 picks the lower side.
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
            // Bilinear blend of the four cell corners. Example: corner values 0, 1, 0, 1 with an x
            // fraction of 0.25 give 0.25 for any y.
            double shift_value = fv + (fw - fv) * xb + (fv1 - fv) * yb + (fv - fw - fv1 + fw1) * xb * yb;

            return shift_value;
        }
        #endregion
    }
}
