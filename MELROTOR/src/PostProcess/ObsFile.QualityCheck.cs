/*
 * Runs a quality check on the file's stored epochs. It reads them back, passes the thresholds to
 * the check core, thins the epochs to the requested interval, and then checks them against the
 * file's broadcast ephemerides and header position. The result is stored on the file even when the
 * check fails, so its error code and message stay available.
 */
using System;
using System.Collections.Generic;
using GPSData;
using IonoMultipath;
using MELROTOR;

namespace PostProcess
{
    public partial class ObsFile
    {
        /// <summary>
        /// 质量检核：读出工程中的历元，按采样间隔取用，以广播星历与文件头的近似坐标做BRANOVO检核，结果存入QcResult，
        /// 进度经BRANOVOCore.BranovoProcess报出。检核不成（如没有时间相符的星历）时经消息栏报告该文件。
        /// sys：GPS,GLONASS,BDS是否参与（1参与）。
        /// </summary>
        public void BeginQulityCheck(short[] sys, double elemask, float useRatio, float mp1, float mp2, int slips1000, float interval)
        {
            // The interval that ReadEpochs returns is discarded; thinning uses the caller's
            // interval instead.
            List<EpochObserv> epochs = ReadEpochs(out _), used;
            BRANOVOCore.SetParam(elemask, mp1, mp2, useRatio, slips1000);
            BRANOVOCore.SetDt(epochs, interval, out used);
            // 检核核心取6个系统标记，北斗占第2、3个
            int[] mark = { sys[0], sys[1], sys[2], sys[2], 0, 0 };
            int fre = OFileHeader.GPSObsType[6] == 1 && OFileHeader.GPSObsType[3] == 1 ? 3 : 2;
            SFileData result;
            BRANOVOCore.InnerQC(used, EphInfo.GPSEphemeris, EphInfo.GLOEphemeris, EphInfo.CMPEphemeris, OFileHeader.ApproxPos, out result, mark, fre);
            result.inputOFile = ObsFileName;
            QcResult = result;
            // A nonzero error code also posts an error message naming the file, tagged with its
            // bin name.
            if (result.errCode != 0)
                Document.ProcessMain.PostProinfoMsg(new ProcessInfoEventArgs(ObsFileName + ": " + result.errMsg, ProInfoType.Error, ProInfoSourceType.WorkSpaceTxt, ObsBinName));
        }
    }
}
