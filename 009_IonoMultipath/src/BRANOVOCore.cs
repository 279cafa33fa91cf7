using System.Collections.Generic;
using GPSData;
using Position;
using TRMCORE;
using SMath;
using MathLibrary;

namespace IonoMultipath
{
    public unsafe class BRANOVOCore
    {
        #region NetQC小改动，通过委托在前台动态绘图

        /// <summary>
        /// Being static, this list is shared by every caller in the process, and drawing data from
        /// successive runs builds up here until someone clears it. List&lt;T&gt; does not guard
        /// against concurrent writers, so runs on parallel threads would need outside locking.
        /// </summary>
        public static List<DrawData> listDrawData = new List<DrawData>();
        /// <summary>
        /// Static bool, false until a caller sets it, and shared by every caller in the process.
        /// </summary>
        public static bool isSaveDrawData;

        /// <summary>
        /// Static event: each handler added here stays referenced, and its target stays alive, for
        /// the life of the process unless it is removed again.
        /// </summary>
        public static event DelegateClassHandle BranovoProcess;

        #endregion

        #region SFile返回SData

        unsafe public static int ExternalTriQCMultiFormat(string inpFile, out SFileData sData, int[] sysMark, double dt,
                                                        bool autoDetectFrequencyNum, int gpsFrequencyNum,
                                                        int cmpFrequencyNum, int gloFrequencyNum)
        {
            return 0;
        }
        unsafe public static int ExternalQC(string inputOFile,
                                            string[] inputNFile,
                                            out SFileData sData,
                                            int[] sysMark,
                                            double dt)
        {
            return 0;
        }

        public static int ExternalTriQC(string inputOFile, string[] inputNFile, out SFileData sData,
                                              int[] sysMark, double dt,
                                              bool autoDetectFrequencyNum, int gpsFrequencyNum,
                                              int cmpFrequencyNum, int gloFrequencyNum)
        {
            return 0;
        }


        unsafe public static int InnerQC(List<EpochObserv> obsData,                                  //原始观测数据
                                        List<NavData> gpsNavData,                                       //GPS星历数据
                                        List<GLONav> gloNavData,                                        //glonass星历数据
                                        List<CMPNav> cmpNav,
                                        SpatialPosition staCoor,                                           //测站坐标

                                        out SFileData sData,                                              //系统生成的S文件数据
                                        int[] sysMark,                                                  //标记系统
                                        int frequencyNum)
        {
            return 0;
        }



        public static int InnerTriQC(List<EpochObserv> obsData,                                  //原始观测数据
                                        List<NavData> gpsNavData,                                       //GPS星历数据
                                        List<GLONav> gloNavData,                                        //glonass星历数据
                                        List<CMPNav> cmpNav,                                        //北斗星历
                                        SpatialPosition staCoor,                                           //测站坐标

                                        out SFileData sData,                                              //系统生成的S文件数据
                                        int[] sysMark,                                                  //标记系统
                                        int gpsFrequencyNum, int cmpFrequencyNum, int gloFrequencyNum)
        {
            return 0;
        }


        /// <summary>
        /// sData is a ref parameter here rather than out as in InnerTriQC, so the caller must
        /// assign it before the call, and the method can read what it already holds.
        /// </summary>
        public static int InnerTriQC2(List<EpochObserv> obsData,                                  //原始观测数据
                                        List<NavData> gpsNavData,                                       //GPS星历数据
                                        List<GLONav> gloNavData,                                        //glonass星历数据
                                        List<CMPNav> cmpNav,                                        //北斗星历
                                        SpatialPosition staCoor,                                           //测站坐标

                                        ref SFileData sData,                                              //系统生成的S文件数据
                                        int[] sysMark,                                                  //标记系统
                                        int gpsFrequencyNum, int cmpFrequencyNum, int gloFrequencyNum)
        {
            return 0;
        }
        #endregion


        #region 完成S文件写入操作
        public static int WriteSFile(string sPath, SFileData sData)
        {
            return 0;
        }

        public static int WriteHtmlReport(string sPath, SFileData sData)
        {
            return 0;
        }


        public static int WriteSFile(string sPath, List<SFileData> listSData)
        {
            return 0;
        }

        public static int WriteTriSFile(string sPath, List<SFileData> listSData)
        {
            return 0;
        }

        public static int WriteMultiSFile(string folderPath, List<SFileData> listSData)
        {
            return 0;
        }

        public static int WriteHtmlReport(string sPath, List<SFileData> listSData)
        {
            return 0;
        }


        public static int WriteTriHtmlReport(string sPath, List<SFileData> listSData)
        {
            return 0;
        }
        #endregion

        #region 对外类接口

        unsafe public static int SetParam(double degElev,
                                          double maxMp1Rms,
                                          double maxMp2Rms,
                                          double dataIntegrity,
                                          int oSlip)
        {
            return 0;
        }


        unsafe public static int SetParam2(double degElev,
                                          double maxMp1Rms,
                                          double maxMp2Rms,
                                          double maxMp3Rms,
                                          double dataIntegrity,
                                          int oSlip)
        {
            return 0;
        }




        /// <summary>
        /// 设置采样率，并返回用于QC的observ数据
        /// </summary>
        /// <param name="obsData">原始观测数据</param>
        /// <param name="dt">采样率(单位：s)</param>
        /// <param name="UsedObsData">用于QC的观测数据</param>
        unsafe public static int SetDt(List<EpochObserv> obsData,
                                       double dt,                                      //采样间隔
                                       out List<EpochObserv> UsedObsData)    //质检使用的观测值
        {
            return 0;
        }

        public static int IdentifyObsType(string inpFile, out ObsFileType obsType)
        {
            return 0;
        }
        #endregion

    }
}
