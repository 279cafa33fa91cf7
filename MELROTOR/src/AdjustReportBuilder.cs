using System;
using System.Text;
using System.Data;
using System.IO;
using NetAdjust;
using GPSData;
using Graphic;

namespace MELROTOR
{
    #region 报告内容构建器
    /// <summary>
    /// 报告内容构建器
    /// </summary>
    public class AdjustReportBuilder:iBuilder
    {           
        /// <summary>
        /// 输出平差报告
        /// </summary>
        public static bool OutPutReport(string Title, AdjustBaseResult result, AdjustReportConfig cfg, out string outputPath, NetAdjustConfig adjcfg)
        {
            // outputPath stays empty and the method still returns true when the format is not one
            // of "txt", "html" or "word".
            outputPath = "";
            // C# compares switch strings exactly and case-sensitively, so a format such as "TXT"
            // or "Html" matches no branch. It then falls through to return true with outputPath
            // still empty.
            switch (cfg.format)
            {
                case "txt":     //输出文本格式的报告
                    // The path is plain concatenation and no separator is added, so ProjectPath
                    // must already end with one. A ProjectPath of "proj/" and a Title of "Net1"
                    // give "proj/Net1.txt". Title is used unchanged as the file name, so a
                    // character that is not allowed in file names makes the StreamWriter throw.
                    outputPath = Document.AjustMain.ProjectPath + Title + ".txt";
                    // The text writer runs on this thread, so any exception it raises, such as an
                    // I/O error on open or write, leaves this method as an exception and does not
                    // become a false return.
                    OutPutTxtReport(Title, result, cfg, outputPath, adjcfg);
                    break;
                case "html":    //输出HTML格式的报告
                    // For HTML, outputPath names only the frameset page. The writer also creates
                    // menu.htm and main.htm in the same folder, and only the frameset path goes
                    // back to the caller.
                    outputPath = Document.AjustMain.ProjectPath + Title + ".htm";
                    OutPutHtmlReport(Title, result, cfg, outputPath, adjcfg);
                    break;
                case "word":    //输出word格式的报告
                    // ParameterizedThreadStart passes a single object, so the four report inputs
                    // travel together in one AdjReportArgs and the worker unpacks them again. The
                    // output path is the one value not carried here.
                    AdjReportArgs arg = new AdjReportArgs();
                    arg.adjcfg = adjcfg;
                    arg.cfg = cfg;
                    arg.result = result;
                    arg.Title = Title;
                    // The .doc extension is fixed here. The same string reaches SaveWord at the
                    // end of OutPutWordReport through myoutputPath, so the path returned to the
                    // caller and the path saved to match unless another export changes the field
                    // in between.
                    outputPath = Document.AjustMain.ProjectPath + Title + ".doc";
                    // The Word export runs on another thread, and AdjReportArgs carries no path,
                    // so the thread reads the target path from this static field. Starting a
                    // second Word export before the first has read it would switch both to the
                    // newer path.
                    myoutputPath = outputPath;

                    // The flag is cleared before each Word run, so a failure recorded by an
                    // earlier export cannot make this one return false.
                    myWordFailed = false;
                    // This call does not return until the progress dialog closes. The flag read
                    // next holds whatever the worker thread has written by that time.
                    ExportWordFile(arg);
                    // A true flag means OutPutWordReport threw somewhere between creating the
                    // document and saving it. outputPath has already been set, but no finished
                    // document can be assumed to be there.
                    if (myWordFailed)
                        return false;
                    break;
            }
            // A true result only means that no Word failure was recorded. A cancelled Word export
            // returns early without saving and still reaches this line with the flag false, so the
            // file named by outputPath may not exist.
            return true;
        }

        /// <summary>
        /// This holds the Word output path handed from OutPutReport to ExportWordFileThread. It is
        /// only assigned on the "word" branch.
        /// </summary>
        public static string myoutputPath = "";
        /// <summary>
        /// The worker thread writes this flag and the UI thread reads it after ShowDialog returns.
        /// Because the field is volatile, that read fetches the current value and not one the UI
        /// thread cached earlier.
        /// </summary>
        private static volatile bool myWordFailed;
        /// <summary>
        /// Builds the Word report on a worker thread while the calling thread blocks in a modal
        /// progress dialog. The call returns only when that dialog closes.
        /// </summary>
        private static void ExportWordFile(AdjReportArgs r)
        {
            //写出WORD文件
            System.Threading.Thread ot = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ExportWordFileThread));
            // A new thread does not take the caller's culture, so both cultures are set from the
            // application settings. Without this, resource strings and number formats in the
            // document could follow the system culture instead.
            ot.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(Document.GetUILanguageString());
            ot.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(Document.GetThreadLanguageString());

