/*
 * Picks a dynamic baseline report writer from the configured format. It builds the output path
 * from the report directory, the title and a matching extension, then passes the line and
 * ProcessMain to that writer.
 */
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using PostProcess;

namespace MELROTOR
{
    public partial class BaselineReportBuilder : iBuilder
    {
        /// <summary>
        /// 输出动态基线报告
        /// </summary>
        /// <param name="line">数据源</param>
        /// <param name="cfg">报告配置文件</param>
        /// <param name="outputPath">返回值:输出文件路径</param>
        static public bool OutPutDynamicReport(string Title,DynamicLine line, BaselineReportConfig cfg,out string outputPath,PostProjectDoc ProcessMain)
        {
            // Set first because an out parameter must be assigned on every path; a format matching
            // no case leaves it empty.
            outputPath = "";
            switch (cfg.format)
            {
                case "txt":
                    // The directory text is joined straight to the title, so it must already end
                    // with a path separator.
                    outputPath = Document.ProcessMain.ProInfo.ReportMoveDirect + Title + ".txt"; ;
                    OutPutDynamicTxtReport(Title,line, outputPath,ProcessMain);
                    break;
                case "html":
                    outputPath = Document.ProcessMain.ProInfo.ReportMoveDirect + Title + ".htm"; ;
                    OutPutDynamicHtmlReport(Title,line, outputPath,ProcessMain);
                    break;
                case "word":
                    outputPath = Document.ProcessMain.ProInfo.ReportMoveDirect + Title + ".doc"; ;
                    OutPutDynamicWordReport(Title,line, outputPath,ProcessMain);
                    break;
            }
            // Reached on every path, including an unmatched format, so the result says nothing
            // about whether a report was written.
            return true;
        }
    }
}
