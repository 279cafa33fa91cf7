// Stand-in for Algorithm.Matrix of an outside numerical library that can't be had here: a dense matrix
// with only the members the suite calls. Elements are stored flat, row after row, and [r, c] reads
// element r * Columns + c, as the library it replaces does.
using System;
using System.Runtime.Serialization;

namespace Algorithm
{
    [Serializable]
    public class Matrix : ICloneable, ISerializable
    {
        double[] data;

        public int Rows { get; private set; }
        public int Columns { get; private set; }

        public Matrix() : this(1, 1)
        {
        }

        public Matrix(int rows, int columns)
        {
            Rows = rows;
            Columns = columns;
            data = new double[rows * columns];
        }

        /// <summary>Takes the values row after row.</summary>
        public Matrix(int rows, int columns, double[] values) : this(rows, columns)
        {
            Array.Copy(values, data, Math.Min(values.Length, data.Length));
        }

        public Matrix(double[,] values) : this(values.GetLength(0), values.GetLength(1))
        {
            for (int i = 0; i < Rows; i++)
                for (int j = 0; j < Columns; j++)
                    this[i, j] = values[i, j];
        }

        public Matrix(Matrix other) : this(other.Rows, other.Columns, other.data)
        {
        }

        public double this[int row, int column]
        {
            get { return data[row * Columns + column]; }
            set { data[row * Columns + column] = value; }
        }

        /// <summary>The precision the decompositions are asked for.</summary>
        public double Eps { get; set; } = 1e-15;

        internal MathNet.Numerics.LinearAlgebra.Matrix<double> ToMathNet()
        {
            return MathNet.Numerics.LinearAlgebra.Matrix<double>.Build.Dense(Rows, Columns, (i, j) => this[i, j]);
        }

        /// <summary>Takes the size and values of <paramref name="m"/> in place.</summary>
        internal void SetFrom(MathNet.Numerics.LinearAlgebra.Matrix<double> m)
        {
            Rows = m.RowCount;
            Columns = m.ColumnCount;
            data = new double[Rows * Columns];
            for (int i = 0; i < Rows; i++)
                for (int j = 0; j < Columns; j++)
                    this[i, j] = m[i, j];
        }

        /// <summary>
        /// The generalised (Moore-Penrose) inverse by singular value decomposition: the inverse comes
        /// back in <paramref name="inverse"/>, the factors in <paramref name="u"/> and <paramref name="v"/>.
        /// Singular values under <paramref name="eps"/> times the largest count as zero.
        /// </summary>
        public bool InvertUV(Matrix inverse, Matrix u, Matrix v, double eps)
        {
            var svd = ToMathNet().Svd(true);
            double limit = Math.Max(eps, 1e-15) * (svd.S.Count > 0 ? svd.S[0] : 0);
            var sPlus = MathNet.Numerics.LinearAlgebra.Matrix<double>.Build.Dense(Columns, Rows);
            for (int i = 0; i < svd.S.Count; i++)
                if (svd.S[i] > limit) sPlus[i, i] = 1 / svd.S[i];
            inverse.SetFrom(svd.VT.Transpose() * sPlus * svd.U.Transpose());
            u.SetFrom(svd.U);
            v.SetFrom(svd.VT);
            return true;
        }

        /// <summary>The elements row after row (the matrix's own array).</summary>
        public double[] GetData()
        {
            return data;
        }

        public object Clone()
        {
            return new Matrix(this);
        }

        public Matrix Transpose()
        {
            Matrix t = new Matrix(Columns, Rows);
            for (int i = 0; i < Rows; i++)
                for (int j = 0; j < Columns; j++)
                    t[j, i] = this[i, j];
            return t;
        }

