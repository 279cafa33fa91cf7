/*
 * Wraps native device services from ZCore.dll and Coredll.dll, works out the handheld model, and
 * defines a property collection plus QUADATIADatumPar, which holds one coordinate-system
 * definition. myZCore is reached through a lazily created shared instance. Its constructor
 * initializes the native library and caches the device ID, and QSeriesType maps the native type
 * bytes to a QType once and caches the result. QUADATIADatumPar owns the parameter objects for the
 * projection, transformation, plane and height models, and DataTextOut saves or restores all of
 * them as a versioned stream with one value per line. Parse runs a string through that same reader
 * by way of a temporary file, and both loading and saving also push some settings into static
 * fields of Coord.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// Static P/Invoke declarations for native services, plus per-instance state for the cached
    /// device ID and model type. Each instance created runs Initialize once in its constructor, so
    /// callers go through Instance to keep to a single one.
    /// </summary>
    public class myZCore
    {
        /// <summary>
        /// 初始化组件服务，调用本方法后才能使用其他功能。
        /// </summary>
        /// <returns></returns>
        [DllImport("ZCore.dll")]
        public static extern int Initialize();

        /// <summary>
        /// 检测授权文件的状态，包括扫描文件系统中所有带有 .lic 的文件进行CRC校验。
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <returns>0:没有授权，或者授权已失效</returns>
        /// <returns>1:授权有效，但是还有一段时间失效，会在年月日变量输出失效日期</returns>
        /// <returns>2:授权有效，365天内不会失效</returns>
        [DllImport("ZCore.dll")]
        public static extern int CheckRegisterStatus(ref int year, ref int month, ref int day);

        /// <summary>
        /// 获得设备号，用于在线注册。
        /// </summary>
        /// <param name="pstring">存放设备号的区域</param>
        /// <param name="maxstrlen">pstring区域的长度，设备号在46左右</param>
        /// <returns>设备号的长度.返回0表示设备号获得失败，主要原因是pstring的长度不够，和pstring==null</returns>
        [DllImport("ZCore.dll")]
        public static extern int GetDisplayDeviceIdString(byte[] pstring, int maxstrlen);

        /// <summary>
        /// 使用授权码在线注册授权文件
        /// </summary>
        /// <param name="pstring">授权码</param>
        /// <returns>0:失败1:成功</returns>
        [DllImport("ZCore.dll")]
        public static extern int Register(byte[] pstring);
        /// <summary>
        /// 检测当前日期是否超过年月日指定的日期
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <returns>0:没过期1:刚过期2:几天前过期了</returns>
        [DllImport("ZCore.dll")]
        public static extern int IsExpired(int year, int month, int day);

        /// <summary>
        /// 检测设备类型是手持还是其他(手机、PDA等)
        /// </summary>
        /// <param name="p10"></param>
        /// <returns>HH:返回类型号,以及附加号和功能号/UVD:用户未授权任何权限(未授权第一bit的值为0xff)/其他:发生错误，但有模拟接口标志(未授权第一bit的值不是0xff)</returns>
        [DllImport("ZCore.dll", EntryPoint = "CheckType")]
        public static extern int CheckQType(byte[] p10);

        /// <summary>
        /// 获得当前授权文件授权的类型号和名称
        /// </summary>
        /// <param name="p10"></param>
        /// <returns></returns>
        [DllImport("ZCore.dll")]
        public static extern int GetLibraryGrade(ref byte p10);

        [DllImport("ZCore.dll")]
        public static extern int RegisterUserLimit(byte[] pstring);

        /// <summary>
        /// Each radio (GPRS, Bluetooth, Wi-Fi) is exposed as an open, close and power-state triple
        /// from the same native library. ResetBT below combines the Bluetooth pair.
        /// </summary>
        [DllImport("ZCore.dll")]
        public static extern void OpenGprs();
        [DllImport("ZCore.dll")]
        public static extern void CloseGprs();
        [DllImport("ZCore.dll")]
        public static extern bool GetGPRSPowerState();

        [DllImport("ZCore.dll")]
        public static extern void OpenBT();
        [DllImport("ZCore.dll")]
        public static extern void CloseBT();
        [DllImport("ZCore.dll")]
        public static extern bool GetBTPowerState();

        [DllImport("ZCore.dll")]
        public static extern void OpenWifi();
        [DllImport("ZCore.dll")]
        public static extern void CloseWifi();
        [DllImport("ZCore.dll")]
        public static extern bool GetWifiPowerState();

        /// <summary>
        /// Coredll.dll is the Windows CE system library. Only GetOemInfo calls this, and only on
        /// WinCE. CharSet.Unicode lets the StringBuilder receive a wide-character string.
        /// </summary>
        [DllImport("Coredll.dll", CharSet = CharSet.Unicode)]
        private static extern int SystemParametersInfoW(uint uiAction, uint uiParam,
           StringBuilder pvParam, uint fWinIni
        );

        private static myZCore m_Instance;
        /// <summary>
        /// Created on the first read and reused afterwards. The null check and the assignment are
        /// not locked.
        /// </summary>
        public static myZCore Instance   // 实现单一实例模式
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new myZCore();
                return m_Instance;
            }
        }

        /// <summary>
        /// Power-cycles Bluetooth by closing it, sleeping 500 ms and reopening it. The caller's
        /// thread blocks for that half second between the two native calls.
        /// </summary>
        public static void ResetBT()
        {
            CloseBT();
            System.Threading.Thread.Sleep(500);
            OpenBT();
        }

        /// <summary>
        /// Init marks a value not yet computed, and QSeriesType never returns it. Unknow is the
        /// fallback for non-WinCE platforms, excluded OEM strings and unmatched type bytes.
        /// </summary>
        public enum QType
        {
            Init = 0,
            Unknow = 1,
            QSeries = 2,
            Q1A = 3,
            Q5B = 4,
            Q1B = 5,
            QM1 = 6,
            QM3 = 7,
            QM3P = 8,
            IH10 = 9,
            Q6 = 10,
            Q8 = 11,
            A8 = 12,
            Q9H = 13,
            Q8H = 14,
            Q6H = 15,
            Q5H = 16,
            Q1H = 17,
            QM1H = 18,
            QM3H = 19,
            QMPH = 20
        };
        /// <summary>
        /// Cache behind QSeriesType. It stays Init until a native type lookup has run.
        /// </summary>
        private QType qs = QType.Init;
        /// <summary>
        /// Calls Initialize before any other native call, then reads the device ID into a 256-byte
        /// buffer. The whole buffer is decoded as ASCII and trailing NUL bytes are trimmed, so the
        /// ID ends at the last non-zero byte. If nothing is written, the zero-filled buffer trims
        /// to an empty string.
        /// </summary>
        public myZCore()
        {
            Initialize();
            byte[] buffer = new byte[256];
            int len = GetDisplayDeviceIdString(buffer, buffer.Length);
            m_ID = System.Text.ASCIIEncoding.ASCII.GetString(buffer, 0, buffer.Length);
            m_ID = m_ID.TrimEnd('\0');
        }

        /// <summary>
        /// On Windows CE, asks SystemParametersInfoW for the OEM string, passing a 50-character
        /// StringBuilder whose capacity serves as the buffer size. Every other platform gets the
        /// literal text "Not Supported", which QSeriesType never reaches because it returns earlier
        /// off WinCE.
        /// </summary>
        public static string GetOemInfo()
        {
            string info;
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                StringBuilder sb = new StringBuilder(50);
                SystemParametersInfoW(0x102, (uint)sb.Capacity, sb, 0);
                info = sb.ToString();
            }
            else
            {
                info = "Not Supported";
            }
            return info;
        }

        /// <summary>
        /// 获取当前设备的手持机类型信息.
        /// </summary>
        public QType QSeriesType
        {
            // Resolves the model once and caches it in qs, and later reads return the cache.
            // Non-WinCE platforms always get Unknow without touching the cache.
            get
            {
                if (Environment.OSVersion.Platform != PlatformID.WinCE)
                    return QType.Unknow;
                if (qs == QType.Init)
                {

                    // If the upper-cased OEM string contains any of the listed markers, the
                    // property returns Unknow without calling CheckQType. This early return leaves
                    // qs at Init, so the OEM lookup runs again on every read.
                    string oem = GetOemInfo().ToUpper();
                    if (oem.IndexOf("RECON") != -1
                        || oem.IndexOf("HHP") != -1
                        || oem.IndexOf("HISILICON") != -1
                        || oem.IndexOf("DEVICEEMULATOR") != -1)
                        return QType.Unknow;
                    // CheckQType fills a 10-byte buffer, and the tests below inspect at most its
                    // first four bytes.
                    byte[] p10 = new byte[10];
                    int re = CheckQType(p10);
                    if (re == 0)
                    {
                        qs = QType.Unknow;
                    }
                    // Branches are tried in order and the first match wins. The two-character
                    // tests near the end, such as 'Q','6', accept any third byte, so longer
                    // patterns must stay above them. A first byte of 0xff is treated as QSeries.
                    if (p10[0] == 0xff || (p10[0] == 81 && p10[1] == 53 && (p10[2] == 0 || p10[2] == 0xff)))
                    {
                        qs = QType.QSeries;
                    }
                    else if (p10[0] == 81 && p10[1] == 57 && p10[2] == 72)
                    {
                        qs = QType.Q9H;
                    }
                    else if (p10[0] == 81 && p10[1] == 56 && p10[2] == 72)
                    {
                        qs = QType.Q8H;
                    }
                    else if (p10[0] == 81 && p10[1] == 54 && p10[2] == 72)
                    {
                        qs = QType.Q6H;
                    }
                    else if (p10[0] == 81 && p10[1] == 53 && p10[2] == 72)
                    {
                        qs = QType.Q5H;
                    }
                    else if (p10[0] == 81 && p10[1] == 49 && p10[2] == 72)
                    {
                        qs = QType.Q1H;
                    }
                    else if (p10[0] == 81 && p10[1] == 77 && p10[2] == 49 && p10[3] == 72)
                    {
                        qs = QType.QM1H;
                    }
                    else if (p10[0] == 81 && p10[1] == 77 && p10[2] == 51 && p10[3] == 72)
                    {
                        qs = QType.QM3H;
                    }
                    else if (p10[0] == 81 && p10[1] == 77 && p10[2] == 80 && p10[3] == 72)
                    {
                        qs = QType.QMPH;
                    }
                    else if (p10[0] == 81 && p10[1] == 77 && p10[2] == 51 && p10[3] == 80)
                    {
                        qs = QType.QM3P;
                    }
                    else if (p10[0] == 'I' && p10[1] == 'H' && p10[2] == '1' && p10[3] == '0')
                    {
                        qs = QType.IH10;
                    }
                    else if (p10[0] == 'Q' && p10[1] == '1' && p10[2] == 'A')
                    {
                        qs = QType.Q1A;
                    }
                    else if (p10[0] == 'Q' && p10[1] == '1' && p10[2] == 'B')
                    {
                        qs = QType.Q1B;
                    }
                    else if (p10[0] == 'Q' && p10[1] == '5' && p10[2] == 'B')
                    {
                        qs = QType.Q5B;
                    }
                    else if (p10[0] == 'Q' && p10[1] == 'M' && p10[2] == '1')
                    {
                        qs = QType.QM1;
                    }
                    else if (p10[0] == 'Q' && p10[1] == 'M' && p10[2] == '3')
                    {
                        qs = QType.QM3;
                    }
                    else if (p10[0] == 'Q' && p10[1] == '6')
                    {
                        qs = QType.Q6;
                    }
                    else if (p10[0] == 'Q' && p10[1] == '8')
                    {
                        qs = QType.Q8;
                    }
                    else if (p10[0] == 'A' && p10[1] == '8')
                    {
                        qs = QType.A8;
                    }
                    else
                    {
                        // Any unmatched pattern ends as Unknow. This includes an untouched zero
                        // buffer, which passes none of the tests.
                        qs = QType.Unknow;
                    }

                }
                return qs;
            }

        }
        /// <summary>
        /// Device ID read once in the constructor. The private setter stops outside code from
        /// changing it.
        /// </summary>
        string m_ID;
        public string ID
        {
            get
            {
                return m_ID;
            }
            private set
            {
                m_ID = value;
            }
        }


    }


    #region 系统属性定义

    #region ConverList

    /// <summary>
    /// Name-keyed collection of myProperty objects built on NameObjectCollectionBase. Entries keep
    /// insertion order and can be reached by key or by position.
    /// </summary>
    public class PropertyList : NameObjectCollectionBase
    {
        /// <summary>
        /// Uses the property's Name as the key, so Name must be set before adding. A value that is
        /// not a myProperty throws InvalidCastException. Adding a second entry with the same name
        /// does not replace the first, and key lookups then return the earliest one.
        /// </summary>
        public void Add(object value)
        {
            this.BaseAdd(((myProperty)value).Name, value);
        }

        /// <summary>
        /// Removes every entry stored under the key. A key that is not present is ignored.
        /// </summary>
        public void Remove(string key)
        {
            this.BaseRemove(key);
        }

        /// <summary>
        /// An index outside 0..Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public void Remove(int index)
        {
            this.BaseRemoveAt(index);
        }

        public void Clear()
        {
            this.BaseClear();
        }


        /// <summary>
        /// The getter returns null for a missing key. The setter replaces the first entry with that
        /// key, or appends a new one when none exists. The key is not copied into the stored
        /// value's Name.
        /// </summary>
        public myProperty this[string key]
        {
            get
            {
                myProperty val = (myProperty)this.BaseGet(key);
                return val;
            }
            set
            {
                this.BaseSet(key, value);
            }
        }

        /// <summary>
        /// Positional access in insertion order. Indexes outside 0..Count-1 throw.
        /// </summary>
        public myProperty this[int indice]
        {
            get
            {
                myProperty v = (myProperty)this.BaseGet(indice);
                return v;
            }
            set
            {
                this.BaseSet(indice, value);
            }
        }
    }

    #endregion

    #region myProperty
    /// <summary>
    /// Holds a name, a category and a display text. Name doubles as the PropertyList key.
    /// </summary>
    public class myProperty
    {
        //the name of the property
        private string _nameValue = string.Empty;
        //the category the property belongs to
        private string _categoryValue = string.Empty;
        //the description of the property
        private string _description = string.Empty;

        public myProperty()
        {
        }

        public myProperty(string pname, string pcat, string dis)
        {
            _nameValue = pname;
            _categoryValue = pcat;
            _description = dis;
        }

        /// <summary>
        /// This two-argument form leaves the description at its empty default.
        /// </summary>
        public myProperty(string pname, string pcat)
        {
            _nameValue = pname;
            _categoryValue = pcat;
        }

        public string Name
        {
            get
            {
                string n = _nameValue;
                return n;
            }
            set
            {
                _nameValue = value;
            }
        }

        //returns the category for the converter
        public string Category
        {
            get
            {
                string c = _categoryValue;
                return c;
            }
            set
            {
                _categoryValue = value;
            }
        }

        // returns the description for the converter
        public string DisplayName
        {
            // DisplayName reads and writes _description, the third constructor argument, and has
            // no field of its own.
            get
            {
                string d = _description;
                return d;
            }
            set
            {
                _description = value;
            }
        }
    }
    #endregion

    #endregion

    /// <summary>
    /// Holds every setting of one coordinate-system definition: ellipsoids, projection, seven- and
    /// four-parameter and free transforms, polynomial fits, grid files and height fitting. Every
    /// parameter object is created in the constructor, so none is null on a fresh instance.
    /// </summary>
    public class QUADATIADatumPar
    {
        //坐标系统定义
        public int IsEncrypted = 0;
        /// <summary>
        /// Used as the key for the encrypted fields written from format version 8 on. The value
        /// itself is stored encrypted under the fixed key 3.1415926.
        /// </summary>
        public double EncryptionPWD = 0.0;
        public int expirDateYear = 3000;
        public int expirDateMonth = 12;
        public int expirDateDay = 1;
        public int UserType = 1;
        public bool IsLimitDevice = false;
        public string LimitedDeviceID = "";
        public ZHDBINHead pXYGrid2 = new ZHDBINHead();
        public string XYGridFile2 = "";
        public int IsEnable2ndXYGrid = 0;
        public string BGridFile = "";
        public int IsEnableBGrid = 0;
        public string LGridFile = "";
        public int IsEnableLGrid = 0;
        public int helmertformula = 0;
        public int e2formula = 0;
        public int processingmode = 0;

        /// <summary>
        /// Sets every field explicitly, repeating the initializers, and allocates each parameter
        /// object. DataTextOut, Clone and the equality operators can then dereference them without
        /// null checks.
        /// </summary>
        public QUADATIADatumPar()
        {
            SouceEllips = 2;
            LocalEllips = 0;
            // Assigns the backing field and not ProjModel. The setter reads PPs, which only exists
            // from the next line on.
            _ProjModel = 0;
            PPs = new QUADATIAProjPars();
            ConvertModel = 0;
            SPs = new QUADATIASevenPar();
            PaneModel = 0;
            FPs = new QUADATIAFourPar();
            TFPs = new ZHDTGOFourPar();
            FFPs = new QUADATIAFreeFourPar();
            pXYGrid = new ZHDBINHead();
            pXYGrid2 = new ZHDBINHead();
            pHFixGrid = new ZHDBINHead();
            pBFixGrid = new ZHDBINHead();
            pLFixGrid = new ZHDBINHead();
            PolyRegression = new ParaPolyRegression();
            PolyFit = new ParaPolyFit();
            XYGridFile2 = string.Empty;
            HGridFile = string.Empty;
            XYGridFile = string.Empty;
            BGridFile = string.Empty;
            LGridFile = string.Empty;
            HeightModel = 0;
            HPs = new ZHDHFixPar();
            THPs = new ZHDTGOHFixPar();
            FHPs = new QUADATIAFreeHFixPar();
            HFixModel = 0;
            nVersion = 10; //版本号
            helmertformula = 0;
            e2formula = 0;
            processingmode = 0;
            IsEncrypted = 0;
            EncryptionPWD = 0.0;
            UserType = 1;
            expirDateYear = 3000;
            expirDateMonth = 12;
            expirDateDay = 1;
            IsLimitDevice = false;
            LimitedDeviceID = "";
            IsEnable2ndXYGrid = 0;

        }

        /// <summary>
        /// Format version that DataTextOut writes. Loading reads the file's own version but leaves
        /// this field alone, so a loaded object is saved again in this field's layout.
        /// </summary>
        public int nVersion;
        private int _SouceEllips;
        private int _LocalEllips;
        private int _ProjModel;
        public QUADATIAProjPars PPs;
        private int _ConvertModel;
        public QUADATIASevenPar SPs;
        private int _PaneModel;
        public QUADATIAFourPar FPs;
        public ParaPolyFit PolyFit;
        public ParaPolyRegression PolyRegression;
        public ZHDTGOFourPar TFPs;
        public QUADATIAFreeFourPar FFPs;
        public ZHDBINHead pXYGrid;
        private string _XYGridFile;
        private int _HeightModel;
        private int _HFixModel;
        public ZHDBINHead pHFixGrid;
        public ZHDBINHead pBFixGrid;
        public ZHDBINHead pLFixGrid;
        private string _HGridFile;

        public ZHDHFixPar HPs;
        public ZHDTGOHFixPar THPs;
        public QUADATIAFreeHFixPar FHPs;

        public int SouceEllips
        {
            get
            {
                int s = _SouceEllips;
                return s;
            }
            set
            {
                _SouceEllips = value;
            }
        }

        public int LocalEllips
        {
            get
            {
                int s = _LocalEllips;
                return s;
            }
            set
            {
                _LocalEllips = value;
            }
        }
        //投影模型
        public int ProjModel
        {
            get
            {
                int e = _ProjModel;
                return e;
            }
            set
            {
                _ProjModel = value;
                // Setting ProjModel recomputes PPs.Add from PPs.Lo, converting radians to degrees,
                // so PPs.Lo must already hold the intended value. Model 0 divides the degrees by 3
                // and truncates. Model 1 truncates the degrees plus 3, then integer-divides by 6.
                // For Lo = 117.5 degrees, model 0 gives 39 and model 1 gives 120 / 6 = 20. Other
                // model numbers leave Add unchanged.
                switch (_ProjModel)
                {
                    case 0:
                        PPs.Add = (int)((PPs.Lo * 180.0 / Math.PI) / 3.0);
                        break;
                    case 1:
                        PPs.Add = (int)((PPs.Lo * 180.0 / Math.PI) + 3) / 6;
                        break;
                }
            }
        }
        public int ConvertModel
        {
            get
            {
                int e = _ConvertModel;
                return e;
            }
            set
            {
                _ConvertModel = value;
            }
        }

        public int PaneModel
        {
            get
            {
                int e3 = _PaneModel;
                return e3;
            }
            set
            {
                _PaneModel = value;
            }
        }

        public string XYGridFile
        {
            get
            {
                string n3 = _XYGridFile;
                return n3;
            }
            set
            {
                _XYGridFile = value;
            }
        }

        public int HeightModel
        {
            get
            {
                int s2 = _HeightModel;
                return s2;
            }
            set
            {
                _HeightModel = value;
            }
        }

        public int HFixModel
        {
            get
            {
                int s2 = _HFixModel;
                return s2;
            }
            set
            {
                _HFixModel = value;
            }
        }

        public string HGridFile
        {
            get
            {
                string n5 = _HGridFile;
                return n5;
            }
            set
            {
                _HGridFile = value;
            }
        }

        /// <summary>
        /// Looks up the projection name by using ProjModel as an index into
        /// Coord.ProjectionEnumString, so ProjModel must be a valid index there. It then appends
        /// the text from PPs.GetString().
        /// </summary>
        public string GetProjectionInfo()
        {
            string strInfom = "";
            strInfom += Coord.ProjectionEnumString[ProjModel] + "\r\n";
            strInfom += PPs.GetString();
            return strInfom;
        }


        /// <summary>
        /// Writes (bStore true) or reads (bStore false) the whole definition, one value per line,
        /// starting with the version number. Sections follow in descending version order, newest
        /// fields first, and each appears only when the version is at least that section's number.
        /// Store and load must keep exactly the same order, since the reader has no field names to
        /// resync on. A version 5 stream holds: version, the second-grid pair, processing mode, the
        /// two formulas, the two grid files, then the core model block.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader sr, bool bStore)
        {
            if (bStore)
            {
                sw.WriteLine(nVersion.ToString());

                if (nVersion >= 10)
                {
                    sw.WriteLine(IsEnableBGrid.ToString());
                    sw.WriteLine(BGridFile.ToString());
                    sw.WriteLine(IsEnableLGrid.ToString());
                    sw.WriteLine(LGridFile.ToString());
                }
                if (nVersion >= 9)
                {
                    PolyFit.DataTextOut(sw, sr, bStore);
                    PolyRegression.DataTextOut(sw, sr, bStore);
                }

                if (nVersion >= 7)
                {
                    // Writes the enum member name, which the load branch matches as a literal
                    // string. This value lives in static state on EllipsoidExpand, not in this
                    // object.
                    sw.WriteLine(EllipsoidExpand.expandmethod.ToString());
                }

                if (nVersion >= 6)
                {
                    sw.WriteLine(IsEncrypted.ToString());

                    // The password is formatted with six decimals, padded with four spaces on each
                    // side and encrypted with the fixed key 3.1415926. Every later encrypted field
                    // uses the password as its key, so the password must come first.
                    sw.WriteLine(rand.Encrypt("    " + EncryptionPWD.ToString("f6") + "    ", 3.1415926));


                    // Saving also publishes these flags to static fields of Coord. The global
                    // settings therefore follow whichever definition was most recently saved or
                    // loaded.
                    Coord.IsEncrypted = IsEncrypted;
                    if (nVersion >= 8)
                    {
                        sw.WriteLine(rand.Encrypt("    " + this.expirDateYear.ToString("d6") + "    ", EncryptionPWD));
                        sw.WriteLine(rand.Encrypt("    " + this.expirDateMonth.ToString("d5") + "    ", EncryptionPWD));
                        sw.WriteLine(rand.Encrypt("    " + this.expirDateDay.ToString("d4") + "    ", EncryptionPWD));
                        sw.WriteLine(rand.Encrypt("    " + this.UserType.ToString("d3") + "    ", EncryptionPWD));
                        // IsLimitDevice is written as bool.ToString() text, which the load branch
                        // reads back with Boolean.Parse.
                        sw.WriteLine(rand.Encrypt(this.IsLimitDevice.ToString(), EncryptionPWD));
                        sw.WriteLine(rand.Encrypt(this.LimitedDeviceID, EncryptionPWD));
                    }
                }

                if (nVersion >= 5)
                {
                    sw.WriteLine(IsEnable2ndXYGrid.ToString());
                    sw.WriteLine(XYGridFile2.ToString());
                }

                if (nVersion >= 4)
                {
                    sw.WriteLine(processingmode.ToString());
                    Coord.processingmode = this.processingmode;
                }
                if (nVersion >= 3)
                {
                    sw.WriteLine(helmertformula.ToString());
                    sw.WriteLine(e2formula.ToString());
                    Coord.e2formula = e2formula;
                    Coord.helmertformula = helmertformula;

                }
                if (nVersion >= 2)
                {
                    sw.WriteLine(_XYGridFile);
                    sw.WriteLine(_HGridFile);
                }
                if (nVersion >= 1)
                {
                    sw.WriteLine(_SouceEllips.ToString());
                    sw.WriteLine(_LocalEllips.ToString());
                    sw.WriteLine(_ProjModel.ToString());
                    sw.WriteLine(_ConvertModel.ToString());
                    sw.WriteLine(_PaneModel.ToString());
                    sw.WriteLine(_HeightModel.ToString());
                    sw.WriteLine(_HFixModel.ToString());
                    // Each parameter object writes its own block using the same version, in a
                    // fixed order that the load branch repeats.
                    PPs.DataTextOut(sw, sr, nVersion, bStore);
                    SPs.DataTextOut(sw, sr, nVersion, bStore);
                    FPs.DataTextOut(sw, sr, nVersion, bStore);
                    TFPs.DataTextOut(sw, sr, nVersion, bStore);
                    FFPs.DataTextOut(sw, sr, nVersion, bStore);
                    HPs.DataTextOut(sw, sr, nVersion, bStore);
                    THPs.DataTextOut(sw, sr, nVersion, bStore);
                    FHPs.DataTextOut(sw, sr, nVersion, bStore);
                }
            }
            else
            {
                // The version read here only steers the parsing below. Sub-objects receive it in
                // place of nVersion.
                string szLine = sr.ReadLine();
                int oldNVersion = System.Convert.ToInt32(szLine);


                if (oldNVersion >= 10)
                {
                    this.IsEnableBGrid = System.Int32.Parse(sr.ReadLine());
                    this.BGridFile = sr.ReadLine();
                    this.IsEnableLGrid = System.Int32.Parse(sr.ReadLine());
                    this.LGridFile = sr.ReadLine();
                }
                
                if (oldNVersion >= 9)
                {
                    PolyFit.DataTextOut(sw, sr, bStore);
                    PolyRegression.DataTextOut(sw, sr, bStore);
                }


                if (oldNVersion >= 7)
                {
                    // A name that matches no case, or a null line at end of stream, leaves
                    // EllipsoidExpand.expandmethod at its current value.
                    string expandMethod = sr.ReadLine();
                    switch (expandMethod)
                    {
                        case "expand":
                            EllipsoidExpand.expandmethod = ExpandMethod.expand;
                            break;
                        case "translation":
                            EllipsoidExpand.expandmethod = ExpandMethod.translation;
                            break;
                        case "morph":
                            EllipsoidExpand.expandmethod = ExpandMethod.morph;
                            break;
                        case "unknow":
                            EllipsoidExpand.expandmethod = ExpandMethod.unknow;
                            break;
                    }
                }

                if (oldNVersion >= 6)
                {
                    this.IsEncrypted = System.Int32.Parse(sr.ReadLine());
                    // A password line that fails to decrypt or parse is swallowed, leaving
                    // EncryptionPWD at its previous value. The expiry fields below are then
                    // decrypted with that previous value.
                    try
                    {
                        this.EncryptionPWD = System.Double.Parse(rand.Decrypt(sr.ReadLine(), 3.1415926));
                    }
                    catch
                    {
                    }
                    Coord.IsEncrypted = IsEncrypted;
                    if (oldNVersion >= 8)
                    {
                        // These parses are not guarded. A line that decrypts to non-numeric text
                        // throws out of DataTextOut, and Parse reports that as a false result.
                        this.expirDateYear = Int32.Parse(rand.Decrypt(sr.ReadLine(), EncryptionPWD));
                        this.expirDateMonth = Int32.Parse(rand.Decrypt(sr.ReadLine(), EncryptionPWD));
                        this.expirDateDay = Int32.Parse(rand.Decrypt(sr.ReadLine(), EncryptionPWD));
                        this.UserType = Int32.Parse(rand.Decrypt(sr.ReadLine(), EncryptionPWD));
                        this.IsLimitDevice = System.Boolean.Parse(rand.Decrypt(sr.ReadLine(), EncryptionPWD));
                        this.LimitedDeviceID = rand.Decrypt(sr.ReadLine(), EncryptionPWD);
                    }

                }
                else
                {
                    // Streams older than version 6 carry no encryption data, so encryption is
                    // reset to off both here and in Coord.
                    this.IsEncrypted = 0;
                    this.EncryptionPWD = 0.0;
                    Coord.IsEncrypted = 0;
                    if (oldNVersion >= 8)
                    {
                        this.expirDateYear = 3000;
                        this.expirDateMonth = 12;
                        this.expirDateDay = 1;
                        this.UserType = 1;
                    }

                }




                if (oldNVersion >= 5)
                {
                    this.IsEnable2ndXYGrid = System.Int32.Parse(sr.ReadLine());
                    this.XYGridFile2 = sr.ReadLine();
                }

                if (oldNVersion >= 4)
                {
                    this.processingmode = System.Int32.Parse(sr.ReadLine());
                    Coord.processingmode = this.processingmode;
                }
                if (oldNVersion >= 3)
                {
                    this.helmertformula = System.Int32.Parse(sr.ReadLine());
                    this.e2formula = System.Int32.Parse(sr.ReadLine());
                    Coord.helmertformula = helmertformula;
                    Coord.e2formula = e2formula;
                }
                if (oldNVersion >= 2)
                {
                    _XYGridFile = sr.ReadLine();
                    _HGridFile = sr.ReadLine();
                }
                if (oldNVersion >= 1)
                {

                    szLine = sr.ReadLine();
                    _SouceEllips = Convert.ToInt32(szLine);
                    szLine = sr.ReadLine();
                    _LocalEllips = Convert.ToInt32(szLine);
                    szLine = sr.ReadLine();
                    // Assigned through the backing field, so the ProjModel setter does not run and
                    // PPs.Add is not recomputed from PPs.Lo here.
                    _ProjModel = Convert.ToInt32(szLine);
                    szLine = sr.ReadLine();
                    _ConvertModel = Convert.ToInt32(szLine);
                    szLine = sr.ReadLine();
                    _PaneModel = Convert.ToInt32(szLine);
                    szLine = sr.ReadLine();
                    _HeightModel = Convert.ToInt32(szLine);
                    szLine = sr.ReadLine();
                    _HFixModel = Convert.ToInt32(szLine);



                    // Sub-objects receive the file's version, not nVersion, so each parses the
                    // layout its block was written with.
                    PPs.DataTextOut(sw, sr, oldNVersion, bStore);
                    SPs.DataTextOut(sw, sr, oldNVersion, bStore);
                    FPs.DataTextOut(sw, sr, oldNVersion, bStore);
                    TFPs.DataTextOut(sw, sr, oldNVersion, bStore);
                    FFPs.DataTextOut(sw, sr, oldNVersion, bStore);
                    HPs.DataTextOut(sw, sr, oldNVersion, bStore);
                    THPs.DataTextOut(sw, sr, oldNVersion, bStore);
                    FHPs.DataTextOut(sw, sr, oldNVersion, bStore);

                }

                // After loading, the password is copied into these six parameter objects only.
                // TFPs, FFPs, THPs and FHPs are not given it.
                PPs.EncryptionPWD = EncryptionPWD;
                SPs.EncryptionPWD = EncryptionPWD;
                FPs.EncryptionPWD = EncryptionPWD;
                HPs.EncryptionPWD = EncryptionPWD;
                PolyFit.EncryptionPWD = EncryptionPWD;
                PolyRegression.EncryptionPWD = EncryptionPWD;

            }
        }

        /// <summary>
        /// Loads a definition from text by writing it to a file named Temp.dll beside the executing
        /// assembly and reading it back through DataTextOut. It returns false after showing the
        /// exception in a message box, and true otherwise. The temporary file is deleted in either
        /// case.
        /// </summary>
        public bool Parse(string strData)
        {
            string path = "";
            Match regex = Regex.Match(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("/", "\\"), @"(?<=file:\\\\\\|^)(?:[^\\]+)?(\\[^\\]+)+(?=\\[^\\]+)");

            if (!regex.Success)
            {
                // A CodeBase the pattern cannot split, such as one with no directory part, aborts
                // with a general Exception before any file is written.
                throw new Exception("Get execute path error.Can not run on this system.");
            }
            path = regex.Value + "\\";
            path += "\\" + "Temp.dll";
            // Any existing file at this path is overwritten.
            StreamWriter sw = new StreamWriter(path);
            sw.Write(strData);
            sw.Close();




            StreamReader sr = new StreamReader(path);
            try
            {
                // The already closed writer is passed only because the signature needs one. This
                // method's load branch reads only from sr.
                DataTextOut(sw, sr, false);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                return false;
            }
            finally
            {
                // Closing a StreamWriter a second time does nothing. The reader must be closed
                // before File.Delete can remove the file.
                sw.Close();
                sr.Close();
                File.Delete(path);
            }

            return true;
        }



        /// <summary>
        /// Value equality. Two nulls are equal, one null is not, and a differing nVersion returns
        /// false at once. The rest compares every scalar and grid-file name by value and uses the
        /// == of each parameter object. pXYGrid2, pBFixGrid and pLFixGrid take no part.
        /// </summary>
        public static bool operator ==(QUADATIADatumPar par1, QUADATIADatumPar par2)
        {
            if (ReferenceEquals(par1, null) || ReferenceEquals(par2, null)) return ReferenceEquals(par1, par2);
            if (par1.nVersion != par2.nVersion) return false;
            return par1.LGridFile == par2.LGridFile
                && par1.IsEnableLGrid == par2.IsEnableLGrid
                && par1.BGridFile == par2.BGridFile
                && par1.IsEnableBGrid == par2.IsEnableBGrid
                && par1.PolyRegression == par2.PolyRegression
                && par1.PolyFit == par2.PolyFit
                && par1.expirDateDay == par2.expirDateDay
                && par1.expirDateMonth == par2.expirDateMonth
                && par1.expirDateYear == par2.expirDateYear
                && par1.UserType == par2.UserType
                && par1.IsLimitDevice == par2.IsLimitDevice
                && par1.LimitedDeviceID == par2.LimitedDeviceID
                && par1.IsEncrypted == par2.IsEncrypted
                && par1.EncryptionPWD == par2.EncryptionPWD
                && par1.XYGridFile2 == par2.XYGridFile2
                && par1.IsEnable2ndXYGrid == par2.IsEnable2ndXYGrid
                && par1.processingmode == par2.processingmode
                && par1.e2formula == par2.e2formula
                && par1.helmertformula == par2.helmertformula
                && par1._ConvertModel == par2._ConvertModel
                && par1._HeightModel == par2._HeightModel
                && par1._HFixModel == par2._HFixModel
                && par1._LocalEllips == par2._LocalEllips
                && par1._PaneModel == par2._PaneModel
                && par1._ProjModel == par2._ProjModel
                && par1._SouceEllips == par2._SouceEllips
                && par1._HGridFile == par2._HGridFile
                && par1._XYGridFile == par2._XYGridFile
                && par1.FPs == par2.FPs
                && par1.FHPs == par2.FHPs
                && par1.FFPs == par2.FFPs
                && par1.HPs == par2.HPs
                && par1.PPs == par2.PPs
                && par1.SPs == par2.SPs
                && par1.TFPs == par2.TFPs
                && par1.THPs == par2.THPs
                && par1.pHFixGrid == par2.pHFixGrid
                && par1.pXYGrid == par2.pXYGrid;

        }

        /// <summary>
        /// Written out separately as the negation of every test in ==. Any field added to one
        /// operator must be added to the other in the same form, or the two will disagree.
        /// </summary>
        public static bool operator !=(QUADATIADatumPar par1, QUADATIADatumPar par2)
        {
            if (ReferenceEquals(par1, null) || ReferenceEquals(par2, null)) return !ReferenceEquals(par1, par2);
            if (par1.nVersion != par2.nVersion) return true;
            return !(par1.LGridFile == par2.LGridFile)
                || par1.IsEnableLGrid != par2.IsEnableLGrid
                || par1.BGridFile != par2.BGridFile
                || par1.IsEnableBGrid != par2.IsEnableBGrid
                || !(par1.PolyRegression == par2.PolyRegression)
                || !(par1.PolyFit == par2.PolyFit)
                || par1.expirDateDay != par2.expirDateDay
                || par1.expirDateMonth != par2.expirDateMonth
                || par1.expirDateYear != par2.expirDateYear
                || par1.UserType != par2.UserType
                || par1.IsLimitDevice != par2.IsLimitDevice
                || par1.LimitedDeviceID != par2.LimitedDeviceID
                || par1.IsEncrypted != par2.IsEncrypted
                || par1.EncryptionPWD != par2.EncryptionPWD
                || par1.XYGridFile2 != par2.XYGridFile2
                || par1.IsEnable2ndXYGrid != par2.IsEnable2ndXYGrid
                || par1.processingmode != par2.processingmode
                || par1.e2formula != par2.e2formula
                || par1.helmertformula != par2.helmertformula
                || par1._ConvertModel != par2._ConvertModel
                || par1._HeightModel != par2._HeightModel
                || par1._HFixModel != par2._HFixModel
                || par1._LocalEllips != par2._LocalEllips
                || par1._PaneModel != par2._PaneModel
                || par1._ProjModel != par2._ProjModel
                || par1._SouceEllips != par2._SouceEllips
                || par1._HGridFile != par2._HGridFile
                || par1._XYGridFile != par2._XYGridFile
                || !(par1.FPs == par2.FPs)
                || !(par1.FHPs == par2.FHPs)
                || !(par1.FFPs == par2.FFPs)
                || !(par1.HPs == par2.HPs)
                || !(par1.PPs == par2.PPs)
                || !(par1.SPs == par2.SPs)
                || !(par1.TFPs == par2.TFPs)
                || !(par1.THPs == par2.THPs)
                || !(par1.pHFixGrid == par2.pHFixGrid)
                || !(par1.pXYGrid == par2.pXYGrid);

        }
        /// <summary>
        /// Builds a fresh instance and copies each field, cloning every parameter object so the
        /// copy shares none of them with the source. nVersion is not copied and keeps the
        /// constructor value 10.
        /// </summary>
        public object Clone()
        {
            QUADATIADatumPar returnVar = new QUADATIADatumPar();
            returnVar.PolyRegression = this.PolyRegression.Clone();
            returnVar.PolyFit = this.PolyFit.Clone();
            returnVar.expirDateDay = expirDateDay;
            returnVar.expirDateMonth = this.expirDateMonth;
            returnVar.expirDateYear = this.expirDateYear;
            returnVar.UserType = this.UserType;
            returnVar.IsLimitDevice = this.IsLimitDevice;
            returnVar.LimitedDeviceID = this.LimitedDeviceID;
            returnVar.IsEncrypted = this.IsEncrypted;
            returnVar.EncryptionPWD = this.EncryptionPWD;
            returnVar.IsEnable2ndXYGrid = this.IsEnable2ndXYGrid;
            returnVar.XYGridFile2 = this.XYGridFile2;
            returnVar.IsEnableBGrid = this.IsEnableBGrid;
            returnVar.BGridFile = this.BGridFile;
            returnVar.IsEnableLGrid = this.IsEnableLGrid;
            returnVar.LGridFile = this.LGridFile;
            returnVar.processingmode = this.processingmode;
            returnVar.helmertformula = this.helmertformula;
            returnVar.e2formula = this.e2formula;
            returnVar.SouceEllips = this.SouceEllips;
            returnVar.LocalEllips = this.LocalEllips;
            // ProjModel is set while returnVar still holds its default PPs, so the setter
            // recomputes Add on that temporary object. The next line replaces it with the cloned
            // PPs, whose Add is whatever PPs.Clone carries over.
            returnVar.ProjModel = this.ProjModel;
            returnVar.PPs = this.PPs.Clone();
            returnVar.ConvertModel = this.ConvertModel;
            returnVar.SPs = this.SPs.Clone();
            returnVar.PaneModel = this.PaneModel;
            returnVar.FPs = this.FPs.Clone();
            returnVar.TFPs = this.TFPs.Clone();
            returnVar.FFPs = this.FFPs.Clone();
            returnVar.pXYGrid = this.pXYGrid.Clone();
            returnVar.pXYGrid2 = this.pXYGrid2.Clone();
            returnVar.XYGridFile = this.XYGridFile;
            returnVar.HeightModel = this.HeightModel;
            returnVar.pBFixGrid = this.pBFixGrid.Clone();
            returnVar.pLFixGrid = this.pLFixGrid.Clone();
            returnVar.pHFixGrid = this.pHFixGrid.Clone();
            returnVar.HGridFile = this.HGridFile;
            returnVar.HPs = this.HPs.Clone();
            returnVar.THPs = this.THPs.Clone();
            returnVar.FHPs = this.FHPs.Clone();
            returnVar.HFixModel = this.HFixModel;
            return returnVar;
        }
    }

}
