/*
 * Corrects an antenna position given as Cartesian X, Y, Z for the height-anomaly model and moves
 * it into another frame. Each public method converts the point to latitude, longitude and height.
 * When HeightModel is 3, it lowers the height by a grid-interpolated anomaly plus a height
 * difference between the two ellipsoids, then converts back to Cartesian. Finally it applies one
 * Bursa transformation built by merging the datum's seven parameters with the second parameter
 * set. FixHeightForHZ writes the grid Model and FilePath into datumPar.pHFixGrid, so later calls
 * reuse that file choice.
 */
using System;
using System.IO;

namespace QUADATIA.CoordLib
{
    public class CORSTrans
    {
        // 坐标变换
        public static int GetShiftedAntennaPostion(string apppath, double A84, double F84, double A54, double F54, QUADATIA.CoordLib.QUADATIADatumPar datumPar, double X0, double Y0, double Z0, double RoverB, double RoverL,
            out double X1, out double Y1, out double Z1, QUADATIASevenPar par2)
        {
            // 初始化
            X1 = X0;
            Y1 = Y0;
            Z1 = Z0;
            // Any exception makes the method return -1, leaving X1..Z1 with whatever was last
            // written; success returns 1.
            try
            {
                double tmpX0 = X0;
                double tmpY0 = Y0;
                double tmpZ0 = Z0;

                double tmpB0 = 0, tmpL0 = 0, tmpH0 = 0;
                // B, L, H are taken on the A84/F84 ellipsoid and are used only by the height
                // branch below.
                Coord.XtoB(A84, F84, tmpX0, tmpY0, tmpZ0, ref tmpB0, ref tmpL0, ref tmpH0);
                if (datumPar.HeightModel == 3)//高程异常拟合
                {                
                    // The anomaly is sampled at the RoverB/RoverL passed in, not at this point's
                    // own latitude and longitude; it is 0 when no grid file is found.
                    var tmpHZ = FixHeightForHZ(datumPar, RoverB, RoverL, apppath);//获取高程异常值

                    var tmpH = GetGNHFromGuassModel(datumPar, A54, F54, tmpX0, tmpY0, tmpZ0);
                    // Example: H0 = 100, tmpH = 95 (height after the datum transform on A54/F54),
                    // anomaly 10 gives tmpH2 = 10 + (95 - 100) = 5, so the height becomes 95.
                    var tmpH2 = tmpHZ + (tmpH - tmpH0);//获取椭球高=正常高+高程异常值
                                                       //降低椭球高度
                    tmpH0 = tmpH0 - tmpH2;

                    //由基站WGS84抵消高程异常得到投影框架下改正天线坐标
                    Coord.BtoX(A84, F84, tmpB0, tmpL0, tmpH0, ref tmpX0, ref tmpY0, ref tmpZ0);
                    // The outputs change here only in the height branch; otherwise the Bursa step
                    // below works on the unchanged X0, Y0, Z0.
                    X1 = tmpX0;
                    Y1 = tmpY0;
                    Z1 = tmpZ0;
                }

                //基线向量转换
                QUADATIASevenPar newpar = Seven_Par(datumPar.SPs, par2);//七参数相加
                
                // One combined transformation is applied instead of applying datumPar.SPs and par2
                // separately.
                Coord.XtoX(Coord.ConvertEnum.Bursa, newpar, ref X1, ref Y1, ref Z1);
            }
            catch (System.Exception)
            {
                return -1;
            }

            return 1;
        }

