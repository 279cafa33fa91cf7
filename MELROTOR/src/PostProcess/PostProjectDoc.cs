/*
 * Keeps a post-processing project as one serializable object. The constructor lays out the project
 * directory tree, and OpenProject and SaveDocToPath move the whole object graph in and out of the
 * project file with BinaryFormatter. The lists of stations, files, ephemerides, baselines, repeats
 * and loops are the shared state that the other methods edit. LoadObsFile reads RINEX files one by
 * one, stores each observation file's epochs in a .bin file under the data directory and attaches
 * the file to a station named after its marker; it then hands ephemerides to the files and
 * rebuilds the network. Edits such as delete, retype and rename end by calling UpdateNet or
 * UpdateRepeatAndLoops and by clearing IsProjectSaved, so derived lists follow the file list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using GPSData;
using QUADATIA.CoordLib;

namespace PostProcess
{
    /// <summary>
    /// 后处理工程：一个工程是一个目录，内有工程文件、观测数据、报告与RINEX目录
    /// </summary>
    [Serializable]
    public class PostProjectDoc
    {
        public const string ProjectFileExtension = ".hpj";

        /// <summary>
        /// The directory fields hold full paths that end in a separator, so callers build file
        /// paths by plain concatenation.
        /// </summary>
        public ProInfo ProInfo = new ProInfo();
        public List<Station> StationList = new List<Station>();
        public List<BaseLine> BaselineList = new List<BaseLine>();
        public List<ObsFile> ObsFileList = new List<ObsFile>();
        public List<EphFile> EphList = new List<EphFile>();
        public List<BaselineRepeat> BsRepeatList = new List<BaselineRepeat>();
        public List<Loop> SynchLoopList = new List<Loop>();
        public List<Loop> AsynchLoopList = new List<Loop>();
        public string rawfile = "";
        public BaseObsData.BaseCollection<BaseObsData.GPSRawData> rawdata = new BaseObsData.BaseCollection<BaseObsData.GPSRawData>();
        public bool KeepDataProcess = true;
        /// <summary>
        /// This field is not serialized, so a freshly deserialized object would read false;
        /// OpenProject sets it back to true.
        /// </summary>
        [NonSerialized]
        public bool IsProjectSaved = true;
        /// <summary>
        /// LoadObsFile reads this flag between files; StopLoadObsFile sets it so that the loop ends
        /// before the next file.
        /// </summary>
        [NonSerialized]
        bool stopLoad;

        /// <summary>
        /// Events are not serialized, so a project returned by OpenProject has no subscribers until
        /// the caller attaches them again.
        /// </summary>
        [field: NonSerialized]
        public event ProcessInfoEvent ProInfoMsg;
        [field: NonSerialized]
        public event ProStepEvent ProStepMsg;

        /// <summary>在directory下新建名为name的工程目录及其子目录</summary>
        public PostProjectDoc(string directory, string name)
        {
            string sep = Path.DirectorySeparatorChar.ToString();
            ProInfo.ProName = name;
            // With directory "Jobs" and name "P1" on Windows, ProMainDirect is "Jobs\P1\" and
            // ReportMoveDirect is "Jobs\P1\Report\Kinematic\".
            ProInfo.ProMainDirect = Path.Combine(directory, name) + sep;
            ProInfo.ReportDirect = ProInfo.ProMainDirect + "Report" + sep;
            ProInfo.ReportMoveDirect = ProInfo.ReportDirect + "Kinematic" + sep;
            ProInfo.ReportStaticDirect = ProInfo.ReportDirect + "Static" + sep;
            ProInfo.RinexDirect = ProInfo.ProMainDirect + "Rinex" + sep;
            ProInfo.DataDirect = ProInfo.ProMainDirect + "Data" + sep;
            // The project file sits inside its own directory as name.hpj, which is the path
            // SaveDocToPath writes to.
            ProInfo.ProExeFullPath = ProInfo.ProMainDirect + name + ProjectFileExtension;
            ProInfo.m_szPName = name;
            ProInfo.m_szTimeStart = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Directory.CreateDirectory also creates missing parents, so the main and Report
            // directories are created through these leaf paths.
            foreach (string dir in new[] { ProInfo.ReportMoveDirect, ProInfo.ReportStaticDirect, ProInfo.RinexDirect, ProInfo.DataDirect })
                Directory.CreateDirectory(dir);
            // Nothing has been written to the project file yet, so the project starts unsaved.
            IsProjectSaved = false;
        }

        /// <summary>打开工程文件</summary>
        public static PostProjectDoc OpenProject(string path)
        {
            using (FileStream fs = File.OpenRead(path))
            {
                // Reading uses ProjectFileBinder to resolve types, as ObsFile.ReadEpochs does;
                // writing in SaveDocToPath uses a plain formatter.
                PostProjectDoc doc = (PostProjectDoc)new BinaryFormatter { Binder = new ProjectFileBinder() }.Deserialize(fs);
                // The datum and temporary parameters are not serialized, so they come back null
                // and are replaced here by new default objects; settings they held before saving
                // are not restored.
                doc.ProInfo.myDatumPar = new QUADATIADatumPar();
                doc.ProInfo.myTempPar = new QUADATIATempPar();
                doc.IsProjectSaved = true;
                return doc;
            }
        }

        /// <summary>保存工程到工程目录</summary>
        public void SaveDocToPath()
        {
            // The end time is stamped before serializing, so it is written into the file.
            ProInfo.m_szTimeEnd = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // File.Create overwrites an existing project file, and the whole object graph is
            // written, including raw data and every list.
            using (FileStream fs = File.Create(ProInfo.ProExeFullPath))
                new BinaryFormatter().Serialize(fs, this);
            IsProjectSaved = true;
        }

        public void PostProinfoMsg(ProcessInfoEventArgs e)
        {
            // Raising is skipped when nobody has subscribed, which is the state right after
            // OpenProject.
            if (ProInfoMsg != null)
                ProInfoMsg(this, e);
        }

        public void PostStepMsg(ProStepEventArgs e)
        {
            if (ProStepMsg != null)
                ProStepMsg(this, e);
        }

        void Message(string msg, ProInfoType type, string source)
        {
            // Messages raised by the project are tagged as coming from the application, with the
            // file path as their source.
            PostProinfoMsg(new ProcessInfoEventArgs(msg, type, ProInfoSourceType.App, source));
        }

        public void StopLoadObsFile()
        {
            stopLoad = true;
        }

        /// <summary>
        /// 导入RINEX观测文件与导航文件：观测文件成为工程的ObsFile（历元存入数据目录），同名标记成为一个测站，
        /// 导航文件的星历列入EphList并交给时间相符的观测文件。不是RINEX的文件只给出消息。
        /// </summary>
        public void LoadObsFile(string[] files)
        {
            // The flag is reset at the start so that a stop requested during an earlier load does
            // not cancel this one.
            stopLoad = false;
            // Progress is reported as a Type 0 BeginStep event, then one Type 1 event per file
            // carrying the number of files handled so far, then a Type 0 StepComplete event.
            PostStepMsg(new ProStepEventArgs(0, 1, (int)ProStepEventArgs.StepType.BeginStep, ""));
            // Stopping leaves the files already imported in place, and the ephemeris assignment
            // and network rebuild below still run.
            for (int i = 0; i < files.Length && !stopLoad; i++)
            {
                string file = files[i];
                try
                {
                    double version;
                    char type, system;
                    // The RINEX header type decides the route: 'O' goes to AddObsFile, the listed
                    // navigation letters go to AddNavFile, and any other readable type only raises
                    // an alarm.
                    if (!RinexReader.ReadType(file, out version, out type, out system))
                        Message(string.Format(MELROTOR.Properties.Resources.strNotRinexFile, file), ProInfoType.Error, file);
                    else if (type == 'O')
                        AddObsFile(file);
                    else if (type == 'N' || type == 'G' || type == 'C' || type == 'L' || type == 'E')
                        AddNavFile(file);
                    else
                        Message(string.Format(MELROTOR.Properties.Resources.strRinexTypeNotRead, type, file), ProInfoType.Alarm, file);
                }
                catch (Exception ex)
                {
                    // A failure in one file is reported and the loop moves on, so one bad file
                    // does not stop the batch.
                    Message(file + ": " + ex.Message, ProInfoType.Error, file);
                }
                // This is posted after each file whether it succeeded or not, so progress reaches
                // files.Length even when some files fail.
                PostStepMsg(new ProStepEventArgs(1, i + 1, files.Length, file));
            }
            // Ephemerides are assigned to every observation file, not only the new ones, because a
            // newly loaded navigation file can cover earlier files too.
            foreach (ObsFile f in ObsFileList)
                AssignEphemeris(f);
            UpdateNet();
            PostStepMsg(new ProStepEventArgs(0, 1, (int)ProStepEventArgs.StepType.StepComplete, ""));
            IsProjectSaved = false;
        }

        string UniqueName(string name, Func<string, bool> taken)
        {
            // The suffix goes after the whole name, extension included. If "a.21o" and "a.21o_2"
            // are taken, the result is "a.21o_3"; a free name is returned unchanged.
            string result = name;
            for (int k = 2; taken(result); k++)
                result = name + "_" + k;
            return result;
        }

        void AddObsFile(string file)
        {
            List<EpochObserv> epochs = new List<EpochObserv>();
            // ReadObs fills epochs and returns the header; a file with no epochs is reported and
            // not added to the project.
            ObsFileHeader head = RinexReader.ReadObs(file, epochs);
            if (epochs.Count == 0)
            {
                Message(string.Format(MELROTOR.Properties.Resources.strNoEpochs, file), ProInfoType.Error, file);
                return;
            }
            ObsFile of = new ObsFile();
            of.OFileHeader = head;
            of.frmRinexBuilderSetS = head.startTime.datetime;
            of.frmRinexBuilderSetE = head.endTime.datetime;
            of.FileFullPath = file;
            of.ObsFileName = Path.GetFileName(file);
            // Deletion, retyping and baseline names all key on the bin name, so a second import of
            // a file with the same name gets a suffix instead of colliding with the first.
            of.ObsBinName = UniqueName(Path.GetFileName(file), n => ObsFileList.Exists(o => o.ObsBinName == n));
            of.FileProjectPath = ProInfo.DataDirect + of.ObsBinName + ".bin";
            // The write order (sampling interval, epoch count, then each epoch) is exactly the
            // order ObsFile.ReadEpochs reads back, so changing one requires changing the other.
            using (FileStream fs = File.Create(of.FileProjectPath))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, head.Internal);
                bf.Serialize(fs, epochs.Count);
                foreach (EpochObserv e in epochs)
                    bf.Serialize(fs, e);
            }
            // Without a marker name, the station takes the first four characters of the file name:
            // "abcd1230.21o" gives "abcd". Shorter file names are used whole.
            string name = head.MarkerName != "" ? head.MarkerName : of.ObsFileName.Substring(0, Math.Min(4, of.ObsFileName.Length));
            // Files with the same station name share one Station, and that shared station is what
            // later stops them forming a baseline with each other.
            Station st = GetStation(name);
            if (st == null)
            {
                st = new Station { StationName = name, MarkerNumber = head.MarkerNumber };
                StationList.Add(st);
            }
            // Each file contributes its header's approximate position under its own source key,
            // and the station's current coordinate becomes the one from this file.
            st.PosIndex = st.UpdateOneStationPosition(StationPosSourceType.OBSCONSTRUCT, of.ObsFileName, head.ApproxPos);
            of.ObsStation = st;
            of.ObsStationName = name;
            ObsFileList.Add(of);
        }

        void AddNavFile(string file)
        {
            // A navigation file is parsed here only to see which systems it contains. Each system
            // with at least one record gets the file path, and AssignEphemeris rereads the file
            // from these paths.
            EphFile eph = new EphFile { EphBinName = UniqueName(Path.GetFileName(file), n => EphList.Exists(e => e.EphBinName == n)) };
            EphInfo nav = new EphInfo();
            RinexReader.ReadNav(file, nav.GPSEphemeris, nav.GLOEphemeris, nav.CMPEphemeris, nav.GALEphemeris);
            if (nav.GPSEphemeris.Count > 0) eph.GPSNavFullPath = file;
            if (nav.GLOEphemeris.Count > 0) eph.GLONavFullPath = file;
            if (nav.CMPEphemeris.Count > 0) eph.CMPNavFullPath = file;
            if (nav.GALEphemeris.Count > 0) eph.GALNavFullPath = file;
            EphList.Add(eph);
        }

        /// <summary>把参考时间在观测时段前后4小时之内的星历交给观测文件</summary>
        void AssignEphemeris(ObsFile f)
        {
            EphInfo info = new EphInfo();
            // The window is the observation span widened by 4 h (14400 s) on each side. A file
            // observed from second 0 to 3600 of a week accepts reference times from -14400 to
            // 18000 on the continuous scale.
            double start = Seconds(f.OFileHeader.startTime) - 4 * 3600, end = Seconds(f.OFileHeader.endTime) + 4 * 3600;
            Func<GPStime, bool> inside = t => Seconds(t) >= start && Seconds(t) <= end;
            foreach (EphFile eph in EphList)
            {
                EphInfo nav = new EphInfo();
                // Empty paths are skipped, and Distinct reads a file listed for several systems
                // only once, so its records are not added twice.
                foreach (string path in new[] { eph.GPSNavFullPath, eph.GLONavFullPath, eph.CMPNavFullPath, eph.GALNavFullPath }.Where(p => p != "").Distinct())
                    RinexReader.ReadNav(path, nav.GPSEphemeris, nav.GLOEphemeris, nav.CMPEphemeris, nav.GALEphemeris);
                // Ephemerides from every navigation file in the project are merged, and nothing
                // removes duplicates that come from different files.
                info.GPSEphemeris.AddRange(nav.GPSEphemeris.Where(n => inside(n.referenceTime)));
                info.GLOEphemeris.AddRange(nav.GLOEphemeris.Where(n => inside(n.referenceTime)));
                info.CMPEphemeris.AddRange(nav.CMPEphemeris.Where(n => inside(n.referenceTime)));
                info.GALEphemeris.AddRange(nav.GALEphemeris.Where(n => inside(n.referenceTime)));
            }
            // Each run replaces the file's ephemeris set rather than extending it.
            f.EphInfo = info;
        }

        static double Seconds(GPStime t)
        {
            // Week and seconds-of-week become one continuous count, so times across a week
            // boundary compare correctly: week 2000, second 100 gives 1209600100.
            return t.Week * 604800.0 + t.Second;
        }

        static bool Overlap(ObsFile a, ObsFile b)
        {
            // The comparisons are strict, so two files where one ends exactly when the other
            // starts do not overlap.
            return Seconds(a.OFileHeader.startTime) < Seconds(b.OFileHeader.endTime) && Seconds(b.OFileHeader.startTime) < Seconds(a.OFileHeader.endTime);
        }

        public Station GetStation(string name)
        {
            return StationList.Find(s => s.StationName == name);
        }

        public BaseLine GetBaseLine(string name)
        {
            return BaselineList.Find(b => b.LineName == name);
        }

        /// <summary>
        /// 由WGS84坐标按工程坐标系（ProInfo的基准参数与椭球表）计算各测站的平面坐标，地图与测站表用它们；
        /// 还没有椭球表时不计算
        /// </summary>
        void UpdateStationPlanePositions()
        {
            // Without an ellipsoid table, the stations keep the plane positions they already have.
            if (ProInfo.myTempPar == null || ProInfo.myTempPar.pEllipser == null)
                return;
            foreach (Station st in StationList)
                st.LocalPlanePosition = ToPlane(st.WGSGeoPosition);
        }

        /// <summary>WGS84大地坐标在工程坐标系中的平面坐标与高；还没有椭球表时为0</summary>
        public Position.PlanePosition ToPlane(Position.GeoPosition g)
        {
            double x = 0, y = 0, h = 0;
            if (ProInfo.myTempPar != null && ProInfo.myTempPar.pEllipser != null)
                Coord.BLHtoxyh(ProInfo.myDatumPar, ProInfo.myTempPar, g.b, g.l, g.h, ref x, ref y, ref h);
            return new Position.PlanePosition(x, y, h);
        }

        /// <summary>
        /// 按文件重建基线、重复基线与闭合环：两个不同测站的静态文件时间重叠则成一条静态基线，
        /// 动态文件与时间重叠的静态文件成动态基线；已有基线（及其方向与状态）保留。
        /// </summary>
        void UpdateNet()
        {
            // Plane positions are refreshed first, because station coordinates may have changed
            // through files just added or renamed.
            UpdateStationPlanePositions();
            // A baseline is dropped when either file has left the project or when its kind no
            // longer matches its files: a StaticLine with a dynamic file, or a DynamicLine with
            // two static files. For example, after a file is turned dynamic, its static baselines
            // are removed here and recreated below as dynamic ones.
            BaselineList.RemoveAll(b => !ObsFileList.Contains(b.RefObsfile) || !ObsFileList.Contains(b.MovObsfile)
                || (b is StaticLine) == (b.RefObsfile.IsDynamic || b.MovObsfile.IsDynamic));
            for (int i = 0; i < ObsFileList.Count; i++)
                for (int j = i + 1; j < ObsFileList.Count; j++)
                {
                    ObsFile a = ObsFileList[i], b = ObsFileList[j];
                    // A pair is skipped when both files belong to one station, when both are
                    // dynamic, or when their spans do not overlap, so a dynamic file pairs only
                    // with static files.
                    if (a.ObsStation == b.ObsStation || (a.IsDynamic && b.IsDynamic) || !Overlap(a, b))
                        continue;
                    // A baseline that already exists in either direction is kept as it is, so a
                    // direction changed with ChangeDirection, and the solve state, survive the
                    // rebuild.
                    if (BaselineList.Exists(l => (l.RefObsfile == a && l.MovObsfile == b) || (l.RefObsfile == b && l.MovObsfile == a)))
                        continue;
                    // The static file becomes the reference end of a dynamic baseline and the
                    // dynamic file its moving end. For two static files, the file earlier in
                    // ObsFileList is the reference.
                    if (a.IsDynamic)
                        BaselineList.Add(new DynamicLine(b, a));
                    else if (b.IsDynamic)
                        BaselineList.Add(new DynamicLine(a, b));
                    else
                        BaselineList.Add(new StaticLine(a, b));
                }
            UpdateRepeatAndLoops();
        }

        /// <summary>由静态基线形成重复基线，及基线数在ProInfo.LoopLineNum（最少、最多）之间的同步环与异步环</summary>
        public void UpdateRepeatAndLoops()
        {
            // Forbidden and dynamic baselines take no part here, and station pairs are matched by
            // station name in either direction.
            List<BaseLine> lines = BaselineList.Where(b => b is StaticLine && !b.isForbidden).ToList();
            Func<BaseLine, string, string, bool> joins = (l, s1, s2) =>
                (l.RefObsfile.ObsStationName == s1 && l.MovObsfile.ObsStationName == s2) || (l.RefObsfile.ObsStationName == s2 && l.MovObsfile.ObsStationName == s1);
            BsRepeatList.Clear();
            SynchLoopList.Clear();
            AsynchLoopList.Clear();
            List<string> names = StationList.Select(s => s.StationName).ToList();
            for (int i = 0; i < names.Count; i++)
                for (int j = i + 1; j < names.Count; j++)
                {
                    List<BaseLine> same = lines.Where(l => joins(l, names[i], names[j])).ToList();
                    // A station pair counts as a repeat only with two or more baselines, and its
                    // name follows station list order, as in "A-B".
                    if (same.Count > 1)
                        BsRepeatList.Add(new BaselineRepeat
                        {
                            Lines = BaselineList,
                            BaselineRepeatName = names[i] + "-" + names[j],
                            RepeateBSNameList = same.Select(l => l.LineName).ToList(),
                            avgLength = same.Average(l => l.LineLength)
                        });
                }
            // 闭合环：每组首尾相连的不同测站，每条边任取一条基线；各基线时段共同重叠的为同步环，否则为异步环
            for (int size = ProInfo.LoopLineNum[0]; size <= ProInfo.LoopLineNum[1]; size++)
                foreach (List<string> cycle in Cycles(names, size, (s1, s2) => lines.Exists(l => joins(l, s1, s2))))
                {
                    // Each candidate cycle yields one synchronous and one asynchronous Loop with
                    // the same name, such as "A-B-C", and each is kept only if it receives a cell.
                    // Lines refers to the project's own list.
                    Loop synch = new Loop { LoopName = string.Join("-", cycle), Lines = BaselineList };
                    Loop asynch = new Loop { LoopName = synch.LoopName, Lines = BaselineList };
                    // Combinations are built edge by edge as a product: with 2, 1 and 2 baselines
                    // on three edges there are 2 × 1 × 2 = 4 combinations, each one candidate
                    // cell.
                    List<List<BaseLine>> combos = new List<List<BaseLine>> { new List<BaseLine>() };
                    for (int e = 0; e < size; e++)
                    {
                        // The modulo joins the last station back to the first, which closes the
                        // ring.
                        string s1 = cycle[e], s2 = cycle[(e + 1) % size];
                        combos = combos.SelectMany(c => lines.Where(l => joins(l, s1, s2)).Select(l => c.Concat(new[] { l }).ToList())).ToList();
                    }
                    foreach (List<BaseLine> ls in combos)
                    {
                        SingleCel cel = new SingleCel { ThreeBSNames = ls.Select(l => l.LineName).ToList(), avgLength = ls.Average(l => l.LineLength) };
                        // A cell is synchronous when all its lines share a common span, meaning
                        // the latest start comes before the earliest end. Spans 0–100, 50–150 and
                        // 80–200 give a latest start of 80, which is below the earliest end of
                        // 100, so the cell is synchronous.
                        bool together = ls.Max(l => Seconds(l.StartTime)) < ls.Min(l => Seconds(l.EndTime));
                        (together ? synch : asynch).CelList.Add(cel);
                    }
                    if (synch.CelList.Count > 0) SynchLoopList.Add(synch);
                    if (asynch.CelList.Count > 0) AsynchLoopList.Add(asynch);
                }
        }

        /// <summary>
        /// size个不同测站首尾相连（edge判断两站间有无基线）的各个环：从其中序号最小的测站出发，第二站序号小于末站，
        /// 每个环只出一次
        /// </summary>
        static List<List<string>> Cycles(List<string> names, int size, Func<string, string, bool> edge)
        {
            List<List<string>> cycles = new List<List<string>>();
            List<int> path = new List<int>();
            // The lambda is declared as null first so that its body can call itself recursively.
            Action extend = null;
            extend = () =>
            {
                int last = path[path.Count - 1];
                if (path.Count == size)
                {
                    // Requiring the second index to be below the last drops the reverse traversal.
                    // For a triangle of indices 0, 1 and 2, the path 0-1-2 is kept and 0-2-1 is
                    // not.
                    if (path[1] < last && edge(names[last], names[path[0]]))
                        cycles.Add(path.Select(k => names[k]).ToList());
                    return;
                }
                // Only indices above the start are added, so each ring is found only from its
                // smallest station.
                for (int k = path[0] + 1; k < names.Count; k++)
                    if (!path.Contains(k) && edge(names[last], names[k]))
                    {
                        path.Add(k);
                        extend();
                        // The path is restored after each branch, so the next candidate is tried
                        // from the same prefix.
                        path.RemoveAt(path.Count - 1);
                    }
            };
            for (int start = 0; start < names.Count; start++)
            {
                path.Add(start);
                extend();
                path.Clear();
            }
            return cycles;
        }

        public void DeleteObsFile(string binName)
        {
            ObsFile f = ObsFileList.Find(o => o.ObsBinName == binName);
            if (f == null)
                return;
            ObsFileList.Remove(f);
            // The epoch .bin file in the data directory is deleted with the entry, and the
            // imported source file is left alone.
            if (File.Exists(f.FileProjectPath))
                File.Delete(f.FileProjectPath);
            // The station is removed only when no remaining file refers to it.
            if (!ObsFileList.Exists(o => o.ObsStation == f.ObsStation))
                StationList.Remove(f.ObsStation);
            // UpdateNet drops the file's baselines and rebuilds the repeats and loops.
            UpdateNet();
            IsProjectSaved = false;
        }

        public void DeleteStation(string name)
        {
            // ToList copies the matches because DeleteObsFile removes from ObsFileList while this
            // loop runs.
            foreach (ObsFile f in ObsFileList.Where(o => o.ObsStationName == name).ToList())
                DeleteObsFile(f.ObsBinName);
            // 停站点形成的测站：同时去掉动态文件中的该停站
            foreach (ObsFile f in ObsFileList)
            {
                f.StopPNameList.Remove(name);
                f.OFileHeader.KinematicInfo.RemoveAll(k => k.markername == name);
            }
            // This clears stations built only from stop points; they have no file, so they survive
            // the deletions above.
            StationList.RemoveAll(s => s.StationName == name);
        }

        public void DeleteBaseline(BaseLine line)
        {
            BaselineList.Remove(line);
            // Only repeats and loops are rebuilt here, because UpdateNet would recreate the
            // deleted baseline if its files still overlap.
            UpdateRepeatAndLoops();
            IsProjectSaved = false;
        }

        /// <summary>改变观测文件类型：1静态，2动态</summary>
        public void ChangObsFileSubType(string binName, int subType)
        {
            ObsFile f = ObsFileList.Find(o => o.ObsBinName == binName);
            if (f == null)
                return;
            // Any subType other than 2 makes the file static.
            f.IsDynamic = subType == 2;
            if (!f.IsDynamic)
                ClearDynamicObsfileStationList(f);
            else
                UpdateDynamicObsfileStationList(f);
            UpdateNet();
            IsProjectSaved = false;
        }

        /// <summary>改变观测文件的点名：文件归入该名的测站（没有则新建）</summary>
        public void ChangObsFileMarkerName(string binName, string name)
        {
            ObsFile f = ObsFileList.Find(o => o.ObsBinName == binName);
            // An unknown bin name or an unchanged name changes nothing.
            if (f == null || f.ObsStationName == name)
                return;
            Station old = f.ObsStation, st = GetStation(name);
            if (st == null)
            {
                st = new Station { StationName = name, MarkerNumber = old.MarkerNumber };
                StationList.Add(st);
            }
            // The file's approximate position becomes the target station's current coordinate,
            // replacing any earlier coordinate that came from another file.
            st.PosIndex = st.UpdateOneStationPosition(StationPosSourceType.OBSCONSTRUCT, f.ObsFileName, f.OFileHeader.ApproxPos);
            f.ObsStation = st;
            f.ObsStationName = name;
            f.OFileHeader.MarkerName = name;
            if (!ObsFileList.Exists(o => o.ObsStation == old))
                StationList.Remove(old);
            // A rename can put both ends of a baseline on the same station, so those baselines go.
            // The rest are refreshed because their lengths come from station coordinates, which
            // may have changed.
            BaselineList.RemoveAll(b => b.RefObsfile.ObsStation == b.MovObsfile.ObsStation);
            BaselineList.ForEach(b => b.Update());
            UpdateNet();
            IsProjectSaved = false;
        }

        /// <summary>去掉动态文件停站点形成的测站</summary>
        public void ClearDynamicObsfileStationList(ObsFile f)
        {
            // A stop-point station is removed only when no observation file belongs to a station
            // of that name.
            foreach (string name in f.StopPNameList)
                if (!ObsFileList.Exists(o => o.ObsStationName == name))
                    StationList.RemoveAll(s => s.StationName == name);
            f.StopPNameList.Clear();
        }

        /// <summary>动态文件的停站点（文件动态信息中的点名）列入测站</summary>
        public void UpdateDynamicObsfileStationList(ObsFile f)
        {
            // Stop names come from the header's kinematic entries, one per distinct marker name,
            // and stations that already exist are reused.
            f.StopPNameList = f.OFileHeader.KinematicInfo.Select(k => k.markername).Distinct().ToList();
            foreach (string name in f.StopPNameList)
                if (GetStation(name) == null)
                    StationList.Add(new Station { StationName = name });
        }
    }
}
