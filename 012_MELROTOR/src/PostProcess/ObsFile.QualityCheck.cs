using System;
using GPSData;

namespace PostProcess
{
    public partial class ObsFile
    {
        public void BeginQulityCheck(short[] sys, double elemask, float useRatio, float mp1, float mp2, int slips1000, float interval)
        {
            throw new NotImplementedException("The quality check comes with issue 11.");
        }
    }
}
