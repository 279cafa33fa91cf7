using System;
using System.Collections.Generic;
using QUADATIA.CoordLib;
using QUADATIA.Data;

// The RTK raw-point model the workspace's tab 14 reads. Reading raw points, their fields and exports come with
// issue 17 (RTK raw points); until then a project holds no raw points.
namespace BaseObsData
{
    [Serializable]
    public class BaseCollection<T>
    {
        readonly List<T> items = new List<T>();

        public int size()
        {
            return items.Count;
        }

        public T get(int index)
        {
            return items[index];
        }
    }

    [Serializable]
    public class GPSRawData
    {
        public class Blh
        {
            public double B, L, H;
        }

        public string getName()
        {
            throw new NotImplementedException("RTK raw points come with issue 17.");
        }

        public string getString(FieldContent field, int digits, AngleType angle, bool reversed, double timezone)
        {
            throw new NotImplementedException("RTK raw points come with issue 17.");
        }

        public Blh getBaseBlh()
        {
            throw new NotImplementedException("RTK raw points come with issue 17.");
        }
    }

    public class DataExchanger<T>
    {
        public static bool rawToCsv(BaseCollection<GPSRawData> data, bool reversed, string path, double timezone)
        {
            throw new NotImplementedException("RTK raw point export comes with issue 17.");
        }
    }
}

namespace QUADATIA.Data
{
    public enum FieldContent { X, Y, H, RCX, RCY, RCZ, RCH, BB, BL, BH, ANTH, HT, HQ, Code1, Code2, Code3, InfoCode, LineCode, Observtime }

    public enum AngleType { DMS }

    public static class U
    {
        public static string toString(int digits, double value)
        {
            return value.ToString("F" + digits);
        }
    }
}

namespace MELROTOR
{
    public class RTKRawReportBuilder<T>
    {
        public static bool OutPutHtmlReport(BaseObsData.BaseCollection<T> data, QUADATIADatumPar myDatumPar,
                QUADATIATempPar myTempPar, bool reversed, string fileFullPath, double timezone, string filename)
        {
            throw new NotImplementedException("The RTK raw point report comes with issue 17.");
        }
    }
}