        /// <summary>
        /// The inverse by Gauss-Jordan elimination with full pivoting, as a new matrix. A singular
        /// matrix gives an ArithmeticException.
        /// </summary>
        public Matrix InvertGaussJordan()
        {
            int n = Rows;
            if (n != Columns)
                throw new ArithmeticException("Only a square matrix has an inverse");
            Matrix a = new Matrix(this);
            int[] rowOf = new int[n], colOf = new int[n];
            for (int k = 0; k < n; k++)
            {
                double max = 0;
                for (int i = k; i < n; i++)
                    for (int j = k; j < n; j++)
                        if (Math.Abs(a[i, j]) > max)
                        {
                            max = Math.Abs(a[i, j]);
                            rowOf[k] = i;
                            colOf[k] = j;
                        }
                if (max == 0)
                    throw new ArithmeticException("The matrix is singular");
                a.SwapRows(k, rowOf[k]);
                a.SwapColumns(k, colOf[k]);
                a[k, k] = 1 / a[k, k];
                for (int j = 0; j < n; j++)
                    if (j != k) a[k, j] *= a[k, k];
                for (int i = 0; i < n; i++)
                    if (i != k)
                        for (int j = 0; j < n; j++)
                            if (j != k) a[i, j] -= a[i, k] * a[k, j];
                for (int i = 0; i < n; i++)
                    if (i != k) a[i, k] = -a[i, k] * a[k, k];
            }
            for (int k = n - 1; k >= 0; k--)
            {
                a.SwapColumns(k, rowOf[k]);
                a.SwapRows(k, colOf[k]);
            }
            return a;
        }

        void SwapRows(int r1, int r2)
        {
            if (r1 == r2) return;
            for (int j = 0; j < Columns; j++)
            {
                double t = this[r1, j];
                this[r1, j] = this[r2, j];
                this[r2, j] = t;
            }
        }

        void SwapColumns(int c1, int c2)
        {
            if (c1 == c2) return;
            for (int i = 0; i < Rows; i++)
            {
                double t = this[i, c1];
                this[i, c1] = this[i, c2];
                this[i, c2] = t;
            }
        }

        /// <summary>The matrix without row and column <paramref name="row"/>, <paramref name="column"/>.</summary>
        public Matrix Submatrix(int row, int column)
        {
            Matrix s = new Matrix(Rows - 1, Columns - 1);
            for (int i = 0, si = 0; i < Rows; i++)
            {
                if (i == row) continue;
                for (int j = 0, sj = 0; j < Columns; j++)
                {
                    if (j == column) continue;
                    s[si, sj++] = this[i, j];
                }
                si++;
            }
            return s;
        }

        /// <summary>The rank, by Gaussian elimination with full pivoting.</summary>
        public int ComputeRankGauss()
        {
            Matrix a = new Matrix(this);
            int rank = 0;
            for (int k = 0; k < Math.Min(Rows, Columns); k++)
            {
                double max = 0;
                int pr = k, pc = k;
                for (int i = k; i < Rows; i++)
                    for (int j = k; j < Columns; j++)
                        if (Math.Abs(a[i, j]) > max)
                        {
                            max = Math.Abs(a[i, j]);
                            pr = i;
                            pc = j;
                        }
                if (max == 0)
                    return rank;
                rank++;
                a.SwapRows(k, pr);
                a.SwapColumns(k, pc);
                for (int i = k + 1; i < Rows; i++)
                {
                    double f = a[i, k] / a[k, k];
                    for (int j = k; j < Columns; j++)
                        a[i, j] -= f * a[k, j];
                }
            }
            return rank;
        }

        public static Matrix operator +(Matrix a, Matrix b)
        {
            Matrix r = new Matrix(a.Rows, a.Columns);
            for (int i = 0; i < r.data.Length; i++)
                r.data[i] = a.data[i] + b.data[i];
            return r;
        }

        public static Matrix operator -(Matrix a, Matrix b)
        {
            Matrix r = new Matrix(a.Rows, a.Columns);
            for (int i = 0; i < r.data.Length; i++)
                r.data[i] = a.data[i] - b.data[i];
            return r;
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            if (a.Columns != b.Rows)
                throw new ArithmeticException("The matrices do not fit for a product");
            Matrix r = new Matrix(a.Rows, b.Columns);
            for (int i = 0; i < a.Rows; i++)
                for (int k = 0; k < a.Columns; k++)
                {
                    double v = a[i, k];
                    if (v == 0) continue;
                    for (int j = 0; j < b.Columns; j++)
                        r[i, j] += v * b[k, j];
                }
            return r;
        }

        public static Matrix operator *(Matrix a, double s)
        {
            Matrix r = new Matrix(a.Rows, a.Columns);
            for (int i = 0; i < r.data.Length; i++)
                r.data[i] = a.data[i] * s;
            return r;
        }

        protected Matrix(SerializationInfo info, StreamingContext context)
        {
            Rows = info.GetInt32("Rows");
            Columns = info.GetInt32("Columns");
            data = (double[])info.GetValue("Data", typeof(double[]));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Rows", Rows);
            info.AddValue("Columns", Columns);
            info.AddValue("Data", data);
        }
    }
}
