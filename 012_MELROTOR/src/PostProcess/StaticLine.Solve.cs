using System;

namespace PostProcess
{
    public partial class StaticLine
    {
        public void SloveStaticLine()
        {
            throw new NotImplementedException("Static baseline solving comes with issue 12.");
        }

        public void SloveStaticLineEx()
        {
            throw new NotImplementedException("Static baseline solving comes with issue 12.");
        }
    }
}
