/*
 * Holds a north, east and up offset triple; the parameterless constructor sets all three to NaN so
 * that an unset offset can be told apart from a real zero offset.
 */
namespace AntennaAndReceiver
{
    public class DNEU
    { 
        public double n;//north value 
        public double e;//east value 
        public double u;//up value 
 
        public DNEU(double N, double E, double U) 
        { 
            n = N; 
            e = E; 
            u = U; 
        }
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public DNEU()
        {
            n = double.NaN;
            e = double.NaN;
            u = double.NaN;
        }
    }
}
