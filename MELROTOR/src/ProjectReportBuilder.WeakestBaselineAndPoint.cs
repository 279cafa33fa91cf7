/*
 * Writes the "weakest baseline and point" section of a project report in three forms: padded plain
 * text to a StreamWriter, padded text to a WordReportBuilder, and HTML tables. All three read the
 * same static class-level values (worstLineName, worstLine_* and worstPt_* standard deviations,
 * worstLine_Ralative), which must already be set before any call, since nothing here computes
 * them. The is2DAdjust flag picks between a plane layout and a 3D layout. The 2D layout has
 * baseline DN/DE and point N/E columns. The 3D layout adds DZ for the baseline, uses DX/DY for its
 * other two components, and adds U for the point. Every distance goes through Unit.Convert("mm",
 * …) and every header through Unit.GetLabel, so values and labels follow the same unit handling.
 * Two small helpers format a relative-error ratio and a localized yes/no string.
 */
#region Using directives

using System;
using System.IO;
using System.Text;


using Graphic;
using QUADATIA;
using MELROTOR.Properties;
#endregion

namespace MELROTOR
{
    public partial class ProjectReportBuilder : iBuilder
    {
        /// <summary>
        /// Plain-text form: a blank line and the section title, then a header row and a value row
        /// for the baseline, then a header row and a value row for the point. Names are padded to
        /// width 25 and every other column to width 20, with values shown to two decimals.
        /// </summary>
        public static void PrintWeakestBaselineAndPoint(StreamWriter wt, bool is2DAdjust)
        {
            // The 2D branch leaves out the Z/U columns and returns early so the 3D rows below are
            // not written as well.
            if (is2DAdjust)
            {
                wt.WriteLine("");
                wt.WriteLine(Resources.strWeakestbaselineandPoint);

                string s, ks;
                s = Tool.myPadCenter(Resources.lbBaselineName, 25) + Tool.myPadCenter(Resources.strStdDev + "_DN" + Unit.GetLabel("(mm)"), 20) + Tool.myPadCenter(Resources.strStdDev + "_DE" + Unit.GetLabel("(mm)"), 20) + Tool.myPadCenter(Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 20) + Tool.myPadCenter(Resources.strRelativeError, 20);
                wt.WriteLine(s);
                // The relative error is printed as "1:" followed by worstLine_Ralative with its
                // default ToString, unformatted; for example 85000 gives "1:85000".
                s = Tool.myPadCenter(worstLineName, 25) + Tool.myPadCenter(Unit.Convert("mm", worstLine_xStd).ToString("f2"), 20) + Tool.myPadCenter(Unit.Convert("mm", worstLine_yStd).ToString("f2"), 20) + Tool.myPadCenter(Unit.Convert("mm", worstLine_Std).ToString("f2"), 20) + Tool.myPadCenter("1:" + worstLine_Ralative.ToString(), 20);
                wt.WriteLine(s);
                s = Tool.myPadCenter(Resources.lbStationName, 25) + Tool.myPadCenter(Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), 20) + Tool.myPadCenter(Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), 20) + Tool.myPadCenter(Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 20);
                wt.WriteLine(s);
                // The point row has no relative-error column, so it has one cell fewer than the
                // baseline row.
                ks = Tool.myPadCenter(worstPtName, 25) + Tool.myPadCenter(Unit.Convert("mm", worstPt_xStd).ToString("f2"), 20) + Tool.myPadCenter(Unit.Convert("mm", worstPt_yStd).ToString("f2"), 20) + Tool.myPadCenter(Unit.Convert("mm", worstPt_Std).ToString("f2"), 20);
                wt.WriteLine(ks);
                return;
            }
            wt.WriteLine("");
            wt.WriteLine(Resources.strWeakestbaselineandPoint);

