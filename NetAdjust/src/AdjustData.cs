/*
 * Declares the three AdjustInfoType kinds, the AdjustInfoEvent delegate signature and the four
 * AdjustType modes used across NetAdjust.
 */
namespace NetAdjust
{
    #region 平差类
    public enum AdjustInfoType
    {
        Content, Error, Alarm,
    }
    public delegate void AdjustInfoEvent(object sender, AdjustInfoEventArgs e);
    public enum AdjustType
    {
        FreeAjust, WGS84ConstrantAdjust, LocalConstrantAdjust, Local2DAdjust
    }
    #endregion
}
