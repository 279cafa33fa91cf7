/*
 * Estimates three-dimensional transformation parameters between two point sets and writes the
 * solved terms into a QUADATIASevenPar. Each solver builds one design row per coordinate axis per
 * point, with b holding the coordinate differences, and hands both to borg. BursaWolfThree is the
 * driver for geodetic input. It projects each point's B and L to plane coordinates and fits a
 * plane four-parameter transform to get the rotation about the vertical. It then removes that
 * rotation from the target points, solves the remaining terms with QUADATIAVerlet77, and finally
 * shifts DZ by the mean height misfit.
 */
using System;
namespace QUADATIA.CoordLib
{
    public partial class Coord
    {

        //================布尔沙=====================
        private static bool BursaWolfThree(QUADATIACalusSeven[] pts, int num,
                   ProjectionEnum projection, double L0, double a, double x0, double y0, QUADATIAProjPars proj,
                   ref QUADATIASevenPar sevenPar)
        {
            // Fewer than three common points leaves sevenPar untouched and returns false.
            if (num < 3) return false;
            ZHDPT[] pt1 = new ZHDPT[num];
            ZHDPT[] pt2 = new ZHDPT[num];
            QUADATIACalusFour[] fourPts = new QUADATIACalusFour[num];
            double N;
            N = 0.0;
            for (int i = 0; i < num; i++)
            {
                double sX, sY;
                sX = 0.0;
                sY = 0.0;
                // The projected plane coordinates serve as the four-parameter source and, with
                // height H, as the 3-D source pt1. The target pairs x and y with height h.
                Coord.Btox(projection, L0, a, proj, pts[i].B, pts[i].L, ref N, ref sX, ref sY, true, true);
                fourPts[i].SX = sX;
                fourPts[i].SY = sY;
                fourPts[i].DX = pts[i].x;
                fourPts[i].DY = pts[i].y;
                pt1[i].X = sX;
                pt1[i].Y = sY;
                pt1[i].Z = pts[i].H;

                pt2[i].X = pts[i].x;
                pt2[i].Y = pts[i].y;
                pt2[i].Z = pts[i].h;
            }

            QUADATIAFourPar Sparam = new QUADATIAFourPar();
            GetFourPar(fourPts, num, ref Sparam);
            // f is the negated plane rotation. Applying it through xtox with zero shift and unit
            // scale rotates each target point back, so the 3-D solve does not have to find that
            // rotation.
            double f = -Sparam.T;
            ZHDPT[] temPts = new ZHDPT[num];
            for (int i = 0; i < num; i++)
            {
                double dx = fourPts[i].DX;
                double dy = fourPts[i].DY;
                QUADATIAFourPar sparam = new QUADATIAFourPar();
                sparam.DX = 0.0;
                sparam.DY = 0.0;
                sparam.T = f;
                sparam.K = 1.0;
                xtox(sparam, ref dx, ref dy);
                temPts[i].X = dx;
                temPts[i].Y = dy;
                temPts[i].Z = pts[i].h;
            }
            // The rotated targets are passed as the first point set and the projected sources as
            // the second. The plane rotation is then put back into WZ as -f, which equals
            // Sparam.T.
            QUADATIAVerlet77(num, temPts, pt1, ref sevenPar);
            sevenPar.WZ = -f;

            double mz = 0;
            for (int i = 0; i < num; i++)
            {
                double x = pt1[i].X;
                double y = pt1[i].Y;
                double z = pt1[i].Z;
                XtoX_Bursa_False(sevenPar, ref x, ref y, ref z);
                double xy = System.Math.Sqrt(System.Math.Pow((x - pt2[i].X), 2) + System.Math.Pow((y - pt2[i].Y), 2));
                double mz1 = (z - pt2[i].Z);
                mz += mz1;
            }
            // A mean height misfit above 0.02 in magnitude is added to DZ. For example, misfits of
            // 0.03, 0.05 and 0.01 average 0.03, so DZ grows by 0.03; an average of 0.015 leaves DZ
            // unchanged.
            if (System.Math.Abs(mz / num) > 0.02)
            {
                sevenPar.DZ += mz / num;
            }
            return true;
        }

