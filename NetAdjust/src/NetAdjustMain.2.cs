/*
 * Runs least-squares adjustments of a network of baseline vectors. The class also holds the
 * project's points, 3D baselines and control points and saves and loads them with BinaryFormatter.
 * BeginAutoAdjust counts the control held by connected points, clears every stored result and runs
 * the free adjustment first. It then runs the WGS84-constrained, local-constrained and local 2D
 * adjustments whose control counts are enough. Each BeginOneNetAdjust call works on clones of
 * Points and rebuilt copies of Lines, and the constrained kinds need a stored free result, because
 * they reuse its adjusted positions and compare residuals against it. Results land in
 * AdjustResultMa, and progress is reported through the AdjustInfoMsg event.
 */
namespace NetAdjust
{
    using Algorithm;
    using GPSData;
    using NetAdjust.Properties;
    using Position;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Windows.Forms;
    using QUADATIA.CoordLib;
    using QUADATIA.CoordSetCE;

    public class NetAdjustMain
    {
        /// <summary>
        /// Project datum parameters used for every grid and geodetic conversion. The fitting
        /// adjustments clone this object before they change the plane or seven-parameter settings,
        /// so the project's own parameters are not altered by a run.
        /// </summary>
        public QUADATIADatumPar myDatumPar = new QUADATIADatumPar();
        public QUADATIATempPar myTempPar = new QUADATIATempPar();
        /// <summary>
        /// Starts at the root of the current directory. File names such as Adjust.bin and
        /// Adjust2D.dam are appended to this string with no separator, so it is expected to end in
        /// one. GetSavedAdjustData makes sure of that by adding a backslash after loading.
        /// </summary>
        public string ProjectPath = Path.GetPathRoot(System.Environment.CurrentDirectory);
        /// <summary>
        /// Written first by SaveAdjustData and compared on load. A file saved with a larger version
        /// number is refused. The float literal 1f widens to exactly 1.0.
        /// </summary>
        public double CurrentVersion = 1f;
        public double projectVersion = 1f;
        /// <summary>
        /// Control points are matched to adjustment points by name only. Because
        /// ControlPoint.Equals compares names, List.Contains and IndexOf here also look points up
        /// by name.
        /// </summary>
        public List<ControlPoint> ControlPoints = new List<ControlPoint>();
        public NetAdjustConfig AjustConfig = new NetAdjustConfig();
        public List<AdjustPoint> Points = new List<AdjustPoint>();
        public List<Adjust3DLine> Lines = new List<Adjust3DLine>();
        /// <summary>
        /// Holds one result slot for each adjustment kind: free, WGS84-constrained,
        /// local-constrained and 2D. BeginAutoAdjust clears all four before it runs.
        /// </summary>
        public AdjustResultManage AdjustResultMa = new AdjustResultManage();
        public event AdjustInfoEvent AdjustInfoMsg;

        /// <summary>
        /// Writes seven objects in a fixed order to Adjust.bin under ProjectPath: version, path,
        /// control points, configuration, points, lines and results. FileMode.Create replaces any
        /// existing file. GetSavedAdjustData reads the objects back in exactly this order, so any
        /// change in order or content must be made in both methods.
        /// </summary>
        public void SaveAdjustData()
        {
            FileStream serializationStream = File.Open(this.ProjectPath + "Adjust.bin", FileMode.Create);
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(serializationStream, this.CurrentVersion);
            formatter.Serialize(serializationStream, this.ProjectPath);
            formatter.Serialize(serializationStream, this.ControlPoints);
            formatter.Serialize(serializationStream, this.AjustConfig);
            formatter.Serialize(serializationStream, this.Points);
            formatter.Serialize(serializationStream, this.Lines);
            formatter.Serialize(serializationStream, this.AdjustResultMa);
            serializationStream.Close();
        }