            string os, kSz;
            os = Tool.myPadCenter(Resources.lbBaselineName, 25) + Tool.myPadCenter(Resources.strStdDev + "_DX" + Unit.GetLabel("(mm)"), 20) + Tool.myPadCenter(Resources.strStdDev + "_DY" + Unit.GetLabel("(mm)"), 20) + Tool.myPadCenter(Resources.strStdDev + "_DZ" + Unit.GetLabel("(mm)"), 20) + Tool.myPadCenter(Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 20) + Tool.myPadCenter(Resources.strRelativeError, 20);
            wt.WriteLine(os);
            os = Tool.myPadCenter(worstLineName, 25) + Tool.myPadCenter(Unit.Convert("mm", worstLine_xStd).ToString("f2"), 20) + Tool.myPadCenter(Unit.Convert("mm", worstLine_yStd).ToString("f2"), 20) + Tool.myPadCenter(Unit.Convert("mm", worstLine_zStd).ToString("f2"), 20) + Tool.myPadCenter(Unit.Convert("mm", worstLine_Std).ToString("f2"), 20) + Tool.myPadCenter("1:" + worstLine_Ralative.ToString(), 20);
            wt.WriteLine(os);
            os = Tool.myPadCenter(Resources.lbStationName, 25) + Tool.myPadCenter(Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), 20) + Tool.myPadCenter(Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), 20) + Tool.myPadCenter(Resources.strStdDev + "_U" + Unit.GetLabel("(mm)"), 20) + Tool.myPadCenter(Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 20);
            wt.WriteLine(os);
            kSz = Tool.myPadCenter(worstPtName, 25) + Tool.myPadCenter(Unit.Convert("mm", worstPt_xStd).ToString("f2"), 20) + Tool.myPadCenter(Unit.Convert("mm", worstPt_yStd).ToString("f2"), 20) + Tool.myPadCenter(Unit.Convert("mm", worstPt_zStd).ToString("f2"), 20) + Tool.myPadCenter(Unit.Convert("mm", worstPt_Std).ToString("f2"), 20);

            wt.WriteLine(kSz);
        }
        /// <summary>
        /// Word form with the same rows as the text form, but with narrower value columns (18), a
        /// wider baseline-name column (30 in 2D, 28 in 3D) and one decimal ("f1"). For example,
        /// 1.26 mm prints as "1.3" here but "1.26" in the text and HTML forms.
        /// </summary>
        public static void PrintWeakestBaselineAndPoint(WordReportBuilder wt, bool is2DAdjust)
        {
            if (is2DAdjust)
            {
                wt.WriteLine("");
                wt.WriteLine(Resources.strWeakestbaselineandPoint);

                string s;
                // The relative-error column stays at width 20 while the deviation columns use 18.
                s = Tool.myPadCenter(Resources.lbBaselineName, 30) + Tool.myPadCenter(Resources.strStdDev + "_DN" + Unit.GetLabel("(mm)"), 18) + Tool.myPadCenter(Resources.strStdDev + "_DE" + Unit.GetLabel("(mm)"), 18) + Tool.myPadCenter(Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 18) + Tool.myPadCenter(Resources.strRelativeError, 20);
                wt.WriteLine(s);
                s = Tool.myPadCenter(worstLineName, 30) + Tool.myPadCenter(Unit.Convert("mm", worstLine_xStd).ToString("f1"), 18) + Tool.myPadCenter(Unit.Convert("mm", worstLine_yStd).ToString("f1"), 18) + Tool.myPadCenter(Unit.Convert("mm", worstLine_Std).ToString("f1"), 18) + Tool.myPadCenter("1:" + worstLine_Ralative.ToString(), 20);
                wt.WriteLine(s);
                // The total point column header here is prefixed with strPtError, unlike the text
                // and HTML forms.
                s = Tool.myPadCenter(Resources.lbStationName, 25) + Tool.myPadCenter(Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), 18) + Tool.myPadCenter(Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), 18) + Tool.myPadCenter(Resources.strPtError + Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 18);
                wt.WriteLine(s);
                s = Tool.myPadCenter(worstPtName, 25) + Tool.myPadCenter(Unit.Convert("mm", worstPt_xStd).ToString("f1"), 18) + Tool.myPadCenter(Unit.Convert("mm", worstPt_yStd).ToString("f1"), 18) + Tool.myPadCenter(Unit.Convert("mm", worstPt_Std).ToString("f1"), 18);
                wt.WriteLine(s);
                return;
            }
            wt.WriteLine("");
            wt.WriteLine(Resources.strWeakestbaselineandPoint);

            string os;
            // The baseline-name width is 28 here, against 30 in the 2D branch; the station-name
            // width stays 25 in both branches.
            os = Tool.myPadCenter(Resources.lbBaselineName, 28) + Tool.myPadCenter(Resources.strStdDev + "_DX" + Unit.GetLabel("(mm)"), 18) + Tool.myPadCenter(Resources.strStdDev + "_DY" + Unit.GetLabel("(mm)"), 18) + Tool.myPadCenter(Resources.strStdDev + "_DZ" + Unit.GetLabel("(mm)"), 18) + Tool.myPadCenter(Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 18) + Tool.myPadCenter(Resources.strRelativeError, 20);
            wt.WriteLine(os);
            os = Tool.myPadCenter(worstLineName, 28) + Tool.myPadCenter(Unit.Convert("mm", worstLine_xStd).ToString("f1"), 18) + Tool.myPadCenter(Unit.Convert("mm", worstLine_yStd).ToString("f1"), 18) + Tool.myPadCenter(Unit.Convert("mm", worstLine_zStd).ToString("f1"), 18) + Tool.myPadCenter(Unit.Convert("mm", worstLine_Std).ToString("f1"), 18) + Tool.myPadCenter("1:" + worstLine_Ralative.ToString(), 20);
            wt.WriteLine(os);
            os = Tool.myPadCenter(Resources.lbStationName, 25) + Tool.myPadCenter(Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), 18) + Tool.myPadCenter(Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), 18) + Tool.myPadCenter(Resources.strStdDev + "_U" + Unit.GetLabel("(mm)"), 18) + Tool.myPadCenter(Resources.strPtError + Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", 18);
            wt.WriteLine(os);
            os = Tool.myPadCenter(worstPtName, 25) + Tool.myPadCenter(Unit.Convert("mm", worstPt_xStd).ToString("f1"), 18) + Tool.myPadCenter(Unit.Convert("mm", worstPt_yStd).ToString("f1"), 18) + Tool.myPadCenter(Unit.Convert("mm", worstPt_zStd).ToString("f1"), 18) + Tool.myPadCenter(Unit.Convert("mm", worstPt_Std).ToString("f1"), 18);
            wt.WriteLine(os);
        }
        /// <summary>
        /// HTML form: a title styled with the "reptitle14" class, then two separate tables with
        /// values to two decimals. WriteTableLine takes one cell per argument, so no padding widths
        /// are needed.
        /// </summary>
        public static void PrintWeakestBaselineAndPoint_HTML(StreamWriter wt, bool is2DAdjust)
        {
            if (is2DAdjust)
            {
                HtmlHelper.WriteTitleLine(wt, Resources.strWeakestbaselineandPoint, "reptitle14");
                // Each table is opened and closed around its own header and value line. The
                // baseline table and point table have different column counts, so they cannot
                // share one table.
                HtmlHelper.WriteTableOpen(wt);
                HtmlHelper.WriteTableLine(wt, Resources.lbBaselineName, Resources.strStdDev + "_DN" + Unit.GetLabel("(mm)"), Resources.strStdDev + "_DE" + Unit.GetLabel("(mm)"), Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", Resources.strRelativeError);
                HtmlHelper.WriteTableLine(wt, worstLineName, Unit.Convert("mm", worstLine_xStd).ToString("f2"), Unit.Convert("mm", worstLine_yStd).ToString("f2"), Unit.Convert("mm", worstLine_Std).ToString("f2"), "1:" + worstLine_Ralative.ToString());
                HtmlHelper.WriteTableClose(wt);

                HtmlHelper.WriteTableOpen(wt);
                HtmlHelper.WriteTableLine(wt, Resources.lbStationName, Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")");
                HtmlHelper.WriteTableLine(wt, worstPtName, Unit.Convert("mm", worstPt_xStd).ToString("f2"), Unit.Convert("mm", worstPt_yStd).ToString("f2"), Unit.Convert("mm", worstPt_Std).ToString("f2"));
                HtmlHelper.WriteTableClose(wt);

                return;

            }
            // The 3D path repeats the title and the two-table structure with one extra component
            // column in each table.
            HtmlHelper.WriteTitleLine(wt, Resources.strWeakestbaselineandPoint, "reptitle14");

            HtmlHelper.WriteTableOpen(wt);
            HtmlHelper.WriteTableLine(wt, Resources.lbBaselineName, Resources.strStdDev + "_DX" + Unit.GetLabel("(mm)"), Resources.strStdDev + "_DY" + Unit.GetLabel("(mm)"), Resources.strStdDev + "_DZ" + Unit.GetLabel("(mm)"), Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")", Resources.strRelativeError);

            HtmlHelper.WriteTableLine(wt, worstLineName, Unit.Convert("mm", worstLine_xStd).ToString("f2"), Unit.Convert("mm", worstLine_yStd).ToString("f2"), Unit.Convert("mm", worstLine_zStd).ToString("f2"), Unit.Convert("mm", worstLine_Std).ToString("f2"), "1:" + worstLine_Ralative.ToString());

            HtmlHelper.WriteTableClose(wt);
            HtmlHelper.WriteTableOpen(wt);
            HtmlHelper.WriteTableLine(wt, Resources.lbStationName, Resources.strStdDev + "_N" + Unit.GetLabel("(mm)"), Resources.strStdDev + "_E" + Unit.GetLabel("(mm)"), Resources.strStdDev + "_U" + Unit.GetLabel("(mm)"), Resources.strStdDev + "(" + Unit.GetLabel("mm") + ")");

            HtmlHelper.WriteTableLine(wt, worstPtName, Unit.Convert("mm", worstPt_xStd).ToString("f2"), Unit.Convert("mm", worstPt_yStd).ToString("f2"), Unit.Convert("mm", worstPt_zStd).ToString("f2"), Unit.Convert("mm", worstPt_Std).ToString("f2"));
            HtmlHelper.WriteTableClose(wt);

        }
        /// <summary>
        /// Formats a ratio as "1:N", where N = 1 / (value × 0.000001) truncated to a long. For
        /// example, value 2 gives 1/0.000002 = 500000, so "1:500000".
        /// </summary>
        static string GetRtvStr(double value, double std)
        {
            // The std check comes first, so any std below 0.00005 yields "0" whatever value is.
            if (std < 0.00005)
            {
                return "0";
            }
            // A zero or negative value also yields "0", which keeps the division below from
            // running on zero.
            if (value > 0)
            {
                // The cast to long truncates toward zero; value 3 gives 333333.33…, printed as
                // "1:333333".
                return "1:" + ((long)(1 / (value * 0.000001))).ToString();
            }
            else
            {
                return "0";
            }
        }
        /// <summary>
        /// Maps a flag to the localized strYes or strNo resource string for report cells.
        /// </summary>
        static string GetBoolStr(bool value)
        {
            if (value)
            {
                return Resources.strYes;
            }
            else
            {
                return Resources.strNo;
            }
        }
    }
}
