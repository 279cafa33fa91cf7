/*
 * Holds every setting of a datum transformation: ellipsoids, projection, plane and height
 * conversion models, grid files, nested parameter sets and the access fields. It moves them to and
 * from a line-per-value text format that carries a version number. DataTextOut both writes and
 * reads with the same branching: the version line comes first, then blocks gated by version in
 * descending order, so the version-1 fields are always last. Saving and loading also copy several
 * options into static fields of Coord, which changes Coord's global settings. Parse feeds a string
 * through DataTextOut by way of a temporary file, while the equality operators and Clone work
 * field by field.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using System.Text.RegularExpressions;


namespace QUADATIA.CoordLib
{
	//基准变换参数类
    public class QUADATIADatumPar
    {
        //基准配置文件版本
        public int nVersion = 12;

        //椭球系数选项
        public int helmertformula = 0;
        /// <summary>
        /// Together with helmertformula and processingmode, these options are copied into Coord's
        /// static fields whenever a datum is saved or loaded.
        /// </summary>
        public int e2formula = 0;
        //椭球变换计算方式
        public int processingmode = 0;
        //坐标系是否加密
        public int IsEncrypted = 0;
        /// <summary>
        /// Serves as the key for the access fields written after it. It is itself stored encrypted
        /// under a fixed constant key, and after loading it is pushed into several nested parameter
        /// objects.
        /// </summary>
        public double EncryptionPWD = 0f;
        //坐标系输入时间时间
        public int UserType = 1;
        /// <summary>
        /// The expiry date defaults to year 3000, month 12, day 1. These three, UserType and the
        /// two device fields are saved or read only for format version 8 and later.
        /// </summary>
        public int expirDateYear = 3000;
        public int expirDateMonth = 12;
        public int expirDateDay = 1;
        public bool IsLimitDevice = false;
        public string LimitedDeviceID = "";
      
        
        //是否使用格网文件修改
        public int IsEnable2ndXYGrid = 0;
        public string XYGridFile2 = string.Empty;
        public ZHDBINHead pXYGrid2 = new ZHDBINHead();
        
        public string BGridFile = string.Empty;
        public int IsEnableBGrid = 0;
        public string LGridFile = string.Empty;
        public int IsEnableLGrid = 0;
        /// <summary>
        /// Written by its enum name and read back by matching that text. Loading also copies it
        /// into Coord.expandmethod.
        /// </summary>
        public ExpandMethod expandmethod = ExpandMethod.unknow;
        /// <summary>
        /// The private model selectors are integers stored one per line in the version-1 block.
        /// sourceEllips starts at 2 and the rest at 0.
        /// </summary>
        private int sourceEllips = 2;
        private int localEllips = 0;
        private int projModel = 0;//投影方式
        public QUADATIAProjPars PPs;//投影参数
        private int convertModel = 0;//两套坐标转换方式
        public QUADATIASevenPar SPs;
        private int paneModel = 0;//平面残差计算模型
        public QUADATIAFourPar FPs;
        public ParaPolyFit PolyFit;
        public ParaPolyRegression PolyRegression;
        public ZHDTGOFourPar TFPs;
        public QUADATIAFreeFourPar FFPs;
        public ZHDBINHead pXYGrid = new ZHDBINHead();
        private string xyGridFile = string.Empty;
        
        private int heightModel = 0;//高程计算模型
        private int hFixModel = 0;//高程异常残差计算模型
        public ZHDBINHead pHFixGrid = new ZHDBINHead();
        public ZHDBINHead pBFixGrid = new ZHDBINHead();
        public ZHDBINHead pLFixGrid = new ZHDBINHead();
        private string hGridFile = string.Empty;
        public ZHDHFixPar HPs;
        public ZHDTGOHFixPar THPs;
        public QUADATIAFreeHFixPar FHPs;

        /// <summary>
        /// Builds a default datum. Every nested parameter object and grid header is freshly
        /// allocated, so no two instances share them, and nVersion is 12, so a save writes the full
        /// current format.
        /// </summary>
        public QUADATIADatumPar()
        {
            IsEncrypted = 0;
            EncryptionPWD = 0;
            expandmethod = ExpandMethod.unknow;
            expirDateYear = 3000;
            expirDateMonth = 12;
            expirDateDay = 1;
            UserType = 1;
            IsLimitDevice = false;
            LimitedDeviceID = "";
                     
            pXYGrid2 = new ZHDBINHead();
            XYGridFile2 = "";
            IsEnable2ndXYGrid = 0;
            BGridFile = "";
            IsEnableBGrid = 0;
            LGridFile = "";
            IsEnableLGrid = 0;

            helmertformula = 0;
            e2formula = 0;
            processingmode = 0;

            hGridFile = "";

            sourceEllips = 2;
            localEllips = 0;
            projModel = 0;
            PPs = new QUADATIAProjPars(true);
            convertModel = 0;
            SPs = new QUADATIASevenPar();
            paneModel = 0;
            FPs = new QUADATIAFourPar();
            // FPs is the only nested object given a non-default value here: its K starts at 1.
            FPs.K = 1;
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
            hGridFile = string.Empty;
            xyGridFile = string.Empty;
            BGridFile = string.Empty;
            LGridFile = string.Empty;
            
            heightModel = 0;
            HPs = new ZHDHFixPar();
            THPs = new ZHDTGOHFixPar();
            FHPs = new QUADATIAFreeHFixPar();
            hFixModel = 0;


            nVersion = 12;
            helmertformula = 0;
            e2formula = 0;
            processingmode = 0;
           IsEncrypted = 0;
            EncryptionPWD = 0;
            UserType = 1;
            expirDateYear = 3000;
            expirDateMonth = 12;
            expirDateDay = 1;
            IsLimitDevice = false;
            LimitedDeviceID = "";
            IsEnable2ndXYGrid = 0;
            expandmethod = ExpandMethod.unknow;
        }

        public int SouceEllips { get { return sourceEllips; } set { sourceEllips = value; } }
        //大地坐标
        public int LocalEllips { get { return localEllips; } set { localEllips = value; } }
        //投影坐标
        public int ProjModel
        {
            get { return projModel; }
            // Setting the model also recomputes PPs.Add from PPs.Lo, treated as radians. Model 0
            // takes the whole part of degrees/3; model 1 takes the whole part of degrees+3, then
            // integer-divides by 6. For Lo = 117 degrees, model 0 gives 39 and model 1 gives 120/6
            // = 20. Other model values leave Add unchanged, and PPs must exist before this setter
            // runs.
            set
            {
                projModel = value;
                switch (projModel)
                {
                    case 0:
                        PPs.Add = (int)(PPs.Lo * 180.0 / Math.PI / 3);
                        break;
                    case 1:
                        PPs.Add = (int)(PPs.Lo * 180.0 / Math.PI + 3) / 6;
                        break;
                }
            }
        }
        public int ConvertModel { get { return convertModel; } set { convertModel = value; } }
        public int PaneModel { get { return paneModel; } set { paneModel = value; } }
        public string XYGridFile { get { return xyGridFile; } set { xyGridFile = value; } }
        public int HeightModel { get { return heightModel; } set { heightModel = value; } }
        public int HFixModel { get { return hFixModel; } set { hFixModel = value; } }
        public string HGridFile { get { return hGridFile; } set { hGridFile = value; } }

        //得到投影字符串
        public string GetProjectionInfo()
        {
            // Joins the projection name, looked up in Coord.ProjectionEnumString by ProjModel,
            // with PPs' own string, separated by a space.
            string geo = "";
            geo = Coord.ProjectionEnumString[ProjModel] + " ";
            geo += PPs.GetString();
            return geo;
        }

        //新版基准配置文件格式
        public int DataTextOut(StreamWriter sw, StreamReader sr, bool bStore)
        {
            int rt = 0;

            if (bStore)
            {
                sw.WriteLine(nVersion.ToString());
                // The newest block goes first, so a version-12 file starts with the version-10
                // grid flags and ends with the version-1 models and nested objects.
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
                    sw.WriteLine(expandmethod.ToString());
                }
                if (nVersion >= 6)
                {
                    sw.WriteLine(IsEncrypted.ToString());
                    // The password cannot be encrypted with itself, so it is wrapped in marker
                    // text and encrypted with a fixed key. It is formatted to six decimals, so
                    // finer digits are lost on the round trip.
                    sw.WriteLine(rand.Encrypt("!@#" + EncryptionPWD.ToString("00.000000") + "!@#", 3.1415926));
                    // Saving also sets the static Coord.IsEncrypted, so writing a file changes
                    // global state.
                    Coord.IsEncrypted = IsEncrypted;
                    if (nVersion >= 8)
                    {
                        // The version-8 fields are encrypted with EncryptionPWD, which is why the
                        // reader must recover the password first.
                        sw.WriteLine(rand.Encrypt("!@#" + expirDateYear.ToString("0000") + "!@#", EncryptionPWD));
                        sw.WriteLine(rand.Encrypt("!@#" + expirDateMonth.ToString("00") + "!@#", EncryptionPWD));
                        sw.WriteLine(rand.Encrypt("!@#" + expirDateDay.ToString("00") + "!@#", EncryptionPWD));
                        sw.WriteLine(rand.Encrypt("!@#" + UserType.ToString("00") + "!@#", EncryptionPWD));
                        sw.WriteLine(rand.Encrypt(IsLimitDevice.ToString(), EncryptionPWD));
                        sw.WriteLine(rand.Encrypt(LimitedDeviceID, EncryptionPWD));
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
                    Coord.processingmode = processingmode;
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
                    sw.WriteLine(xyGridFile);
                    sw.WriteLine(hGridFile);
                }
                if (nVersion >= 1)
                {
                    sw.WriteLine(sourceEllips.ToString());
                    sw.WriteLine(localEllips.ToString());
                    sw.WriteLine(projModel.ToString());
                    sw.WriteLine(convertModel.ToString());
                    sw.WriteLine(paneModel.ToString());
                    sw.WriteLine(heightModel.ToString());
                    sw.WriteLine(hFixModel.ToString());
                    // Each nested object reads or writes its own lines and also receives the
                    // format version.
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
                string strData = sr.ReadLine();

                // A non-numeric first line throws. A null line converts to 0, which reads no
                // blocks and only resets the encryption fields.
                int File_Version = Convert.ToInt32(strData);
                // A file from a newer format is refused before any field is changed.
                if (File_Version > this.nVersion)
                    return -1;
                if (File_Version >= 10)
                {
                    this.IsEnableBGrid = int.Parse(sr.ReadLine());
                    this.BGridFile = sr.ReadLine();
                    this.IsEnableLGrid = int.Parse(sr.ReadLine());
                    this.LGridFile = sr.ReadLine();
                }
                if (File_Version >= 9)
                {
                    this.PolyFit.DataTextOut(sw, sr, bStore);
                    this.PolyRegression.DataTextOut(sw, sr, bStore);
                }
                if (File_Version >= 7)
                {
                    string strPanM = sr.ReadLine();
                    // Text that matches none of the four cases leaves both the instance and the
                    // Coord values as they were, as do files older than version 7.
                    switch (strPanM)
                    {
                        case "expand":
                            expandmethod = ExpandMethod.expand;
                            Coord.expandmethod = ExpandMethod.expand;
                            break;
                        case "translation":
                            expandmethod = ExpandMethod.translation;
                            Coord.expandmethod = ExpandMethod.translation;
                            break;
                        case "morph":
                            expandmethod = ExpandMethod.morph;
                            Coord.expandmethod = ExpandMethod.morph;
                            break;
                        case "unknow":
                            expandmethod = ExpandMethod.unknow;
                            Coord.expandmethod = ExpandMethod.unknow;
                            break;
                    }           
                }
                if (File_Version >= 6)
                {
                    IsEncrypted = int.Parse(sr.ReadLine());
                    try
                    {
                        // The line is consumed before decryption, so a failure here keeps the
                        // previous EncryptionPWD without shifting the reads that follow.
                        EncryptionPWD = double.Parse(rand.Decrypt(sr.ReadLine(), 3.1415926).Replace("!@#", ""));
                    }
                    catch
                    { }
                    Coord.IsEncrypted = IsEncrypted;
                    if (File_Version >= 8)
                    {      
                        expirDateYear = int.Parse(rand.Decrypt(sr.ReadLine(), EncryptionPWD).Replace("!@#", ""));
                        expirDateMonth = int.Parse(rand.Decrypt(sr.ReadLine(), EncryptionPWD).Replace("!@#", ""));
                        expirDateDay = int.Parse(rand.Decrypt(sr.ReadLine(), EncryptionPWD).Replace("!@#", ""));
                        UserType = int.Parse(rand.Decrypt(sr.ReadLine(), EncryptionPWD).Replace("!@#", ""));
                        // IsLimitDevice is stored without marker text and read back with
                        // bool.Parse, which accepts the True or False text that bool.ToString
                        // writes.
                        IsLimitDevice = bool.Parse(rand.Decrypt(sr.ReadLine(), EncryptionPWD));
                        LimitedDeviceID = rand.Decrypt(sr.ReadLine(), EncryptionPWD);
                    }
                }
                else
                {
                    // Files before version 6 carry no encryption data, so the instance and Coord
                    // are reset to unencrypted.
                    IsEncrypted = 0;
                    EncryptionPWD = 0;
                    Coord.IsEncrypted = 0;
                    if (File_Version >= 8)
                    {
                        expirDateYear = 3000;
                        expirDateMonth = 12;
                        expirDateDay = 1;
                        UserType = 1;
                    }
                }

                if (File_Version >= 5)
                {        
                    IsEnable2ndXYGrid = int.Parse(sr.ReadLine());
                    XYGridFile2 = sr.ReadLine();
                }
                if (File_Version >= 4)
                {
                    processingmode = int.Parse(sr.ReadLine());
                    Coord.processingmode = processingmode;
                }
                if (File_Version >= 3)
                {
                    helmertformula = int.Parse(sr.ReadLine());
                    e2formula = int.Parse(sr.ReadLine());
                    Coord.helmertformula = helmertformula;
                    Coord.e2formula = e2formula;
                }
                if (File_Version >= 2)
                {
                    xyGridFile = sr.ReadLine();
                    hGridFile = sr.ReadLine();
                 }
                if (File_Version >= 1)
                {  
                    // The selectors are assigned to the fields directly, bypassing the ProjModel
                    // setter, so PPs.Add is not recomputed on load.
                    strData = sr.ReadLine();
                    sourceEllips = Convert.ToInt32(strData);
                    strData = sr.ReadLine();
                    localEllips = Convert.ToInt32(strData);
                    strData = sr.ReadLine();
                    projModel = Convert.ToInt32(strData);
         
                    strData = sr.ReadLine();
                    convertModel = Convert.ToInt32(strData);
                    strData = sr.ReadLine();
                    paneModel = Convert.ToInt32(strData);
                    strData = sr.ReadLine();
                    heightModel = Convert.ToInt32(strData);
                    strData = sr.ReadLine();
                    hFixModel = Convert.ToInt32(strData);        
                    PPs.DataTextOut(sw, sr, File_Version, bStore);
                    SPs.DataTextOut(sw, sr, File_Version, bStore);
                    FPs.DataTextOut(sw, sr, File_Version, bStore);
                    TFPs.DataTextOut(sw, sr, File_Version, bStore);
                    FFPs.DataTextOut(sw, sr, File_Version, bStore);
                    HPs.DataTextOut(sw, sr, File_Version, bStore);
                    THPs.DataTextOut(sw, sr, File_Version, bStore);
                    FHPs.DataTextOut(sw, sr, File_Version, bStore);
                }
                //set new date init version 12
                PPs.EncryptionPWD = EncryptionPWD;
                SPs.EncryptionPWD = EncryptionPWD;
                FPs.EncryptionPWD = EncryptionPWD;
                HPs.EncryptionPWD = EncryptionPWD;
                PolyFit.EncryptionPWD = EncryptionPWD;
                PolyRegression.EncryptionPWD = EncryptionPWD;
            }
            return 0;
        }

        /// <summary>
        /// Writes the text to autoDele.dat in the folder of the running assembly, found by a greedy
        /// regex that keeps everything up to the last backslash, then reads it back through
        /// DataTextOut. Returns false for a newer-format file or for any exception, which is also
        /// shown in a message box. The file is deleted in every case. Every call uses the same file
        /// name, and the folder must be writable.
        /// </summary>
        public bool Parse(string strData)
        {
            string tmpPath = "";
            Match mc = Regex.Match(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath.Replace('/', '\\'), @"^.+\\");
            if (!mc.Success)
                throw new Exception("Cannot Find Temp Path");
            tmpPath = mc.Value;
            tmpPath += "autoDele.dat";
       	    
            StreamWriter sw = new StreamWriter(tmpPath);
            sw.Write(strData);
        	// Closing the writer before the reader opens makes sure the text is on disk.
        	sw.Close();
            StreamReader sr = new StreamReader(tmpPath);
            try
            {
            	if (DataTextOut(sw, sr, false) != 0)
            	    return false;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
               	return false;
            }
            finally
            {
            	sw.Close();
            	sr.Close();
            	System.IO.File.Delete(tmpPath);
            }
            return true;
        }

        /// <summary>
        /// Two references to the same object, or two nulls, are equal; a single null is not.
        /// Otherwise every listed field must match. Nested parameter objects are compared through
        /// their own != operators, and EncryptionPWD is compared as an exact double.
        /// </summary>
        public static bool operator ==(QUADATIADatumPar par1, QUADATIADatumPar par2)
        {
            if (ReferenceEquals(par1, par2)) return true;
            if (ReferenceEquals(par1, null) || ReferenceEquals(par2, null)) return false;
            if(par1.nVersion!=par2.nVersion)return false;
            if (par1.expandmethod != par2.expandmethod) return false;
            if (par1.LGridFile != par2.LGridFile) return false;
            if (par1.IsEnableLGrid != par2.IsEnableLGrid) return false;
            if (par1.BGridFile != par2.BGridFile) return false;
            if (par1.IsEnableBGrid != par2.IsEnableBGrid) return false;   
            if (par1.PolyRegression != par2.PolyRegression) return false;
            if (par1.PolyFit != par2.PolyFit) return false;
            if (par1.expirDateDay != par2.expirDateDay) return false;
            if (par1.expirDateMonth != par2.expirDateMonth) return false;
            if (par1.expirDateYear != par2.expirDateYear) return false;
            if (par1.UserType != par2.UserType) return false;
            if (par1.IsLimitDevice != par2.IsLimitDevice) return false;
            if (par1.LimitedDeviceID != par2.LimitedDeviceID) return false;
            if (par1.IsEncrypted != par2.IsEncrypted) return false;
            if (par1.EncryptionPWD != par2.EncryptionPWD) return false;
            if (par1.XYGridFile2 != par2.XYGridFile2) return false;
            if (par1.IsEnable2ndXYGrid != par2.IsEnable2ndXYGrid) return false;
            if (par1.processingmode != par2.processingmode) return false;
            if (par1.e2formula != par2.e2formula) return false;
            if (par1.helmertformula != par2.helmertformula) return false;
            if (par1.convertModel != par2.convertModel) return false;
            if (par1.heightModel != par2.heightModel) return false;
            if (par1.hFixModel != par2.hFixModel) return false;
            if (par1.localEllips != par2.localEllips) return false;
            if (par1.paneModel != par2.paneModel) return false;
            if (par1.projModel != par2.projModel) return false;
            if (par1.sourceEllips != par2.sourceEllips) return false;
            if (par1.hGridFile != par2.hGridFile) return false;
            if (par1.xyGridFile != par2.xyGridFile) return false;
            
            if (par1.FPs != par2.FPs) return false;
            
            if (par1.FHPs != par2.FHPs) return false;
            if (par1.FFPs != par2.FFPs) return false;
            if (par1.HPs != par2.HPs) return false;
            if (par1.PPs != par2.PPs) return false;
            if (par1.SPs != par2.SPs) return false;
            if (par1.TFPs != par2.TFPs) return false;
            if (par1.THPs != par2.THPs) return false;
            if (par1.pHFixGrid != par2.pHFixGrid) return false;
            if (par1.pXYGrid != par2.pXYGrid) return false;
            return true;
        }
        /// <summary>
        /// Written as the exact negation of ==, checking the same fields in the same order. A
        /// change to one operator must be repeated in the other.
        /// </summary>
        public static bool operator !=(QUADATIADatumPar par1, QUADATIADatumPar par2)
        {
            if (ReferenceEquals(par1, par2)) return false;
            if (ReferenceEquals(par1, null) || ReferenceEquals(par2, null)) return true;
            if (par1.nVersion != par2.nVersion) return true;
            if (par1.expandmethod != par2.expandmethod) return true;
            if (par1.LGridFile != par2.LGridFile) return true;
            if (par1.IsEnableLGrid != par2.IsEnableLGrid) return true;
            if (par1.BGridFile != par2.BGridFile) return true;
            if (par1.IsEnableBGrid != par2.IsEnableBGrid) return true;
            if (par1.PolyRegression != par2.PolyRegression) return true;
            if (par1.PolyFit != par2.PolyFit) return true;
            if (par1.expirDateDay != par2.expirDateDay) return true;
            if (par1.expirDateMonth != par2.expirDateMonth) return true;
            if (par1.expirDateYear != par2.expirDateYear) return true;
            if (par1.UserType != par2.UserType) return true;
            if (par1.IsLimitDevice != par2.IsLimitDevice) return true;
            if (par1.LimitedDeviceID != par2.LimitedDeviceID) return true;
            if (par1.IsEncrypted != par2.IsEncrypted) return true;
            if (par1.EncryptionPWD != par2.EncryptionPWD) return true;
            if (par1.XYGridFile2 != par2.XYGridFile2) return true;
            if (par1.IsEnable2ndXYGrid != par2.IsEnable2ndXYGrid) return true;
            if (par1.processingmode != par2.processingmode) return true;
            if (par1.e2formula != par2.e2formula) return true;
            if (par1.helmertformula != par2.helmertformula) return true;
            if (par1.convertModel != par2.convertModel) return true;
            if (par1.heightModel != par2.heightModel) return true;
            if (par1.hFixModel != par2.hFixModel) return true;
            if (par1.localEllips != par2.localEllips) return true;
            if (par1.paneModel != par2.paneModel) return true;
            if (par1.projModel != par2.projModel) return true;
            if (par1.sourceEllips != par2.sourceEllips) return true;
            if (par1.hGridFile != par2.hGridFile) return true;
            if (par1.xyGridFile != par2.xyGridFile) return true;

            if (par1.FPs != par2.FPs) return true;

            if (par1.FHPs != par2.FHPs) return true;
            if (par1.FFPs != par2.FFPs) return true;
            if (par1.HPs != par2.HPs) return true;
            if (par1.PPs != par2.PPs) return true;
            if (par1.SPs != par2.SPs) return true;
            if (par1.TFPs != par2.TFPs) return true;
            if (par1.THPs != par2.THPs) return true;
            if (par1.pHFixGrid != par2.pHFixGrid) return true;
            if (par1.pXYGrid != par2.pXYGrid) return true;
            return false;
        }

        // 克隆
        public object Clone()
        {
            QUADATIADatumPar temPar = new QUADATIADatumPar();
            temPar.PolyRegression = this.PolyRegression.Clone();
            temPar.PolyFit = this.PolyFit.Clone();
            temPar.expandmethod = this.expandmethod;
            temPar.expirDateDay = this.expirDateDay;
            temPar.expirDateMonth = this.expirDateMonth;
            temPar.expirDateYear = this.expirDateYear;
            temPar.UserType = this.UserType;
            temPar.IsLimitDevice = this.IsLimitDevice;
            temPar.LimitedDeviceID = this.LimitedDeviceID;
            temPar.IsEncrypted = this.IsEncrypted;
            temPar.EncryptionPWD = this.EncryptionPWD;
            temPar.IsEnable2ndXYGrid = this.IsEnable2ndXYGrid;
            temPar.XYGridFile2 = this.XYGridFile2;
            temPar.IsEnableBGrid = this.IsEnableBGrid;
            temPar.BGridFile = this.BGridFile;
            temPar.IsEnableLGrid = this.IsEnableLGrid;
            temPar.LGridFile = this.LGridFile;
            temPar.processingmode = this.processingmode;
            temPar.helmertformula = this.helmertformula;
            temPar.e2formula = this.e2formula;
            temPar.SouceEllips = this.SouceEllips;
            temPar.LocalEllips = this.LocalEllips;
        
            // The setter recomputes Add on the new instance's default PPs. That PPs is then
            // replaced by the clone on the next line, so the copied Add is the one kept.
            temPar.ProjModel = this.ProjModel;
            temPar.PPs = this.PPs.Clone();
            temPar.ConvertModel = this.ConvertModel;
            temPar.SPs = this.SPs.Clone();
            temPar.PaneModel = this.PaneModel;
            temPar.FPs = this.FPs.Clone();
            temPar.TFPs = this.TFPs.Clone();
            temPar.FFPs = this.FFPs.Clone();
            temPar.pXYGrid = this.pXYGrid.Clone();
            temPar.pXYGrid2 = this.pXYGrid2.Clone();
            temPar.xyGridFile = this.xyGridFile;
          
            temPar.heightModel = this.heightModel;
            temPar.pBFixGrid = this.pBFixGrid.Clone();
            temPar.pLFixGrid = this.pLFixGrid.Clone();
            temPar.pHFixGrid = this.pHFixGrid.Clone();
            temPar.hGridFile = this.hGridFile;
            temPar.HPs = this.HPs.Clone();
            temPar.THPs = this.THPs.Clone();
            temPar.FHPs = this.FHPs.Clone();
            temPar.hFixModel = this.hFixModel;
            return temPar;
        }

    }
}
