using System;
using PostProcess;

namespace MELROTOR
{
    /// <summary>Baseline reports in text, HTML and Word come with issue 15.</summary>
    public static class BaselineReportBuilder
    {
        public static bool OutPutReport(string Title, StaticLine line, BaselineReportConfig cfg, out string outputPath)
        {
            throw new NotImplementedException("Baseline reports come with issue 15.");
        }

        public static bool OutPutDynamicReport(string Title, DynamicLine line, BaselineReportConfig cfg, out string outputPath, PostProjectDoc ProcessMain)
        {
            throw new NotImplementedException("Baseline reports come with issue 15.");
        }
    }
}
