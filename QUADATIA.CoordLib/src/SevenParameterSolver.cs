/*
 * Estimates seven parameters that carry firstPoints onto secondPoints in the least-squares sense:
 * three shifts, three rotation angles in radians and a scale. Solve starts from fixed guesses and
 * iterates. BuildCoefficients fills the derivative matrix from the current parameters, and
 * TransformAll gives transformed coordinates whose differences from secondPoints form the
 * residuals. The linear system is solved with a generalised inverse for the corrections, which
 * StepLength scales before they are added. These arrays are public fields sized by the constructor
 * and overwritten each pass. parameters[6] is a plain scale factor, while QUADATIASevenPar.K holds
 * (factor - 1) * 1e6.
 */
using System;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 由两组框架点迭代解算七参数
    /// </summary>
    internal class SevenParameterSolver
    {
        /// <summary>
        /// 收敛限差
        /// </summary>
        public const double Tolerance = 1e-8;
        /// <summary>
        /// 最大迭代次数
        /// </summary>
        public const int MaxIterations = 10;
        /// <summary>
        /// 第一个框架点
        /// </summary>
        public ZHDPT[] firstPoints;//第一个坐标框架点;
        /// <summary>
        /// 第二个框架点
        /// </summary>
        public ZHDPT[] secondPoints;//第二个坐标框架点;
        /// <summary>
        /// 方程总数
        /// </summary>
        public int equationCount;
        /// <summary>
        /// 七个参数
        /// </summary>
        public double[] parameters;//7个参数;
        /// <summary>
        /// 参数改正数
        /// </summary>
        public double[] corrections;
        /// <summary>
        /// 第一框架点变换后的坐标
        /// </summary>
        public double[] transformed;
        /// <summary>
        /// 增广矩阵的系数
        /// </summary>
        public double[,] coefficients; //误差方程增广矩阵的系数矩阵        
        /// <summary>
        /// 常数项（第二框架点坐标减变换后坐标）
        /// </summary>
        public double[] residuals;
        /// <summary>
        /// 计算7个参数
        /// </summary>
        /// <param name="firpt">第一个坐标框架点</param>
        /// <param name="secpt">第二个坐标框架点</param>
        public SevenParameterSolver(ZHDPT[] firpt, ZHDPT[] secpt)
        {
            // Point i of firstPoints pairs with point i of secondPoints, and every loop runs over
            // firpt.Length points, so secpt needs at least that many.
            firstPoints = firpt;
            secondPoints = secpt;
            // Each point gives three equations, X, Y and Z, and row 3i is point i's X. With seven
            // unknowns, two points give only six equations; at least three points are needed.
            equationCount = firpt.Length * 3;
            parameters = new double[7];
            corrections = new double[7];
            coefficients = new double[equationCount, 7];
            residuals = new double[equationCount];
            transformed = new double[equationCount];

        }
        /// <summary>
        /// 第一组点按给定参数变换后的X,Y,Z坐标
        /// </summary>
        /// <param name="x0">七个参数</param>
        /// <returns>返回变换后点的X,Y,Z坐标</returns>
        private double[] TransformAll(double[] x0)
        {
            // Turns the plain factor in x0[6] into the K form TransformPoint expects, and
            // TransformPoint turns it back. Example: x0[6] = 1.000002 gives K = 2 and a multiplier
            // of 1.000002.
            double[] u = new double[equationCount];
            QUADATIASevenPar sevenpar = new QUADATIASevenPar();
            sevenpar.DX = x0[0];
            sevenpar.DY = x0[1];
            sevenpar.DZ = x0[2];
            sevenpar.WX = x0[3];
            sevenpar.WY = x0[4];
            sevenpar.WZ = x0[5];
            sevenpar.K = (x0[6] - 1) * 1e6;
            for (int ri = 0; ri < equationCount / 3; ri++)
            {
                ZHDPT tmppt = TransformPoint(firstPoints[ri], sevenpar);
                u[ri * 3] = tmppt.X;
                u[ri * 3 + 1] = tmppt.Y;
                u[ri * 3 + 2] = tmppt.Z;
            }
            return u;
        }
        /// <summary>
        /// 按七参数变换一个点的X,Y,Z坐标
        /// </summary>
        /// <param name="pt0">原始坐标</param>
        /// <param name="sevenpar">七个参数</param>
        /// <returns>返回变换后点的X,Y,Z坐标</returns>
        public ZHDPT TransformPoint(ZHDPT pt0, QUADATIASevenPar sevenpar)
        {
            ZHDPT pt1;
            pt1 = new ZHDPT();
            // Full trigonometric rotation matrix rather than a small-angle form; all-zero angles
            // give the identity.
            double R11 = Math.Cos(sevenpar.WY) * Math.Cos(sevenpar.WZ);
            double R12 = Math.Cos(sevenpar.WY) * Math.Sin(sevenpar.WZ);
            double R13 = -Math.Sin(sevenpar.WY);
            double R21 = Math.Sin(sevenpar.WX) * Math.Sin(sevenpar.WY) * Math.Cos(sevenpar.WZ) - Math.Cos(sevenpar.WX) * Math.Sin(sevenpar.WZ);
            double R22 = Math.Sin(sevenpar.WX) * Math.Sin(sevenpar.WY) * Math.Sin(sevenpar.WZ) + Math.Cos(sevenpar.WX) * Math.Cos(sevenpar.WZ);
            double R23 = Math.Sin(sevenpar.WX) * Math.Cos(sevenpar.WY);
            double R31 = Math.Cos(sevenpar.WX) * Math.Sin(sevenpar.WY) * Math.Cos(sevenpar.WZ) + Math.Sin(sevenpar.WX) * Math.Sin(sevenpar.WZ);
            double R32 = Math.Cos(sevenpar.WX) * Math.Sin(sevenpar.WY) * Math.Sin(sevenpar.WZ) - Math.Sin(sevenpar.WX) * Math.Cos(sevenpar.WZ);
            double R33 = Math.Cos(sevenpar.WX) * Math.Cos(sevenpar.WY);

            // Rotates, then scales, then translates. Example: zero angles, K = 0 and shifts 1, 2,
            // 3 map (x, y, z) to (x+1, y+2, z+3).
            pt1.X = R11 * pt0.X + R12 * pt0.Y + R13 * pt0.Z;
            pt1.Y = R21 * pt0.X + R22 * pt0.Y + R23 * pt0.Z;
            pt1.Z = R31 * pt0.X + R32 * pt0.Y + R33 * pt0.Z;

            pt1.X = pt1.X * (1 + sevenpar.K * 1e-6);
            pt1.Y = pt1.Y * (1 + sevenpar.K * 1e-6);
            pt1.Z = pt1.Z * (1 + sevenpar.K * 1e-6);

            pt1.X = pt1.X + sevenpar.DX;
            pt1.Y = pt1.Y + sevenpar.DY;
            pt1.Z = pt1.Z + sevenpar.DZ;
            return pt1;
        }
        /// <summary>
        /// 误差方程增广矩阵的系数矩阵
        /// </summary>
        private void BuildCoefficients()
        {
            // Same matrix as in TransformPoint, built from parameters[3..5] so the derivatives
            // match the current estimate.
            double R11 = Math.Cos(parameters[4]) * Math.Cos(parameters[5]);
            double R12 = Math.Cos(parameters[4]) * Math.Sin(parameters[5]);
            double R13 = -Math.Sin(parameters[4]);
            double R21 = Math.Sin(parameters[3]) * Math.Sin(parameters[4]) * Math.Cos(parameters[5]) - Math.Cos(parameters[3]) * Math.Sin(parameters[5]);
            double R22 = Math.Sin(parameters[3]) * Math.Sin(parameters[4]) * Math.Sin(parameters[5]) + Math.Cos(parameters[3]) * Math.Cos(parameters[5]);
            double R23 = Math.Sin(parameters[3]) * Math.Cos(parameters[4]);
            double R31 = Math.Cos(parameters[3]) * Math.Sin(parameters[4]) * Math.Cos(parameters[5]) + Math.Sin(parameters[3]) * Math.Sin(parameters[5]);
            double R32 = Math.Cos(parameters[3]) * Math.Sin(parameters[4]) * Math.Sin(parameters[5]) - Math.Sin(parameters[3]) * Math.Cos(parameters[5]);
            double R33 = Math.Cos(parameters[3]) * Math.Cos(parameters[4]);

            for (int i = 0; i < equationCount / 3; i++)
            {
                // Partial derivatives at the current parameters, each multiplied by the scale:
                // a11, a21 and a31 are with respect to the second angle, and a12, a22 and a32 with
                // respect to the third. a13, a23 and a33 are the rotated but unscaled coordinates,
                // which are the derivatives with respect to the scale.
                double a11 = parameters[6] * (-Math.Sin(parameters[4]) * Math.Cos(parameters[5]) * firstPoints[i].X - Math.Sin(parameters[4]) * Math.Sin(parameters[5]) * firstPoints[i].Y - Math.Cos(parameters[4]) * firstPoints[i].Z);
                double a12 = parameters[6] * (-R12 * firstPoints[i].X + R11 * firstPoints[i].Y);
                double a13 = R11 * firstPoints[i].X + R12 * firstPoints[i].Y + R13 * firstPoints[i].Z;
                double a21 = parameters[6] * (R11 * Math.Sin(parameters[3]) * firstPoints[i].X + R12 * Math.Sin(parameters[3]) * firstPoints[i].Y - Math.Sin(parameters[3]) * Math.Sin(parameters[4]) * firstPoints[i].Z);
                double a22 = parameters[6] * (-R22 * firstPoints[i].X + R21 * firstPoints[i].Y);
                double a23 = R21 * firstPoints[i].X + R22 * firstPoints[i].Y + R23 * firstPoints[i].Z;
                double a31 = parameters[6] * (R11 * Math.Cos(parameters[3]) * firstPoints[i].X + R12 * Math.Cos(parameters[3]) * firstPoints[i].Y - Math.Cos(parameters[3]) * Math.Sin(parameters[4]) * firstPoints[i].Z);
                double a32 = parameters[6] * (-R32 * firstPoints[i].X + R31 * firstPoints[i].Y);
                double a33 = R31 * firstPoints[i].X + R32 * firstPoints[i].Y + R33 * firstPoints[i].Z;

                // Columns 0 to 2 are the shifts, whose derivative is 1 for the matching axis and 0
                // for the others.
                coefficients[3 * i + 0, 0] = 1;
                coefficients[3 * i + 0, 1] = 0;
                coefficients[3 * i + 0, 2] = 0;
                // The first angle enters only the Y and Z rows of the rotation, so its derivative
                // in the X row is 0.
                coefficients[3 * i + 0, 3] = 0;
                coefficients[3 * i + 0, 4] = a11;
                coefficients[3 * i + 0, 5] = a12;
                coefficients[3 * i + 0, 6] = a13;

                coefficients[3 * i + 1, 0] = 0;
                coefficients[3 * i + 1, 1] = 1;
                coefficients[3 * i + 1, 2] = 0;
                // The derivative of Y with respect to the first angle is the scale times the
                // rotated Z coordinate; for Z below, it is minus the scale times the rotated Y.
                coefficients[3 * i + 1, 3] = parameters[6] * a33;
                coefficients[3 * i + 1, 4] = a21;
                coefficients[3 * i + 1, 5] = a22;
                coefficients[3 * i + 1, 6] = a23;

                coefficients[3 * i + 2, 0] = 0;
                coefficients[3 * i + 2, 1] = 0;
                coefficients[3 * i + 2, 2] = 1;
                coefficients[3 * i + 2, 3] = -parameters[6] * a23;
                coefficients[3 * i + 2, 4] = a31;
                coefficients[3 * i + 2, 5] = a32;
                coefficients[3 * i + 2, 6] = a33;
            }
        }
        /// <summary>
        /// 沿改正数方向求步长
        /// </summary>
        /// <returns>步长系数</returns>
        private double StepLength()
        {
            // Fits a parabola through the sum of squares at steps 0, 0.5 and 1 along the
            // correction, and returns the step at its vertex. If the three sums are collinear the
            // denominator is zero and the full step of 1 is used instead.
            double conduct, conduct1, conduct2, jian;
            // x1, x2 and x4 are the parameters at steps 0, 0.5 and 1 along the corrections.
            double[] x1 = new double[7];
            double[] x2 = new double[7];
            double[] x4 = new double[7];
            for (int g = 0; g < 7; g++)
            {
                x1[g] = parameters[g];
                x2[g] = parameters[g] + 0.5 * corrections[g];
                x4[g] = parameters[g] + corrections[g];
            }
            conduct = SumOfSquares(x1);
            conduct1 = SumOfSquares(x2);
            conduct2 = SumOfSquares(x4);
            // Example: sums of 4, 1 and 0 give 0.5 + 0.25 * 4 / 2 = 1, the full step, while sums
            // of 1, 0 and 1 give 0.5. The value is not limited, so it can fall below 0 or rise
            // above 1.
            jian = 0.5 + 0.25 * ((conduct - conduct2) / (conduct - 2.0 * conduct1 + conduct2));
            if (double.IsNaN(jian) || double.IsInfinity(jian)) { jian = 1.0; }
            return jian;
        }
        /// <summary>
        /// 计算误差方程组的残差平方和
        /// </summary>
        /// <param name="x0">七个参数</param>
        /// <returns>残差平方和</returns>
        private double SumOfSquares(double[] x0)
        {
            // Each call transforms every first-frame point with the candidate parameters, so one
            // StepLength call costs three full transformations.
            double[] u = TransformAll(x0);
            double qiuhe = 0.0;
            double[] L = new double[equationCount];
            for(int zj = 0; zj < equationCount / 3; zj++)
            {
                L[3 * zj] = secondPoints[zj].X;
                L[3 * zj + 1] = secondPoints[zj].Y;
                L[3 * zj + 2] = secondPoints[zj].Z;
            }
            // Squares every X, Y and Z difference and adds them, giving squared coordinate units.
            for (int zj = 0; zj < equationCount; zj++) {qiuhe += (u[zj] - L[zj]) * (u[zj] - L[zj]);}
            return qiuhe;
        }
        /// <summary>
        /// 迭代解算七参数
        /// </summary>
        /// <returns>解算得到的七参数</returns>
        public QUADATIASevenPar Solve()
        {
            // Fixed starting values are shifts of 10, angles of 0.1 radian and a scale factor of
            // 1; every Solve call restarts from them and overwrites the fields.
            parameters[0] = 10; parameters[1] = 10; parameters[2] = 10;
            parameters[3] = 0.1; parameters[4] = 0.1; parameters[5] = 0.1;
            parameters[6] = 1;

            Algorithm.Matrix e1 = new Algorithm.Matrix();
            Algorithm.Matrix e2 = new Algorithm.Matrix();
            Algorithm.Matrix e3 = new Algorithm.Matrix();
            Algorithm.Matrix e4 = new Algorithm.Matrix();
            Algorithm.Matrix e5 = new Algorithm.Matrix();
            Algorithm.Matrix e6 = new Algorithm.Matrix();
            int ri = 0;

            do
            {
                ri++;//迭代次数

                // Built from the parameters before this pass's update, so the matrix matches the
                // transformed coordinates computed next.
                BuildCoefficients();//计算增广矩阵的系数

                transformed = TransformAll(parameters);//计算第一框架点的变换后坐标


                ZHDPT tempPt = new ZHDPT();
                for (int zj = 0; zj < equationCount / 3; zj++)
                {
                    tempPt = secondPoints[zj];
                    // Residuals are observed minus computed, so solving coefficients times
                    // corrections equals residuals gives the change that shrinks the misfit.
                    residuals[3 * zj] = tempPt.X - transformed[3 * zj];
                    residuals[3 * zj + 1] = tempPt.Y - transformed[3 * zj + 1];
                    residuals[3 * zj + 2] = tempPt.Z - transformed[3 * zj + 2];
                }

                e1 = new Algorithm.Matrix(coefficients);
                e2 = new Algorithm.Matrix(equationCount, 1, residuals);
                Algorithm.LEquations leq = new Algorithm.LEquations(e1, e2);
                // e3 receives the seven-element solution, which becomes corrections.
                leq.GetRootsetGinv(e3, e4, e5, e6, 1e-13);//广义逆求解
                corrections = e3.GetData();

                // The step search needs the new corrections and the parameters before the update,
                // so it must run before the loop that adds them.
                double jian = StepLength();
                for (int zj = 0; zj < 7; zj++)
                {
                    parameters[zj] = parameters[zj] + jian * corrections[zj];
                }
            } while ((System.Math.Abs(corrections[0]) > Tolerance || System.Math.Abs(corrections[1]) > Tolerance ||
                System.Math.Abs(corrections[2]) > Tolerance || System.Math.Abs(corrections[3]) > Tolerance ||
                System.Math.Abs(corrections[4]) > Tolerance || System.Math.Abs(corrections[5]) > Tolerance ||
                System.Math.Abs(corrections[6]) > Tolerance) && ri < MaxIterations);

            // The loop ends once every unscaled correction is within Tolerance, or after
            // MaxIterations passes. No convergence flag is returned, so the last estimate is used
            // either way.
            QUADATIASevenPar result = new QUADATIASevenPar();
            result.DX = parameters[0];
            result.DY = parameters[1];
            result.DZ = parameters[2];
            result.WX = parameters[3];
            result.WY = parameters[4];
            result.WZ = parameters[5];
            // The scale goes back to the K form. Example: a factor of 0.999997 gives K = -3.
            result.K = (parameters[6] - 1) * 1e6;
            return result;
        }
    }
}
