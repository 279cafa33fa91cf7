namespace MELROTOR
{
    /// <summary>
    /// 报告生成器的基类：报告里数值的格式
    /// </summary>
    public abstract class iBuilder
    {
        /// <summary>毫米（中误差等）的格式</summary>
        public const string precision_mm = "f1";
        /// <summary>米（坐标、边长）的格式</summary>
        public const string precision_m = "f4";
    }
}