        /// <summary>
        /// Returns false after showing a message when the file is newer than this software or when
        /// any step throws. On success, ProjectPath points at the folder that holds savePath. The
        /// datum parameters of the local-constrained and 2D results are then read back from the
        /// .dam files beside it.
        /// </summary>
        public bool GetSavedAdjustData(string savePath)
        {
            FileStream serializationStream = null;
            try
            {
                serializationStream = File.Open(savePath, FileMode.Open);
                // Type lookups during deserialization go through ProjectFileBinder rather than the
                // default binder.
                BinaryFormatter formatter = new BinaryFormatter { Binder = new ProjectFileBinder() };
                // The version must be read first, and as a double, because SaveAdjustData
                // serializes CurrentVersion before anything else.
                this.projectVersion = (double)formatter.Deserialize(serializationStream);
                if (this.CurrentVersion < this.projectVersion)
                {
                    serializationStream.Close();
                    MessageBox.Show(Resources.strPleaseUpdateyoursoftware);
                    return false;
                }
                // Only files with a version of 1 or more have their remaining objects read. For a
                // lower version, the data already in memory is kept.
                if (this.projectVersion >= 1f)
                {
                    this.ProjectPath = (string)formatter.Deserialize(serializationStream);
                    this.ControlPoints = (List<ControlPoint>)formatter.Deserialize(serializationStream);
                    this.AjustConfig = (NetAdjustConfig)formatter.Deserialize(serializationStream);
                    this.Points = (List<AdjustPoint>)formatter.Deserialize(serializationStream);
                    this.Lines = (List<Adjust3DLine>)formatter.Deserialize(serializationStream);
                    this.AdjustResultMa = (AdjustResultManage)formatter.Deserialize(serializationStream);
                }
                // The deserialized path is replaced with the folder actually opened, so a project
                // that was moved still finds its .dam files beside Adjust.bin.
                this.ProjectPath = Path.GetDirectoryName(savePath) + @"\";
                // The seven-parameter datum of the local-constrained result is reread from
                // Adjust3D.dam, which LocalNetAdjust writes. If the read fails, the whole result
                // is dropped so that no result is left without its datum. Non-seven-parameter runs
                // write no such file, which is why the isCalcuedSevenParm check comes first.
                if ((this.AdjustResultMa.AdjustResultLocalCont != null) && this.AdjustResultMa.AdjustResultLocalCont.isCalcuedSevenParm)
                {
                    bool IsOpenSuccess = false;
                    this.AdjustResultMa.AdjustResultLocalCont.newDatumPar = QUADATIA.CoordSetCE.DatumReader.ReadDatumPar(this.ProjectPath + "Adjust3D.dam", ref IsOpenSuccess, Path.GetDirectoryName(Application.ExecutablePath) + @"\GeoPath\");
                    if (!IsOpenSuccess)
                    {
                        this.AdjustResultMa.AdjustResultLocalCont = null;
                    }
                }
                // The 2D result's four-parameter datum comes from Adjust2D.dam, written by
                // Local2DNetAdjustOnce. If that file cannot be read, the stored 2D result is
                // discarded.
                if (this.AdjustResultMa.AdjustResult2D != null)
                {
                    bool flag2 = false;
                    this.AdjustResultMa.AdjustResult2D.newDatumPar = QUADATIA.CoordSetCE.DatumReader.ReadDatumPar(this.ProjectPath + "Adjust2D.dam", ref flag2, Path.GetDirectoryName(Application.ExecutablePath) + @"\GeoPath\");
                    if (!flag2)
                    {
                        this.AdjustResultMa.AdjustResult2D = null;
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.strProjectOpenFaild);
                if (serializationStream != null)
                {
                    serializationStream.Close();
                }
                return false;
            }
            if (serializationStream != null)
            {
                serializationStream.Close();
            }
            return true;
        }

        /// <summary>
        /// Merges control points read by CPFileStream.ReadCPFile into ControlPoints, and returns
        /// false only when the reader returns null. A name already in the project prompts the user.
        /// Yes replaces the entry at the same index, and No keeps the old one. Because points are
        /// added as the loop goes, a name repeated inside the file also prompts on its second
        /// occurrence.
        /// </summary>
        public bool LoadCPFile(int type, string FilePath)
        {
            List<ControlPoint> list = CPFileStream.ReadCPFile(type, FilePath);
            if (list == null)
            {
                return false;
            }
            for (int i = 0; i < list.Count; i++)
            {
                ControlPoint item = list[i];
                if (this.ControlPoints.Contains(item))
                {
                    if (MessageBox.Show(item.PointName + " " + Resources.strSameCPointNameinProject, " ", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        int index = this.ControlPoints.IndexOf(item);
                        this.ControlPoints[index] = item;
                    }
                }
                else
                {
                    this.ControlPoints.Add(item);
                }
            }
            return true;
        }

        /// <summary>
        /// Delegates writing the whole control point list to CPFileStream, passing through the type
        /// and version arguments. The result of that call is returned unchanged.
        /// </summary>
        public bool OutputCPFile(int type, string FilePath, double Ver)
        {
            return CPFileStream.OutputCPFile(type, FilePath, this.ControlPoints, Ver);
        }

        /// <summary>
        /// Empties only the adjustment points and baselines. ControlPoints, the configuration and
        /// stored results are left as they are.
        /// </summary>
        public void ClearAllAjustData()
        {
            this.Points.Clear();
            this.Lines.Clear();
        }

        /// <summary>
        /// Point names must be unique, and a duplicate name returns false without adding anything.
        /// The positions are cloned, so the caller can reuse its own objects afterwards.
        /// </summary>
        public bool AddOneAjustPoint(string name, SpatialPosition spaPos, PlanePosition planePos)
        {
            for (int i = 0; i < this.Points.Count; i++)
            {
                if (this.Points[i].PName == name)
                {
                    return false;
                }
            }
            AdjustPoint item = new AdjustPoint(name, spaPos.Clone(), planePos.Clone());
            this.Points.Add(item);
            return true;
        }

        /// <summary>
        /// A baseline is added only when its two station names differ and both match existing
        /// points. Otherwise it returns false. Duplicate line names are not checked here. The later
        /// tau tests look up free-adjustment lines by LineName, and they take the first match.
        /// </summary>
        public bool AddOne3DLine(string LineName, string AStationName, string BStationName, double DX, double DY, double DZ, Matrix DXYZ)
        {
            if (AStationName == BStationName)
            {
                return false;
            }
            int index = -1;
            for (int i = 0; i < this.Points.Count; i++)
            {
                if (this.Points[i].PName == AStationName)
                {
                    index = i;
                    break;
                }
            }
            if (index == -1)
            {
                return false;
            }
            int endIndex = -1;
            for (int j = 0; j < this.Points.Count; j++)
            {
                if (this.Points[j].PName == BStationName)
                {
                    endIndex = j;
                    break;
                }
            }
            if (endIndex == -1)
            {
                return false;
            }
            Adjust3DLine item = new Adjust3DLine(LineName, this.Points[index].PName, this.Points[endIndex].PName, DX, DY, DZ, DXYZ);
            this.Lines.Add(item);
            return true;
        }

        /// <summary>
        /// The path is stored exactly as given and the directory is created when missing. No
        /// separator is added, so callers must pass a path that already ends with one.
        /// </summary>
        public void SetProjectPath(string strPath)
        {
            this.ProjectPath = strPath;
            if (!Directory.Exists(strPath))
            {
                Directory.CreateDirectory(strPath);
            }
        }

        /// <summary>
        /// Resets IsSelected on every control point. Nothing else on the points is changed.
        /// </summary>
        public void ClearAllControlPintsSelection()
        {
            for (int i = 0; i < this.ControlPoints.Count; i++)
            {
                this.ControlPoints[i].IsSelected = false;
            }
        }

        /// <summary>
        /// Runs the chain of adjustments in order. It uses the same connected-point and
        /// control-count logic as BeginOneNetAdjust to decide which kinds have enough control.
        /// BeginOneNetAdjust then repeats these checks and reports its own errors.
        /// </summary>
        public void BeginAutoAdjust()
        {
            List<AdjustPoint> points = new List<AdjustPoint>();
            List<Adjust3DLine> lines = new List<Adjust3DLine>();
            List<AdjustPoint> usedPoints = new List<AdjustPoint>();
            List<Adjust3DLine> used3dLines = new List<Adjust3DLine>();
            // The working copies mirror BeginOneNetAdjust. A point counts as used only when some
            // joined line names it as start or end.
            for (int i = 0; i < this.Points.Count; i++)
            {
                points.Add(this.Points[i].Clone());
            }
            for (int j = 0; j < this.Lines.Count; j++)
            {
                Adjust3DLine item = new Adjust3DLine(this.Lines[j].LineName, this.Lines[j].stPoint, this.Lines[j].endPoint, this.Lines[j].DX, this.Lines[j].DY, this.Lines[j].DZ, new Matrix(this.Lines[j].DXYZ))
                {
                    IsJoinAdjust = this.Lines[j].IsJoinAdjust
                };
                lines.Add(item);
            }
            for (int k = 0; k < points.Count; k++)
            {
                points[k].isConnected = false;
            }
            for (int m = 0; m < lines.Count; m++)
            {
                if (lines[m].IsJoinAdjust)
                {
                    for (int pointIndex = 0; pointIndex < points.Count; pointIndex++)
                    {
                        if ((points[pointIndex].PName == lines[m].stPoint) || (points[pointIndex].PName == lines[m].endPoint))
                        {
                            points[pointIndex].isConnected = true;
                        }
                    }
                    used3dLines.Add(lines[m]);
                }
            }
            for (int n = 0; n < points.Count; n++)
            {
                if (points[n].isConnected)
                {
                    usedPoints.Add(points[n]);
                }
            }
            // Horizontal counts rise when either of the first two control items is set, and
            // vertical counts rise when the third is set. WGS84 control, type-0 local control and
            // other local types are tallied separately. A point matching two control entries with
            // the same name would be counted twice.
            int wgsHorCount = 0;
            int wgsVerCount = 0;
            int localHorCount = 0;
            int localVerCount = 0;
            int local2DHorCount = 0;
            int local2DVerCount = 0;
            for (int pointIndex = 0; pointIndex < usedPoints.Count; pointIndex++)
            {
                usedPoints[pointIndex].RelatedCP = null;
                for (int cpIndex = 0; cpIndex < this.ControlPoints.Count; cpIndex++)
                {
                    if (this.ControlPoints[cpIndex].PointName == usedPoints[pointIndex].PName)
                    {
                        usedPoints[pointIndex].RelatedCP = this.ControlPoints[cpIndex].Clone();
                        if (this.ControlPoints[cpIndex].IsWGS84Controled)
                        {
                            if (this.ControlPoints[cpIndex].WGS84ControlItems[0] || this.ControlPoints[cpIndex].WGS84ControlItems[1])
                            {
                                wgsHorCount++;
                            }
                            if (this.ControlPoints[cpIndex].WGS84ControlItems[2])
                            {
                                wgsVerCount++;
                            }
                        }
                        if (this.ControlPoints[cpIndex].IsLocalControled)
                        {
                            if (this.ControlPoints[cpIndex].LocalCPType == 0)
                            {
                                if (this.ControlPoints[cpIndex].LocalControlItems[0] || this.ControlPoints[cpIndex].LocalControlItems[1])
                                {
                                    localHorCount++;
                                }
                                if (this.ControlPoints[cpIndex].LocalControlItems[2])
                                {
                                    localVerCount++;
                                }
                            }
                            else
                            {
                                if (this.ControlPoints[cpIndex].LocalControlItems[0] || this.ControlPoints[cpIndex].LocalControlItems[1])
                                {
                                    local2DHorCount++;
                                }
                                if (this.ControlPoints[cpIndex].LocalControlItems[2])
                                {
                                    local2DVerCount++;
                                }
                            }
                        }
                    }
                }
            }
            // Every result is cleared first, so a kind that is skipped or fails below does not
            // leave an old result from an earlier run.
            this.AdjustResultMa.AdjustResultFree = null;
            this.AdjustResultMa.AdjustResult84Cont = null;
            this.AdjustResultMa.AdjustResultLocalCont = null;
            this.AdjustResultMa.AdjustResult2D = null;
            // The free adjustment runs first. All constrained kinds reuse its adjusted positions
            // and residuals, so they are attempted only when it produced a result.
            this.BeginOneNetAdjust(AdjustType.FreeAjust);
            if (this.AdjustResultMa.AdjustResultFree != null)
            {
                // WGS84-constrained adjustment needs at least one horizontally controlled point
                // and one vertically controlled point.
                if ((wgsHorCount >= 1) && (wgsVerCount >= 1))
                {
                    this.BeginOneNetAdjust(AdjustType.WGS84ConstrantAdjust);
                }
                // With seven parameters enabled, local-constrained adjustment needs at least 2
                // horizontal and 3 vertical type-0 local points. Otherwise one of each is enough.
                // These thresholds match the ones enforced in BeginOneNetAdjust.
                if (this.AjustConfig.isCalcuedSevenParm)
                {
                    if ((localHorCount >= 2) && (localVerCount >= 3))
                    {
                        this.BeginOneNetAdjust(AdjustType.LocalConstrantAdjust);
                    }
                }
                else if ((localHorCount >= 1) && (localVerCount >= 1))
                {
                    this.BeginOneNetAdjust(AdjustType.LocalConstrantAdjust);
                }
                // The 2D adjustment counts horizontal local points of both types together. For
                // example, one type-0 point and one point of another type give 2, which is enough
                // to run.
                if ((local2DHorCount + localHorCount) >= 2)
                {
                    this.BeginOneNetAdjust(AdjustType.Local2DAdjust);
                }
            }
        }

        /// <summary>
        /// Runs one adjustment of the given kind on fresh copies of the project data. It checks the
        /// control counts, connectivity and that a free result exists, calls the matching solver,
        /// and stores or clears that kind's result slot. It reports chi-square and tau statistics
        /// through PostMsg. Early returns leave the stored results untouched.
        /// </summary>
        public void BeginOneNetAdjust(AdjustType AdType)
        {
            List<AdjustPoint> points = new List<AdjustPoint>();
            List<Adjust3DLine> lines = new List<Adjust3DLine>();
            List<AdjustPoint> usedPoints = new List<AdjustPoint>();
            List<Adjust3DLine> used3dLines = new List<Adjust3DLine>();
            double longitudeSum = 0.0;
            for (int k = 0; k < this.Points.Count; k++)
            {
                points.Add(this.Points[k].Clone());
                // The mean longitude is taken over every project point, not only the connected
                // ones, using WGS84GeoPos.l as radians.
                longitudeSum += this.Points[k].WGS84GeoPos.l;
            }
            // If Points is empty this is 0/0, which is NaN. The comparison below is then false, so
            // no prompt appears.
            double meanLongitude = longitudeSum / ((double)this.Points.Count);
            // Converts the gap between the mean longitude and the datum's Lo into degrees. For
            // example, 2.0944 rad against 2.0071 rad is about 5 degrees, so there is no prompt. A
            // gap over 6 degrees asks the user, and No or Cancel aborts the run.
            if ((Math.Abs((double) (meanLongitude - this.myDatumPar.PPs.Lo)) * 180.0) / 3.141592653589793 > 6.0)
            {
                string text = Resources.strCenterlongError;
                DialogResult result = MessageBox.Show(text, Resources.strNotice, MessageBoxButtons.YesNoCancel);
                if ((result == DialogResult.No) || (result == DialogResult.Cancel))
                {
                    return;
                }
            }
            for (int i = 0; i < this.Lines.Count; i++)
            {
                // Lines are rebuilt from their input values with a copied covariance matrix. Only
                // IsJoinAdjust is carried over, so adjusted values and flags from earlier runs
                // start fresh.
                Adjust3DLine item = new Adjust3DLine(this.Lines[i].LineName, this.Lines[i].stPoint, this.Lines[i].endPoint, this.Lines[i].DX, this.Lines[i].DY, this.Lines[i].DZ, new Matrix(this.Lines[i].DXYZ))
                {
                    IsJoinAdjust = this.Lines[i].IsJoinAdjust
                };
                lines.Add(item);
            }
            for (int m = 0; m < points.Count; m++)
            {
                points[m].isConnected = false;
            }
            // Only lines with IsJoinAdjust enter used3dLines. Their end names mark points as
            // connected, and points touched by no joined line are reported as unused below.
            for (int j = 0; j < lines.Count; j++)
            {
                if (lines[j].IsJoinAdjust)
                {
                    for (int pointIndex = 0; pointIndex < points.Count; pointIndex++)
                    {
                        if ((points[pointIndex].PName == lines[j].stPoint) || (points[pointIndex].PName == lines[j].endPoint))
                        {
                            points[pointIndex].isConnected = true;
                        }
                    }
                    used3dLines.Add(lines[j]);
                }
            }
            for (int n = 0; n < points.Count; n++)
            {
                if (points[n].isConnected)
                {
                    usedPoints.Add(points[n]);
                }
            }
            int wgsHorCount = 0;
            int wgsVerCount = 0;
            int localHorCount = 0;
            int localVerCount = 0;
            int local2DHorCount = 0;
            int local2DVerCount = 0;
            // This count is the same as in BeginAutoAdjust. Each used point also gets a clone of
            // its matching control point as RelatedCP, so the solvers may change RelatedCP without
            // touching ControlPoints.
            for (int pointIndex = 0; pointIndex < usedPoints.Count; pointIndex++)
            {
                usedPoints[pointIndex].RelatedCP = null;
                for (int cpIndex = 0; cpIndex < this.ControlPoints.Count; cpIndex++)
                {
                    if (this.ControlPoints[cpIndex].PointName == usedPoints[pointIndex].PName)
                    {
                        usedPoints[pointIndex].RelatedCP = this.ControlPoints[cpIndex].Clone();
                        if (this.ControlPoints[cpIndex].IsWGS84Controled)
                        {
                            if (this.ControlPoints[cpIndex].WGS84ControlItems[0] || this.ControlPoints[cpIndex].WGS84ControlItems[1])
                            {
                                wgsHorCount++;
                            }
                            if (this.ControlPoints[cpIndex].WGS84ControlItems[2])
                            {
                                wgsVerCount++;
                            }
                        }
                        if (this.ControlPoints[cpIndex].IsLocalControled)
                        {
                            if (this.ControlPoints[cpIndex].LocalCPType == 0)
                            {
                                if (this.ControlPoints[cpIndex].LocalControlItems[0] || this.ControlPoints[cpIndex].LocalControlItems[1])
                                {
                                    localHorCount++;
                                }
                                if (this.ControlPoints[cpIndex].LocalControlItems[2])
                                {
                                    localVerCount++;
                                }
                            }
                            else
                            {
                                if (this.ControlPoints[cpIndex].LocalControlItems[0] || this.ControlPoints[cpIndex].LocalControlItems[1])
                                {
                                    local2DHorCount++;
                                }
                                if (this.ControlPoints[cpIndex].LocalControlItems[2])
                                {
                                    local2DVerCount++;
                                }
                            }
                        }
                    }
                }
            }
            // The requirements are per kind. The WGS84 kind needs at least one horizontal and one
            // vertical point, local needs 2 and 3 or 1 and 1 depending on isCalcuedSevenParm, and
            // 2D needs at least two horizontal local points. A shortfall posts an error and stops.
            if (AdType == AdjustType.WGS84ConstrantAdjust)
            {
                if ((wgsHorCount < 1) || (wgsVerCount < 1))
                {
                    string strInfo = Resources.strWGS84ContNetadjust + Resources.strLeastNeed;
                    strInfo = strInfo + "1" + Resources.strWGS84HorCPNum;
                    strInfo = strInfo + "1" + Resources.strWGS84VerCPNum;
                    this.PostMsg(strInfo, AdjustInfoType.Error);
                    return;
                }
            }
            else if (AdType == AdjustType.LocalConstrantAdjust)
            {
                int needHorCount = 0;
                int needVerCount = 0;
                if (this.AjustConfig.isCalcuedSevenParm)
                {
                    needHorCount = 2;
                    needVerCount = 3;
                }
                else
                {
                    needHorCount = 1;
                    needVerCount = 1;
                }
                if ((localHorCount < needHorCount) || (localVerCount < needVerCount))
                {
                    string localInfo = Resources.strLocalContNetadjust + Resources.strLeastNeed;
                    localInfo = localInfo + needHorCount.ToString() + Resources.strLocalHorCPNum;
                    localInfo = localInfo + needVerCount.ToString() + Resources.strLocalVerCPNum;
                    this.PostMsg(localInfo, AdjustInfoType.Error);
                    return;
                }
            }
            else if ((AdType == AdjustType.Local2DAdjust) && ((local2DHorCount + localHorCount) < 2))
            {
                string local2DInfo = Resources.strLocal2DNetadjust + Resources.strLeastNeed;
                local2DInfo = local2DInfo + "2" + Resources.strLocalHorCPNum;
                this.PostMsg(local2DInfo, AdjustInfoType.Error);
                return;
            }
            AdjustBaseResult adjustResult = new AdjustBaseResult();
            string msg = Resources.strBeginNetadjust;
            // A free run creates its own result type. Every other kind stops with an error unless
            // a free result is already stored, because those solvers read AdjustResultFree.
            if (AdType == AdjustType.FreeAjust)
            {
                msg = msg + Resources.strFreeNetadjust;
                adjustResult = new AdjustFreeResult();
            }
            else if (this.AdjustResultMa.AdjustResultFree == null)
            {
                string firstInfo = Resources.strFirstNeed + Resources.strFreeNetadjust;
                this.PostMsg(firstInfo, AdjustInfoType.Error);
                return;
            }
            if (AdType == AdjustType.WGS84ConstrantAdjust)
            {
                msg = msg + Resources.strWGS84ContNetadjust;
                adjustResult = new AdjustWGS84ConstrantResult();
            }
            else if (AdType == AdjustType.LocalConstrantAdjust)
            {
                msg = msg + Resources.strLocalContNetadjust;
                adjustResult = new AdjustLocalConstrantResult();
            }
            else if (AdType == AdjustType.Local2DAdjust)
            {
                msg = msg + Resources.strLocal2DNetadjust;
                adjustResult = new Adjust2DResult();
            }
            // The solvers read and write through these lists, so the adjusted values end up inside
            // the result object and not in Points or Lines.
            adjustResult.Points = points;
            adjustResult.Lines = lines;
            adjustResult.Used3dLines = used3dLines;
            adjustResult.UsedPoints = usedPoints;
            List<string> unusedPointNames = new List<string>();
            for (int pointIndex = 0; pointIndex < adjustResult.Points.Count; pointIndex++)
            {
                if (!adjustResult.Points[pointIndex].isConnected)
                {
                    unusedPointNames.Add(adjustResult.Points[pointIndex].PName);
                }
            }
            // With no joined lines nothing is solved and only an error is posted. The stored
            // result slot for this kind keeps whatever it held before.
            if (adjustResult.Used3dLines.Count < 1)
            {
                string noLineInfo = msg + "   " + Resources.strNoneEligableLines;
                this.PostMsg(noLineInfo, AdjustInfoType.Error);
            }
            else
            {
                string summary = msg + ".  " + Resources.strLinenumJoinAdjust + adjustResult.Used3dLines.Count.ToString() + ";  " + Resources.strPointnumJoinAdjust + adjustResult.UsedPoints.Count.ToString() + ",  " + Resources.strPointnumnotJoinAdjust + (adjustResult.Points.Count - adjustResult.UsedPoints.Count).ToString() + ". ";
                // When some points are unconnected, the summary is posted as an alarm and lists
                // their names. Otherwise it is posted as plain content.
                if ((adjustResult.Points.Count - adjustResult.UsedPoints.Count) > 0)
                {
                    for (int nameIndex = 0; nameIndex < unusedPointNames.Count; nameIndex++)
                    {
                        summary = summary + "  " + unusedPointNames[nameIndex];
                    }
                    this.PostMsg(summary, AdjustInfoType.Alarm);
                }
                else
                {
                    this.PostMsg(summary, AdjustInfoType.Content);
                }
                // Checks that the used lines form one connected network. It grows a list from the
                // first used point and adds both neighbours of each visited name. Items appended
                // during the loop are visited later, so the list closes over every reachable
                // point. For example, lines A-B and C-D give the list A, B, which has 2 names
                // against 4 used points, so the network is rejected. This step relies on
                // usedPoints being non-empty.
                List<string> connectedNames = new List<string>();
                connectedNames.Add(usedPoints[0].PName);
                for (int nameIndex = 0; nameIndex < connectedNames.Count; nameIndex++)
                {
                    string currentName = connectedNames[nameIndex];
                    for (int lineIndex = 0; lineIndex < used3dLines.Count; lineIndex++)
                    {
                        if (used3dLines[lineIndex].stPoint == currentName)
                        {
                            if (!connectedNames.Contains(used3dLines[lineIndex].endPoint))
                            {
                                connectedNames.Add(used3dLines[lineIndex].endPoint);
                            }
                        }
                        else if ((used3dLines[lineIndex].endPoint == currentName) && !connectedNames.Contains(used3dLines[lineIndex].stPoint))
                        {
                            connectedNames.Add(used3dLines[lineIndex].stPoint);
                        }
                    }
                }
                if (connectedNames.Count != usedPoints.Count)
                {
                    this.PostMsg(Resources.strNotOneNet, AdjustInfoType.Error);
                }
                else
                {
                    string adjustName = "";
                    bool success = false;
                    // Each kind calls its solver. The free and WGS84 kinds share WGS84NetAdjust,
                    // told apart by the IsFreeAdjust flag. On success the result is stored in that
                    // kind's slot of AdjustResultMa.
                    if (AdType == AdjustType.FreeAjust)
                    {
                        adjustName = Resources.strFreeNetadjust;
                        if (this.WGS84NetAdjust(true, ref adjustResult))
                        {
                            success = true;
                            this.AdjustResultMa.AdjustResultFree = adjustResult as AdjustFreeResult;
                        }
                        else
                        {
                            success = false;
                            this.AdjustResultMa.AdjustResultLocalCont = null;
                        }
                    }
                    else if (AdType == AdjustType.WGS84ConstrantAdjust)
                    {
                        adjustName = Resources.strWGS84ContNetadjust;
                        if (this.WGS84NetAdjust(false, ref adjustResult))
                        {
                            success = true;
                            this.AdjustResultMa.AdjustResult84Cont = adjustResult as AdjustWGS84ConstrantResult;
                        }
                        else
                        {
                            success = false;
                            this.AdjustResultMa.AdjustResult84Cont = null;
                        }
                    }
                    else if (AdType == AdjustType.LocalConstrantAdjust)
                    {
                        adjustName = Resources.strLocalContNetadjust;
                        if (this.LocalNetAdjust(ref adjustResult))
                        {
                            this.AdjustResultMa.AdjustResultLocalCont = adjustResult as AdjustLocalConstrantResult;
                            success = true;
                        }
                        else
                        {
                            this.AdjustResultMa.AdjustResultLocalCont = null;
                            success = false;
                        }
                    }
                    else if (AdType == AdjustType.Local2DAdjust)
                    {
                        adjustName = Resources.strLocal2DNetadjust;
                        if (this.Local2DNetAdjust(ref adjustResult))
                        {
                            this.AdjustResultMa.AdjustResult2D = adjustResult as Adjust2DResult;
                            success = true;
                        }
                        else
                        {
                            this.AdjustResultMa.AdjustResult2D = null;
                            success = false;
                        }
                    }
                    if (success)
                    {
                        string x2Result = "";
                        if (adjustResult.IsX2checkEligible)
                        {
                            x2Result = Resources.strPass;
                        }
                        else
                        {
                            x2Result = Resources.strNotPass;
                        }
                        int tauPassCount = 0;
                        int tauFailCount = 0;
                        // Tau results live on Ajust2DLines for the 2D kind and on Used3dLines for
                        // the 3D kinds, so the pass and fail counts read the matching list.
                        if (adjustResult is Adjust2DResult)
                        {
                            for (int lineIndex = 0; lineIndex < ((Adjust2DResult)adjustResult).Ajust2DLines.Count; lineIndex++)
                            {
                                if (((Adjust2DResult)adjustResult).Ajust2DLines[lineIndex].IsTauEigible)
                                {
                                    tauPassCount++;
                                }
                                else
                                {
                                    tauFailCount++;
                                }
                            }
                        }
                        else
                        {
                            for (int lineIndex = 0; lineIndex < adjustResult.Used3dLines.Count; lineIndex++)
                            {
                                if (adjustResult.Used3dLines[lineIndex].IsTauEigible)
                                {
                                    tauPassCount++;
                                }
                                else
                                {
                                    tauFailCount++;
                                }
                            }
                        }
                        // Suggests a baseline error coefficient that would bring the chi-square
                        // value to the middle of its range. For example, limits of 10 and 30 give
                        // a middle of 20. With x2 = 80 the ratio is 4, and a BSStdLoef of 1.5
                        // gives 1.5 × 2 = 3.0. When the degrees of freedom are zero the limits are
                        // 0, but the check is then marked as passed, so this suggestion is not
                        // shown.
                        double x2Mid = (adjustResult.X2CheckLimit[1] + adjustResult.X2CheckLimit[0]) / 2.0;
                        double x2Ratio = adjustResult.X2CheckValue / x2Mid;
                        double recommendedCoef = this.AjustConfig.BSStdLoef * Math.Sqrt(x2Ratio);
                        string recommendInfo = "";
                        if (!adjustResult.IsX2checkEligible)
                        {
                            recommendInfo = Resources.strRecommendedCoef;
                            // A suggested coefficient above 20 is replaced by the not-recommended
                            // text. Otherwise the value is printed with the pattern "##.0".
                            if (recommendedCoef > 20.0)
                            {
                                recommendInfo = recommendInfo + Resources.strNotRecommended;
                            }
                            else
                            {
                                recommendInfo = recommendInfo + recommendedCoef.ToString("##.0");
                            }
                        }
                        string checkInfo = Resources.strX2check + x2Result + "(x2= " + adjustResult.X2CheckValue.ToString("#0.#") + ". " + Resources.strx2checkRang + adjustResult.X2CheckLimit[0].ToString("#0.#") + "~" + adjustResult.X2CheckLimit[1].ToString("#0.# ") + recommendInfo + "); " + Resources.strTaucheck + Resources.strTauEliLineNum + tauPassCount.ToString() + ",  " + Resources.strTauunEliLineNum + tauFailCount.ToString() + ".";
                        this.PostMsg(adjustName + " " + Resources.strAdjustFinished + ".  " + checkInfo, AdjustInfoType.Content);
                    }
                    else
                    {
                        this.PostMsg(adjustName + " " + Resources.strAdjustFaild + ".", AdjustInfoType.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Two-pass plane adjustment. The first pass estimates scale and rotation. If its t-tests
        /// find either one insignificant, a second pass solves again without it. Heights are then
        /// fitted from the free-adjusted positions of points with local height control, and every
        /// used point is converted back to WGS84 through the fitted datum. The result must be an
        /// Adjust2DResult, or the cast throws.
        /// </summary>
        private bool Local2DNetAdjust(ref AdjustBaseResult AdjustResult)
        {
            bool nextIsCalDm = true;
            bool nextIsCalDa = true;
            Adjust2DResult pResult = (Adjust2DResult)AdjustResult;
            if (!this.Local2DNetAdjustOnce(ref AdjustResult, true, true, out nextIsCalDm, out nextIsCalDa))
            {
                return false;
            }
            // The second pass runs only when the first one drops a parameter. Its own t-test
            // outputs are not used any further.
            if (!nextIsCalDm || !nextIsCalDa)
            {
                if (!this.Local2DNetAdjustOnce(ref AdjustResult, nextIsCalDm, nextIsCalDa, out nextIsCalDm, out nextIsCalDa))
                {
                    return false;
                }
            }
            // This local list hides the ControlPoints field inside the method. It pairs, for every
            // free-adjusted point with local height control, the grid x, y and height computed
            // through the fitted datum with the known local height u.
            List<QUADATIACalusH> ControlPoints = new List<QUADATIACalusH>();
            for (int k = 0; k < this.AdjustResultMa.AdjustResultFree.UsedPoints.Count; k++)
            {
                GeoPosition position = this.AdjustResultMa.AdjustResultFree.UsedPoints[k].WGS84PosAjusted.ConvertToGeoPosition();
                double b = position.b;
                double l = position.l;
                double h = position.h;
                double x = 0.0;
                double y = 0.0;
                double z = 0.0;
                Coord.BLHtoxyh(pResult.newDatumPar, this.myTempPar, b, l, h, ref x, ref y, ref z);
                if ((this.AdjustResultMa.AdjustResultFree.UsedPoints[k].RelatedCP != null) && (this.AdjustResultMa.AdjustResultFree.UsedPoints[k].RelatedCP.IsLocalControled && this.AdjustResultMa.AdjustResultFree.UsedPoints[k].RelatedCP.LocalControlItems[2]))
                {
                    QUADATIACalusH item = new QUADATIACalusH
                    {
                        X = x,
                        Y = y,
                        Z = z,
                        H = this.AdjustResultMa.AdjustResultFree.UsedPoints[k].RelatedCP.LocalPos.u
                    };
                    ControlPoints.Add(item);
                }
            }
            // HeightFitMod is cast to the fitting mode. Constant needs at least 1 height point,
            // Pane at least 3 and Curve at least 6. Any other mode is not checked here.
            Coord.HFixEnum eMode = (Coord.HFixEnum)this.AjustConfig.HeightFitMod;
            bool canFitHeight = true;
            if (eMode == Coord.HFixEnum.Constant)
            {
                if (ControlPoints.Count < 1)
                {
                    canFitHeight = false;
                }
            }
            else if (eMode == Coord.HFixEnum.Pane)
            {
                if (ControlPoints.Count < 3)
                {
                    canFitHeight = false;
                }
            }
            else if ((eMode == Coord.HFixEnum.Curve) && (ControlPoints.Count < 6))
            {
                canFitHeight = false;
            }
            List<AdjustPoint> usedPoints = AdjustResult.UsedPoints;
            int count = usedPoints.Count;
            if (canFitHeight)
            {
                // The fitted height parameters go into the result's datum, and HeightModel and
                // HFixModel record that a fitted height model is in use.
                Coord.GetHFixPar(ControlPoints.ToArray(), ControlPoints.Count, eMode, ref pResult.newDatumPar.HPs);
                pResult.newDatumPar.HeightModel = 1;
                pResult.newDatumPar.HFixModel = (int)eMode;
                // This loop walks the free result's UsedPoints but writes usedPoints[n] of this
                // result. Both lists must therefore hold the same points in the same order, which
                // holds when Points and Lines have not changed since the free run.
                for (int n = 0; n < this.AdjustResultMa.AdjustResultFree.UsedPoints.Count; n++)
                {
                    GeoPosition geoPos = this.AdjustResultMa.AdjustResultFree.UsedPoints[n].WGS84PosAjusted.ConvertToGeoPosition();
                    double b = geoPos.b;
                    double l = geoPos.l;
                    double h = geoPos.h;
                    double x = 0.0;
                    double y = 0.0;
                    double z = 0.0;
                    Coord.BLHtoxyh(pResult.newDatumPar, this.myTempPar, b, l, h, ref x, ref y, ref z);
                    if ((this.AdjustResultMa.AdjustResultFree.UsedPoints[n].RelatedCP != null) && (this.AdjustResultMa.AdjustResultFree.UsedPoints[n].RelatedCP.IsLocalControled && this.AdjustResultMa.AdjustResultFree.UsedPoints[n].RelatedCP.LocalControlItems[2]))
                    {
                        // Height-controlled points keep their known height, and the squared misfit
                        // becomes their height variance. For example, a known height of 105.30 and
                        // a computed height of 105.25 differ by 0.05, giving 0.0025.
                        double controlHeight = this.AdjustResultMa.AdjustResultFree.UsedPoints[n].RelatedCP.LocalPos.u;
                        double heightDiff = controlHeight - z;
                        usedPoints[n].Dxyh[2, 2] = heightDiff * heightDiff;
                        usedPoints[n].LocalPosAjusted.u = controlHeight;
                    }
                    else
                    {
                        // Points without height control take the height produced by the fitted
                        // model.
                        usedPoints[n].LocalPosAjusted.u = z;
                    }
                }
            }
            else
            {
                // Without enough height points, the heights stay as Local2DNetAdjustOnce left
                // them, taken from LocalPos.u, and an alarm is posted.
                string msg = Resources.strPointNotEnoughForHeightFitting;
                this.PostMsg(msg, AdjustInfoType.Alarm);
            }
            // Converts each used point's adjusted local n, e and u back to geodetic coordinates
            // through the fitted datum, then stores them in spatial form as WGS84PosAjusted.
            for (int i = 0; i < count; i++)
            {
                double lat = 0.0;
                double log = 0.0;
                double height = 0.0;
                Coord.xyhtoBLH(pResult.newDatumPar, this.myTempPar, usedPoints[i].LocalPosAjusted.n, usedPoints[i].LocalPosAjusted.e, usedPoints[i].LocalPosAjusted.u, ref lat, ref log, ref height);
                usedPoints[i].WGS84PosAjusted = new GeoPosition(lat, log, height).ConvertToSpatialPosition();
            }
            return true;
        }

        /// <summary>
        /// One plane adjustment. It fits a four-parameter datum from horizontal local control,
        /// projects points and baselines into that grid, and iterates least squares with two
        /// unknowns per point plus optional scale and rotation. It then folds the corrections into
        /// the datum, writes Adjust2D.dam and fills the t-test flags, tau results and chi-square
        /// fields. It returns false only when solving the normal equations throws.
        /// </summary>
        private bool Local2DNetAdjustOnce(ref AdjustBaseResult AdjustResult, bool isCalDm, bool isCalDa, out bool nextIsCalDm, out bool nextIsCalDa)
        {
            nextIsCalDm = true;
            nextIsCalDa = true;
            Adjust2DResult result = (Adjust2DResult)AdjustResult;
            // Works on a clone of the project datum. Processing mode 0 forces ConvertModel 0,
            // PaneModel 1 selects four-parameter plane handling, and K = 1 sets the scale used
            // while projecting the control points below.
            QUADATIADatumPar datumPar = (QUADATIADatumPar)this.myDatumPar.Clone();
            if (datumPar.processingmode == 0)
            {
                datumPar.ConvertModel = 0;
            }
            datumPar.PaneModel = 1;
            datumPar.FPs = new QUADATIAFourPar { K = 1 };
            List<QUADATIACalusFour> fourPoints = new List<QUADATIACalusFour>();
            // Collects one pair for each free-adjusted point whose local control has its first
            // item set. The source is the point's projected grid position, and the target is its
            // known local n and e. Only that first item is checked here.
            for (int j = 0; j < this.AdjustResultMa.AdjustResultFree.UsedPoints.Count; j++)
            {
                if ((this.AdjustResultMa.AdjustResultFree.UsedPoints[j].RelatedCP != null) && (this.AdjustResultMa.AdjustResultFree.UsedPoints[j].RelatedCP.IsLocalControled && this.AdjustResultMa.AdjustResultFree.UsedPoints[j].RelatedCP.LocalControlItems[0]))
                {
                    GeoPosition position = this.AdjustResultMa.AdjustResultFree.UsedPoints[j].WGS84PosAjusted.ConvertToGeoPosition();
                    QUADATIACalusFour item = new QUADATIACalusFour();
                    double b = position.b;
                    double l = position.l;
                    double h = position.h;
                    double x = 0.0;
                    double y = 0.0;
                    double z = 0.0;
                    Coord.BLHtoxyh(datumPar, this.myTempPar, b, l, h, ref x, ref y, ref z);
                    item.SX = x;
                    item.SY = y;
                    item.DX = this.AdjustResultMa.AdjustResultFree.UsedPoints[j].RelatedCP.LocalPos.n;
                    item.DY = this.AdjustResultMa.AdjustResultFree.UsedPoints[j].RelatedCP.LocalPos.e;
                    fourPoints.Add(item);
                }
            }
            QUADATIAFourPar fourpar = new QUADATIAFourPar();
            // The fitted four parameters replace the temporary set, so all later projections in
            // this method use them.
            Coord.GetFourPar(fourPoints.ToArray(), fourPoints.Count, ref fourpar);
            datumPar.FPs = fourpar;
            List<Adjust3DLine> used3dLines = AdjustResult.Used3dLines;
            List<AdjustPoint> usedPoints = AdjustResult.UsedPoints;
            int pointCount = usedPoints.Count;
            int count = used3dLines.Count;
            // Approximate plane positions come from each point's unadjusted WGS84Pos projected
            // through the fitted datum.
            for (int i = 0; i < pointCount; i++)
            {
                GeoPosition geoPos = usedPoints[i].WGS84Pos.ConvertToGeoPosition();
                PlanePosition planePos = new PlanePosition();
                Coord.BLHtoxyh(datumPar, this.myTempPar, geoPos.b, geoPos.l, geoPos.h, ref planePos.n, ref planePos.e, ref planePos.u);
                usedPoints[i].LocalPos = planePos;
            }
            result.Ajust2DLines.Clear();
            // Turns each 3D baseline into a plane vector. The end point is the start's spatial
            // position plus DX, DY and DZ, and both ends are projected. For example, a start at n
            // 1000, e 2000 and an end at 1030, 2040 give Dx 30 and Dy 40. The covariance is
            // propagated with the matrix from GetXYZToxyHDiffMatrix at the end point, and a 2×2
            // block of the result is kept. A line whose end names match no used point leaves an
            // index at -1 and throws.
            for (int k = 0; k < count; k++)
            {
                int startIndex = -1;
                int endIndex = -1;
                for (int m = 0; m < usedPoints.Count; m++)
                {
                    if (usedPoints[m].PName == used3dLines[k].stPoint)
                    {
                        startIndex = m;
                    }
                    if (usedPoints[m].PName == used3dLines[k].endPoint)
                    {
                        endIndex = m;
                    }
                }
                GeoPosition startGeo = usedPoints[startIndex].WGS84Pos.ConvertToGeoPosition();
                PlanePosition startPlane = new PlanePosition();
                Coord.BLHtoxyh(datumPar, this.myTempPar, startGeo.b, startGeo.l, startGeo.h, ref startPlane.n, ref startPlane.e, ref startPlane.u);
                SpatialPosition endSpatial = new SpatialPosition(usedPoints[startIndex].WGS84Pos.x + used3dLines[k].DX, usedPoints[startIndex].WGS84Pos.y + used3dLines[k].DY, usedPoints[startIndex].WGS84Pos.z + used3dLines[k].DZ);
                GeoPosition endGeo = endSpatial.ConvertToGeoPosition();
                PlanePosition endPlane = new PlanePosition();
                Coord.BLHtoxyh(datumPar, this.myTempPar, endGeo.b, endGeo.l, endGeo.h, ref endPlane.n, ref endPlane.e, ref endPlane.u);
                Matrix xYZToxyHDiffMatrix = PositionTransform.GetXYZToxyHDiffMatrix(endGeo);
                Matrix planeCovariance = ((xYZToxyHDiffMatrix * used3dLines[k].DXYZ) * xYZToxyHDiffMatrix.Transpose()).Submatrix(2, 2);
                Adjust2DLine line = new Adjust2DLine(used3dLines[k].LineName, used3dLines[k].stPoint, used3dLines[k].endPoint, endPlane.n - startPlane.n, endPlane.e - startPlane.e, planeCovariance);
                result.Ajust2DLines.Add(line);
            }
            // Locally controlled points start from their known local coordinates rather than the
            // projected ones. This keeps the control misclosures small from the first iteration.
            for (int n = 0; n < pointCount; n++)
            {
                if ((usedPoints[n].RelatedCP != null) && usedPoints[n].RelatedCP.IsLocalControled)
                {
                    usedPoints[n].LocalPos = usedPoints[n].RelatedCP.LocalPos.Clone();
                }
            }
            // LocalPosAjusted is updated in place by the iterations, so it starts as a copy of the
            // approximate position.
            for (int p = 0; p < pointCount; p++)
            {
                usedPoints[p].LocalPosAjusted.n = usedPoints[p].LocalPos.n;
                usedPoints[p].LocalPosAjusted.e = usedPoints[p].LocalPos.e;
                usedPoints[p].LocalPosAjusted.u = usedPoints[p].LocalPos.u;
            }
            // Unknowns are ordered n and e for each point at 2i and 2i+1, followed by scale and
            // rotation when they are enabled. For example, 5 points with both enabled give 12
            // unknowns.
            double scaleCorrection = 0.0;
            double rotationCorrection = 0.0;
            int initDim = 2 * pointCount;
            if (isCalDm)
            {
                initDim++;
            }
            if (isCalDa)
            {
                initDim++;
            }
            Matrix correction = new Matrix(initDim, 1);
            Matrix cofactor = new Matrix(initDim, initDim);
            // The cofactor matrix starts as zeros, so the covariance products in the first
            // iteration come out zero whatever lastSigma0 holds. From the second iteration they
            // use the previous sigma0.
            double priorSigma = 1.0;
            double lastResidualNorm = 100.0;
            int observationCount = 0;
            double residualNorm = 0.0;
            double lastSigma0 = 10000.0;
            double sigma0 = 0.0;
            List<Matrix> weights = new List<Matrix>();
            // Baseline weights are built once and reused by every iteration. Type 0 inverts the
            // full plane covariance scaled by BSStdLoef squared. Type 1 builds a diagonal spatial
            // variance from fixed and length-scaled parts, propagates it into the plane at the end
            // point's position, and keeps only the diagonal.
            for (int k = 0; k < count; k++)
            {
                Matrix weight = new Matrix(2, 2);
                Matrix covariance = new Matrix(2, 2);
                if (this.AjustConfig.BaslineDType == 0)
                {
                    covariance = result.Ajust2DLines[k].Dxy * (this.AjustConfig.BSStdLoef * this.AjustConfig.BSStdLoef);
                    weight = covariance.InvertGaussJordan() * (priorSigma * priorSigma);
                }
                else if (this.AjustConfig.BaslineDType == 1)
                {
                    double lineLength = result.Ajust2DLines[k].LineLength;
                    Matrix spatialCovariance = new Matrix(3, 3);
                    spatialCovariance[0, 0] = (Math.Pow(this.AjustConfig.FixedBaselineStdX, 2.0) + Math.Pow((double)((lineLength * this.AjustConfig.ScaledBaselineStdX) * 1E-06), 2.0)) * (this.AjustConfig.BSStdLoef * this.AjustConfig.BSStdLoef);
                    spatialCovariance[1, 1] = (Math.Pow(this.AjustConfig.FixedBaselineStdY, 2.0) + Math.Pow((double)((lineLength * this.AjustConfig.ScaledBaselineStdY) * 1E-06), 2.0)) * (this.AjustConfig.BSStdLoef * this.AjustConfig.BSStdLoef);
                    spatialCovariance[2, 2] = (Math.Pow(this.AjustConfig.FixedBaselineStdZ, 2.0) + Math.Pow((double)((lineLength * this.AjustConfig.ScaledBaselineStdZ) * 1E-06), 2.0)) * (this.AjustConfig.BSStdLoef * this.AjustConfig.BSStdLoef);
                    int endIndex = -1;
                    for (int m = 0; m < usedPoints.Count; m++)
                    {
                        if (usedPoints[m].PName == result.Ajust2DLines[k].endPoint)
                        {
                            endIndex = m;
                        }
                    }
                    Matrix diffMatrix = PositionTransform.GetXYZToxyHDiffMatrix(usedPoints[endIndex].WGS84GeoPos);
                    Matrix planeCovariance = (diffMatrix * spatialCovariance) * diffMatrix.Transpose();
                    covariance[0, 0] = planeCovariance[0, 0];
                    covariance[1, 1] = planeCovariance[1, 1];
                    weight[0, 0] = (priorSigma * priorSigma) / covariance[0, 0];
                    weight[1, 1] = (priorSigma * priorSigma) / covariance[1, 1];
                }
                // The input errors recorded on each line are the square roots of the scaled
                // covariance diagonal. That is, they already include BSStdLoef.
                result.Ajust2DLines[k].Dx_Input_STD = Math.Sqrt(covariance[0, 0]);
                result.Ajust2DLines[k].Dy_Input_STD = Math.Sqrt(covariance[1, 1]);
                weights.Add(weight);
            }
            int iteration = 0;
            // Runs at most 10 iterations. The normal equations, sigma0 and the observation count
            // are rebuilt from scratch in each one.
            while (iteration < 10)
            {
                int index;
                sigma0 = 0.0;
                residualNorm = 0.0;
                observationCount = 0;
                Matrix normal = new Matrix(initDim, initDim);
                Matrix normalConst = new Matrix(initDim, 1);
                Matrix unweightedConst = new Matrix(initDim, 1);
                for (int k = 0; k < count; k++)
                {
                    Matrix design = new Matrix(2, initDim);
                    Matrix residual = new Matrix(2, 1);
                    int startIndex = -1;
                    int endIndex = -1;
                    for (int m = 0; m < usedPoints.Count; m++)
                    {
                        if (usedPoints[m].PName == result.Ajust2DLines[k].stPoint)
                        {
                            startIndex = m;
                        }
                        if (usedPoints[m].PName == result.Ajust2DLines[k].endPoint)
                        {
                            endIndex = m;
                        }
                    }
                    // The design row takes -1 at the start point and +1 at the end point. The
                    // scale column holds dn and de, and the rotation column holds -de and dn. The
                    // residual is the observed vector minus the current differences, after
                    // applying the scale and rotation corrections gathered so far.
                    double dn = usedPoints[endIndex].LocalPosAjusted.n - usedPoints[startIndex].LocalPosAjusted.n;
                    double de = usedPoints[endIndex].LocalPosAjusted.e - usedPoints[startIndex].LocalPosAjusted.e;
                    design[0, 2 * startIndex] = -1.0;
                    design[1, (2 * startIndex) + 1] = -1.0;
                    design[0, 2 * endIndex] = 1.0;
                    design[1, (2 * endIndex) + 1] = 1.0;
                    int column = 2 * pointCount;
                    if (isCalDm)
                    {
                        design[0, column] = dn;
                        design[1, column] = de;
                        column++;
                    }
                    if (isCalDa)
                    {
                        design[0, column] = -1.0 * de;
                        design[1, column] = dn;
                    }
                    residual[0, 0] = ((result.Ajust2DLines[k].Dx - dn) - (scaleCorrection * dn)) + (de * rotationCorrection);
                    residual[1, 0] = (result.Ajust2DLines[k].Dy - de) - (scaleCorrection * de);
                    residual[1, 0] -= dn * rotationCorrection;
                    // Unweighted and weighted squared sums are both accumulated. After solving,
                    // each is reduced by its correction term to give the RMS and sigma0.
                    residualNorm += (residual.Transpose() * residual)[0, 0];
                    sigma0 += ((residual.Transpose() * weights[k]) * residual)[0, 0];
                    // Observed minus residual equals the computed vector under the current
                    // estimates, and that is what is stored as the adjusted value.
                    result.Ajust2DLines[k].Dx_Adjusted = result.Ajust2DLines[k].Dx - residual[0, 0];
                    result.Ajust2DLines[k].Dy_Adjusted = result.Ajust2DLines[k].Dy - residual[1, 0];
                    // Covariance of the adjusted vector, A Q Aᵀ σ², using the cofactor and sigma0
                    // from the previous iteration. It is zero on the first pass.
                    Matrix adjustedCovariance = ((design * cofactor) * lastSigma0) * lastSigma0;
                    adjustedCovariance = adjustedCovariance * design.Transpose();
                    Matrix observationCovariance = new Matrix(2, 2);
                    // Observation covariance is the inverse weight for type 0. For type 1 it is
                    // the reciprocal of each diagonal weight, with a zero weight given a variance
                    // of 1e10 so no division by zero occurs.
                    if (this.AjustConfig.BaslineDType == 0)
                    {
                        observationCovariance = weights[k].InvertGaussJordan();
                    }
                    else if (this.AjustConfig.BaslineDType == 1)
                    {
                        for (int d = 0; d < 2; d++)
                        {
                            if (weights[k][d, d] == 0.0)
                            {
                                observationCovariance[d, d] = 10000000000.0;
                            }
                            else
                            {
                                observationCovariance[d, d] = 1.0 / weights[k][d, d];
                            }
                        }
                    }
                    // Residual covariance is observation covariance times σ² minus the adjusted
                    // covariance. Its diagonal is passed through Abs before the square root, so a
                    // slightly negative value does not give NaN.
                    Matrix residualCovariance = (observationCovariance * (lastSigma0 * lastSigma0)) - adjustedCovariance;
                    result.Ajust2DLines[k].Dx_Adjusted_STD = Math.Sqrt(adjustedCovariance[0, 0]);
                    result.Ajust2DLines[k].Dy_Adjusted_STD = Math.Sqrt(adjustedCovariance[1, 1]);
                    double[] residualStd = new double[2];
                    // Robust mode applies only to type-1 weights. Each standardized residual is
                    // passed to CalPxishu_Yang with k0 and k1, and the returned factor scales the
                    // stored weight. A factor of 0 becomes 0.05, so weights never drop to zero
                    // here. Weights persist across iterations, so the reductions compound. For
                    // example, a weight of 8000 scaled by 0.5 twice becomes 2000.
                    if ((this.AjustConfig.BaslineDType == 1) && this.AjustConfig.IsUsedKangchaMode)
                    {
                        for (int d = 0; d < 2; d++)
                        {
                            if (weights[k][d, d] == 0.0)
                            {
                                weights[k][d, d] = 0.0;
                                residualStd[d] = double.NaN;
                            }
                            else
                            {
                                double normalizedResidual = residual[d, 0] / Math.Sqrt(Math.Abs(residualCovariance[d, d]));
                                double factor = GPSData.Constant.CalPxishu_Yang(normalizedResidual, this.AjustConfig.Kangcha_k0, this.AjustConfig.Kangcha_k1);
                                if (factor == 0.0)
                                {
                                    factor = 0.05;
                                }
                                weights[k][d, d] = weights[k][d, d] * factor;
                                residualStd[d] = Math.Sqrt(Math.Abs(residualCovariance[d, d]));
                            }
                        }
                    }
                    else
                    {
                        for (int d = 0; d < 2; d++)
                        {
                            residualStd[d] = Math.Sqrt(Math.Abs(residualCovariance[d, d]));
                        }
                    }
                    result.Ajust2DLines[k].Dx_VV_STD = residualStd[0];
                    result.Ajust2DLines[k].Dy_VV_STD = residualStd[1];
                    // Only components whose weight is non-zero count toward the observations used
                    // for the degrees of freedom.
                    if (weights[k][0, 0] != 0.0)
                    {
                        observationCount++;
                    }
                    if (weights[k][1, 1] != 0.0)
                    {
                        observationCount++;
                    }
                    // Accumulates N += AᵀPA and U += AᵀPl, plus the unweighted Aᵀl used to reduce
                    // the residual RMS.
                    normal += (design.Transpose() * weights[k]) * design;
                    normalConst += (design.Transpose() * weights[k]) * residual;
                    unweightedConst += design.Transpose() * residual;
                }
                // Adds a pseudo-observation for each locally controlled point. The variance comes
                // from LocalControlStd, and a zero value is replaced by NZ squared, 1e-12, which
                // gives a weight of 1e12 and holds the point almost fixed. Only flagged items get
                // design entries and count as observations.
                for (index = 0; index < pointCount; index++)
                {
                    if ((usedPoints[index].RelatedCP != null) && usedPoints[index].RelatedCP.IsLocalControled)
                    {
                        Matrix design = new Matrix(2, initDim);
                        Matrix weight = new Matrix(2, 2);
                        Matrix residual = new Matrix(2, 1);
                        Matrix controlCovariance = new Matrix(2, 2);
                        controlCovariance[0, 0] = usedPoints[index].RelatedCP.LocalControlStd[0] * usedPoints[index].RelatedCP.LocalControlStd[0];
                        controlCovariance[1, 1] = usedPoints[index].RelatedCP.LocalControlStd[1] * usedPoints[index].RelatedCP.LocalControlStd[1];
                        if (controlCovariance[0, 0] == 0.0)
                        {
                            controlCovariance[0, 0] = ControlPoint.NZ * ControlPoint.NZ;
                        }
                        if (controlCovariance[1, 1] == 0.0)
                        {
                            controlCovariance[1, 1] = ControlPoint.NZ * ControlPoint.NZ;
                        }
                        weight[0, 0] = (priorSigma * priorSigma) / controlCovariance[0, 0];
                        weight[1, 1] = (priorSigma * priorSigma) / controlCovariance[1, 1];
                        if (usedPoints[index].RelatedCP.LocalControlItems[0])
                        {
                            design[0, 2 * index] = 1.0;
                            observationCount++;
                        }
                        if (usedPoints[index].RelatedCP.LocalControlItems[1])
                        {
                            design[1, (2 * index) + 1] = 1.0;
                            observationCount++;
                        }
                        residual[0, 0] = usedPoints[index].LocalPos.n - usedPoints[index].LocalPosAjusted.n;
                        residual[1, 0] = usedPoints[index].LocalPos.e - usedPoints[index].LocalPosAjusted.e;
                        residualNorm += (residual.Transpose() * residual)[0, 0];
                        sigma0 += ((residual.Transpose() * weight) * residual)[0, 0];
                        normal += (design.Transpose() * weight) * design;
                        normalConst += (design.Transpose() * weight) * residual;
                        unweightedConst += design.Transpose() * residual;
                    }
                }
                // Any exception from solving, such as an inversion failure, makes the method
                // return false without writing the datum file.
                try
                {
                    cofactor = normal.InvertGaussJordan();
                    correction = cofactor * normalConst;
                    // sigma0 squared is (lᵀPl − Uᵀx) divided by the observations minus unknowns.
                    // Exactly zero redundancy sets sigma0 to 0 instead of dividing by zero.
                    sigma0 -= (normalConst.Transpose() * correction)[0, 0];
                    if ((observationCount - initDim) == 0)
                    {
                        sigma0 = 0.0;
                    }
                    else
                    {
                        sigma0 = Math.Sqrt(sigma0 / ((double)(observationCount - initDim)));
                    }
                    residualNorm -= (unweightedConst.Transpose() * correction)[0, 0];
                    // The unweighted residual RMS divides by the observation count.
                    residualNorm = Math.Sqrt(residualNorm / ((double)observationCount));
                    lastResidualNorm = residualNorm;
                    lastSigma0 = sigma0;
                    Matrix pointCovariance = cofactor * (sigma0 * sigma0);
                    // Each point's adjusted position is moved by its correction, and its 2×2 block
                    // of σ0² Q is copied into the top-left of Dxyh.
                    for (index = 0; index < pointCount; index++)
                    {
                        usedPoints[index].LocalPosAjusted.n += correction[2 * index, 0];
                        usedPoints[index].LocalPosAjusted.e += correction[2 * index, 1];
                        for (int r = 0; r < 2; r++)
                        {
                            for (int c = 0; c < 2; c++)
                            {
                                usedPoints[index].Dxyh[r, c] = pointCovariance[(2 * index) + r, (2 * index) + c];
                            }
                        }
                    }
                    // Scale and rotation are running totals. Each iteration adds its correction,
                    // and the totals feed the residuals of the next iteration.
                    index = 2 * pointCount;
                    if (isCalDm)
                    {
                        scaleCorrection += correction[index, 0];
                        index++;
                    }
                    if (isCalDa)
                    {
                        rotationCorrection += correction[index, 0];
                    }
                    // Corrections are read as consecutive pairs. The run stops when no pair's
                    // length exceeds 0.001, but only from the second iteration on, so at least two
                    // solves always happen.
                    bool converged = true;
                    for (index = 0; index < (correction.Rows / 2); index++)
                    {
                        double shift = Math.Sqrt((correction[2 * index, 0] * correction[2 * index, 0]) + (correction[(2 * index) + 1, 0] * correction[(2 * index) + 1, 0]));
                        if (shift > 0.001)
                        {
                            converged = false;
                            break;
                        }
                    }
                    if (converged && (iteration > 0))
                    {
                        break;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
                iteration++;
            }
            // Folds the totals into the four parameters. The scale becomes K = 1/(1/K + dm). For
            // example, K = 1.00002 with dm = 0.00001 gives about 1.00001. The rotation becomes T −
            // da. For example, T = 0.001 and da = 0.0002 give 0.0008.
            datumPar.FPs.K = 1.0 / ((1.0 / datumPar.FPs.K) + scaleCorrection);
            datumPar.FPs.T = (0.0 - ((0.0 - datumPar.FPs.T) + rotationCorrection));
            result.newDatumPar = datumPar;
            // The fitted datum is written to Adjust2D.dam in the project folder.
            // GetSavedAdjustData reads it back when a project is opened.
            StreamWriter writer = new StreamWriter(this.ProjectPath + @"Adjust2D.dam");
            result.newDatumPar.DataTextOut(writer, null, true);
            writer.Close();
            int dof = observationCount - initDim;
            // The t-tests run only when both parameters were estimated. Each statistic is
            // |parameter| / (σ0·√Q) compared with the t quantile at 1 − level/200. For example, a
            // level of 5 gives 0.975. A value below the quantile marks that parameter to be
            // dropped in the next pass.
            if (isCalDm && isCalDa)
            {
                double tLimit = GPSData.Constant.re_t(dof, 1.0 - (this.AjustConfig.SignificaceLevel / 100.0) / 2.0);
                double scaleT = Math.Abs((double)(scaleCorrection / (sigma0 * Math.Sqrt(cofactor[2 * pointCount, 2 * pointCount]))));
                if (scaleT < tLimit)
                {
                    nextIsCalDm = false;
                }
                double rotationT = Math.Abs((double)(rotationCorrection / (sigma0 * Math.Sqrt(cofactor[(2 * pointCount) + 1, (2 * pointCount) + 1]))));
                if (rotationT < tLimit)
                {
                    nextIsCalDa = false;
                }
            }
            // Tau check on each plane line. The tolerance is √(fixed² + (length·scaled·1e-6)²),
            // and the limit is three times that. For example, fixed 0.01, scaled 2 and length 5000
            // give √(0.0001 + 0.0001) ≈ 0.0141, so the limit is about 0.0424. Both component
            // residuals must stay within it.
            for (int k = 0; k < result.Ajust2DLines.Count; k++)
            {
                double d = result.Ajust2DLines[k].LineLength;
                double tolerance = Math.Sqrt(Math.Pow(this.AjustConfig.FixedTolerance, 2.0) + Math.Pow((d * this.AjustConfig.ScaledTolerance) * 1E-06, 2.0));
                result.Ajust2DLines[k].taulimit = 3.0 * tolerance;
                if ((Math.Abs((double)(result.Ajust2DLines[k].Dx_Adjusted - result.Ajust2DLines[k].Dx)) > (3.0 * tolerance)) || (Math.Abs((double)(result.Ajust2DLines[k].Dy_Adjusted - result.Ajust2DLines[k].Dy)) > (3.0 * tolerance)))
                {
                    result.Ajust2DLines[k].IsTauEigible = false;
                }
                else
                {
                    result.Ajust2DLines[k].IsTauEigible = true;
                }
            }
            // Sets FCB to sigma0 squared over the prior variance, which is 1, and uses it as the
            // test statistic below.
            AdjustResult.FCB = (sigma0 * sigma0) / (priorSigma * priorSigma);
            double lowerLimit = 0.0;
            double upperLimit = 0.0;
            double df = 0.0;
            double chiValue = 0.0;
            // With no redundancy, no chi-square test is possible. The limits and value are set to
            // 0 and the check is marked as passed.
            if (dof == 0)
            {
                AdjustResult.X2CheckLimit[0] = 0.0;
                AdjustResult.X2CheckLimit[1] = 0.0;
                AdjustResult.X2CheckValue = 0.0;
                AdjustResult.IsX2checkEligible = true;
            }
            else
            {
                // Two-sided chi-square bounds at level/200 in each tail. The statistic is FCB ×
                // degrees of freedom. For example, FCB 1.2 with 20 degrees of freedom gives 24,
                // and it passes only when strictly between the bounds.
                lowerLimit = GPSData.Constant.re_chi2(dof, (this.AjustConfig.SignificaceLevel / 100.0) / 2.0);
                upperLimit = GPSData.Constant.re_chi2(dof, 1.0 - (this.AjustConfig.SignificaceLevel / 100.0) / 2.0);
                GPSData.Constant.ChiSquare(dof, out df, out chiValue);
                AdjustResult.X2CheckLimit[0] = lowerLimit;
                AdjustResult.X2CheckLimit[1] = upperLimit;
                AdjustResult.X2CheckValue = AdjustResult.FCB * dof;
                if ((AdjustResult.X2CheckValue < upperLimit) && (AdjustResult.X2CheckValue > lowerLimit))
                {
                    AdjustResult.IsX2checkEligible = true;
                }
                else
                {
                    AdjustResult.IsX2checkEligible = false;
                }
            }
            return true;
        }

        /// <summary>
        /// Local-constrained 3D adjustment. Without seven parameters, type-0 local control is
        /// turned into WGS84 control through the project datum, and WGS84NetAdjust does the work.
        /// With seven parameters, the spatial coordinates are adjusted in the local frame with a
        /// scale and three rotations. The parameters are derived from the result, written to
        /// Adjust3D.dam, and the points are converted back to WGS84 and local grid.
        /// </summary>
        private bool LocalNetAdjust(ref AdjustBaseResult AdjustResult)
        {
            List<Adjust3DLine> used3dLines = AdjustResult.Used3dLines;
            List<AdjustPoint> usedPoints = AdjustResult.UsedPoints;
            List<SpatialPosition> controlPositions = new List<SpatialPosition>();
            List<SpatialPosition> adjustedPositions = new List<SpatialPosition>();
            int count = usedPoints.Count;
            int lineCount = used3dLines.Count;
            if (!this.AjustConfig.isCalcuedSevenParm)
            {
                for (int i = 0; i < count; i++)
                {
                    if (usedPoints[i].RelatedCP != null)
                    {
                        // These are the clones made in BeginOneNetAdjust, so project control
                        // points are not changed. Each one first loses its WGS84 control. Type-0
                        // local control is then copied into the WGS84 slots with WgsCoordType 1,
                        // which makes WGS84NetAdjust weight it through the local-horizon
                        // propagation.
                        usedPoints[i].RelatedCP.IsWGS84Controled = false;
                        if (usedPoints[i].RelatedCP.IsLocalControled && (usedPoints[i].RelatedCP.LocalCPType == 0))
                        {
                            usedPoints[i].RelatedCP.IsWGS84Controled = true;
                            usedPoints[i].RelatedCP.WgsCoordType = 1;
                            for (int m = 0; m < 3; m++)
                            {
                                usedPoints[i].RelatedCP.WGS84ControlItems[m] = usedPoints[i].RelatedCP.LocalControlItems[m];
                                usedPoints[i].RelatedCP.WGS84ControlStd[m] = usedPoints[i].RelatedCP.LocalControlStd[m];
                            }
                            GeoPosition position = new GeoPosition();
                            // The known local n, e and u are converted to B, L and H with the
                            // project datum. Assigning WGS84GeoPos stores them in spatial form.
                            Coord.xyhtoBLH(this.myDatumPar, this.myTempPar, usedPoints[i].RelatedCP.LocalPos.n, usedPoints[i].RelatedCP.LocalPos.e, usedPoints[i].RelatedCP.LocalPos.u, ref position.b, ref position.l, ref position.h);
                            usedPoints[i].RelatedCP.WGS84GeoPos = position.Clone();
                        }
                    }
                }
                // The WGS84 solver does everything in this mode. The result then records that no
                // seven-parameter datum was calculated, so nothing is reloaded from Adjust3D.dam.
                if (!this.WGS84NetAdjust(false, ref AdjustResult))
                {
                    return false;
                }
                (AdjustResult as AdjustLocalConstrantResult).newDatumPar = null;
                (AdjustResult as AdjustLocalConstrantResult).isCalcuedSevenParm = false;
                return true;
            }
            AdjustLocalConstrantResult result = (AdjustLocalConstrantResult)AdjustResult;
            // Works on a cloned datum. Processing mode 0 sets PaneModel 0, and ConvertModel 1
            // selects the seven-parameter conversion. helmertformula is set to 0 both on the clone
            // and on the Coord type itself, so the setting on Coord is not limited to this datum
            // object.
            QUADATIADatumPar datumPar = (QUADATIADatumPar)this.myDatumPar.Clone();
            if (datumPar.processingmode == 0)
            {
                datumPar.PaneModel = 0;
            }
            Coord.helmertformula = 0;
            datumPar.helmertformula = 0;
            datumPar.ConvertModel = 1;
            datumPar.SPs = new QUADATIASevenPar();
            // Every used point gets a starting spatial position from its WGS84Pos passed through
            // the new seven-parameter set. Points with type-0 local control use the local spatial
            // coordinates from xyh2LocalXYZBLH instead.
            for (int j = 0; j < count; j++)
            {
                double x = usedPoints[j].WGS84Pos.x;
                double y = usedPoints[j].WGS84Pos.y;
                double z = usedPoints[j].WGS84Pos.z;
                Coord.XtoX_Bursa_Simple__(datumPar.SPs, ref x, ref y, ref z);
                SpatialPosition item = new SpatialPosition(x, y, z);
                if ((usedPoints[j].RelatedCP != null) && (usedPoints[j].RelatedCP.IsLocalControled && (usedPoints[j].RelatedCP.LocalCPType == 0)))
                {
                    PlanePosition localPos = usedPoints[j].RelatedCP.LocalPos;
                    double B = 0.0;
                    double L = 0.0;
                    double H = 0.0;
                    Coord.xyh2LocalXYZBLH(datumPar, this.myTempPar, localPos.n, localPos.e, localPos.u, ref B, ref L, ref H, ref x, ref y, ref z);
                    item = new SpatialPosition(x, y, z);
                }
                controlPositions.Add(item);
                adjustedPositions.Add(item);
            }
            // Unknowns are x, y and z for each point at 3i to 3i+2, followed by scale and
            // rotations about x, y and z. For example, 6 points give 22 unknowns.
            Matrix correction = new Matrix(((3 * count) + 4), 1);
            Matrix cofactor = new Matrix(((3 * count) + 4), ((3 * count) + 4));
            double priorSigma = 1.0;
            double lastResidualNorm = 100.0;
            int observationCount = 0;
            double residualNorm = 0.0;
            double lastSigma0 = 10000.0;
            double sigma0 = 0.0;
            List<Matrix> weights = new List<Matrix>();
            // Weights are the same as in WGS84NetAdjust: either the inverse of the scaled full
            // covariance, or a diagonal built from fixed and per-million terms along the line.
            for (int k = 0; k < lineCount; k++)
            {
                Matrix weight = new Matrix(3, 3);
                Matrix covariance = new Matrix(3, 3);
                if (this.AjustConfig.BaslineDType == 0)
                {
                    covariance = used3dLines[k].DXYZ * (this.AjustConfig.BSStdLoef * this.AjustConfig.BSStdLoef);
                    weight = covariance.InvertGaussJordan() * (priorSigma * priorSigma);
                }
                else if (this.AjustConfig.BaslineDType == 1)
                {
                    double lineLength = used3dLines[k].LineLength;
                    covariance[0, 0] = (Math.Pow(this.AjustConfig.FixedBaselineStdX, 2.0) + Math.Pow((double)((lineLength * this.AjustConfig.ScaledBaselineStdX) * 1E-06), 2.0)) * (this.AjustConfig.BSStdLoef * this.AjustConfig.BSStdLoef);
                    weight[0, 0] = (priorSigma * priorSigma) / covariance[0, 0];
                    covariance[1, 1] = (Math.Pow(this.AjustConfig.FixedBaselineStdY, 2.0) + Math.Pow((double)((lineLength * this.AjustConfig.ScaledBaselineStdY) * 1E-06), 2.0)) * (this.AjustConfig.BSStdLoef * this.AjustConfig.BSStdLoef);
                    weight[1, 1] = (priorSigma * priorSigma) / covariance[1, 1];
                    covariance[2, 2] = (Math.Pow(this.AjustConfig.FixedBaselineStdZ, 2.0) + Math.Pow((double)((lineLength * this.AjustConfig.ScaledBaselineStdZ) * 1E-06), 2.0)) * (this.AjustConfig.BSStdLoef * this.AjustConfig.BSStdLoef);
                    weight[2, 2] = (priorSigma * priorSigma) / covariance[2, 2];
                }
                used3dLines[k].DX_Input_STD = Math.Sqrt(covariance[0, 0]);
                used3dLines[k].DY_Input_STD = Math.Sqrt(covariance[1, 1]);
                used3dLines[k].DZ_Input_STD = Math.Sqrt(covariance[2, 2]);
                weights.Add(weight);
            }
            double scaleCorrection = 0.0;
            double rotationX = 0.0;
            double rotationY = 0.0;
            double rotationZ = 0.0;
            int index;
            for (int iteration = 0; iteration < 10; iteration++)
            {
                sigma0 = 0.0;
                residualNorm = 0.0;
                observationCount = 0;
                Matrix normal = new Matrix(((3 * count) + 4), ((3 * count) + 4));
                Matrix normalConst = new Matrix(((3 * count) + 4), 1);
                Matrix unweightedConst = new Matrix(((3 * count) + 4), 1);
                for (int k = 0; k < lineCount; k++)
                {
                    Matrix design = new Matrix(3, ((3 * count) + 4));
                    Matrix residual = new Matrix(3, 1);
                    int startIndex = -1;
                    int endIndex = -1;
                    for (int m = 0; m < usedPoints.Count; m++)
                    {
                        if (usedPoints[m].PName == used3dLines[k].stPoint)
                        {
                            startIndex = m;
                        }
                        if (usedPoints[m].PName == used3dLines[k].endPoint)
                        {
                            endIndex = m;
                        }
                    }
                    // Each row takes -1 and +1 on the end coordinates. The scale column holds dx,
                    // dy and dz. The three rotation columns form the cross-product pattern, so a
                    // small rotation moves the vector by ω×d. The residual applies the accumulated
                    // scale and rotations to the current vector before subtracting it from the
                    // observation.
                    design[0, 3 * startIndex] = -1.0;
                    design[1, (3 * startIndex) + 1] = -1.0;
                    design[2, (3 * startIndex) + 2] = -1.0;
                    design[0, 3 * endIndex] = 1.0;
                    design[1, (3 * endIndex) + 1] = 1.0;
                    design[2, (3 * endIndex) + 2] = 1.0;
                    double dx = adjustedPositions[endIndex].x - adjustedPositions[startIndex].x;
                    double dy = adjustedPositions[endIndex].y - adjustedPositions[startIndex].y;
                    double dz = adjustedPositions[endIndex].z - adjustedPositions[startIndex].z;
                    design[0, 3 * count] = dx;
                    design[0, (3 * count) + 1] = 0.0;
                    design[0, (3 * count) + 2] = -1.0 * dz;
                    design[0, (3 * count) + 3] = dy;
                    design[1, 3 * count] = dy;
                    design[1, (3 * count) + 1] = dz;
                    design[1, (3 * count) + 2] = 0.0;
                    design[1, (3 * count) + 3] = -1.0 * dx;
                    design[2, 3 * count] = dz;
                    design[2, (3 * count) + 1] = -1.0 * dy;
                    design[2, (3 * count) + 2] = dx;
                    design[2, (3 * count) + 3] = 0.0;
                    residual[0, 0] = (used3dLines[k].DX - dx) - ((((dx * scaleCorrection) + (0.0 * rotationX)) - (dz * rotationY)) + (dy * rotationZ));
                    residual[1, 0] = (used3dLines[k].DY - dy) - ((((dy * scaleCorrection) + (dz * rotationX)) + (0.0 * rotationY)) - (dx * rotationZ));
                    residual[2, 0] = (used3dLines[k].DZ - dz) - ((((dz * scaleCorrection) - (dy * rotationX)) + (dx * rotationY)) + (0.0 * rotationZ));
                    residualNorm += (residual.Transpose() * residual)[0, 0];
                    sigma0 += ((residual.Transpose() * weights[k]) * residual)[0, 0];
                    used3dLines[k].DX_Adjusted = used3dLines[k].DX - residual[0, 0];
                    used3dLines[k].DY_Adjusted = used3dLines[k].DY - residual[1, 0];
                    used3dLines[k].DZ_Adjusted = used3dLines[k].DZ - residual[2, 0];
                    Matrix adjustedCovariance = ((design * cofactor) * lastSigma0) * lastSigma0;
                    adjustedCovariance = adjustedCovariance * design.Transpose();
                    Matrix observationCovariance = new Matrix(3, 3);
                    if (this.AjustConfig.BaslineDType == 0)
                    {
                        observationCovariance = weights[k].InvertGaussJordan();
                    }
                    else if (this.AjustConfig.BaslineDType == 1)
                    {
                        for (int d = 0; d < 3; d++)
                        {
                            if (weights[k][d, d] == 0.0)
                            {
                                observationCovariance[d, d] = 10000000000.0;
                            }
                            else
                            {
                                observationCovariance[d, d] = 1.0 / weights[k][d, d];
                            }
                        }
                    }
                    Matrix residualCovariance = (observationCovariance * (lastSigma0 * lastSigma0)) - adjustedCovariance;
                    used3dLines[k].DX_Adjusted_STD = Math.Sqrt(adjustedCovariance[0, 0]);
                    used3dLines[k].DY_Adjusted_STD = Math.Sqrt(adjustedCovariance[1, 1]);
                    used3dLines[k].DZ_Adjusted_STD = Math.Sqrt(adjustedCovariance[2, 2]);
                    double[] residualStd = new double[3];
                    if ((this.AjustConfig.BaslineDType == 1) && this.AjustConfig.IsUsedKangchaMode)
                    {
                        for (int d = 0; d < 3; d++)
                        {
                            if (weights[k][d, d] == 0.0)
                            {
                                weights[k][d, d] = 0.0;
                                residualStd[d] = double.NaN;
                            }
                            else
                            {
                                double normalizedResidual = residual[d, 0] / Math.Sqrt(Math.Abs(residualCovariance[d, d]));
                                double factor = GPSData.Constant.CalPxishu_Yang(normalizedResidual, this.AjustConfig.Kangcha_k0, this.AjustConfig.Kangcha_k1);
                                if (factor == 0.0)
                                {
                                    factor = 0.05;
                                }
                                weights[k][d, d] = weights[k][d, d] * factor;
                                residualStd[d] = Math.Sqrt(Math.Abs(residualCovariance[d, d]));
                            }
                        }
                    }
                    else
                    {
                        for (int d = 0; d < 3; d++)
                        {
                            residualStd[d] = Math.Sqrt(Math.Abs(residualCovariance[d, d]));
                        }
                    }
                    used3dLines[k].DX_VV_STD = residualStd[0];
                    used3dLines[k].DY_VV_STD = residualStd[1];
                    used3dLines[k].DZ_VV_STD = residualStd[2];
                    if (weights[k][0, 0] != 0.0)
                    {
                        observationCount++;
                    }
                    if (weights[k][1, 1] != 0.0)
                    {
                        observationCount++;
                    }
                    if (weights[k][2, 2] != 0.0)
                    {
                        observationCount++;
                    }
                    normal += (design.Transpose() * weights[k]) * design;
                    normalConst += (design.Transpose() * weights[k]) * residual;
                    unweightedConst += design.Transpose() * residual;
                }
                // Only type-0 local control adds pseudo-observations. Known variances are
                // propagated into spatial form with GetxyHToXYZDiffMatrix, and only the diagonal
                // is kept. Zero errors become NZ squared.
                for (int p = 0; p < count; p++)
                {
                    if ((usedPoints[p].RelatedCP != null) && usedPoints[p].RelatedCP.IsLocalControled)
                    {
                        Matrix design = new Matrix(3, ((3 * count) + 4));
                        Matrix weight = new Matrix(3, 3);
                        Matrix residual = new Matrix(3, 1);
                        if (usedPoints[p].RelatedCP.LocalCPType == 0)
                        {
                            Matrix controlCovariance = new Matrix(3, 3);
                            controlCovariance[0, 0] = usedPoints[p].RelatedCP.LocalControlStd[0] * usedPoints[p].RelatedCP.LocalControlStd[0];
                            controlCovariance[1, 1] = usedPoints[p].RelatedCP.LocalControlStd[1] * usedPoints[p].RelatedCP.LocalControlStd[1];
                            controlCovariance[2, 2] = usedPoints[p].RelatedCP.LocalControlStd[2] * usedPoints[p].RelatedCP.LocalControlStd[2];
                            if (controlCovariance[0, 0] == 0.0)
                            {
                                controlCovariance[0, 0] = ControlPoint.NZ * ControlPoint.NZ;
                            }
                            if (controlCovariance[1, 1] == 0.0)
                            {
                                controlCovariance[1, 1] = ControlPoint.NZ * ControlPoint.NZ;
                            }
                            if (controlCovariance[2, 2] == 0.0)
                            {
                                controlCovariance[2, 2] = ControlPoint.NZ * ControlPoint.NZ;
                            }
                            GeoPosition controlGeo = controlPositions[p].ConvertToGeoPosition();
                            Matrix diffMatrix = PositionTransform.GetxyHToXYZDiffMatrix(controlGeo);
                            Matrix spatialCovariance = (diffMatrix * controlCovariance) * diffMatrix.Transpose();
                            weight[0, 0] = (priorSigma * priorSigma) / spatialCovariance[0, 0];
                            weight[1, 1] = (priorSigma * priorSigma) / spatialCovariance[1, 1];
                            weight[2, 2] = (priorSigma * priorSigma) / spatialCovariance[2, 2];
                            // The design rows are the local north, east and up directions at the
                            // control point's B and L: (−sinB cosL, −sinB sinL, cosB), (−sinL,
                            // cosL, 0) and (cosB cosL, cosB sinL, sinB). Each flagged item
                            // therefore constrains the point along one local axis.
                            if (usedPoints[p].RelatedCP.LocalControlItems[0])
                            {
                                design[0, 3 * p] = -1.0 * Math.Sin(controlGeo.b) * Math.Cos(controlGeo.l);
                                design[0, (3 * p) + 1] = -1.0 * Math.Sin(controlGeo.b) * Math.Sin(controlGeo.l);
                                design[0, (3 * p) + 2] = Math.Cos(controlGeo.b);
                                observationCount++;
                            }
                            if (usedPoints[p].RelatedCP.LocalControlItems[1])
                            {
                                design[1, 3 * p] = -1.0 * Math.Sin(controlGeo.l);
                                design[1, (3 * p) + 1] = Math.Cos(controlGeo.l);
                                observationCount++;
                            }
                            if (usedPoints[p].RelatedCP.LocalControlItems[2])
                            {
                                design[2, 3 * p] = Math.Cos(controlGeo.b) * Math.Cos(controlGeo.l);
                                design[2, (3 * p) + 1] = Math.Cos(controlGeo.b) * Math.Sin(controlGeo.l);
                                design[2, (3 * p) + 2] = Math.Sin(controlGeo.b);
                                observationCount++;
                            }
                            residual[0, 0] = controlPositions[p].x - adjustedPositions[p].x;
                            residual[1, 0] = controlPositions[p].y - adjustedPositions[p].y;
                            residual[2, 0] = controlPositions[p].z - adjustedPositions[p].z;
                            residualNorm += (residual.Transpose() * residual)[0, 0];
                            sigma0 += ((residual.Transpose() * weight) * residual)[0, 0];
                            normal += (design.Transpose() * weight) * design;
                            normalConst += (design.Transpose() * weight) * residual;
                            unweightedConst += design.Transpose() * residual;
                        }
                    }
                }
                // The solve follows the plane method. An exception returns false, and redundancy
                // counts the three coordinates of every point plus the four frame parameters.
                try
                {
                    cofactor = normal.InvertGaussJordan();
                    correction = cofactor * normalConst;
                    sigma0 -= (normalConst.Transpose() * correction)[0, 0];
                    if ((observationCount - ((3 * count) + 4)) == 0)
                    {
                        sigma0 = 0.0;
                    }
                    else
                    {
                        sigma0 = Math.Sqrt(sigma0 / ((double)(observationCount - ((3 * count) + 4))));
                    }
                    residualNorm -= (unweightedConst.Transpose() * correction)[0, 0];
                    residualNorm = Math.Sqrt(residualNorm / ((double)observationCount));
                    lastResidualNorm = residualNorm;
                    lastSigma0 = sigma0;
                    Matrix pointCovariance = cofactor * (sigma0 * sigma0);
                    // Each point's 3×3 block of σ0² Q becomes DXYZ. It is then propagated with
                    // GetXYZToxyHDiffMatrix at the point's geodetic position to give Dxyh.
                    for (index = 0; index < count; index++)
                    {
                        adjustedPositions[index].x += correction[3 * index, 0];
                        adjustedPositions[index].y += correction[3 * index, 1];
                        adjustedPositions[index].z += correction[3 * index, 2];
                        for (int r = 0; r < 3; r++)
                        {
                            for (int c = 0; c < 3; c++)
                            {
                                usedPoints[index].DXYZ[r, c] = pointCovariance[(3 * index) + r, (3 * index) + c];
                            }
                        }
                        Matrix diffMatrix = PositionTransform.GetXYZToxyHDiffMatrix(usedPoints[index].WGS84GeoPos);
                        usedPoints[index].Dxyh = ((diffMatrix * usedPoints[index].DXYZ) * diffMatrix.Transpose());
                    }
                    scaleCorrection += correction[3 * count, 0];
                    rotationX += correction[(3 * count) + 1, 0];
                    rotationY += correction[(3 * count) + 2, 0];
                    rotationZ += correction[(3 * count) + 3, 0];
                    bool converged = true;
                    for (index = 0; index < (correction.Rows / 3); index++)
                    {
                        double shift = Math.Sqrt((correction[3 * index, 0] * correction[3 * index, 0]) + (correction[(3 * index) + 1, 0] * correction[(3 * index) + 1, 0]) + (correction[(3 * index) + 2, 0] * correction[(3 * index) + 2, 0]));
                        if (shift > 0.001)
                        {
                            converged = false;
                            break;
                        }
                    }
                    if (converged && (iteration > 0))
                    {
                        break;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            // Folds the corrections into the parameters. K is kept as an offset from 1 in parts
            // per million. For example, K = 0 and dm = −0.00001 give 1/0.99999 − 1 ≈ 1.00001e-5,
            // which becomes about 10.00. Each rotation W becomes W minus its total correction.
            datumPar.SPs.K = (1.0 / ((1.0 / (datumPar.SPs.K + 1.0)) + scaleCorrection)) - 1.0;
            datumPar.SPs.K *= 1000000.0;
            datumPar.SPs.WX = -1.0 * ((-1.0 * datumPar.SPs.WX) + rotationX);
            datumPar.SPs.WY = -1.0 * ((-1.0 * datumPar.SPs.WY) + rotationY);
            datumPar.SPs.WZ = -1.0 * ((-1.0 * datumPar.SPs.WZ) + rotationZ);
            // The translations are the mean gap between this run's adjusted positions and the
            // free-adjusted positions after passing them through the updated parameters, with
            // points matched by name. If no name matches, DX, DY and DZ keep their earlier values.
            double sumDX = 0.0;
            double sumDY = 0.0;
            double sumDZ = 0.0;
            int matchCount = 0;
            for (int p = 0; p < this.AdjustResultMa.AdjustResultFree.UsedPoints.Count; p++)
            {
                for (index = 0; index < usedPoints.Count; index++)
                {
                    if (this.AdjustResultMa.AdjustResultFree.UsedPoints[p].PName == usedPoints[index].PName)
                    {
                        SpatialPosition wGS84PosAjusted = this.AdjustResultMa.AdjustResultFree.UsedPoints[p].WGS84PosAjusted;
                        double x = wGS84PosAjusted.x;
                        double y = wGS84PosAjusted.y;
                        double z = wGS84PosAjusted.z;
                        Coord.XtoX_Bursa_Simple__(datumPar.SPs, ref x, ref y, ref z);
                        sumDX += adjustedPositions[index].x - x;
                        sumDY += adjustedPositions[index].y - y;
                        sumDZ += adjustedPositions[index].z - z;
                        matchCount++;
                        break;
                    }
                }
            }
            if (matchCount > 0)
            {
                datumPar.SPs.DX = sumDX / ((double)matchCount);
                datumPar.SPs.DY = sumDY / ((double)matchCount);
                datumPar.SPs.DZ = sumDZ / ((double)matchCount);
            }
            result.newDatumPar = datumPar;
            result.isCalcuedSevenParm = true;
            // The seven-parameter datum is written to Adjust3D.dam, the file GetSavedAdjustData
            // reloads for this result.
            StreamWriter writer = new StreamWriter(this.ProjectPath + @"Adjust3D.dam");
            result.newDatumPar.DataTextOut(writer, null, true);
            writer.Close();
            // Adjusted local-frame positions go through XtoX_Bursa_Simple_False__ with the final
            // parameters and are stored as WGS84PosAjusted. They are then projected with the new
            // datum to give LocalPosAjusted.
            for (int p = 0; p < count; p++)
            {
                double x = adjustedPositions[p].x;
                double y = adjustedPositions[p].y;
                double z = adjustedPositions[p].z;
                Coord.XtoX_Bursa_Simple_False__(datumPar.SPs, ref x, ref y, ref z);
                usedPoints[p].WGS84PosAjusted = new SpatialPosition(x, y, z);
                GeoPosition adjustedGeo = usedPoints[p].WGS84PosAjusted.ConvertToGeoPosition();
                double localN = 0.0;
                double localE = 0.0;
                double localU = 0.0;
                Coord.BLHtoxyh(datumPar, this.myTempPar, adjustedGeo.b, adjustedGeo.l, adjustedGeo.h, ref localN, ref localE, ref localU);
                usedPoints[p].LocalPosAjusted = new PlanePosition(localN, localE, localU);
            }
            // Tau check against the free adjustment. Each component's change in residual from the
            // free run must stay within twice the tolerance. A line name not found in the free
            // results leaves index equal to the list count, which fails the line.
            for (int k = 0; k < used3dLines.Count; k++)
            {
                double d = used3dLines[k].LineLength;
                double tolerance = Math.Sqrt(Math.Pow(this.AjustConfig.FixedTolerance, 2.0) + Math.Pow((d * this.AjustConfig.ScaledTolerance) * 1E-06, 2.0));
                for (index = 0; index < this.AdjustResultMa.AdjustResultFree.Used3dLines.Count; index++)
                {
                    if (this.AdjustResultMa.AdjustResultFree.Used3dLines[index].LineName == used3dLines[k].LineName)
                    {
                        used3dLines[k].dVdX = (used3dLines[k].DX_Adjusted - used3dLines[k].DX) - (this.AdjustResultMa.AdjustResultFree.Used3dLines[index].DX_Adjusted - this.AdjustResultMa.AdjustResultFree.Used3dLines[index].DX);
                        used3dLines[k].dVdY = (used3dLines[k].DY_Adjusted - used3dLines[k].DY) - (this.AdjustResultMa.AdjustResultFree.Used3dLines[index].DY_Adjusted - this.AdjustResultMa.AdjustResultFree.Used3dLines[index].DY);
                        used3dLines[k].dVdZ = (used3dLines[k].DZ_Adjusted - used3dLines[k].DZ) - (this.AdjustResultMa.AdjustResultFree.Used3dLines[index].DZ_Adjusted - this.AdjustResultMa.AdjustResultFree.Used3dLines[index].DZ);
                        used3dLines[k].taulimit = 2.0 * tolerance;
                        if (((Math.Abs(used3dLines[k].dVdX) > (2.0 * tolerance)) || (Math.Abs(used3dLines[k].dVdY) > (2.0 * tolerance))) || (Math.Abs(used3dLines[k].dVdZ) > (2.0 * tolerance)))
                        {
                            used3dLines[k].IsTauEigible = false;
                        }
                        else
                        {
                            used3dLines[k].IsTauEigible = true;
                        }
                        break;
                    }
                }
                if (index == this.AdjustResultMa.AdjustResultFree.Used3dLines.Count)
                {
                    used3dLines[k].IsTauEigible = false;
                }
            }
            // The chi-square test mirrors the plane method. With zero redundancy, the method
            // returns early with the check marked as passed.
            AdjustResult.FCB = (sigma0 * sigma0) / (priorSigma * priorSigma);
            double lowerLimit = 0.0;
            double upperLimit = 0.0;
            int df = observationCount - ((3 * count) + 4);
            if (df == 0)
            {
                AdjustResult.X2CheckLimit[0] = 0.0;
                AdjustResult.X2CheckLimit[1] = 0.0;
                AdjustResult.X2CheckValue = 0.0;
                AdjustResult.IsX2checkEligible = true;
                return true;
            }
            lowerLimit = GPSData.Constant.re_chi2(df, (this.AjustConfig.SignificaceLevel / 100.0) / 2.0);
            upperLimit = GPSData.Constant.re_chi2(df, 1.0 - (this.AjustConfig.SignificaceLevel / 100.0) / 2.0);
            AdjustResult.X2CheckLimit[0] = lowerLimit;
            AdjustResult.X2CheckLimit[1] = upperLimit;
            AdjustResult.X2CheckValue = AdjustResult.FCB * df;
            if ((AdjustResult.X2CheckValue < upperLimit) && (AdjustResult.X2CheckValue > lowerLimit))
            {
                AdjustResult.IsX2checkEligible = true;
            }
            else
            {
                AdjustResult.IsX2checkEligible = false;
            }
            return true;
        }

        /// <summary>
        /// Raises AdjustInfoMsg with this object as sender, and only when something is subscribed.
        /// Otherwise the message is dropped.
        /// </summary>
        public void PostMsg(string str, AdjustInfoType type)
        {
            if (this.AdjustInfoMsg != null)
            {
                this.AdjustInfoMsg(this, new AdjustInfoEventArgs(str, type));
            }
        }

        /// <summary>
        /// 3D adjustment of WGS84 spatial coordinates, with three unknowns per point. In free mode
        /// the datum defect is removed by fixing the first point or by a sum constraint over all
        /// points. In constrained mode controlled points start at their control coordinates and get
        /// weighted pseudo-observations. It fills line and point statistics, tau and chi-square
        /// results, and finally projects adjusted points into the project grid.
        /// </summary>
        private bool WGS84NetAdjust(bool IsFreeAdjust, ref AdjustBaseResult AdjustResult)
        {
            List<Adjust3DLine> used3dLines = AdjustResult.Used3dLines;
            List<AdjustPoint> usedPoints = AdjustResult.UsedPoints;
            int count = usedPoints.Count;
            int lineCount = used3dLines.Count;
            if (IsFreeAdjust)
            {
                // FreeAjustType 0 records the first used point as the fixed point, and that point
                // is held below. Any other type records none.
                if (this.AjustConfig.FreeAjustType == 0)
                {
                    ((AdjustFreeResult)AdjustResult).fixedPoint = usedPoints[0];
                }
                else
                {
                    ((AdjustFreeResult)AdjustResult).fixedPoint = null;
                }
            }
            else
            {
                // Controlled points start at their control coordinates. Their constraint residuals
                // below are zero, so the constraints hold them near those values.
                for (int i = 0; i < count; i++)
                {
                    if ((usedPoints[i].RelatedCP != null) && usedPoints[i].RelatedCP.IsWGS84Controled)
                    {
                        usedPoints[i].WGS84Pos = usedPoints[i].RelatedCP.WGS84SpaPos.Clone();
                    }
                }
            }
            // The adjusted position starts as a copy of the approximate position, and each
            // iteration adds corrections to it.
            for (int j = 0; j < count; j++)
            {
                usedPoints[j].WGS84PosAjusted.x = usedPoints[j].WGS84Pos.x;
                usedPoints[j].WGS84PosAjusted.y = usedPoints[j].WGS84Pos.y;
                usedPoints[j].WGS84PosAjusted.z = usedPoints[j].WGS84Pos.z;
            }
            Matrix correction = new Matrix((3 * count), 1);
            Matrix cofactor = new Matrix((3 * count), (3 * count));
            double priorSigma = 1.0;
            double lastResidualNorm = 100.0;
            int observationCount = 0;
            double residualNorm = 0.0;
            double lastSigma0 = 1000000.0;
            double sigma0 = 0.0;
            List<Matrix> weights = new List<Matrix>();
            // For type 1, each axis variance is (fixed² + (length·scaled·1e-6)²)·BSStdLoef². For
            // example, fixed 0.005, scaled 1 and length 2000 give 0.000025 + 0.000004 = 0.000029.
            // With BSStdLoef 2 that becomes 0.000116, a weight of about 8621.
            for (int k = 0; k < lineCount; k++)
            {
                Matrix weight = new Matrix(3, 3);
                Matrix covariance = new Matrix(3, 3);
                if (this.AjustConfig.BaslineDType == 0)
                {
                    covariance = used3dLines[k].DXYZ * (this.AjustConfig.BSStdLoef * this.AjustConfig.BSStdLoef);
                    weight = covariance.InvertGaussJordan() * (priorSigma * priorSigma);
                }
                else if (this.AjustConfig.BaslineDType == 1)
                {
                    double lineLength = used3dLines[k].LineLength;
                    covariance[0, 0] = (Math.Pow(this.AjustConfig.FixedBaselineStdX, 2.0) + Math.Pow((double)((lineLength * this.AjustConfig.ScaledBaselineStdX) * 1E-06), 2.0)) * (this.AjustConfig.BSStdLoef * this.AjustConfig.BSStdLoef);
                    weight[0, 0] = (priorSigma * priorSigma) / covariance[0, 0];
                    covariance[1, 1] = (Math.Pow(this.AjustConfig.FixedBaselineStdY, 2.0) + Math.Pow((double)((lineLength * this.AjustConfig.ScaledBaselineStdY) * 1E-06), 2.0)) * (this.AjustConfig.BSStdLoef * this.AjustConfig.BSStdLoef);
                    weight[1, 1] = (priorSigma * priorSigma) / covariance[1, 1];
                    covariance[2, 2] = (Math.Pow(this.AjustConfig.FixedBaselineStdZ, 2.0) + Math.Pow((double)((lineLength * this.AjustConfig.ScaledBaselineStdZ) * 1E-06), 2.0)) * (this.AjustConfig.BSStdLoef * this.AjustConfig.BSStdLoef);
                    weight[2, 2] = (priorSigma * priorSigma) / covariance[2, 2];
                }
                used3dLines[k].DX_Input_STD = Math.Sqrt(covariance[0, 0]);
                used3dLines[k].DY_Input_STD = Math.Sqrt(covariance[1, 1]);
                used3dLines[k].DZ_Input_STD = Math.Sqrt(covariance[2, 2]);
                weights.Add(weight);
            }
            List<int> involvedPoints = new List<int>();
            for (int iteration = 0; iteration < 10; iteration++)
            {
                int index;
                sigma0 = 0.0;
                residualNorm = 0.0;
                observationCount = 0;
                Matrix normal = new Matrix((3 * count), (3 * count));
                Matrix normalConst = new Matrix((3 * count), 1);
                Matrix unweightedConst = new Matrix((3 * count), 1);
                for (int m = 0; m < lineCount; m++)
                {
                    Matrix design = new Matrix(3, (3 * count));
                    Matrix residual = new Matrix(3, 1);
                    int startIndex = -1;
                    int endIndex = -1;
                    for (int n = 0; n < usedPoints.Count; n++)
                    {
                        if (usedPoints[n].PName == used3dLines[m].stPoint)
                        {
                            startIndex = n;
                        }
                        if (usedPoints[n].PName == used3dLines[m].endPoint)
                        {
                            endIndex = n;
                        }
                    }
                    if (!involvedPoints.Contains(startIndex))
                    {
                        involvedPoints.Add(startIndex);
                    }
                    if (!involvedPoints.Contains(endIndex))
                    {
                        involvedPoints.Add(endIndex);
                    }
                    design[0, 3 * startIndex] = -1.0;
                    design[1, (3 * startIndex) + 1] = -1.0;
                    design[2, (3 * startIndex) + 2] = -1.0;
                    design[0, 3 * endIndex] = 1.0;
                    design[1, (3 * endIndex) + 1] = 1.0;
                    design[2, (3 * endIndex) + 2] = 1.0;
                    // The residual is the observed component minus the current adjusted
                    // difference. Observed minus residual therefore stores the adjusted difference
                    // as DX_Adjusted and the other components.
                    residual[0, 0] = used3dLines[m].DX - (usedPoints[endIndex].WGS84PosAjusted.x - usedPoints[startIndex].WGS84PosAjusted.x);
                    residual[1, 0] = used3dLines[m].DY - (usedPoints[endIndex].WGS84PosAjusted.y - usedPoints[startIndex].WGS84PosAjusted.y);
                    residual[2, 0] = used3dLines[m].DZ - (usedPoints[endIndex].WGS84PosAjusted.z - usedPoints[startIndex].WGS84PosAjusted.z);
                    residualNorm += (residual.Transpose() * residual)[0, 0];
                    sigma0 += ((residual.Transpose() * weights[m]) * residual)[0, 0];
                    used3dLines[m].DX_Adjusted = used3dLines[m].DX - residual[0, 0];
                    used3dLines[m].DY_Adjusted = used3dLines[m].DY - residual[1, 0];
                    used3dLines[m].DZ_Adjusted = used3dLines[m].DZ - residual[2, 0];
                    Matrix adjustedCovariance = ((design * cofactor) * lastSigma0) * lastSigma0;
                    adjustedCovariance = adjustedCovariance * design.Transpose();
                    Matrix observationCovariance = new Matrix(3, 3);
                    if (this.AjustConfig.BaslineDType == 0)
                    {
                        observationCovariance = weights[m].InvertGaussJordan();
                    }
                    else if (this.AjustConfig.BaslineDType == 1)
                    {
                        for (int d = 0; d < 3; d++)
                        {
                            if (weights[m][d, d] == 0.0)
                            {
                                observationCovariance[d, d] = 10000000000.0;
                            }
                            else
                            {
                                observationCovariance[d, d] = 1.0 / weights[m][d, d];
                            }
                        }
                    }
                    Matrix residualCovariance = (observationCovariance * (lastSigma0 * lastSigma0)) - adjustedCovariance;
                    used3dLines[m].DX_Adjusted_STD = Math.Sqrt(adjustedCovariance[0, 0]);
                    used3dLines[m].DY_Adjusted_STD = Math.Sqrt(adjustedCovariance[1, 1]);
                    used3dLines[m].DZ_Adjusted_STD = Math.Sqrt(adjustedCovariance[2, 2]);
                    double[] residualStd = new double[3];
                    if ((this.AjustConfig.BaslineDType == 1) && this.AjustConfig.IsUsedKangchaMode)
                    {
                        for (int d = 0; d < 3; d++)
                        {
                            if (weights[m][d, d] == 0.0)
                            {
                                weights[m][d, d] = 0.0;
                                residualStd[d] = double.NaN;
                            }
                            else
                            {
                                double normalizedResidual = residual[d, 0] / Math.Sqrt(Math.Abs(residualCovariance[d, d]));
                                double factor = GPSData.Constant.CalPxishu_Yang(normalizedResidual, this.AjustConfig.Kangcha_k0, this.AjustConfig.Kangcha_k1);
                                if (factor == 0.0)
                                {
                                    factor = 0.05;
                                }
                                weights[m][d, d] = weights[m][d, d] * factor;
                                residualStd[d] = Math.Sqrt(Math.Abs(residualCovariance[d, d]));
                            }
                        }
                    }
                    else
                    {
                        for (int d = 0; d < 3; d++)
                        {
                            residualStd[d] = Math.Sqrt(Math.Abs(residualCovariance[d, d]));
                        }
                    }
                    used3dLines[m].DX_VV_STD = residualStd[0];
                    used3dLines[m].DY_VV_STD = residualStd[1];
                    used3dLines[m].DZ_VV_STD = residualStd[2];
                    if (weights[m][0, 0] != 0.0)
                    {
                        observationCount++;
                    }
                    if (weights[m][1, 1] != 0.0)
                    {
                        observationCount++;
                    }
                    if (weights[m][2, 2] != 0.0)
                    {
                        observationCount++;
                    }
                    normal += (design.Transpose() * weights[m]) * design;
                    normalConst += (design.Transpose() * weights[m]) * residual;
                    unweightedConst += design.Transpose() * residual;
                }
                if (IsFreeAdjust)
                {
                    // Holds the first point's three corrections at zero with weight 1/NZ² = 1e12.
                    // This removes the translation freedom and adds 3 observations.
                    if (this.AjustConfig.FreeAjustType == 0)
                    {
                        Matrix design = new Matrix(3, (3 * count));
                        Matrix weight = new Matrix(3, 3);
                        Matrix residual = new Matrix(3, 1);
                        design[0, 0] = 1.0;
                        design[1, 1] = 1.0;
                        design[2, 2] = 1.0;
                        double fixWeight = (priorSigma * priorSigma) / (ControlPoint.NZ * ControlPoint.NZ);
                        weight[2, 2] = fixWeight;
                        weight[1, 1] = fixWeight;
                        weight[0, 0] = fixWeight;
                        residual[0, 0] = 0.0;
                        residual[1, 0] = 0.0;
                        residual[2, 0] = 0.0;
                        residualNorm += (residual.Transpose() * residual)[0, 0];
                        sigma0 += ((residual.Transpose() * weight) * residual)[0, 0];
                        normal += (design.Transpose() * weight) * design;
                        normalConst += (design.Transpose() * weight) * residual;
                        unweightedConst += design.Transpose() * residual;
                        observationCount += 3;
                    }
                    else if (this.AjustConfig.FreeAjustType == 1)
                    {
                        Matrix design = new Matrix(3, (3 * count));
                        Matrix weight = new Matrix(3, 3);
                        Matrix residual = new Matrix(3, 1);
                        for (int p = 0; p < count; p++)
                        {
                            for (int d = 0; d < 3; d++)
                            {
                                design[d, (3 * p) + d] = 1.0;
                            }
                        }
                        double fixWeight = (priorSigma * priorSigma) / (ControlPoint.NZ * ControlPoint.NZ);
                        weight[2, 2] = fixWeight;
                        weight[1, 1] = fixWeight;
                        weight[0, 0] = fixWeight;
                        residual[0, 0] = 0.0;
                        residual[1, 0] = 0.0;
                        residual[2, 0] = 0.0;
                        residualNorm += (residual.Transpose() * residual)[0, 0];
                        sigma0 += ((residual.Transpose() * weight) * residual)[0, 0];
                        normal += (design.Transpose() * weight) * design;
                        normalConst += (design.Transpose() * weight) * residual;
                        unweightedConst += design.Transpose() * residual;
                        observationCount += 3;
                    }
                }
                else
                {
                    // Constrained points of WgsCoordType 0 tie each flagged spatial component
                    // directly, with weight 1/std² and a zero std replaced by NZ. Other types
                    // propagate their errors into spatial form and constrain along the local
                    // north, east and up directions, as in LocalNetAdjust.
                    for (int p = 0; p < count; p++)
                    {
                        if ((usedPoints[p].RelatedCP != null) && usedPoints[p].RelatedCP.IsWGS84Controled)
                        {
                            Matrix design = new Matrix(3, (3 * count));
                            Matrix weight = new Matrix(3, 3);
                            Matrix residual = new Matrix(3, 1);
                            if (usedPoints[p].RelatedCP.WgsCoordType == 0)
                            {
                                if (usedPoints[p].RelatedCP.WGS84ControlItems[0])
                                {
                                    design[0, 3 * p] = 1.0;
                                    double std = usedPoints[p].RelatedCP.WGS84ControlStd[0];
                                    if (std == 0.0)
                                    {
                                        std = ControlPoint.NZ;
                                    }
                                    weight[0, 0] = (priorSigma * priorSigma) / (std * std);
                                    observationCount++;
                                }
                                if (usedPoints[p].RelatedCP.WGS84ControlItems[1])
                                {
                                    design[1, (3 * p) + 1] = 1.0;
                                    double std = usedPoints[p].RelatedCP.WGS84ControlStd[1];
                                    if (std == 0.0)
                                    {
                                        std = ControlPoint.NZ;
                                    }
                                    weight[1, 1] = (priorSigma * priorSigma) / (std * std);
                                    observationCount++;
                                }
                                if (usedPoints[p].RelatedCP.WGS84ControlItems[2])
                                {
                                    design[2, (3 * p) + 2] = 1.0;
                                    double std = usedPoints[p].RelatedCP.WGS84ControlStd[2];
                                    if (std == 0.0)
                                    {
                                        std = ControlPoint.NZ;
                                    }
                                    weight[2, 2] = (priorSigma * priorSigma) / (std * std);
                                    observationCount++;
                                }
                            }
                            else
                            {
                                Matrix controlCovariance = new Matrix(3, 3);
                                controlCovariance[0, 0] = usedPoints[p].RelatedCP.WGS84ControlStd[0] * usedPoints[p].RelatedCP.WGS84ControlStd[0];
                                controlCovariance[1, 1] = usedPoints[p].RelatedCP.WGS84ControlStd[1] * usedPoints[p].RelatedCP.WGS84ControlStd[1];
                                controlCovariance[2, 2] = usedPoints[p].RelatedCP.WGS84ControlStd[2] * usedPoints[p].RelatedCP.WGS84ControlStd[2];
                                if (controlCovariance[0, 0] == 0.0)
                                {
                                    controlCovariance[0, 0] = ControlPoint.NZ * ControlPoint.NZ;
                                }
                                if (controlCovariance[1, 1] == 0.0)
                                {
                                    controlCovariance[1, 1] = ControlPoint.NZ * ControlPoint.NZ;
                                }
                                if (controlCovariance[2, 2] == 0.0)
                                {
                                    controlCovariance[2, 2] = ControlPoint.NZ * ControlPoint.NZ;
                                }
                                Matrix diffMatrix = PositionTransform.GetxyHToXYZDiffMatrix(usedPoints[p].RelatedCP.WGS84GeoPos);
                                Matrix spatialCovariance = (diffMatrix * controlCovariance) * diffMatrix.Transpose();
                                weight[0, 0] = (priorSigma * priorSigma) / spatialCovariance[0, 0];
                                weight[1, 1] = (priorSigma * priorSigma) / spatialCovariance[1, 1];
                                weight[2, 2] = (priorSigma * priorSigma) / spatialCovariance[2, 2];
                                if (usedPoints[p].RelatedCP.WGS84ControlItems[0])
                                {
                                    design[0, 3 * p] = -1.0 * Math.Sin(usedPoints[p].RelatedCP.WGS84GeoPos.b) * Math.Cos(usedPoints[p].RelatedCP.WGS84GeoPos.l);
                                    design[0, (3 * p) + 1] = -1.0 * Math.Sin(usedPoints[p].RelatedCP.WGS84GeoPos.b) * Math.Sin(usedPoints[p].RelatedCP.WGS84GeoPos.l);
                                    design[0, (3 * p) + 2] = Math.Cos(usedPoints[p].RelatedCP.WGS84GeoPos.b);
                                    observationCount++;
                                }
                                if (usedPoints[p].RelatedCP.WGS84ControlItems[1])
                                {
                                    design[1, 3 * p] = -1.0 * Math.Sin(usedPoints[p].RelatedCP.WGS84GeoPos.l);
                                    design[1, (3 * p) + 1] = Math.Cos(usedPoints[p].RelatedCP.WGS84GeoPos.l);
                                    observationCount++;
                                }
                                if (usedPoints[p].RelatedCP.WGS84ControlItems[2])
                                {
                                    design[2, 3 * p] = Math.Cos(usedPoints[p].RelatedCP.WGS84GeoPos.b) * Math.Cos(usedPoints[p].RelatedCP.WGS84GeoPos.l);
                                    design[2, (3 * p) + 1] = Math.Cos(usedPoints[p].RelatedCP.WGS84GeoPos.b) * Math.Sin(usedPoints[p].RelatedCP.WGS84GeoPos.l);
                                    design[2, (3 * p) + 2] = Math.Sin(usedPoints[p].RelatedCP.WGS84GeoPos.b);
                                    observationCount++;
                                }
                            }
                            residual[0, 0] = 0.0;
                            residual[1, 0] = 0.0;
                            residual[2, 0] = 0.0;
                            residualNorm += (residual.Transpose() * residual)[0, 0];
                            sigma0 += ((residual.Transpose() * weight) * residual)[0, 0];
                            normal += (design.Transpose() * weight) * design;
                            normalConst += (design.Transpose() * weight) * residual;
                            unweightedConst += design.Transpose() * residual;
                        }
                    }
                }
                // Solving follows the same steps as the other solvers. Any exception returns
                // false, and redundancy here is observations minus three unknowns per point.
                try
                {
                    normal.ComputeRankGauss();
                    cofactor = normal.InvertGaussJordan();
                    correction = cofactor * normalConst;
                    sigma0 -= (normalConst.Transpose() * correction)[0, 0];
                    if ((observationCount - (3 * count)) == 0)
                    {
                        sigma0 = 0.0;
                    }
                    else
                    {
                        sigma0 = Math.Sqrt(sigma0 / ((double)(observationCount - (3 * count))));
                    }
                    residualNorm -= (unweightedConst.Transpose() * correction)[0, 0];
                    residualNorm = Math.Sqrt(residualNorm / ((double)observationCount));
                    lastResidualNorm = residualNorm;
                    lastSigma0 = sigma0;
                    Matrix pointCovariance = cofactor * (sigma0 * sigma0);
                    for (index = 0; index < count; index++)
                    {
                        usedPoints[index].WGS84PosAjusted.x += correction[3 * index, 0];
                        usedPoints[index].WGS84PosAjusted.y += correction[3 * index, 1];
                        usedPoints[index].WGS84PosAjusted.z += correction[3 * index, 2];
                        for (int r = 0; r < 3; r++)
                        {
                            for (int c = 0; c < 3; c++)
                            {
                                usedPoints[index].DXYZ[r, c] = pointCovariance[(3 * index) + r, (3 * index) + c];
                            }
                        }
                        // DXYZ is filled from the point's 3×3 block of σ0² Q and then propagated
                        // to Dxyh at the point's current geodetic position.
                        Matrix diffMatrix = PositionTransform.GetXYZToxyHDiffMatrix(usedPoints[index].WGS84GeoPos);
                        usedPoints[index].Dxyh = ((diffMatrix * usedPoints[index].DXYZ) * diffMatrix.Transpose());
                    }
                    bool converged = true;
                    for (index = 0; index < (correction.Rows / 3); index++)
                    {
                        double shift = Math.Sqrt((correction[3 * index, 0] * correction[3 * index, 0]) + (correction[(3 * index) + 1, 0] * correction[(3 * index) + 1, 0]) + (correction[(3 * index) + 2, 0] * correction[(3 * index) + 2, 0]));
                        if (shift > 0.001)
                        {
                            converged = false;
                            break;
                        }
                    }
                    if (converged && (iteration > 0))
                    {
                        break;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            int freeIndex;
            // Free runs pass a line when each component residual is within three times the
            // tolerance. Constrained runs compare residual changes against the free run at twice
            // the tolerance. freeIndex is declared outside the loop so that, when no name matches,
            // it equals the list count and the line fails.
            for (int i = 0; i < used3dLines.Count; i++)
            {
                double d = used3dLines[i].LineLength;
                double tolerance = Math.Sqrt(Math.Pow(this.AjustConfig.FixedTolerance, 2.0) + Math.Pow((d * this.AjustConfig.ScaledTolerance) * 1E-06, 2.0));
                used3dLines[i].taulimit = (IsFreeAdjust ? 3.0 : 2.0) * tolerance;
                if (IsFreeAdjust)
                {
                    if (((Math.Abs((double)(used3dLines[i].DX_Adjusted - used3dLines[i].DX)) > (3.0 * tolerance)) || (Math.Abs((double)(used3dLines[i].DY_Adjusted - used3dLines[i].DY)) > (3.0 * tolerance))) || (Math.Abs((double)(used3dLines[i].DZ_Adjusted - used3dLines[i].DZ)) > (3.0 * tolerance)))
                    {
                        used3dLines[i].IsTauEigible = false;
                    }
                    else
                    {
                        used3dLines[i].IsTauEigible = true;
                    }
                    continue;
                }
                for (freeIndex = 0; freeIndex < this.AdjustResultMa.AdjustResultFree.Used3dLines.Count; freeIndex++)
                {
                    if (this.AdjustResultMa.AdjustResultFree.Used3dLines[freeIndex].LineName == used3dLines[i].LineName)
                    {
                        used3dLines[i].dVdX = (used3dLines[i].DX_Adjusted - used3dLines[i].DX) - (this.AdjustResultMa.AdjustResultFree.Used3dLines[freeIndex].DX_Adjusted - this.AdjustResultMa.AdjustResultFree.Used3dLines[freeIndex].DX);
                        used3dLines[i].dVdY = (used3dLines[i].DY_Adjusted - used3dLines[i].DY) - (this.AdjustResultMa.AdjustResultFree.Used3dLines[freeIndex].DY_Adjusted - this.AdjustResultMa.AdjustResultFree.Used3dLines[freeIndex].DY);
                        used3dLines[i].dVdZ = (used3dLines[i].DZ_Adjusted - used3dLines[i].DZ) - (this.AdjustResultMa.AdjustResultFree.Used3dLines[freeIndex].DZ_Adjusted - this.AdjustResultMa.AdjustResultFree.Used3dLines[freeIndex].DZ);
                        if (((Math.Abs(used3dLines[i].dVdX) > (2.0 * tolerance)) || (Math.Abs(used3dLines[i].dVdY) > (2.0 * tolerance))) || (Math.Abs(used3dLines[i].dVdZ) > (2.0 * tolerance)))
                        {
                            used3dLines[i].IsTauEigible = false;
                        }
                        else
                        {
                            used3dLines[i].IsTauEigible = true;
                        }
                        break;
                    }
                }
                if (freeIndex == this.AdjustResultMa.AdjustResultFree.Used3dLines.Count)
                {
                    used3dLines[i].IsTauEigible = false;
                }
            }
            // The chi-square fields follow the pattern of the other solvers. Zero redundancy sets
            // the limits and value to 0 and marks the check as passed.
            AdjustResult.FCB = (sigma0 * sigma0) / (priorSigma * priorSigma);
            double lowerLimit = 0.0;
            double upperLimit = 0.0;
            int df = observationCount - (3 * count);
            if (df == 0)
            {
                AdjustResult.X2CheckLimit[0] = 0.0;
                AdjustResult.X2CheckLimit[1] = 0.0;
                AdjustResult.X2CheckValue = 0.0;
                AdjustResult.IsX2checkEligible = true;
            }
            else
            {
                lowerLimit = GPSData.Constant.re_chi2(df, (this.AjustConfig.SignificaceLevel / 100.0) / 2.0);
                upperLimit = GPSData.Constant.re_chi2(df, 1.0 - (this.AjustConfig.SignificaceLevel / 100.0) / 2.0);
                AdjustResult.X2CheckLimit[0] = lowerLimit;
                AdjustResult.X2CheckLimit[1] = upperLimit;
                AdjustResult.X2CheckValue = AdjustResult.FCB * df;
                if ((AdjustResult.X2CheckValue < upperLimit) && (AdjustResult.X2CheckValue > lowerLimit))
                {
                    AdjustResult.IsX2checkEligible = true;
                }
                else
                {
                    AdjustResult.IsX2checkEligible = false;
                }
            }
            // Adjusted WGS84 positions are projected with the project datum myDatumPar, not a
            // fitted one, to fill LocalPosAjusted.
            for (int p = 0; p < count; p++)
            {
                GeoPosition adjustedGeo = usedPoints[p].WGS84PosAjusted.ConvertToGeoPosition();
                double localN = 0.0;
                double localE = 0.0;
                double localU = 0.0;
                Coord.BLHtoxyh(this.myDatumPar, this.myTempPar, adjustedGeo.b, adjustedGeo.l, adjustedGeo.h, ref localN, ref localE, ref localU);
                usedPoints[p].LocalPosAjusted = new PlanePosition(localN, localE, localU);
            }
            return true;
        }
    }
}
