/*
 * Writes a collection of GPS observations to a DXF text file, one POINT entity per element plus an
 * optional TEXT label built from its name and description. writeDxfFile is the entry point: it
 * computes the N/E extents, writes the header from a resource, opens the ENTITIES section, emits
 * each point, closes the section and writes the trailer from another resource. writePoint and
 * writeProperty share the mNd handle counter, so every emitted entity takes the next hex handle in
 * write order. Errors are returned as a message string rather than thrown.
 */
using System;
using System.Text;
using System.IO;
using System.Globalization;
using BaseObsData;
using MELROTOR.Properties;

namespace MELROTOR
{
    public class RawToDxfUtil<T> where T : GPSRawData
    {
        private string mLayerName = "0";

        /// <summary>
        /// Next entity handle, written as hex: the first entity gets 135 → "87", the next "88". The
        /// counter is not reset per call, so a second writeDxfFile on the same instance continues
        /// numbering.
        /// </summary>
        private int mNd = 135;

        public RawToDxfUtil()
        {
        }

        public RawToDxfUtil(string layerName)
        {
            mLayerName = layerName;
        }

        /// <summary>
        /// Returns "" on success, otherwise an exception message; an empty or null collection
        /// returns early without creating the file.
        /// </summary>
        public string writeDxfFile(string dxfFilePath, BaseCollection<T> collection)
        {
            string result = "";
            StreamWriter bw = null;
            try
            {
                if (collection == null || collection.size() == 0)
                {
                    result = "data  is null";
                    return result;
                }
                // Seeds the extents from element 0 and widens them over the rest, so N feeds the y
                // range and E the x range.
                double yMin = collection.get(0).getNEZ().N;
                double yMax = collection.get(0).getNEZ().N;
                double xMin = collection.get(0).getNEZ().E;
                double xMax = collection.get(0).getNEZ().E;
                for (int k = 1; k < collection.size(); k++)
                {
                    yMax = Math.Max(yMax, collection.get(k).getNEZ().N);
                    yMin = Math.Min(yMin, collection.get(k).getNEZ().N);
                    xMax = Math.Max(xMax, collection.get(k).getNEZ().E);
                    xMin = Math.Min(xMin, collection.get(k).getNEZ().E);
                }
                // Overwrites any existing file at the path.
                bw = new StreamWriter(dxfFilePath, false, Encoding.Default);
                writeDxfHeader(bw, yMin, xMin, yMax, xMax);
                // Opens the ENTITIES section that the "0"/"ENDSEC" lines after the loop close, so
                // all entities must be written between them.
                bw.Write("\r\n0\r\nSECTION\r\n2\r\nENTITIES\r\n");
                for (int i = 0; i < collection.size(); i++)
                {
                    writePoint(bw, collection.get(i));
                }
                bw.Write("0\r\n");
                bw.Write("ENDSEC\r\n");
                writeDxfEnd(bw);
            }
            catch (Exception ex)
            {
                // A failure mid-write still reaches finally, so the writer is closed and the
                // partly written file stays on disk.
                result = ex.Message;
            }
            finally
            {
                try
                {
                    if (bw != null)
                    {
                        bw.Close();
                    }
                }
                catch (IOException ex2)
                {
                    // A close failure replaces any earlier message or the empty success result.
                    result = ex2.Message;
                }
            }
            return result;
        }

        private static void writeDxfHeader(StreamWriter bw, double xmin, double ymin, double xmax, double ymax)
        {
            try
            {
                // Any exception while writing the header resource is caught here and never reaches
                // writeDxfFile's catch.
                bw.Write(MELROTOR.Properties.Resources.PureH);
            }
            catch (Exception)
            {
            }
        }

        private void writeDxfEnd(StreamWriter bw)
        {
            try
            {
                bw.Write(Resources.PureE);
            }
            catch (Exception)
            {
            }
        }

        private void writePoint(StreamWriter bw, T data)
        {
            // Null elements are skipped without consuming a handle.
            if (data != null)
            {
                bw.Write(" 0\r\n");
                bw.Write("POINT\r\n");
                bw.Write("  5\r\n");
                bw.Write(mNd.ToString("X2") + "\r\n");
                mNd++;
                bw.Write("330\r\n");
                bw.Write("1F\r\n");
                bw.Write("100\r\nAcDbEntity\r\n");
                bw.Write("8\r\n");
                bw.Write(mLayerName + "\r\n");
                bw.Write("100\r\nAcDbPoint\r\n");
                // Group codes 10, 20 and 30 carry E, N and Z in that order, so easting is written
                // as the x value.
                bw.Write("10\r\n");
                // Coordinates are formatted with the invariant culture, so the group value always
                // uses a dot as decimal separator.
                bw.Write(data.getNEZ().E.ToString(CultureInfo.InvariantCulture) + "\r\n");
                bw.Write("20\r\n");
                bw.Write(data.getNEZ().N.ToString(CultureInfo.InvariantCulture) + "\r\n");
                bw.Write("30\r\n");
                bw.Write(data.getNEZ().Z.ToString(CultureInfo.InvariantCulture) + "\r\n");
                // The label follows its point, so it receives the next handle.
                writeProperty(bw, mLayerName, data);
            }
        }

        private void writeProperty(StreamWriter bw, string layerName, T data)
        {
            // Elements with an empty name get no label.
            if (data.getName().Length <= 0)
            {
                return;
            }
            string text = "";
            if (data.getDescription().Length > 0)
            {
                // Example: name "P1", description "pole" gives " P1(pole)"; without a description
                // it gives " P1".
                text = " " + data.getName() + "(" + data.getDescription() + ")";
            }
            else
            {
                text = " " + data.getName();
            }
            // Line breaks are stripped because a DXF group value must stay on a single line.
            text = text.Replace("\n", "");
            text = text.Replace("\r", "");
            if (text.Trim().Length > 0)
            {
                // Fixed text height, written under group 40; the label sits at the point's E/N
                // with Z and rotation set to 0.0.
                double num = 0.3;
                bw.Write(" 0\r\n");
                bw.Write("TEXT\r\n");
                bw.Write("  5\r\n");
                bw.Write(mNd.ToString("X2") + "\r\n");
                mNd++;
                bw.Write("330\r\n");
                bw.Write("1F\r\n");
                bw.Write("100\r\n");
                bw.Write("AcDbEntity\r\n");
                bw.Write("  8\r\n");
                // Labels go on a separate layer named after the point layer with "_Mark" appended,
                // e.g. "0_Mark".
                bw.Write(layerName + "_Mark\r\n");
                bw.Write("  7\r\n");
                bw.Write("Standard\r\n");
                bw.Write("100\r\n");
                bw.Write("AcDbText\r\n");
                bw.Write(" 10\r\n");
                bw.Write(data.getNEZ().E.ToString(CultureInfo.InvariantCulture) + "\r\n");
                bw.Write(" 20\r\n");
                bw.Write(data.getNEZ().N.ToString(CultureInfo.InvariantCulture) + "\r\n");
                bw.Write(" 30\r\n");
                bw.Write("0.0\r\n");
                bw.Write(" 40\r\n");
                bw.Write(num.ToString(CultureInfo.InvariantCulture) + "\r\n");
                bw.Write(" 50\r\n");
                bw.Write("0.0\r\n");
                bw.Write(" 1\r\n");
                bw.Write(text + "\r\n");
                bw.Write("100\r\n");
                bw.Write("AcDbText\r\n");
            }
        }
    }
}
