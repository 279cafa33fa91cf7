namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 提供属性窗口内容的类
    /// </summary>
    public interface ICustomClass
    {
        /// <summary>
        /// 存储属性管理器用于自动生成属性窗口的内容.
        /// </summary>
        PropertyList PublicProperties
        {
            // A setter can replace the whole list, not just its entries.
            get;
            set;
        }
    }
}
