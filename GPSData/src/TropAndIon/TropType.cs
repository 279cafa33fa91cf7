namespace TropAndIon
{
    /// <summary>
    /// 对流层改正的类型
    /// </summary>
    public enum TropType
    {
        /// <summary>
        /// 一层模型
        /// </summary>
        Hopfield,
        /// <summary>
        /// 一层模型
        /// </summary>
        Saatamoinen,
    }
}