            // The worker is started before ShowDialog because ShowDialog blocks this thread until
            // the dialog is closed.
            ot.Start(r);
            // The same form type serves as the progress dialog here. Its caption is replaced with
            // the localized report-building text before it is shown, so the dialog does not keep
            // its own default title.
            frmImportFiles fifile = new frmImportFiles();
            fifile.Text = MELROTOR.Properties.Resources.strCreatingReport;              
            // ShowDialog runs its own message loop on this thread, so the dialog can repaint and
            // respond while the worker builds the document in the background.
            fifile.ShowDialog();           
        }
        /// <summary>
        /// Worker entry point. It clears the cancel flag, posts a step message before building the
        /// document and another after, and writes to the path in myoutputPath.
        /// </summary>
        private static void ExportWordFileThread(object obj)
        {
            // The as cast gives null when the argument is not an AdjReportArgs. The first use of r
            // is inside the try below, so that case becomes a caught NullReferenceException and a
            // false result. It does not become an unhandled exception, which on a worker thread
            // would end the process.
            AdjReportArgs r = obj as AdjReportArgs;

            // This 200 ms pause gives the modal dialog time to appear before the first progress
            // message is posted.
            System.Threading.Thread.Sleep(200);

            // OutPutWordReport checks this flag after each section and returns without saving once
            // it turns false. It has to be set to true here, or a flag left false by an earlier
            // run would stop the export after the first section.
            Document.ProcessMain.KeepDataProcess = true;
            Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(0, 1, 2, ""));
            // Every exception is caught and recorded, so the closing step message at the end always
            // posts even when Word fails, and OutPutReport returns false.
            try
            {
                // A cancel inside OutPutWordReport is a normal return and not an exception, so it
                // leaves myWordFailed false even though nothing was saved.
                AdjustReportBuilder.OutPutWordReport(r.Title, r.result, r.cfg, myoutputPath, r.adjcfg);
            }
            catch (System.Exception)
            {
                // This is the only place the failure flag is set. The exception object is
                // discarded, so its message and type never reach OutPutReport or its caller.
                myWordFailed = true;
            }
            Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(0, 1, 1, ""));
        }
        
        /// <summary>
        /// Finds the joined 2D baseline with the smallest length-to-error ratio, where the error is
        /// sqrt(sdN² + sdE²). For example, a length of 1000 m with sd 0.003 and 0.004 gives an
        /// error of 0.005 and a ratio of 200000. worstLine_zStd is never written here.
        /// </summary>
        public static void FindWeakestBaseline(Adjust2DResult result2, ref string worstLineName, ref double worstLine_xStd, ref double worstLine_yStd, ref double worstLine_zStd, ref double worstLine_Std, ref long worstLine_Ralative)
        {
            // If no line is joined, the outputs stay at name unchanged, Std 0 and ratio
            // long.MaxValue. The report then prints "1:" followed by that maximum value.
            worstLine_Std = 0;
            worstLine_Ralative = long.MaxValue;
            // The 2D overload walks Ajust2DLines only. The Lines list of the same result is not
            // examined, even though the report's baseline count comes from Lines.
            for (int i = 0; i < result2.Ajust2DLines.Count; i++)
            {
                // Lines left out of the adjustment are skipped, so they can never be reported as
                // the weakest baseline, however poor their values are.
                if (result2.Ajust2DLines[i].IsJoinAdjust)
                {
                    double x = result2.Ajust2DLines[i].Dx_Adjusted_STD;
                    double y = result2.Ajust2DLines[i].Dy_Adjusted_STD;
                    // Dx and Dy are the fields that the 2D report tables print under the DN and DE
                    // headers. As a result, worstLine_xStd ends up holding the sd shown as DN and
                    // worstLine_yStd the sd shown as DE.
                    double xy = Math.Sqrt(x * x + y * y);

                    // The cast truncates the ratio to a whole number, so 1000/0.0030001 comes out
                    // as 333322. Lines with equal truncated ratios keep the first one found,
                    // because the comparison is strict.
                    Int64 rtv = (Int64)(result2.Ajust2DLines[i].LineLength / xy);
                    if (rtv < worstLine_Ralative)
                    {
                        // The name and every sd output are replaced together in one block, so
                        // after the loop they always describe the same line.
                        worstLineName = result2.Ajust2DLines[i].LineName;
                        worstLine_xStd = x;
                        worstLine_yStd = y;
                        worstLine_Std = xy;
                        worstLine_Ralative = rtv;
                    }
                }
            }
        }
        /// <summary>
        /// This is the 3D form of the same search, with the error taken as sqrt(sdX² + sdY² +
        /// sdZ²). For example, sd 0.002, 0.003 and 0.006 give 0.007, and a 1400 m line then gives
        /// 1:200000.
        /// </summary>
        public static void FindWeakestBaseline(AdjustBaseResult result, ref string worstLineName, ref double worstLine_xStd, ref double worstLine_yStd, ref double worstLine_zStd, ref double worstLine_Std, ref long worstLine_Ralative)
        {
            // The outputs are reset before the loop, as in the 2D overload. The name and the three
            // axis sds keep whatever the caller passed until a joined line is found.
            worstLine_Std = 0;
            worstLine_Ralative = long.MaxValue;
            // The 3D overload reads result.Lines, the same list the report counts for its baseline
            // total and prints in the non-2D tables.
            for (int i = 0; i < result.Lines.Count; i++)
            {
                if (result.Lines[i].IsJoinAdjust)
                {
                    double x = result.Lines[i].DX_Adjusted_STD;
                    double y = result.Lines[i].DY_Adjusted_STD;
                    double z = result.Lines[i].DZ_Adjusted_STD;
                    // Worked example: sds of 0.003, 0.004 and 0.012 give sqrt(0.000009 + 0.000016
                    // + 0.000144) = sqrt(0.000169) = 0.013. A 2600 m line then gives a ratio of
                    // 200000.
                    double xyz = Math.Sqrt(x * x + y * y + z * z);

                    // The static type of the argument chooses the overload. A 2D result passed as
                    // AdjustBaseResult would therefore be searched here by its Lines list, so the
                    // writers cast to Adjust2DResult first when they want the 2D search.
                    Int64 rtv = (Int64)(result.Lines[i].LineLength / xyz);
                    if (rtv < worstLine_Ralative)
                    {
                        worstLineName = result.Lines[i].LineName;
                        worstLine_xStd = x;
                        worstLine_yStd = y;
                        // Only this overload writes worstLine_zStd. A 2D search leaves the Z value
                        // untouched, and the 2D summary rows leave that column out.
                        worstLine_zStd = z;
                        worstLine_Std = xyz;
                        worstLine_Ralative = rtv;
                    }
                }
            }
        }
        /// <summary>
        /// Finds the connected point with the largest error, where the error is sqrt of the summed
        /// diagonal variances of Dxyh. 2D results use only the first two diagonal entries and leave
        /// worstPt_zStd untouched. If no point is connected, the name is left as it was and Std is
        /// 0.
        /// </summary>
        public static void FindWeakestPoint(AdjustBaseResult result, ref string worstPtName, ref double worstPt_xStd, ref double worstPt_yStd, ref double worstPt_zStd, ref double worstPt_Std)
        {
            // The search starts at 0 and uses a strict greater-than test. A connected point whose
            // variances are all 0 is therefore never chosen, and among equal errors the first
            // point in the list wins.
            worstPt_Std = 0;
            for (int i = 0; i < result.Points.Count; i++)
            {
                AdjustPoint p = result.Points[i];
                // Unconnected points are skipped, and their Dxyh matrix is never read.
                if (result.Points[i].isConnected)
                {
                    // The type test runs for every point but gives the same answer each time, so a
                    // 2D result always takes this branch and any other result takes the three-axis
                    // branch.
                    if (result is Adjust2DResult)
                    {
                        // Dxyh holds variances, so each axis sd is the sqrt of one diagonal entry.
                        // Variances 9e-6 and 16e-6 give sqrt(25e-6) = 0.005.
                        double xy = Math.Sqrt(result.Points[i].Dxyh[0, 0] + result.Points[i].Dxyh[1, 1]);
                        if (xy > worstPt_Std)
                        {
                            worstPtName = result.Points[i].PName;
                            // Each axis sd is the root of its own diagonal variance. With 9e-6 and
                            // 16e-6 these are 0.003 and 0.004, beside the combined 0.005.
                            worstPt_xStd = Math.Sqrt(result.Points[i].Dxyh[0, 0]);
                            worstPt_yStd = Math.Sqrt(result.Points[i].Dxyh[1, 1]);
                            worstPt_Std = xy;
                        }
                    }
                    else
                    {
                        // All three diagonal variances are summed before the root is taken: 4e-6,
                        // 9e-6 and 36e-6 give sqrt(49e-6) = 0.007.
                        double xyz = Math.Sqrt(result.Points[i].Dxyh[0, 0] + result.Points[i].Dxyh[1, 1] + result.Points[i].Dxyh[2, 2]);
                        // As in the 2D branch the comparison is strict, so a later point with
                        // exactly the same error does not replace an earlier one.
                        if (xyz > worstPt_Std)
                        {
                            worstPtName = result.Points[i].PName;
                            worstPt_xStd = Math.Sqrt(result.Points[i].Dxyh[0, 0]);
                            worstPt_yStd = Math.Sqrt(result.Points[i].Dxyh[1, 1]);
                            worstPt_zStd = Math.Sqrt(result.Points[i].Dxyh[2, 2]);
                            worstPt_Std = xyz;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Formats the relative error as "1:N" with N = 1/(value*1e-6). A value of 5 gives
        /// 1:200000. The text is "0" when std is below 0.00005 or when value is not positive, which
        /// also keeps the division away from zero.
        /// </summary>
        private static string GetRtvStr(double value, double std)
        {
            // The threshold is compared with the combined sd the caller passes in. That sd is
            // built from the adjusted sds before any unit conversion, so the cut is in the same
            // units as those fields.
            if (std < 0.00005)
            {
                return "0"; 
            }
            else
            {
                // A negative or zero value also gives "0". A positive value such as 0.5 gives
                // 1/(0.5e-6) = 1:2000000, so smaller values give larger ratios.
                if (value > 0)
                {
                    // The long cast truncates, so a value of 3 gives 1:333333.
                    return "1:" + ((long)(1 / (value * 0.000001))).ToString();
                }
                else
                    return "0";
            }
        }
        /// <summary>
        /// Returns the localized yes/no text used in the Tau column.
        /// </summary>
        private static string GetBoolStr(bool value)
        {
            // Only the Tau columns use this localized Yes/No text. The chi-square test result
            // elsewhere is printed with bool.ToString() and is not localized.
            if (value)
            {
                return MELROTOR.Properties.Resources.strYes; 
            }
            else
            {
                return MELROTOR.Properties.Resources.strNo;
            }
        }
        #region HTML报告
        /// <summary>
        /// 输出HTML格式的报告
        /// </summary>
        public static void OutPutHtmlReport(string Title, AdjustBaseResult result, AdjustReportConfig cfg, string outputPath,NetAdjustConfig adjcfg)
        {
            // The weakest line and point values are only filled when the adjusted-baseline section
            // and the local NEU section are enabled. Otherwise the closing summary prints these
            // initial values.
            string worstLineName = "";
            double worstLine_xStd = 0;
            double worstLine_yStd = 0;
            double worstLine_zStd = 0;
            double worstLine_Std = 0;
            // This starts at 0, not long.MaxValue. When the adjusted-baseline section is off, the
            // summary prints "1:0" beside an empty name. When that section is on,
            // FindWeakestBaseline overwrites the value.
            long worstLine_Ralative = 0;
            string worstPtName = "";
            double worstPt_xStd = 0;
            double worstPt_yStd = 0;
            double worstPt_zStd = 0;
            double worstPt_Std = 0;

            // Only projModel 4 changes the output, by adding three factor columns to the local
            // N/E/U table. Every other value gives the seven-column form.
            int projModel = Document.ProcessMain.ProInfo.myDatumPar.ProjModel;
            // The ellipsoid is indexed by the project's local ellipsoid setting. A and F feed only
            // the scale-factor columns.
            double A = Document.ProcessMain.ProInfo.myTempPar.pEllipser[Document.ProcessMain.ProInfo.myDatumPar.LocalEllips].A;
            double F = Document.ProcessMain.ProInfo.myTempPar.pEllipser[Document.ProcessMain.ProInfo.myDatumPar.LocalEllips].F;
            // F is used as inverse flattening: b = a(F-1)/F = a(1 - 1/F). With a = 6378137 and F =
            // 298.257223563, b is about 6356752.314.
            double B = A * (F - 1) / F;
            // This is the second eccentricity squared, (a² - b²)/b². The ellipsoid above gives
            // about 0.0067395.
            double e2 = (A * A - B * B) / (B * B);
            // L0 and e2 affect the output only through GetUTMSacleFactor, in the projModel 4
            // factor columns.
            double L0 = Document.ProcessMain.ProInfo.myDatumPar.PPs.Lo;
            // The single index i is shared by every loop in this method. Each for statement resets
            // it to 0, so no section depends on where an earlier loop stopped.
            int i = 0;
            // One writer variable is reused for the three files in turn. Each file is closed
            // before the next is opened, so at most one of them is open at a time.
            StreamWriter s;

            // This frameset page loads menu.htm and main.htm from the same folder, so the two
            // files written below must keep those names. Reports written to one folder overwrite
            // each other's menu.htm and main.htm.
            s = new StreamWriter(outputPath, false, System.Text.Encoding.UTF8);
            s.WriteLine("<HTML>");
            s.WriteLine("<HEAD>");
            s.WriteLine("<TITLE>" + Title + "</TITLE>");
            // The left frame, which holds the menu, is 212 pixels wide, and the main report fills
            // the rest of the window.
            s.WriteLine("<FRAMESET COLS=\"212,*\">");
            s.WriteLine("<frame src=\"menu.htm\" name=\"contents\">");
            s.WriteLine("<frame src=\"main.htm\" name=\"main\">");
            s.WriteLine("<NOFRAMES>");
            s.WriteLine("<BODY BGCOLOR= FFFFFF TEXT=000000 BACKGROUND=>");
            s.WriteLine("<P>");
            s.WriteLine("</BODY>");
            s.WriteLine("<NOFRAMES>");
            s.WriteLine("</FRAMESET>");
            s.WriteLine("</HTML>");
            // Closing flushes the UTF-8 text and releases the frameset file before menu.htm is
            // opened with the same variable.
            s.Close();

            //生成菜单文件
            string outPutFile = Path.GetDirectoryName(outputPath) + "/menu.htm";
            // Append is false, so a menu.htm left by an earlier report in the same folder is
            // replaced and not extended.
            s = new StreamWriter(outPutFile, false, System.Text.Encoding.UTF8);
            s.WriteLine("<HTML>");
            s.WriteLine("<HEAD>");
            s.WriteLine("<TITLE>" + Title + "</TITLE>");
            // Each link below also names target="main" itself. That matches the frame name given
            // in the frameset, so clicked sections open in the report pane.
            s.WriteLine("<base target=\"MAIN\">");
            s.WriteLine("<BODY BGCOLOR= #FFFFFF TEXT=#000000 BACKGROUND=bg.jpg>");
            s.WriteLine("<font face=\"arial\">");
            // The localized contents heading sits at the top of the menu, above the table of
            // section links.
            s.WriteLine("<font size=+2><p><b>" + Properties.Resources.lbContent + "</b><hr></p></font>");
            s.WriteLine("<font size=-2>");
            s.WriteLine("<table width=100% frame=void rules=none>");
            s.WriteLine("<tr><td align=left colspan=2><a href=\"main.htm#reptitle0\" target=\"main\">" + Title + "</a></td></tr>");
            // Each menu entry shows only when its section is enabled in cfg, the same condition
            // that writes the section.
            if (cfg.BaselinesInputinWGS84)
            {
                s.WriteLine("<tr>");
                s.WriteLine("<td valign=top align=left><font size=-2>>></td>");
                // The anchor numbers 1 to 8 pair each link with an <A name=reptitleN> written into
                // main.htm. Renumbering on one side alone breaks that jump.
                s.WriteLine("<td align=left><a href=\"main.htm#reptitle1\" target=\"main\"><font size=-2>" + Properties.Resources.lbBaselinesInputinWGS84 + "</a></td></font>");
                s.WriteLine("</tr>");
            }
            if (cfg.WGS84ControlPointsInput)
            {
                s.WriteLine("<tr>");
                s.WriteLine("<td valign=top align=left><font size=-2>>></td>");
                s.WriteLine("<td align=left><a href=\"main.htm#reptitle2\" target=\"main\"><font size=-2>" + Properties.Resources.lbWGS84ControlPointsInput + "</a></td></font>");
                s.WriteLine("</tr>");
            }
            if (cfg.AdjustedBaselinesinWGS84)
            {
                s.WriteLine("<tr>");
                s.WriteLine("<td valign=top align=left><font size=-2>>></td>");
                s.WriteLine("<td align=left><a href=\"main.htm#reptitle3\" target=\"main\"><font size=-2>" + Properties.Resources.lbAdjustedBaselinesinWGS84 + "</a></td></font>");
                s.WriteLine("</tr>");
            }
            if (cfg.BaselineResiduals)
            {
                s.WriteLine("<tr>");
                s.WriteLine("<td valign=top align=left><font size=-2>>></td>");
                // Only the residuals label carries a "4." prefix. It appears here and in the
                // residual headings of all three writers, whichever sections come before it.
                s.WriteLine("<td align=left><a href=\"main.htm#reptitle4\" target=\"main\"><font size=-2>4." + Properties.Resources.lbBaselineResiduals + "</a></td></font>");
                s.WriteLine("</tr>");
            }
            if (cfg.AdjustedPointsinWGS84XYZ)
            {
                s.WriteLine("<tr>");
                s.WriteLine("<td valign=top align=left><font size=-2>>></td>");
                s.WriteLine("<td align=left><a href=\"main.htm#reptitle5\" target=\"main\"><font size=-2>" + Properties.Resources.lbAdjustedPointsinWGS84XYZ + "</a></td></font>");
                s.WriteLine("</tr>");
            }
            if (cfg.AdjustedPointsinWGS84BLH)
            {
                s.WriteLine("<tr>");
                s.WriteLine("<td valign=top align=left><font size=-2>>></td>");
                s.WriteLine("<td align=left><a href=\"main.htm#reptitle6\" target=\"main\"><font size=-2>" + Properties.Resources.lbAdjustedPointsinWGS84BLH + "</a></td></font>");
                s.WriteLine("</tr>");
            }
            if (cfg.AdjustedPointsinLocalNEU)
            {
                s.WriteLine("<tr>");
                s.WriteLine("<td valign=top align=left><font size=-2>>></td>");
                s.WriteLine("<td align=left><a href=\"main.htm#reptitle7\" target=\"main\"><font size=-2>" + Properties.Resources.lbAdjustedPointsinLocalNEU + "</a></td></font>");
                s.WriteLine("</tr>");
            }
            
            // This link is written unconditionally because the weakest-baseline section is always
            // written.
            s.WriteLine("<tr>");
            s.WriteLine("<td valign=top align=left><font size=-2>>></td>");
            s.WriteLine("<td align=left><a href=\"main.htm#reptitle8\" target=\"main\"><font size=-2>" + Properties.Resources.lbweakestBaselineandPoint + "</a></td></font>");
            s.WriteLine("</tr>");
            // This closes the table, font, body and html elements opened above. The file is then
            // closed before main.htm is written.
            s.WriteLine("</table></font></body></html>");
            s.Close();
            
            //生成主要报告文件
            string outPutFile2 = Path.GetDirectoryName(outputPath) + "/main.htm";
            // main.htm is overwritten each time, like the other two pages, and uses the same UTF-8
            // encoding.
            s = new StreamWriter(outPutFile2, false, System.Text.Encoding.UTF8);
            s.WriteLine("<HTML>");
            s.WriteLine("<HEAD>");
            s.WriteLine("<TITLE>" + Title + "</TITLE>");
            // The stylesheet sets 9-point text for every table in the page, which covers all the
            // section tables below as well as this summary.
            s.WriteLine("<STYLE type=text/css>TABLE {\tFONT-SIZE: 9pt}</STYLE>");
            s.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
            s.WriteLine("<TBODY>");
            s.WriteLine("<TR>");
            // The summary table has a name column and a value column, with one row per statistic.
            s.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strName + "</TH>");
            s.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strValue + "</TH>");
            s.WriteLine("</THEAD>");

            s.WriteLine("<TR>");
            s.WriteLine("<TD vAlign=center align=left><A>" + Properties.Resources.strNumberofGPSBaselines + "</A></TD>");
            // Lines.Count counts every baseline, joined or not, and is used even for 2D results,
            // whose tables list Ajust2DLines instead. Points.Count likewise includes unconnected
            // points.
            s.WriteLine("<TD vAlign=center align=left>" + result.Lines.Count.ToString() + "</TD>");
            s.WriteLine("</TR>");
            s.WriteLine("<TR>");
            s.WriteLine("<TD vAlign=center align=left><A>" + Properties.Resources.strNumberofAdjustedPoints + "</A></TD>");
            s.WriteLine("<TD vAlign=center align=left>" + result.Points.Count.ToString() + "</TD>");
            s.WriteLine("</TR>");
            s.WriteLine("<TR>");
            s.WriteLine("<TD vAlign=center align=left><A>" + Properties.Resources.strConfidencelevel + "</A></TD>");
            // Code point 0x3C3 is the Greek small sigma, so the confidence level reads as a
            // multiple of sigma.
            s.WriteLine("<TD vAlign=center align=left>" + adjcfg.BSStdLoef.ToString("f2") + (char)0x3c3 + "</TD>");
            s.WriteLine("</TR>");
            s.WriteLine("<TR>");
            s.WriteLine("<TD vAlign=center align=left><A>" + Properties.Resources.strSignificanceLevelforTauTest + "</A></TD>");
            // The stored level is printed with two decimals and a percent sign, with no scaling: 5
            // prints "5.00%" and 0.05 prints "0.05%".
            s.WriteLine("<TD vAlign=center align=left>" + adjcfg.SignificaceLevel.ToString("f2") + "%</TD>");
            s.WriteLine("</TR>");
            s.WriteLine("<TR>");
            s.WriteLine("<TD vAlign=center align=left><A>" + Properties.Resources.strRatioofStandardErrorofUnitWeight + "</A></TD>");
            s.WriteLine("<TD vAlign=center align=left>" + result.FCB.ToString("f4") + "</TD>");
            s.WriteLine("</TR>");

            s.WriteLine("<TR>");
            s.WriteLine("<TD vAlign=center align=left><A>" + Properties.Resources.strx2TestValue + "</A></TD>");
            // The test value and both limits below use four decimals, so the value can be compared
            // with the range digit by digit.
            s.WriteLine("<TD vAlign=center align=left>" + result.X2CheckValue.ToString("f4") + "</TD>");
            s.WriteLine("</TR>");
            s.WriteLine("<TR>");
            s.WriteLine("<TD vAlign=center align=left><A>" + Properties.Resources.strx2TestRange + "</A></TD>");
            // The two limits are printed first and second with a dash between them.
            s.WriteLine("<TD vAlign=center align=left>" + result.X2CheckLimit[0].ToString("f4") + "  -   " + result.X2CheckLimit[1].ToString("f4") + "</TD>");
            s.WriteLine("</TR>");
            s.WriteLine("<TR>");
            s.WriteLine("<TD vAlign=center align=left><A>" + Properties.Resources.strx2TestResult + "</A></TD>");
            // bool.ToString() writes "True" or "False" in every language, unlike the Yes/No text
            // that the Tau columns get from GetBoolStr.
            s.WriteLine("<TD vAlign=center align=left>" + result.IsX2checkEligible.ToString() + "</TD>");
            s.WriteLine("</TR>");
            s.WriteLine("</TR></TBODY></TABLE>");
            // 2D results also print their Helmert and height-fitting parameters. Local-constrained
            // results print the 3D Helmert parameters only when isCalcuedSevenParm is set. The TXT
            // and Word reports repeat the same rule.
            if (result is Adjust2DResult)
            {
                // After the is test, the as cast always gives a non-null r.
                Adjust2DResult r = result as Adjust2DResult;
                // myPadLeft pads the label to 60 characters. Outside a <Pre> block the browser
                // collapses repeated spaces, so the padding does not show in the page.
                s.WriteLine("<P><B>" + Tool.myPadLeft(MELROTOR.Properties.Resources.str2dherlmertpara, 60) + "<P>");
                // The parameter text goes inside a <Pre> block, which keeps the line breaks and
                // spacing produced by GetString.
                s.WriteLine("<Pre style='font-size:12px'>" + r.newDatumPar.FPs.GetString() + "<P>");
                s.WriteLine("<P><B>" + Tool.myPadLeft(MELROTOR.Properties.Resources.strHeightFittingParameter, 60) + "<P>");
                // Height-fitting parameters are printed only for 2D results, after the 2D Helmert
                // set.
                s.WriteLine("<Pre style='font-size:12px'>" + r.newDatumPar.HPs.GetString() + "<P>");
            }
            if (result is AdjustLocalConstrantResult)
            {
                AdjustLocalConstrantResult r = result as AdjustLocalConstrantResult;
                // Without isCalcuedSevenParm, a local-constrained report prints no datum
                // parameters at all.
                if (r.isCalcuedSevenParm)
                {
                    s.WriteLine("<P><B>" + Tool.myPadLeft(MELROTOR.Properties.Resources.str3dherlmertpara, 60) + "<P>");
                    // SPs is the parameter set printed under the 3D Helmert heading.
                    s.WriteLine("<Pre style='font-size:12px'>" + r.newDatumPar.SPs.GetString() + "<P>");
                }
            }
            if (cfg.BaselinesInputinWGS84)
            {
                // 2D results list N/E components from Ajust2DLines. All other results list X/Y/Z
                // components from Lines. The same split applies to every baseline section.
                if (result is Adjust2DResult)
                {
                    Adjust2DResult r = result as Adjust2DResult;
                    // The anchor name reptitle1 is the target of the matching link in menu.htm.
                    s.WriteLine("<P><A name=reptitle1><BR><FONT size=+2><B>" + Properties.Resources.lbBaselinesInputinWGS84 + "</A><P>");
                    s.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
                    s.WriteLine("<TBODY>");
                    s.WriteLine("<TR>");
                    s.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strBaselines + "</TH>");
                    // Tau is a literal header, not a resource string, so it reads the same in
                    // every language.
                    s.WriteLine("<TH vAlign=center align=right>Tau</TH>");
                    // ulabel first holds the metre label for the component column, then is
                    // reassigned to the millimetre label used by the two sd headers. The second
                    // component header therefore calls GetLabel("m") again.
                    string ulabel = Unit.GetLabel("m");
                    s.WriteLine("<TH vAlign=center align=right>DN" + "(" + ulabel + ")" + "</TH>");
                    string ustd = Properties.Resources.strStdDev;
                    ulabel = Unit.GetLabel("mm");
                    s.WriteLine("<TH vAlign=center align=right>" + ustd + "(" + ulabel + ")" + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>DE" + "(" + Unit.GetLabel("m") + ")" + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + ustd + "(" + ulabel + ")" + "</TH>");
                    s.WriteLine("</THEAD>");
                    // The loop does not test IsJoinAdjust, so a line left out of the adjustment
                    // still gets a full row and its Tau colour.
                    for (i = 0; i < r.Ajust2DLines.Count; i++)
                    {
                        // Rows that fail the Tau test get the #FFC8C8 background. The cells are
                        // otherwise identical to a passing row.
                        if (r.Ajust2DLines[i].IsTauEigible)
                        {
                            s.WriteLine("<TR>");
                            s.WriteLine("<TD vAlign=center align=left><A>" + r.Ajust2DLines[i].LineName + "</A></TD>");
                            // In this branch the Tau cell always shows the Yes text, because the
                            // branch is only taken when IsTauEigible is true.
                            s.WriteLine("<TD vAlign=center align=right>" + GetBoolStr(r.Ajust2DLines[i].IsTauEigible) + "</TD>");
                            // Dx is shown under the DN header and Dy under DE, and the sd columns
                            // follow the same pairing.
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", r.Ajust2DLines[i].Dx).ToString("f4") + "</TD>");
                            // Values are converted with Unit.Convert, so the displayed unit
                            // follows the unit labels in the headers. Metres use four decimals and
                            // millimetres use the shared precision_mm format.
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", r.Ajust2DLines[i].Dx_Input_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", r.Ajust2DLines[i].Dy).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", r.Ajust2DLines[i].Dy_Input_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("</TR>");
                        }
                        else
                        {
                            // Only the row tag differs from the passing branch. The two blocks
                            // must keep the same cells in the same order, or failing rows would
                            // shift against the header.
                            s.WriteLine("<TR bgcolor=#FFC8C8>");
                            s.WriteLine("<TD vAlign=center align=left><A>" + r.Ajust2DLines[i].LineName + "</A></TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + GetBoolStr(r.Ajust2DLines[i].IsTauEigible) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", r.Ajust2DLines[i].Dx).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", r.Ajust2DLines[i].Dx_Input_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", r.Ajust2DLines[i].Dy).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", r.Ajust2DLines[i].Dy_Input_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("</TR>");
                        }
                    }
                    s.WriteLine("</TR></TBODY></TABLE>");
                }
                else
                {
                    // The 3D form is the same table with a third component and its sd, eight
                    // columns in all.
                    s.WriteLine("<P><A name=reptitle1><BR><FONT size=+2><B>" + Properties.Resources.lbBaselinesInputinWGS84 + "</A><P>");
                    s.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
                    s.WriteLine("<TBODY>");
                    s.WriteLine("<TR>");
                    s.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strBaselines + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>Tau</TH>");
                    string ulabel = Unit.GetLabel("m");
                    s.WriteLine("<TH vAlign=center align=right>DX"  + "(" + ulabel + ")" + "</TH>");
                    string ustd = Properties.Resources.strStdDev;
                    ulabel = Unit.GetLabel("mm");
                    s.WriteLine("<TH vAlign=center align=right>" + ustd + "(" + ulabel + ")" + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>DY" + "(" + Unit.GetLabel("m") + ")" + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + ustd + "(" + ulabel + ")" + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>DZ" + "(" + Unit.GetLabel("m") + ")" + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + ustd + "(" + ulabel + ")" + "</TH>");
                    s.WriteLine("</THEAD>");
                    // The loop reads result.Lines, the list whose count appears in the summary
                    // table above.
                    for (i = 0; i < result.Lines.Count; i++)
                    {
                        if (result.Lines[i].IsTauEigible)
                        {
                            s.WriteLine("<TR>");
                            s.WriteLine("<TD vAlign=center align=left><A>" + result.Lines[i].LineName + "</A></TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + GetBoolStr(result.Lines[i].IsTauEigible) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DX).ToString("f4") + "</TD>");
                            // The sds here come from the *_Input_STD fields, the values before
                            // adjustment. The adjusted section later shows *_Adjusted_STD.
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DX_Input_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DY).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DY_Input_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DZ).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DZ_Input_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("</TR>");
                        }
                        else
                        {
                            s.WriteLine("<TR bgcolor=#FFC8C8>");
                            s.WriteLine("<TD vAlign=center align=left><A>" + result.Lines[i].LineName + "</A></TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + GetBoolStr(result.Lines[i].IsTauEigible) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DX).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DX_Input_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DY).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DY_Input_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DZ).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DZ_Input_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("</TR>");
                        }
                    }
                    s.WriteLine("</TR></TBODY></TABLE>");
                }
            }
            
            if (cfg.WGS84ControlPointsInput)
            {
                // The heading and anchor are written for every result type, so the menu link
                // always finds its target when this flag is on.
                s.WriteLine("<P><A name=reptitle2><BR><FONT size=+2><B>" + Properties.Resources.lbWGS84ControlPointsInput + "</A><P>");
                // Free-network results get the section heading only and no table.
                if (result is AdjustFreeResult)
                {

                }
                else if (result is AdjustWGS84ConstrantResult)
                {
                    s.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
                    s.WriteLine("<TBODY>");
                    s.WriteLine("<TR>");
                    s.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.lbStationName + "</TH>");
                    // One header serves both coordinate forms below, so a column holds X or
                    // latitude depending on each point's WgsCoordType.
                    s.WriteLine("<TH vAlign=center align=right>X/Lat</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_X(" + Unit.GetLabel("mm") + ")" + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>Y/Lon</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_Y(" + Unit.GetLabel("mm") + ")" + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>Z/H</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_Z(" + Unit.GetLabel("mm") + ")" + "</TH>");
                    s.WriteLine("</THEAD>");
                    // UsedPoints is walked here, not Points, and only points with a related
                    // control record can add a row.
                    for (i = 0; i < result.UsedPoints.Count; i++)
                    {
                        // Only used points whose control record is WGS84-controlled are listed.
                        // Points without RelatedCP are skipped.
                        if (result.UsedPoints[i].RelatedCP != null && result.UsedPoints[i].RelatedCP.IsWGS84Controled)
                        {
                            ControlPoint cp = result.UsedPoints[i].RelatedCP;
                            // WgsCoordType 0 writes the cartesian X/Y/Z. Any other value writes
                            // latitude and longitude as DMS plus the ellipsoidal height. The
                            // X/Lat-style headers cover both forms.
                            if (cp.WgsCoordType == 0)
                            {
                                s.WriteLine("<TR>");
                                s.WriteLine("<TD vAlign=center align=left><A>" + cp.PointName + "</A></TD>");
                                s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", cp.WGS84SpaPos.x).ToString("f4") + "</TD>");
                                // WGS84ControlStd holds three sds in column order: index 0 beside
                                // the first coordinate, 1 beside the second and 2 beside the
                                // third. The geographic form uses the same indices.
                                s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", cp.WGS84ControlStd[0]).ToString(iBuilder.precision_mm) + "</TD>");
                                s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", cp.WGS84SpaPos.y).ToString("f4") + "</TD>");
                                s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", cp.WGS84ControlStd[1]).ToString(iBuilder.precision_mm) + "</TD>");
                                s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", cp.WGS84SpaPos.z).ToString("f4") + "</TD>");
                                s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", cp.WGS84ControlStd[2]).ToString(iBuilder.precision_mm) + "</TD>");
                                s.WriteLine("</TR>");
                            }
                            else
                            {
                                s.WriteLine("<TR>");
                                s.WriteLine("<TD vAlign=center align=left><A>" + cp.PointName + "</A></TD>");
                                // Radian2DMS takes radians. The last argument is true for latitude
                                // and false for longitude.
                                s.WriteLine("<TD vAlign=center align=right>" + QUADATIA.CoordLib.Coord.Radian2DMS(3,cp.WGS84GeoPos.b, true, true) + "</TD>");
                                s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", cp.WGS84ControlStd[0]).ToString(iBuilder.precision_mm) + "</TD>");
                                s.WriteLine("<TD vAlign=center align=right>" + QUADATIA.CoordLib.Coord.Radian2DMS(3, cp.WGS84GeoPos.l, true, false) + "</TD>");
                                s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", cp.WGS84ControlStd[1]).ToString(iBuilder.precision_mm) + "</TD>");
                                // In the geographic form the height is converted as a length in
                                // metres. The two angles are formatted as DMS text with no unit
                                // conversion.
                                s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", cp.WGS84GeoPos.h).ToString("f4") + "</TD>");
                                s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", cp.WGS84ControlStd[2]).ToString(iBuilder.precision_mm) + "</TD>");
                                s.WriteLine("</TR>");
                            }
                        }
                    }
                }
                else if (result is AdjustLocalConstrantResult || result is Adjust2DResult)
                {
                    s.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
                    s.WriteLine("<TBODY>");
                    s.WriteLine("<TR>");
                    s.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.lbStationName + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>N(" + Unit.GetLabel("m") + ")" + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_N(" + Unit.GetLabel("mm") + ")" + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>E(" + Unit.GetLabel("m") + ")" + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_E(" + Unit.GetLabel("mm") + ")" + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>U(" + Unit.GetLabel("m") + ")" + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_U(" + Unit.GetLabel("mm") + ")" + "</TH>");
                    s.WriteLine("</THEAD>");
                    for (i = 0; i < result.UsedPoints.Count; i++)
                    {
                        // Local and 2D results list the local N/E/U control values of points
                        // marked IsLocalControled.
                        if (result.UsedPoints[i].RelatedCP != null && result.UsedPoints[i].RelatedCP.IsLocalControled)
                        {
                            ControlPoint cp = result.UsedPoints[i].RelatedCP;

                            s.WriteLine("<TR>");
                            s.WriteLine("<TD vAlign=center align=left><A>" + cp.PointName + "</A></TD>");
                            // LocalPos gives the n, e and u values, and LocalControlStd gives
                            // their sds at index 0 to 2 in that order.
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", cp.LocalPos.n).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", cp.LocalControlStd[0]).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", cp.LocalPos.e).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", cp.LocalControlStd[1]).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", cp.LocalPos.u).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", cp.LocalControlStd[2]).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("</TR>");
                        }
                    }
                }
                // This call comes after all three branches, so it runs for every result type,
                // including the free-network case that opened no table.
                HtmlHelper.WriteTableClose(s);
            }
            if (cfg.AdjustedBaselinesinWGS84)
            {
                if (result is Adjust2DResult)
                {
                    Adjust2DResult r = result as Adjust2DResult;
                    // The weakest baseline is computed here, so the summary at the end depends on
                    // this section being enabled.
                    FindWeakestBaseline(r, ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);
                    s.WriteLine("<P><A name=reptitle3><BR><FONT size=+2><B>" + Properties.Resources.lbAdjustedBaselinesinWGS84 + "</A><P>");
                    s.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
                    s.WriteLine("<TBODY>");
                    s.WriteLine("<TR>");
                    s.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strBaselines + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>Tau</TH>");
                    s.WriteLine("<TH vAlign=center align=right>DN(" + Unit.GetLabel("m") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_DN(" + Unit.GetLabel("mm") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>DE(" + Unit.GetLabel("m") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_DE(" + Unit.GetLabel("mm") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strBslength + Unit.GetLabel("(m)") + "</TH>");
                    // lbRtvError heads the ratio column that GetRtvStr fills for each row.
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.lbRtvError + "</TH>");
                    s.WriteLine("</THEAD>");
                    for (i = 0; i < r.Ajust2DLines.Count; i++)
                    {
                        // This combined sd gates GetRtvStr, so a line whose adjusted sds are all
                        // near zero shows "0" instead of a ratio.
                        double std = Math.Sqrt(r.Ajust2DLines[i].Dx_Adjusted_STD * r.Ajust2DLines[i].Dx_Adjusted_STD +
                                               r.Ajust2DLines[i].Dy_Adjusted_STD * r.Ajust2DLines[i].Dy_Adjusted_STD);
                        if (r.Ajust2DLines[i].IsTauEigible)
                        {
                            s.WriteLine("<TR>");
                            s.WriteLine("<TD vAlign=center align=left><A>" + r.Ajust2DLines[i].LineName + "</A></TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + GetBoolStr(r.Ajust2DLines[i].IsTauEigible) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", r.Ajust2DLines[i].Dx_Adjusted).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", r.Ajust2DLines[i].Dx_Adjusted_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", r.Ajust2DLines[i].Dy_Adjusted).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", r.Ajust2DLines[i].Dy_Adjusted_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            // The length uses the shared precision_m format, not the fixed four
                            // decimals of the components.
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", r.Ajust2DLines[i].AdjustedLineLength).ToString(iBuilder.precision_m) + "</TD>");
                            // GetRtvStr reads RalativeError as parts per million, so 5 becomes
                            // 1:200000. The table ratio comes from this stored value, while
                            // FindWeakestBaseline recomputes length divided by combined sd, so the
                            // summary ratio need not match any row here.
                            s.WriteLine("<TD vAlign=center align=right>" + GetRtvStr(r.Ajust2DLines[i].RalativeError, std) + "</TD>");
                            s.WriteLine("</TR>");
                        }
                        else
                        {
                            s.WriteLine("<TR bgcolor=#FFC8C8>");
                            s.WriteLine("<TD vAlign=center align=left><A>" + r.Ajust2DLines[i].LineName + "</A></TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + GetBoolStr(r.Ajust2DLines[i].IsTauEigible) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", r.Ajust2DLines[i].Dx_Adjusted).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", r.Ajust2DLines[i].Dx_Adjusted_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", r.Ajust2DLines[i].Dy_Adjusted).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", r.Ajust2DLines[i].Dy_Adjusted_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", r.Ajust2DLines[i].AdjustedLineLength).ToString(iBuilder.precision_m) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + GetRtvStr(r.Ajust2DLines[i].RalativeError, std) + "</TD>");
                            s.WriteLine("</TR>");
                        }
                    }
                    s.WriteLine("</TR></TBODY></TABLE>");
                }
                else
                {
                    // The 3D search runs over Lines, the same list this table prints. It runs
                    // before the heading, so the summary values are fixed before any row is
                    // written.
                    FindWeakestBaseline(result, ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);
                    s.WriteLine("<P><A name=reptitle3><BR><FONT size=+2><B>" + Properties.Resources.lbAdjustedBaselinesinWGS84 + "</A><P>");
                    s.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
                    s.WriteLine("<TBODY>");
                    s.WriteLine("<TR>");
                    s.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strBaselines + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>Tau</TH>");
                    s.WriteLine("<TH vAlign=center align=right>DX(" + Unit.GetLabel("m") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_DX(" + Unit.GetLabel("mm") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>DY(" + Unit.GetLabel("m") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_DY(" + Unit.GetLabel("mm") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>DZ(" + Unit.GetLabel("m") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_DZ(" + Unit.GetLabel("mm") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strBslength + Unit.GetLabel("(m)") + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.lbRtvError + "</TH>");
                    s.WriteLine("</THEAD>");
                    for (i = 0; i < result.Lines.Count; i++)
                    {
                        // Worked example: adjusted sds of 0.001, 0.002 and 0.002 give
                        // sqrt(0.000009) = 0.003. That is above the 0.00005 cut, so the ratio is
                        // shown.
                        double std = Math.Sqrt(result.Lines[i].DX_Adjusted_STD * result.Lines[i].DX_Adjusted_STD +
                                               result.Lines[i].DY_Adjusted_STD * result.Lines[i].DY_Adjusted_STD +
                                               result.Lines[i].DZ_Adjusted_STD * result.Lines[i].DZ_Adjusted_STD);
                        if (result.Lines[i].IsTauEigible)
                        {
                            s.WriteLine("<TR>");
                            s.WriteLine("<TD vAlign=center align=left><A>" + result.Lines[i].LineName + "</A></TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + GetBoolStr(result.Lines[i].IsTauEigible) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DX_Adjusted).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DX_Adjusted_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DY_Adjusted).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DY_Adjusted_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DZ_Adjusted).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DZ_Adjusted_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].AdjustedLineLength).ToString(iBuilder.precision_m) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + GetRtvStr(result.Lines[i].RalativeError, std) + "</TD>");
                            s.WriteLine("</TR>");
                        }
                        else
                        {
                            s.WriteLine("<TR bgcolor=#FFC8C8>");
                            s.WriteLine("<TD vAlign=center align=left><A>" + result.Lines[i].LineName + "</A></TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + GetBoolStr(result.Lines[i].IsTauEigible) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DX_Adjusted).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DX_Adjusted_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DY_Adjusted).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DY_Adjusted_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DZ_Adjusted).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DZ_Adjusted_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].AdjustedLineLength).ToString(iBuilder.precision_m) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + GetRtvStr(result.Lines[i].RalativeError, std) + "</TD>");
                            s.WriteLine("</TR>");
                        }
                    }
                    s.WriteLine("</TR></TBODY></TABLE>");
                }
            }
            // The HTML residual tables have no Tau column, unlike the text and Word versions.
            // Failing rows are marked only by the row colour.
            if (cfg.BaselineResiduals)
            {
                if (result is Adjust2DResult)
                {
                    Adjust2DResult r = result as Adjust2DResult;

                    s.WriteLine("<P><A name=reptitle4><BR><FONT size=+2><B>4." + Properties.Resources.lbBaselineResiduals + "</A><P>");
                    s.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
                    s.WriteLine("<TBODY>");
                    s.WriteLine("<TR>");
                    s.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strBaselines + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>VDN(" + Unit.GetLabel("m") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_VDN(" + Unit.GetLabel("mm") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>VDE(" + Unit.GetLabel("m") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_VDE(" + Unit.GetLabel("mm") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>dVDN(" + Unit.GetLabel("mm") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>dVDE(" + Unit.GetLabel("mm") + ")</TH>");
                    s.WriteLine("</THEAD>");
                    // Every 2D line gets a residual row, joined or not, because this loop does not
                    // test IsJoinAdjust.
                    for (i = 0; i < r.Ajust2DLines.Count; i++)
                    {
                        if (r.Ajust2DLines[i].IsTauEigible)
                        {
                            s.WriteLine("<TR>");
                            s.WriteLine("<TD vAlign=center align=left><A>" + r.Ajust2DLines[i].LineName + "</A></TD>");
                            // The residual shown is the adjusted value minus the observed value,
                            // in the same unit as the component.
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", r.Ajust2DLines[i].Dx_Adjusted - r.Ajust2DLines[i].Dx).ToString("f4") + "</TD>");
                            // Dx_VV_STD is the sd shown beside the residual, converted to
                            // millimetres like the other sd columns.
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", r.Ajust2DLines[i].Dx_VV_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", r.Ajust2DLines[i].Dy_Adjusted - r.Ajust2DLines[i].Dy).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", r.Ajust2DLines[i].Dy_VV_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", r.Ajust2DLines[i].dVdN).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", r.Ajust2DLines[i].dVdE).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("</TR>");
                        }
                        else
                        {
                            s.WriteLine("<TR bgcolor=#FFC8C8>");
                            s.WriteLine("<TD vAlign=center align=left><A>" + r.Ajust2DLines[i].LineName + "</A></TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", r.Ajust2DLines[i].Dx_Adjusted - r.Ajust2DLines[i].Dx).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", r.Ajust2DLines[i].Dx_VV_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", r.Ajust2DLines[i].Dy_Adjusted - r.Ajust2DLines[i].Dy).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", r.Ajust2DLines[i].Dy_VV_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", r.Ajust2DLines[i].dVdN).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", r.Ajust2DLines[i].dVdE).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("</TR>");
                        }
                    }
                    s.WriteLine("</TR></TBODY></TABLE>");
                }
                else
                {
                    s.WriteLine("<P><A name=reptitle4><BR><FONT size=+2><B>4." + Properties.Resources.lbBaselineResiduals + "</A><P>");
                    s.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
                    s.WriteLine("<TBODY>");
                    s.WriteLine("<TR>");
                    s.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.strBaselines + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>VDX(" + Unit.GetLabel("m") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_VDX(" + Unit.GetLabel("mm") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>VDY(" + Unit.GetLabel("m") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_VDY(" + Unit.GetLabel("mm") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>VDZ(" + Unit.GetLabel("m") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_VDZ(" + Unit.GetLabel("mm") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>dVDX(" + Unit.GetLabel("mm") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>dVDY(" + Unit.GetLabel("mm") + ")</TH>");
                    s.WriteLine("<TH vAlign=center align=right>dVDZ(" + Unit.GetLabel("mm") + ")</TH>");
                    s.WriteLine("</THEAD>");
                    // As in the 2D table, the loop covers all of Lines without testing
                    // IsJoinAdjust.
                    for (i = 0; i < result.Lines.Count; i++)
                    {
                        if (result.Lines[i].IsTauEigible)
                        {
                            s.WriteLine("<TR>");
                            s.WriteLine("<TD vAlign=center align=left><A>" + result.Lines[i].LineName + "</A></TD>");
                            // Each residual is worked out here as adjusted minus observed. With
                            // metres as the display unit, a DX_Adjusted of 100.0042 and a DX of
                            // 100.0000 print 0.0042.
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DX_Adjusted - result.Lines[i].DX).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DX_VV_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DY_Adjusted - result.Lines[i].DY).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DY_VV_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DZ_Adjusted - result.Lines[i].DZ).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DZ_VV_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].dVdX).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].dVdY).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].dVdZ).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("</TR>");
                        }
                        else
                        {
                            s.WriteLine("<TR bgcolor=#FFC8C8>");
                            s.WriteLine("<TD vAlign=center align=left><A>" + result.Lines[i].LineName + "</A></TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DX_Adjusted - result.Lines[i].DX).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DX_VV_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DY_Adjusted - result.Lines[i].DY).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DY_VV_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Lines[i].DZ_Adjusted - result.Lines[i].DZ).ToString("f4") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].DZ_VV_STD).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].dVdX).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].dVdY).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", result.Lines[i].dVdZ).ToString(iBuilder.precision_mm) + "</TD>");
                            s.WriteLine("</TR>");
                        }
                    }
                    s.WriteLine("</TR></TBODY></TABLE>");
                }
            }
            if (cfg.AdjustedPointsinWGS84XYZ)
            {
                // The XYZ section prints every entry of Points, so its row count equals the point
                // total in the summary table.
                s.WriteLine("<P><A name=reptitle5><BR><FONT size=+2><B>" + Properties.Resources.lbAdjustedPointsinWGS84XYZ + "</A><P>");
                s.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
                s.WriteLine("<TBODY>");
                s.WriteLine("<TR>");
                s.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.lbStationName + "</TH>");
                s.WriteLine("<TH vAlign=center align=right>X" + "(" + Unit.GetLabel("m") + ")" + "</TH>");
                s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_X(" + Unit.GetLabel("mm") + ")" + "</TH>");
                s.WriteLine("<TH vAlign=center align=right>Y" + "(" + Unit.GetLabel("m") + ")" + "</TH>");
                s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_Y(" + Unit.GetLabel("mm") + ")" + "</TH>");
                s.WriteLine("<TH vAlign=center align=right>Z" + "(" + Unit.GetLabel("m") + ")" + "</TH>");
                s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_Z(" + Unit.GetLabel("mm") + ")" + "</TH>");
                s.WriteLine("</THEAD>");
                for (i = 0; i < result.Points.Count; i++)
                {
                    // Unconnected points get a row that keeps the name, with "not connected" in
                    // place of the coordinates.
                    if (result.Points[i].isConnected == false)
                    {
                        s.WriteLine("<TR>");
                        s.WriteLine("<TD vAlign=center align=left><A>" + result.Points[i].PName + "</A></TD>");
                        s.WriteLine("<TD vAlign=center align=right>" + Properties.Resources.lbNotConnected + "</TD>");
                        // Five empty cells follow the not-connected text, giving the row seven
                        // cells like the header so the table stays aligned.
                        s.WriteLine("<TD vAlign=center align=right></TD>");
                        s.WriteLine("<TD vAlign=center align=right></TD>");
                        s.WriteLine("<TD vAlign=center align=right></TD>");
                        s.WriteLine("<TD vAlign=center align=right></TD>");
                        s.WriteLine("<TD vAlign=center align=right></TD>");
                        s.WriteLine("</TR>");
                    }
                    else
                    {
                        s.WriteLine("<TR>");
                        s.WriteLine("<TD vAlign=center align=left><A>" + result.Points[i].PName + "</A></TD>");
                        // WGS84PosAjusted supplies the cartesian coordinates. The columns
                        // alternate between a coordinate and its sd.
                        s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Points[i].WGS84PosAjusted.x).ToString("f4") + "</TD>");
                        // DXYZ holds variances of the cartesian coordinates, so the sqrt of each
                        // diagonal entry is that axis's sd.
                        s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", Math.Sqrt(result.Points[i].DXYZ[0, 0])).ToString(iBuilder.precision_mm) + "</TD>");
                        s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Points[i].WGS84PosAjusted.y).ToString("f4") + "</TD>");
                        s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", Math.Sqrt(result.Points[i].DXYZ[1, 1])).ToString(iBuilder.precision_mm) + "</TD>");
                        s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", result.Points[i].WGS84PosAjusted.z).ToString("f4") + "</TD>");
                        s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", Math.Sqrt(result.Points[i].DXYZ[2, 2])).ToString(iBuilder.precision_mm) + "</TD>");
                        s.WriteLine("</TR>");
                    }
                }
                s.WriteLine("</TR></TBODY></TABLE>");
            }
            if (cfg.AdjustedPointsinWGS84BLH)
            {
                s.WriteLine("<P><A name=reptitle6><BR><FONT size=+2><B>" + Properties.Resources.lbAdjustedPointsinWGS84BLH + "</A><P>");
                s.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
                s.WriteLine("<TBODY>");
                s.WriteLine("<TR>");
                s.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.lbStationName + "</TH>");
                // Latitude and longitude have no unit label because they are printed as DMS text.
                s.WriteLine("<TH vAlign=center align=right>Lat.</TH>");
                s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_Lat(" + Unit.GetLabel("mm") + ")" + "</TH>");
                s.WriteLine("<TH vAlign=center align=right>Lon.</TH>");
                s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_Lon(" + Unit.GetLabel("mm") + ")" + "</TH>");
                s.WriteLine("<TH vAlign=center align=right>H(m)</TH>");
                s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_H(" + Unit.GetLabel("mm") + ")" + "</TH>");
                s.WriteLine("</THEAD>");
                for (i = 0; i < result.Points.Count; i++)
                {
                    if (result.Points[i].isConnected == false)
                    {
                        s.WriteLine("<TR>");
                        s.WriteLine("<TD vAlign=center align=left><A>" + result.Points[i].PName + "</A></TD>");
                        s.WriteLine("<TD vAlign=center align=right>" + Properties.Resources.lbNotConnected + "</TD>");
                        s.WriteLine("<TD vAlign=center align=right></TD>");
                        s.WriteLine("<TD vAlign=center align=right></TD>");
                        s.WriteLine("<TD vAlign=center align=right></TD>");
                        s.WriteLine("<TD vAlign=center align=right></TD>");
                        s.WriteLine("<TD vAlign=center align=right></TD>");
                        s.WriteLine("</TR>");
                    }
                    else
                    {
                        // The adjusted cartesian position is converted to latitude, longitude and
                        // height for display. The sds come from Dxyh, not DXYZ.
                        Position.GeoPosition pos3 = result.Points[i].WGS84PosAjusted.ConvertToGeoPosition();
                        string strB = QUADATIA.CoordLib.Coord.Radian2DMS(3, pos3.b, true, true);
                        string strL = QUADATIA.CoordLib.Coord.Radian2DMS(3, pos3.l, true, false);
                        s.WriteLine("<TR>");
                        s.WriteLine("<TD vAlign=center align=left><A>" + result.Points[i].PName + "</A></TD>");
                        s.WriteLine("<TD vAlign=center align=right>" + strB + "</TD>");
                        // The sd headers read _Lat, _Lon and _H. The values are the roots of
                        // Dxyh[0,0], [1,1] and [2,2], the same entries the local N/E/U table
                        // shows.
                        s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[0, 0])).ToString(iBuilder.precision_mm) + "</TD>");
                        s.WriteLine("<TD vAlign=center align=right>" + strL + "</TD>");
                        s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[1, 1])).ToString(iBuilder.precision_mm) + "</TD>");
                        // The height comes from the converted position, not from a stored
                        // geographic height.
                        s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", pos3.h).ToString("f4") + "</TD>");
                        s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[2, 2])).ToString(iBuilder.precision_mm) + "</TD>");
                        s.WriteLine("</TR>");
                    }
                }
                s.WriteLine("</TR></TBODY></TABLE>");
            }
            if (cfg.AdjustedPointsinLocalNEU)
            {
                s.WriteLine("<P><A name=reptitle7><BR><FONT size=+2><B>" + Properties.Resources.lbAdjustedPointsinLocalNEU + "</A><P>");
                s.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
                s.WriteLine("<TBODY>");
                s.WriteLine("<TR>");
                s.WriteLine("<TH vAlign=center align=left>" + Properties.Resources.lbStationName + "</TH>");
                s.WriteLine("<TH vAlign=center align=right>N" + Unit.GetLabel("(m)") + "</TH>");
                s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_N(" + Unit.GetLabel("mm") + ")" + "</TH>");
                s.WriteLine("<TH vAlign=center align=right>E" + Unit.GetLabel("(m)") + "</TH>");
                s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_E(" + Unit.GetLabel("mm") + ")" + "</TH>");
                s.WriteLine("<TH vAlign=center align=right>U" + Unit.GetLabel("(m)") + "</TH>");
                s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strStdDev + "_U(" + Unit.GetLabel("mm") + ")" + "</TH>");
                // When projModel is 4, three extra columns for scale factor, elevation factor and
                // combined factor are added. Header and rows must test the same condition so the
                // columns line up.
                if (projModel == 4)
                {
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strScale + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strEleScaleFactor + "</TH>");
                    s.WriteLine("<TH vAlign=center align=right>" + Properties.Resources.strCombineScaleFactor + "</TH>");
                }
                s.WriteLine("</THEAD>");
                // Rows follow the order of Points, the same order the XYZ and BLH sections use.
                for (i = 0; i < result.Points.Count; i++)
                {
                    if (result.Points[i].isConnected == false)
                    {
                        AdjustPoint p = result.Points[i];
                        s.WriteLine("<TR>");
                        s.WriteLine("<TD vAlign=center align=left><A>" + p.PName + "</A></TD>");
                        s.WriteLine("<TD vAlign=center align=right>" + Properties.Resources.lbNotConnected + "</TD>");
                        s.WriteLine("<TD vAlign=center align=right></TD>");
                        s.WriteLine("<TD vAlign=center align=right></TD>");
                        s.WriteLine("<TD vAlign=center align=right></TD>");
                        s.WriteLine("<TD vAlign=center align=right></TD>");
                        s.WriteLine("<TD vAlign=center align=right></TD>");
                        s.WriteLine("</TR>");
                    }
                    else
                    {
                        // p and result.Points[i] refer to the same point, and both names are used
                        // in the row below.
                        AdjustPoint p = result.Points[i];
                        s.WriteLine("<TR>");
                        s.WriteLine("<TD vAlign=center align=left><A>" + p.PName + "</A></TD>");
                        // LocalPosAjusted holds the adjusted n, e and u values shown in the three
                        // coordinate columns.
                        s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", p.LocalPosAjusted.n).ToString("f4") + "</TD>");
                        s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[0, 0])).ToString(iBuilder.precision_mm) + "</TD>");
                        s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", p.LocalPosAjusted.e).ToString("f4") + "</TD>");
                        s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[1, 1])).ToString(iBuilder.precision_mm) + "</TD>");
                        s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("m", p.LocalPosAjusted.u).ToString("f4") + "</TD>");
                        s.WriteLine("<TD vAlign=center align=right>" + Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[2, 2])).ToString(iBuilder.precision_mm) + "</TD>");
                        // The factor cells are added under the same projModel test as the header,
                        // so header and connected rows always have the same width.
                        if (projModel == 4)
                        {
                            // The scale factor is computed from the point's WGS84GeoPos, with the
                            // e2 and L0 worked out at the top of the method.
                            double k = Constant.GetUTMSacleFactor(p.WGS84GeoPos, e2, L0);
                            double h = Constant.GetUTMEleFactor(p.WGS84GeoPos);
                            // The combined factor is the product of the two factors: k = 0.9996
                            // and h = 0.99998 give 0.99958001.
                            double comb = k * h;
                            // The factors print with ten decimals, so 0.99958001 shows as
                            // 0.9995800100.
                            s.WriteLine("<TD vAlign=center align=right>" + k.ToString("f10") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + h.ToString("f10") + "</TD>");
                            s.WriteLine("<TD vAlign=center align=right>" + comb.ToString("f10") + "</TD>");
                        }
                        s.WriteLine("</TR>");
                    }
                }
                // The weakest point is only found when this local section is enabled.
                FindWeakestPoint(result, ref worstPtName, ref worstPt_xStd, ref worstPt_yStd, ref worstPt_zStd, ref worstPt_Std);
            }

            s.WriteLine("</table>");
            s.WriteLine("<P><A name=reptitle8><BR><FONT size=+2><B>" + Properties.Resources.lbweakestBaselineandPoint + "</A><P>");
            // 2D results print N/E sds for the weakest line. Others print DX/DY/DZ.
            if (result is Adjust2DResult)
            {
                // Each summary table is written as a set: one open call, a header line, a value
                // line and one close call.
                HtmlHelper.WriteTableOpen(s);
                // WriteTableLine takes one string per cell, so the header and the value line must
                // pass the same count: five cells here and six in the 3D form.
                HtmlHelper.WriteTableLine(s, Properties.Resources.lbBaselineName, Properties.Resources.strStdDev + "_DN" + Unit.GetLabel("(mm)"), Properties.Resources.strStdDev + "_DE" + Unit.GetLabel("(mm)"), Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", Properties.Resources.strRelativeError);
                // With the adjusted-baseline section off, worstLine_Ralative is still 0, so this
                // cell reads "1:0" beside an empty name.
                HtmlHelper.WriteTableLine(s, worstLineName, Unit.Convert("mm", worstLine_xStd).ToString("f2"), Unit.Convert("mm", worstLine_yStd).ToString("f2"), Unit.Convert("mm", worstLine_Std).ToString("f2"), "1:" + worstLine_Ralative.ToString());
                HtmlHelper.WriteTableClose(s);
            }
            else
            {
                HtmlHelper.WriteTableOpen(s);
                HtmlHelper.WriteTableLine(s, Properties.Resources.lbBaselineName, Properties.Resources.strStdDev + "_DX" + Unit.GetLabel("(mm)"), Properties.Resources.strStdDev + "_DY" + Unit.GetLabel("(mm)"), Properties.Resources.strStdDev + "_DZ" + Unit.GetLabel("(mm)"), Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", Properties.Resources.strRelativeError);
                // worstLine_zStd is filled only by the 3D search, so this is the only baseline
                // summary row that shows a Z sd.
                HtmlHelper.WriteTableLine(s, worstLineName, Unit.Convert("mm", worstLine_xStd).ToString("f2"), Unit.Convert("mm", worstLine_yStd).ToString("f2"), Unit.Convert("mm", worstLine_zStd).ToString("f2"), Unit.Convert("mm", worstLine_Std).ToString("f2"), "1:" + worstLine_Ralative.ToString());
                HtmlHelper.WriteTableClose(s);
            }
            // The point summary splits in the same way: 2D shows N, E and combined sds, and 3D
            // adds U.
            if (result is Adjust2DResult)
            {
                HtmlHelper.WriteTableOpen(s);
                HtmlHelper.WriteTableLine(s, Properties.Resources.lbStationName, Properties.Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), Properties.Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")");
                // worstPt_xStd and worstPt_yStd come from Dxyh[0,0] and [1,1], so they appear
                // under the N and E headers.
                HtmlHelper.WriteTableLine(s, worstPtName, Unit.Convert("mm", worstPt_xStd).ToString("f2"), Unit.Convert("mm", worstPt_yStd).ToString("f2"), Unit.Convert("mm", worstPt_Std).ToString("f2"));
                HtmlHelper.WriteTableClose(s);
            }
            else
            {
                HtmlHelper.WriteTableOpen(s);
                HtmlHelper.WriteTableLine(s, Properties.Resources.lbStationName, Properties.Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), Properties.Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), Properties.Resources.strStdDev + "_U" + Unit.GetLabel("(mm)"), Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")");
                HtmlHelper.WriteTableLine(s, worstPtName, Unit.Convert("mm", worstPt_xStd).ToString("f2"), Unit.Convert("mm", worstPt_yStd).ToString("f2"), Unit.Convert("mm", worstPt_zStd).ToString("f2"), Unit.Convert("mm", worstPt_Std).ToString("f2"));
                HtmlHelper.WriteTableClose(s);
            }
            // This closes the font, body and html elements of main.htm, and the file is then
            // closed.
            s.WriteLine("</font></body></html>");
            s.Close();

        }
        #endregion
        #region 输出平差结果到TXT报告
        /// <summary>
        /// 输出平差结果到TXT报告
        /// </summary>
        public static void OutPutTxtReport(string Title, AdjustBaseResult result,AdjustReportConfig cfg, string outputPath,NetAdjustConfig adjcfg)
        {
            string worstLineName = "";
            double worstLine_xStd = 0;
            double worstLine_yStd = 0;
            double worstLine_zStd = 0;
            double worstLine_Std = 0;
            // As in the HTML writer, 0 here prints as "1:0" in the summary when the
            // adjusted-baseline section is off.
            long worstLine_Ralative = 0;
            string worstPtName = "";
            double worstPt_xStd = 0;
            double worstPt_yStd = 0;
            double worstPt_zStd = 0;
            double worstPt_Std = 0;

            // The TXT report uses the same ellipsoid setup and scale-factor rule as the HTML
            // report.
            int projModel = Document.ProcessMain.ProInfo.myDatumPar.ProjModel;
            double A = Document.ProcessMain.ProInfo.myTempPar.pEllipser[Document.ProcessMain.ProInfo.myDatumPar.LocalEllips].A;
            double F = Document.ProcessMain.ProInfo.myTempPar.pEllipser[Document.ProcessMain.ProInfo.myDatumPar.LocalEllips].F;
            double B = A * (F - 1) / F;
            double e2 = (A * A - B * B) / (B * B);
            double L0 = Document.ProcessMain.ProInfo.myDatumPar.PPs.Lo;
            int i = 0;
            // strPV is the working buffer for one padded row and is reassigned before each row is
            // built.
            string strPV;

            // The file is written as UTF-8 and overwrites any existing file at outputPath.
            StreamWriter s = new StreamWriter(outputPath,false,System.Text.Encoding.UTF8);

            // The format string puts four spaces before the title and five after it.
            s.WriteLine("    {0}     ", Title);
            // Each summary label is padded to 60 characters by myPadLeft and the value is
            // appended, so the values line up in one column.
            s.WriteLine(Tool.myPadLeft(MELROTOR.Properties.Resources.strNumberofGPSBaselines, 60) + result.Lines.Count);
            s.WriteLine(Tool.myPadLeft(MELROTOR.Properties.Resources.strNumberofAdjustedPoints, 60) + result.Points.Count);
            s.WriteLine(Tool.myPadLeft(MELROTOR.Properties.Resources.strConfidencelevel, 60) + adjcfg.BSStdLoef.ToString("f2") + (char)0x3c3);
            s.WriteLine(Tool.myPadLeft(MELROTOR.Properties.Resources.strSignificanceLevelforTauTest, 60) + adjcfg.SignificaceLevel.ToString("f2") + "%");
            s.WriteLine(Tool.myPadLeft(MELROTOR.Properties.Resources.strRatioofStandardErrorofUnitWeight, 60) + result.FCB.ToString("f4"));
            s.WriteLine(Tool.myPadLeft(MELROTOR.Properties.Resources.strx2TestValue, 60) + result.X2CheckValue.ToString("f4"));
            s.WriteLine(Tool.myPadLeft(MELROTOR.Properties.Resources.strx2TestRange, 60) + result.X2CheckLimit[0].ToString("f4") + "  -   " + result.X2CheckLimit[1].ToString("f4"));
            s.WriteLine(Tool.myPadLeft(MELROTOR.Properties.Resources.strx2TestResult, 60) + result.IsX2checkEligible.ToString());
            if (result is Adjust2DResult)
            {
                Adjust2DResult r  = result as Adjust2DResult;
                // The heading line holds only the padded label. The text from GetString follows on
                // the next line as returned.
                s.WriteLine(Tool.myPadLeft(MELROTOR.Properties.Resources.str2dherlmertpara, 60));
                s.WriteLine(r.newDatumPar.FPs.GetString());
                s.WriteLine(Tool.myPadLeft(MELROTOR.Properties.Resources.strHeightFittingParameter, 60));
                s.WriteLine(r.newDatumPar.HPs.GetString());
            }
            if (result is AdjustLocalConstrantResult)
            {
                AdjustLocalConstrantResult r = result as AdjustLocalConstrantResult;
                if(r.isCalcuedSevenParm)
                {
                    s.WriteLine(Tool.myPadLeft(MELROTOR.Properties.Resources.str3dherlmertpara, 60));
                    s.WriteLine(r.newDatumPar.SPs.GetString());
                }
            }
            if (cfg.BaselinesInputinWGS84)
            {
                if (result is Adjust2DResult)
                {
                    Adjust2DResult r = result as Adjust2DResult;
                    s.WriteLine("");
                    s.WriteLine(Properties.Resources.lbBaselinesInputinWGS84);
                    // The columns are 25 wide for the name, 15 for Tau and 20 for each value. The
                    // data rows use the same widths, so a header change needs the matching change
                    // in every row.
                    s.WriteLine(Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) + Tool.myPadCenter("Tau", 15) + Tool.myPadCenter("DN" + Unit.GetLabel("(m)"), 20) + Tool.myPadCenter(Properties.Resources.strStdDev + "_DN" + Unit.GetLabel("(mm)"), 20) + Tool.myPadCenter("DE" + Unit.GetLabel("(m)"), 20) + Tool.myPadCenter(Properties.Resources.strStdDev + "_DE" + Unit.GetLabel("(mm)"), 20));
                    for (i = 0; i < r.Ajust2DLines.Count; i++)
                    {
                        strPV = Tool.myPadCenter(r.Ajust2DLines[i].LineName, 25);
                        // The TXT and Word baseline tables mark unjoined lines with "not joined"
                        // in place of values. The HTML tables write them in full.
                        if (r.Ajust2DLines[i].IsJoinAdjust == false)
                        {
                            // An unjoined line's row is the padded name followed by the label,
                            // with no further columns.
                            s.WriteLine(strPV + Properties.Resources.lbNotJoinAdjust);
                        }
                        else
                        {
                            // Tau, both components and their sds follow in the header's order,
                            // alternating component and sd.
                            s.WriteLine(strPV + Tool.myPadCenter(GetBoolStr(r.Ajust2DLines[i].IsTauEigible), 15) + Tool.myPadCenter(Unit.Convert("m", r.Ajust2DLines[i].Dx).ToString("f4"), 20) + Tool.myPadCenter(Unit.Convert("mm", r.Ajust2DLines[i].Dx_Input_STD).ToString(iBuilder.precision_mm), 20) + Tool.myPadCenter(Unit.Convert("m", r.Ajust2DLines[i].Dy).ToString("f4"), 20) + Tool.myPadCenter(Unit.Convert("mm", r.Ajust2DLines[i].Dy_Input_STD).ToString(iBuilder.precision_mm), 20));
                        }
                    }
                }
                else
                {
                    s.WriteLine("");
                    s.WriteLine(Properties.Resources.lbBaselinesInputinWGS84);
                    s.WriteLine(Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) + Tool.myPadCenter("Tau", 15) + Tool.myPadCenter("DX" + Unit.GetLabel("(m)"), 20) + Tool.myPadCenter(Properties.Resources.strStdDev + "_DX" + Unit.GetLabel("(mm)"), 20) + Tool.myPadCenter("DY" + Unit.GetLabel("(m)"), 20) + Tool.myPadCenter(Properties.Resources.strStdDev + "_DY" + Unit.GetLabel("(mm)"), 20) + Tool.myPadCenter("DZ" + Unit.GetLabel("(m)"), 20) + Tool.myPadCenter(Properties.Resources.strStdDev + "_DZ" + Unit.GetLabel("(mm)"), 20));

                    for (i = 0; i < result.Lines.Count; i++)
                    {
                        strPV = Tool.myPadCenter(result.Lines[i].LineName, 25);
                        if (result.Lines[i].IsJoinAdjust == false)
                        {
                            s.WriteLine(strPV + Properties.Resources.lbNotJoinAdjust);
                        }
                        else
                        {
                            s.WriteLine(strPV + Tool.myPadCenter(GetBoolStr(result.Lines[i].IsTauEigible), 15) + Tool.myPadCenter(Unit.Convert("m", result.Lines[i].DX).ToString("f4"), 20) + Tool.myPadCenter(Unit.Convert("mm", result.Lines[i].DX_Input_STD).ToString(iBuilder.precision_mm), 20) + Tool.myPadCenter(Unit.Convert("m", result.Lines[i].DY).ToString("f4"), 20) + Tool.myPadCenter(Unit.Convert("mm", result.Lines[i].DY_Input_STD).ToString(iBuilder.precision_mm), 20) + Tool.myPadCenter(Unit.Convert("m", result.Lines[i].DZ).ToString("f4"), 20) + Tool.myPadCenter(Unit.Convert("mm", result.Lines[i].DZ_Input_STD).ToString(iBuilder.precision_mm), 20));
                        }
                    }
                }
            }
            if (cfg.WGS84ControlPointsInput)
            {
                // A blank line separates this section from the one before it, and each later
                // section starts the same way.
                s.WriteLine("");
                // For free-network results only the header row is written.
                if (result is AdjustFreeResult)
                {
                    s.WriteLine(Properties.Resources.lbWGS84ControlPointsInput);
                    // The free-network branch writes the heading and the column header but no data
                    // rows.
                    strPV = Tool.myPadCenter(Properties.Resources.lbStationName, 25) + Tool.myPadCenter("X/Lat", 20) + Tool.myPadCenter(Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 20) + Tool.myPadCenter("Y/Lon", 20) + Tool.myPadCenter(Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 20) + Tool.myPadCenter("Z/H", 20) + Tool.myPadCenter(Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 20);
                    s.WriteLine(strPV);
                }
                else if (result is AdjustWGS84ConstrantResult)
                {
                    s.WriteLine(Properties.Resources.lbWGS84ControlPointsInput);
                    strPV = Tool.myPadCenter(Properties.Resources.lbStationName, 25) + Tool.myPadCenter("X/Lat", 20) + Tool.myPadCenter(Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 20) + Tool.myPadCenter("Y/Lon", 20) + Tool.myPadCenter(Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 20) + Tool.myPadCenter("Z/H", 20) + Tool.myPadCenter(Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 20);
                    s.WriteLine(strPV);
                    for (i = 0; i < result.UsedPoints.Count; i++)
                    {
                        // Points qualify by the same rule as in the HTML table: they need a
                        // related control record that is WGS84-controlled.
                        if (result.UsedPoints[i].RelatedCP != null && result.UsedPoints[i].RelatedCP.IsWGS84Controled)
                        {
                            ControlPoint cp = result.UsedPoints[i].RelatedCP;
                            strPV = Tool.myPadCenter(cp.PointName, 25);
                            if (cp.WgsCoordType == 0)
                            {
                                s.WriteLine(strPV + Tool.myPadCenter(Unit.Convert("m", cp.WGS84SpaPos.x).ToString("f4"), 20) + Tool.myPadCenter(Unit.Convert("mm", cp.WGS84ControlStd[0]).ToString(iBuilder.precision_mm), 20) + Tool.myPadCenter(Unit.Convert("m", cp.WGS84SpaPos.y).ToString("f4"), 20) + Tool.myPadCenter(Unit.Convert("mm", cp.WGS84ControlStd[1]).ToString(iBuilder.precision_mm), 20) + Tool.myPadCenter(Unit.Convert("m", cp.WGS84SpaPos.z).ToString("f4"), 20) + Tool.myPadCenter(Unit.Convert("mm", cp.WGS84ControlStd[2]).ToString(iBuilder.precision_mm), 20));
                            }
                            else
                            {
                                // The geographic form pads the two DMS strings to the same
                                // 20-character width as the numeric form, so both forms share one
                                // header.
                                s.WriteLine(strPV + Tool.myPadCenter(QUADATIA.CoordLib.Coord.Radian2DMS(3, cp.WGS84GeoPos.b, true, true), 20) +
                                    Tool.myPadCenter(Unit.Convert("mm", cp.WGS84ControlStd[0]).ToString(iBuilder.precision_mm), 20) +
                                    Tool.myPadCenter(QUADATIA.CoordLib.Coord.Radian2DMS(3, cp.WGS84GeoPos.l, true, false), 20) +
                                    Tool.myPadCenter(Unit.Convert("mm", cp.WGS84ControlStd[1]).ToString(iBuilder.precision_mm), 20) +
                                    Tool.myPadCenter(Unit.Convert("m", cp.WGS84GeoPos.h).ToString("f4"), 20) +
                                    Tool.myPadCenter(Unit.Convert("mm", cp.WGS84ControlStd[2]).ToString(iBuilder.precision_mm), 20));
                            }
                        }
                    }
                }
                else if (result is AdjustLocalConstrantResult || result is Adjust2DResult)
                {
                    s.WriteLine(Properties.Resources.lbWGS84ControlPointsInput);
                    // The local branch writes N, E and U columns with their sds, each 20
                    // characters wide, after a 25-character name.
                    strPV = Tool.myPadCenter(Properties.Resources.lbStationName, 25) +
                        Tool.myPadCenter("N" + Unit.GetLabel("(m)"), 20) +
                        Tool.myPadCenter(Properties.Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), 20) +
                        Tool.myPadCenter("E" + Unit.GetLabel("(m)"), 20) +
                        Tool.myPadCenter(Properties.Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), 20) +
                        Tool.myPadCenter("U" + Unit.GetLabel("(m)"), 20) +
                        Tool.myPadCenter(Properties.Resources.strStdDev + "_U" + Unit.GetLabel("(mm)"), 20);
                    s.WriteLine(strPV);
                    for (i = 0; i < result.UsedPoints.Count; i++)
                    {
                        if (result.UsedPoints[i].RelatedCP != null && result.UsedPoints[i].RelatedCP.IsLocalControled)
                        {
                            ControlPoint cp = result.UsedPoints[i].RelatedCP;
                            strPV = Tool.myPadCenter(cp.PointName, 25);
                            s.WriteLine(strPV +
                                        Tool.myPadCenter(Unit.Convert("m", cp.LocalPos.n).ToString("f4"), 20) +
                                        Tool.myPadCenter(Unit.Convert("mm", cp.LocalControlStd[0]).ToString(iBuilder.precision_mm), 20) +
                                        Tool.myPadCenter(Unit.Convert("m", cp.LocalPos.e).ToString("f4"), 20) +
                                        Tool.myPadCenter(Unit.Convert("mm", cp.LocalControlStd[1]).ToString(iBuilder.precision_mm), 20) +
                                        Tool.myPadCenter(Unit.Convert("m", cp.LocalPos.u).ToString("f4"), 20) +
                                        Tool.myPadCenter(Unit.Convert("mm", cp.LocalControlStd[2]).ToString(iBuilder.precision_mm), 20));
                        }
                    }
                }
            }
            if (cfg.AdjustedBaselinesinWGS84)
            {
                if (result is Adjust2DResult)
                {
                    Adjust2DResult r = result as Adjust2DResult;
                    // As in the other writers, the weakest baseline is found only when this
                    // section is on.
                    FindWeakestBaseline(r, ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);
                    s.WriteLine("");
                    s.WriteLine(Properties.Resources.lbAdjustedBaselinesinWGS84);
                    // The adjusted header adds length and ratio columns after the two
                    // component-and-sd pairs.
                    s.WriteLine(Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) + Tool.myPadCenter("Tau", 15) +
                        Tool.myPadCenter("DN" + Unit.GetLabel("(m)"), 20) +
                        Tool.myPadCenter(Properties.Resources.strStdDev + "_DN" + Unit.GetLabel("(mm)"), 20) +
                        Tool.myPadCenter("DE" + Unit.GetLabel("(m)"), 20) +
                        Tool.myPadCenter(Properties.Resources.strStdDev + "_DE" + Unit.GetLabel("(mm)"), 20) +
                        Tool.myPadCenter(Properties.Resources.strBslength + Unit.GetLabel("(m)"), 20) +
                        Tool.myPadCenter(Properties.Resources.lbRtvError, 20));
                    for (i = 0; i < r.Ajust2DLines.Count; i++)
                    {
                        strPV = Tool.myPadCenter(r.Ajust2DLines[i].LineName, 25);
                        if (r.Ajust2DLines[i].IsJoinAdjust == false)
                        {
                            s.WriteLine(strPV + Properties.Resources.lbNotJoinAdjust);
                        }
                        else
                        {
                            // std is computed only for joined lines, which are the only rows that
                            // show a ratio.
                            double std = Math.Sqrt(r.Ajust2DLines[i].Dx_Adjusted_STD * r.Ajust2DLines[i].Dx_Adjusted_STD +
                                                   r.Ajust2DLines[i].Dy_Adjusted_STD * r.Ajust2DLines[i].Dy_Adjusted_STD);
                            s.WriteLine(strPV +
                                     Tool.myPadCenter(GetBoolStr(r.Ajust2DLines[i].IsTauEigible), 15) +
                                     Tool.myPadCenter(Unit.Convert("m", r.Ajust2DLines[i].Dx_Adjusted).ToString("f4"), 20) +
                                     Tool.myPadCenter(Unit.Convert("mm", r.Ajust2DLines[i].Dx_Adjusted_STD).ToString(iBuilder.precision_mm), 20) +
                                     Tool.myPadCenter(Unit.Convert("m", r.Ajust2DLines[i].Dy_Adjusted).ToString("f4"), 20) +
                                     Tool.myPadCenter(Unit.Convert("mm", r.Ajust2DLines[i].Dy_Adjusted_STD).ToString(iBuilder.precision_mm), 20) +
                                     Tool.myPadCenter(Unit.Convert("m", r.Ajust2DLines[i].AdjustedLineLength).ToString(iBuilder.precision_m), 20) +
                                     Tool.myPadCenter(GetRtvStr(r.Ajust2DLines[i].RalativeError, std), 20));
                        }
                    }
                }
                else
                {
                    FindWeakestBaseline(result, ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);
                    s.WriteLine("");
                    s.WriteLine(Properties.Resources.lbAdjustedBaselinesinWGS84);
                    s.WriteLine(Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) +
                        Tool.myPadCenter("Tau", 15) +
                        Tool.myPadCenter("DX" + Unit.GetLabel("(m)"), 20) +
                        Tool.myPadCenter(Properties.Resources.strStdDev + "_DX" + Unit.GetLabel("(mm)"), 20) +
                        Tool.myPadCenter("DY" + Unit.GetLabel("(m)"), 20) +
                        Tool.myPadCenter(Properties.Resources.strStdDev + "_DY" + Unit.GetLabel("(mm)"), 20) +
                        Tool.myPadCenter("DZ" + Unit.GetLabel("(m)"), 20) +
                        Tool.myPadCenter(Properties.Resources.strStdDev + "_DZ" + Unit.GetLabel("(mm)"), 20) +
                        Tool.myPadCenter(Properties.Resources.strBslength + Unit.GetLabel("(m)"), 20) +
                        Tool.myPadCenter(Properties.Resources.lbRtvError, 20));
                    for (i = 0; i < result.Lines.Count; i++)
                    {
                        strPV = Tool.myPadCenter(result.Lines[i].LineName, 25);
                        if (result.Lines[i].IsJoinAdjust == false)
                        {
                            s.WriteLine(strPV + Properties.Resources.lbNotJoinAdjust);
                        }
                        else
                        {
                            double std = Math.Sqrt(result.Lines[i].DX_Adjusted_STD * result.Lines[i].DX_Adjusted_STD +
                                                   result.Lines[i].DY_Adjusted_STD * result.Lines[i].DY_Adjusted_STD +
                                                   result.Lines[i].DZ_Adjusted_STD * result.Lines[i].DZ_Adjusted_STD);
                            s.WriteLine(strPV +
                                     Tool.myPadCenter(GetBoolStr(result.Lines[i].IsTauEigible), 15) +
                                     Tool.myPadCenter(Unit.Convert("m", result.Lines[i].DX_Adjusted).ToString("f4"), 20) +
                                     Tool.myPadCenter(Unit.Convert("mm", result.Lines[i].DX_Adjusted_STD).ToString(iBuilder.precision_mm), 20) +
                                     Tool.myPadCenter(Unit.Convert("m", result.Lines[i].DY_Adjusted).ToString("f4"), 20) +
                                     Tool.myPadCenter(Unit.Convert("mm", result.Lines[i].DY_Adjusted_STD).ToString(iBuilder.precision_mm), 20) +
                                     Tool.myPadCenter(Unit.Convert("m", result.Lines[i].DZ_Adjusted).ToString("f4"), 20) +
                                     Tool.myPadCenter(Unit.Convert("mm", result.Lines[i].DZ_Adjusted_STD).ToString(iBuilder.precision_mm), 20) +
                                     Tool.myPadCenter(Unit.Convert("m", result.Lines[i].AdjustedLineLength).ToString(iBuilder.precision_m), 20) +
                                     Tool.myPadCenter(GetRtvStr(result.Lines[i].RalativeError, std), 20));
                        }
                    }
                }
            }
            if (cfg.BaselineResiduals)
            {
                if (result is Adjust2DResult)
                {
                    Adjust2DResult r = result as Adjust2DResult;
                    s.WriteLine("");
                    s.WriteLine("4." + Properties.Resources.lbBaselineResiduals);
                    // Unlike the HTML residual table, this one keeps a Tau column, so each row has
                    // one more cell.
                    s.WriteLine(Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) +
                        Tool.myPadCenter("Tau", 15) +
                        Tool.myPadCenter("VDN" + Unit.GetLabel("(m)"), 20) +
                        Tool.myPadCenter(Properties.Resources.strStdDev + "_VDN" + Unit.GetLabel("(mm)"), 20) +
                        Tool.myPadCenter("VDE" + Unit.GetLabel("(m)"), 20) +
                        Tool.myPadCenter(Properties.Resources.strStdDev + "_VDE" + Unit.GetLabel("(mm)"), 20) +
                        Tool.myPadCenter("dVDN" + Unit.GetLabel("(mm)"), 20) +
                        Tool.myPadCenter("dVDE" + Unit.GetLabel("(mm)"), 20));
                    for (i = 0; i < r.Ajust2DLines.Count; i++)
                    {
                        strPV = Tool.myPadCenter(r.Ajust2DLines[i].LineName, 25);
                        if (r.Ajust2DLines[i].IsJoinAdjust == false)
                        {
                            s.WriteLine(strPV + Properties.Resources.lbNotJoinAdjust);
                        }
                        else
                        {
                            // Residuals are adjusted minus observed, in metres, followed by their
                            // sds and the dV values in millimetres.
                            s.WriteLine(strPV +
              Tool.myPadCenter(GetBoolStr(r.Ajust2DLines[i].IsTauEigible), 15) +
              Tool.myPadCenter(Unit.Convert("m", r.Ajust2DLines[i].Dx_Adjusted - r.Ajust2DLines[i].Dx).ToString("f4"), 20) +
              Tool.myPadCenter(Unit.Convert("mm", r.Ajust2DLines[i].Dx_VV_STD).ToString(iBuilder.precision_mm), 20) +
              Tool.myPadCenter(Unit.Convert("m", r.Ajust2DLines[i].Dy_Adjusted - r.Ajust2DLines[i].Dy).ToString("f4"), 20) +
              Tool.myPadCenter(Unit.Convert("mm", r.Ajust2DLines[i].Dy_VV_STD).ToString(iBuilder.precision_mm), 20) +
              Tool.myPadCenter(Unit.Convert("mm", r.Ajust2DLines[i].dVdN).ToString(iBuilder.precision_mm), 20) +
              Tool.myPadCenter(Unit.Convert("mm", r.Ajust2DLines[i].dVdE).ToString(iBuilder.precision_mm), 20));
                        }
                    }
                }
                else
                {
                    s.WriteLine("");
                    s.WriteLine("4." + Properties.Resources.lbBaselineResiduals);
                    // The 3D residual header has eleven columns: name, Tau, then a residual and
                    // its sd for each axis, then the three dV values.
                    s.WriteLine(Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) +
                        Tool.myPadCenter("Tau", 15) +
                        Tool.myPadCenter("VDX" + Unit.GetLabel("(m)"), 20) +
                        Tool.myPadCenter(Properties.Resources.strStdDev + "_VDX" + Unit.GetLabel("(mm)"), 20) +
                        Tool.myPadCenter("VDY" + Unit.GetLabel("(m)"), 20) +
                        Tool.myPadCenter(Properties.Resources.strStdDev + "_VDY" + Unit.GetLabel("(mm)"), 20) +
                        Tool.myPadCenter("VDZ" + Unit.GetLabel("(m)"), 20) +
                        Tool.myPadCenter(Properties.Resources.strStdDev + "_VDZ" + Unit.GetLabel("(mm)"), 20) +
                        Tool.myPadCenter("dVDX" + Unit.GetLabel("(mm)"), 20) +
                        Tool.myPadCenter("dVDY" + Unit.GetLabel("(mm)"), 20) +
                        Tool.myPadCenter("dVDZ" + Unit.GetLabel("(mm)"), 20));
                    for (i = 0; i < result.Lines.Count; i++)
                    {
                        strPV = Tool.myPadCenter(result.Lines[i].LineName, 25);
                        if (result.Lines[i].IsJoinAdjust == false)
                        {
                            s.WriteLine(strPV + Properties.Resources.lbNotJoinAdjust);
                        }
                        else
                        {
                            s.WriteLine(strPV +
                      Tool.myPadCenter(GetBoolStr(result.Lines[i].IsTauEigible), 15) +
                      Tool.myPadCenter(Unit.Convert("m", result.Lines[i].DX_Adjusted - result.Lines[i].DX).ToString("f4"), 20) +
                      Tool.myPadCenter(Unit.Convert("mm", result.Lines[i].DX_VV_STD).ToString(iBuilder.precision_mm), 20) +
                      Tool.myPadCenter(Unit.Convert("m", result.Lines[i].DY_Adjusted - result.Lines[i].DY).ToString("f4"), 20) +
                      Tool.myPadCenter(Unit.Convert("mm", result.Lines[i].DY_VV_STD).ToString(iBuilder.precision_mm), 20) +
                      Tool.myPadCenter(Unit.Convert("m", result.Lines[i].DZ_Adjusted - result.Lines[i].DZ).ToString("f4"), 20) +
                      Tool.myPadCenter(Unit.Convert("mm", result.Lines[i].DZ_VV_STD).ToString(iBuilder.precision_mm), 20) +
                      Tool.myPadCenter(Unit.Convert("mm", result.Lines[i].dVdX).ToString(iBuilder.precision_mm), 20) +
                      Tool.myPadCenter(Unit.Convert("mm", result.Lines[i].dVdY).ToString(iBuilder.precision_mm), 20) +
                      Tool.myPadCenter(Unit.Convert("mm", result.Lines[i].dVdZ).ToString(iBuilder.precision_mm), 20));
                        }
                    }
                }
            }
            if (cfg.AdjustedPointsinWGS84XYZ)
            {
                s.WriteLine("");
                s.WriteLine(Properties.Resources.lbAdjustedPointsinWGS84XYZ);
                // Here the name column is 20 wide, and all three coordinates come before the three
                // sds. The HTML table alternates them instead.
                s.WriteLine(Tool.myPadCenter(Properties.Resources.lbStationName, 20) +
                    Tool.myPadCenter("X" + "(" + Unit.GetLabel("m") + ")", 20) +
                    Tool.myPadCenter("Y" + "(" + Unit.GetLabel("m") + ")", 20) +
                    Tool.myPadCenter("Z" + "(" + Unit.GetLabel("m") + ")", 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_X(" + Unit.GetLabel("mm") + ")", 20) +
                     Tool.myPadCenter(Properties.Resources.strStdDev + "_Y(" + Unit.GetLabel("mm") + ")", 20) +
                     Tool.myPadCenter(Properties.Resources.strStdDev + "_Z(" + Unit.GetLabel("mm") + ")", 20));
                for (i = 0; i < result.Points.Count; i++)
                {
                    strPV = Tool.myPadCenter(result.Points[i].PName, 20);
                    if (result.Points[i].isConnected == false)
                    {
                        // Unconnected points get the padded name and the not-connected label only.
                        s.WriteLine(strPV + Properties.Resources.lbNotConnected);
                    }
                    else
                    {
                        s.WriteLine(strPV +
                   Tool.myPadCenter(Unit.Convert("m", result.Points[i].WGS84PosAjusted.x).ToString("f4"), 20) +
                   Tool.myPadCenter(Unit.Convert("m", result.Points[i].WGS84PosAjusted.y).ToString("f4"), 20) +
                   Tool.myPadCenter(Unit.Convert("m", result.Points[i].WGS84PosAjusted.z).ToString("f4"), 20) +
                   Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(result.Points[i].DXYZ[0, 0])).ToString(iBuilder.precision_mm), 20) +
                   Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(result.Points[i].DXYZ[1, 1])).ToString(iBuilder.precision_mm), 20) +
                   Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(result.Points[i].DXYZ[2, 2])).ToString(iBuilder.precision_mm), 20));
                    }
                }
            }
            if (cfg.AdjustedPointsinWGS84BLH)
            {
                s.WriteLine("");
                s.WriteLine(Properties.Resources.lbAdjustedPointsinWGS84BLH);
                // The sd headers read _N, _E and _U where the HTML table says _Lat, _Lon and _H.
                // The values are the same Dxyh diagonal roots.
                s.WriteLine(Tool.myPadCenter(Properties.Resources.lbStationName, 20) +
                    Tool.myPadCenter("Lat.", 20) +
                    Tool.myPadCenter("Lon.", 20) +
                    Tool.myPadCenter("H" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_U" + Unit.GetLabel("(mm)"), 20));
                for (i = 0; i < result.Points.Count; i++)
                {
                    strPV = Tool.myPadCenter(result.Points[i].PName, 20);
                    if (result.Points[i].isConnected == false)
                    {
                        s.WriteLine(strPV + Properties.Resources.lbNotConnected);
                    }
                    else
                    {

                        // The adjusted cartesian position is converted to geographic form for each
                        // point, as in the HTML writer.
                        Position.GeoPosition pos3 = result.Points[i].WGS84PosAjusted.ConvertToGeoPosition();
                        string strB = QUADATIA.CoordLib.Coord.Radian2DMS(3, pos3.b, true, true);
                        string strL = QUADATIA.CoordLib.Coord.Radian2DMS(3, pos3.l, true, false);
                        s.WriteLine(strPV +
                 Tool.myPadCenter(strB, 20) +
                 Tool.myPadCenter(strL, 20) +
                 Tool.myPadCenter(Unit.Convert("m", pos3.h).ToString("f4"), 20) +
                 Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[0, 0])).ToString(iBuilder.precision_mm), 20) +
                 Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[1, 1])).ToString(iBuilder.precision_mm), 20) +
                 Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[2, 2])).ToString(iBuilder.precision_mm), 20));
                    }
                }
            }
            if (cfg.AdjustedPointsinLocalNEU)
            {
                s.WriteLine("");
                s.WriteLine(Properties.Resources.lbAdjustedPointsinLocalNEU);
                // The header is built in strPV so that the three factor headings can be appended
                // before it is written.
                strPV = Tool.myPadCenter(Properties.Resources.lbStationName, 20) +
                    Tool.myPadCenter("N" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("E" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter("U" + Unit.GetLabel("(m)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_U" + Unit.GetLabel("(mm)"), 20);
                // Every data row needs the same three extra cells as this header, or the
                // fixed-width columns drift.
                if (projModel == 4)
                {
                    strPV += Tool.myPadCenter(Properties.Resources.strScale, 20);
                    strPV += Tool.myPadCenter(Properties.Resources.strEleScaleFactor, 20);
                    strPV += Tool.myPadCenter(Properties.Resources.strCombineScaleFactor, 20);
                }
                s.WriteLine(strPV);
                // The weakest point is computed before the rows here, so the summary at the end
                // depends on this section being enabled.
                FindWeakestPoint(result, ref worstPtName, ref worstPt_xStd, ref worstPt_yStd, ref worstPt_zStd, ref worstPt_Std);
                for (i = 0; i < result.Points.Count; i++)
                {
                    AdjustPoint p = result.Points[i];
                    if (result.Points[i].isConnected == false)
                    {
                        s.WriteLine(Tool.myPadCenter(p.PName, 20) + Properties.Resources.lbNotConnected);
                    }
                    else
                    {
                        // The row is built in strPV so that the factor cells can be appended when
                        // projModel is 4, matching the header.
                        strPV = Tool.myPadCenter(p.PName, 20) +
                   Tool.myPadCenter(Unit.Convert("m", p.LocalPosAjusted.n).ToString("f4"), 20) +
                   Tool.myPadCenter(Unit.Convert("m", p.LocalPosAjusted.e).ToString("f4"), 20) +
                   Tool.myPadCenter(Unit.Convert("m", p.LocalPosAjusted.u).ToString("f4"), 20) +
                   Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[0, 0])).ToString(iBuilder.precision_mm), 20) +
                   Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[1, 1])).ToString(iBuilder.precision_mm), 20) +
                   Tool.myPadCenter(Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[2, 2])).ToString(iBuilder.precision_mm), 20);

                        // The factor cells are appended under the same projModel test as the
                        // header.
                        if (projModel == 4)
                        {
                            double k = Constant.GetUTMSacleFactor(p.WGS84GeoPos, e2, L0);
                            double h = Constant.GetUTMEleFactor(p.WGS84GeoPos);
                            double comb = k * h;
                            strPV += Tool.myPadCenter(k.ToString("f10"), 20);
                            strPV += Tool.myPadCenter(h.ToString("f10"), 20);
                            strPV += Tool.myPadCenter(comb.ToString("f10"), 20);
                        }
                        s.WriteLine(strPV);
                    }
                }
            }

            // The summary is written whatever cfg says, after a blank line.
            s.WriteLine("");
            s.WriteLine(Properties.Resources.lbweakestBaselineandPoint);
            if (result is Adjust2DResult)
            {
                strPV = Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DN" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DE" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 20) +
                    Tool.myPadCenter(Properties.Resources.strRelativeError, 20);
                s.WriteLine(strPV);
                strPV = Tool.myPadCenter(worstLineName, 25) +
                Tool.myPadCenter(Unit.Convert("mm", worstLine_xStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstLine_yStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstLine_Std).ToString("f2"), 20) +
                Tool.myPadCenter("1:" + worstLine_Ralative.ToString(), 20);
                s.WriteLine(strPV);
            }
            else
            {
                strPV = Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DX" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DY" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DZ" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 20) +
                    Tool.myPadCenter(Properties.Resources.strRelativeError, 20);
                s.WriteLine(strPV);
                strPV = Tool.myPadCenter(worstLineName, 25) +
                Tool.myPadCenter(Unit.Convert("mm", worstLine_xStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstLine_yStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstLine_zStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstLine_Std).ToString("f2"), 20) +
                Tool.myPadCenter("1:" + worstLine_Ralative.ToString(), 20);
                s.WriteLine(strPV);
            }
            s.WriteLine("");
            // A blank line separates the baseline summary from the point summary.
            if (result is Adjust2DResult)
            {
                strPV = Tool.myPadCenter(Properties.Resources.lbStationName, 25) +
                          Tool.myPadCenter(Properties.Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), 20) +
                          Tool.myPadCenter(Properties.Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), 20) +
                          Tool.myPadCenter(Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 20);
                s.WriteLine(strPV);
                strPV = Tool.myPadCenter(worstPtName, 25) +
                Tool.myPadCenter(Unit.Convert("mm", worstPt_xStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstPt_yStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstPt_Std).ToString("f2"), 20);
                s.WriteLine(strPV);
            }
            else
            {
                strPV = Tool.myPadCenter(Properties.Resources.lbStationName, 25) +
                            Tool.myPadCenter(Properties.Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), 20) +
                            Tool.myPadCenter(Properties.Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), 20) +
                            Tool.myPadCenter(Properties.Resources.strStdDev + "_U" + Unit.GetLabel("(mm)"), 20) +
                            Tool.myPadCenter(Properties.Resources.strStdDev + Unit.GetLabel("(mm)"), 20);
                s.WriteLine(strPV);
                strPV = Tool.myPadCenter(worstPtName, 25) +
                Tool.myPadCenter(Unit.Convert("mm", worstPt_xStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstPt_yStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstPt_zStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstPt_Std).ToString("f2"), 20);
                s.WriteLine(strPV);
            }
            // Closing the writer flushes the buffered text to outputPath.
            s.Close();
        }
        #endregion

        #region 输出平差报告到WORD
        /// <summary>
        /// 输出平差结果到WORD文档
        /// </summary>
        public static void OutPutWordReport(string Title, AdjustBaseResult result, AdjustReportConfig cfg, string outputPath, NetAdjustConfig adjcfg)
        {
            string worstLineName="";
            double worstLine_xStd=0;
            double worstLine_yStd=0;
            double worstLine_zStd=0;
            double worstLine_Std=0;
            // This starts at 0, so the summary prints "1:0" when the adjusted-baseline section is
            // disabled.
            long worstLine_Ralative=0;
            string worstPtName="";
            double worstPt_xStd=0;
            double worstPt_yStd=0;
            double worstPt_zStd=0;
            double worstPt_Std=0;

            // projModel, e2 and L0 are used only for the factor columns of the local N/E/U table,
            // as in the other writers.
            int projModel = Document.ProcessMain.ProInfo.myDatumPar.ProjModel;
            double A = Document.ProcessMain.ProInfo.myTempPar.pEllipser[Document.ProcessMain.ProInfo.myDatumPar.LocalEllips].A;
            double F = Document.ProcessMain.ProInfo.myTempPar.pEllipser[Document.ProcessMain.ProInfo.myDatumPar.LocalEllips].F;
            double B = A * (F - 1) / F;
            double e2 = (A * A - B * B) / (B * B);
            double L0 = Document.ProcessMain.ProInfo.myDatumPar.PPs.Lo;
            // strPV holds the padded summary rows written at the end.
            string strPV;

            // Word stays open while the document is built. SaveWord at the end is the only place
            // the document is written to disk.
            WordReportBuilder w = new WordReportBuilder();
            w.CreateWord();
            // The Title goes into the header before any body text is written.
            w.AddHeader(Title);
            // Each section posts its number out of this total, whether or not it is enabled in
            // cfg.
            int iStep = 8;

            // The Word summary joins each label and value directly, without the 60-character
            // padding used in the text report.
            w.WriteLine(Properties.Resources.strNumberofGPSBaselines + result.Lines.Count);
            w.WriteLine(Properties.Resources.strNumberofAdjustedPoints + result.Points.Count);
            w.WriteLine(Properties.Resources.strConfidencelevel + adjcfg.BSStdLoef.ToString("f2") + (char)0x3c3);
            w.WriteLine(Properties.Resources.strSignificanceLevelforTauTest + adjcfg.SignificaceLevel.ToString("f2") + "%");
            w.WriteLine(Properties.Resources.strRatioofStandardErrorofUnitWeight + result.FCB.ToString("f4"));
            w.WriteLine(Properties.Resources.strx2TestValue + result.X2CheckValue.ToString("f4"));
            w.WriteLine(Properties.Resources.strx2TestRange + result.X2CheckLimit[0].ToString("f4") + "  -   " + result.X2CheckLimit[1].ToString("f4"));
            w.WriteLine(Properties.Resources.strx2TestResult + result.IsX2checkEligible.ToString());
            
            // As in the other writers, the datum parameters printed depend on the result's type.
            if (result is Adjust2DResult)
            {
                Adjust2DResult r = result as Adjust2DResult;
                w.WriteLine(Tool.myPadLeft(Properties.Resources.str2dherlmertpara, 60));
                w.WriteLine(r.newDatumPar.FPs.GetString());
                w.WriteLine(Tool.myPadLeft(Properties.Resources.strHeightFittingParameter, 60));
                w.WriteLine(r.newDatumPar.HPs.GetString());
            }
            if (result is AdjustLocalConstrantResult)
            {
                AdjustLocalConstrantResult r = result as AdjustLocalConstrantResult;
                if (r.isCalcuedSevenParm)
                {
                    w.WriteLine(Tool.myPadLeft(Properties.Resources.str3dherlmertpara, 60));
                    w.WriteLine(r.newDatumPar.SPs.GetString());
                }
            }

            // Across the sections, the second argument runs from 1 here to 8 in the last section,
            // and the third is always iStep.
            Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(1, 1, iStep, ""));
            // Returning here skips SaveWord, so a cancelled export leaves no file.
            if (Document.ProcessMain.KeepDataProcess == false) return;

            // Each section first moves to the end so new text and tables append after the previous
            // section.
            w.Move2End();
            // The spacing line is written before the flag test, so a disabled section still leaves
            // a blank paragraph.
            w.WriteLine(Environment.NewLine);
            if (cfg.BaselinesInputinWGS84)
            {
                if (result is Adjust2DResult)
                {
                    Adjust2DResult r = result as Adjust2DResult;
                    // The heading style is looked up by this name, which is Word's localized name
                    // for the built-in "Heading 2" style.
                    w.WriteTitleLine(Properties.Resources.lbBaselinesInputinWGS84, "标题 2");
                    // rows is the line count, and InsertTable is given one more row for the
                    // header.
                    int rows = r.Ajust2DLines.Count;
                    // The table has one header row plus one row per line. Rows 2 onward map to
                    // line index i, offset by one.
                    Microsoft.Office.Interop.Word.Table t = w.InsertTable(rows + 1, 6);
                    // Header cells pass a fifth argument, 2, that data cells leave out.
                    w.WriteTable(t, 1, 1, Properties.Resources.lbBaselineName, 2);
                    w.WriteTable(t, 1, 2, "Tau", 2);
                    w.WriteTable(t, 1, 3, "DN" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 4, "DE" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 5, Properties.Resources.strStdDev + "_DN" + Unit.GetLabel("(mm)"), 2);
                    w.WriteTable(t, 1, 6, Properties.Resources.strStdDev + "_DE" + Unit.GetLabel("(mm)"), 2);
                    // iRow starts on the header row and is raised before each write, so line i
                    // lands in row i + 2.
                    int iRow = 1;
                    for (int i = 0; i < r.Ajust2DLines.Count; i++)
                    {
                        iRow = iRow + 1;
                        // An unjoined line fills only the name and the not-joined cell, and the
                        // rest of that row stays empty.
                        if (r.Ajust2DLines[i].IsJoinAdjust == false)
                        {
                            w.WriteTable(t, iRow, 1, r.Ajust2DLines[i].LineName);
                            w.WriteTable(t, iRow, 2, Properties.Resources.lbNotJoinAdjust);
                        }
                        else
                        {
                            w.WriteTable(t, iRow, 1, r.Ajust2DLines[i].LineName);
                            w.WriteTable(t, iRow, 2, GetBoolStr(r.Ajust2DLines[i].IsTauEigible));
                            // The Word table lists both components first and then both sds. The
                            // text and HTML tables alternate them instead.
                            w.WriteTable(t, iRow, 3, Unit.Convert("m", r.Ajust2DLines[i].Dx).ToString("f4"));
                            w.WriteTable(t, iRow, 4, Unit.Convert("m", r.Ajust2DLines[i].Dy).ToString("f4"));
                            w.WriteTable(t, iRow, 5, Unit.Convert("mm", r.Ajust2DLines[i].Dx_Input_STD).ToString(precision_mm));
                            w.WriteTable(t, iRow, 6, Unit.Convert("mm", r.Ajust2DLines[i].Dy_Input_STD).ToString(precision_mm));
                        }
                    }
                    // AutoFit runs after all cells are filled, so the column widths follow the
                    // final content.
                    t.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                }
                else
                {
                    w.WriteTitleLine(Properties.Resources.lbBaselinesInputinWGS84, "标题 2");
                    int rows = result.Lines.Count;
                    // Eight columns: name, Tau, three components and three sds.
                    Microsoft.Office.Interop.Word.Table t = w.InsertTable(rows + 1, 8);
                    w.WriteTable(t, 1, 1, Properties.Resources.lbBaselineName, 2);
                    w.WriteTable(t, 1, 2, "Tau", 2);
                    w.WriteTable(t, 1, 3, "DX" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 4, "DY" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 5, "DZ" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 6, Properties.Resources.strStdDev + "_DX" + Unit.GetLabel("(mm)"), 2);
                    w.WriteTable(t, 1, 7, Properties.Resources.strStdDev + "_DY" + Unit.GetLabel("(mm)"), 2);
                    w.WriteTable(t, 1, 8, Properties.Resources.strStdDev + "_DZ" + Unit.GetLabel("(mm)"), 2);
                    int iRow = 1;
                    for (int i = 0; i < result.Lines.Count; i++)
                    {
                        iRow = iRow + 1;
                        if (result.Lines[i].IsJoinAdjust == false)
                        {
                            w.WriteTable(t, iRow, 1, result.Lines[i].LineName);
                            w.WriteTable(t, iRow, 2, Properties.Resources.lbNotJoinAdjust);
                        }
                        else
                        {
                            w.WriteTable(t, iRow, 1, result.Lines[i].LineName);
                            w.WriteTable(t, iRow, 2, GetBoolStr(result.Lines[i].IsTauEigible));
                            w.WriteTable(t, iRow, 3, Unit.Convert("m", result.Lines[i].DX).ToString("f4"));
                            w.WriteTable(t, iRow, 4, Unit.Convert("m", result.Lines[i].DY).ToString("f4"));
                            w.WriteTable(t, iRow, 5, Unit.Convert("m", result.Lines[i].DZ).ToString("f4"));
                            w.WriteTable(t, iRow, 6, Unit.Convert("mm", result.Lines[i].DX_Input_STD).ToString(precision_mm));
                            w.WriteTable(t, iRow, 7, Unit.Convert("mm", result.Lines[i].DY_Input_STD).ToString(precision_mm));
                            w.WriteTable(t, iRow, 8, Unit.Convert("mm", result.Lines[i].DZ_Input_STD).ToString(precision_mm));
                        }
                    }
                    t.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                }
                // The step message and cancel test are inside the section's if, so a disabled
                // section posts nothing and its number is skipped.
                Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(1, 2, iStep, ""));
                if (Document.ProcessMain.KeepDataProcess == false) return;
            }

            w.Move2End();
            w.WriteLine(Environment.NewLine);
            if (cfg.WGS84ControlPointsInput)
            {
                w.WriteTitleLine(Properties.Resources.lbWGS84ControlPointsInput, "标题 2");
                // A free-network result gets only the heading written above.
                if (result is AdjustFreeResult)
                {

                }
                else if (result is AdjustWGS84ConstrantResult)
                {
                    // rows starts at 1 and counts matching points, and InsertTable then adds one
                    // more row. iRow fills from row 2.
                    int rows = 1;
                    // The first pass counts matching points to size the table and the second pass
                    // writes them, so both passes must use the same condition.
                    for (int i = 0; i < result.UsedPoints.Count; i++)
                    {
                        if (result.UsedPoints[i].RelatedCP != null && result.UsedPoints[i].RelatedCP.IsWGS84Controled)
                        {
                            rows = rows + 1;
                        }
                    }
                    int row_old = rows;
                    // Worked example: three matching points give rows = 4 and a five-row table.
                    // The header fills row 1, the points fill rows 2 to 4, and row 5 stays empty.
                    Microsoft.Office.Interop.Word.Table t = w.InsertTable(row_old + 1, 7);
                    w.WriteTable(t, 1, 1, Properties.Resources.lbStationName, 2);
                    w.WriteTable(t, 1, 2, "X/Lat", 2);
                    w.WriteTable(t, 1, 3, Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 2);
                    w.WriteTable(t, 1, 4, "Y/Lon", 2);
                    w.WriteTable(t, 1, 5, Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 2);
                    w.WriteTable(t, 1, 6, "Z/H", 2);
                    w.WriteTable(t, 1, 7, Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 2);
                    int iRow = 1;
                    for (int i = 0; i < result.UsedPoints.Count; i++)
                    {
                        if (result.UsedPoints[i].RelatedCP != null && result.UsedPoints[i].RelatedCP.IsWGS84Controled)
                        {
                            ControlPoint cp = result.UsedPoints[i].RelatedCP;
                            iRow = iRow + 1;
                            if (cp.WgsCoordType == 0)
                            {
                                w.WriteTable(t, iRow, 1, cp.PointName);
                                w.WriteTable(t, iRow, 2, Unit.Convert("m", cp.WGS84SpaPos.x).ToString("f4"));
                                w.WriteTable(t, iRow, 3, Unit.Convert("mm", cp.WGS84ControlStd[0]).ToString(precision_mm));

                                w.WriteTable(t, iRow, 4, Unit.Convert("m", cp.WGS84SpaPos.y).ToString("f4"));
                                w.WriteTable(t, iRow, 5, Unit.Convert("mm", cp.WGS84ControlStd[1]).ToString(precision_mm));

                                w.WriteTable(t, iRow, 6, Unit.Convert("m", cp.WGS84SpaPos.z).ToString("f4"));
                                w.WriteTable(t, iRow, 7, Unit.Convert("mm", cp.WGS84ControlStd[2]).ToString(precision_mm));
                            }
                            else
                            {
                                w.WriteTable(t, iRow, 1, cp.PointName);
                                w.WriteTable(t, iRow, 2, QUADATIA.CoordLib.Coord.Radian2DMS(3, cp.WGS84GeoPos.b, true, true));
                                w.WriteTable(t, iRow, 3, Unit.Convert("mm", cp.WGS84ControlStd[0]).ToString(precision_mm));

                                w.WriteTable(t, iRow, 4, QUADATIA.CoordLib.Coord.Radian2DMS(3, cp.WGS84GeoPos.l, true, false));
                                w.WriteTable(t, iRow, 5, Unit.Convert("mm", cp.WGS84ControlStd[1]).ToString(precision_mm));

                                w.WriteTable(t, iRow, 6, Unit.Convert("m", cp.WGS84GeoPos.h).ToString("f4"));
                                w.WriteTable(t, iRow, 7, Unit.Convert("mm", cp.WGS84ControlStd[2]).ToString(precision_mm));
                            }
                        }
                    }
                    t.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                }
                else if (result is AdjustLocalConstrantResult || result is Adjust2DResult)
                {
                    int rows = 1;
                    for (int i = 0; i < result.UsedPoints.Count; i++)
                    {
                        if (result.UsedPoints[i].RelatedCP != null && result.UsedPoints[i].RelatedCP.IsLocalControled)
                        {
                            rows = rows + 1;
                        }
                    }
                    int row_old = rows;
                    // This uses the same counting as the WGS84 branch, here with IsLocalControled,
                    // so this table also ends with one unfilled row.
                    Microsoft.Office.Interop.Word.Table t = w.InsertTable(row_old + 1, 7);
                    w.WriteTable(t, 1, 1, Properties.Resources.lbStationName, 2);
                    w.WriteTable(t, 1, 2, "N" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 3, Properties.Resources.strStdDev + "_N(" + Unit.GetLabel("mm") + ")", 2);

                    w.WriteTable(t, 1, 4, "E" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 5, Properties.Resources.strStdDev + "_E(" + Unit.GetLabel("mm") + ")", 2);

                    w.WriteTable(t, 1, 6, "U" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 7, Properties.Resources.strStdDev + "_U(" + Unit.GetLabel("mm") + ")", 2);
                    int iRow = 1;
                    for (int i = 0; i < result.UsedPoints.Count; i++)
                    {
                        if (result.UsedPoints[i].RelatedCP != null && result.UsedPoints[i].RelatedCP.IsLocalControled)
                        {
                            ControlPoint cp = result.UsedPoints[i].RelatedCP;
                            iRow = iRow + 1;
                            w.WriteTable(t, iRow, 1, cp.PointName);
                            w.WriteTable(t, iRow, 2, Unit.Convert("m", cp.LocalPos.n).ToString("f4"));
                            w.WriteTable(t, iRow, 3, Unit.Convert("mm", cp.LocalControlStd[0]).ToString(precision_mm));

                            w.WriteTable(t, iRow, 4, Unit.Convert("m", cp.LocalPos.e).ToString("f4"));
                            w.WriteTable(t, iRow, 5, Unit.Convert("mm", cp.LocalControlStd[1]).ToString(precision_mm));

                            w.WriteTable(t, iRow, 6, Unit.Convert("m", cp.LocalPos.u).ToString("f4"));
                            w.WriteTable(t, iRow, 7, Unit.Convert("mm", cp.LocalControlStd[2]).ToString(precision_mm));
                        }
                    }
                    t.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                }
                Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(1, 3, iStep, ""));
                if (Document.ProcessMain.KeepDataProcess == false) return;
            }

            w.Move2End();
            w.WriteLine(Environment.NewLine);
            if (cfg.AdjustedBaselinesinWGS84)
            {
                if (result is Adjust2DResult)
                {
                    Adjust2DResult r = result as Adjust2DResult;
                    // The weakest baseline is found before the table, and only when this section
                    // is on.
                    FindWeakestBaseline(r, ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);
                    w.WriteTitleLine(Properties.Resources.lbAdjustedBaselinesinWGS84, "标题 2");
                    int rows = r.Ajust2DLines.Count;
                    // The eight columns are name, Tau, two components, two sds, length and
                    // relative error. The column indices below must match this count.
                    Microsoft.Office.Interop.Word.Table t = w.InsertTable(rows + 1, 8);
                    w.WriteTable(t, 1, 1, Properties.Resources.lbBaselineName, 2);
                    w.WriteTable(t, 1, 2, "Tau", 2);
                    w.WriteTable(t, 1, 3, "DN" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 4, "DE" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 5, Properties.Resources.strStdDev + "_DN" + Unit.GetLabel("(mm)"), 2);
                    w.WriteTable(t, 1, 6, Properties.Resources.strStdDev + "_DE" + Unit.GetLabel("(mm)"), 2);
                    w.WriteTable(t, 1, 7, Properties.Resources.strBslength + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 8, Properties.Resources.lbRtvError, 2);
                    int iRow = 1;
                    for (int i = 0; i < r.Ajust2DLines.Count; i++)
                    {
                        iRow = iRow + 1;
                        if (r.Ajust2DLines[i].IsJoinAdjust == false)
                        {
                            w.WriteTable(t, iRow, 1, r.Ajust2DLines[i].LineName);
                            w.WriteTable(t, iRow, 2, Properties.Resources.lbNotJoinAdjust);
                        }
                        else
                        {
                            w.WriteTable(t, iRow, 1, r.Ajust2DLines[i].LineName);
                            w.WriteTable(t, iRow, 2, GetBoolStr(r.Ajust2DLines[i].IsTauEigible));
                            w.WriteTable(t, iRow, 3, Unit.Convert("m", r.Ajust2DLines[i].Dx_Adjusted).ToString("f4"));
                            w.WriteTable(t, iRow, 4, Unit.Convert("m", r.Ajust2DLines[i].Dy_Adjusted).ToString("f4"));
                            w.WriteTable(t, iRow, 5, Unit.Convert("mm", r.Ajust2DLines[i].Dx_Adjusted_STD).ToString(precision_mm));
                            w.WriteTable(t, iRow, 6, Unit.Convert("mm", r.Ajust2DLines[i].Dy_Adjusted_STD).ToString(precision_mm));
                            w.WriteTable(t, iRow, 7, Unit.Convert("m", r.Ajust2DLines[i].AdjustedLineLength).ToString(precision_m));
                            // std gates the ratio cell as in the other writers and is computed
                            // only for joined lines.
                            double std = Math.Sqrt(r.Ajust2DLines[i].Dx_Adjusted_STD * r.Ajust2DLines[i].Dx_Adjusted_STD +
                                                   r.Ajust2DLines[i].Dy_Adjusted_STD * r.Ajust2DLines[i].Dy_Adjusted_STD);
                            w.WriteTable(t, iRow, 8, GetRtvStr(r.Ajust2DLines[i].RalativeError, std));
                        }
                    }
                    t.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                }
                else
                {
                    FindWeakestBaseline(result, ref worstLineName, ref worstLine_xStd, ref worstLine_yStd, ref worstLine_zStd, ref worstLine_Std, ref worstLine_Ralative);
                    w.WriteTitleLine(Properties.Resources.lbAdjustedBaselinesinWGS84, "标题 2");
                    int rows = result.Lines.Count;
                    // The 3D form uses ten columns: three components and three sds in place of two
                    // each.
                    Microsoft.Office.Interop.Word.Table t = w.InsertTable(rows + 1, 10);
                    w.WriteTable(t, 1, 1, Properties.Resources.lbBaselineName, 2);
                    w.WriteTable(t, 1, 2, "Tau", 2);
                    w.WriteTable(t, 1, 3, "DX" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 4, "DY" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 5, "DZ" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 6, Properties.Resources.strStdDev + "_DX" + Unit.GetLabel("(mm)"), 2);
                    w.WriteTable(t, 1, 7, Properties.Resources.strStdDev + "_DY" + Unit.GetLabel("(mm)"), 2);
                    w.WriteTable(t, 1, 8, Properties.Resources.strStdDev + "_DZ" + Unit.GetLabel("(mm)"), 2);
                    w.WriteTable(t, 1, 9, Properties.Resources.strBslength + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 10, Properties.Resources.lbRtvError, 2);
                    int iRow = 1;
                    for (int i = 0; i < result.Lines.Count; i++)
                    {
                        iRow = iRow + 1;
                        if (result.Lines[i].IsJoinAdjust == false)
                        {
                            w.WriteTable(t, iRow, 1, result.Lines[i].LineName);
                            w.WriteTable(t, iRow, 2, Properties.Resources.lbNotJoinAdjust);
                        }
                        else
                        {
                            w.WriteTable(t, iRow, 1, result.Lines[i].LineName);
                            w.WriteTable(t, iRow, 2, GetBoolStr(result.Lines[i].IsTauEigible));
                            w.WriteTable(t, iRow, 3, Unit.Convert("m", result.Lines[i].DX_Adjusted).ToString("f4"));
                            w.WriteTable(t, iRow, 4, Unit.Convert("m", result.Lines[i].DY_Adjusted).ToString("f4"));
                            w.WriteTable(t, iRow, 5, Unit.Convert("m", result.Lines[i].DZ_Adjusted).ToString("f4"));
                            w.WriteTable(t, iRow, 6, Unit.Convert("mm", result.Lines[i].DX_Adjusted_STD).ToString(precision_mm));
                            w.WriteTable(t, iRow, 7, Unit.Convert("mm", result.Lines[i].DY_Adjusted_STD).ToString(precision_mm));
                            w.WriteTable(t, iRow, 8, Unit.Convert("mm", result.Lines[i].DZ_Adjusted_STD).ToString(precision_mm));
                            w.WriteTable(t, iRow, 9, Unit.Convert("m", result.Lines[i].AdjustedLineLength).ToString(precision_m));
                            double std = Math.Sqrt(result.Lines[i].DX_Adjusted_STD * result.Lines[i].DX_Adjusted_STD +
                                                   result.Lines[i].DY_Adjusted_STD * result.Lines[i].DY_Adjusted_STD +
                                                   result.Lines[i].DZ_Adjusted_STD * result.Lines[i].DZ_Adjusted_STD);
                            w.WriteTable(t, iRow, 10, GetRtvStr(result.Lines[i].RalativeError, std));
                        }
                    }
                    t.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                }
                Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(1, 4, iStep, ""));
                if (Document.ProcessMain.KeepDataProcess == false) return;
            }

            w.Move2End();
            w.WriteLine(Environment.NewLine);
            if (cfg.BaselineResiduals)
            {
                if (result is Adjust2DResult)
                {
                    Adjust2DResult r = result as Adjust2DResult;
                    w.WriteTitleLine("4." + Properties.Resources.lbBaselineResiduals, "标题 2");
                    int rows = r.Ajust2DLines.Count;
                    // Eight columns: name, Tau, two residuals, two sds and two dV values.
                    Microsoft.Office.Interop.Word.Table t = w.InsertTable(rows + 1, 8);
                    w.WriteTable(t, 1, 1, Properties.Resources.lbBaselineName, 2);
                    w.WriteTable(t, 1, 2, "Tau", 2);
                    w.WriteTable(t, 1, 3, "VDN" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 4, "VDE" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 5, Properties.Resources.strStdDev + "_VDN" + Unit.GetLabel("(mm)"), 2);
                    w.WriteTable(t, 1, 6, Properties.Resources.strStdDev + "_VDE" + Unit.GetLabel("(mm)"), 2);
                    w.WriteTable(t, 1, 7, "dVDN" + Unit.GetLabel("(mm)"), 2);
                    w.WriteTable(t, 1, 8, "dVDE" + Unit.GetLabel("(mm)"), 2);
                    int iRow = 1;
                    for (int i = 0; i < r.Ajust2DLines.Count; i++)
                    {
                        iRow = iRow + 1;
                        if (r.Ajust2DLines[i].IsJoinAdjust == false)
                        {
                            w.WriteTable(t, iRow, 1, r.Ajust2DLines[i].LineName);
                            w.WriteTable(t, iRow, 2, Properties.Resources.lbNotJoinAdjust);
                        }
                        else
                        {
                            w.WriteTable(t, iRow, 1, r.Ajust2DLines[i].LineName);
                            w.WriteTable(t, iRow, 2, GetBoolStr(r.Ajust2DLines[i].IsTauEigible));
                            // Residual cells are adjusted minus observed in metres, the same
                            // values the other writers print.
                            w.WriteTable(t, iRow, 3, Unit.Convert("m", r.Ajust2DLines[i].Dx_Adjusted - r.Ajust2DLines[i].Dx).ToString("f4"));
                            w.WriteTable(t, iRow, 4, Unit.Convert("m", r.Ajust2DLines[i].Dy_Adjusted - r.Ajust2DLines[i].Dy).ToString("f4"));
                            w.WriteTable(t, iRow, 5, Unit.Convert("mm", r.Ajust2DLines[i].Dx_VV_STD).ToString(precision_mm));
                            w.WriteTable(t, iRow, 6, Unit.Convert("mm", r.Ajust2DLines[i].Dy_VV_STD).ToString(precision_mm));
                            w.WriteTable(t, iRow, 7, Unit.Convert("mm", r.Ajust2DLines[i].dVdN).ToString(precision_mm));
                            w.WriteTable(t, iRow, 8, Unit.Convert("mm", r.Ajust2DLines[i].dVdE).ToString(precision_mm));
                        }
                    }
                    t.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                }
                else
                {
                    w.WriteTitleLine("4." + Properties.Resources.lbBaselineResiduals, "标题 2");
                    int rows = result.Lines.Count;
                    // There are eleven residual columns: name, Tau, three residuals, three sds and
                    // three dV values.
                    Microsoft.Office.Interop.Word.Table t = w.InsertTable(rows + 1, 11);
                    w.WriteTable(t, 1, 1, Properties.Resources.lbBaselineName, 2);
                    w.WriteTable(t, 1, 2, "Tau", 2);
                    w.WriteTable(t, 1, 3, "VDX" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 4, "VDY" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 5, "VDZ" + Unit.GetLabel("(m)"), 2);
                    w.WriteTable(t, 1, 6, Properties.Resources.strStdDev + "_VDX" + Unit.GetLabel("(mm)"), 2);
                    w.WriteTable(t, 1, 7, Properties.Resources.strStdDev + "_VDY" + Unit.GetLabel("(mm)"), 2);
                    w.WriteTable(t, 1, 8, Properties.Resources.strStdDev + "_VDZ" + Unit.GetLabel("(mm)"), 2);
                    w.WriteTable(t, 1, 9, "dVDX(" + Unit.GetLabel("mm") + ")", 2);
                    w.WriteTable(t, 1, 10, "dVDY" + Unit.GetLabel("(mm)"), 2);
                    w.WriteTable(t, 1, 11, "dVDZ" + Unit.GetLabel("(mm)"), 2);
                    int iRow = 1;
                    for (int i = 0; i < result.Lines.Count; i++)
                    {
                        iRow = iRow + 1;
                        if (result.Lines[i].IsJoinAdjust == false)
                        {
                            w.WriteTable(t, iRow, 1, result.Lines[i].LineName);
                            w.WriteTable(t, iRow, 2, Properties.Resources.lbNotJoinAdjust);
                        }
                        else
                        {
                            w.WriteTable(t, iRow, 1, result.Lines[i].LineName);
                            w.WriteTable(t, iRow, 2, GetBoolStr(result.Lines[i].IsTauEigible));
                            w.WriteTable(t, iRow, 3, Unit.Convert("m", result.Lines[i].DX_Adjusted - result.Lines[i].DX).ToString("f4"));
                            w.WriteTable(t, iRow, 4, Unit.Convert("m", result.Lines[i].DY_Adjusted - result.Lines[i].DY).ToString("f4"));
                            w.WriteTable(t, iRow, 5, Unit.Convert("m", result.Lines[i].DZ_Adjusted - result.Lines[i].DZ).ToString("f4"));
                            w.WriteTable(t, iRow, 6, Unit.Convert("mm", result.Lines[i].DX_VV_STD).ToString(precision_mm));
                            w.WriteTable(t, iRow, 7, Unit.Convert("mm", result.Lines[i].DY_VV_STD).ToString(precision_mm));
                            w.WriteTable(t, iRow, 8, Unit.Convert("mm", result.Lines[i].DZ_VV_STD).ToString(precision_mm));
                            w.WriteTable(t, iRow, 9, Unit.Convert("mm", result.Lines[i].dVdX).ToString(precision_mm));
                            w.WriteTable(t, iRow, 10, Unit.Convert("mm", result.Lines[i].dVdY).ToString(precision_mm));
                            w.WriteTable(t, iRow, 11, Unit.Convert("mm", result.Lines[i].dVdZ).ToString(precision_mm));
                        }
                    }
                    t.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
                }
                Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(1, 5, iStep, ""));
                if (Document.ProcessMain.KeepDataProcess == false) return;
            }

            w.Move2End();
            w.WriteLine(Environment.NewLine);
            if (cfg.AdjustedPointsinWGS84XYZ)
            {
                w.WriteTitleLine(Properties.Resources.lbAdjustedPointsinWGS84XYZ, "标题 2");
                // rows counts every point, connected or not, so each point gets one row under the
                // header.
                int rows = result.Points.Count;
                Microsoft.Office.Interop.Word.Table t = w.InsertTable(rows + 1, 7);
                w.WriteTable(t, 1, 1, Properties.Resources.lbStationName, 2);
                w.WriteTable(t, 1, 2, "X(" + Unit.GetLabel("m") + ")", 2);
                w.WriteTable(t, 1, 3, "Y(" + Unit.GetLabel("m") + ")", 2);
                w.WriteTable(t, 1, 4, "Z(" + Unit.GetLabel("m") + ")", 2);
                w.WriteTable(t, 1, 5, Properties.Resources.strStdDev + "_X(" + Unit.GetLabel("mm") + ")", 2);
                w.WriteTable(t, 1, 6, Properties.Resources.strStdDev + "_Y(" + Unit.GetLabel("mm") + ")", 2);
                w.WriteTable(t, 1, 7, Properties.Resources.strStdDev + "_Z(" + Unit.GetLabel("mm") + ")", 2);
                int iRow = 1;
                for (int i = 0; i < result.Points.Count; i++)
                {
                    iRow = iRow + 1;
                    if (result.Points[i].isConnected == false)
                    {
                        // An unconnected point fills only the name and the not-connected cell.
                        w.WriteTable(t, iRow, 1, result.Points[i].PName);
                        w.WriteTable(t, iRow, 2, Properties.Resources.lbNotConnected);
                    }
                    else
                    {
                        w.WriteTable(t, iRow, 1, result.Points[i].PName);
                        w.WriteTable(t, iRow, 2, Unit.Convert("m", result.Points[i].WGS84PosAjusted.x).ToString("f4"));
                        w.WriteTable(t, iRow, 3, Unit.Convert("m", result.Points[i].WGS84PosAjusted.y).ToString("f4"));
                        w.WriteTable(t, iRow, 4, Unit.Convert("m", result.Points[i].WGS84PosAjusted.z).ToString("f4"));
                        // The sds are roots of the DXYZ diagonal, the same source the XYZ tables
                        // of the other writers use.
                        w.WriteTable(t, iRow, 5, Unit.Convert("mm", Math.Sqrt(result.Points[i].DXYZ[0, 0])).ToString(precision_mm));
                        w.WriteTable(t, iRow, 6, Unit.Convert("mm", Math.Sqrt(result.Points[i].DXYZ[1, 1])).ToString(precision_mm));
                        w.WriteTable(t, iRow, 7, Unit.Convert("mm", Math.Sqrt(result.Points[i].DXYZ[2, 2])).ToString(precision_mm));
                    }
                }
                Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(1, 6, iStep, ""));
                // In the point sections the cancel check comes before AutoFit, so a cancelled run
                // also skips fitting the last table.
                if (Document.ProcessMain.KeepDataProcess == false) return;
                t.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
            }

            w.Move2End();
            w.WriteLine(Environment.NewLine);
            if (cfg.AdjustedPointsinWGS84BLH)
            {
                w.WriteTitleLine(Properties.Resources.lbAdjustedPointsinWGS84BLH, "标题 2");
                int rows = result.Points.Count;
                Microsoft.Office.Interop.Word.Table t = w.InsertTable(rows + 1, 7);
                w.WriteTable(t, 1, 1, Properties.Resources.lbStationName, 2);
                w.WriteTable(t, 1, 2, "Lat.", 2);
                w.WriteTable(t, 1, 3, "Lon.", 2);
                w.WriteTable(t, 1, 4, "H" + Unit.GetLabel("(m)"), 2);
                // The sd headers use _Lat, _Lon and _H like the HTML table, while the text report
                // says _N, _E and _U.
                w.WriteTable(t, 1, 5, Properties.Resources.strStdDev + "_Lat" + Unit.GetLabel("(mm)"), 2);
                w.WriteTable(t, 1, 6, Properties.Resources.strStdDev + "_Lon" + Unit.GetLabel("(mm)"), 2);
                w.WriteTable(t, 1, 7, Properties.Resources.strStdDev + "_H" + Unit.GetLabel("(mm)"), 2);
                int iRow = 1;
                for (int i = 0; i < result.Points.Count; i++)
                {
                    iRow = iRow + 1;
                    if (result.Points[i].isConnected == false)
                    {
                        w.WriteTable(t, iRow, 1, result.Points[i].PName);
                        w.WriteTable(t, iRow, 2, Properties.Resources.lbNotConnected);
                    }
                    else
                    {
                        Position.GeoPosition pos3 = result.Points[i].WGS84PosAjusted.ConvertToGeoPosition();
                        string strB = QUADATIA.CoordLib.Coord.Radian2DMS(3, pos3.b, true, true);
                        string strL = QUADATIA.CoordLib.Coord.Radian2DMS(3, pos3.l, true, false);
                        w.WriteTable(t, iRow, 1, result.Points[i].PName);
                        w.WriteTable(t, iRow, 2, strB);
                        w.WriteTable(t, iRow, 3, strL);
                        w.WriteTable(t, iRow, 4, Unit.Convert("m", pos3.h).ToString("f4"));
                        w.WriteTable(t, iRow, 5, Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[0, 0])).ToString(precision_mm));
                        w.WriteTable(t, iRow, 6, Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[1, 1])).ToString(precision_mm));
                        w.WriteTable(t, iRow, 7, Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[2, 2])).ToString(precision_mm));
                    }
                }
                Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(1, 7, iStep, ""));
                if (Document.ProcessMain.KeepDataProcess == false) return;
                t.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
            }

            w.Move2End();
            w.WriteLine(Environment.NewLine);
            if (cfg.AdjustedPointsinLocalNEU)
            {
                w.WriteTitleLine(Properties.Resources.lbAdjustedPointsinLocalNEU, "标题 2");
                // The weakest point is only found when this section is enabled. Otherwise the
                // summary shows the initial values.
                FindWeakestPoint(result, ref worstPtName, ref worstPt_xStd, ref worstPt_yStd, ref worstPt_zStd, ref worstPt_Std);
                int rows = result.Points.Count;
                // This gives seven columns by default and ten when projModel is 4, to hold the
                // three factor columns.
                int cols = 7;
                if (projModel == 4)
                {
                    cols = 10;
                }
                // The table is rows + 1 by cols, so its width follows projModel.
                Microsoft.Office.Interop.Word.Table t = w.InsertTable(rows + 1, cols);
                w.WriteTable(t, 1, 1, Properties.Resources.lbStationName, 2);
                w.WriteTable(t, 1, 2, "N" + Unit.GetLabel("(m)"), 2);
                w.WriteTable(t, 1, 3, "E" + Unit.GetLabel("(m)"), 2);
                w.WriteTable(t, 1, 4, "U" + Unit.GetLabel("(m)"), 2);
                w.WriteTable(t, 1, 5, Properties.Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), 2);
                w.WriteTable(t, 1, 6, Properties.Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), 2);
                w.WriteTable(t, 1, 7, Properties.Resources.strStdDev + "_U" + Unit.GetLabel("(mm)"), 2);
                // The factor headers are written under the same projModel test that set cols to
                // 10.
                if (projModel == 4)
                {
                    w.WriteTable(t, 1, 8, Properties.Resources.strScale, 2);
                    w.WriteTable(t, 1, 9, Properties.Resources.strEleScaleFactor, 2);
                    w.WriteTable(t, 1, 10, Properties.Resources.strCombineScaleFactor, 2);
                }
                int iRow = 1;
                for (int i = 0; i < result.Points.Count; i++)
                {
                    iRow = iRow + 1;
                    if (result.Points[i].isConnected == false)
                    {
                        w.WriteTable(t, iRow, 1, result.Points[i].PName);
                        // For an unconnected point only two cells are filled, whether the table
                        // has seven or ten columns.
                        w.WriteTable(t, iRow, 2, Properties.Resources.lbNotConnected);
                    }
                    else
                    {
                        AdjustPoint p = result.Points[i];
                        w.WriteTable(t, iRow, 1, p.PName);
                        w.WriteTable(t, iRow, 2, Unit.Convert("m", p.LocalPosAjusted.n).ToString("f4"));
                        w.WriteTable(t, iRow, 3, Unit.Convert("m", p.LocalPosAjusted.e).ToString("f4"));
                        w.WriteTable(t, iRow, 4, Unit.Convert("m", p.LocalPosAjusted.u).ToString("f4"));
                        w.WriteTable(t, iRow, 5, Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[0, 0])).ToString(precision_mm));
                        w.WriteTable(t, iRow, 6, Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[1, 1])).ToString(precision_mm));
                        w.WriteTable(t, iRow, 7, Unit.Convert("mm", Math.Sqrt(result.Points[i].Dxyh[2, 2])).ToString(precision_mm));

                        // Cells 8 to 10 exist only when cols is 10, and this test matches that.
                        if (projModel == 4)
                        {
                            // k is computed from the point's WGS84GeoPos, with e2 and L0 from the
                            // top of the method, through the same call as in the other writers.
                            double k = Constant.GetUTMSacleFactor(p.WGS84GeoPos, e2, L0);
                            double h = Constant.GetUTMEleFactor(p.WGS84GeoPos);
                            double comb = k * h;
                            w.WriteTable(t, iRow, 8, k.ToString("f10"));
                            w.WriteTable(t, iRow, 9, h.ToString("f10"));
                            w.WriteTable(t, iRow, 10, comb.ToString("f10"));
                        }
                    }
                }
                Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(1, 8, iStep, ""));
                if (Document.ProcessMain.KeepDataProcess == false) return;
                t.AutoFitBehavior(Microsoft.Office.Interop.Word.WdAutoFitBehavior.wdAutoFitContent);
            }

            w.Move2End();
            w.WriteLine(Environment.NewLine);
            // The summary section is written whatever cfg says, under the same heading style as
            // the other sections.
            w.WriteTitleLine(Properties.Resources.lbweakestBaselineandPoint, "标题 2");
            if (result is Adjust2DResult)
            {
                // The summary uses fixed-width padded text, not a table, so its alignment depends
                // on the document font.
                strPV = Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DN" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DE" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 20) +
                    Tool.myPadCenter(Properties.Resources.strRelativeError, 20);
                w.WriteLine(strPV);
                // The baseline summary row pads the name to 25 characters and each value to 20, as
                // in the text report.
                strPV = Tool.myPadCenter(worstLineName, 25) +
                Tool.myPadCenter(Unit.Convert("mm", worstLine_xStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstLine_yStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstLine_Std).ToString("f2"), 20) +
                Tool.myPadCenter("1:" + worstLine_Ralative.ToString(), 20);
                w.WriteLine(strPV);
            }
            else
            {
                strPV = Tool.myPadCenter(Properties.Resources.lbBaselineName, 25) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DX" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DY" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "_DZ" + Unit.GetLabel("(mm)"), 20) +
                    Tool.myPadCenter(Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 20) +
                    Tool.myPadCenter(Properties.Resources.strRelativeError, 20);
                w.WriteLine(strPV);
                strPV = Tool.myPadCenter(worstLineName, 25) +
                Tool.myPadCenter(Unit.Convert("mm", worstLine_xStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstLine_yStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstLine_zStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstLine_Std).ToString("f2"), 20) +
                Tool.myPadCenter("1:" + worstLine_Ralative.ToString(), 20);
                w.WriteLine(strPV);
            }
            // A spacing line separates the baseline summary from the point summary.
            w.WriteLine(Environment.NewLine);
            if (result is Adjust2DResult)
            {
                strPV = Tool.myPadCenter(Properties.Resources.lbStationName, 25) +
                          Tool.myPadCenter(Properties.Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), 20) +
                          Tool.myPadCenter(Properties.Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), 20) +
                          Tool.myPadCenter(Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 20);
                w.WriteLine(strPV);
                strPV = Tool.myPadCenter(worstPtName, 25) +
                Tool.myPadCenter(Unit.Convert("mm", worstPt_xStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstPt_yStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstPt_Std).ToString("f2"), 20);
                w.WriteLine(strPV);
            }
            else
            {
                strPV = Tool.myPadCenter(Properties.Resources.lbStationName, 25) +
                            Tool.myPadCenter(Properties.Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), 20) +
                            Tool.myPadCenter(Properties.Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), 20) +
                            Tool.myPadCenter(Properties.Resources.strStdDev + "_U" + Unit.GetLabel("(mm)"), 20) +
                            Tool.myPadCenter(Properties.Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 20);
                w.WriteLine(strPV);
                strPV = Tool.myPadCenter(worstPtName, 25) +
                Tool.myPadCenter(Unit.Convert("mm", worstPt_xStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstPt_yStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstPt_zStd).ToString("f2"), 20) +
                Tool.myPadCenter(Unit.Convert("mm", worstPt_Std).ToString("f2"), 20);
                w.WriteLine(strPV);
            }
            // The document is saved only when every enabled section has finished without a cancel.
            w.SaveWord(outputPath);
        }

        #endregion
        /// <summary>
        /// Every report method is static, so this constructor sets nothing and no instance is
        /// needed to build a report.
        /// </summary>
        public AdjustReportBuilder()
        {
        }

    }

    #endregion
}
