using System;
using GPSData;

namespace PostProcess
{
    public partial class ObsFile
    {
        public void iReadSateArray()
        {
            throw new NotImplementedException("The sky plot comes with issue 11.");
        }
    }
}
