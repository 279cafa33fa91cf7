/*
 * Writes baseline processing reports. OutPutDynamicWordReportPPK builds a Word document for a
 * kinematic PPK line in one pass. It writes the reference station block, then the coordinate
 * settings, then a table of stop (period) results and a table of go results, and saves the file at
 * the end. OutPutReport dispatches on the configured format. For Word it first sets the static
 * output path and clears the failure flag. ExportWordFile then starts a worker thread that runs
 * OutPutWordReport, shows a modal progress dialog, and afterwards the flag recorded by the worker
 * is checked.
 */
using System;
using System.Text;
using Graphic;
using QUADATIA.CoordLib;
using MELROTOR.Properties;

namespace MELROTOR
{   
    public partial class BaselineReportBuilder: iBuilder
    {
        /// <summary>
        /// Target path for the Word export. It is set by OutPutReport before the worker thread
        /// starts, and ExportWordFileThread reads it from here rather than from the argument
        /// object.
        /// </summary>
        public static string myoutputPath;
        /// <summary>
        /// Set by the worker thread when Word generation throws, and read by the calling thread
        /// after the progress dialog returns. Volatile keeps that cross-thread read from using a
        /// cached value.
        /// </summary>
        private static volatile bool myWordFailed;
        /// <summary>
        /// Runs synchronously on the caller's thread, with no exception handling of its own. A null
        /// reference anywhere in the line, header or project data will propagate to the caller.
        /// Nothing is written to disk until SaveWord at the end.
        /// </summary>
        public static void OutPutDynamicWordReportPPK(string Title, PostProcess.DynamicLine line, string outputPath, 
            PostProcess.PostProjectDoc ProcessMain)
        {   
            // CreateWord must run before any Write call, because every later step writes into the
            // document it creates.
            WordReportBuilder WBuilder = new WordReportBuilder();
            WBuilder.CreateWord();
           
            // Each label is padded to 40 characters so the values line up in one column. PadRight
            // never truncates, so a label longer than 40 simply pushes its value right.
            WBuilder.WriteTitleLine(Resources.lbReference.PadRight(40, ' '));
            WBuilder.WriteLine(Resources.lbMarkername.PadRight(40, ' ') +
                line.RefObsfile.ObsStationName);
            WBuilder.WriteLine(Resources.lbMarkercode.PadRight(40, ' ') +
                line.RefObsfile.OFileHeader.MarkerNumber);
            // Spatial and plane coordinates go through Unit.Convert from metres and are printed
            // with four decimals, so the report follows the unit selected in Unit.
            WBuilder.WriteLine((Resources.lbWGS84X + Unit.GetLabel("(m):")).PadRight(40, ' ') + 
                Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.x).ToString("f4"));
            WBuilder.WriteLine((Resources.lbWGS84Y + Unit.GetLabel("(m):")).PadRight(40, ' ') +
                Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.y).ToString("f4"));
            WBuilder.WriteLine((Resources.lbWGS84Z + Unit.GetLabel("(m):")).PadRight(40, ' ') +
                Unit.Convert("m", line.RefObsfile.ObsStation.WGSSpatialPosition.z).ToString("f4"));
            // Latitude and longitude are stored in radians and printed through Radian2DMS with
            // precision argument 3. Only the last flag differs: true for latitude, false for
            // longitude.
            WBuilder.WriteLine(Resources.lbWGS84latitude.PadRight(40, ' ') + 
                Coord.Radian2DMS(3, line.RefObsfile.ObsStation.WGSGeoPosition.b, true, true));
            WBuilder.WriteLine(Resources.lbWGS84longitude.PadRight(40, ' ') + 
                Coord.Radian2DMS(3, line.RefObsfile.ObsStation.WGSGeoPosition.l, true, false));
            WBuilder.WriteLine((Resources.lbWGS84height + Unit.GetLabel("(m):")).PadRight(40, ' ') + 
                Unit.Convert("m", line.RefObsfile.ObsStation.WGSGeoPosition.h).ToString("f4"));
            WBuilder.WriteLine((Resources.lbNorth + Unit.GetLabel("(m)")).PadRight(40, ' ') +
                Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.n).ToString("f4"));
            WBuilder.WriteLine((Resources.lbEast + Unit.GetLabel("(m)")).PadRight(40, ' ') +
                Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.e).ToString("f4"));
            WBuilder.WriteLine((Resources.lbUp + Unit.GetLabel("(m)")).PadRight(40, ' ') +
                Unit.Convert("m", line.RefObsfile.ObsStation.LocalPlanePosition.u).ToString("f4"));

            // Receiver and antenna details are taken from the reference observation file header.
            WBuilder.WriteLine(Resources.lbReceivertype.PadRight(40, ' ') + 
                line.RefObsfile.OFileHeader.rover.ReceiverType);
            WBuilder.WriteLine(Resources.lbReceiverversion.PadRight(40, ' ') + 
                line.RefObsfile.OFileHeader.rover.Version);
            WBuilder.WriteLine(Resources.lbReceiverSN.PadRight(40, ' ') + 
                line.RefObsfile.OFileHeader.RoverID);
            WBuilder.WriteLine(Resources.lbAntennatype.PadRight(40, ' ') + 
                line.RefObsfile.OFileHeader.ant.TYPE.ToString());
            WBuilder.WriteLine(Resources.lbAntennaSN.PadRight(40, ' ') + 
                line.RefObsfile.OFileHeader.ant.SERIAL_No);
            WBuilder.WriteLine((Resources.lbAntennaheight + Unit.GetLabel("(m)")).PadRight(40, ' ') +
                Unit.Convert("m", line.RefObsfile.OFileHeader.AntiHeight).ToString("f4"));
            // The antenna height measurement type is turned into display text by GetHTypeString.
            WBuilder.WriteLine(Resources.lbMeasuredto.PadRight(40, ' ') + 
                GetHTypeString(line.RefObsfile.OFileHeader.AntHType));
            // Move2End places the cursor after existing content, so the blank line and the next
            // section follow the text just written.
            WBuilder.Move2End();
            WBuilder.WriteLine(System.Environment.NewLine);

            // The ellipsoid is looked up in pEllipser by the datum's LocalEllips index. Name,
            // major axis and inverse flattening all come from that same entry.
            WBuilder.WriteTitleLine("2." + Resources.strCoordinateSetting);
            WBuilder.WriteLine(Tool.myPadLeft(
                Resources.strDatumName, 30) + ProcessMain.ProInfo.datumName);
            WBuilder.WriteLine(Tool.myPadLeft(Resources.strEllipsoid, 30)  
                + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].Name);
            WBuilder.WriteLine(Tool.myPadLeft(Resources.strMajorAxis, 30)  
                + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].A.ToString());
            WBuilder.WriteLine(Tool.myPadLeft(Resources.strInverseFlattenning, 30) 
                + ProcessMain.ProInfo.myTempPar.pEllipser[ProcessMain.ProInfo.myDatumPar.LocalEllips].F.ToString());
            WBuilder.WriteLine(Tool.myPadLeft(Resources.strGridFile, 30) 
                +  ProcessMain.ProInfo.myDatumPar.HGridFile);
            WBuilder.WriteLine(Tool.myPadLeft(Resources.strProjectionMethod, 30)
                + ProcessMain.ProInfo.myDatumPar.GetProjectionInfo());
            WBuilder.WriteLine("");
            WBuilder.Move2End();
            WBuilder.WriteLine(System.Environment.NewLine);

            // One table is written per DynamicSlovePPKResult in the list. Entries of any other
            // type are skipped, and each qualifying result gets its own header row.
            WBuilder.WriteTitleLine(Resources.strStopReport.PadRight(40, ' '));
            PostProcess.OnePeriodResult PeriodResult;
            PostProcess.DynamicSlovePPKResult resultLine;
            string strTop, strCont;
            int i, j;
            double b, l, h, N, dE, dU;
            var xyz = line.RefObsfile.ObsStation.WGSSpatialPosition;
            string strStatus;
            string strData;
            for(i=0;i<line.SolveResultManage.DynamicResultList.Count;i++)
            {
                // The is-check ensures the as-cast just after it is not null.
                if (line.SolveResultManage.DynamicResultList[i] is PostProcess.DynamicSlovePPKResult)
                {
                    resultLine = line.SolveResultManage.DynamicResultList[i] as PostProcess.DynamicSlovePPKResult;
                    // Sixteen right-aligned columns. Header and data rows share the same format
                    // string, so the widths must be changed in both places together.
                    strTop = string.Format(
                            "{0,5} {1,10} {2,25} {3,20} {4,10} {5,10} {6,10} {7,12} {8,15} {9,25} {10,25} {11,25} {12,25} {13,15} {14,15} {15,15}",
                                                    "ID",
                                                    Resources.strName,
                                                    Resources.lbStarttime,
                                                    Resources.strTimeSpan,
                                                    Resources.strStatus,
                                                    Resources.strMode,
                                                    "Ratio",
                                                    "RMS["+Unit.GetLabel("mm")+"]",
                                                    Resources.strHorizontalstd + Unit.GetLabel("(mm)"),
                                                    Resources.strVerticalStd + Unit.GetLabel("(mm)"),
                                                    "WGS84-B",
                                                    "WGS84-L",
                                                    "WGS84-H" + Unit.GetLabel("(m)"),
                                                    "North" + Unit.GetLabel("(m)"),
                                                    "East" + Unit.GetLabel("(m)"),
                                                    "Up" + Unit.GetLabel("(m)"));
                    // The second argument is passed to WriteLine for both header and data rows in
                    // the tables.
                    WBuilder.WriteLine(strTop, 10);
                    // IDs are numbered from 1 within each result table. For example, the third
                    // period prints ID 3.
                    for (j = 0; j < resultLine.PeriodResults.Count; j++)
                    {
                        PeriodResult = resultLine.PeriodResults[j];
                        b = PeriodResult.b;
                        l = PeriodResult.l;
                        h = PeriodResult.h;
                        N = PeriodResult.N;
                        dE = PeriodResult.E;
                        dU = PeriodResult.U;
                        strStatus = "";
                        // ResultCk maps 0 to not solved, 1 to solve failed, 2 to failed and 3 to
                        // passed. Any other value leaves the status column empty.
                        if (PeriodResult.ResultCk == 0)
                            strStatus = Resources.strNotSolved;
                        else if (PeriodResult.ResultCk == 1)
                            strStatus = Resources.strSolveFailed;
                        else if (PeriodResult.ResultCk == 2)
                            strStatus = Resources.strFailed;
                        else if (PeriodResult.ResultCk == 3)
                            strStatus = Resources.strPassed;
                        // The time span is EndTime minus StTime with one decimal. Ratio is divided
                        // by 10, so a stored 35 prints as 3.5. Rms and both standard deviations
                        // are divided by 10000 before Unit.Convert("mm"); for example, 25000
                        // becomes 2.5 before conversion and is shown with one decimal.
                        strData = string.Format(
                            "{0,5} {1,10} {2,25} {3,20} {4,10} {5,10} {6,10} {7,12} {8,15} {9,25} {10,25} {11,25} {12,25} {13,15} {14,15} {15,15}",
                                                (j+1).ToString(),                                         
                                                PeriodResult.PtName,
                                                Document.GetLocalTime(PeriodResult.StTime.datetime).ToString(),
                                                (PeriodResult.EndTime - PeriodResult.StTime).ToString("0.0"),
                                                strStatus,
                                                PeriodResult.GetStrSolveStaus(),
                                                (PeriodResult.Ratio/10.0).ToString("0.0"),
                                                Unit.Convert("mm", PeriodResult.Rms / 10000.0).ToString("f1"),
                                                Unit.Convert("mm", PeriodResult.Std_Hori / 10000.0).ToString("f1"),
                                                Unit.Convert("mm", PeriodResult.Std_Ver / 10000.0).ToString("f1"),
                                                Coord.Radian2DMS(3,b,true,true),
                                                Coord.Radian2DMS(3, l, true, false),
                                                Unit.Convert("m",h).ToString("f4"),
                                                Unit.Convert("m",N).ToString("f4"),
                                                Unit.Convert("m",dE).ToString("f4"),
                                                Unit.Convert("m",dU).ToString("f4"));
                        WBuilder.WriteLine(strData, 10);
                    }
                }
            }

            // The go table follows the stop table and uses the same per-result loop. It lists
            // GoResults, with a satellite count column in place of the time span.
            WBuilder.WriteTitleLine("4. PPK " + Resources.strGoReport.PadRight(40, ' '));
            PostProcess.OneRTKResult GoResult;
            
            for (i = 0; i < line.SolveResultManage.DynamicResultList.Count; i++)
            {
                if (line.SolveResultManage.DynamicResultList[i] is PostProcess.DynamicSlovePPKResult)
                {
                    resultLine = line.SolveResultManage.DynamicResultList[i] as PostProcess.DynamicSlovePPKResult;
                    // Fifteen columns. This table has no RMS or time-span column, so the header
                    // and data format strings differ from the stop table's.
                    strTop = string.Format(
                                            "{0,5} {1,10} {2,25} {3,10} {4,10} {5,10} {6,10} {7,15} {8,25} {9,25} {10,25} {11,25} {12,15} {13,15} {14,15}",
                                            "ID",
                                            Resources.strName,
                                            Resources.lbStarttime,
                                            Resources.strStatus,
                                            Resources.strMode,
                                            "Ratio",
                                            Resources.strSats,
                                            Resources.strHorizontalstd + Unit.GetLabel("(mm)"),
                                            Resources.strVerticalStd + Unit.GetLabel("(mm)"),
                                            "WGS84-B",
                                            "WGS84-L",
                                            "WGS84-H" + Unit.GetLabel("(m)"),
                                            "North" + Unit.GetLabel("(m)"),
                                            "East" + Unit.GetLabel("(m)"),
                                            "Up" + Unit.GetLabel("(m)"));
                    WBuilder.WriteLine(strTop, 10);
                    // Each GoResult gets its start time from Gt, not from a start/end pair.
                    for (j = 0; j < resultLine.GoResults.Count; j++)
                    {
                        GoResult = resultLine.GoResults[j];
                        b = GoResult.b;
                        l = GoResult.l;
                        h = GoResult.h;
                        N = GoResult.N;
                        dE = GoResult.E;
                        dU = GoResult.U;
                        strStatus = "";
                        if (GoResult.ResultCk == 0)
                            strStatus = Resources.strNotSolved;
                        else if (GoResult.ResultCk == 1)
                            strStatus = Resources.strSolveFailed;
                        else if (GoResult.ResultCk == 2)
                            strStatus = Resources.strFailed;
                        else if (GoResult.ResultCk == 3)
                            strStatus = Resources.strPassed;
                        // Ratio and standard deviations use the same scaling as the stop table:
                        // Ratio divided by 10, standard deviations divided by 10000 before
                        // conversion to millimetres.
                        strData = string.Format(
                                                "{0,5} {1,10} {2,25} {3,10} {4,10} {5,10} {6,10} {7,15} {8,25} {9,25} {10,25} {11,25} {12,15} {13,15} {14,15}",
                                                (j+1).ToString(),
                                                GoResult.PtName,
                                                Document.GetLocalTime(GoResult.Gt.datetime).ToString(),
                                                strStatus,
                                                GoResult.GetStrSolveStaus(),
                                                (GoResult.Ratio/10.0).ToString("0.0"),
                                                GoResult.SateNum.ToString(),
                                                Unit.Convert("mm",GoResult.Std_Hori/10000.0).ToString("f1"),
                                                Unit.Convert("mm",GoResult.Std_Ver/10000.0).ToString("f1"),
                                                Coord.Radian2DMS(3,b,true,true),
                                                Coord.Radian2DMS(3, l, true, false),
                                                Unit.Convert("m",h).ToString("f4"),
                                                Unit.Convert("m",N).ToString("f4"),
                                                Unit.Convert("m",dE).ToString("f4"),
                                                Unit.Convert("m",dU).ToString("f4"));
                        WBuilder.WriteLine(strData,10);
                    }
                }
            }
            // The document is saved only after both tables are written. An exception earlier in
            // the method means no file is saved.
            WBuilder.SaveWord(outputPath);
        }
        /// <summary>
        /// Returns false only on the Word path, and only when the worker thread recorded an
        /// exception. Text and HTML writers are called directly, so their exceptions propagate to
        /// the caller.
        /// </summary>
        public static bool OutPutReport(string Title, PostProcess.StaticLine line, 
            BaselineReportConfig cfg, out string outputPath)
        {
            // The out parameter must be assigned on every path. An unrecognised format falls
            // through the switch, returning true with an empty path.
            outputPath = "";
            // Each output path is the project's static report directory concatenated directly with
            // Title and the extension, so the directory string must already end with a separator.
            switch(cfg.format)
            {
                case "txt":
                    outputPath = Document.ProcessMain.ProInfo.ReportStaticDirect + Title + ".txt";
                    OutPutTxtReport(Title, line, cfg, outputPath);
                    break;
                case "html":
                    outputPath = Document.ProcessMain.ProInfo.ReportStaticDirect + Title + ".htm";
                    OutPutHtmlReport(Title, line, cfg, outputPath);
                    break;
                // The Word export packs its inputs into BSLReportArgs, which is handed to the
                // worker thread as its single object argument.
                case "word":
                    BSLReportArgs ra = new BSLReportArgs();
                    ra.line = line;
                    ra.cfg = cfg;
                    ra.Title = Title;
                    // The path is stored in the static field before the thread starts, because the
                    // worker reads it from there.
                    myoutputPath = Document.ProcessMain.ProInfo.ReportStaticDirect + Title + ".doc";
                    outputPath = myoutputPath;
                    // Reset before each export so a failure from an earlier call is not reported
                    // again.
                    myWordFailed = false;
                    ExportWordFile(ra);
                    // Checked only after ExportWordFile returns, which happens when the modal
                    // progress dialog closes.
                    if (myWordFailed)
                        return false;
                    break;
            }
            return true;
        }
        /// <summary>
        /// Starts the worker and then blocks the calling thread in ShowDialog. The thread is not
        /// joined here.
        /// </summary>
        private static void ExportWordFile(BSLReportArgs r)
        {
            System.Threading.Thread subThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ExportWordFileThread));
            // The worker gets the application's UI and formatting cultures. Resource strings and
            // number and date formatting in the report then follow the configured languages
            // instead of the new thread's defaults.
            subThread.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(Document.GetUILanguageString());
            subThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(Document.GetThreadLanguageString());
            subThread.Start(r);

            // The dialog is shown modally on the calling thread while the worker runs. Its title
            // is the "creating report" resource string.
            frmImportFiles importFlash = new frmImportFiles();
            importFlash.Text = Resources.strCreatingReport;
            importFlash.ShowDialog();
        }

        /// <summary>
        /// Runs on the worker thread. The argument must be a BSLReportArgs; any other object makes
        /// ra null, and the dereference inside the try then sets the failure flag.
        /// </summary>
        private static void ExportWordFileThread(object obj)
        {
            BSLReportArgs ra = obj as BSLReportArgs;
            // Start returns without waiting, so the caller goes on to create and show the progress
            // dialog during this 200 ms pause.
            System.Threading.Thread.Sleep(200);
            // KeepDataProcess is set to true here and is not reset in this method.
            Document.ProcessMain.KeepDataProcess = true;

            // A step message is posted before generation starts, and a matching one after it ends.
            Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(0, 1, 2, ""));

            // Any exception from Word generation is caught here and recorded, so the caller gets
            // false when the file was not written.
            try
            {
                // OutPutWordReport receives the shared static path rather than a path carried in
                // the argument object.
                OutPutWordReport(ra.Title, ra.line, ra.cfg, myoutputPath);
            }
            catch (Exception)
            {
                // Only the flag is recorded. The exception itself is discarded, so its message is
                // unavailable to the caller.
                myWordFailed = true;
            }
            // Posted whether or not the export threw, because the catch block swallows the
            // exception and execution continues here.
            Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(0, 1, 1, ""));

        }
    }
}