        /// <summary>
        /// 获取偏移量
        /// </summary>
        /// <param name="A">椭球长半轴</param>
        /// <param name="F">椭球扁率</param>
        /// <param name="A1">原始椭球长半轴</param>
        /// <param name="F1">原始椭球扁率</param>
        /// <param name="datumPar">动态基准</param>
        /// <param name="X0">蓝牙天线X</param>
        /// <param name="Y0">蓝牙天线Y</param>
        /// <param name="Z0">蓝牙天线Z</param>
        /// <param name="X1">偏移后X</param>
        /// <param name="Y1">偏移后Y</param>
        /// <param name="Z1">偏移后Z</param>
        /// <param name="par2">蓝牙七参数</param>
        public static int GetShift(string apppath, double A, double F, double A1, double F1, QUADATIA.CoordLib.QUADATIADatumPar datumPar, double X0, double Y0, double Z0,
            out double X1, out double Y1, out double Z1, QUADATIASevenPar par2)
        {
            // 初始化
            X1 = X0;
            Y1 = Y0;
            Z1 = Z0;
            // Same flow as GetShiftedAntennaPostion, but the grid is sampled at the point's own B,
            // L from the A/F ellipsoid, and A1/F1 give the transformed height.
            try
            {
                double tmpX0 = X0;
                double tmpY0 = Y0;
                double tmpZ0 = Z0;

                double tmpB0 = 0, tmpL0 = 0, tmpH0 = 0;
                Coord.XtoB(A, F, tmpX0, tmpY0, tmpZ0, ref tmpB0, ref tmpL0, ref tmpH0);
                if (datumPar.HeightModel == 3)//高程异常拟合
                {
                    //高程异常值
                    var tmpNHeight = FixHeightForHZ(datumPar, tmpB0, tmpL0, apppath); 

                    //正常高
                    var tmpGHeight = GetGNHFromGuassModel(datumPar, A1, F1, tmpX0, tmpY0, tmpZ0);
                    //椭球高=正常高+高程异常值
                    var tmpEHeight = tmpNHeight + (tmpGHeight - tmpH0);

                    //降低椭球高度
                    var newEHeight = tmpH0 - tmpEHeight;

                    //由基站WGS84抵消高程异常得到投影框架下改正天线坐标
                    Coord.BtoX(A, F, tmpB0, tmpL0, newEHeight, ref tmpX0, ref tmpY0, ref tmpZ0);
                    X1 = tmpX0;
                    Y1 = tmpY0;
                    Z1 = tmpZ0;
                }

                //基线向量转换
                QUADATIASevenPar newpar = Seven_Par(datumPar.SPs, par2);//七参数相加

                Coord.XtoX(Coord.ConvertEnum.Bursa, newpar, ref X1, ref Y1, ref Z1);
            }
            catch (System.Exception)
            {
                // Returns -1 on any failure; X1..Z1 may already hold the height-corrected values.
                return -1;
            }

            return 1;
        }

        //将两个七参数合二为一
        static private QUADATIASevenPar Seven_Par(QUADATIASevenPar par1, QUADATIASevenPar par2)
        {
            // Rotations and scale are read from R after it is built, so the result assumes small
            // angles and scale.
            QUADATIASevenPar seven_par = new QUADATIASevenPar();
            Algorithm.Matrix Ra = Generate_RKMat(par1);
            Algorithm.Matrix Rb = Generate_RKMat(par2);
            // With Y = T + R·X, this gives R = Rb⁻¹·Ra and T = Rb⁻¹·(Ta − Tb), i.e. par1 applied
            // and par2 then undone; identical sets give R = I, T = 0 and all-zero parameters.
            Algorithm.Matrix R = Rb.InvertGaussJordan() * Ra;

            Algorithm.Matrix Ta = GetShiftMat(par1);
            Algorithm.Matrix Tb = GetShiftMat(par2);
            Algorithm.Matrix T = Rb.InvertGaussJordan() * (Ta - Tb);

            seven_par.DX = T[0, 0];
            seven_par.DY = T[1, 0];
            seven_par.DZ = T[2, 0];
            // Each rotation is half the difference of the opposite off-diagonal pair; for par2 all
            // zero, R = Ra and WX = (WX − (−WX)) / 2 recovers par1.WX exactly.
            seven_par.WX = (R[1, 2] - R[2, 1]) / 2;
            seven_par.WY = (-R[0, 2] + R[2, 0]) / 2;
            seven_par.WZ = (-R[1, 0] + R[0, 1]) / 2;
            // K is in parts per million: a trace of 3 × 1.000002 gives (1.000002 − 1) × 10⁶ = 2.
            seven_par.K = ((R[0, 0] + R[1, 1] + R[2, 2]) / 3 - 1) * 1000000;

            return seven_par;
        }

