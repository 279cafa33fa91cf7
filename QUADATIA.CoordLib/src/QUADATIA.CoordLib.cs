/*
 * Converts a geodetic latitude, longitude and ellipsoidal height into projected plane coordinates
 * and a height on a configured local datum. Latitude and longitude are in radians, and the second
 * overload also reports latitude and longitude on the target datum. Both overloads first check
 * encrypted parameter sets against a device list and an expiry date, and they write -9999.0 to x,
 * y and h when that check fails. They then follow one of three routes: a latitude/longitude
 * correction grid, a datum shift chosen by ConvertModel followed by an optional plane fit and
 * height fix, or a plain projection handed to XtoX. After that, an optional second XY grid shifts
 * x and y, and an optional height grid replaces h. State is shared through Coord's static fields
 * (IsEncrypted, IsMsgBoxShowed, ReceiverID, Now_Year/Now_Month/Now_Day, processingmode) and
 * through the grid objects on datumPar, whose Model and FilePath these methods overwrite.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;
using System.Reflection;




namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        #region 转换



        /// <summary>
        /// Results come back through the ref outputs x, y and h. On the licence failure paths only
        /// these three are set, each to -9999.0, which serves as the failure value.
        /// </summary>
        public static void BLHtoxyh(
           QUADATIADatumPar datumPar, QUADATIATempPar tempPar,
           double B, double L, double H,
           ref double x, ref double y, ref double h
           )
        {
            // Copies the parameter set's flag into the shared static IsEncrypted, so the field
            // reflects the most recent call. Only the value 1 turns on the device and expiry
            // checks.
            IsEncrypted = datumPar.IsEncrypted;
            if (IsEncrypted == 1)
            {
                if (datumPar.IsLimitDevice)
                {
                    // The device list is split on commas and each entry is compared exactly with
                    // Coord.ReceiverID. An entry with surrounding spaces does not match: "A1, B2"
                    // yields " B2", which differs from "B2".
                    string[] receiverIDs = datumPar.LimitedDeviceID.Split(',');
                    bool IsMatch = false;
                    for (int i = 0; i < receiverIDs.Length; i++)
                        if (receiverIDs[i] == Coord.ReceiverID)
                        {
                            IsMatch = true;
                            break;
                        }
                    // No listed device matched, so the outputs get the -9999.0 failure value and
                    // the whole conversion is skipped.
                    if (!IsMatch)
                    {
                        x = -9999.0;
                        y = -9999.0;
                        h = -9999.0;
                        return;
                    }
                }
                // The DateTime constructor throws ArgumentOutOfRangeException if the stored year,
                // month and day do not form a valid date.
                DateTime expirationDate = new DateTime(datumPar.expirDateYear, datumPar.expirDateMonth, datumPar.expirDateDay);

                // The current date comes from the static Now_Year, Now_Month and Now_Day fields,
                // not the system clock. These must hold a valid date before the call, because zero
                // components make this constructor throw.
                DateTime currentDate = new DateTime(Coord.Now_Year, Coord.Now_Month, Coord.Now_Day);
                // The comparison is strict, so a parameter set that expires today still converts
                // and fails from the next day on.
                if (expirationDate < currentDate)
                {
                    // IsMsgBoxShowed is static and set here, so the expiry message appears once
                    // until the flag is cleared. Every later expired call still returns the
                    // failure value.
                    if (!IsMsgBoxShowed)
                    {
                        MessageBox.Show("参数文件已过期!");
                        IsMsgBoxShowed = true;
                    }
                    x = -9999.0;
                    y = -9999.0;
                    h = -9999.0;
                    return;
                }
            }

            // Geocentric X, Y, Z buffers, filled and shifted by the datum-conversion branches.
            double dX, dY, dZ;
            dX = 0.0;
            dY = 0.0;
            dZ = 0.0;

            double H0;
            double H_old;
            // x_old and y_old hold the input point projected on the source ellipsoid before any
            // datum shift. The HR model outside processing mode 1, the Hebrew and FreeParam plane
            // models, and the TGO height fix in mode 0 read these instead of the shifted x and y.
            double x_old, y_old;


            //---[高级坐标定义]---
            double CorrectB;
            double CorrectL;
            double CorrectH;

            double xtemp, ytemp;

            // CorrectH keeps the input ellipsoidal height because H is overwritten by XtoB and
            // passed by ref to later calls. The mode-0 height fixes and the height grid restart
            // from it.
            CorrectH = H;

            H0 = 0.0;

            // h starts as the input height. The B/L grid route returns this value unless the
            // height grid later replaces it.
            h = H;
            xtemp = ytemp = 0.0;

            double CorrectDB, CorrectDL;
            double OriginalB, OriginalL;

            // OriginalB and OriginalL keep the input position because B and L are overwritten by
            // the datum-shift branches. Every B, L and height grid lookup uses these originals.
            OriginalB = B;
            OriginalL = L;
            CorrectB = CorrectL = 0;

            // Route 1 runs when both the latitude and longitude correction grids are enabled and
            // named. It bypasses ConvertModel, PaneModel and the height fixes entirely.
            if (datumPar.IsEnableBGrid != 0 && datumPar.IsEnableLGrid != 0 && datumPar.BGridFile != "" && datumPar.LGridFile != "")
            {
                string appPath = GetAppPath();

                // Grid model 4 is forced for both the B and L grids; this is the same code the
                // height grid uses for a .GRD suffix.
                datumPar.pBFixGrid.Model = 4;
                // The grid file is looked for first under GeoPath and then under data beside the
                // application. If neither exists, FilePath keeps whatever value it already had.
                if (System.IO.File.Exists(appPath + "\\GeoPath\\" + datumPar.BGridFile))
                {
                    datumPar.pBFixGrid.FilePath = appPath + "\\GeoPath\\" + datumPar.BGridFile;
                }
                else if (System.IO.File.Exists(appPath + "\\data\\" + datumPar.BGridFile))
                {
                    datumPar.pBFixGrid.FilePath = appPath + "\\data\\" + datumPar.BGridFile;
                }
                // Both correction grids are sampled at the input position, and the returned value
                // is treated as ten-thousandths of an arc-second.
                CorrectDB = Coord.GridFixHeight(datumPar.pBFixGrid, OriginalB, OriginalL);
                // Converts the correction to radians before it is subtracted from B. For example,
                // a grid value of 36000 is 3.6 arc-seconds, or 0.001 degrees, or about 1.745e-5
                // rad.
                CorrectDB = CorrectDB / 10000.0 / 3600.0 / 180.0 * Math.PI;
                CorrectB = B - CorrectDB;

                datumPar.pLFixGrid.Model = 4;
                if (System.IO.File.Exists(appPath + "\\GeoPath\\" + datumPar.LGridFile))
                {
                    datumPar.pLFixGrid.FilePath = appPath + "\\GeoPath\\" + datumPar.LGridFile;
                }
                else if (System.IO.File.Exists(appPath + "\\data\\" + datumPar.LGridFile))
                {
                    datumPar.pLFixGrid.FilePath = appPath + "\\data\\" + datumPar.LGridFile;
                }
                CorrectDL = Coord.GridFixHeight(datumPar.pLFixGrid, OriginalB, OriginalL);
                CorrectDL = CorrectDL / 10000.0 / 3600.0 / 180.0 * Math.PI;
                CorrectL = L - CorrectDL;

                // Projects the corrected position on the local ellipsoid. H goes in by ref, but h
                // was already set from the input height and is not refreshed here.
                Coord.Btox((QUADATIA.CoordLib.Coord.ProjectionEnum)datumPar.ProjModel,
                    tempPar.pEllipser[datumPar.LocalEllips].A,
                    tempPar.pEllipser[datumPar.LocalEllips].F,
                    datumPar.PPs, CorrectB, CorrectL, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);

            }
            else
            {


                // Routes 2 and 3 start here. xtemp and ytemp receive the input point projected on
                // the source ellipsoid, which the Plane height fix uses in processing mode 0; h is
                // passed by ref.
                Coord.Btox((QUADATIA.CoordLib.Coord.ProjectionEnum)datumPar.ProjModel,
                           tempPar.pEllipser[datumPar.SouceEllips].A,
                           tempPar.pEllipser[datumPar.SouceEllips].F,
                           datumPar.PPs, B, L, ref h, ref xtemp, ref ytemp, datumPar.PPs.North, datumPar.PPs.Eath);


                // Route 2 runs when a datum conversion is configured. ConvertModel picks the
                // sub-branch, and processingmode decides what happens for models other than
                // Molodensky, Veress and PolyReg.
                if (datumPar.ConvertModel != ((int)QUADATIA.CoordLib.Coord.ConvertEnum.None))
                {
                    //-----------XYZ-----------
                    H_old = CorrectH;
                    x_old = 0.0;
                    y_old = 0.0;

                    // A second source-ellipsoid projection, from the unchanged input B and L and
                    // the saved height, fills x_old and y_old.
                    Coord.Btox((QUADATIA.CoordLib.Coord.ProjectionEnum)datumPar.ProjModel,
                           tempPar.pEllipser[datumPar.SouceEllips].A,
                           tempPar.pEllipser[datumPar.SouceEllips].F,
                           datumPar.PPs, B, L, ref H_old, ref x_old, ref y_old, datumPar.PPs.North, datumPar.PPs.Eath);
                    //-----------XYZ-----------

                    if (datumPar.ConvertModel == ((int)QUADATIA.CoordLib.Coord.ConvertEnum.Molodensky) ||
                        datumPar.ConvertModel == ((int)QUADATIA.CoordLib.Coord.ConvertEnum.Veress))
                    {
                        // The datum shift has three steps: geodetic to geocentric on the source
                        // ellipsoid, XtoX with the SPs parameters, then geocentric back to
                        // geodetic on the local ellipsoid. B, L and H are overwritten with
                        // local-datum values, which the Free height fix later reads.
                        Coord.BtoX(tempPar.pEllipser[datumPar.SouceEllips].A,
                                     tempPar.pEllipser[datumPar.SouceEllips].F,
                                     B, L, H, ref dX, ref dY, ref dZ);
                        //-------------------WGS84转转到目的坐标系----------------
                        Coord.XtoX((Coord.ConvertEnum)datumPar.ConvertModel,
                               datumPar.SPs,
                               ref dX, ref dY, ref dZ);

                        //----------------------计算纬度初值-------------
                        Coord.XtoB
                              (tempPar.pEllipser[datumPar.LocalEllips].A,
                               tempPar.pEllipser[datumPar.LocalEllips].F,
                               dX, dY, dZ,
                                ref B, ref L, ref H);

                        // h takes the local ellipsoidal height before Btox receives H by ref.
                        h = H;
                        Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel,
                            tempPar.pEllipser[datumPar.LocalEllips].A,
                            tempPar.pEllipser[datumPar.LocalEllips].F,
                             datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);

                        // For UserType 3 and above, h is zeroed. A later Plane or TGO fix in
                        // processing mode 0 restarts from the input height, while the other fixes
                        // subtract from zero.
                        if (datumPar.UserType >= 3)
                            h = 0;
                    }
                    else if (datumPar.ConvertModel == ((int)QUADATIA.CoordLib.Coord.ConvertEnum.PolyReg))
                    {

                        // PolyReg replaces the geocentric shift with a polynomial mapping that
                        // rewrites B, L and H in place, and the result is then projected on the
                        // local ellipsoid.
                        Malaysian.CalPolyRegForward(ref B, ref L, ref H, datumPar.PolyRegression);
                        h = H;
                        Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel,
                             tempPar.pEllipser[datumPar.LocalEllips].A,
                             tempPar.pEllipser[datumPar.LocalEllips].F,
                              datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);

                        if (datumPar.UserType >= 3)
                            h = 0;

                    }
                    else if (QUADATIA.CoordLib.Coord.processingmode == 1)
                    {
                        //Pocket模式下计算7参数方法
                        QUADATIASevenPar spars = new QUADATIASevenPar();
                        // In processing mode 1, any other ConvertModel runs as a Bursa shift. Its
                        // seven-parameter object has every field set to zero and, for encrypted
                        // sets, goes through Encrypt with the set's password; datumPar.SPs is not
                        // used here.
                        spars.DX = 0;
                        spars.DY = 0;
                        spars.DZ = 0;
                        spars.WX = 0;
                        spars.WZ = 0;
                        spars.WY = 0;
                        spars.K = 0;
                        if (datumPar.IsEncrypted == 1)
                            spars.Encrypt(datumPar.EncryptionPWD); 
                        Coord.BtoX(tempPar.pEllipser[datumPar.SouceEllips].A,
                                tempPar.pEllipser[datumPar.SouceEllips].F,
                                B, L, H, ref dX, ref dY, ref dZ);
                        // The Bursa model is used whatever datumPar.ConvertModel says.
                        Coord.XtoX((Coord.ConvertEnum)Coord.ConvertEnum.Bursa,
                               spars,
                               ref dX, ref dY, ref dZ);

                        Coord.XtoB
                              (tempPar.pEllipser[datumPar.LocalEllips].A,
                               tempPar.pEllipser[datumPar.LocalEllips].F,
                               dX, dY, dZ,
                                ref B, ref L, ref H);

                        h = H;
                        // Unlike the other branches, this one passes h rather than H by ref to the
                        // projection.
                        Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel,
                            tempPar.pEllipser[datumPar.LocalEllips].A,
                            tempPar.pEllipser[datumPar.LocalEllips].F,
                             datumPar.PPs, B, L, ref h, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);

                        if (datumPar.UserType >= 3)
                            h = 0;

                    }
                    else
                    {
                        // Outside processing mode 1, any other ConvertModel gets a plain
                        // source-ellipsoid projection with no datum shift.
                        Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel,
                            tempPar.pEllipser[datumPar.SouceEllips].A,
                            tempPar.pEllipser[datumPar.SouceEllips].F,
                             datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        h = H;
                    }

                    //----------------------END----------------

                    if (datumPar.PaneModel != (int)PaneModelEnum.None)
                    {
                        // HR plane fit: in processing mode 1 it adjusts the datum-shifted x and y.
                        // Otherwise it adjusts x_old and y_old and copies them over, discarding
                        // the shifted x and y.
                        if (datumPar.PaneModel == (int)PaneModelEnum.HR)
                        {
                            if (QUADATIA.CoordLib.Coord.processingmode == 1)
                                Coord.xtox(datumPar.FPs, ref x, ref y);
                            else
                            {
                                Coord.xtox(datumPar.FPs, ref x_old, ref y_old);
                                x = x_old;
                                y = y_old;
                            }

                        }
                        // This chain starts with a separate if, so it is evaluated after the HR
                        // block. FLAT fits the current x and y in place.
                        if (datumPar.PaneModel == (int)PaneModelEnum.FLAT)
                        {
                            Malaysian.CalPolyFitForward(ref x, ref y, datumPar.PolyFit);

                        }
                        else if (datumPar.PaneModel == (int)PaneModelEnum.Hebrew)
                        {
                            // Hebrew, and FreeParam below, always start from the source projection
                            // x_old and y_old and replace x and y with the result.
                            Coord.TGO_xtox(datumPar.TFPs, ref x_old, ref y_old);
                            x = x_old;
                            y = y_old;

                        }
                        else if (datumPar.PaneModel == (int)PaneModelEnum.FreeParam)
                        {
                            Coord.Free_xtox(datumPar.FFPs, ref x_old, ref y_old);
                            x = x_old;
                            y = y_old;
                        }
                        else if (datumPar.PaneModel == ((int)PaneModelEnum.XYGrid))
                        {
                            // Only a null file name skips the grid. The file is not searched for;
                            // it is read from pXYGrid.FilePath as already set.
                            if (datumPar.XYGridFile != null)
                            {
                                if (File.Exists(datumPar.pXYGrid.FilePath))
                                {
                                    double deltaX = 0.0, deltaY = 0.0;
                                    // GridFixXY takes deltaY before deltaX. A return value of -1
                                    // means no correction, and x and y stay unchanged.
                                    double height = GridFixXY(datumPar.pXYGrid, x, y, ref deltaY, ref deltaX);
                                    if (height != -1)
                                    {
                                        x = x + deltaX;
                                        y = y + deltaY;
                                    }
                                }
                            }

                        }
                    }

                    //计算最终高程
                    if (datumPar.HeightModel == ((int)HeightModeEnum.Plane) && datumPar.HFixModel != (int)HFixEnum.None)
                    {
                        // Plane height fix: in processing mode 0, h restarts from the input height
                        // and the correction is taken at xtemp, ytemp. In mode 1 the correction,
                        // taken at the final x, y, is subtracted from the current h. For example,
                        // an input of 100.0 with a correction of 2.5 gives 97.5 in mode 0,
                        // whatever the branch had set h to.
                        if (QUADATIA.CoordLib.Coord.processingmode == 0)
                        {
                            h = CorrectH; //B,L,H的H
                            h = h - Coord.HFixCalus((Coord.HFixEnum)datumPar.HFixModel, datumPar.HPs, xtemp, ytemp);
                        }
                        else
                        {
                            h = h - Coord.HFixCalus((Coord.HFixEnum)datumPar.HFixModel, datumPar.HPs, x, y);
                        }
                    }
                    else if (datumPar.HeightModel == ((int)HeightModeEnum.TGO))
                    {
                        // The TGO height fix follows the same mode split, using x_old and y_old in
                        // mode 0.
                        if (QUADATIA.CoordLib.Coord.processingmode == 0)
                        {
                            h = CorrectH;
                            h = h - Coord.TGOHFixCalus(datumPar.THPs, x_old, y_old);
                        }
                        else
                        {
                            h = h - Coord.TGOHFixCalus(datumPar.THPs, x, y);
                        }

                    }
                    else if (datumPar.HeightModel == ((int)HeightModeEnum.Free))
                    {
                        // The Free height fix looks up its correction at B, L. These are
                        // local-datum values after Molodensky, Veress, Bursa or PolyReg, and the
                        // input values otherwise.
                        h = h - Coord.FreeHFixCalus(datumPar.FHPs, B, L);
                    }
                }
                else
                {
                    // Route 3, with no datum conversion: the source-ellipsoid projection and h go
                    // through XtoX with ConvertModel and SPs. Here XtoX works on plane coordinates
                    // rather than geocentric XYZ.
                    Coord.Btox((QUADATIA.CoordLib.Coord.ProjectionEnum)datumPar.ProjModel,
                         tempPar.pEllipser[datumPar.SouceEllips].A,
                         tempPar.pEllipser[datumPar.SouceEllips].F,
                         datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);

                    h = H;
                    Coord.XtoX((QUADATIA.CoordLib.Coord.ConvertEnum)datumPar.ConvertModel,
                         datumPar.SPs, ref x, ref y, ref h);

                }
            }

            // The second XY grid runs after every route, including the B/L grid route, and shifts
            // the final x and y the same way the first one does.
            if (datumPar.IsEnable2ndXYGrid != 0)
            {
                // Only an empty name skips this grid. The file is read from pXYGrid2.FilePath as
                // already set.
                if (datumPar.XYGridFile2 != "")
                {
                    if (System.IO.File.Exists(datumPar.pXYGrid2.FilePath))
                    {
                        double deltaX = 0.0, deltaY = 0.0;
                        double height = GridFixXY(datumPar.pXYGrid2, x, y, ref deltaY, ref deltaX);
                        if (height != -1)
                        {
                            x = x + deltaX;
                            y = y + deltaY;
                        }
                    }
                }
            }
            // The height grid runs only for the Grid height model with UserType 1 or less. When it
            // runs, it replaces h from every earlier step.
            if (datumPar.HeightModel == ((int)HeightModeEnum.Grid) && datumPar.UserType <= 1)
            {
                // The length check ensures at least four characters, so the three-character suffix
                // can be read. For example, "geoid.ggf" gives "GGF" and grid model 2; an unknown
                // suffix leaves pHFixGrid.Model as it was.
                if (datumPar.HGridFile != "" && datumPar.HGridFile.Length > 3)
                {
                    //准备网格平差模型参数
                    string appPath = GetAppPath();
                    String suffix = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3).ToUpper();
                    switch (suffix)
                    {
                        case "ZGF": datumPar.pHFixGrid.Model = 1;
                            break;
                        case "GGF": datumPar.pHFixGrid.Model = 2;
                            break;
                        case "BIN": datumPar.pHFixGrid.Model = 3;
                            break;
                        case "GRD": datumPar.pHFixGrid.Model = 4;
                            break;
                        default:
                            break;
                    }

                    // Uses the same GeoPath-then-data search as the B/L grids, with the same
                    // fallback to the previous FilePath.
                    if (System.IO.File.Exists(appPath + "\\GeoPath\\" + datumPar.HGridFile))
                    {
                        datumPar.pHFixGrid.FilePath = appPath + "\\GeoPath\\" + datumPar.HGridFile;
                    }
                    else if (System.IO.File.Exists(appPath + "\\data\\" + datumPar.HGridFile))
                    {
                        datumPar.pHFixGrid.FilePath = appPath + "\\data\\" + datumPar.HGridFile;
                    }
                    // The geoid value is sampled at the input position and subtracted from the
                    // input height. For example, H = 50.0 with a grid value of 12.3 gives h =
                    // 37.7.
                    H0 = Coord.GridFixHeight(datumPar.pHFixGrid, OriginalB, OriginalL);
                    h = CorrectH - H0;

                }

            }
        }


        /// <summary>
        /// Performs the same conversion as the overload above and also returns latitude and
        /// longitude on the target datum in B54 and L54. On the licence failure paths, B54 and L54
        /// keep the caller's values.
        /// </summary>
        public static void BLHtoxyh(
           QUADATIADatumPar datumPar, QUADATIATempPar tempPar,
           double B, double L, double H,
           ref double x, ref double y, ref double h,
            ref double B54, ref double L54, ref double H54
            )
        {
            // The device and expiry checks match those above, with the same -9999.0 outputs and
            // the same shared message flag.
            IsEncrypted = datumPar.IsEncrypted;
            if (IsEncrypted == 1)
            {
                if (datumPar.IsLimitDevice)
                {
                    string[] receiverIDs = datumPar.LimitedDeviceID.Split(',');
                    bool IsMatch = false;
                    for (int i = 0; i < receiverIDs.Length; i++)
                        if (receiverIDs[i] == Coord.ReceiverID)
                        {
                            IsMatch = true;
                            break;
                        }
                    if (!IsMatch)
                    {
                        x = -9999.0;
                        y = -9999.0;
                        h = -9999.0;
                        return;
                    }
                }
                DateTime expirationDate = new DateTime(datumPar.expirDateYear, datumPar.expirDateMonth, datumPar.expirDateDay);

                DateTime currentDate = new DateTime(Coord.Now_Year, Coord.Now_Month, Coord.Now_Day);
                if (expirationDate < currentDate)
                {
                    if (!IsMsgBoxShowed)
                    {
                        MessageBox.Show("参数文件已过期!");
                        IsMsgBoxShowed = true;
                    }
                    x = -9999.0;
                    y = -9999.0;
                    h = -9999.0;
                    return;
                }
            }

            double dX, dY, dZ;
            dX = 0.0;
            dY = 0.0;
            dZ = 0.0;

            double H0;
            double H_old;
            double x_old, y_old;


            //---[高级坐标定义]---
            double CorrectH;

            double xtemp, ytemp;

            CorrectH = H;

            H0 = 0.0;

            h = H;
            xtemp = ytemp = 0.0;

            double CorrectDB, CorrectDL;
            double OriginalB, OriginalL;

            OriginalB = B;
            OriginalL = L;
            // B54 and L54 default to the input position. Route 3 and the non-shifting branch
            // report this value unless a plane model runs.
            B54 = OriginalB;
            L54 = OriginalL;

            if (datumPar.IsEnableBGrid != 0 && datumPar.IsEnableLGrid != 0 && datumPar.BGridFile != "" && datumPar.LGridFile != "")
            {
                string appPath = GetAppPath();

                datumPar.pBFixGrid.Model = 4;
                if (System.IO.File.Exists(appPath + "\\GeoPath\\" + datumPar.BGridFile))
                {
                    datumPar.pBFixGrid.FilePath = appPath + "\\GeoPath\\" + datumPar.BGridFile;
                }
                else if (System.IO.File.Exists(appPath + "\\data\\" + datumPar.BGridFile))
                {
                    datumPar.pBFixGrid.FilePath = appPath + "\\data\\" + datumPar.BGridFile;
                }
                CorrectDB = Coord.GridFixHeight(datumPar.pBFixGrid, OriginalB, OriginalL);
                CorrectDB = CorrectDB / 10000.0 / 3600.0 / 180.0 * Math.PI;
                // Here the grid-corrected latitude and longitude are stored straight in B54 and
                // L54. The same values serve as the returned datum position and as the projection
                // input.
                B54 = B - CorrectDB;//datum b

                datumPar.pLFixGrid.Model = 4;
                if (System.IO.File.Exists(appPath + "\\GeoPath\\" + datumPar.LGridFile))
                {
                    datumPar.pLFixGrid.FilePath = appPath + "\\GeoPath\\" + datumPar.LGridFile;
                }
                else if (System.IO.File.Exists(appPath + "\\data\\" + datumPar.LGridFile))
                {
                    datumPar.pLFixGrid.FilePath = appPath + "\\data\\" + datumPar.LGridFile;
                }
                CorrectDL = Coord.GridFixHeight(datumPar.pLFixGrid, OriginalB, OriginalL);
                CorrectDL = CorrectDL / 10000.0 / 3600.0 / 180.0 * Math.PI;
                L54 = L - CorrectDL;//datum l

                Coord.Btox((QUADATIA.CoordLib.Coord.ProjectionEnum)datumPar.ProjModel,
                    tempPar.pEllipser[datumPar.LocalEllips].A,
                    tempPar.pEllipser[datumPar.LocalEllips].F,
                    datumPar.PPs, B54, L54, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);

            }
            else
            {


                // From here the route logic matches the first overload; what it adds are the B54
                // and L54 assignments after each datum shift.
                Coord.Btox((QUADATIA.CoordLib.Coord.ProjectionEnum)datumPar.ProjModel,
                           tempPar.pEllipser[datumPar.SouceEllips].A,
                           tempPar.pEllipser[datumPar.SouceEllips].F,
                           datumPar.PPs, B, L, ref h, ref xtemp, ref ytemp, datumPar.PPs.North, datumPar.PPs.Eath);


                if (datumPar.ConvertModel != ((int)QUADATIA.CoordLib.Coord.ConvertEnum.None))
                {
                    //-----------XYZ-----------
                    H_old = CorrectH;
                    x_old = 0.0;
                    y_old = 0.0;

                    Coord.Btox((QUADATIA.CoordLib.Coord.ProjectionEnum)datumPar.ProjModel,
                           tempPar.pEllipser[datumPar.SouceEllips].A,
                           tempPar.pEllipser[datumPar.SouceEllips].F,
                           datumPar.PPs, B, L, ref H_old, ref x_old, ref y_old, datumPar.PPs.North, datumPar.PPs.Eath);
                    //-----------XYZ-----------

                    if (datumPar.ConvertModel == ((int)QUADATIA.CoordLib.Coord.ConvertEnum.Molodensky) ||
                        datumPar.ConvertModel == ((int)QUADATIA.CoordLib.Coord.ConvertEnum.Veress))
                    {
                        Coord.BtoX(tempPar.pEllipser[datumPar.SouceEllips].A,
                                     tempPar.pEllipser[datumPar.SouceEllips].F,
                                     B, L, H, ref dX, ref dY, ref dZ);
                        //-------------------WGS84转转到目的坐标系----------------
                        Coord.XtoX((Coord.ConvertEnum)datumPar.ConvertModel,
                               datumPar.SPs,
                               ref dX, ref dY, ref dZ);

                        //----------------------计算纬度初值-------------
                        Coord.XtoB
                              (tempPar.pEllipser[datumPar.LocalEllips].A,
                               tempPar.pEllipser[datumPar.LocalEllips].F,
                               dX, dY, dZ,
                                ref B, ref L, ref H);

                        // Captures the local-datum position before the projection. A plane model
                        // later in this route overwrites it.
                        B54 = B;
                        L54 = L;
                        h = H;
                        Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel,
                            tempPar.pEllipser[datumPar.LocalEllips].A,
                            tempPar.pEllipser[datumPar.LocalEllips].F,
                             datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);

                        if (datumPar.UserType >= 3)
                            h = 0;
                    }
                    else if (datumPar.ConvertModel == ((int)QUADATIA.CoordLib.Coord.ConvertEnum.PolyReg))
                    {

                        // The PolyReg output B and L become B54 and L54 just as in the geocentric
                        // branch.
                        Malaysian.CalPolyRegForward(ref B, ref L, ref H, datumPar.PolyRegression);
                        B54 = B;
                        L54 = L;
                        h = H;
                        Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel,
                             tempPar.pEllipser[datumPar.LocalEllips].A,
                             tempPar.pEllipser[datumPar.LocalEllips].F,
                              datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);

                        if (datumPar.UserType >= 3)
                            h = 0;

                    }
                    else if (QUADATIA.CoordLib.Coord.processingmode == 1)
                    {
                        //Pocket模式下计算7参数方法
                        QUADATIASevenPar spars = new QUADATIASevenPar();
                        spars.DX = 0;
                        spars.DY = 0;
                        spars.DZ = 0;
                        spars.WX = 0;
                        spars.WZ = 0;
                        spars.WY = 0;
                        spars.K = 0;
                        if (datumPar.IsEncrypted == 1)
                            spars.Encrypt(datumPar.EncryptionPWD);
                        Coord.BtoX(tempPar.pEllipser[datumPar.SouceEllips].A,
                                tempPar.pEllipser[datumPar.SouceEllips].F,
                                B, L, H, ref dX, ref dY, ref dZ);
                        Coord.XtoX((Coord.ConvertEnum)Coord.ConvertEnum.Bursa,
                               spars,
                               ref dX, ref dY, ref dZ);

                        Coord.XtoB
                              (tempPar.pEllipser[datumPar.LocalEllips].A,
                               tempPar.pEllipser[datumPar.LocalEllips].F,
                               dX, dY, dZ,
                                ref B, ref L, ref H);

                        // The Bursa-shifted position is reported the same way.
                        B54 = B;
                        L54 = L;
                        h = H;
                        Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel,
                            tempPar.pEllipser[datumPar.LocalEllips].A,
                            tempPar.pEllipser[datumPar.LocalEllips].F,
                             datumPar.PPs, B, L, ref h, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);

                        if (datumPar.UserType >= 3)
                            h = 0;

                    }
                    else
                    {
                        // This branch leaves B54 and L54 at the input position.
                        Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel,
                            tempPar.pEllipser[datumPar.SouceEllips].A,
                            tempPar.pEllipser[datumPar.SouceEllips].F,
                             datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        h = H;
                    }

                    //----------------------END----------------

                    if (datumPar.PaneModel != (int)PaneModelEnum.None)
                    {
                        if (datumPar.PaneModel == (int)PaneModelEnum.HR)
                        {
                            if (QUADATIA.CoordLib.Coord.processingmode == 1)
                                Coord.xtox(datumPar.FPs, ref x, ref y);
                            else
                            {
                                Coord.xtox(datumPar.FPs, ref x_old, ref y_old);
                                x = x_old;
                                y = y_old;
                            }

                        }
                        if (datumPar.PaneModel == (int)PaneModelEnum.FLAT)
                        {
                            Malaysian.CalPolyFitForward(ref x, ref y, datumPar.PolyFit);

                        }
                        else if (datumPar.PaneModel == (int)PaneModelEnum.Hebrew)
                        {
                            Coord.TGO_xtox(datumPar.TFPs, ref x_old, ref y_old);
                            x = x_old;
                            y = y_old;

                        }
                        else if (datumPar.PaneModel == (int)PaneModelEnum.FreeParam)
                        {
                            Coord.Free_xtox(datumPar.FFPs, ref x_old, ref y_old);
                            x = x_old;
                            y = y_old;
                        }
                        else if (datumPar.PaneModel == ((int)PaneModelEnum.XYGrid))
                        {
                            if (datumPar.XYGridFile != null)
                            {
                                if (File.Exists(datumPar.pXYGrid.FilePath))
                                {
                                    double deltaX = 0.0, deltaY = 0.0;
                                    double height = GridFixXY(datumPar.pXYGrid, x, y, ref deltaY, ref deltaX);
                                    if (height != -1)
                                    {
                                        x = x + deltaX;
                                        y = y + deltaY;
                                    }
                                }
                            }

                        }

                        // Inside the plane-model block, the adjusted x and y are inverse-projected
                        // on the local ellipsoid to refresh B54 and L54, and the height written to
                        // hPara is dropped. This runs for any PaneModel other than None but before
                        // the second XY grid, so B54 and L54 do not include that grid's shift.
                        double hPara = 0;
                        Coord.xtoB((QUADATIA.CoordLib.Coord.ProjectionEnum)datumPar.ProjModel,
                            tempPar.pEllipser[datumPar.LocalEllips].A,
                            tempPar.pEllipser[datumPar.LocalEllips].F,
                             datumPar.PPs, x, y, h, ref B54, ref L54, ref hPara, datumPar.PPs.North, datumPar.PPs.Eath);


                    }

                    //计算最终高程
                    if (datumPar.HeightModel == ((int)HeightModeEnum.Plane) && datumPar.HFixModel != (int)HFixEnum.None)
                    {
                        if (QUADATIA.CoordLib.Coord.processingmode == 0)
                        {
                            h = CorrectH; //B,L,H的H
                            h = h - Coord.HFixCalus((Coord.HFixEnum)datumPar.HFixModel, datumPar.HPs, xtemp, ytemp);
                        }
                        else
                        {
                            h = h - Coord.HFixCalus((Coord.HFixEnum)datumPar.HFixModel, datumPar.HPs, x, y);
                        }
                    }
                    else if (datumPar.HeightModel == ((int)HeightModeEnum.TGO))
                    {
                        if (QUADATIA.CoordLib.Coord.processingmode == 0)
                        {
                            h = CorrectH;
                            h = h - Coord.TGOHFixCalus(datumPar.THPs, x_old, y_old);
                        }
                        else
                        {
                            h = h - Coord.TGOHFixCalus(datumPar.THPs, x, y);
                        }

                    }
                    else if (datumPar.HeightModel == ((int)HeightModeEnum.Free))
                    {
                        h = h - Coord.FreeHFixCalus(datumPar.FHPs, B, L);
                    }
                }
                else
                {
                    // With no datum conversion, B54 and L54 remain the input position.
                    Coord.Btox((QUADATIA.CoordLib.Coord.ProjectionEnum)datumPar.ProjModel,
                         tempPar.pEllipser[datumPar.SouceEllips].A,
                         tempPar.pEllipser[datumPar.SouceEllips].F,
                         datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);

                    h = H;
                    Coord.XtoX((QUADATIA.CoordLib.Coord.ConvertEnum)datumPar.ConvertModel,
                         datumPar.SPs, ref x, ref y, ref h);

                }
            }

            // The second XY grid shifts x and y only and leaves B54 and L54 untouched.
            if (datumPar.IsEnable2ndXYGrid != 0)
            {
                if (datumPar.XYGridFile2 != "")
                {
                    if (System.IO.File.Exists(datumPar.pXYGrid2.FilePath))
                    {
                        double deltaX = 0.0, deltaY = 0.0;
                        double height = GridFixXY(datumPar.pXYGrid2, x, y, ref deltaY, ref deltaX);
                        if (height != -1)
                        {
                            x = x + deltaX;
                            y = y + deltaY;
                        }
                    }
                }
            }

            // The height grid replaces h exactly as in the first overload and does not affect B54
            // or L54.
            if (datumPar.HeightModel == ((int)HeightModeEnum.Grid) && datumPar.UserType <= 1)
            {
                if (datumPar.HGridFile != "" && datumPar.HGridFile.Length > 3)
                {
                    //准备网格平差模型参数
                    string appPath = GetAppPath();
                    String suffix = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3).ToUpper();
                    switch (suffix)
                    {
                        case "ZGF": datumPar.pHFixGrid.Model = 1;
                            break;
                        case "GGF": datumPar.pHFixGrid.Model = 2;
                            break;
                        case "BIN": datumPar.pHFixGrid.Model = 3;
                            break;
                        case "GRD": datumPar.pHFixGrid.Model = 4;
                            break;
                        default:
                            break;
                    }


                    if (System.IO.File.Exists(appPath + "\\GeoPath\\" + datumPar.HGridFile))
                    {
                        datumPar.pHFixGrid.FilePath = appPath + "\\GeoPath\\" + datumPar.HGridFile;
                    }
                    else if (System.IO.File.Exists(appPath + "\\data\\" + datumPar.HGridFile))
                    {
                        datumPar.pHFixGrid.FilePath = appPath + "\\data\\" + datumPar.HGridFile;
                    }
                    H0 = Coord.GridFixHeight(datumPar.pHFixGrid, OriginalB, OriginalL);
                    h = CorrectH - H0;

                }

            }
        }

        #endregion
    }
}
