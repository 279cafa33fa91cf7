/*
 * Per-satellite record holding absolute and relative values for three multipath combinations, each
 * with its own slip flag.
 */
namespace IonoMultipath
{
    public class FloatMp
    {
        //卫星号
        public int prn;
        public double absoluteMp1;
        public double absoluteMp2;
        public double absoluteMp3;
        public double relativeMp1;
        public double relativeMp2;
        public double relativeMp3;
        //MP1周跳
        public bool mp1Slip;
        public bool mp2Slip;
        public bool mp3Slip;
    }
}
