using System.Collections.Generic;

namespace IonoMultipath
{
    /// <summary>
    ///广义历书数据
    /// </summary>
    public class FillGloNav
    {
        /// <summary>
        /// 卫星序列号
        /// </summary>
        public int prn;
        /// <summary>
        /// 广义历书数据
        /// </summary>
        public List<double> clk;
        /// <summary>
        /// 拉冈时与GPS时的偏差
        /// </summary>
        public double dt;
    }
}