        static private Algorithm.Matrix Generate_RKMat(QUADATIASevenPar a)
        {
            Algorithm.Matrix R = new Algorithm.Matrix(3, 3);
            // Small-angle rotation matrix; the scale 1 + K·10⁻⁶ sits only on the diagonal, so the
            // trace alone carries K.
            R[0, 0] = 1 + a.K * 0.000001;
            R[0, 1] = a.WZ;
            R[0, 2] = -a.WY;
            R[1, 0] = -a.WZ;
            R[1, 1] = 1 + a.K * 0.000001;
            R[1, 2] = a.WX;
            R[2, 0] = +a.WY;
            R[2, 1] = -a.WX;
            R[2, 2] = 1 + a.K * 0.000001;
            return R;
        }

        static private Algorithm.Matrix GetShiftMat(QUADATIASevenPar a)
        {
            // 3×1 column of the translations, so it can be combined with the 3×3 matrices above.
            Algorithm.Matrix T = new Algorithm.Matrix(3, 1);
            T[0, 0] = a.DX;
            T[1, 0] = a.DY;
            T[2, 0] = a.DZ;
            return T;
        }

        /// <summary>
        /// 根据高斯投影模型内插改正数来做到影响改化高程计算
        /// </summary>
        /// <param name="B0">纬度</param>
        /// <param name="L0">经度</param>
        /// <returns>高程改正值</returns>
        static double FixHeightForHZ(QUADATIADatumPar datumPar, double B0, double L0,string apppath)
        {
            if (datumPar.HeightModel == 3)//高程异常拟合
            {
                // The name must be longer than 4 characters and contain a '.' after its first
                // character before the extension is read.
                if (datumPar.HGridFile != ""
                    && datumPar.HGridFile.Length > 4
                    && datumPar.HGridFile.IndexOf('.') > 0)
                {
                    //高程异常格网格式判断
                    string tmpExtentName = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3).ToUpper();
                    // The last three characters, upper-cased, pick the grid Model; any other
                    // extension leaves the previous Model in place.
                    switch (tmpExtentName)
                    {
                        case "QUADATIA":
                            datumPar.pHFixGrid.Model = 1;
                            break;
                        case "BIN":
                            datumPar.pHFixGrid.Model = 2;
                            break;
                        case "DAT":
                            datumPar.pHFixGrid.Model = 3;
                            break;
                        case "TXT":
                            datumPar.pHFixGrid.Model = 4;
                            break;
                    }

                    // The AppDataPath folder is tried before GridPath; if neither has the file,
                    // FilePath keeps its earlier value.
                    if (File.Exists(apppath + QUADATIA.AppDataPath + datumPar.HGridFile))
                    {
                        datumPar.pHFixGrid.FilePath = apppath + QUADATIA.AppDataPath + datumPar.HGridFile;
                    }
                    else if (File.Exists(apppath + QUADATIA.GridPath + datumPar.HGridFile))
                    {
                        datumPar.pHFixGrid.FilePath = apppath + QUADATIA.GridPath + datumPar.HGridFile;
                    }
                 
                    // Only an existing file is interpolated, so a stale or empty FilePath falls
                    // through to 0.
                    if (File.Exists(datumPar.pHFixGrid.FilePath))
                    {
                        double tmpHZ = Grid.GridFixHeight(datumPar.pHFixGrid, B0, L0);
                        return tmpHZ;
                    }
                }
            }
            // 0 means no anomaly correction, which the callers add unchanged.
            return 0;
        }

        /// <summary>
        /// 根据坐标获取椭球高
        /// </summary>
        static double GetGNHFromGuassModel(QUADATIADatumPar datumPar, double A, double F, double X, double Y, double Z)
        {
            //XYZ
            double X0 = X;
            double Y0 = Y;
            double Z0 = Z;
            //B L H
            double B0 = 0;
            // The point is first moved with datumPar.SPs under ConvertModel, then converted on
            // ellipsoid A/F; only the height is returned, the transformed B and L are dropped.
            double L0 = 0;
            double H0 = 0;

            //投影转换到独立坐标系

            Coord.XtoX((Coord.ConvertEnum)datumPar.ConvertModel, datumPar.SPs, ref X0, ref Y0, ref Z0);
            //计算椭球高
            Coord.XtoB(A, F, X0, Y0, Z0, ref B0, ref L0, ref H0);
            //llh
            return H0;
        }
    }
}
