/*
 * Checks the AutoDXF reader, writer and drawing, and the example program, against the sample
 * drawing and small DXF texts written to the temp folder. Each test reads into its own DXF object.
 * One test first reads the sample so that anything an earlier read leaves behind would show up in
 * a later one. Grid x is north and grid y is east throughout, so group 20 feeds x and group 10
 * feeds y.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using AutoDXF;
using Graphic;
using Xunit;

namespace Tests
{
    public class AutoDXFTests
    {
        /// <summary>
        /// The sample lies in a data folder beside the test assembly, so it must be copied to the
        /// build output.
        /// </summary>
        static string Sample => Path.Combine(Path.GetDirectoryName(typeof(AutoDXFTests).Assembly.Location), "data", "sample.dxf");

        /// <summary>
        /// Returns a fresh DXF on each call, so no test sees another's entities.
        /// </summary>
        static DXF ReadSample()
        {
            DXF dxf = new DXF();
            dxf.Read(Sample);
            return dxf;
        }

        [Fact]
        public void ReadGivesTheEntitiesAndTheExtent()
        {
            DXF dxf = ReadSample();
            string[] kinds = dxf.entities.geometrys.Select(g => g.GetType().Name).ToArray();
            // Entities are expected in file order, so index 5 below is the Text.
            Assert.Equal(new[] { "Line", "Circle", "Arc", "Polyline", "LwPolyline", "Text", "Point" }, kinds);
            Assert.Contains(dxf.ListLayer(), l => l.name == "Survey" && l.color == 5);
            Text text = (Text)dxf.entities.geometrys[5];
            Assert.Equal("BM1", text.strLine);
            // group 10 is east (y), group 20 north (x)
            Assert.Equal(45.0, text.x);
            Assert.Equal(40.0, text.y);
            // the extent takes in the entities and the block's line
            Assert.Equal(2.0, dxf.envelope.MinX);
            Assert.Equal(60.0, dxf.envelope.MaxX);
            Assert.Equal(1.0, dxf.envelope.MinY);
            Assert.Equal(90.0, dxf.envelope.MaxY);
        }

        [Fact]
        public void ReadKeepsGroupsWhoseValueIsZero()
        {
            // a header variable, a layer flag and a point's layer "0" each have the value line 0
            string path = Path.Combine(Path.GetTempPath(), "autodxf-zero-values.dxf");
            // Each group code and its value sit on separate lines. The value "0" appears as a
            // header flag, a layer flag and a layer name, and must be read as data, not as the
            // start of a new entity.
            File.WriteAllText(path, string.Join("\n", "0", "SECTION", "2", "HEADER", "9", "$ORTHOMODE", "70", "0",
                "9", "$EXTMIN", "10", "1.5", "20", "2.5", "0", "ENDSEC",
                "0", "SECTION", "2", "TABLES", "0", "TABLE", "2", "LAYER", "70", "1", "0", "LAYER", "2", "Survey", "70", "0", "62", "5", "0", "ENDTAB", "0", "ENDSEC",
                "0", "SECTION", "2", "ENTITIES", "0", "POINT", "8", "0", "10", "5.0", "20", "50.0", "0", "ENDSEC", "0", "EOF") + "\n");
            DXF dxf = new DXF();
            dxf.Read(path);
            // $EXTMIN's group 20 value, 2.5, lands in x (north).
            Assert.Equal(2.5, dxf.header.EXTMIN.x);
            Assert.Contains(dxf.ListLayer(), l => l.name == "Survey" && l.color == 5);
            AutoDXF.Point point = Assert.IsType<AutoDXF.Point>(Assert.Single(dxf.entities.geometrys));
            // The POINT's group 20 value 50.0 becomes x and its group 10 value 5.0 becomes y.
            Assert.Equal(new[] { 50.0, 5.0 }, new[] { point.x, point.y });
        }

        [Fact]
        public void ReadKeepsDottedNamesAndNoBlocksOfTheFileBefore()
        {
            // Reads the sample first so that its block, reaching east 90, would widen this file's
            // extent if it carried over.
            ReadSample();
            string path = Path.Combine(Path.GetTempPath(), "autodxf-dotted-names.dxf");
            File.WriteAllText(path, string.Join("\n", "0", "SECTION", "2", "TABLES", "0", "TABLE", "2", "LAYER", "70", "1", "0", "LAYER", "2", "Survey.2", "70", "0", "62", "5", "0", "ENDTAB", "0", "ENDSEC",
                "0", "SECTION", "2", "ENTITIES", "0", "SOLID", "8", "Survey.2", "10", "1.5", "20", "2.5", "11", "3.0", "21", "2.5", "12", "1.5", "22", "4.0", "13", "3.0", "23", "4.0",
                "0", "ENDSEC", "0", "EOF") + "\n");
            DXF dxf = new DXF();
            dxf.Read(path);
            Assert.Equal("Survey.2", Assert.Single(dxf.entities.geometrys).layer.name);
            // the sample's block line (east 90) is not of this file
            Assert.Equal(new[] { 1.5, 3.0, 2.5, 2.5 }, new[] { dxf.envelope.MinX, dxf.envelope.MaxX, dxf.envelope.MinY, dxf.envelope.MaxY });
        }

        [Fact]
        public void ReadAndSaveUseDotDecimalsUnderACommaCulture()
        {
            System.Globalization.CultureInfo before = System.Globalization.CultureInfo.CurrentCulture;
            // de-DE writes decimals with a comma, so parsing or writing with the current culture
            // would change "2.0" or write "2,0".
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                DXF dxf = ReadSample();
                Assert.Equal(2.0, dxf.envelope.MinX);
                string path = Path.Combine(Path.GetTempPath(), "autodxf-comma.dxf");
                dxf.Save(path);
                // Matches any line that is only a comma-decimal number, such as "-1,5".
                Assert.DoesNotContain(File.ReadAllLines(path), l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^-?\d+,\d+$"));
            }
            finally
            {
                // Restores the thread's culture even when an assertion fails, so later tests on
                // the thread are unaffected.
                System.Threading.Thread.CurrentThread.CurrentCulture = before;
            }
        }

        [Fact]
        public void SaveWritesWhatReadReadsBack()
        {
            DXF dxf = ReadSample();
            string path = Path.Combine(Path.GetTempPath(), "autodxf-roundtrip.dxf");
            dxf.Save(path);
            DXF again = new DXF();
            again.Read(path);
            Assert.Equal(dxf.entities.geometrys.Select(g => g.GetType().Name), again.entities.geometrys.Select(g => g.GetType().Name));
            for (int i = 0; i < dxf.entities.geometrys.Count; i++)
            {
                // Entities are compared by index, so the saved file must keep both their order and
                // their extents.
                Envelope a = dxf.entities.geometrys[i].envelope, b = again.entities.geometrys[i].envelope;
                Assert.Equal(new[] { a.MinX, a.MaxX, a.MinY, a.MaxY }, new[] { b.MinX, b.MaxX, b.MinY, b.MaxY });
            }
            // the polylines keep their colours (5 and 4 in the sample)
            Assert.Equal(new[] { 5, 4 }, again.entities.geometrys.Where(g => g is AutoDXF.Polyline || g is LwPolyline).Select(g => g.color));
        }

        [Fact]
        public void EntitiesDrawWhereTheConvertorPutsThem()
        {
            DXF dxf = ReadSample();
            // Puts grid north 30, east 40 at pixel (100,100), with 2 pixels per unit, north up and
            // east right.
            Convertor convertor = new Convertor(200, 200, 30, 40) { k = 2.0 };
            using (Bitmap bmp = new Bitmap(200, 200))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    dxf.entities.Draw(g, Pens.Black, Brushes.Black, new Font(FontFamily.GenericSansSerif, 8), convertor);
                }
                // halfway along the polyline's first edge, north 2 from east 1 to 11
                System.Drawing.Point p = convertor.Grid2Screen(2.0, 6.0);
                // x = 100 + (6 − 40)·2 = 32 and y = 100 − (2 − 30)·2 = 156.
                Assert.Equal(new System.Drawing.Point(32, 156), p);
                Assert.NotEqual(Color.White.ToArgb(), bmp.GetPixel(p.X, p.Y).ToArgb());
                // The edge runs along north 2, so 3 pixels above it is blank.
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(p.X, p.Y - 3).ToArgb());
                // the line's middle, north 30 east 20, and the circle's east side, north 30 east 50 + 5
                System.Drawing.Point line = convertor.Grid2Screen(30.0, 20.0), circle = convertor.Grid2Screen(30.0, 55.0);
                Assert.Equal(new System.Drawing.Point(60, 100), line);
                Assert.Equal(new System.Drawing.Point(130, 100), circle);
                Assert.NotEqual(Color.White.ToArgb(), bmp.GetPixel(line.X, line.Y).ToArgb());
                Assert.NotEqual(Color.White.ToArgb(), bmp.GetPixel(circle.X, circle.Y).ToArgb());
                // The circle's radius of 5 spans 10 pixels, so this pixel is the centre, which
                // stays white because the circle is not filled.
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(circle.X - 10, circle.Y).ToArgb());
            }
        }

        [Fact]
        public void ExampleDrawsAndSavesADrawing()
        {
            string png = Path.Combine(Path.GetTempPath(), "autodxf-example.png");
            string dxf = Path.Combine(Path.GetTempPath(), "autodxf-example.dxf");
            // Deletes old outputs so the checks below only pass on files this run wrote.
            File.Delete(png);
            File.Delete(dxf);
            Assert.Equal(0, AutoDXFExample.Program.Main(new[] { Sample, png, dxf }));
            using (Bitmap bmp = new Bitmap(png))
                Assert.Equal(800, bmp.Width);
            DXF again = new DXF();
            again.Read(dxf);
            // The sample's seven entities survive the example's save.
            Assert.Equal(7, again.entities.geometrys.Count);
        }
    }
}
