/*
 * Holds parameter sets for two fitted coordinate transformations and interpolates correction
 * values from binary grid files. ParaPolyRegression and ParaPolyFit each store one coefficient set
 * per axis and can write it to or read it from a line-per-value text stream, copy it and compare
 * it. Encrypt and Decrypt add or subtract per-position offsets drawn from rand after seeding it
 * from a password. Interpolation_1D and Interpolation_2D read a 48-byte header of six doubles,
 * locate the 4x4 grid nodes around a point, and pass those node values with 16 cell-position
 * weights to BSplineInterpolation. Each interpolator returns 0 on success and -1 on any failure,
 * after which the stored shift values must not be read.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// Holds three coefficient sets, E, N and U, each with the four terms A00, A01, A10 and A11.
    /// </summary>
    public struct ParaPolyRegression
    {
        /// <summary>
        /// IsEncrypted and EncryptionPWD are copied by Clone only; DataTextOut, Encrypt, Decrypt
        /// and the equality operators all ignore them.
        /// </summary>
        public int IsEncrypted;
        public double EncryptionPWD;
        public ParaPolyRegressionOne E;
        public ParaPolyRegressionOne N;
        public ParaPolyRegressionOne U;

        /// <summary>
        /// Writes the 12 coefficients to sw when bStore is true, otherwise reads them back from rw;
        /// only the stream for the chosen direction is used. The two branches use the same order,
        /// so a stored block reads back into the same fields.
        /// </summary>
        public void DataTextOut(System.IO.StreamWriter sw, System.IO.StreamReader rw, bool bStore)
        {
            if (bStore)
            {
                // The order is N, E, U, not the declaration order E, N, U; readers of existing
                // files depend on it.
                sw.WriteLine(N.A00.ToString());
                sw.WriteLine(N.A01.ToString());
                sw.WriteLine(N.A10.ToString());
                sw.WriteLine(N.A11.ToString());
                sw.WriteLine(E.A00.ToString());
                sw.WriteLine(E.A01.ToString());
                sw.WriteLine(E.A10.ToString());
                sw.WriteLine(E.A11.ToString());
                sw.WriteLine(U.A00.ToString());
                sw.WriteLine(U.A01.ToString());
                sw.WriteLine(U.A10.ToString());
                sw.WriteLine(U.A11.ToString());
            }
            else
            {
                // Each line must hold one number that double.Parse accepts under the current
                // culture; a missing line or bad text throws and leaves the fields read so far
                // already changed.
                string s;
                s = rw.ReadLine();
                N.A00 = double.Parse(s);
                s = rw.ReadLine();
                N.A01 = double.Parse(s);
                s = rw.ReadLine();
                N.A10 = double.Parse(s);
                s = rw.ReadLine();
                N.A11 = double.Parse(s);
                s = rw.ReadLine();
                E.A00 = double.Parse(s);
                s = rw.ReadLine();
                E.A01 = double.Parse(s);
                s = rw.ReadLine();
                E.A10 = double.Parse(s);
                s = rw.ReadLine();
                E.A11 = double.Parse(s);
                s = rw.ReadLine();
                U.A00 = double.Parse(s);
                s = rw.ReadLine();
                U.A01 = double.Parse(s);
                s = rw.ReadLine();
                U.A10 = double.Parse(s);
                s = rw.ReadLine();
                U.A11 = double.Parse(s);
                
            }
        }
        /// <summary>
        /// Adds the same four offsets to the matching term of each of N, E and U. Calling it twice
        /// adds the offsets twice; nothing here records that the set is already encrypted.
        /// </summary>
        public void Encrypt(double pwd)
        {
            // The +10 gives these offsets a different start than ParaPolyFit, which uses +11 with
            // the same password.
            rand.r = pwd + 10;
            double tmp0 = rand.NextInt(100);
            double tmp1 = rand.NextInt(100);
            double tmp2 = rand.NextInt(100);
            double tmp3 = rand.NextInt(100);
            // Offset k goes to term k of every axis; for example, if the first draw is 37, N.A00,
            // E.A00 and U.A00 each grow by 37.
            N.A00 += tmp0;
            N.A01 += tmp1;
            N.A10 += tmp2;
            N.A11 += tmp3;
            E.A00 += tmp0;
            E.A01 += tmp1;
            E.A10 += tmp2;
            E.A11 += tmp3;
            U.A00 += tmp0;
            U.A01 += tmp1;
            U.A10 += tmp2;
            U.A11 += tmp3;
        }
        /// <summary>
        /// Undoes Encrypt with the same pwd only if rand.NextInt returns the same four values after
        /// the same assignment to rand.r; a different pwd leaves the coefficients shifted.
        /// </summary>
        public void Decrypt(double pwd)
        {
            rand.r = pwd + 10;
            double tmp0 = rand.NextInt(100);
            double tmp1 = rand.NextInt(100);
            double tmp2 = rand.NextInt(100);
            double tmp3 = rand.NextInt(100);
            N.A00 -= tmp0;
            N.A01 -= tmp1;
            N.A10 -= tmp2;
            N.A11 -= tmp3;
            E.A00 -= tmp0;
            E.A01 -= tmp1;
            E.A10 -= tmp2;
            E.A11 -= tmp3;
            U.A00 -= tmp0;
            U.A01 -= tmp1;
            U.A10 -= tmp2;
            U.A11 -= tmp3;
        }

        /// <summary>
        /// Copies all 12 coefficients plus the two encryption fields into a new value.
        /// </summary>
        public ParaPolyRegression Clone()
        {
            ParaPolyRegression par;

            par = new ParaPolyRegression();

            par.N.A00 = N.A00;
            par.N.A01 = N.A01;
            par.N.A10 = N.A10;
            par.N.A11 = N.A11;

            par.E.A00 = E.A00;
            par.E.A01 = E.A01;
            par.E.A10 = E.A10;
            par.E.A11 = E.A11;

            par.U.A00 = U.A00;
            par.U.A01 = U.A01;
            par.U.A10 = U.A10;
            par.U.A11 = U.A11;

            par.EncryptionPWD = this.EncryptionPWD;
            par.IsEncrypted = this.IsEncrypted;

            return par;
        }
        /// <summary>
        /// Compares only the 12 coefficients with exact double equality, so sets that differ only
        /// in IsEncrypted or EncryptionPWD count as equal, and a set holding NaN is not equal to
        /// itself.
        /// </summary>
        public static bool operator ==(ParaPolyRegression par1, ParaPolyRegression par2)
        {
            if ((par1.N.A00 == par2.N.A00) &&
                (par1.N.A01 == par2.N.A01) &&
                (par1.N.A10 == par2.N.A10) &&
                (par1.N.A11 == par2.N.A11) &&
                (par1.E.A00 == par2.E.A00) &&
                (par1.E.A01 == par2.E.A01) &&
                (par1.E.A10 == par2.E.A10) &&
                (par1.E.A11 == par2.E.A11) &&
                (par1.U.A00 == par2.U.A00) &&
                (par1.U.A01 == par2.U.A01) &&
                (par1.U.A10 == par2.U.A10) &&
                (par1.U.A11 == par2.U.A11))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Repeats the same 12 comparisons and returns the opposite result, so it always gives the
        /// negation of ==.
        /// </summary>
        public static bool operator !=(ParaPolyRegression par1, ParaPolyRegression par2)
        {
            if ((par1.N.A00 == par2.N.A00) &&
                (par1.N.A01 == par2.N.A01) &&
                (par1.N.A10 == par2.N.A10) &&
                (par1.N.A11 == par2.N.A11) &&
                (par1.E.A00 == par2.E.A00) &&
                (par1.E.A01 == par2.E.A01) &&
                (par1.E.A10 == par2.E.A10) &&
                (par1.E.A11 == par2.E.A11) &&
                (par1.U.A00 == par2.U.A00) &&
                (par1.U.A01 == par2.U.A01) &&
                (par1.U.A10 == par2.U.A10) &&
                (par1.U.A11 == par2.U.A11))
                return false;
            else
                return true;
        }
    }

    /// <summary>
    /// Holds two eight-value parameter sets, N and E, each made of OriRso, OriCsni, R and A1 to A5.
    /// </summary>
    public struct ParaPolyFit
    {
        public int IsEncrypted;
        public double EncryptionPWD;
        public ParaPolyFitOne N;
        public ParaPolyFitOne E;
        /// <summary>
        /// Writes 16 lines, the eight N values and then the eight E values, each set in the order
        /// OriRso, OriCsni, R, A1 to A5; the read branch expects that same order. The encryption
        /// fields are not written.
        /// </summary>
        public void DataTextOut(System.IO.StreamWriter sw, System.IO.StreamReader rw, bool bStore)
        {
            if (bStore)
            {
                sw.WriteLine(N.OriRso.ToString());
                sw.WriteLine(N.OriCsni.ToString());
                sw.WriteLine(N.R.ToString());
                sw.WriteLine(N.A1.ToString());
                sw.WriteLine(N.A2.ToString());
                sw.WriteLine(N.A3.ToString());
                sw.WriteLine(N.A4.ToString());
                sw.WriteLine(N.A5.ToString());

                sw.WriteLine(E.OriRso.ToString());
                sw.WriteLine(E.OriCsni.ToString());
                sw.WriteLine(E.R.ToString());
                sw.WriteLine(E.A1.ToString());
                sw.WriteLine(E.A2.ToString());
                sw.WriteLine(E.A3.ToString());
                sw.WriteLine(E.A4.ToString());
                sw.WriteLine(E.A5.ToString());
                
            }
            else
            {
                string s;
                s = rw.ReadLine();
                N.OriRso = double.Parse(s);
                s = rw.ReadLine();
                N.OriCsni = double.Parse(s);
                s = rw.ReadLine();
                N.R = double.Parse(s);
                s = rw.ReadLine();
                N.A1 = double.Parse(s);
                s = rw.ReadLine();
                N.A2 = double.Parse(s);
                s = rw.ReadLine();
                N.A3 = double.Parse(s);
                s = rw.ReadLine();
                N.A4 = double.Parse(s);
                s = rw.ReadLine();
                N.A5 = double.Parse(s);

                s = rw.ReadLine();
                E.OriRso = double.Parse(s);
                s = rw.ReadLine();
                E.OriCsni = double.Parse(s);
                s = rw.ReadLine();
                E.R = double.Parse(s);
                s = rw.ReadLine();
                E.A1 = double.Parse(s);
                s = rw.ReadLine();
                E.A2 = double.Parse(s);
                s = rw.ReadLine();
                E.A3 = double.Parse(s);
                s = rw.ReadLine();
                E.A4 = double.Parse(s);
                s = rw.ReadLine();
                E.A5 = double.Parse(s);

            }
        }
        /// <summary>
        /// Draws eight offsets, one per field position, and adds offset k to field k of both N and
        /// E. For example, a first draw of 12 raises both N.OriRso and E.OriRso by 12.
        /// </summary>
        public void Encrypt(double pwd)
        {
            // The +11 keeps these draws apart from ParaPolyRegression's, which seeds with pwd +
            // 10.
            rand.r = pwd + 11;
            double tmp0 = rand.NextInt(100);
            double tmp1 = rand.NextInt(100);
            double tmp2 = rand.NextInt(100);
            double tmp3 = rand.NextInt(100);
            double tmp4 = rand.NextInt(100);
            double tmp5 = rand.NextInt(100);
            double tmp6 = rand.NextInt(100);
            double tmp7 = rand.NextInt(100);
            N.OriRso += tmp0;
            N.OriCsni += tmp1;
            N.R += tmp2;
            N.A1 += tmp3;
            N.A2 += tmp4;
            N.A3 += tmp5;
            N.A4 += tmp6;
            N.A5 += tmp7;
            E.OriRso += tmp0;
            E.OriCsni += tmp1;
            E.R += tmp2;
            E.A1 += tmp3;
            E.A2 += tmp4;
            E.A3 += tmp5;
            E.A4 += tmp6;
            E.A5 += tmp7;

        }
        /// <summary>
        /// Restores the values from Encrypt only when given the same pwd and when rand.NextInt
        /// repeats its sequence after the same assignment.
        /// </summary>
        public void Decrypt(double pwd)
        {
            rand.r = pwd + 11;
            double tmp0 = rand.NextInt(100);
            double tmp1 = rand.NextInt(100);
            double tmp2 = rand.NextInt(100);
            double tmp3 = rand.NextInt(100);
            double tmp4 = rand.NextInt(100);
            double tmp5 = rand.NextInt(100);
            double tmp6 = rand.NextInt(100);
            double tmp7 = rand.NextInt(100);
            N.OriRso -= tmp0;
            N.OriCsni -= tmp1;
            N.R -= tmp2;
            N.A1 -= tmp3;
            N.A2 -= tmp4;
            N.A3 -= tmp5;
            N.A4 -= tmp6;
            N.A5 -= tmp7;
            E.OriRso -= tmp0;
            E.OriCsni -= tmp1;
            E.R -= tmp2;
            E.A1 -= tmp3;
            E.A2 -= tmp4;
            E.A3 -= tmp5;
            E.A4 -= tmp6;
            E.A5 -= tmp7;
        }

        /// <summary>
        /// Copies all 16 parameters and both encryption fields field by field.
        /// </summary>
        public ParaPolyFit Clone()
        {
            ParaPolyFit ParaPolyFitOut;

            ParaPolyFitOut = new ParaPolyFit();

            ParaPolyFitOut.N.OriCsni = this.N.OriCsni;
            ParaPolyFitOut.N.OriRso = this.N.OriRso;
            ParaPolyFitOut.N.R = this.N.R;
            ParaPolyFitOut.N.A1 = this.N.A1;
            ParaPolyFitOut.N.A2 = this.N.A2;
            ParaPolyFitOut.N.A3 = this.N.A3;
            ParaPolyFitOut.N.A4 = this.N.A4;
            ParaPolyFitOut.N.A5 = this.N.A5;
            ParaPolyFitOut.E.OriCsni = this.E.OriCsni;
            ParaPolyFitOut.E.OriRso = this.E.OriRso;
            ParaPolyFitOut.E.R = this.E.R;
            ParaPolyFitOut.E.A1 = this.E.A1;
            ParaPolyFitOut.E.A2 = this.E.A2;
            ParaPolyFitOut.E.A3 = this.E.A3;
            ParaPolyFitOut.E.A4 = this.E.A4;
            ParaPolyFitOut.E.A5 = this.E.A5;
            ParaPolyFitOut.EncryptionPWD = this.EncryptionPWD;
            ParaPolyFitOut.IsEncrypted = this.IsEncrypted;

            return ParaPolyFitOut;

        }
        /// <summary>
        /// Equal when all 16 parameters match exactly; IsEncrypted and EncryptionPWD are not
        /// compared.
        /// </summary>
        public static bool operator ==(ParaPolyFit par1, ParaPolyFit par2)
        {
            if ((par1.N.OriCsni == par2.N.OriCsni) &&
                (par1.N.OriRso == par2.N.OriRso) &&
                (par1.N.R == par2.N.R) &&
                (par1.N.A1 == par2.N.A1) &&
                (par1.N.A2 == par2.N.A2) &&
                (par1.N.A3 == par2.N.A3) &&
                (par1.N.A4 == par2.N.A4) &&
                (par1.N.A5 == par2.N.A5) &&
                (par1.E.OriCsni == par2.E.OriCsni) &&
                (par1.E.OriRso == par2.E.OriRso) &&
                (par1.E.R == par2.E.R) &&
                (par1.E.A1 == par2.E.A1) &&
                (par1.E.A2 == par2.E.A2) &&
                (par1.E.A3 == par2.E.A3) &&
                (par1.E.A4 == par2.E.A4) &&
                (par1.E.A5 == par2.E.A5))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Uses the same 16 tests as == with the results swapped.
        /// </summary>
        public static bool operator !=(ParaPolyFit par1, ParaPolyFit par2)
        {
            if ((par1.N.OriCsni == par2.N.OriCsni) &&
                (par1.N.OriRso == par2.N.OriRso) &&
                (par1.N.R == par2.N.R) &&
                (par1.N.A1 == par2.N.A1) &&
                (par1.N.A2 == par2.N.A2) &&
                (par1.N.A3 == par2.N.A3) &&
                (par1.N.A4 == par2.N.A4) &&
                (par1.N.A5 == par2.N.A5) &&
                (par1.E.OriCsni == par2.E.OriCsni) &&
                (par1.E.OriRso == par2.E.OriRso) &&
                (par1.E.R == par2.E.R) &&
                (par1.E.A1 == par2.E.A1) &&
                (par1.E.A2 == par2.E.A2) &&
                (par1.E.A3 == par2.E.A3) &&
                (par1.E.A4 == par2.E.A4) &&
                (par1.E.A5 == par2.E.A5))
                return false;
            else
                return true;
        }

    }

    /// <summary>
    /// Interpolates a single value at (cphi, cla) from a grid file. The file holds six header
    /// doubles, then one double per node, row by row, and ends with two doubles: a password and an
    /// encryption flag.
    /// </summary>
    public class Interpolation_1D
    {
        /// <summary>
        /// When set before doInterpolation, this reader is used instead of opening cfileName;
        /// doInterpolation closes it at the end, so it serves one call.
        /// </summary>
        public BinaryReader memfs;
        /// <summary>
        /// Per-node offsets subtracted from stored values, indexed by node number mod 100; all zero
        /// when the file is not flagged as encrypted.
        /// </summary>
        double[] maxval;
        double cphi;
        double cla;
        string cfileName;
        /// <summary>
        /// Valid only after doInterpolation has returned 0.
        /// </summary>
        double shift_value;
        /// <summary>
        /// Slots 1 to 16 hold the 1-based node numbers of the 4x4 neighbourhood; slot 0 is unused.
        /// </summary>
        protected long[] nc;
        /// <summary>
        /// Slots 1 to 16 hold the products u^i * v^j for i, j from 0 to 3, with i changing fastest;
        /// slot 0 is unused.
        /// </summary>
        protected double[] ff;
        /// <summary>
        /// cphi is the latitude and cla the longitude of the point; nothing is read until
        /// doInterpolation runs.
        /// </summary>
        public Interpolation_1D(double cphi, double cla, string cfileName)
        {
            memfs = null;
            maxval = new double[100];
            nc = new long[17];
            ff = new double[17];

            this.cphi = cphi;
            this.cla = cla;
            this.cfileName = cfileName;
        }
        public double getShift_value1()
        {
            return shift_value;
        }
        /// <summary>
        /// Reads the header, checks that the point lies far enough inside the grid, and fills nc
        /// and ff; returns 0, or -1 on a read error or an out-of-range point. It may change cla in
        /// place, so calling it a second time on the same object can normalise an already adjusted
        /// longitude.
        /// </summary>
        protected int loadArrays(BinaryReader fs)
        {
            double u, v, u1;
            long A;
            long KK, L;
            double minLat, maxLat, minLong, maxLong, gridHeight, gridWidth;

            try
            {
                // The header is read from the start even though doInterpolation seeked to the
                // trailer first.
                fs.BaseStream.Seek(0, SeekOrigin.Begin);
                minLong = fs.ReadDouble();
                maxLong = fs.ReadDouble();
                minLat = fs.ReadDouble();
                maxLat = fs.ReadDouble();
                gridHeight = fs.ReadDouble();
                gridWidth = fs.ReadDouble();
                // Swaps the fifth and sixth header values, so the sixth value becomes the
                // longitude step in gridHeight and the fifth becomes the latitude step in
                // gridWidth.
                u1 = gridWidth;
                gridWidth = gridHeight;
                gridHeight = u1;
            }
            catch
            {
                return -1;
            }
            // Brings a longitude given as -10 to 350; a value above 360 has 360 subtracted once.
            if (cla < 0)
            {
                cla += 360.0;
            }
            else if (cla > 360.0)
            {
                cla -= 360;
            }

            // Shifts a grid that starts west of 0 into the 0 to 360 range. A point at 5 on a grid
            // from -20 to 30 then stays at 5, which lies inside 340 to 390 only after the +360
            // below, giving 365.
            if (minLong < 0)
            {
                minLong = minLong + 360.0;
                maxLong = maxLong + 360.0;
                if (cla < minLong)
                    cla += 360.0;
            }
            // Column count; the +0.05 absorbs rounding before truncation. For a grid from 0 to 10
            // with step 0.5: 20 + 1 + 0.05 = 21.05, so A = 21.
            A = (long)((maxLong - minLong) / gridHeight + 1.0 + 0.05);

            // The 4x4 stencil reaches one node before and two after the point's cell on each axis,
            // so the point must lie strictly more than one step inside every edge.
            if ((cla <= (minLong + gridHeight)) || (cla >= (maxLong - gridHeight))
                || (cphi <= (minLat + gridWidth)) || (cphi >= (maxLat - gridWidth)))
                return -1;

            // KK and L are the 0-based column and row of the node at or below the point. For
            // example, cla = 5.3, minLong = 0 and step 1 give KK = 5.
            KK = Math.Abs((long)((cla - minLong) / gridHeight));
            L = Math.Abs((long)((cphi - minLat) / gridWidth));

            u = minLong + KK * gridHeight;
            v = minLat + L * gridWidth;

            // u and v are the point's fractional position in its cell, from 0 up to just under 1;
            // 5.3 in the example gives u = 0.3.
            u = (cla - u) / gridHeight;
            v = (cphi - v) / gridWidth;

            // Because ff[1] = 1, any node value weighted by it passes through unchanged; ff[6] =
            // u*v pairs with nc[6], the cell's own corner node.
            ff[1] = 1.0;
            ff[2] = u;
            ff[3] = u * u;
            ff[4] = u * u * u;
            ff[5] = v;

            ff[6] = u * v;
            ff[7] = u * u * v;
            ff[8] = u * u * u * v;
            ff[9] = v * v;

            ff[10] = u * v * v;
            ff[11] = u * u * v * v;
            ff[12] = u * u * u * v * v;
            ff[13] = v * v * v;

            ff[14] = u * v * v * v;
            ff[15] = u * u * v * v * v;
            ff[16] = u * u * u * v * v * v;

            // Rows L-1 to L+2 and 0-based columns KK-1 to KK+2 in 1-based numbering. With A = 21,
            // L = 4 and KK = 5: nc[6] = 4*21 + 5 + 1 = 90, the node at row 4, column 5.
            nc[1] = (L - 1) * A + KK;
            nc[2] = (L - 1) * A + KK + 1;
            nc[3] = (L - 1) * A + KK + 2;
            nc[4] = (L - 1) * A + KK + 3;

            nc[5] = L * A + KK;
            nc[6] = L * A + KK + 1;
            nc[7] = L * A + KK + 2;
            nc[8] = L * A + KK + 3;

            nc[9] = (L + 1) * A + KK;
            nc[10] = (L + 1) * A + KK + 1;
            nc[11] = (L + 1) * A + KK + 2;
            nc[12] = (L + 1) * A + KK + 3;

            nc[13] = (L + 2) * A + KK;
            nc[14] = (L + 2) * A + KK + 1;
            nc[15] = (L + 2) * A + KK + 2;
            nc[16] = (L + 2) * A + KK + 3;

            return 0;

        }
        /// <summary>
        /// Returns 0 and sets shift_value when the file or memfs can be read, the point is in range
        /// and all 16 node values are valid; otherwise returns -1. The call order is fixed:
        /// trailer, offsets, header and stencil, then node reads.
        /// </summary>
        public int doInterpolation()
        {
            int n = 0;
            double[] value = new double[17];
            double hz = 0;
            int badP = 0;

            BinaryReader fs;

            // When cfileName does not exist, -1 is returned before any reader is opened.
            if (memfs != null)
            {
                fs = memfs;
            }
            else if (File.Exists(cfileName))
            {
                FileStream GeoidFilePath = new FileStream(cfileName, FileMode.Open, FileAccess.Read);
                fs = new BinaryReader(GeoidFilePath);
            }
            else
            {
                return -1;
            }

            try
            {
                // The last 16 bytes hold the password and then the flag; a file shorter than 16
                // bytes makes the seek fail and returns -1 through the catch.
                fs.BaseStream.Seek(fs.BaseStream.Length - 16, SeekOrigin.Begin);
                double Pwd = fs.ReadDouble();
                double IsEncrypted = fs.ReadDouble();
                rand.r = Pwd;
                maxval = new double[100];
                // maxval is always reallocated, so a flag other than exactly 1.0 leaves all 100
                // offsets at zero; the flag value 1.0 draws 100 offsets from rand.NextInt(99999)
                // after the password is assigned.
                if (IsEncrypted == 1.0)
                {
                    for (int i = 0; i < 100; i++)
                    {
                        maxval[i] = rand.NextInt(99999);
                    }
                }
                // loadArrays rewinds the stream, so reading the trailer first does not disturb the
                // header read.
                n = loadArrays(fs);

                if (n == 0)
                {
                    for (int i = 1; i <= 16; i++)
                    {
                        // Skips the 48-byte header; node k sits at byte (k-1)*8 + 48, so node 90
                        // in the earlier example starts at byte 760.
                        fs.BaseStream.Seek((nc[i] - 1) * 8 + 48, SeekOrigin.Begin);

                        // The offset for node k is maxval[(k-1) % 100], so node 90 uses
                        // maxval[89].
                        hz = fs.ReadDouble() - maxval[(nc[i] - 1) % 100];
                        // Values that round to 999, or equal -999.999 exactly, mark a node as
                        // unusable; one such node among the 16 makes the call return -1 after all
                        // 16 are read.
                        if (Math.Round(hz) == 999 || hz == -999.999)
                        {
                            badP = -1;
                        }
                        value[(int)i] = hz;
                    }
                    if (badP != 0)
                    {
                        fs.Close();
                        return -1;
                    }
                    // Passes the 16 weights and the 16 node values in matching slot order; the
                    // interpolated result is then read back through getShift_value.
                    BSplineInterpolation BS = new BSplineInterpolation();
                    BS.doBSInterpolation(ff, value);
                    shift_value = BS.getShift_value();
                }
                else
                {
                    return -1;
                }
            }
            catch
            {
                // Any exception, including reading past the end of the file, yields -1; the
                // finally block still closes the reader.
                return -1;
            }
            finally
            {
                fs.Close();
            }
            return 0;
        }
        /// <summary>
        /// Returns the value of the corner of the point's cell nearest to it: with A set to ff,
        /// A[2] is u and A[5] is v, and F[6], F[7], F[10] and F[11] are the lower-left,
        /// lower-right, upper-left and upper-right nodes. Exactly 0.5 counts as the lower or left
        /// side.
        /// </summary>
        private double getAlpha(double[] A, double[] F)
        {
            double r1 = A[2];
            double r2 = A[5];
            if (r1 > 0.5)
            {
                if (r2 > 0.5)
                {
                    return F[11];
                }
                else
                {
                    return F[7];
                }
            }
            else
            {
                if (r2 > 0.5)
                {
                    return F[10];
                }
                else
                {
                    return F[6];
                }
            }
        }
        /// <summary>
        /// Bilinear interpolation over the same four corners using u and v. For example, u = 0.3, v
        /// = 0, F[6] = 10 and F[7] = 20 give 10 + 10 * 0.3 = 13.
        /// </summary>
        private double getY(double[] A, double[] F)
        {
            double r1 = A[2];
            double r2 = A[5];
            double A2_B3 = F[6];
            double A4_B3 = F[7];
            double A2_B4 = F[10];
            double A4_B4 = F[11];
            return A2_B3 + (A4_B3 - A2_B3) * r1
                + (A2_B4 - A2_B3) * r2 + (A2_B3 - A4_B3 - A2_B4 + A4_B4) * r1 * r2;

        }
    }

    /// <summary>
    /// Interpolates an east and a north value at one point from a grid file that stores two doubles
    /// per node, east then north, after the same six-double header as Interpolation_1D. Unlike that
    /// class, it does not swap the step values, does not normalise longitude, and applies no
    /// offsets.
    /// </summary>
    public class Interpolation_2D
    {
        string cfileName;
        double shift_value_E;
        double shift_value_N;
        double cphi;
        double cla;
        protected long[] nc;
        protected double[] ff;
        /// <summary>
        /// Fills nc and ff the same way as Interpolation_1D.loadArrays, but uses the fifth header
        /// value as the longitude step and the sixth as the latitude step, and compares cla with
        /// the bounds as given, without wrapping it into 0 to 360.
        /// </summary>
        protected int loadArrays(BinaryReader fs)
        {
            double u, v;
            long A;
            long KK, L;
            double minLat, maxLat, minLong, maxLong, gridHeight, gridWidth;

            try
            {
                fs.BaseStream.Seek(0, SeekOrigin.Begin);
                minLong = fs.ReadDouble();
                maxLong = fs.ReadDouble();
                minLat = fs.ReadDouble();
                maxLat = fs.ReadDouble();
                gridHeight = fs.ReadDouble();
                gridWidth = fs.ReadDouble();
            }
            catch (IOException)
            {
                return -1;
            }
            // Rounds to the nearest integer, where the one-dimensional version truncates after
            // adding 0.05; both give 21 for a 0 to 10 grid with step 0.5.
            A = (long)Math.Round((maxLong - minLong) / gridHeight + 1.0);

            // Needs one node of margin before the point's cell and two after it, as in the
            // one-dimensional stencil.
            if ((cla <= (minLong + gridHeight)) || (cla >= (maxLong - gridHeight))
                || (cphi <= (minLat + gridWidth)) || (cphi >= (maxLat - gridWidth)))
                return -1;

            KK = Math.Abs((long)((cla - minLong) / gridHeight));
            L = Math.Abs((long)((cphi - minLat) / gridWidth));

            u = minLong + KK * gridHeight;
            v = minLat + L * gridWidth;

            u = (cla - u) / gridHeight;
            v = (cphi - v) / gridWidth;

            ff[1] = 1.0;
            ff[2] = u;
            ff[3] = u * u;
            ff[4] = u * u * u;
            ff[5] = v;

            ff[6] = u * v;
            ff[7] = u * u * v;
            ff[8] = u * u * u * v;
            ff[9] = v * v;

            ff[10] = u * v * v;
            ff[11] = u * u * v * v;
            ff[12] = u * u * u * v * v;
            ff[13] = v * v * v;

            ff[14] = u * v * v * v;
            ff[15] = u * u * v * v * v;
            ff[16] = u * u * u * v * v * v;
            // nc[6] is set before the others, but each slot has its own formula, so the order of
            // these assignments does not change the result.
            nc[6] = L * A + KK + 1;
            nc[1] = (L - 1) * A + KK;
            nc[2] = (L - 1) * A + KK + 1;
            nc[3] = (L - 1) * A + KK + 2;
            nc[4] = (L - 1) * A + KK + 3;

            nc[5] = L * A + KK;
            nc[7] = L * A + KK + 2;
            nc[8] = L * A + KK + 3;

            nc[9] = (L + 1) * A + KK;
            nc[10] = (L + 1) * A + KK + 1;
            nc[11] = (L + 1) * A + KK + 2;
            nc[12] = (L + 1) * A + KK + 3;

            nc[13] = (L + 2) * A + KK;
            nc[14] = (L + 2) * A + KK + 1;
            nc[15] = (L + 2) * A + KK + 2;
            nc[16] = (L + 2) * A + KK + 3;

            return 0;

        }
        /// <summary>
        /// The east coordinate becomes cla and the north coordinate becomes cphi, so arguments
        /// swapped by a caller fail the range check or give wrong nodes.
        /// </summary>
        public Interpolation_2D(double cEast, double cNorth, string cfileName)
        {
            nc = new long[17];
            ff = new double[17];

            this.cphi = cNorth;
            this.cla = cEast;
            this.cfileName = cfileName;
        }
        public double getShift_value_E()
        {
            return shift_value_E;
        }
        public double getShift_value_N()
        {
            return shift_value_N;
        }
        /// <summary>
        /// Returns 0 and sets both shift values only when every one of the 32 node values is valid;
        /// on -1 the previous shift values remain.
        /// </summary>
        public int doInterpolation()
        {
            int n = 0;
            double[] value = new double[17];
            double[] valueN = new double[17];
            double hz = 0;
            int badP = 0;

            // A missing or locked file returns -1, because the file is opened inside the try.
            BinaryReader fs = null;

            try
            {
                FileStream GeoidFilePath = new FileStream(cfileName, FileMode.Open, FileAccess.Read);
                fs = new BinaryReader(GeoidFilePath);
                n = loadArrays(fs);
                if (n == 0)
                {
                    for (int i = 1; i <= 16; i++)
                    {
                        // Each node takes 16 bytes, so node k's east value starts at (k-1)*16 + 48
                        // and its north value at (k-1)*16 + 56; node 90 gives bytes 1472 and 1480.
                        fs.BaseStream.Seek(nc[(int)i] * 16 - 16 + 48, SeekOrigin.Begin);

                        hz = fs.ReadDouble();
                        // The cast truncates, so any value from 999 up to but not including 1000
                        // marks the node unusable in either component.
                        if ((int)hz == 999)
                        {
                            badP = -1;
                        }
                        value[(int)i] = hz;
                        fs.BaseStream.Seek(nc[(int)i] * 16 - 8 + 48, SeekOrigin.Begin);
                        hz = fs.ReadDouble();
                        if ((int)hz == 999)
                        {
                            badP = -1;
                        }
                        valueN[(int)i] = hz;
                    }
                    if (badP != 0)
                    {
                        fs.Close();
                        return -1;
                    }
                    // Both passes use the same weights ff, so east and north are interpolated at
                    // the same cell position.
                    BSplineInterpolation BS = new BSplineInterpolation();
                    BS.doBSInterpolation(ff, value);
                    shift_value_E = BS.getShift_value();
                    BS.doBSInterpolation(ff, valueN);
                    shift_value_N = BS.getShift_value();
                }
                else
                {
                    return -1;
                }
            }
            catch (IOException)
            {
                // Only IOException, which includes a missing file and reading past the end, and
                // UnauthorizedAccessException are turned into -1; any other exception propagates
                // after the reader is closed.
                return -1;
            }
            catch (UnauthorizedAccessException)
            {
                return -1;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
            return 0;
        }
        /// <summary>
        /// Same nearest-corner selection as Interpolation_1D.getAlpha: A[2] and A[5] choose among
        /// F[6], F[7], F[10] and F[11] with 0.5 as the threshold.
        /// </summary>
        private double getAlpha(double[] A, double[] F)
        {
            double r1 = A[2];
            double r2 = A[5];
            if (r1 > 0.5)
            {
                if (r2 > 0.5)
                {
                    return F[11];
                }
                else
                {
                    return F[7];
                }
            }
            else
            {
                if (r2 > 0.5)
                {
                    return F[10];
                }
                else
                {
                    return F[6];
                }
            }
        }
        /// <summary>
        /// Same bilinear blend of the four cell corners as Interpolation_1D.getY; with u = v = 0.5
        /// it returns the mean of the four corner values.
        /// </summary>
        private double getY(double[] A, double[] F)
        {
            double r1 = A[2];
            double r2 = A[5];
            double A2_B3 = F[6];
            double A4_B3 = F[7];
            double A2_B4 = F[10];
            double A4_B4 = F[11];
            return A2_B3 + (A4_B3 - A2_B3) * r1
                + (A2_B4 - A2_B3) * r2 + (A2_B3 - A4_B3 - A2_B4 + A4_B4) * r1 * r2;

        }

    }
}