        /// <summary>
        /// Three columns per point, one per shift. Unlike the other solvers, this one has no
        /// minimum-point check.
        /// </summary>
        private static bool FourPar(int num, ZHDPT[] pt1, ZHDPT[] pt2, ref QUADATIASevenPar sevenPar)
        {
            int i, j;
            int N = num;

            // a is row-major with n columns and three rows per point, so entry (point i, axis j,
            // column c) sits at i*3n + j*n + c. With n = 3 here, that is i*9 + j*3 + c.
            double[] a = new double[N * 3 * 3];
            double[] b = new double[N * 3];
            double[] ata = new double[N * 3 * N * 3];

            for (i = 0; i < N; i++)
            {
                j = 0;
                a[i * 9 + j * 3 + 0] = 1.0;
                a[i * 9 + j * 3 + 1] = 0.0;
                a[i * 9 + j * 3 + 2] = 0.0;
                j++;
                a[i * 9 + j * 3 + 0] = 0.0;
                a[i * 9 + j * 3 + 1] = 1.0;
                a[i * 9 + j * 3 + 2] = 0.0;
                j++;
                a[i * 9 + j * 3 + 0] = 0.0;
                a[i * 9 + j * 3 + 1] = 0.0;
                a[i * 9 + j * 3 + 2] = 1.0;

                b[i * 3 + 0] = pt2[i].X - pt1[i].X;
                b[i * 3 + 1] = pt2[i].Y - pt1[i].Y;
                b[i * 3 + 2] = pt2[i].Z - pt1[i].Z;
            }
            int m = N * 3;
            int n = 3;
            int info = borg(a, m, n, b, ata);
            // The solution is read from the leading entries of b, and only when info is nonzero.
            // Rotations and K are set to zero here.
            if (info != 0)
            {
                sevenPar.DX = b[0];
                sevenPar.DY = b[1];
                sevenPar.DZ = b[2];
                sevenPar.WX = 0.0;
                sevenPar.WY = 0.0;
                sevenPar.WZ = 0.0;
                sevenPar.K = 0.0;
            }
            return true;
        }

        /// <summary>
        /// Six columns per point: three shifts, two rotation terms and a scale term. WZ is always
        /// written as zero here, and BursaWolfThree fills it afterwards.
        /// </summary>
        private static bool QUADATIAVerlet77(int num, ZHDPT[] pt1, ZHDPT[] pt2, ref QUADATIASevenPar sevenPar)
        {
            int i, j;
            int N = num;

            if (num < 3) return false;

            double[] a = new double[N * 3 * 6];
            double[] b = new double[N * 3];
            double[] ata = new double[N * 3 * N * 3];

            for (i = 0; i < N; i++)
            {
                j = 0;
                a[i * 18 + j * 6 + 0] = 1.0;
                a[i * 18 + j * 6 + 1] = 0.0;
                a[i * 18 + j * 6 + 2] = 0.0;
                a[i * 18 + j * 6 + 3] = 0.0;
                a[i * 18 + j * 6 + 4] = -pt1[i].Z;
                a[i * 18 + j * 6 + 5] = pt1[i].X;

                j++;
                a[i * 18 + j * 6 + 0] = 0.0;
                a[i * 18 + j * 6 + 1] = 1.0;
                a[i * 18 + j * 6 + 2] = 0.0;
                a[i * 18 + j * 6 + 3] = pt1[i].Z;
                a[i * 18 + j * 6 + 4] = 0;
                a[i * 18 + j * 6 + 5] = pt1[i].Y;

                j++;
                a[i * 18 + j * 6 + 0] = 0.0;
                a[i * 18 + j * 6 + 1] = 0.0;
                a[i * 18 + j * 6 + 2] = 1.0;
                a[i * 18 + j * 6 + 3] = -pt1[i].Y;
                a[i * 18 + j * 6 + 4] = pt1[i].X;
                a[i * 18 + j * 6 + 5] = pt1[i].Z;

                b[i * 3 + 0] = pt2[i].X - pt1[i].X;
                b[i * 3 + 1] = pt2[i].Y - pt1[i].Y;
                b[i * 3 + 2] = pt2[i].Z - pt1[i].Z;
            }
            int  m = N * 3;
            int n = 6;
            int info = borg(a, m, n, b, ata);
            if (info != 0)
            {
                sevenPar.DX = b[0];
                sevenPar.DY = b[1];
                sevenPar.DZ = b[2];
                sevenPar.WX = b[3];
                sevenPar.WY = b[4];
                sevenPar.WZ = 0.0;
                // The scale term is stored multiplied by 1,000,000, so a solved 0.0000025 becomes
                // K = 2.5.
                sevenPar.K = b[5] * 1000000.0;
            }
            return true;
        }

