/*
 * Writes a project report in text, HTML, Word or PDF form to the project's report directory under
 * the given title, and offers helpers that locate the worst repeat baseline and the worst loop
 * closure. Word export runs on a worker thread that takes the calling thread's UI and formatting
 * cultures, while a modal progress form blocks the caller. The Word target path reaches that
 * thread through the static myoutputPath field, so OutPutReport must set it before ExportWordFile
 * starts the thread.
 */
using System;


using System.Windows.Forms;
using System.Globalization;
using System.Threading;

namespace MELROTOR
{
    public partial class ProjectReportBuilder : iBuilder
    {
        /// <summary>
        /// Read by the Word worker thread. OutPutReport clears it on every call and fills it only
        /// for Word output.
        /// </summary>
        public static string myoutputPath;
        #region iBuilder Members
        /// <summary>
        /// Returns the index of the repeat baseline with the largest relativeError, or -1 when the
        /// list is empty. The strict comparison keeps the first of equal values; for errors 0.2,
        /// 0.5, 0.5 the result is 1.
        /// </summary>
        public static int FindWorstRepeatBaseline(PostProcess.PostProjectDoc ProcessMain)
        {
            int tempID=-1;
            if (ProcessMain.BsRepeatList.Count > 0)
            {
                tempID = 0;
                double tempRe = ProcessMain.BsRepeatList[0].relativeError;
             
                for (int i = 0; i < ProcessMain.BsRepeatList.Count; i++)
                {
                    if (tempRe < ProcessMain.BsRepeatList[i].relativeError )
                    {
                        tempRe = ProcessMain.BsRepeatList[i].relativeError;
                        tempID = i;
                    }
                }
            }
            return tempID;
        }
        /// <summary>
        /// Sets id1 to the loop index and id2 to the cell index of the cell with the largest
        /// Ws/avgLength ratio, or both to -1 when there are no loops.
        /// </summary>
        public static void FindWorstSynLoop(PostProcess.PostProjectDoc ProcessMain,ref int id1,ref int id2)
        {
            int tempID1 = -1;
            int tempID2 = -1;
            if (ProcessMain.SynchLoopList.Count > 0)
            {
                tempID1 = 0;
                tempID2 = 0;
                // Seeding from cell 0 of loop 0 requires that loop to have at least one cell. Cell
                // (0,0) is compared again in the scan, but the strict test leaves it unchanged.
                double tempRe = ProcessMain.SynchLoopList[tempID1].CelList[tempID2].Ws / ProcessMain.SynchLoopList[tempID1].CelList[tempID2].avgLength;
                for (int i = 0; i < ProcessMain.SynchLoopList.Count; i++)
                {
                    PostProcess.Loop curLoop = ProcessMain.SynchLoopList[i];
                    for (int j = 0; j < curLoop.CelList.Count; j++)
                    {
                        // A zero avgLength gives Infinity or NaN in double division. NaN never
                        // compares greater, so such a cell is never picked.
                        double temp = ProcessMain.SynchLoopList[i].CelList[j].Ws / ProcessMain.SynchLoopList[i].CelList[j].avgLength;
                        if (temp > tempRe)
                        {
                            tempRe = temp;
                            tempID1 = i;
                            tempID2 = j;
                        }
                    }
                }
            }
            id1 = tempID1;
            id2 = tempID2;
        }
        /// <summary>
        /// Same search as FindWorstSynLoop, run over the asynchronous loop list.
        /// </summary>
        public static void FindWorstASynLoop(PostProcess.PostProjectDoc ProcessMain, ref int id1, ref int id2)
        {
            int tempID1 = -1;
            int tempID2 = -1;
            if (ProcessMain.AsynchLoopList.Count > 0)
            {
                tempID1 = 0;
                tempID2 = 0;
                double tempRe = ProcessMain.AsynchLoopList[tempID1].CelList[tempID2].Ws / ProcessMain.AsynchLoopList[tempID1].CelList[tempID2].avgLength;
                for (int i = 0; i < ProcessMain.AsynchLoopList.Count; i++)
                {
                    PostProcess.Loop curLoop = ProcessMain.AsynchLoopList[i];
                    for (int j = 0; j < curLoop.CelList.Count; j++)
                    {
                        double temp = curLoop.CelList[j].Ws / curLoop.CelList[j].avgLength;
                        if (temp > tempRe)
                        {
                            tempRe = temp;
                            tempID1 = i;
                            tempID2 = j;
                        }
                    }
                }
            }
            id1 = tempID1;
            id2 = tempID2;
            
        }

       
       /// <summary>
       /// Each branch joins ReportDirect and Title with no separator added, so ReportDirect must
       /// already end with one. An unrecognised type leaves outputPath empty, and the method still
       /// returns true.
       /// </summary>
       static public bool OutPutReport(int type,string Title,PostProcess.PostProjectDoc ProcessMain, NetAdjust.NetAdjustMain AjustMain,out string outputPath, NetAdjust.NetAdjustConfig adjcfg)
        {
            outputPath = "";

            myoutputPath = "";
             switch (type)
             {
                 case (int)PrjReportArgs.OutReportType.TxtType:
                     {
                         outputPath = ProcessMain.ProInfo.ReportDirect + Title + ".txt";
                         OutPutTxtReport(Title, ProcessMain, AjustMain, outputPath, adjcfg);
                     } break;
                 case (int)PrjReportArgs.OutReportType.HtmType:
                     {
                         outputPath = ProcessMain.ProInfo.ReportDirect + Title + ".htm";
                         OutPutHtmlReport(Title, ProcessMain, AjustMain, outputPath, adjcfg);
                     } break;
                 case (int)PrjReportArgs.OutReportType.WordType:
                     {
                         PrjReportArgs r=new PrjReportArgs();
                         r.ProcessMain = ProcessMain;
                         r.AjustMain = AjustMain;
                         r.adjcfg = adjcfg;
                         r.Title = Title;
                         // Word output differs from the other branches: it stores the path in the
                         // static field, because the worker thread reads it from there.
                         myoutputPath = ProcessMain.ProInfo.ReportDirect + Title + ".doc";
                         outputPath = myoutputPath;
                         ExportWordFile(r);
                     } break;
                 case (int)PrjReportArgs.OutReportType.PDFType:
                     {
                         outputPath = ProcessMain.ProInfo.ReportDirect + Title + ".pdf";
                         OutPutPDFReport(Title, ProcessMain, AjustMain, outputPath, adjcfg);
                     } break;
             }
             return true;
        }
        static void ExportWordFile(PrjReportArgs r)
        {
            Thread reThread = new Thread(new ParameterizedThreadStart(ExportWordFileThread));
            // The new thread does not take these cultures by default, so they are set before Start
            // so that resources and number formats on the worker match the user's settings.
            reThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(Document.GetUILanguageString());
            reThread.CurrentCulture = CultureInfo.CreateSpecificCulture(Document.GetThreadLanguageString());
            reThread.Start(r);
            frmImportFiles Loadingfrm = new frmImportFiles();
            Loadingfrm.Text = Properties.Resources.strCreatingReport;
            // ShowDialog blocks until the form closes. The thread is aborted only when the form
            // returns Abort; any other result lets it run on.
            if (Loadingfrm.ShowDialog() == DialogResult.Abort)
                reThread.Abort();
        }
        static void ExportWordFileThread(object obj)
        {
            
            PrjReportArgs r = obj as PrjReportArgs;
            Thread.Sleep(200);
            // The begin and complete step messages bracket the export. The catch block swallows
            // any error, so the complete message is still posted after a failure, once the error
            // has been shown in a message box from this worker thread.
            Document.ProcessMain.KeepDataProcess = true;
            Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(0, 1, (int)PostProcess.ProStepEventArgs.StepType.BeginStep, ""));
            try
            {
                OutPutWordReport(r.Title, r.ProcessMain, r.AjustMain, myoutputPath, r.adjcfg);
            }
            catch (Exception e)
            {   MessageBox.Show(e.Message);}
            Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(0, 1, (int)PostProcess.ProStepEventArgs.StepType.StepComplete, ""));
            
        }
 
        #endregion

        
    }
}
