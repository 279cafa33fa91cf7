/*
 * Projects geodetic coordinates to grid coordinates for many projection models, and reverses
 * datum, plane and height steps to recover geodetic coordinates. Btox picks the projection,
 * applies scale, false offsets, an optional zone prefix and axis flips, and decrypts the
 * parameters around that work. xyhtoBLH chooses between the source and local ellipsoid by
 * ConvertModel, PaneModel and the static processingmode. It calls PlaneToBLH and then, for Bursa
 * models, goes through Cartesian coordinates. PlaneToBLH undoes grids and plane fits with
 * UndoXYGrid before the inverse projection. The static fields IsEncrypted, processingmode and
 * helmertformula are shared by all calls and steer these paths.
 */
using System;
using System.IO;

namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        /// <summary>
        /// 投影面椭球膨胀方法，由参数文件设置
        /// </summary>
        public static ExpandMethod expandmethod = ExpandMethod.unknow;

        /// <summary>
        /// 将字符串按字节宽度填充至指定长度，左对齐
        /// </summary>
        public static string myPadLeft(string strTemp, int len)
        {
            // Width is counted in bytes of the default encoding, so a character that takes two
            // bytes takes two columns; text already at or past len gets no spaces, and "ab" with
            // len 5 gets three spaces after it.
            int bytes = System.Text.Encoding.Default.GetByteCount(strTemp);
            return strTemp + new string(' ', Math.Max(len, bytes) - bytes);
        }

        /// <summary>
        /// 基于投影参数由大地坐标正算平面坐标，xtoB的正问题
        /// </summary>
        /// <param name="nModel">投影类型</param>
        /// <param name="ea">椭球体长半径，单位：米</param>
        /// <param name="ef">椭球体扁率，取分母值</param>
        /// <param name="par">投影参数</param>
        /// <param name="dB">纬度，单位：弧度</param>
        /// <param name="dL">经度，单位：弧度</param>
        /// <param name="dH">高程，单位：米</param>
        /// <param name="dx">输出X坐标，单位：米</param>
        /// <param name="dy">输出Y坐标，单位：米</param>
        /// <param name="bNorth">X轴是否向北</param>
        /// <param name="bEast">Y轴是否向东</param>
        public static void Btox(ProjectionEnum nModel, double ea, double ef, QUADATIAProjPars par, double dB, double dL, ref double dH, ref double dx, ref double dy, bool bNorth, bool bEast)
        {
            bool bGauss = nModel == ProjectionEnum.Guas3 || nModel == ProjectionEnum.Guass6;
            if (IsEncrypted == 1)
            {
                // par is decrypted in place and re-encrypted at the end; the method has no early
                // return, so both steps always run together.
                par.Decrypt(par.EncryptionPWD);
            }
            // The zone and its central meridian come from Lo as in xtoB.
            if (nModel == ProjectionEnum.Guas3 && par.Add == 0)
            {
                // The zone number and the snapped central meridian are written back into par, so
                // the caller sees them: Lo of 117.3° gives (int)39.1 = 39 and Lo becomes 117°.
                par.Add = (int)(par.Lo * 180 / Math.PI / 3);
                par.Lo = (double)par.Add * 3 * Math.PI / 180;
            }
            else if (nModel == ProjectionEnum.Guass6 && par.Add == 0)
            {
                // The cast covers the degree value plus 3, and the integer division by 6 follows;
                // Lo then becomes Add·6 degrees.
                par.Add = (int)(par.Lo * 180 / Math.PI + 3) / 6;
                par.Lo = (double)par.Add * 6 * Math.PI / 180;
            }

            // A model not listed leaves dx and dy as passed in. Web_Mecator gets a zero false
            // origin because NF and EF are added below.
            switch (nModel)
            {
                case ProjectionEnum.Guas3:
                case ProjectionEnum.Guass6:
                case ProjectionEnum.Guass_Userdefine:
                    Gauss_Btox(ea, ef, par.PH, par.Bc, dB, dL, ref dH, par.Lo, ref dx, ref dy);
                    break;
                case ProjectionEnum.Mecator:
                    Mercator_Btox(ea, ef, par.PH, par.Bc, dB, dL, par.Bo, par.Lo, ref dx, ref dy);
                    break;
                case ProjectionEnum.UTM:
                    UTM_Btox(ea, ef, par.PH, par.Bc, dB, dL, par.Lo, ref dx, ref dy);
                    break;
                case ProjectionEnum.TM_South:
                    UTM_South_Btox(ea, ef, par.PH, par.Bc, dB, dL, par.Lo, ref dx, ref dy);
                    break;
                case ProjectionEnum.Lambert_1CCP:
                    Lambert_CC1SP_Btox(ea, ef, par.Bo, par.Lo, par.Ko, dB, dL, ref dx, ref dy);
                    break;
                case ProjectionEnum.Lambert_2CCP:
                    Lambert_CC2SP_Btox(ea, ef, par.Bo, par.Lo, par.B1, par.B2, dB, dL, ref dx, ref dy);
                    break;
                case ProjectionEnum.Oblique_Stereo:
                case ProjectionEnum.Double_Stereographic:
                    Stereo_Oblique_Btox(ea, ef, par.Bo, par.Lo, par.Ko, dB, dL, ref dx, ref dy);
                    break;
                case ProjectionEnum.Mecator_Oblique:
                    Mecator_Oblique_Btox(ea, ef, par.Bo, par.Lo, par.Ko, par.B1, par.B2, dB, dL, ref dx, ref dy);
                    break;
                case ProjectionEnum.Mecator_Hotine_Oblique:
                    Mecator_HotineOblique_Btox(ea, ef, par.Bo, par.Lo, par.Ko, par.B1, par.B2, dB, dL, ref dx, ref dy);
                    break;
                case ProjectionEnum.Web_Mecator:
                    Web_Mecator_Btox(par.Bo, par.Lo, 0, 0, ea, dB, dL, ref dx, ref dy);
                    break;
                case ProjectionEnum.CassiniSoldner:
                    // A fresh instance per call recomputes M0 each time; ef is passed as the
                    // inverse flattening.
                    new CassiniSoldner(par.Bo, par.Lo, ef, ea).ForwardValue(dB, dL, ref dx, ref dy);
                    break;
            }

            // The same three models that take Ko themselves in xtoB.
            if (nModel != ProjectionEnum.Mecator_Oblique && nModel != ProjectionEnum.Mecator_Hotine_Oblique && nModel != ProjectionEnum.Lambert_1CCP)
            {
                // Scale is applied before the false offsets, so NF and EF are never scaled.
                dx *= par.Ko;
                dy *= par.Ko;
            }
            dx += par.NF;
            dy += par.EF;
            // The zone number goes in front of Y, the digits xtoB strips again.
            if (bGauss && par.bAdd && par.Add != 0)
            {
                // Zone 39 and dy 500123.456789 give "39" + "500123.45679", that is 39500123.45679;
                // the value is rounded to five decimals and the sign is put back afterwards.
                double zoned = double.Parse(par.Add.ToString() + Math.Abs(dy).ToString("f5"));
                dy = dy < 0 ? -zoned : zoned;
            }
            // Axis flips come last, after offsets and the zone prefix.
            if (!bNorth)
            {
                dx = -dx;
            }
            if (!bEast)
            {
                dy = -dy;
            }
            if (IsEncrypted == 1)
            {
                par.Encrypt(par.EncryptionPWD);
            }
        }

        /// <summary>
        /// 平面坐标及高程转换为当地椭球的大地坐标与空间直角坐标
        /// </summary>
        public static void xyh2LocalXYZBLH(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double x, double y, double h, ref double B, ref double L, ref double H, ref double X, ref double Y, ref double Z)
        {
            // The ellipsoid is chosen by the LocalEllips index, so B, L, H and X, Y, Z all refer
            // to the local ellipsoid.
            QUADATIAEllipser local = tempPar.pEllipser[datumPar.LocalEllips];
            PlaneToBLH(datumPar, local, x, y, h, ref B, ref L, ref H);
            BtoX(local.A, local.F, B, L, H, ref X, ref Y, ref Z);
        }

        /// <summary>
        /// 平面坐标及高程转换为大地坐标，BLHtoxyh的逆算
        /// </summary>
        public static void xyhtoBLH(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double x, double y, double h, ref double B, ref double L, ref double H)
        {
            // A datum that BLHtoxyh refuses is refused here too.
            if (datumPar.IsEncrypted == 1)
            {
                double cx = 0, cy = 0, ch = 0;
                // The probe result is used only to check for the -9999 triple and is otherwise
                // discarded.
                BLHtoxyh(datumPar, tempPar, 0.5, 0.5, 0, ref cx, ref cy, ref ch);
                if (cx == -9999.0 && cy == -9999.0 && ch == -9999.0)
                {
                    // The same sentinel is returned in B, L and H.
                    B = L = H = -9999.0;
                    return;
                }
            }
            QUADATIAEllipser source = tempPar.pEllipser[datumPar.SouceEllips];
            QUADATIAEllipser local = tempPar.pEllipser[datumPar.LocalEllips];
            // A static flag shared by the methods of this class, set from the datum before any
            // projection step runs.
            IsEncrypted = datumPar.IsEncrypted;
            if (datumPar.ConvertModel == 3)
            {
                // The one-step parameters act on the plane coordinates of the source projection.
                UndoXYGrid(datumPar.IsEnable2ndXYGrid != 0 && datumPar.XYGridFile2 != "", datumPar.pXYGrid2, ref x, ref y);
                // The steps run in reverse: grid off, then Bursa on the plane triple, then the
                // inverse projection on the source ellipsoid; H is then taken from the
                // Bursa-adjusted h.
                XtoX_Bursa(datumPar.SPs, ref x, ref y, ref h);
                xtoB((ProjectionEnum)datumPar.ProjModel, source.A, source.F, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
                H = h;
                return;
            }
            // Without a datum model, and for the four-parameter (with processingmode 0) and
            // free-station plane steps, the plane point is a projection on the source ellipsoid.
            bool datum = datumPar.ConvertModel == 1 || datumPar.ConvertModel == 2 || datumPar.ConvertModel == 4 || datumPar.ConvertModel == 5 || processingmode == 1;
            if (!datum || (datumPar.PaneModel == 1 && processingmode == 0) || datumPar.PaneModel == 4)
            {
                PlaneToBLH(datumPar, source, x, y, h, ref B, ref L, ref H);
                return;
            }
            // Otherwise the plane point is a projection on the local ellipsoid.
            PlaneToBLH(datumPar, local, x, y, h, ref B, ref L, ref H);
            if (datumPar.ConvertModel == 4)
            {
                // Polynomial regression works on B, L, H directly and needs no Cartesian step.
                Malaysian.CalPolyRegBackward(ref B, ref L, ref H, datumPar.PolyRegression);
                return;
            }
            // For ConvertModel 5 no transformation is applied here; the point only passes from the
            // local to the source ellipsoid through X, Y, Z.
            double X = 0, Y = 0, Z = 0;
            BtoX(local.A, local.F, B, L, H, ref X, ref Y, ref Z);
            if (datumPar.ConvertModel == 1 || datumPar.ConvertModel == 2)
            {
                // helmertformula 0 selects one inverse Bursa routine and any other value selects
                // the other.
                if (helmertformula == 0)
                {
                    XtoX_Bursa_Simple_False__(datumPar.SPs, ref X, ref Y, ref Z);
                }
                else
                {
                    X2XBursa_Inverse(datumPar.SPs, ref X, ref Y, ref Z);
                }
            }
            XtoB(source.A, source.F, X, Y, Z, ref B, ref L, ref H);
        }

        /// <summary>
        /// Undoes the second XY grid, the plane step and the height fit of BLHtoxyh, then projects
        /// back on the ellipsoid <paramref name="ell"/>.
        /// </summary>
        private static void PlaneToBLH(QUADATIADatumPar datumPar, QUADATIAEllipser ell, double x, double y, double h, ref double B, ref double L, ref double H)
        {
            // Set here as well because xyh2LocalXYZBLH calls this method without going through
            // xyhtoBLH.
            IsEncrypted = datumPar.IsEncrypted;
            // The second grid comes off first, before the plane step is undone.
            UndoXYGrid(datumPar.IsEnable2ndXYGrid != 0 && datumPar.XYGridFile2 != "", datumPar.pXYGrid2, ref x, ref y);
            // fx, fy hold the point without the second grid but still before the plane step; some
            // height fits use them.
            double fx = x, fy = y;
            // A PaneModel not listed leaves x and y unchanged.
            switch (datumPar.PaneModel)
            {
                case 1:
                    xtox_false(datumPar.FPs, ref x, ref y);
                    break;
                case 2:
                    TGO_xtox_false(datumPar.TFPs, ref x, ref y);
                    break;
                case 3:
                    UndoXYGrid(datumPar.XYGridFile != null, datumPar.pXYGrid, ref x, ref y);
                    break;
                case 4:
                    Free_xtox_false(datumPar.FFPs, ref x, ref y);
                    break;
                case 5:
                    Malaysian.CalPolyFitBackward(ref x, ref y, datumPar.PolyFit);
                    break;
            }
            xtoB((ProjectionEnum)datumPar.ProjModel, ell.A, ell.F, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
            // The height from the inverse projection is discarded; H starts from h and receives
            // only the height fit below.
            H = h;
            if (datumPar.HeightModel == 1 && datumPar.HFixModel != 0)
            {
                // With processingmode 0 the fit was taken at the source projection, which is the
                // plane point before the plane step.
                H += HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HPs, processingmode == 0 ? x : fx, processingmode == 0 ? y : fy);
            }
            else if (datumPar.HeightModel == 2)
            {
                // The TGO fit always uses the point before the plane step, whatever processingmode
                // is.
                H += TGOHFixCalus(datumPar.THPs, fx, fy);
            }
            else if (datumPar.HeightModel == 4)
            {
                // The free-station fit uses the B and L just computed, not plane coordinates.
                H += FreeHFixCalus(datumPar.FHPs, B, L);
            }
        }

        /// <summary>
        /// Takes off the correction an XY grid adds at the point, found by fixed-point iteration.
        /// </summary>
        private static void UndoXYGrid(bool enabled, ZHDBINHead grid, ref double x, ref double y)
        {
            // A disabled grid or a missing file leaves x and y unchanged without reporting
            // anything.
            if (!enabled || !File.Exists(grid.FilePath))
            {
                return;
            }
            // The grid correction is looked up at the current estimate and subtracted from the
            // original point three times, solving x = x0 − dNorth(x). With a constant 0.2 m shift
            // the first pass already gives x0 − 0.2. dNorth goes to x and dEast to y because x
            // points north.
            double x0 = x, y0 = y;
            for (int i = 0; i < 3; i++)
            {
                double dEast = 0, dNorth = 0;
                if (Grid.GridFixXY(grid, x, y, ref dEast, ref dNorth) == -1.0)
                {
                    // A lookup failure keeps the last estimate; a failure on the first pass leaves
                    // the input unchanged.
                    return;
                }
                x = x0 - dNorth;
                y = y0 - dEast;
            }
        }
    }
}
