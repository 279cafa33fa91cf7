/*
 * Opens one file for editing. A .QUADATIA datum file is loaded into a CoordSetCE control, and any
 * other file is read as a NEU control-point list into a grid. The constructor decides which of
 * coordSet and pointGrid exists. SaveFile, run from the Save menu, branches on the same choice to
 * write the shown data back to the source path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NetAdjust;
using QUADATIA.CoordLib;
using QUADATIA.CoordSetCE;

namespace DormeNia
{
    /// <summary>
    /// 主窗口：.QUADATIA参数文件在坐标系统设置控件中显示，.GNS已知点文件列出其点；“保存”写回原文件
    /// </summary>
    public class Mainfrm : Form
    {
        private readonly string filePath;
        /// <summary>The .GNS file could not be read; Save leaves it as it is.</summary>
        private readonly bool unread;
        public CoordSetCE coordSet;
        public DataGridView pointGrid;

        /// <summary>已知点文件按NEU文本格式读写</summary>
        private const int GnsFileType = 2;

        public Mainfrm(string sourcefile)
        {
            filePath = sourcefile;
            Text = Path.GetFileName(sourcefile);
            Width = 560;
            Height = 520;
            MenuStrip menu = new MenuStrip();
            menu.Items.Add("Save", null, (s, e) => SaveFile());
            if (Path.GetExtension(sourcefile).ToUpper() == ".QUADATIA")
            {
                // SysPath is the executable's folder, and GeoPath and ProjPath are the opened
                // file's folder. All three are set before InitControl is called.
                coordSet = new CoordSetCE { Dock = DockStyle.Fill, SysPath = Path.GetDirectoryName(typeof(Mainfrm).Assembly.Location), GeoPath = Path.GetDirectoryName(Path.GetFullPath(sourcefile)) };
                coordSet.ProjPath = coordSet.GeoPath;
                Controls.Add(coordSet);
                coordSet.InitControl();
                bool ok = true;
                // With a null result, the control keeps what InitControl set up and no datum name
                // is given.
                QUADATIADatumPar datum = QUADATIA.CoordSetCE.DatumReader.ReadDatumPar(sourcefile, ref ok, coordSet.GeoPath);
                if (!ReferenceEquals(datum, null))
                {
                    coordSet.datumPar = datum;
                    coordSet.DatumName = Path.GetFileNameWithoutExtension(sourcefile);
                    coordSet.ShowDatum();
                }
            }
            else
            {
                pointGrid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = true };
                foreach (string column in new[] { "Name", "N", "E", "U", "Comment" })
                    pointGrid.Columns.Add(column, column);
                List<ControlPoint> points = CPFileStream.ReadCPFile(GnsFileType, sourcefile);
                // A null list means the file could not be read. The grid is still shown, empty,
                // and SaveFile then refuses to overwrite the file.
                unread = points == null;
                if (unread)
                    MessageBox.Show(Properties.Resources.strFailed2Read + sourcefile);
                foreach (ControlPoint cp in points ?? new List<ControlPoint>())
                    pointGrid.Rows.Add(cp.PointName, cp.LocalPos.n, cp.LocalPos.e, cp.LocalPos.u, cp.Comment);
                Controls.Add(pointGrid);
            }
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        /// <summary>
        /// Writes the datum, or the points of the grid, back to the file they came from.
        /// </summary>
        public bool SaveFile()
        {
            if (coordSet != null)
            {
                // EnterValue is called before datumPar is written, and the file is then
                // overwritten whole.
                coordSet.EnterValue();
                using (StreamWriter sw = new StreamWriter(filePath))
                    coordSet.datumPar.DataTextOut(sw, null, true);
                return true;
            }
            if (unread)
                return false;
            List<ControlPoint> points = new List<ControlPoint>();
            foreach (DataGridViewRow row in pointGrid.Rows)
            {
                if (row.IsNewRow || Convert.ToString(row.Cells[0].Value) == "")
                    continue;
                // Only the plane N, E, U values come from the grid; the spatial position is left
                // at its default.
                ControlPoint cp = new ControlPoint(Convert.ToString(row.Cells[0].Value), new Position.SpatialPosition(),
                    new Position.PlanePosition(Convert.ToDouble(row.Cells[1].Value), Convert.ToDouble(row.Cells[2].Value), Convert.ToDouble(row.Cells[3].Value)));
                cp.Comment = Convert.ToString(row.Cells[4].Value);
                cp.IsSelected = true;
                points.Add(cp);
            }
            // The point writer takes .csv names only; its text goes to the .GNS file.
            string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            bool written = CPFileStream.OutputCPFile(GnsFileType, csv, points, 1.0);
            if (written)
            {
                File.Copy(csv, filePath, true);
                File.Delete(csv);
            }
            return written;
        }
    }
}
