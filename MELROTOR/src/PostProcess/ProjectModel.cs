/*
 * Defines the data model saved in the project file, together with the message and progress types
 * the project raises. ProInfo, Station, ObsFile, EphFile and EphInfo hold what PostProjectDoc
 * builds during import. BaseLine derives its name, common time span and approximate length from
 * its two files and their stations, and StaticLine and DynamicLine add solve settings and result
 * lists. Repeat baselines and loops store baseline names plus a reference to the project's
 * baseline list in which to look those names up. In each result manager, GetLastResult treats the
 * last list entry as the current result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Algorithm;
using GPSData;
using Position;
using QUADATIA.CoordLib;

namespace PostProcess
{
    /// <summary>消息类型：Alarm 与 WARNING、Content 与 Normal 是同一类</summary>
    public enum ProInfoType { Error, Alarm, Content, WARNING = Alarm, Normal = Content }

    public enum ProInfoSourceType { SINGLE_POSITION, App, WorkSpaceTxt, QCGridViewTxt, AdjustHandle }

    /// <summary>
    /// OBSCONSTRUCT and BASELINE prefix the keys of Station.PosList, recording where a coordinate
    /// came from.
    /// </summary>
    public enum StationPosSourceType { OBSCONSTRUCT, BASELINE }

    public enum DynamicSloveMode { RTD, StopAndGo, PPK }

    /// <summary>进度消息的类型（ProStepEventArgs.Type）</summary>
    public enum ProStepType { Static = 0 }

    /// <summary>质量检核的规范等级，按整数存放在ProInfo.QcStandard中</summary>
    public static class QcStandard
    {
        /// <summary>
        /// The values are not consecutive: GPS_F is 9, while the others run from 0 to 6.
        /// </summary>
        public const int Frist_Order = 0, GPS_B = 1, GPS_A = 2, GPS_C = 3, GPS_D = 4, GPS_E = 5, GPS_G = 6, GPS_F = 9;
    }

    /// <summary>轨道类型，按整数存放在SolveConfig.OrbitType中</summary>
    public static class OrbitType
    {
        public const int Broadcast = 0;
    }

    public delegate void ProcessInfoEvent(object sender, ProcessInfoEventArgs e);

    public delegate void ProStepEvent(object sender, ProStepEventArgs e);

    /// <summary>
    /// This carries the text, severity, originating component and the file or object a message
    /// concerns.
    /// </summary>
    public class ProcessInfoEventArgs : EventArgs
    {
        public string ProcessStr;
        public ProInfoType InfoType;
        public ProInfoSourceType SourceType;
        public string Source;

        public ProcessInfoEventArgs(string msg, ProInfoType type, ProInfoSourceType sourceType, string source)
        {
            ProcessStr = msg;
            InfoType = type;
            SourceType = sourceType;
            Source = source;
        }
    }

    /// <summary>进度消息：第CurrentStep步/共TotalSteps步；Type为0是总进度（第1步/共StepType步标记开始与结束），为1是其中一步的进度</summary>
    public class ProStepEventArgs : EventArgs
    {
        /// <summary>
        /// In Type 0 events these values are passed as TotalSteps, so there TotalSteps is a marker
        /// rather than a count.
        /// </summary>
        public enum StepType { StepComplete = 1, BeginStep = 2 }

        public int Type;
        public int CurrentStep;
        public int TotalSteps;
        public string StepMsg;

        public ProStepEventArgs(int type, int cur, int total, string msg)
        {
            Type = type;
            CurrentStep = cur;
            TotalSteps = total;
            StepMsg = msg;
        }
    }

    /// <summary>工程信息：名称、目录、坐标系参数与检核规范</summary>
    [Serializable]
    public class ProInfo
    {
        public string ProName = "";
        public string ProMainDirect = "";
        public string ReportDirect = "";
        public string ReportMoveDirect = "";
        public string ReportStaticDirect = "";
        public string RinexDirect = "";
        public string DataDirect = "";
        public string ProExeFullPath = "";
        public double CurrentHitVersion = 1.0;
        public string datumName = "";
        public string m_szPName = "";
        public string m_szJName = "";
        public string m_szTimeStart = "";
        public string m_szTimeEnd = "";
        public string m_szNote = "";
        /// <summary>
        /// The default standard is GPS_E, whose value is 5.
        /// </summary>
        public int QcStandard = PostProcess.QcStandard.GPS_E;
        /// <summary>异步环的最少、最多基线数</summary>
        public int[] LoopLineNum = { 3, 3 };
        /// <summary>
        /// Not serialized: OpenProject creates new default objects for both, and plane coordinates
        /// stay unset or zero until pEllipser is set.
        /// </summary>
        [NonSerialized]
        public QUADATIADatumPar myDatumPar = new QUADATIADatumPar();
        [NonSerialized]
        public QUADATIATempPar myTempPar = new QUADATIATempPar();
    }

    /// <summary>星历文件：各系统导航文件的路径</summary>
    [Serializable]
    public class EphFile
    {
        public enum EphFileType { Broadcast, Precise }

        /// <summary>
        /// EphBinName is unique within the project's EphList. An empty path field means the file
        /// had no records for that system.
        /// </summary>
        public string EphBinName = "";
        public EphFileType EphType = EphFileType.Broadcast;
        public string GPSNavFullPath = "";
        public string GLONavFullPath = "";
        public string CMPNavFullPath = "";
        public string GALNavFullPath = "";
        public bool IsSelected;
    }

    /// <summary>观测文件所用的广播星历</summary>
    [Serializable]
    public class EphInfo
    {
        public List<NavData> GPSEphemeris = new List<NavData>();
        public List<GLONav> GLOEphemeris = new List<GLONav>();
        public List<CMPNav> CMPEphemeris = new List<CMPNav>();
        public List<NavData> GALEphemeris = new List<NavData>();
    }

    /// <summary>测站：由同名观测文件构成</summary>
    [Serializable]
    public class Station
    {
        public string StationName = "";
        public string MarkerNumber = "";
        public string StComment = "";
        public PlanePosition LocalPlanePosition = new PlanePosition();
        public SpatialPosition WGSSpatialPosition = new SpatialPosition();
        public GeoPosition WGSGeoPosition = new GeoPosition();
        public bool IsSelected;
        public bool IsHaveControlPoint;
        public sbyte Status;
        /// <summary>
        /// This is the index in PosList of the source whose coordinate is current; it stays -1
        /// until the first UpdateOneStationPosition call.
        /// </summary>
        public int PosIndex = -1;
        /// <summary>测站坐标的各个来源：类型、来源文件与坐标</summary>
        public List<KeyValuePair<string, SpatialPosition>> PosList = new List<KeyValuePair<string, SpatialPosition>>();

        /// <summary>
        /// 记录一个来源给出的测站坐标（同一来源再次给出时替换），返回它在PosList中的序号；
        /// 测站坐标取该坐标
        /// </summary>
        public int UpdateOneStationPosition(StationPosSourceType type, string source, SpatialPosition pos)
        {
            // The key joins the enum name and the source, as in "OBSCONSTRUCT:abcd1230.21o", so
            // one file gives one entry however often it is reassigned.
            string key = type + ":" + source;
            int idx = PosList.FindIndex(p => p.Key == key);
            // A new key is appended and an existing one is overwritten in place, so earlier
            // indices stay valid.
            if (idx < 0)
            {
                PosList.Add(new KeyValuePair<string, SpatialPosition>(key, pos.Clone()));
                idx = PosList.Count - 1;
            }
            else
                PosList[idx] = new KeyValuePair<string, SpatialPosition>(key, pos.Clone());
            // The most recent call sets the station coordinate whatever its source, and the
            // geodetic position is derived from the same value so that the two agree.
            WGSSpatialPosition = pos.Clone();
            WGSGeoPosition = pos.ConvertToGeoPosition();
            return idx;
        }
    }

    /// <summary>工程中的一个观测文件</summary>
    [Serializable]
    public partial class ObsFile
    {
        /// <summary>
        /// ObsStation is the shared Station object. ObsStationName repeats its name and is what
        /// name-based matching, such as DeleteStation and UpdateRepeatAndLoops, compares.
        /// </summary>
        public Station ObsStation;
        public string ObsStationName = "";
        /// <summary>
        /// This name is unique within the project, baseline names are built from it, and the epoch
        /// file in the data directory is named after it.
        /// </summary>
        public string ObsBinName = "";
        public string ObsFileName = "";
        public string FileFullPath = "";
        public string FileProjectPath = "";
        /// <summary>
        /// UpdateNet reads this flag to choose between static and dynamic baselines.
        /// </summary>
        public bool IsDynamic;
        public bool IsSelected;
        /// <summary>
        /// These are stop-point names taken from the header's kinematic entries while the file is
        /// dynamic; the list is cleared when the file is made static.
        /// </summary>
        public List<string> StopPNameList = new List<string>();
        public ObsFileHeader OFileHeader = new ObsFileHeader();
        public EphInfo EphInfo = new EphInfo();
        public SinglePosResult SinglePositionResult = new SinglePosResult();
        public IonoMultipath.SFileData QcResult = new IonoMultipath.SFileData();
        public DateTime frmRinexBuilderSetS;
        public DateTime frmRinexBuilderSetE;
        public SateTrackList SatetrackList = new SateTrackList();
        /// <summary>
        /// The UI cells are not serialized, so they are null after a project is opened.
        /// </summary>
        [NonSerialized]
        public DataGridViewComboBoxCell dgcbAnt;
        [NonSerialized]
        public DataGridViewComboBoxCell dgcbHgt;

        /// <summary>工程中保存的本文件历元：FileProjectPath依次存有采样间隔、历元个数与各历元</summary>
        public List<EpochObserv> ReadEpochs(out double interval)
        {
            List<EpochObserv> epochs = new List<EpochObserv>();
            // Reading must follow the order PostProjectDoc.AddObsFile writes in: interval, count,
            // then that many epochs.
            using (FileStream fs = File.OpenRead(FileProjectPath))
            {
                BinaryFormatter bf = new BinaryFormatter { Binder = new ProjectFileBinder() };
                interval = (double)bf.Deserialize(fs);
                // The count is read once as the loop start and counts down, so a count of 0 yields
                // an empty list.
                for (int i = (int)bf.Deserialize(fs); i > 0; i--)
                    epochs.Add((EpochObserv)bf.Deserialize(fs));
            }
            return epochs;
        }
    }

    /// <summary>基线：参考站文件与流动站文件的共同观测时段</summary>
    [Serializable]
    public class BaseLine
    {
        public ObsFile RefObsfile;
        public ObsFile MovObsfile;
        public bool IsSelected;
        public bool isForbidden;
        public string LineName = "";
        public GPStime StartTime = new GPStime();
        public GPStime EndTime = new GPStime();
        /// <summary>
        /// LineLength is the straight distance between the two stations' WGS positions, computed in
        /// Update, not a solved value.
        /// </summary>
        public double LineLength;
        public double LineLength_Hori;
        public double LineH;
        public double EpochInternal;
        public SateTrackList SatetrackList = new SateTrackList();

        /// <summary>
        /// Update runs in the constructor, so both files must already have headers and stations.
        /// </summary>
        public BaseLine(ObsFile refFile, ObsFile movFile)
        {
            RefObsfile = refFile;
            MovObsfile = movFile;
            Update();
        }

        /// <summary>由两个文件更新名称、共同时段与近似长度</summary>
        public void Update()
        {
            // The name is "refBin-movBin" and follows the direction, so ChangeDirection renames
            // the baseline.
            LineName = RefObsfile.ObsBinName + "-" + MovObsfile.ObsBinName;
            ObsFileHeader r = RefObsfile.OFileHeader, m = MovObsfile.OFileHeader;
            // The common span runs from the later start to the earlier end: ref 08:00–10:00 and
            // mov 09:00–11:00 give 09:00–10:00.
            StartTime = (r.startTime.CompareTo(m.startTime) > 0 ? r.startTime : m.startTime).Clone();
            EndTime = (r.endTime.CompareTo(m.endTime) < 0 ? r.endTime : m.endTime).Clone();
            // The coarser sampling interval wins, so 1 s and 30 s give 30 s.
            EpochInternal = Math.Max(r.Internal, m.Internal);
            SpatialPosition p1 = RefObsfile.ObsStation.WGSSpatialPosition, p2 = MovObsfile.ObsStation.WGSSpatialPosition;
            LineLength = SpatialPosition.Distance(p1, p2);
            // The height difference is moving minus reference, so it changes sign when the
            // direction changes.
            LineH = p2.ConvertToGeoPosition().h - p1.ConvertToGeoPosition().h;
            // The horizontal length comes from the right triangle, and Max stops the root going
            // negative through rounding: L = 5 and H = 3 give 4.
            LineLength_Hori = Math.Sqrt(Math.Max(0, LineLength * LineLength - LineH * LineH));
        }

        /// <summary>交换参考站与流动站</summary>
        public void ChangeDirection()
        {
            ObsFile f = RefObsfile;
            RefObsfile = MovObsfile;
            MovObsfile = f;
            Update();
        }
    }

    /// <summary>静态基线的解算设置</summary>
    [Serializable]
    public class SolveConfig
    {
        public int OrbitType = PostProcess.OrbitType.Broadcast;
        /// <summary>解算历元间隔（秒），不小于基线的采样间隔</summary>
        public double SloveEpochGap = 30;
        /// <summary>要求的解类型：达不到则基线不合格</summary>
        public StaticSloveBaseResult.SolveType SloveMode = StaticSloveBaseResult.SolveType.Fixed;
        /// <summary>粗差剔除倍数：残差超过该倍数的RMS的双差观测值被剔除</summary>
        public double GrossErrorTolerance = 3.5;
        public double MinRatio = 3;
        /// <summary>截止高度角（弧度）</summary>
        public double eleLimit = 10 * Math.PI / 180;
        public TropAndIon.TropType TroptypeUsed = TropAndIon.TropType.Hopfield;
        /// <summary>用L1/L2（LC）解算的基线长度下限（m）：解算对各长度都用L1/L2，为0</summary>
        public double LcModeDistance = 0;
        /// <summary>单频（L1）固定解的基线长度上限（m）：解算不作单频固定，为0</summary>
        public double L1FixedDistance = 0;
    }

    [Serializable]
    public class StaticSloveBaseResult
    {
        public enum SolveType { Float, Fixed, Tri }

        /// <summary>基线向量的协方差：DxyH在参考站的北、东、高方向，DXYZ在X、Y、Z方向（m²）</summary>
        public Matrix DxyH, DXYZ;
        public SolveType SolveMode;
        /// <summary>RalitiveError为边长中误差与边长之比（ppm）</summary>
        public double Rms, DX, DY, DZ, StdPos, Linelength, Linelength_Hori, LineH, RalitiveError;
        /// <summary>双差的参考卫星</summary>
        public int RefPrn;
        /// <summary>各卫星（与参考卫星组成双差）逐历元的L1载波相位双差残差（m）</summary>
        public Dictionary<int, SortedList<GPStime, double>> Residuals = new Dictionary<int, SortedList<GPStime, double>>();
    }

    /// <summary>一个双差模糊度：卫星、时段、取值（周）、观测数与残差</summary>
    [Serializable]
    public class AmresultInfo
    {
        public int Prn;
        public GPStime StartGpsTime = new GPStime(), EndGpsTime = new GPStime();
        public double NCombinCalued, CombinRms;
        public int RelatedCombinObsNum, DeletedCombinObsNum;
    }

    [Serializable]
    public class StaticSloveFloatResult : StaticSloveBaseResult
    {
        public List<AmresultInfo> AmFloatList = new List<AmresultInfo>();
        /// <summary>浮点模糊度的协方差（周²），次序同AmFloatList</summary>
        public Matrix DAm;
    }

    [Serializable]
    public class StaticSloveTriResult : StaticSloveBaseResult { }

    [Serializable]
    public class StaticSloveFixedResult : StaticSloveBaseResult
    {
        public double Ratio;
        public List<AmresultInfo> AmFixedList = new List<AmresultInfo>();
    }

    /// <summary>静态基线的解算结果</summary>
    [Serializable]
    public class StaticResultManage
    {
        public bool IsHaveSolved;
        public bool IsSolveCorrect;
        public bool IsEligible;
        /// <summary>最后结果的边长、点位、水平与垂直中误差（m）</summary>
        public double StdLength, Stdpos, StdposHorizontal, StdposVertical;
        public List<StaticSloveBaseResult> StaticResultList = new List<StaticSloveBaseResult>();

        public StaticSloveBaseResult GetLastResult()
        {
            // This returns null when no result exists; otherwise the last appended entry counts as
            // current.
            return StaticResultList.Count > 0 ? StaticResultList[StaticResultList.Count - 1] : null;
        }
    }

    [Serializable]
    public partial class StaticLine : BaseLine
    {
        public SolveConfig SolveConfig = new SolveConfig();
        public StaticResultManage SolveResultManage = new StaticResultManage();

        public StaticLine(ObsFile refFile, ObsFile movFile) : base(refFile, movFile) { }

        /// <summary>lines中名为name的静态基线已解算</summary>
        public static bool IsSolved(List<BaseLine> lines, string name)
        {
            // The as-cast makes a DynamicLine with this name count as unsolved, and a missing name
            // does too.
            StaticLine line = lines.Find(l => l.LineName == name) as StaticLine;
            return line != null && line.SolveResultManage.IsHaveSolved;
        }
    }

    /// <summary>DynamicPointResult.ResultCk的取值</summary>
    public enum SloveResultCheck { NOTSLOVED = 0, SLOVEFAILED = 1, FAILED = 2, PASS = 3 }

    /// <summary>
    /// 动态解算一个历元或一个停站的结果：b、l为WGS84经纬度（弧度），N、E、U为工程坐标系的平面坐标与高；
    /// Rms与水平、垂直中误差以0.1毫米计，Ratio与Dop放大10倍；Status为解的类型（1单点、2 RTD、4固定、5浮点），
    /// ResultCk为检核结果（0未解算、1解算失败、2不合格、3合格）
    /// </summary>
    [Serializable]
    public class DynamicPointResult
    {
        /// <summary>
        /// By the class's scaling, Std_Hori 125 means 12.5 mm and Ratio 35 means 3.5. As ushort
        /// values they cap at 65535, which is 6.5535 m or a ratio of 6553.5.
        /// </summary>
        public double N, E, U, b, l, h, Rms;
        public ushort Std_Hori, Std_Ver, Ratio, Dop;
        public byte Status;
        public int ResultCk;

        public string GetStrSolveStaus()
        {
            // Status 3 and any unlisted value give an empty string, while 4 and 5 use localized
            // resource strings.
            switch (Status)
            {
                case 1: return "SINGLE";
                case 2: return "RTD";
                case 4: return MELROTOR.Properties.Resources.strFixed;
                case 5: return MELROTOR.Properties.Resources.strFloat;
                default: return "";
            }
        }
    }

    [Serializable]
    public class OneEpochResult : DynamicPointResult
    {
        /// <summary>
        /// This has the same shape as OneRTKResult but different member names (SatNum, ptName), so
        /// code handling both must use each class's own names.
        /// </summary>
        public GPStime Gt = new GPStime();
        public int SatNum;
        public string ptName = "";
    }

    [Serializable]
    public class OneRTKResult : DynamicPointResult
    {
        public GPStime Gt = new GPStime();
        public int SateNum;
        public string PtName = "";
    }

    /// <summary>一个停站时段（文件KinematicInfo中的一项）的结果：时段内各历元的平均</summary>
    [Serializable]
    public class OnePeriodResult : DynamicPointResult
    {
        public string PtName = "";
        /// <summary>
        /// These times bound the stop period over which the averages are taken.
        /// </summary>
        public GPStime StTime = new GPStime(), EndTime = new GPStime();
    }

    [Serializable]
    public class DynamicSloveBaseResult
    {
        /// <summary>
        /// These per-stop averages are common to all dynamic result kinds, and each subclass adds a
        /// per-epoch list.
        /// </summary>
        public List<OnePeriodResult> PeriodResults = new List<OnePeriodResult>();
    }

    [Serializable]
    public class DynamicSloveRTDResult : DynamicSloveBaseResult
    {
        public List<OneEpochResult> EpochResults = new List<OneEpochResult>();
    }

    [Serializable]
    public class DynamicSloveStopAndGoResult : DynamicSloveBaseResult
    {
        public List<OneRTKResult> GoResults = new List<OneRTKResult>();
    }

    [Serializable]
    public class DynamicSlovePPKResult : DynamicSloveBaseResult
    {
        public List<OneRTKResult> GoResults = new List<OneRTKResult>();
    }

    /// <summary>动态基线的解算结果</summary>
    [Serializable]
    public class DynamicResultManage
    {
        public bool IsHaveSolved;
        public bool IsSolveCorrect;
        public DynamicSloveMode SolveMode;
        public List<DynamicSloveBaseResult> DynamicResultList = new List<DynamicSloveBaseResult>();

        public DynamicSloveBaseResult GetLastResult()
        {
            // As in StaticResultManage, this returns null when the list is empty and the last
            // entry otherwise.
            return DynamicResultList.Count > 0 ? DynamicResultList[DynamicResultList.Count - 1] : null;
        }
    }

    [Serializable]
    public partial class DynamicLine : BaseLine
    {
        public DynamicResultManage SolveResultManage = new DynamicResultManage();

        public DynamicLine(ObsFile refFile, ObsFile movFile) : base(refFile, movFile) { }
    }

    /// <summary>重复基线：同一对测站的多条基线</summary>
    [Serializable]
    public partial class BaselineRepeat
    {
        /// <summary>
        /// The name is "station-station" as built by UpdateRepeatAndLoops, and avgLength is the
        /// mean approximate length of the listed baselines.
        /// </summary>
        public string BaselineRepeatName = "";
        public List<string> RepeateBSNameList = new List<string>();
        public bool IsSelected;
        public bool IsOK;
        public double dX, dY, dZ, dLen, avgLength, Lenglimt, relativeError;
        /// <summary>工程的基线表，RepeateBSNameList中的名称指向它</summary>
        public List<BaseLine> Lines = new List<BaseLine>();
    }

    /// <summary>闭合环中的一个三角形：三条基线</summary>
    [Serializable]
    public class SingleCel
    {
        /// <summary>
        /// Despite its name, this holds one baseline name per loop edge, so it holds more than
        /// three names when ProInfo.LoopLineNum allows longer loops.
        /// </summary>
        public List<string> ThreeBSNames = new List<string>();
        public bool IsOK, IsWx, IsWy, IsWz, IsWs, IsSelected;
        public double avgLength, Wx, Wy, Wz, Ws, WxyzLimit, WsLimit;
    }

    /// <summary>同步环或异步环：三个测站之间的各个三角形</summary>
    [Serializable]
    public partial class Loop
    {
        /// <summary>
        /// LoopName joins the station names, as in "A-B-C", and CelList holds one cell per
        /// combination of baselines on the loop's edges.
        /// </summary>
        public string LoopName = "";
        public List<SingleCel> CelList = new List<SingleCel>();
        /// <summary>工程的基线表，ThreeBSNames中的名称指向它</summary>
        public List<BaseLine> Lines = new List<BaseLine>();
    }
}
