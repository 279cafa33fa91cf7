/*
 * Lists the ways of expansion as int values, with -1 meaning unknown.
 */
namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 扩展方式
    /// </summary>
    public enum ExpandMethod : int
    {
        unknow = -1,
        expand = 0,
        translation = 1,
        morph = 2,
    }
}
