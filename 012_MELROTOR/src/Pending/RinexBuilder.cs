using System;
using System.Collections.Generic;
using GPSData;
using PostProcess;

// RINEX conversion (issue 14): its options hold here; the work comes with that issue.
namespace MELROTOR.Code
{
    public delegate void ConStepEvent(object sender, ConStepEventArgs e);

    public class ConStepEventArgs : EventArgs
    {
        public int CurrentStep, TotalSteps;
        public string StepMsg = "";
    }

    public static class RinexBuilder
    {
        public static string RnxPath = "";
        public static DateTime StartTime = new DateTime(1980, 1, 1);
        public static DateTime EndTime = DateTime.Now;
        public static string Version = "3.02";
        public static bool IsWriteSNR = true, IsWriteDOP, IsWriteL3;
        public static int[] UsedSys = { 1, 1, 1, 1 };
        public static int Interval;
        public static int AntHeightType;
        public static event ConStepEvent ConvertStepMsg;

        public static void Convert2RinexFile(ObsFile file, EpochObserv[] epochs, NavData[] gpsEph, GLONav[] gloEph, CMPNav[] cmpEph, NavData[] galEph)
        {
            throw new NotImplementedException("RINEX conversion comes with issue 14.");
        }
    }

    public static class Rinex301
    {
        public static int Interval;
    }
}
