using System;
using GPSData;

namespace PostProcess
{
    public partial class ObsFile
    {
        public bool GetSinglePosResult(int[] systems, double interval)
        {
            throw new NotImplementedException("Single point positioning comes with issue 11.");
        }
    }
}