        /// <summary>
        /// Full seven-column form. Each point's rows carry the three shifts, three rotation columns
        /// built from the source coordinates, and the source coordinate itself as the scale column.
        /// </summary>
        private static bool BursaWolfSeven(int num, ZHDPT[] pt1, ZHDPT[] pt2, ref QUADATIASevenPar sevenPar)
        {
            int i, j;
            int N = num;
            if (num < 3) return false;
            double[] a = new double[N * 3 * 7];
            double[] b = new double[N * 3];
            double[] ata = new double[N * 3 * N * 3];


            for (i = 0; i < N; i++)
            {
                j = 0;
                a[i * 21 + j * 7 + 0] = 1.0;
                a[i * 21 + j * 7 + 1] = 0.0;
                a[i * 21 + j * 7 + 2] = 0.0;
                a[i * 21 + j * 7 + 3] = 0.0;
                a[i * 21 + j * 7 + 4] = -pt1[i].Z;
                a[i * 21 + j * 7 + 5] = pt1[i].Y;
                a[i * 21 + j * 7 + 6] = pt1[i].X;

                j++;
                a[i * 21 + j * 7 + 0] = 0.0;
                a[i * 21 + j * 7 + 1] = 1.0;
                a[i * 21 + j * 7 + 2] = 0.0;
                a[i * 21 + j * 7 + 3] = pt1[i].Z;
                a[i * 21 + j * 7 + 4] = 0.0;
                a[i * 21 + j * 7 + 5] = -pt1[i].X;
                a[i * 21 + j * 7 + 6] = pt1[i].Y;

                j++;
                a[i * 21 + j * 7 + 0] = 0.0;
                a[i * 21 + j * 7 + 1] = 0.0;
                a[i * 21 + j * 7 + 2] = 1.0;
                a[i * 21 + j * 7 + 3] = -pt1[i].Y;
                a[i * 21 + j * 7 + 4] = pt1[i].X;
                a[i * 21 + j * 7 + 5] = 0.0;
                a[i * 21 + j * 7 + 6] = pt1[i].Z;

                b[i * 3 + 0] = pt2[i].X - pt1[i].X;
                b[i * 3 + 1] = pt2[i].Y - pt1[i].Y;
                b[i * 3 + 2] = pt2[i].Z - pt1[i].Z;
            }
            int  m = N * 3;
            int n = 7;
            int info = borg(a, m, n, b, ata);
            // When info is zero, sevenPar keeps its incoming values, yet true is still returned.
            if (info != 0)
            {
                sevenPar.DX = b[0];
                sevenPar.DY = b[1];
                sevenPar.DZ = b[2];
                sevenPar.WX = b[3];
                sevenPar.WY = b[4];
                sevenPar.WZ = b[5];
                sevenPar.K = b[6] * 1000000.0;
            }
            return true;
        }
    }
}
