using System;

namespace PostProcess
{
    public partial class BaselineRepeat
    {
        /// <summary>有未解算的基线时不合格</summary>
        public void QualityCheck()
        {
            IsOK = false;
            if (RepeateBSNameList.TrueForAll(n => StaticLine.IsSolved(Lines, n)))
                throw new NotImplementedException("The repeat baseline check comes with issue 12.");
        }
    }

    public partial class Loop
    {
        /// <summary>三条基线中有未解算的，该三角形不合格</summary>
        public void QualityCheck()
        {
            foreach (SingleCel cel in CelList)
            {
                cel.IsOK = cel.IsWx = cel.IsWy = cel.IsWz = cel.IsWs = false;
                if (cel.ThreeBSNames.TrueForAll(n => StaticLine.IsSolved(Lines, n)))
                    throw new NotImplementedException("The loop closure check comes with issue 12.");
            }
        }
    }
}
