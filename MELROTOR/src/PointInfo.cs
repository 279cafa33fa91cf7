/*
 * Members are numbered from zero in declaration order, so reordering them shifts every column they
 * address.
 */
namespace MELROTOR
{
    /// <summary>
    /// dataGridViewRaw 的列序号：RTK碎部点的点名、坐标、基站、天线高、编码与时间
    /// </summary>
    public enum PointInfo
    {
        ID, PointName, B, L, H, RCX, RCY, RCZ, NEU, BX, BY, BZ, B0, L0, H0, ANT, HT, HQ, IC, SC, EC, AIC, BC, Time
    }
}
