/*
 * Handles clicks on the workspace tree and on the map. Double-clicking the map fits the view to
 * the extent of all station positions. Selecting a tree node passes its tag text
 * ("kind,index[,sub]") to UpdateByTreeSingleClick, which decides which tab pages tabControl1
 * shows, which project item gets its IsSelected flag, and which open property form is refreshed.
 * ClearAllSelection resets the flags before a new one is set, and each branch that changes the
 * selection then calls tabControl1_SelectedIndexChanged directly. IsEnableTreeSelect acts as a
 * one-shot switch: when it is false, one indexed selection skips its usual work and only sets it
 * back to true. The toolbar buttons only switch the map viewer's tool mode.
 */
using Graphic;
using MELROTOR;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using ToolModes = Graphic.MapViewer.ToolMode;
namespace MELROTOR
{
	public partial class frmWorkSpace : DockContent
	{
		/// <summary>
		/// Fits the map to the bounding box of every station's local plane north (n) and east (e)
		/// coordinates. The first station seeds all four bounds and the loop widens them. For
		/// example, stations at (n 100, e 50) and (n 120, e 40) give AutoAdjustView(100, 120, 40,
		/// 50), in the order min n, max n, min e, max e.
		/// </summary>
		public void ctlMap1_DoubleClick(object sender, EventArgs e)
		{
			// Double-clicks are ignored with no project loaded and while the zoom-in or zoom-out
			// tool is active.
			if (Document.ProcessMain == null || this.mapViewer1.toolMode == ToolModes.ZoomIn || this.mapViewer1.toolMode == ToolModes.ZoomOut)
			{
				return;
			}
			// num holds the minimum n, num2 the minimum e, num3 the maximum n and num4 the maximum
			// e. With an empty station list they stay 0, and AutoAdjustView receives four zeros.
			double num = 0.0;
			double num2 = 0.0;
			double num3 = 0.0;
			double num4 = 0.0;
			if (Document.ProcessMain.StationList.Count > 0)
			{
				num3 = Document.ProcessMain.StationList[0].LocalPlanePosition.n;
				num = Document.ProcessMain.StationList[0].LocalPlanePosition.n;
				num4 = Document.ProcessMain.StationList[0].LocalPlanePosition.e;
				num2 = Document.ProcessMain.StationList[0].LocalPlanePosition.e;
			}
			// The loop starts at index 0, so the seed station is compared with itself and changes
			// nothing. Any comparison with NaN is false, so a NaN on a later station is skipped,
			// while a NaN on the first station stays in the bounds.
			for (int i = 0; i < Document.ProcessMain.StationList.Count; i++)
			{
				if (Document.ProcessMain.StationList[i].LocalPlanePosition.n > num3)
				{
					num3 = Document.ProcessMain.StationList[i].LocalPlanePosition.n;
				}
				if (Document.ProcessMain.StationList[i].LocalPlanePosition.n < num)
				{
					num = Document.ProcessMain.StationList[i].LocalPlanePosition.n;
				}
				if (Document.ProcessMain.StationList[i].LocalPlanePosition.e > num4)
				{
					num4 = Document.ProcessMain.StationList[i].LocalPlanePosition.e;
				}
				if (Document.ProcessMain.StationList[i].LocalPlanePosition.e < num2)
				{
					num2 = Document.ProcessMain.StationList[i].LocalPlanePosition.e;
				}
			}
			// A NaN bound can only come from the first station; in that case the fit is skipped
			// and the view is left as it is.
			if (!double.IsNaN(num) && !double.IsNaN(num3) && !double.IsNaN(num2) && !double.IsNaN(num4))
			{
				this.mapViewer1.AutoAdjustView(num, num3, num2, num4);
			}
		}
		/// <summary>
		/// Nodes without a Tag are not selectable items. The tag's text is the comma-separated key
		/// that UpdateByTreeSingleClick parses.
		/// </summary>
		public void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (e.Node.Tag != null)
			{
				string lb = e.Node.Tag.ToString();
				this.UpdateByTreeSingleClick(lb);
			}
		}
		/// <summary>
		/// Dispatches on the tag text with string.Contains, which is ordinal and case-sensitive, so
		/// "baseline" does not match "RepeatBaseline" and "SynchLoop" does not match "AsynchLoop".
		/// A typical branch reshapes the tabs, treats index -1 as the category node, clears all
		/// flags, flags one item, refreshes its form if that form is open, and calls the tab
		/// handler.
		/// </summary>
		private void UpdateByTreeSingleClick(string lb)
		{
			// Only the loop-related branches set TreeNodeSender, so every other selection leaves
			// it empty.
			this.TreeNodeSender = "";
			if (Document.ProcessMain == null)
			{
				return;
			}
			if (lb.Contains("ofile"))
			{
				// The field after the first comma is the list index. A tag with no comma throws
				// IndexOutOfRangeException, and a non-integer field makes int.Parse throw
				// FormatException.
				int num = int.Parse(lb.Split(new char[]
				{
					','
				})[1]);
				if (this.IsEnableTreeSelect)
				{
					// Assigning Parent adds a page to the end of tabControl1's tabs, and null
					// removes it. The visible tab order therefore depends on the order of these
					// assignments and on which pages were already shown. Files use pages 4, 2, 12
					// and 3.
					this.tabPage4.Parent = this.tabControl1;
					this.tabPage2.Parent = this.tabControl1;
					this.tabPage12.Parent = this.tabControl1;
					this.tabPage3.Parent = this.tabControl1;
					this.tabPage5.Parent = null;
					this.tabPage6.Parent = null;
					this.tabPage7.Parent = null;
					this.tabPage8.Parent = null;
					this.tabPage9.Parent = null;
					this.tabPage10.Parent = null;
					this.tabPage11.Parent = null;
					this.tabPage13.Parent = null;
					this.tabPage14.Parent = null;
					// Index -1 marks the file category node. It shows the second visible tab and
					// moves the tree selection to Nodes[0].Nodes[5]. If that node is not already
					// selected, setting SelectedNode raises AfterSelect again and re-enters this
					// method.
					if (num == -1)
					{
						this.tabControl1.SelectedIndex = 1;
						this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[5];
						return;
					}
					// The index is handed to the file property form before the flags change, and
					// the form is repainted only if it is already open.
					frmFileProperty.Instance.Idx = num;
					if (frmFileProperty.Instance.Visible)
					{
						frmFileProperty.Instance.Refresh();
					}
					// Clearing all flags first leaves this file as the only flagged item.
					this.ClearAllSelection();
					Document.ProcessMain.ObsFileList[num].IsSelected = true;
					this.tabControl1_SelectedIndexChanged(this, new EventArgs());
					return;
				}
				else
				{
					// A suppressed selection touches neither tabs nor flags; it only re-arms the
					// switch so the next AfterSelect is handled normally.
					this.IsEnableTreeSelect = true;
				}
			}
			else
			{
				if (lb.Contains("station"))
				{
					int num2 = int.Parse(lb.Split(new char[]
					{
						','
					})[1]);
					if (this.IsEnableTreeSelect)
					{
						// The station layout shows pages 5, 6 and 14.
						this.tabPage5.Parent = this.tabControl1;
						this.tabPage6.Parent = this.tabControl1;
						this.tabPage2.Parent = null;
						this.tabPage3.Parent = null;
						this.tabPage4.Parent = null;
						this.tabPage7.Parent = null;
						this.tabPage8.Parent = null;
						this.tabPage9.Parent = null;
						this.tabPage10.Parent = null;
						this.tabPage11.Parent = null;
						this.tabPage12.Parent = null;
						this.tabPage13.Parent = null;
						this.tabPage14.Parent = this.tabControl1;
						// The station category node sits at Nodes[0].Nodes[0]. The first root must
						// keep its children in the order stations, baselines, repeats, sync loops,
						// async loops, files, ephemerides.
						if (num2 == -1)
						{
							this.tabControl1.SelectedIndex = 1;
							this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[0];
							return;
						}
						this.ClearAllSelection();
						Document.ProcessMain.StationList[num2].IsSelected = true;
						if (frmStationSetting.Instance.Visible)
						{
							frmStationSetting.Instance.Refresh();
						}
						this.tabControl1_SelectedIndexChanged(this, new EventArgs());
						return;
					}
					else
					{
						this.IsEnableTreeSelect = true;
						return;
					}
				}
				else
				{
					if (lb.Contains("baseline"))
					{
						int num3 = int.Parse(lb.Split(new char[]
						{
							','
						})[1]);
						if (this.IsEnableTreeSelect)
						{
							// The baseline layout shows pages 7, 13, 8, 9 and 10, and the repeat
							// and loop branches reuse it.
							this.tabPage7.Parent = this.tabControl1;
							this.tabPage13.Parent = this.tabControl1;
							this.tabPage2.Parent = null;
							this.tabPage3.Parent = null;
							this.tabPage4.Parent = null;
							this.tabPage5.Parent = null;
							this.tabPage6.Parent = null;
							this.tabPage8.Parent = this.tabControl1;
							this.tabPage9.Parent = this.tabControl1;
							this.tabPage10.Parent = this.tabControl1;
							this.tabPage11.Parent = null;
							this.tabPage12.Parent = null;
							this.tabPage14.Parent = null;
							// The baseline category node sits at Nodes[0].Nodes[1].
							if (num3 == -1)
							{
								this.tabControl1.SelectedIndex = 1;
								this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[1];
								return;
							}
							this.ClearAllSelection();
							Document.ProcessMain.BaselineList[num3].IsSelected = true;
							if (frmBaseLineSolveSetting.Instance.Visible)
							{
								frmBaseLineSolveSetting.Instance.Refresh();
							}
							this.tabControl1_SelectedIndexChanged(this, new EventArgs());
							return;
						}
						else
						{
							this.IsEnableTreeSelect = true;
						}
					}
					else
					{
						if (lb.Contains("ephemeris"))
						{
							int num4 = int.Parse(lb.Split(new char[]
							{
								','
							})[1]);
							if (this.IsEnableTreeSelect)
							{
								// The ephemeris layout shows only page 11, and no property form is
								// refreshed for this kind.
								this.tabPage11.Parent = this.tabControl1;
								this.tabPage2.Parent = null;
								this.tabPage3.Parent = null;
								this.tabPage4.Parent = null;
								this.tabPage5.Parent = null;
								this.tabPage6.Parent = null;
								this.tabPage7.Parent = null;
								this.tabPage8.Parent = null;
								this.tabPage9.Parent = null;
								this.tabPage10.Parent = null;
								this.tabPage12.Parent = null;
								this.tabPage13.Parent = null;
								this.tabPage14.Parent = null;
								// The ephemeris category node sits at Nodes[0].Nodes[6].
								if (num4 == -1)
								{
									this.tabControl1.SelectedIndex = 1;
									this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[6];
									return;
								}
								this.ClearAllSelection();
								Document.ProcessMain.EphList[num4].IsSelected = true;
								this.tabControl1_SelectedIndexChanged(this, new EventArgs());
								return;
							}
							else
							{
								this.IsEnableTreeSelect = true;
							}
						}
						else
						{
							// "RepeatBaseline,g" selects every member baseline of repeat group g,
							// and "RepeatBaseline,g,m" selects only member m. When selection is
							// enabled, the group itself is flagged as well. For example,
							// "RepeatBaseline,2,1" flags BsRepeatList[2] and the baseline named by
							// its RepeateBSNameList[1].
							if (lb.Contains("RepeatBaseline"))
							{
								this.TreeNodeSender = "RepeatpBaseline";
								int num5 = lb.Split(new char[]
								{
									','
								}).Length;
								// A tag with no index field returns before anything is cleared, so
								// the previous flags stay as they were.
								if (num5 < 2)
								{
									return;
								}
								// Unlike the single-item branches, the flags are cleared before
								// the IsEnableTreeSelect check, so even a suppressed click clears
								// the selection.
								this.ClearAllSelection();
								int num6 = int.Parse(lb.Split(new char[]
								{
									','
								})[1]);
								if (this.IsEnableTreeSelect)
								{
									this.tabPage7.Parent = this.tabControl1;
									this.tabPage13.Parent = this.tabControl1;
									this.tabPage2.Parent = null;
									this.tabPage3.Parent = null;
									this.tabPage4.Parent = null;
									this.tabPage5.Parent = null;
									this.tabPage6.Parent = null;
									this.tabPage8.Parent = this.tabControl1;
									this.tabPage9.Parent = this.tabControl1;
									this.tabPage10.Parent = this.tabControl1;
									this.tabPage11.Parent = null;
									this.tabPage12.Parent = null;
									this.tabPage14.Parent = null;
									// The repeat category node selects page 8 by reference rather
									// than by index, and selects Nodes[0].Nodes[2].
									if (num6 == -1)
									{
										this.tabControl1.SelectedTab = this.tabPage8;
										this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[2];
										return;
									}
									Document.ProcessMain.BsRepeatList[num6].IsSelected = true;
								}
								else
								{
									this.IsEnableTreeSelect = true;
								}
								// Member baselines are looked up by name through GetBaseLine, and
								// they are flagged whether or not the tab layout was suppressed.
								if (num5 == 2)
								{
									for (int i = 0; i < Document.ProcessMain.BsRepeatList[num6].RepeateBSNameList.Count; i++)
									{
										Document.ProcessMain.GetBaseLine(Document.ProcessMain.BsRepeatList[num6].RepeateBSNameList[i]).IsSelected = true;
									}
								}
								else
								{
									if (num5 == 3)
									{
										int num7 = int.Parse(lb.Split(new char[]
										{
											','
										})[2]);
										Document.ProcessMain.GetBaseLine(Document.ProcessMain.BsRepeatList[num6].RepeateBSNameList[num7]).IsSelected = true;
										if (frmBaseLineSolveSetting.Instance.Visible)
										{
											frmBaseLineSolveSetting.Instance.Refresh();
										}
									}
								}
								this.tabControl1_SelectedIndexChanged(this, new EventArgs());
								return;
							}
							// Tags take the form "SynchLoop,i" for loop i or "SynchLoop,i,j" for
							// its j-th cell. For the two-field form, num10 stays -1.
							if (lb.Contains("SynchLoop"))
							{
								this.TreeNodeSender = "SyncLoopBaseline";
								int num8 = lb.Split(new char[]
								{
									','
								}).Length;
								if (num8 < 2)
								{
									return;
								}
								this.ClearAllSelection();
								int num9 = int.Parse(lb.Split(new char[]
								{
									','
								})[1]);
								int num10 = -1;
								if (lb.Split(new char[]
								{
									','
								}).Length == 3)
								{
									num10 = int.Parse(lb.Split(new char[]
									{
										','
									})[2]);
								}
								if (this.IsEnableTreeSelect)
								{
									this.tabPage7.Parent = this.tabControl1;
									this.tabPage13.Parent = this.tabControl1;
									this.tabPage2.Parent = null;
									this.tabPage3.Parent = null;
									this.tabPage4.Parent = null;
									this.tabPage5.Parent = null;
									this.tabPage6.Parent = null;
									this.tabPage8.Parent = this.tabControl1;
									this.tabPage9.Parent = this.tabControl1;
									this.tabPage10.Parent = this.tabControl1;
									this.tabPage11.Parent = null;
									this.tabPage12.Parent = null;
									this.tabPage14.Parent = null;
									// The category node collapses the previously expanded loop by
									// discarding its generated cell nodes.
									if (num9 == -1)
									{
										this.tabControl1.SelectedTab = this.tabPage9;
										this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[3];
										if (this.CurrentLoopNode != null)
										{
											this.CurrentLoopNode.Nodes.Clear();
										}
										return;
									}
									else
									{
										// Cell nodes are built only when a whole loop is chosen.
										// CurrentLoopNode remembers which loop node holds them so
										// they can be cleared next time, which means only one loop
										// shows its cells at a time.
										if (num10 == -1)
										{
											if (this.CurrentLoopNode != null)
											{
												this.CurrentLoopNode.Nodes.Clear();
											}
											// Each cell becomes a child labelled "#1", "#2" and so
											// on, tagged "SynchLoop,i,j" with a 0-based j, so
											// clicking it returns here with three fields. Its
											// baseline names become grandchildren tagged
											// "SynLoopBline,name", which the SynLoopBline branch
											// handles.
											for (int j = 0; j < Document.ProcessMain.SynchLoopList[num9].CelList.Count; j++)
											{
												this.treeView1.Nodes[0].Nodes[3].Nodes[num9].Nodes.Add("#" + (j + 1).ToString());
												this.treeView1.Nodes[0].Nodes[3].Nodes[num9].Nodes[j].Tag = "SynchLoop," + num9.ToString() + "," + j.ToString();
												this.treeView1.Nodes[0].Nodes[3].Nodes[num9].Nodes[j].ImageIndex = 15;
												this.treeView1.Nodes[0].Nodes[3].Nodes[num9].Nodes[j].SelectedImageIndex = 15;
												int count = Document.ProcessMain.SynchLoopList[num9].CelList[j].ThreeBSNames.Count;
												for (int k = 0; k < count; k++)
												{
													this.treeView1.Nodes[0].Nodes[3].Nodes[num9].Nodes[j].Nodes.Add(Document.ProcessMain.SynchLoopList[num9].CelList[j].ThreeBSNames[k]);
													this.treeView1.Nodes[0].Nodes[3].Nodes[num9].Nodes[j].Nodes[k].Tag = "SynLoopBline," + Document.ProcessMain.SynchLoopList[num9].CelList[j].ThreeBSNames[k];
													this.treeView1.Nodes[0].Nodes[3].Nodes[num9].Nodes[j].Nodes[k].ImageIndex = 4;
													this.treeView1.Nodes[0].Nodes[3].Nodes[num9].Nodes[j].Nodes[k].SelectedImageIndex = 4;
												}
											}
											this.CurrentLoopNode = this.treeView1.Nodes[0].Nodes[3].Nodes[num9];
											this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[3].Nodes[num9];
											this.treeView1.SelectedNode.Expand();
										}
										// Mirrors the tree choice into the loop grid by matching
										// each row's first cell. For a cell, the row must equal
										// "LoopName #k" with k = j + 1, so loop "L1" with j = 0
										// gives "L1 #1". For a whole loop, the trimmed text before
										// '#' must equal the loop name, so "L1 #3" matches and
										// every row of that loop is selected.
										foreach (DataGridViewRow dataGridViewRow in this.dataGridViewSyncLoop.Rows)
										{
											dataGridViewRow.Selected = false;
											string text = (string)dataGridViewRow.Cells[0].Value;
											if (num10 >= 0)
											{
												if (text == Document.ProcessMain.SynchLoopList[num9].LoopName + " #" + (num10 + 1).ToString())
												{
													dataGridViewRow.Selected = true;
													// Each off-screen match scrolls the grid to itself,
													// so when there are several matches the later ones
													// decide the final scroll position.
													if (!dataGridViewRow.Displayed)
													{
														this.dataGridViewSyncLoop.FirstDisplayedScrollingRowIndex = dataGridViewRow.Index;
													}
												}
											}
											else
											{
												if (text.Split(new char[]
												{
													'#'
												})[0].Trim() == Document.ProcessMain.SynchLoopList[num9].LoopName)
												{
													dataGridViewRow.Selected = true;
													if (!dataGridViewRow.Displayed)
													{
														this.dataGridViewSyncLoop.FirstDisplayedScrollingRowIndex = dataGridViewRow.Index;
													}
												}
											}
										}
									}
								}
								else
								{
									this.IsEnableTreeSelect = true;
								}
								// A chosen cell flags its three baselines by name, even when the
								// tab layout was suppressed.
								if (num10 >= 0)
								{
									List<string> threeBSNames = Document.ProcessMain.SynchLoopList[num9].CelList[num10].ThreeBSNames;
									for (int l = 0; l < threeBSNames.Count; l++)
									{
										Document.ProcessMain.GetBaseLine(threeBSNames[l]).IsSelected = true;
									}
								}
								this.tabControl1_SelectedIndexChanged(this, new EventArgs());
								return;
							}
							// Follows the same steps as the SynchLoop branch, using
							// AsynchLoopList, page 10, category node Nodes[0].Nodes[4] and
							// dataGridViewAsyncLoop. Here the flags are cleared before the field
							// count is checked, so a tag with no index still clears the selection.
							if (lb.Contains("AsynchLoop"))
							{
								this.TreeNodeSender = "AsyncLoopBaseline";
								this.ClearAllSelection();
								int num11 = lb.Split(new char[]
								{
									','
								}).Length;
								if (num11 < 2)
								{
									return;
								}
								int num12 = int.Parse(lb.Split(new char[]
								{
									','
								})[1]);
								int num13 = -1;
								if (lb.Split(new char[]
								{
									','
								}).Length == 3)
								{
									num13 = int.Parse(lb.Split(new char[]
									{
										','
									})[2]);
								}
								if (this.IsEnableTreeSelect)
								{
									this.tabPage7.Parent = this.tabControl1;
									this.tabPage13.Parent = this.tabControl1;
									this.tabPage2.Parent = null;
									this.tabPage3.Parent = null;
									this.tabPage4.Parent = null;
									this.tabPage5.Parent = null;
									this.tabPage6.Parent = null;
									this.tabPage8.Parent = this.tabControl1;
									this.tabPage9.Parent = this.tabControl1;
									this.tabPage10.Parent = this.tabControl1;
									this.tabPage11.Parent = null;
									this.tabPage12.Parent = null;
									this.tabPage14.Parent = null;
									if (num12 == -1)
									{
										this.tabControl1.SelectedTab = this.tabPage10;
										this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[4];
										if (this.CurrentLoopNode != null)
										{
											this.CurrentLoopNode.Nodes.Clear();
										}
										return;
									}
									else
									{
										if (num13 == -1)
										{
											if (this.CurrentLoopNode != null)
											{
												this.CurrentLoopNode.Nodes.Clear();
											}
											// Generated cells are tagged "AsynchLoop,i,j", and
											// their baselines are tagged "AsynLoopBline,name" for
											// the branch further down.
											for (int m = 0; m < Document.ProcessMain.AsynchLoopList[num12].CelList.Count; m++)
											{
												this.treeView1.Nodes[0].Nodes[4].Nodes[num12].Nodes.Add("#" + (m + 1).ToString());
												this.treeView1.Nodes[0].Nodes[4].Nodes[num12].Nodes[m].Tag = "AsynchLoop," + num12.ToString() + "," + m.ToString();
												this.treeView1.Nodes[0].Nodes[4].Nodes[num12].Nodes[m].ImageIndex = 15;
												this.treeView1.Nodes[0].Nodes[4].Nodes[num12].Nodes[m].SelectedImageIndex = 15;
												int count = Document.ProcessMain.AsynchLoopList[num12].CelList[m].ThreeBSNames.Count;
												for (int n = 0; n < count; n++)
												{
													this.treeView1.Nodes[0].Nodes[4].Nodes[num12].Nodes[m].Nodes.Add(Document.ProcessMain.AsynchLoopList[num12].CelList[m].ThreeBSNames[n]);
													this.treeView1.Nodes[0].Nodes[4].Nodes[num12].Nodes[m].Nodes[n].Tag = "AsynLoopBline," + Document.ProcessMain.AsynchLoopList[num12].CelList[m].ThreeBSNames[n];
													this.treeView1.Nodes[0].Nodes[4].Nodes[num12].Nodes[m].Nodes[n].ImageIndex = 4;
													this.treeView1.Nodes[0].Nodes[4].Nodes[num12].Nodes[m].Nodes[n].SelectedImageIndex = 4;
												}
											}
											this.CurrentLoopNode = this.treeView1.Nodes[0].Nodes[4].Nodes[num12];
											this.treeView1.SelectedNode = this.treeView1.Nodes[0].Nodes[4].Nodes[num12];
											this.treeView1.SelectedNode.Expand();
										}
										foreach (DataGridViewRow dataGridViewRow2 in this.dataGridViewAsyncLoop.Rows)
										{
											dataGridViewRow2.Selected = false;
											string text2 = (string)dataGridViewRow2.Cells[0].Value;
											if (num13 >= 0)
											{
												if (text2 == Document.ProcessMain.AsynchLoopList[num12].LoopName + " #" + (num13 + 1).ToString())
												{
													dataGridViewRow2.Selected = true;
													if (!dataGridViewRow2.Displayed)
													{
														this.dataGridViewAsyncLoop.FirstDisplayedScrollingRowIndex = dataGridViewRow2.Index;
													}
												}
											}
											else
											{
												if (text2.Split(new char[]
												{
													'#'
												})[0].Trim() == Document.ProcessMain.AsynchLoopList[num12].LoopName)
												{
													dataGridViewRow2.Selected = true;
													if (!dataGridViewRow2.Displayed)
													{
														this.dataGridViewAsyncLoop.FirstDisplayedScrollingRowIndex = dataGridViewRow2.Index;
													}
												}
											}
										}
									}
								}
								else
								{
									this.IsEnableTreeSelect = true;
								}
								if (num13 >= 0)
								{
									List<string> threeBSNames = Document.ProcessMain.AsynchLoopList[num12].CelList[num13].ThreeBSNames;
									for (int num14 = 0; num14 < threeBSNames.Count; num14++)
									{
										Document.ProcessMain.GetBaseLine(threeBSNames[num14]).IsSelected = true;
									}
								}
								this.tabControl1_SelectedIndexChanged(this, new EventArgs());
								return;
							}
							// A baseline under a sync-loop cell is found by a linear scan of
							// LineName, and the first match wins. If nothing matches, index stays
							// 0 and the first baseline in BaselineList is flagged. This branch
							// always applies the baseline layout and does not check
							// IsEnableTreeSelect.
							if (lb.Contains("SynLoopBline"))
							{
								// Uses the same sender value as the sync-loop branch.
								this.TreeNodeSender = "SyncLoopBaseline";
								string lineName = lb.Split(new char[]
								{
									','
								})[1];
								this.tabPage7.Parent = this.tabControl1;
								this.tabPage13.Parent = this.tabControl1;
								this.tabPage2.Parent = null;
								this.tabPage3.Parent = null;
								this.tabPage4.Parent = null;
								this.tabPage5.Parent = null;
								this.tabPage6.Parent = null;
								this.tabPage8.Parent = this.tabControl1;
								this.tabPage9.Parent = this.tabControl1;
								this.tabPage10.Parent = this.tabControl1;
								this.tabPage11.Parent = null;
								this.tabPage12.Parent = null;
								this.tabPage14.Parent = null;
								this.ClearAllSelection();
								int index = 0;
								for (int num15 = 0; num15 < Document.ProcessMain.BaselineList.Count; num15++)
								{
									if (Document.ProcessMain.BaselineList[num15].LineName == lineName)
									{
										index = num15;
										break;
									}
								}
								Document.ProcessMain.BaselineList[index].IsSelected = true;
								if (frmBaseLineSolveSetting.Instance.Visible)
								{
									frmBaseLineSolveSetting.Instance.Refresh();
								}
								this.tabControl1_SelectedIndexChanged(this, new EventArgs());
								return;
							}
							// Performs the same name lookup and layout for a baseline under an
							// async-loop cell.
							if (lb.Contains("AsynLoopBline"))
							{
								this.TreeNodeSender = "AsyncLoopBaseline";
								string lineName2 = lb.Split(new char[]
								{
									','
								})[1];
								this.tabPage7.Parent = this.tabControl1;
								this.tabPage13.Parent = this.tabControl1;
								this.tabPage2.Parent = null;
								this.tabPage3.Parent = null;
								this.tabPage4.Parent = null;
								this.tabPage5.Parent = null;
								this.tabPage6.Parent = null;
								this.tabPage8.Parent = this.tabControl1;
								this.tabPage9.Parent = this.tabControl1;
								this.tabPage10.Parent = this.tabControl1;
								this.tabPage11.Parent = null;
								this.tabPage12.Parent = null;
								this.tabPage14.Parent = null;
								this.ClearAllSelection();
								int index2 = 0;
								for (int num16 = 0; num16 < Document.ProcessMain.BaselineList.Count; num16++)
								{
									if (Document.ProcessMain.BaselineList[num16].LineName == lineName2)
									{
										index2 = num16;
										break;
									}
								}
								Document.ProcessMain.BaselineList[index2].IsSelected = true;
								if (frmBaseLineSolveSetting.Instance.Visible)
								{
									frmBaseLineSolveSetting.Instance.Refresh();
								}
								this.tabControl1_SelectedIndexChanged(this, new EventArgs());
								return;
							}
							// "All" only rearranges the tabs: it shows pages 4 to 11 and 14 and
							// hides 2, 3, 12 and 13. It leaves the flags unchanged and does not
							// call the tab handler.
							if (lb.Contains("All"))
							{
								this.tabPage4.Parent = this.tabControl1;
								this.tabPage5.Parent = this.tabControl1;
								this.tabPage6.Parent = this.tabControl1;
								this.tabPage7.Parent = this.tabControl1;
								this.tabPage8.Parent = this.tabControl1;
								this.tabPage9.Parent = this.tabControl1;
								this.tabPage10.Parent = this.tabControl1;
								this.tabPage11.Parent = this.tabControl1;
								this.tabPage13.Parent = null;
								this.tabPage2.Parent = null;
								this.tabPage3.Parent = null;
								this.tabPage12.Parent = null;
								this.tabPage14.Parent = this.tabControl1;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Opens the property form for a file, station or baseline tag. Negative indices, such as
		/// category nodes, and all other tag kinds are ignored. Document.ProcessMain must be set,
		/// because its lists are read directly.
		/// </summary>
		private void UpdateByTreeDoubleClick(string lb)
		{
			if (lb.Contains("ofile"))
			{
				int num = int.Parse(lb.Split(new char[]
				{
					','
				})[1]);
				if (num >= 0)
				{
					this.ClearAllSelection();
					Document.ProcessMain.ObsFileList[num].IsSelected = true;
					// Idx must be set before Refresh so that the form shows this file.
					frmFileProperty.Instance.Idx = num;
					frmFileProperty.Instance.Refresh();
					frmFileProperty.Instance.Show();
					return;
				}
			}
			else
			{
				if (lb.Contains("station"))
				{
					int num2 = int.Parse(lb.Split(new char[]
					{
						','
					})[1]);
					if (num2 >= 0)
					{
						this.ClearAllSelection();
						Document.ProcessMain.StationList[num2].IsSelected = true;
						frmStationSetting.Instance.Show();
						frmStationSetting.Instance.Refresh();
						return;
					}
				}
				else
				{
					if (lb.Contains("baseline"))
					{
						int num3 = int.Parse(lb.Split(new char[]
						{
							','
						})[1]);
						if (num3 >= 0)
						{
							this.ClearAllSelection();
							Document.ProcessMain.BaselineList[num3].IsSelected = true;
							frmBaseLineSolveSetting.Instance.Refresh();
							frmBaseLineSolveSetting.Instance.Show();
						}
					}
				}
			}
		}
		/// <summary>
		/// Resets IsSelected on every item kind that the selection branches flag. For sync and
		/// async loops, the flags are reset on their cells, not on the loop objects. With no
		/// project loaded it does nothing.
		/// </summary>
		private void ClearAllSelection()
		{
			if (Document.ProcessMain == null)
			{
				return;
			}
			int count = Document.ProcessMain.StationList.Count;
			for (int i = 0; i < count; i++)
			{
				Document.ProcessMain.StationList[i].IsSelected = false;
			}
			count = Document.ProcessMain.ObsFileList.Count;
			for (int i = 0; i < count; i++)
			{
				Document.ProcessMain.ObsFileList[i].IsSelected = false;
			}
			count = Document.ProcessMain.BaselineList.Count;
			for (int i = 0; i < count; i++)
			{
				Document.ProcessMain.BaselineList[i].IsSelected = false;
			}
			count = Document.ProcessMain.EphList.Count;
			for (int i = 0; i < count; i++)
			{
				Document.ProcessMain.EphList[i].IsSelected = false;
			}
			count = Document.ProcessMain.BsRepeatList.Count;
			for (int i = 0; i < count; i++)
			{
				Document.ProcessMain.BsRepeatList[i].IsSelected = false;
			}
			count = Document.ProcessMain.SynchLoopList.Count;
			for (int i = 0; i < count; i++)
			{
				// j holds the loop's cell count and k walks the cells.
				for (int j = Document.ProcessMain.SynchLoopList[i].CelList.Count, k = 0; k < j; k++)
				{
					Document.ProcessMain.SynchLoopList[i].CelList[k].IsSelected = false;
				}
			}
			count = Document.ProcessMain.AsynchLoopList.Count;
			for (int i = 0; i < count; i++)
			{
				for (int j = Document.ProcessMain.AsynchLoopList[i].CelList.Count, k = 0; k < j; k++)
				{
					Document.ProcessMain.AsynchLoopList[i].CelList[k].IsSelected = false;
				}
			}
		}
		/// <summary>
		/// The zoom-in and zoom-out buttons also move keyboard focus to the map, while pan, region
		/// and none only switch the mode.
		/// </summary>
		private void btZoomIn_Click(object sender, EventArgs e)
		{
			this.mapViewer1.toolMode = ToolModes.ZoomIn;
			this.mapViewer1.Focus();
		}
		private void btZoomOut_Click(object sender, EventArgs e)
		{
			this.mapViewer1.toolMode = ToolModes.ZoomOut;
			this.mapViewer1.Focus();
		}
		private void btPan_Click(object sender, EventArgs e)
		{
			this.mapViewer1.toolMode = ToolModes.Pan;
		}
		private void btZoomInRegion_Click(object sender, EventArgs e)
		{
			this.mapViewer1.toolMode = ToolModes.ZoomRegion;
		}
		private void btnone_Click(object sender, EventArgs e)
		{
			this.mapViewer1.toolMode = ToolModes.None;
		}
	}
}
