/*
 * Keeps the workspace window's project tree and result tables in step with the processing data
 * held in Document.ProcessMain, and handles the window's close, map resize and mouse-wheel zoom.
 * Each public update method wraps its work in this.Invoke, so it can be called from any thread and
 * runs on the UI thread. The list-level methods clear a grid, rebuild one branch of treeView1
 * under the root node, and then call the matching single-item method for each entry to fill the
 * table rows. The single-item methods find a row by its name (or add one), write every cell, and
 * set the project's IsProjectSaved flag to false. IsInMap, set by the map's mouse enter and leave
 * handlers, decides whether wheel events zoom the map.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using PostProcess;

using WeifenLuo.WinFormsUI.Docking;
using MELROTOR.Properties;




namespace MELROTOR
{
    public partial class frmWorkSpace : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Writes one baseline into dataGridView3 and, for solved static baselines, sets the icon
        /// of its node under the root's second child of treeView1. oldBaselineName is the name the
        /// row currently shows, so a renamed baseline overwrites its old row rather than gaining a
        /// second one. Columns: 0 use flag, 1 name, 2 kind, 3 and 4 station names, 5 duration, 6
        /// status, 7 to 17 solution figures and lengths.
        /// </summary>
        public void UPdateOneBaseline(string oldBaselineName, BaseLine Bs)
        {
            // Invoke runs the delegate on the thread that owns the form and blocks the caller
            // until it finishes.
            this.Invoke(new EventHandler(delegate
            {
                // Any change shown here marks the project as changed.
                Document.ProcessMain.IsProjectSaved = false;

                //找到并更新datagrideview3对应基线名称那一行
                int idx = -1;
                // Rows are matched on column 1 by exact string comparison; the first match wins.
                for (int i = 0; i < dataGridView3.Rows.Count; i++)
                {
                    if ((string)dataGridView3.Rows[i].Cells[1].Value == oldBaselineName)
                    {
                        idx = i;
                        break;
                    }
                }
                // No row had the old name, so a new row is added at the end and filled below.
                if (idx == -1)
                {
                    dataGridView3.Rows.Add(1);
                    idx = dataGridView3.Rows.Count - 1;
                }
                // Clears any colour left from an earlier state before the checks below may set
                // pink or light gray again.
                dataGridView3.Rows[idx].DefaultCellStyle.BackColor = Color.Empty;


                // Column 1 takes the new name, so later calls must pass this name as
                // oldBaselineName.
                dataGridView3.Rows[idx].Cells[1].Value = Bs.LineName;

                if (Bs is StaticLine)
                {
                    dataGridView3.Rows[idx].Cells[2].Value = Resources.strStatic;
                }
                else if (Bs is DynamicLine)
                {
                    dataGridView3.Rows[idx].Cells[2].Value = Resources.strDynamic;
                }

                // Columns 3 and 4 show the station names of the reference and moving observation
                // files.
                dataGridView3.Rows[idx].Cells[3].Value = Bs.RefObsfile.ObsStationName;
                dataGridView3.Rows[idx].Cells[4].Value = Bs.MovObsfile.ObsStationName;
                // Column 5 is the span from StartTime to EndTime in whole minutes; Math.Round
                // rounds halves to even by default, so 89.67 minutes shows 90 and 90.5 shows 90.
                dataGridView3.Rows[idx].Cells[5].Value = Math.Round((Bs.EndTime.datetime - Bs.StartTime.datetime).TotalMinutes);

                if (Bs is StaticLine)
                {
                    //解算测试结果
                    StaticLine bl = (StaticLine)Bs;
                    // Result columns are only written once a solve has been run; otherwise the
                    // else branch blanks them and shows geometric lengths from the baseline
                    // itself.
                    if (bl.SolveResultManage != null && bl.SolveResultManage.IsHaveSolved)
                    {
                        // Three outcomes are checked in order: solve not correct, solved and
                        // eligible, solved but not eligible.
                        if (!bl.SolveResultManage.IsSolveCorrect)
                        {
                            // A failed solve leaves no usable figures, so columns 7 to 15 are
                            // emptied and the row is coloured pink.
                            dataGridView3.Rows[idx].Cells[6].Value = Resources.strSolveFailed;
                            dataGridView3.Rows[idx].DefaultCellStyle.BackColor = Color.Pink;
                            dataGridView3.Rows[idx].Cells[7].Value = null;
                            dataGridView3.Rows[idx].Cells[8].Value = null;
                            dataGridView3.Rows[idx].Cells[9].Value = null;
                            dataGridView3.Rows[idx].Cells[10].Value = null;
                            dataGridView3.Rows[idx].Cells[11].Value = null;
                            dataGridView3.Rows[idx].Cells[12].Value = null;
                            dataGridView3.Rows[idx].Cells[13].Value = null;
                            dataGridView3.Rows[idx].Cells[14].Value = null;
                            dataGridView3.Rows[idx].Cells[15].Value = null;







                            // The tree node is found by its text matching the baseline name; only
                            // the first match is changed, and nothing happens if none matches.
                            for (int i = 0; i < treeView1.Nodes[0].Nodes[1].Nodes.Count; i++)
                            {
                                if (treeView1.Nodes[0].Nodes[1].Nodes[i].Text == bl.LineName)
                                {
                                    // Image index 18 is the same one set for a solved but not
                                    // eligible baseline further down.
                                    treeView1.Nodes[0].Nodes[1].Nodes[i].ImageIndex = 18;
                                    treeView1.Nodes[0].Nodes[1].Nodes[i].SelectedImageIndex = 18;
                                    break;
                                }
                            }


                        }
                        else if (bl.SolveResultManage.IsEligible)
                        {
                            // An eligible result gets the passed text and image index 4, and the
                            // row keeps the plain colour set earlier.
                            dataGridView3.Rows[idx].Cells[6].Value = Resources.strPassed;

                            for (int i = 0; i < treeView1.Nodes[0].Nodes[1].Nodes.Count; i++)
                            {
                                if (treeView1.Nodes[0].Nodes[1].Nodes[i].Text == bl.LineName)
                                {
                                    treeView1.Nodes[0].Nodes[1].Nodes[i].ImageIndex = 4;
                                    treeView1.Nodes[0].Nodes[1].Nodes[i].SelectedImageIndex = 4;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Solved but not eligible: the failed text, a pink row and image index
                            // 18.
                            dataGridView3.Rows[idx].Cells[6].Value = Resources.strFailed;
                            dataGridView3.Rows[idx].DefaultCellStyle.BackColor = Color.Pink;

                            for (int i = 0; i < treeView1.Nodes[0].Nodes[1].Nodes.Count; i++)
                            {
                                if (treeView1.Nodes[0].Nodes[1].Nodes[i].Text == bl.LineName)
                                {
                                    treeView1.Nodes[0].Nodes[1].Nodes[i].ImageIndex = 18;
                                    treeView1.Nodes[0].Nodes[1].Nodes[i].SelectedImageIndex = 18;
                                    break;
                                }
                            }
                        }

                        // The figures come from the last stored result, so they are written for
                        // every solved outcome, including a failed solve, whenever GetLastResult
                        // returns one.
                        StaticSloveBaseResult resualt = bl.SolveResultManage.GetLastResult();
                        if (resualt != null)
                        {
                            // Column 7 joins the solve mode text with a suffix for the result
                            // kind; for example a fixed result shows the mode followed by the
                            // fixed label.
                            string str = resualt.SolveMode.ToString();
                            double Ratio = 0.0;
                            // Only a fixed result carries a ratio; float and triple results leave
                            // Ratio at 0.0, so column 8 shows 0 for them.
                            if (resualt is StaticSloveFixedResult)
                            {
                                Ratio = ((StaticSloveFixedResult)resualt).Ratio;
                                str += Resources.strFixed;
                            }
                            else if (resualt is StaticSloveFloatResult)
                            {
                                str += Resources.strFloat;
                            }
                            else if (resualt is StaticSloveTriResult)
                            {
                                str += Resources.strTriple;
                            }
                            dataGridView3.Rows[idx].Cells[7].Value = str;
                            dataGridView3.Rows[idx].Cells[8].Value = Math.Round(Ratio, 1);

                            // Each metre value is passed through Graphic.Unit.Convert with "m" and
                            // rounded to four decimals.
                            dataGridView3.Rows[idx].Cells[9].Value = Math.Round(Graphic.Unit.Convert("m", resualt.Rms), 4);
                            dataGridView3.Rows[idx].Cells[10].Value = Math.Round(Graphic.Unit.Convert("m", resualt.DX), 4);
                            dataGridView3.Rows[idx].Cells[11].Value = Math.Round(Graphic.Unit.Convert("m", resualt.DY), 4);
                            dataGridView3.Rows[idx].Cells[12].Value = Math.Round(Graphic.Unit.Convert("m", resualt.DZ), 4);
                            dataGridView3.Rows[idx].Cells[13].Value = Math.Round(Graphic.Unit.Convert("m", resualt.StdPos), 4);

                            dataGridView3.Rows[idx].Cells[14].Value = Math.Round(Graphic.Unit.Convert("m", resualt.Linelength), 4);
                            dataGridView3.Rows[idx].Cells[15].Value = Math.Round(Graphic.Unit.Convert("m", resualt.Linelength_Hori), 4);
                            dataGridView3.Rows[idx].Cells[16].Value = Math.Round(Graphic.Unit.Convert("m", resualt.LineH), 4);
                            // Column 17 is rounded to two decimals and is not converted.
                            dataGridView3.Rows[idx].Cells[17].Value = Math.Round(resualt.RalitiveError, 2);
                        }

                    }
                    else
                    {
                        // An unsolved static baseline shows an empty status, empty figures and its
                        // own lengths and height in columns 14 to 16.
                        dataGridView3.Rows[idx].Cells[6].Value = "";
                        dataGridView3.Rows[idx].Cells[7].Value = null;
                        dataGridView3.Rows[idx].Cells[8].Value = null;
                        dataGridView3.Rows[idx].Cells[9].Value = null;
                        dataGridView3.Rows[idx].Cells[10].Value = null;
                        dataGridView3.Rows[idx].Cells[11].Value = null;
                        dataGridView3.Rows[idx].Cells[12].Value = null;
                        dataGridView3.Rows[idx].Cells[13].Value = null;

                        dataGridView3.Rows[idx].Cells[14].Value = Math.Round(Graphic.Unit.Convert("m", Bs.LineLength), 4);
                        dataGridView3.Rows[idx].Cells[15].Value = Math.Round(Graphic.Unit.Convert("m", Bs.LineLength_Hori), 4);
                        dataGridView3.Rows[idx].Cells[16].Value = Math.Round(Graphic.Unit.Convert("m", Bs.LineH), 4);
                        dataGridView3.Rows[idx].Cells[17].Value = null;
                    }
                }
                else if (Bs is DynamicLine)
                {
                    //解算测试结果
                    DynamicLine bl = (DynamicLine)Bs;
                    // A solved dynamic baseline gets a status in column 6 and its own lengths in
                    // columns 14 to 16.
                    if (bl.SolveResultManage != null && bl.SolveResultManage.IsHaveSolved)
                    {
                        if (!bl.SolveResultManage.IsSolveCorrect)
                        {
                            // A failed dynamic solve is marked the same way as a failed static
                            // one, with its status text and a pink row.
                            dataGridView3.Rows[idx].Cells[6].Value = Resources.strSolveFailed;
                            dataGridView3.Rows[idx].DefaultCellStyle.BackColor = Color.Pink;
                        }
                        else
                        {
                            dataGridView3.Rows[idx].Cells[6].Value = Resources.strSolveFinished;
                        }

                        // The last result is fetched here, but the columns below are filled from
                        // the baseline's own lengths.
                        PostProcess.DynamicSloveBaseResult resualt = bl.SolveResultManage.GetLastResult();


                        dataGridView3.Rows[idx].Cells[14].Value = Math.Round(Graphic.Unit.Convert("m", Bs.LineLength), 4);
                        dataGridView3.Rows[idx].Cells[15].Value = Math.Round(Graphic.Unit.Convert("m", Bs.LineLength_Hori), 4);
                        dataGridView3.Rows[idx].Cells[16].Value = Math.Round(Graphic.Unit.Convert("m", Bs.LineH), 4);
                    }
                    else
                    {
                        // An unsolved dynamic baseline is shown like an unsolved static one.
                        dataGridView3.Rows[idx].Cells[6].Value = "";
                        dataGridView3.Rows[idx].Cells[7].Value = null;
                        dataGridView3.Rows[idx].Cells[8].Value = null;
                        dataGridView3.Rows[idx].Cells[9].Value = null;
                        dataGridView3.Rows[idx].Cells[10].Value = null;
                        dataGridView3.Rows[idx].Cells[11].Value = null;
                        dataGridView3.Rows[idx].Cells[12].Value = null;
                        dataGridView3.Rows[idx].Cells[13].Value = null;

                        dataGridView3.Rows[idx].Cells[14].Value = Math.Round(Graphic.Unit.Convert("m", Bs.LineLength), 4);
                        dataGridView3.Rows[idx].Cells[15].Value = Math.Round(Graphic.Unit.Convert("m", Bs.LineLength_Hori), 4);
                        dataGridView3.Rows[idx].Cells[16].Value = Math.Round(Graphic.Unit.Convert("m", Bs.LineH), 4);
                    }

                }

                // This check runs last, so a forbidden baseline's light gray overrides any pink
                // set above; column 0 shows no or yes.
                if (Bs.isForbidden)
                {
                    dataGridView3.Rows[idx].Cells[0].Value = Resources.strNo;
                    dataGridView3.Rows[idx].DefaultCellStyle.BackColor = Color.LightGray;
                }
                else
                {
                    dataGridView3.Rows[idx].Cells[0].Value = Resources.strYes;
                }

            }));
        }

        /// <summary>
        /// Rebuilds the repeated-baseline tree branch, the root's third child, and the
        /// dataGridViewRepeatedBaselines table from BsRepeatList. The grid is cleared first, so
        /// each later row lookup finds nothing and a row is appended per group.
        /// </summary>
        public void UPdateRepeatBaseline()
        {
            this.Invoke(new EventHandler(delegate
            {

                // The grid is cleared even when no project is loaded, leaving the table empty.
                dataGridViewRepeatedBaselines.Rows.Clear();
                if (Document.ProcessMain != null)
                {
                    //更新左边的树形菜单
                    int i = 0;
                    // AfterSelect is detached while the branch is cleared so the removal of nodes
                    // does not run the selection handler, then attached again before nodes are
                    // added.
                    treeView1.AfterSelect -= treeView1_AfterSelect;
                    treeView1.Nodes[0].Nodes[2].Nodes.Clear();
                    treeView1.AfterSelect += treeView1_AfterSelect;
                    for (i = 0; i < Document.ProcessMain.BsRepeatList.Count; i++)
                    {
                        treeView1.Nodes[0].Nodes[2].Nodes.Add(Document.ProcessMain.BsRepeatList[i].BaselineRepeatName);
                        // The tag holds the group index, for example "RepeatBaseline,2" for the
                        // third group, so the selection handler can find the group.
                        treeView1.Nodes[0].Nodes[2].Nodes[i].Tag = "RepeatBaseline," + i.ToString();
                        treeView1.Nodes[0].Nodes[2].Nodes[i].ImageIndex = 13;
                        treeView1.Nodes[0].Nodes[2].Nodes[i].SelectedImageIndex = 13;

                        // Each member baseline becomes a child numbered from 1, for example "1
                        // name", with tag "RepeatBaseline,i,j" using the zero-based member index.
                        for (int j = 0; j < Document.ProcessMain.BsRepeatList[i].RepeateBSNameList.Count; j++)
                        {
                            treeView1.Nodes[0].Nodes[2].Nodes[i].Nodes.Add(
                                (j + 1).ToString() + " " + Document.ProcessMain.BsRepeatList[i].RepeateBSNameList[j]);
                            treeView1.Nodes[0].Nodes[2].Nodes[i].Nodes[j].Tag = "RepeatBaseline," + i.ToString() + "," + j.ToString();
                            treeView1.Nodes[0].Nodes[2].Nodes[i].Nodes[j].ImageIndex = 4;
                            treeView1.Nodes[0].Nodes[2].Nodes[i].Nodes[j].SelectedImageIndex = 4;
                        }
                    }

                    //更新右边table内容
                    for (i = 0; i < Document.ProcessMain.BsRepeatList.Count; i++)
                    {
                        // Called from inside this Invoke; Invoke from the owning thread runs the
                        // inner delegate straight away.
                        UPdateOneRepeatBaseline(Document.ProcessMain.BsRepeatList[i].BaselineRepeatName, Document.ProcessMain.BsRepeatList[i]);
                    }

                }
            }));
        }

        /// <summary>
        /// Shows one repeated-baseline group in dataGridViewRepeatedBaselines, matching the row on
        /// column 0 against oldBaselineName and appending a row if none matches.
        /// </summary>
        public void UPdateOneRepeatBaseline(string oldBaselineName, BaselineRepeat Bs)
        {
            // QualityCheck runs on the calling thread before the UI work, and the IsOK flag and
            // differences read below depend on it.
            Bs.QualityCheck();

            this.Invoke(new EventHandler(delegate
            {

                Document.ProcessMain.IsProjectSaved = false;

                //找到并更新datagrideview对应基线名称那一行
                int idx = -1;
                for (int i = 0; i < dataGridViewRepeatedBaselines.Rows.Count; i++)
                {
                    if ((string)dataGridViewRepeatedBaselines.Rows[i].Cells[0].Value == oldBaselineName)
                    {
                        idx = i;
                        break;
                    }
                }
                if (idx == -1)
                {
                    dataGridViewRepeatedBaselines.Rows.Add(1);
                    idx = dataGridViewRepeatedBaselines.Rows.Count - 1;
                }
                dataGridViewRepeatedBaselines.Rows[idx].DefaultCellStyle.BackColor = Color.Empty;

                // A group that fails the check gets a pink row; a passing group keeps the plain
                // colour set just above.
                if (!Bs.IsOK)
                {
                    dataGridViewRepeatedBaselines.Rows[idx].DefaultCellStyle.BackColor = Color.Pink;
                }

                dataGridViewRepeatedBaselines.Rows[idx].Cells[0].Value = Bs.BaselineRepeatName;


                if (Bs.IsOK)
                {
                    dataGridViewRepeatedBaselines.Rows[idx].Cells[1].Value = Resources.strPassed;
                }
                else
                {
                    dataGridViewRepeatedBaselines.Rows[idx].Cells[1].Value = Resources.strFailed;
                }

                // Differences in columns 2 to 5 and the limit in column 7 are converted with "mm"
                // and rounded to one decimal, while the average length in column 6 uses "m" and
                // four decimals.
                dataGridViewRepeatedBaselines.Rows[idx].Cells[2].Value = Math.Round(Graphic.Unit.Convert("mm", Bs.dX), 1);
                dataGridViewRepeatedBaselines.Rows[idx].Cells[3].Value = Math.Round(Graphic.Unit.Convert("mm", Bs.dY), 1);
                dataGridViewRepeatedBaselines.Rows[idx].Cells[4].Value = Math.Round(Graphic.Unit.Convert("mm", Bs.dZ), 1);
                dataGridViewRepeatedBaselines.Rows[idx].Cells[5].Value = Math.Round(Graphic.Unit.Convert("mm", Bs.dLen), 1);
                dataGridViewRepeatedBaselines.Rows[idx].Cells[6].Value = Math.Round(Graphic.Unit.Convert("m", Bs.avgLength), 4);
                dataGridViewRepeatedBaselines.Rows[idx].Cells[7].Value = Math.Round(Graphic.Unit.Convert("mm", Bs.Lenglimt), 1);
                // Column 8 is rounded to two decimals and is not converted.
                dataGridViewRepeatedBaselines.Rows[idx].Cells[8].Value = Math.Round(Bs.relativeError, 2);
            }));
        }

        /// <summary>
        /// Rebuilds the synchronous-loop branch, the root's fourth child, and dataGridViewSyncLoop
        /// from SynchLoopList, then fills the table with one call per loop.
        /// </summary>
        public void UPdateSynchLoop()
        {
            this.Invoke(new EventHandler(delegate
            {


                dataGridViewSyncLoop.Rows.Clear();
                if (Document.ProcessMain != null)
                {
                    //更新左边的树形菜单
                    treeView1.AfterSelect -= treeView1_AfterSelect;
                    // Detaching AfterSelect around Clear keeps the selection handler from running
                    // while nodes are removed.
                    treeView1.Nodes[0].Nodes[3].Nodes.Clear();
                    treeView1.AfterSelect += treeView1_AfterSelect;
                    for (int i = 0; i < Document.ProcessMain.SynchLoopList.Count; i++)
                    {
                        treeView1.Nodes[0].Nodes[3].Nodes.Add(Document.ProcessMain.SynchLoopList[i].LoopName);
                        // Tag "SynchLoop,i" holds the loop's index in SynchLoopList.
                        treeView1.Nodes[0].Nodes[3].Nodes[i].Tag = "SynchLoop," + i.ToString();
                        treeView1.Nodes[0].Nodes[3].Nodes[i].ImageIndex = 11;
                        treeView1.Nodes[0].Nodes[3].Nodes[i].SelectedImageIndex = 11;
                    }

                    //更新右边table内容
                    for (int i = 0; i < Document.ProcessMain.SynchLoopList.Count; i++)
                    {
                        // Each loop can add several rows, one for each entry in its CelList.
                        UPdateOneSynchLoop(Document.ProcessMain.SynchLoopList[i]);
                    }
                }
            }));
        }


        /// <summary>
        /// Writes one row to dataGridViewSyncLoop for each entry in the loop's CelList. Rows are
        /// keyed by the loop name plus a one-based number, for example "L1 #1" to "L1 #3" for three
        /// entries.
        /// </summary>
        public void UPdateOneSynchLoop(Loop lp)
        {
            // QualityCheck runs before the UI work; the flags and misclosure values read below
            // depend on it.
            lp.QualityCheck();

            this.Invoke(new EventHandler(delegate
            {

                Document.ProcessMain.IsProjectSaved = false;

                int idx = -1;
                // idx is reset for each entry, so a match found for one entry does not carry over
                // to the next.
                for (int i = 0; i < lp.CelList.Count; i++)
                {
                    idx = -1;
                    for (int j = 0; j < dataGridViewSyncLoop.Rows.Count; j++)
                    {
                        if ((string)dataGridViewSyncLoop.Rows[j].Cells[0].Value == lp.LoopName + " #" +
                            (i + 1).ToString())
                        {
                            idx = j;
                            break;
                        }
                    }
                    if (idx == -1)
                    {
                        dataGridViewSyncLoop.Rows.Add(1);
                        idx = dataGridViewSyncLoop.Rows.Count - 1;
                    }

                    dataGridViewSyncLoop.Rows[idx].Cells[0].Value = lp.LoopName + " #" + (i + 1).ToString();
                    // The row colour is reset first and then set to MistyRose only when the
                    // entry's IsOK flag is false.
                    dataGridViewSyncLoop.Rows[idx].DefaultCellStyle.BackColor = Color.Empty;

                    if (!lp.CelList[i].IsOK)
                    {
                        dataGridViewSyncLoop.Rows[idx].DefaultCellStyle.BackColor = Color.MistyRose;
                    }

                    // Cell colours for columns 2 to 5 are reset before each is checked on its own
                    // flag, so a cell that passes now loses an earlier pink.
                    dataGridViewSyncLoop.Rows[idx].Cells[2].Style.BackColor = Color.Empty;
                    dataGridViewSyncLoop.Rows[idx].Cells[3].Style.BackColor = Color.Empty;
                    dataGridViewSyncLoop.Rows[idx].Cells[4].Style.BackColor = Color.Empty;
                    dataGridViewSyncLoop.Rows[idx].Cells[5].Style.BackColor = Color.Empty;

                    if (!lp.CelList[i].IsWx)
                    {
                        dataGridViewSyncLoop.Rows[idx].Cells[2].Style.BackColor = Color.Pink;
                    }
                    if (!lp.CelList[i].IsWy)
                    {
                        dataGridViewSyncLoop.Rows[idx].Cells[3].Style.BackColor = Color.Pink;
                    }
                    if (!lp.CelList[i].IsWz)
                    {
                        dataGridViewSyncLoop.Rows[idx].Cells[4].Style.BackColor = Color.Pink;
                    }
                    if (!lp.CelList[i].IsWs)
                    {
                        dataGridViewSyncLoop.Rows[idx].Cells[5].Style.BackColor = Color.Pink;
                    }

                    // The status text needs all four flags true; it does not read IsOK, which
                    // decides only the row colour.
                    if (lp.CelList[i].IsWx && lp.CelList[i].IsWy && lp.CelList[i].IsWz && lp.CelList[i].IsWs)
                    {
                        dataGridViewSyncLoop.Rows[idx].Cells[1].Value = Resources.strPassed;
                    }
                    else
                    {
                        dataGridViewSyncLoop.Rows[idx].Cells[1].Value = Resources.strFailed;
                    }

                    // The total length is the average length times the number of names in
                    // ThreeBSNames; for example 1000 m and three names give 3000 m.
                    double TotalLength = lp.CelList[i].avgLength * lp.CelList[i].ThreeBSNames.Count;


                    dataGridViewSyncLoop.Rows[idx].Cells[2].Value = Math.Round(Graphic.Unit.Convert("mm", lp.CelList[i].Wx), 1);
                    dataGridViewSyncLoop.Rows[idx].Cells[3].Value = Math.Round(Graphic.Unit.Convert("mm", lp.CelList[i].Wy), 1);
                    dataGridViewSyncLoop.Rows[idx].Cells[4].Value = Math.Round(Graphic.Unit.Convert("mm", lp.CelList[i].Wz), 1);
                    dataGridViewSyncLoop.Rows[idx].Cells[5].Value = Math.Round(Graphic.Unit.Convert("mm", lp.CelList[i].Ws), 1);

                    dataGridViewSyncLoop.Rows[idx].Cells[6].Value = Math.Round(Graphic.Unit.Convert("m", TotalLength), 4);

                    dataGridViewSyncLoop.Rows[idx].Cells[7].Value = Math.Round(Graphic.Unit.Convert("mm", lp.CelList[i].WxyzLimit), 1);
                    dataGridViewSyncLoop.Rows[idx].Cells[8].Value = Math.Round(Graphic.Unit.Convert("mm", lp.CelList[i].WsLimit), 1);

                    // Column 9 is Ws divided by the total length, times one million; for example
                    // Ws of 0.006 m over 3000 m gives 2.0.
                    double m = lp.CelList[i].Ws / TotalLength * 1e6;


                    dataGridViewSyncLoop.Rows[idx].Cells[9].Value = Math.Round(m, 2);
                }



            }));
        }

        /// <summary>
        /// Rebuilds the asynchronous-loop branch, the root's fifth child, and dataGridViewAsyncLoop
        /// from AsynchLoopList, then fills the table with one call per loop.
        /// </summary>
        public void UPdateAsynchLoop()
        {
            this.Invoke(new EventHandler(delegate
            {



                dataGridViewAsyncLoop.Rows.Clear();
                if (Document.ProcessMain != null)
                {
                    //更新左边的树形菜单
                    treeView1.AfterSelect -= treeView1_AfterSelect;
                    // AfterSelect is detached around Clear so removing the old nodes does not run
                    // the selection handler.
                    treeView1.Nodes[0].Nodes[4].Nodes.Clear();
                    treeView1.AfterSelect += treeView1_AfterSelect;
                    for (int i = 0; i < Document.ProcessMain.AsynchLoopList.Count; i++)
                    {
                        treeView1.Nodes[0].Nodes[4].Nodes.Add(Document.ProcessMain.AsynchLoopList[i].LoopName);
                        // Tag "AsynchLoop,i" holds the loop's index in AsynchLoopList.
                        treeView1.Nodes[0].Nodes[4].Nodes[i].Tag = "AsynchLoop," + i.ToString();
                        treeView1.Nodes[0].Nodes[4].Nodes[i].ImageIndex = 11;
                        treeView1.Nodes[0].Nodes[4].Nodes[i].SelectedImageIndex = 11;
                    }

                    //更新右边table内容
                    for (int i = 0; i < Document.ProcessMain.AsynchLoopList.Count; i++)
                    {
                        UPdateOneAsynchLoop(Document.ProcessMain.AsynchLoopList[i]);
                    }
                }
            }));
        }

        /// <summary>
        /// Writes one row to dataGridViewAsyncLoop for each entry in the loop's CelList, keyed as
        /// "name #n" with n counted from 1, in the same layout as the synchronous-loop table.
        /// </summary>
        public void UPdateOneAsynchLoop(Loop lp)
        {
            // QualityCheck must run before the flags and misclosures are read.
            lp.QualityCheck();

            this.Invoke(new EventHandler(delegate
            {
                Document.ProcessMain.IsProjectSaved = false;

                int idx = -1;
                for (int i = 0; i < lp.CelList.Count; i++)
                {
                    // Each entry starts its row search again from idx -1.
                    idx = -1;
                    for (int j = 0; j < dataGridViewAsyncLoop.Rows.Count; j++)
                    {
                        if ((string)dataGridViewAsyncLoop.Rows[j].Cells[0].Value == lp.LoopName +
                            " #" + (i + 1).ToString())
                        {
                            idx = j;
                            break;
                        }
                    }

                    if (idx == -1)
                    {
                        dataGridViewAsyncLoop.Rows.Add(1);
                        idx = dataGridViewAsyncLoop.Rows.Count - 1;
                    }

                    dataGridViewAsyncLoop.Rows[idx].Cells[0].Value =
                        lp.LoopName + " #" + (i + 1).ToString();
                    dataGridViewAsyncLoop.Rows[idx].DefaultCellStyle.BackColor = Color.Empty;

                    // MistyRose marks an entry whose IsOK flag is false; the pink cells below mark
                    // each failing component on its own.
                    if (!lp.CelList[i].IsOK)
                    {
                        dataGridViewAsyncLoop.Rows[idx].DefaultCellStyle.BackColor = Color.MistyRose;
                    }
                    dataGridViewAsyncLoop.Rows[idx].Cells[2].Style.BackColor = Color.Empty;
                    dataGridViewAsyncLoop.Rows[idx].Cells[3].Style.BackColor = Color.Empty;
                    dataGridViewAsyncLoop.Rows[idx].Cells[4].Style.BackColor = Color.Empty;
                    dataGridViewAsyncLoop.Rows[idx].Cells[5].Style.BackColor = Color.Empty;
                    if (!lp.CelList[i].IsWx)
                    {
                        dataGridViewAsyncLoop.Rows[idx].Cells[2].Style.BackColor = Color.Pink;
                    }
                    if (!lp.CelList[i].IsWy)
                    {
                        dataGridViewAsyncLoop.Rows[idx].Cells[3].Style.BackColor = Color.Pink;
                    }
                    if (!lp.CelList[i].IsWz)
                    {
                        dataGridViewAsyncLoop.Rows[idx].Cells[4].Style.BackColor = Color.Pink;
                    }
                    if (!lp.CelList[i].IsWs)
                    {
                        dataGridViewAsyncLoop.Rows[idx].Cells[5].Style.BackColor = Color.Pink;
                    }

                    // Passed needs all four component flags true.
                    if (lp.CelList[i].IsWx && lp.CelList[i].IsWy && lp.CelList[i].IsWz && lp.CelList[i].IsWs)
                    {
                        dataGridViewAsyncLoop.Rows[idx].Cells[1].Value = Resources.strPassed;
                    }
                    else
                    {
                        dataGridViewAsyncLoop.Rows[idx].Cells[1].Value = Resources.strFailed;
                    }


                    // Total length is the average length times the count of ThreeBSNames; for
                    // example 500 m and three names give 1500 m.
                    double TotalLength = lp.CelList[i].avgLength * lp.CelList[i].ThreeBSNames.Count;

                    dataGridViewAsyncLoop.Rows[idx].Cells[2].Value = Math.Round(Graphic.Unit.Convert("mm", lp.CelList[i].Wx), 1);
                    dataGridViewAsyncLoop.Rows[idx].Cells[3].Value = Math.Round(Graphic.Unit.Convert("mm", lp.CelList[i].Wy), 1);
                    dataGridViewAsyncLoop.Rows[idx].Cells[4].Value = Math.Round(Graphic.Unit.Convert("mm", lp.CelList[i].Wz), 1);
                    dataGridViewAsyncLoop.Rows[idx].Cells[5].Value = Math.Round(Graphic.Unit.Convert("mm", lp.CelList[i].Ws), 1);
                    dataGridViewAsyncLoop.Rows[idx].Cells[6].Value = Math.Round(Graphic.Unit.Convert("m", TotalLength), 4);
                    dataGridViewAsyncLoop.Rows[idx].Cells[7].Value = Math.Round(Graphic.Unit.Convert("mm", lp.CelList[i].WxyzLimit), 1);
                    dataGridViewAsyncLoop.Rows[idx].Cells[8].Value = Math.Round(Graphic.Unit.Convert("mm", lp.CelList[i].WsLimit), 1);

                    // Ws over the total length, times one million; for example 0.003 m over 1500 m
                    // gives 2.0.
                    double m = lp.CelList[i].Ws / TotalLength * 1e6;

                    dataGridViewAsyncLoop.Rows[idx].Cells[9].Value =
                        Math.Round(m, 2);
                }



            }));
        }

        /// <summary>
        /// Makes the baseline at index idx of BaselineList the only selected one and reruns the
        /// tab-change handler so the current tab redraws for that selection. idx must be a valid
        /// index into BaselineList.
        /// </summary>
        public void UPdateBaselineResidual(int idx)
        {
            this.Invoke(new EventHandler(delegate
            {
                if (Document.ProcessMain != null)
                {
                    // Selection is cleared before the flag is set so only this baseline stays
                    // selected.
                    ClearAllSelection();
                    Document.ProcessMain.BaselineList[idx].IsSelected = true;

                    // The handler is called directly, which redraws without the user changing
                    // tabs.
                    tabControl1_SelectedIndexChanged(this, new EventArgs());
                }
            }));

        }


        /// <summary>
        /// Rebuilds the ephemeris branch, the root's seventh child, and dataGridViewEphemeris from
        /// EphList, one node and one row per entry in list order.
        /// </summary>
        public void UPdateEphemerisFiles()
        {
            this.Invoke(new EventHandler(delegate
            {
                dataGridViewEphemeris.Rows.Clear();
                if (Document.ProcessMain != null)
                {
                    // Unlike the other list rebuilds, this one marks the project as changed
                    // itself, since no per-item method is called.
                    Document.ProcessMain.IsProjectSaved = false;
                    //更新左边的树形菜单
                    treeView1.AfterSelect -= treeView1_AfterSelect;
                    treeView1.Nodes[0].Nodes[6].Nodes.Clear();
                    treeView1.AfterSelect += treeView1_AfterSelect;
                    for (int i = 0; i < Document.ProcessMain.EphList.Count; i++)
                    {
                        treeView1.Nodes[0].Nodes[6].Nodes.Add(Document.ProcessMain.EphList[i].EphBinName);
                        // Tag "ephemeris,i" holds the entry's index in EphList.
                        treeView1.Nodes[0].Nodes[6].Nodes[i].Tag = "ephemeris," + i.ToString();
                        treeView1.Nodes[0].Nodes[6].Nodes[i].ImageIndex = 10;
                        treeView1.Nodes[0].Nodes[6].Nodes[i].SelectedImageIndex = 10;
                    }

                    //更新右边table内容
                    for (int i = 0; i < Document.ProcessMain.EphList.Count; i++)
                    {
                        // The grid was cleared above, so rows are appended without a name lookup
                        // and row i matches EphList[i].
                        dataGridViewEphemeris.Rows.Add(1);
                        int idx = dataGridViewEphemeris.Rows.Count - 1;
                        dataGridViewEphemeris.Rows[idx].Cells[0].Value =
                            Document.ProcessMain.EphList[i].EphBinName;

                        dataGridViewEphemeris.Rows[idx].Cells[1].Value = Document.ProcessMain.EphList[i].EphType.ToString();
                        // Only the file name part of each navigation file path is shown in columns
                        // 2 to 5.
                        dataGridViewEphemeris.Rows[idx].Cells[2].Value = Path.GetFileName(Document.ProcessMain.EphList[i].GPSNavFullPath);
                        dataGridViewEphemeris.Rows[idx].Cells[3].Value = Path.GetFileName(Document.ProcessMain.EphList[i].GLONavFullPath);
                        dataGridViewEphemeris.Rows[idx].Cells[4].Value = Path.GetFileName(Document.ProcessMain.EphList[i].CMPNavFullPath);
                        dataGridViewEphemeris.Rows[idx].Cells[5].Value = Path.GetFileName(Document.ProcessMain.EphList[i].GALNavFullPath);
                    }
                }
            }));

        }





        /// <summary>
        /// Closing this window is handed to the main form's close-project handler, and the close is
        /// then always cancelled, so the window itself stays open.
        /// </summary>
        private void frmWorkSpace_FormClosing(object sender, FormClosingEventArgs e)
        {
            frmMain.Instance.ToolStripMenuItem_ClosePro_Click(this, new EventArgs());
            e.Cancel = true;
        }



        private void ctlMap1_Resize(object sender, EventArgs e)
        {
            // Passes the viewer's new size to the map so it can redraw at that size.
            mapViewer1.ResizeMap(mapViewer1.Width, mapViewer1.Height);
        }

        /// <summary>
        /// Sets IsInMap, which OnMouseWheel reads to decide whether the wheel zooms the map.
        /// </summary>
        private void ctlMap1_MouseEnter(object sender, EventArgs e)
        {
            IsInMap = true;
        }

        /// <summary>
        /// Clears IsInMap so wheel events outside the map do not zoom.
        /// </summary>
        private void ctlMap1_MouseLeave(object sender, EventArgs e)
        {
            IsInMap = false;
        }

        /// <summary>
        /// Zooms the map around the mouse pointer while the mouse is over the map.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (IsInMap)
            {
                // Control.MousePosition is in screen coordinates, so it is turned into the map
                // viewer's client coordinates before zooming.
                Point p = mapViewer1.PointToClient(Control.MousePosition);
                // A positive delta zooms in; a zero or negative delta zooms out.
                if (e.Delta > 0)
                {
                    this.mapViewer1.ZoomInAt(p.X, p.Y);
                }
                else
                {
                    this.mapViewer1.ZoomOutAt(p.X, p.Y);
                }
            }
            // The base handler always runs, whether or not the map zoomed.
            base.OnMouseWheel(e);
        }
    }
}
