using System;

namespace NetAdjust
{
    /// <summary>
    /// 平差过程信息窗口Event参数
    /// </summary>
    public class AdjustInfoEventArgs:EventArgs 
    {
        /// <summary>
        /// 处理信息
        /// </summary>
        public string ProcessStr;
        /// <summary>
        /// 信息类型
        /// </summary>
        public AdjustInfoType InfoType;

        /// <summary>
        /// 有参构造函数
        /// </summary>
        /// <param name="str">信息</param>
        /// <param name="inforType">信息类型</param>
        public AdjustInfoEventArgs(string str, AdjustInfoType inforType)
        {
            // The message is stored exactly as passed, with no null or empty check. Handlers
            // should therefore allow for a null ProcessStr.
            this.ProcessStr = str;
            this.InfoType = inforType;
        }

    }
}
