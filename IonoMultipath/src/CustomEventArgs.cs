/*
 * Carries quality-check progress as a step number out of a total, plus a message, to handlers of
 * DelegateClassHandle.
 */
using System;

namespace IonoMultipath
{
    /// <summary>
    /// 质检进度事件的委托
    /// </summary>
    public delegate void DelegateClassHandle(object sender, CustomEventArgs e);

    /// <summary>
    /// 质检进度：当前步、总步数与说明
    /// </summary>
    public class CustomEventArgs : EventArgs
    {
        public int currentStep;
        public int totalStep;
        public string info;

        public CustomEventArgs(int currentStep, int totalStep, string info)
        {
            this.currentStep = currentStep;
            this.totalStep = totalStep;
            this.info = info;
        }
    }
}
