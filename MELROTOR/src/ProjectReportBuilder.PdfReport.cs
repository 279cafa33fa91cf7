/*
 * Builds a PDF project report. A Word report is first written to a temporary .doc in the project's
 * report directory through ExportWordFile, then every running Word process is killed. A hidden
 * Word instance then opens the temporary file, exports it as a PDF named after the title, and
 * closes. The temporary file is deleted whatever the outcome. Static fields hold the worst line
 * and point statistics and the public output switches, shared by every call.
 */
using System;
using NetAdjust;
using PostProcess;
using Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
namespace MELROTOR
{
    public partial class ProjectReportBuilder:iBuilder
    {

        public static  void OutPutPDFReport(string Title,PostProjectDoc ProcessMain, NetAdjustMain AjustMain, string outputPath,NetAdjustConfig adjcfg)
        {
            // Bundles the inputs into one argument object so ExportWordFile receives them
            // together.
            PrjReportArgs ReportArgs = new PrjReportArgs();
            ReportArgs.ProcessMain = ProcessMain;
            ReportArgs.AjustMain = AjustMain;
            ReportArgs.adjcfg = adjcfg;
            ReportArgs.Title = Title;
            // The path is joined by plain concatenation, so ReportDirect must end with a
            // separator: "D:\Rep\" with Title "Net1" gives "D:\Rep\TempNet1.doc".
            myoutputPath = ProcessMain.ProInfo.ReportDirect + "Temp" + Title + ".doc";
            outputPath = myoutputPath;
            ExportWordFile(ReportArgs);
            //////////////杀死所有word进程///////////
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();
            // Every process named winword, matched case-insensitively, is killed before the new
            // instance starts, including Word windows the user has open.
            foreach (System.Diagnostics.Process p in processes)
            {
                // Process Id 0 is the idle process on Windows, so it is skipped.
                if (p.Id != 0)
                {
                    if (p.ProcessName.ToLower() == "winword")
                    {
                        p.Kill();
                    }
                }
            }
            ////////////////////word 转 pdf/////////////////////////////
            if (System.IO.File.Exists(myoutputPath))
            {
                // The PDF goes next to the temporary file, e.g. "D:\Rep\Net1.pdf".
                outputPath = ProcessMain.ProInfo.ReportDirect + Title + ".pdf";
                // Starts a separate Word instance through COM interop, which the finally block
                // must quit.
                _Application wordapp = new ApplicationClass();
                _Document doc = null;
                try
                {
                    wordapp.Visible = false;
                    object fileName = myoutputPath;
                    // Missing.Value leaves each optional COM parameter at Word's default, and Open
                    // takes them by ref, so each needs its own variable.
                    object missing = System.Reflection.Missing.Value;
                    object missing2 = System.Reflection.Missing.Value;
                    object missing1 = System.Reflection.Missing.Value;
                    object missing3 = System.Reflection.Missing.Value;
                    object missing4 = System.Reflection.Missing.Value;
                    object missing5 = System.Reflection.Missing.Value;
                    object missing6 = System.Reflection.Missing.Value;
                    object missing7 = System.Reflection.Missing.Value;
                    object missing8 = System.Reflection.Missing.Value;
                    object missing9 = System.Reflection.Missing.Value;
                    object missing10 = System.Reflection.Missing.Value;
                    object missing11 = System.Reflection.Missing.Value;
                    object missing12 = System.Reflection.Missing.Value;
                    object missing13 = System.Reflection.Missing.Value;
                    object missing14 = System.Reflection.Missing.Value;
                    doc = wordapp.Documents.Open(ref fileName, ref missing9, ref missing8, ref missing10, ref missing11, ref missing12, ref missing13, ref missing14, ref missing7, ref missing6, ref missing, ref missing1, ref missing2, ref missing3, ref missing4, ref missing5);
                    object missing15 = System.Reflection.Missing.Value;
                    // Exports the whole document as print-optimized content without bookmarks. The
                    // page numbers 1, 1 are ignored because the range is the whole document.
                    doc.ExportAsFixedFormat(outputPath,
                        WdExportFormat.wdExportFormatPDF,
                        false,
                        WdExportOptimizeFor.wdExportOptimizeForPrint,
                        WdExportRange.wdExportAllDocument, 1, 1,
                        WdExportItem.wdExportDocumentContent,
                        false, true,
                        WdExportCreateBookmarks.wdExportCreateNoBookmarks,
                        true, true, false, ref missing15);
                }
                catch (Exception ex)
                {
                    // A failure is only written to the console. The method still returns normally,
                    // leaving no PDF.
                    Console.WriteLine(ex.Message);

                }
                finally
                {
                    // Cleanup code.
                    object missing = System.Reflection.Missing.Value;
                    object missing1 = System.Reflection.Missing.Value;
                    object missing2 = System.Reflection.Missing.Value;
                    // doc stays null when Open threw, so there is nothing to close.
                    if (doc != null)
                    {
                        doc.Close(ref missing, ref missing1, ref missing2);
                    }
                    object missing3 = System.Reflection.Missing.Value;
                    object missing4 = System.Reflection.Missing.Value;
                    object missing5 = System.Reflection.Missing.Value;
                    // Quit runs even after a failed export so the hidden Word process does not
                    // linger.
                    wordapp.Quit(ref missing3, ref missing4, ref missing5);
                    // Deletes the temporary .doc on both success and failure.
                    System.IO.File.Delete(ProcessMain.ProInfo.ReportDirect + "Temp" + Title + ".doc");                
                }
            }
        }
        /// <summary>
        /// Static fields for the name and standard deviations of the worst line. They persist
        /// across calls and are not written by OutPutPDFReport.
        /// </summary>
        private static string worstLineName = "";
        private static double worstLine_xStd =0;
        private static double worstLine_yStd = 0;
        private static double worstLine_zStd = 0;
        private static double worstLine_Std =0;
        private static long worstLine_Ralative =0;

        /// <summary>
        /// The matching name and standard deviations for the worst point.
        /// </summary>
        private static string worstPtName = "";
        private static double worstPt_xStd = 0;
        private static double worstPt_yStd = 0;
        private static double worstPt_zStd = 0;
        private static double worstPt_Std = 0;  
        //判断工程文件是否选中
        public static bool isOutputProjectPro = true;
        //判断控制文件是否选中
        public static bool isOutputObsfile = true;
        //判断平差结果是否选中
        public static bool isOutputbsresult = true;
        //判断闭合环如果选中
        public static bool isOutputrtbsloop = true;
        //判断平差文件是否选中
        public static bool isOutputnetadjust = true;
        //判断平差详细信息是否选中
        public static bool isOutputAllDetailInfo = true;
    }
}
