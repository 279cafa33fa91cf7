/*
 * Runs observation quality checks on GNSS data and writes the results. InnerQC and InnerTriQC lead
 * to InnerTriQC2, which copies the limits set through SetParam or SetParam2 from the static Param
 * and loads the ephemerides into the static satellite stores. It then splits each epoch's
 * observations into those with and without an ephemeris and passes them to GnssDataCompleteness
 * and GnssIonMp to fill one SFileData. WriteSFile and WriteTriHtmlReport turn SFileData into text
 * and HTML reports. Progress and failures go out through the static BranovoProcess event, so state
 * here is process-wide and runs share it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GPSData;
using Position;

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
            sData = null;
            return 0;
        }
        unsafe public static int ExternalQC(string inputOFile,
                                            string[] inputNFile,
                                            out SFileData sData,
                                            int[] sysMark,
                                            double dt)
        {
            sData = null;
            return 0;
        }

        public static int ExternalTriQC(string inputOFile, string[] inputNFile, out SFileData sData,
                                              int[] sysMark, double dt,
                                              bool autoDetectFrequencyNum, int gpsFrequencyNum,
                                              int cmpFrequencyNum, int gloFrequencyNum)
        {
            sData = null;
            return 0;
        }


        /// <summary>
        /// Uses the one frequency count for GPS, BeiDou and GLONASS alike.
        /// </summary>
        unsafe public static int InnerQC(List<EpochObserv> obsData,                                  //原始观测数据
                                        List<NavData> gpsNavData,                                       //GPS星历数据
                                        List<GLONav> gloNavData,                                        //glonass星历数据
                                        List<CMPNav> cmpNav,
                                        SpatialPosition staCoor,                                           //测站坐标

                                        out SFileData sData,                                              //系统生成的S文件数据
                                        int[] sysMark,                                                  //标记系统
                                        int frequencyNum)
        {
            return InnerTriQC(obsData, gpsNavData, gloNavData, cmpNav, staCoor, out sData, sysMark, frequencyNum, frequencyNum, frequencyNum);
        }



        /// <summary>
        /// Gives InnerTriQC2 a fresh SFileData and returns its code, which is 0 on success.
        /// </summary>
        public static int InnerTriQC(List<EpochObserv> obsData,                                  //原始观测数据
                                        List<NavData> gpsNavData,                                       //GPS星历数据
                                        List<GLONav> gloNavData,                                        //glonass星历数据
                                        List<CMPNav> cmpNav,                                        //北斗星历
                                        SpatialPosition staCoor,                                           //测站坐标

                                        out SFileData sData,                                              //系统生成的S文件数据
                                        int[] sysMark,                                                  //标记系统
                                        int gpsFrequencyNum, int cmpFrequencyNum, int gloFrequencyNum)
        {
            sData = new SFileData();
            return InnerTriQC2(obsData, gpsNavData, gloNavData, cmpNav, staCoor, ref sData, sysMark, gpsFrequencyNum, cmpFrequencyNum, gloFrequencyNum);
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
            // Limits are copied from Param at the start, so a later SetParam call does not change
            // this result.
            if (sData == null)
                sData = new SFileData();
            sData.degElevationMask = (float)Param.degElevationMask;
            sData.mp1limit = (float)Param.maxMp1Rms;
            sData.mp2limit = (float)Param.maxMp2Rms;
            sData.mp3limit = (float)Param.maxMp3Rms;
            sData.dataComThreshold = (float)Param.dataComThreshold;
            sData.maxslip1000obs = (short)Param.slipThreshold;
            sData.slipThreshold = Param.slipThreshold;
            // sysMark is indexed 0 for GPS, 1 for GLONASS and 2 for BeiDou, as IsSystemUsed reads
            // it.
            sData.systemMark = Array.ConvertAll(sysMark, m => (short)m);
            sData.gpsFrequencyNum = (short)gpsFrequencyNum;
            sData.cmpFrequencyNum = (short)cmpFrequencyNum;
            sData.gloFrequencyNum = (short)gloFrequencyNum;
            // The satellite lists are replaced even when sData was passed in, so results of an
            // earlier run on the same object do not mix in.
            sData.listOfSvWithNoObs = new List<short>();
            sData.svData = new List<SvData>();
            // Failures return negative codes through Fail: -7 for no epochs and -3 for no station
            // position. sData then carries the code and message.
            if (obsData == null || obsData.Count == 0)
                return Fail(sData, -7, Texts.GetString("strQcNoEpochs"));
            if (staCoor == null)
                return Fail(sData, -3, Texts.GetString("strQcNoPosition"));
            sData.X = staCoor.x;
            sData.Y = staCoor.y;
            sData.Z = staCoor.z;
            // Progress is reported in four steps. Post(4, 4, ...), here or in Fail, marks
            // completion.
            Post(0, 4, Texts.GetString("strQcEphemerides"));
            // A Satellite instance is created and dropped before the GPS ephemerides go into the
            // static store.
            new Satellite();
            // A null ephemeris list is treated as empty.
            foreach (NavData nav in gpsNavData ?? new List<NavData>())
                Satellite.PutinBroadcastEphemeris(nav);
            // The GLONASS store and channel table are cleared so ephemerides from an earlier run
            // are not used. Each entry maps the shared PRN to the ephemeris's channel, and GLONASS
            // slot 1 gets the key PRN_GLONASS_START.
            GloSatellite.EphemerisLists.Clear();
            Param.GloChannelLookUp = new System.Collections.Hashtable();
            foreach (GLONav nav in gloNavData ?? new List<GLONav>())
            {
                GloSatellite.AppendEphemeris(nav);
                Param.GloChannelLookUp[Constant.PRN_GLONASS_START - 1 + nav.prn] = nav.channel;
            }
            new CmpSatellite();
            foreach (CMPNav nav in cmpNav ?? new List<CMPNav>())
                CmpSatellite.PutinBroadcastEphemeris(nav);

            // The epochs with the satellites that have an ephemeris, elevation and azimuth filled
            // in, and those that have none.
            Post(1, 4, Texts.GetString("strQcElevations"));
            List<EpochGnssObserv> withNav = new List<EpochGnssObserv>(), noNav = new List<EpochGnssObserv>();
            // dt becomes the smallest gap between consecutive epochs that is longer than 1 ms.
            // With times 0, 30, 30 and 60, the gaps are 30, 0 and 30; the 0 is skipped and dt is
            // 30.
            double dt = double.MaxValue;
            for (int n = 0; n < obsData.Count; n++)
            {
                EpochObserv epoch = obsData[n];
                if (n > 0 && epoch.EpochTime - obsData[n - 1].EpochTime > 1e-3)
                    dt = Math.Min(dt, epoch.EpochTime - obsData[n - 1].EpochTime);
                // have and haveNot collect this epoch's observations across all three systems.
                List<GnssObserv> have = new List<GnssObserv>(), haveNot = new List<GnssObserv>();
                for (int i = 0; i < epoch.Gps.obsnum; i++)
                {
                    GpsObsev o = epoch.Gps.GpsObsevN[i];
                    // GLONASS and BeiDou numbers are moved into the shared PRN range by the same
                    // offsets that SatellitesWithNav and GetElevation use.
                    Sort(new GnssObserv { Prn = o.Prn, L1 = o.L1, L2 = o.L2, L5 = o.L5, C1 = o.C1, P1 = o.P1, P2 = o.P2, P5 = o.P5, S1 = o.S1, S2 = o.S2, S5 = o.S5 }, epoch.EpochTime, staCoor, sysMark, have, haveNot);
                }
                for (int i = 0; i < epoch.Glo.obsnum; i++)
                {
                    GlonassObsev o = epoch.Glo.GlonassObsevN[i];
                    Sort(new GnssObserv { Prn = (short)(Constant.PRN_GLONASS_START - 1 + o.Prn), L1 = o.L1, L2 = o.L2, L5 = o.L5, C1 = o.C1, P1 = o.P1, P2 = o.P2, P5 = o.P5, S1 = o.S1, S2 = o.S2, S5 = o.S5 }, epoch.EpochTime, staCoor, sysMark, have, haveNot);
                }
                for (int i = 0; i < epoch.Cmp.obsnum; i++)
                {
                    CmpObsev o = epoch.Cmp.CmpObsevN[i];
                    Sort(new GnssObserv { Prn = (short)(Constant.PRN_COMPASS_START - 1 + o.Prn), L1 = o.L1, L2 = o.L2, L5 = o.L5, C1 = o.C1, P1 = o.P1, P2 = o.P2, P5 = o.P5, S1 = o.S1, S2 = o.S2, S5 = o.S5 }, epoch.EpochTime, staCoor, sysMark, have, haveNot);
                }
                // withNav gets an entry for every epoch, even one with no usable satellite, while
                // noNav only gets epochs where some satellite lacked an ephemeris.
                withNav.Add(new EpochGnssObserv { epochTime = epoch.EpochTime, obsnum = have.Count, GnssObservN = have.ToArray() });
                if (haveNot.Count > 0)
                    noNav.Add(new EpochGnssObserv { epochTime = epoch.EpochTime, obsnum = haveNot.Count, GnssObservN = haveNot.ToArray() });
            }
            // With a single epoch, or only duplicate times, no gap is found and the interval falls
            // back to 1.
            sData.dt = (float)(dt == double.MaxValue ? 1 : dt);
            // Start and end come from the first and last epochs as given, so the list is taken to
            // be in time order.
            sData.startEpoch = obsData[0].EpochTime.Clone();
            sData.endEpoch = obsData[obsData.Count - 1].EpochTime.Clone();

            Post(2, 4, Texts.GetString("strQcCompleteness"));
            // A non-zero code from the completeness step is returned as is, with the message set.
            int code = GnssDataCompleteness.GetTriDataUseRatio(withNav, noNav, sData.startEpoch, sData.endEpoch, sData.dt, staCoor, ref sData, sysMark, gpsFrequencyNum, cmpFrequencyNum, gloFrequencyNum);
            if (code != 0)
                return Fail(sData, (short)code, Texts.GetString("strQcNoCompleteness"));
            // With nothing possible above the elevation mask there is nothing to check, so -7 is
            // returned with the mask in the message.
            if (sData.numOfPossObsAboveEM == 0)
                return Fail(sData, -7, string.Format(Texts.GetString("strQcNoSatAboveMask"), sData.degElevationMask));

            Post(3, 4, Texts.GetString("strQcMultipath"));
            // Multipath and SNR are computed from withNav only, so satellites without an ephemeris
            // do not enter these figures.
            GnssIonMp.GetIonTriMp(withNav, ref sData, sysMark, gpsFrequencyNum, cmpFrequencyNum, gloFrequencyNum);
            SnrInfo snr;
            GnssDataCompleteness.GetTriSNR(withNav, out snr, sysMark);
            sData.snr = snr;
            // Slips per 1000 complete observations: 12 slips over 4000 gives 3.0. Max(1, ...)
            // avoids dividing by zero when no observation is complete.
            double slipsPer1000 = 1000.0 * sData.numOfIODOrMpSlipAboveEM / Math.Max(1, sData.numOfCompleteObsAboveEM);
            // Any one exceeded limit makes the file abnormal. A limit of 0 or less turns its check
            // off, except for the data use ratio, which is always compared. With ratio 85 and
            // threshold 90, the file is abnormal whatever the MP values.
            sData.abNormal = sData.dataUseRatio < sData.dataComThreshold
                || (sData.mp1limit > 0 && sData.meanRmsMp1 > sData.mp1limit)
                || (sData.mp2limit > 0 && sData.meanRmsMp2 > sData.mp2limit)
                || (sData.mp3limit > 0 && sData.meanRmsMp3 > sData.mp3limit)
                || (sData.maxslip1000obs > 0 && slipsPer1000 > sData.maxslip1000obs);
            // errCode stays 0 for an abnormal file. abNormal alone carries that verdict, and
            // errMsg holds the summary.
            sData.errCode = 0;
            sData.errMsg = Texts.GetString(sData.abNormal ? "strQcOutOfLimits" : "strQcWithinLimits")
                + string.Format(Texts.GetString("strQcSummary"), sData.dataUseRatio, sData.meanRmsMp1, sData.meanRmsMp2, slipsPer1000);
            sData.showExtendInfo = Param.showExtendInfo;
            Post(4, 4, sData.errMsg);
            return 0;
        }
        #endregion


        #region 完成S文件写入操作
        /// <summary>
        /// Overwrites sPath with a header, a SUM line and one line per satellite. mask is padded to
        /// five characters, so 10 becomes " 10.0" and the labels stay aligned.
        /// </summary>
        public static int WriteSFile(string sPath, SFileData sData)
        {
            // A TEQC-style summary of one file.
            string mask = sData.degElevationMask.ToString("0.0").PadLeft(5);
            using (StreamWriter sw = new StreamWriter(sPath, false))
            {
                sw.WriteLine("QC of RINEX file(s)     : " + sData.inputOFile);
                sw.WriteLine("input RINEX nav file(s) : " + sData.inputNFile);
                sw.WriteLine();
                // These times use the invariant culture, so month names are English whatever the
                // locale.
                sw.WriteLine("Time of start of window : " + sData.startEpoch.datetime.ToString("yyyy MMM dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture));
                sw.WriteLine("Time of  end  of window : " + sData.endEpoch.datetime.ToString("yyyy MMM dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture));
                // Epoch differences are divided by 3600 to give hours; 5400 gives 1.50.
                sw.WriteLine("Time line window length : " + ((sData.endEpoch - sData.startEpoch) / 3600.0).ToString("0.00") + " hour(s)");
                sw.WriteLine("Observation interval    : " + sData.dt.ToString("0.0000") + " seconds");
                sw.WriteLine("Elevation mask          : " + sData.degElevationMask.ToString("0.00") + " degrees");
                sw.WriteLine("Antenna WGS 84 (xyz)    : " + sData.X.ToString("0.0000") + " " + sData.Y.ToString("0.0000") + " " + sData.Z.ToString("0.0000") + " (m)");
                sw.WriteLine("Total satellites w/ obs : " + sData.numOfSvsWithObs);
                // Satellites without observations are listed by number, separated by spaces.
                sw.WriteLine("Svs w/o OBS             : " + string.Join(" ", sData.listOfSvWithNoObs));
                sw.WriteLine("Svs w/o NAV             : " + sData.numOfSvsWithNoNav);
                sw.WriteLine("Poss. # of obs epochs   : " + sData.numOfPossObsEpoch);
                sw.WriteLine("Epochs w/ observations  : " + sData.numOfCompleteObsEpoch);
                sw.WriteLine("Possible obs >   0.0 deg: " + sData.numOfPossObsAboveZero);
                sw.WriteLine("Possible obs > " + mask + " deg: " + sData.numOfPossObsAboveEM);
                sw.WriteLine("Complete obs > " + mask + " deg: " + sData.numOfCompleteObsAboveEM);
                sw.WriteLine(" Deleted obs > " + mask + " deg: " + sData.numOfDelObsAboveEM);
                sw.WriteLine("  Missed obs > " + mask + " deg: " + sData.numOfMissedObsAboveEM);
                sw.WriteLine("Data use ratio          : " + sData.dataUseRatio.ToString("0.00") + " %");
                sw.WriteLine("Mean MP1 rms            : " + sData.meanRmsMp1.ToString("0.000000") + " m");
                sw.WriteLine("Mean MP2 rms            : " + sData.meanRmsMp2.ToString("0.000000") + " m");
                // The MP3 line appears only when GPS or BeiDou was checked with three or more
                // frequencies.
                if (sData.gpsFrequencyNum >= 3 || sData.cmpFrequencyNum >= 3)
                    sw.WriteLine("Mean MP3 rms            : " + sData.meanRmsMp3.ToString("0.000000") + " m");
                sw.WriteLine("IOD slips <" + mask + " deg   : " + sData.numOfIodSlipBelowEM);
                sw.WriteLine("IOD slips >" + mask + " deg   : " + sData.numOfIodSlipAboveEM);
                sw.WriteLine("IOD or MP slips <" + mask + " : " + sData.numOfIODOrMpSlipBelowEM);
                sw.WriteLine("IOD or MP slips >" + mask + " : " + sData.numOfIODOrMpSlipAboveEM);
                sw.WriteLine();
                sw.WriteLine("     first epoch    last epoch    hrs   dt  #expt  #have   %   mp1   mp2 o/slps");
                // Each field of the SUM row is right-aligned to a fixed width so it lines up under
                // the header above.
                sw.WriteLine("SUM " + sData.startEpoch.datetime.ToString("yy MM dd HH:mm") + " " + sData.endEpoch.datetime.ToString("yy MM dd HH:mm")
                    + ((sData.endEpoch - sData.startEpoch) / 3600.0).ToString("0.00").PadLeft(7) + sData.dt.ToString("0").PadLeft(5)
                    + sData.numOfPossObsAboveEM.ToString().PadLeft(7) + sData.numOfCompleteObsAboveEM.ToString().PadLeft(7)
                    + sData.dataUseRatio.ToString("0").PadLeft(4) + sData.meanRmsMp1.ToString("0.00").PadLeft(6)
                    + sData.meanRmsMp2.ToString("0.00").PadLeft(6) + sData.oSlipsRatio.ToString("0").PadLeft(7));
                sw.WriteLine();
                sw.WriteLine(" SV  #poss #have  #del  elev min/ave/max     mp1    mp2  slips");
                // The slips column adds IOD, MP1 and MP2 slips; the HTML report adds MP3 slips as
                // well.
                foreach (SvData sv in sData.svData)
                    sw.WriteLine(sv.prn.ToString().PadLeft(3) + sv.numOfPossEM.ToString().PadLeft(7) + sv.numOfCompleteEM.ToString().PadLeft(6)
                        + sv.numOfDeletedEM.ToString().PadLeft(6) + sv.minElev.ToString("0.0").PadLeft(7) + sv.aveElev.ToString("0.0").PadLeft(6)
                        + sv.maxElev.ToString("0.0").PadLeft(6) + sv.mp1Rms.ToString("0.00").PadLeft(8) + sv.mp2Rms.ToString("0.00").PadLeft(7)
                        + (sv.numOfSlipsAboveEM + sv.numOfMp1SlipsAboveEM + sv.numOfMp2SlipsAboveEM).ToString().PadLeft(7));
            }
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


        /// <summary>
        /// Writes one summary row per file, then a table per file with one row per satellite. A
        /// file with null svData gets an empty table.
        /// </summary>
        public static int WriteTriHtmlReport(string sPath, List<SFileData> listSData)
        {
            StringBuilder html = new StringBuilder();
            html.AppendLine("<html><head><meta charset=\"utf-8\"><title>Quality check</title></head><body>");
            html.AppendLine("<h2>Observation quality check</h2>");
            html.AppendLine("<table border=\"1\" cellspacing=\"0\"><tr><th>File</th><th>First epoch</th><th>Last epoch</th><th>Hours</th><th>Interval (s)</th><th>Expected</th><th>Have</th><th>Use (%)</th><th>MP1 (m)</th><th>MP2 (m)</th><th>MP3 (m)</th><th>Obs/slip</th><th>Result</th></tr>");
            // The Result column shows the error message when errCode is non-zero, and otherwise
            // normal or abnormal from abNormal.
            foreach (SFileData d in listSData)
                html.AppendLine("<tr><td>" + d.inputOFile + "</td><td>" + d.startEpoch.datetime.ToString("yyyy-MM-dd HH:mm:ss") + "</td><td>" + d.endEpoch.datetime.ToString("yyyy-MM-dd HH:mm:ss")
                    + "</td><td>" + ((d.endEpoch - d.startEpoch) / 3600.0).ToString("0.00") + "</td><td>" + d.dt.ToString("0.##") + "</td><td>" + d.numOfPossObsAboveEM
                    + "</td><td>" + d.numOfCompleteObsAboveEM + "</td><td>" + d.dataUseRatio.ToString("0.0") + "</td><td>" + d.meanRmsMp1.ToString("0.00")
                    + "</td><td>" + d.meanRmsMp2.ToString("0.00") + "</td><td>" + d.meanRmsMp3.ToString("0.00") + "</td><td>" + d.oSlipsRatio.ToString("0")
                    + "</td><td>" + (d.errCode != 0 ? d.errMsg : d.abNormal ? "abnormal" : "normal") + "</td></tr>");
            html.AppendLine("</table>");
            foreach (SFileData d in listSData)
            {
                html.AppendLine("<h3>" + d.inputOFile + "</h3><table border=\"1\" cellspacing=\"0\"><tr><th>SV</th><th>Possible</th><th>Have</th><th>Deleted</th><th>Elevation min/ave/max</th><th>MP1</th><th>MP2</th><th>MP3</th><th>Slips</th></tr>");
                foreach (SvData sv in d.svData ?? new List<SvData>())
                    html.AppendLine("<tr><td>" + sv.prn + "</td><td>" + sv.numOfPossEM + "</td><td>" + sv.numOfCompleteEM + "</td><td>" + sv.numOfDeletedEM + "</td><td>"
                        + sv.minElev.ToString("0.0") + "/" + sv.aveElev.ToString("0.0") + "/" + sv.maxElev.ToString("0.0") + "</td><td>" + sv.mp1Rms.ToString("0.00")
                        + "</td><td>" + sv.mp2Rms.ToString("0.00") + "</td><td>" + sv.mp3Rms.ToString("0.00") + "</td><td>"
                        + (sv.numOfSlipsAboveEM + sv.numOfMp1SlipsAboveEM + sv.numOfMp2SlipsAboveEM + sv.numOfMp3SlipsAboveEM) + "</td></tr>");
                html.AppendLine("</table>");
            }
            html.AppendLine("</body></html>");
            // The file is overwritten and written as UTF-8 with a byte order mark, matching the
            // charset declared in the head.
            File.WriteAllText(sPath, html.ToString(), Encoding.UTF8);
            return 0;
        }
        #endregion

        #region 对外类接口

        /// <summary>
        /// The MP2 limit is also used as the MP3 limit.
        /// </summary>
        unsafe public static int SetParam(double degElev,
                                          double maxMp1Rms,
                                          double maxMp2Rms,
                                          double dataIntegrity,
                                          int oSlip)
        {
            return SetParam2(degElev, maxMp1Rms, maxMp2Rms, maxMp2Rms, dataIntegrity, oSlip);
        }


        unsafe public static int SetParam2(double degElev,
                                          double maxMp1Rms,
                                          double maxMp2Rms,
                                          double maxMp3Rms,
                                          double dataIntegrity,
                                          int oSlip)
        {
            // These values are static, so they apply to every later check in the process until set
            // again.
            Param.degElevationMask = degElev;
            Param.maxMp1Rms = maxMp1Rms;
            Param.maxMp2Rms = maxMp2Rms;
            Param.maxMp3Rms = maxMp3Rms;
            Param.dataComThreshold = dataIntegrity;
            Param.slipThreshold = oSlip;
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
            // Keeps the first epoch and then each one at least dt after the last one kept.
            UsedObsData = new List<EpochObserv>();
            // With dt 30 and epochs at 0, 10, 30, 45 and 60, it keeps 0, 30 and 60, because 45 is
            // only 15 after 30. The 1 ms tolerance lets 29.9995 count as 30, and a dt of 0 or less
            // keeps every epoch.
            foreach (EpochObserv epoch in obsData)
                if (dt <= 0 || UsedObsData.Count == 0 || epoch.EpochTime - UsedObsData[UsedObsData.Count - 1].EpochTime >= dt - 1e-3)
                    UsedObsData.Add(epoch);
            return 0;
        }

        public static int IdentifyObsType(string inpFile, out ObsFileType obsType)
        {
            obsType = default(ObsFileType);
            return 0;
        }
        #endregion

        /// <summary>检核的消息与进度文字（Properties/Resources.resx，英文在Resources.en.resx）</summary>
        private static readonly System.Resources.ResourceManager Texts = new System.Resources.ResourceManager("IonoMultipath.Properties.Resources", typeof(BRANOVOCore).Assembly);

        /// <summary>
        /// Handlers get a null sender and the step out of total. With no handler attached, nothing
        /// happens.
        /// </summary>
        private static void Post(int step, int total, string info)
        {
            if (BranovoProcess != null)
                BranovoProcess(null, new CustomEventArgs(step, total, info));
        }

        /// <summary>
        /// Records the code and message in sData, reports the final step with the message, and
        /// returns the code so callers can return it directly.
        /// </summary>
        private static int Fail(SFileData sData, short code, string message)
        {
            sData.errCode = code;
            sData.errMsg = message;
            Post(4, 4, message);
            return code;
        }

        /// <summary>
        /// Whether the satellite's system is among the selected ones (GPS, GLONASS, BeiDou); with
        /// none selected, all are.
        /// </summary>
        internal static bool IsSystemUsed(int prn, int[] satSystems)
        {
            // An all-zero array, or an empty one, selects every system.
            if (Array.TrueForAll(satSystems, m => m == 0))
                return true;
            // GPS maps to index 0, GLONASS to 1 and anything else to 2. With sysMark {1,0,0} only
            // GPS passes, and a mark array too short for the index rejects the satellite.
            int sys = GnssIonMp.IdentifyGpsSys(prn) ? 0 : GnssIonMp.IdentifyGloSys(prn) ? 1 : 2;
            return satSystems.Length > sys && satSystems[sys] == 1;
        }

        /// <summary>The satellites of the selected systems that have a broadcast ephemeris.</summary>
        internal static SortedSet<int> SatellitesWithNav(int[] satSystems)
        {
            // Reads the static stores, so the ephemerides must be loaded first. The set is sorted,
            // holds each PRN once, and uses the shared numbering.
            SortedSet<int> prns = new SortedSet<int>();
            foreach (NavData nav in Satellite.broadcastEphemeris)
                prns.Add((int)nav.ulPRN);
            // GLONASS slots and BeiDou numbers are offset into the shared range as in InnerTriQC2.
            foreach (GLONav nav in GloSatellite.EphemerisLists)
                prns.Add(Constant.PRN_GLONASS_START - 1 + nav.prn);
            foreach (CMPNav nav in CmpSatellite.broadcastEphemeris)
                prns.Add(Constant.PRN_COMPASS_START - 1 + (int)nav.ulPRN);
            prns.RemoveWhere(prn => !IsSystemUsed(prn, satSystems));
            return prns;
        }

        /// <summary>Elevation and azimuth (radians) of a satellite from its broadcast ephemeris.</summary>
        internal static bool GetElevation(int prn, GPStime t, SpatialPosition station, out double ele, out double azi)
        {
            // Both outputs stay 0 when no position can be computed.
            ele = azi = 0;
            SpatialPosition pos;
            double clk;
            short channel;
            // The shared PRN is turned back into each system's own number before the position
            // lookup.
            bool ok = GnssIonMp.IdentifyGpsSys(prn) ? Satellite.GetPositionBRDC(t, prn, out pos, out clk)
                : GnssIonMp.IdentifyGloSys(prn) ? GloSatellite.GetGloSatPosInPZ90(prn - Constant.PRN_GLONASS_START + 1, t, out pos, out clk, out channel)
                : CmpSatellite.GetPositionBRDC(t, prn - Constant.PRN_COMPASS_START + 1, out pos, out clk);
            if (!ok)
                return false;
            PlanePosition neu = pos.ConvertToZxdp(station);
            // Elevation is the angle above the local horizon: n=3, e=4, u=5 gives atan2(5, 5),
            // about 0.785 rad or 45 degrees.
            ele = Math.Atan2(neu.u, Math.Sqrt(neu.n * neu.n + neu.e * neu.e));
            azi = GPSData.Constant.GetAziRad(neu.n, neu.e);
            return true;
        }

        /// <summary>
        /// Puts an observation of a selected system among those with an ephemeris (elevation and
        /// azimuth filled in) or those without one.
        /// </summary>
        private static void Sort(GnssObserv obs, GPStime t, SpatialPosition station, int[] satSystems, List<GnssObserv> have, List<GnssObserv> haveNot)
        {
            // Observations of unselected systems go into neither list.
            if (!IsSystemUsed(obs.Prn, satSystems))
                return;
            // The elevation and azimuth are written into obs before it is added.
            if (GetElevation(obs.Prn, t, station, out obs.Ele, out obs.Azi))
                have.Add(obs);
            else
                haveNot.Add(obs);
        }
    }
}
