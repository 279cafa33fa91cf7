namespace MELROTOR
{
    /// <summary>
    /// 鼠标点击事件
    /// </summary>
    public delegate void MouseClickEventhandler(object sender, System.EventArgs e);
    /// <summary>
    /// 鼠标移动事件
    /// </summary>
    public delegate void MouseMovingEventhandler(object sender, System.EventArgs e);
    /// <summary>
    /// 滚动条
    /// </summary>
    public delegate void ScrolledEventhandler(object sender, MyScrollEventArgs e);
    /// <summary>
    /// 线路施工定位
    /// </summary>
    public delegate void TrainingEventhandler(object sender, MyTrainingEventArgs e);
}
