/*
 * Event data pairing a message string with its AdjustInfoType category; ProcessStr starts empty.
 */
using System;

namespace NetAdjust
{
    public class AdjustInfoEventArgs:EventArgs
    {
        public AdjustInfoType InfoType;
        public string ProcessStr="";
        public AdjustInfoEventArgs(string str,AdjustInfoType inforType)
        {
            ProcessStr = str;
            InfoType = inforType;
        }
    }
}
