/*
 * Holds the DXF header values: version strings shared statically, and the limits and extents as
 * points. Read scans header lines up to ENDSEC and picks out the versions and the four point
 * variables, passing the reader to Point.Read for each point. Save writes a fixed header and a
 * fixed TABLES section that ignore the instance's points, while Save_ writes only the points that
 * are set.
 */
using System.IO;
using System.Globalization;
namespace AutoDXF
{
    public class Header
    {
        /// <summary>
        /// Static, so each Read overwrites the version for every Header; the value is stored as
        /// read, without trimming.
        /// </summary>
        public static string ACADMAINTVER="";
        public  static string ACADVER = "";
        public  Point ORTHO2DMIN = new Point();
        public  Point ORTHO2DMAX = new Point();
        public  Point LIMMIN = new Point();
        public  Point LIMMAX = new Point();
        public  Point EXTMIN = new Point();
        public  Point EXTMAX = new Point();

        public Header(Point limmin, Point limmax, Point extmin, Point extmax)
        {
            this.LIMMIN = limmin;
            this.LIMMAX = limmax;
            this.EXTMIN = extmin;
            this.EXTMAX = extmax;
            Point.init();
        }
        public Header()
        { 
            
        }
        /// <summary>
        /// Point variables that are not found stay null in the returned header.
        /// </summary>
        public static Header Read(StreamReader sr)
        {
            string text;
            Point limmin = null;
            Point limmax = null;
            Point extmin = null;
            Point extmax = null;
            int n1=0;
            int n2=0;
            // Reading stops at ENDSEC, which ends the header section; a value line of 0 does not.
            while ((text = sr.ReadLine().Trim()) != "ENDSEC")
            {
                switch (text.ToUpper())
                {
                    // Skips the group code line and keeps the line after it as the version.
                    case "$ACADVER":
                        sr.ReadLine();
                        ACADVER = sr.ReadLine();
                        break;
                    case "$ACADMAINTVER":
                        sr.ReadLine();
                        ACADMAINTVER = sr.ReadLine();
                        break;
                    // Point.Read takes over the lines that follow the variable name.
                    case "$LIMMIN":
                        limmin = Point.Read(sr);
                        n1++;
                        break;
                    case "$LIMMAX":
                        limmax = Point.Read(sr);
                        n1++;
                        break;
                    case "$EXTMIN":
                        extmin = Point.Read(sr);
                        n2++;
                        break;
                    case "$EXTMAX":
                        extmax = Point.Read(sr);
                        n2++;
                        break;
                }
            }
            return new Header(limmin, limmax, extmin, extmax);
        }
        public void Save(StreamWriter wr)
        {
            // Opens the section and writes AC1009 as the version, whatever ACADVER holds.
            wr.WriteLine("0\r\n" +
          "SECTION\r\n" +
          "2\r\n" +
          "HEADER\r\n" +
          "9\r\n" +
          "$ACADVER\r\n" +
          "1\r\n" +
          "AC1009"
                );

            wr.WriteLine("9");
            wr.WriteLine("$EXTMIN");
            wr.WriteLine("10");

            // The value 0d prints as 0 in any culture, so no culture argument is needed here.
            wr.WriteLine(0d);
            wr.WriteLine("20");
            wr.WriteLine(0d);
            wr.WriteLine("30");
            wr.WriteLine("0.0");
            wr.WriteLine("9");
            wr.WriteLine("$EXTMAX");
            wr.WriteLine("10");
            // Extents and limits are fixed numbers, not the EXTMIN, EXTMAX, LIMMIN or LIMMAX
            // fields.
            wr.WriteLine(6312.424494129642.ToString(CultureInfo.InvariantCulture));
            wr.WriteLine("20");
            wr.WriteLine(1620.102583137866.ToString(CultureInfo.InvariantCulture));
            wr.WriteLine("30");
            wr.WriteLine("22.333");
            wr.WriteLine("9");
            wr.WriteLine("$LIMMIN");
            wr.WriteLine("10");

            wr.WriteLine(0d);
            wr.WriteLine("20");
            wr.WriteLine(0d);
            wr.WriteLine("9");
            wr.WriteLine("$LIMMAX");
            wr.WriteLine("10");
            wr.WriteLine(6312.424494129642.ToString(CultureInfo.InvariantCulture));
            wr.WriteLine("20");
            // Write is used rather than WriteLine because the following literal begins with its
            // own line break.
            wr.Write(1620.102583137866.ToString(CultureInfo.InvariantCulture));
            // The literal writes text size, style, current layer, line type and colour variables
            // and closes the header. It then writes a TABLES section holding a STYLE table of two
            // entries and closes that section.
            wr.Write("\r\n9\r\n$TEXTSIZE\r\n40\r\n0.2\r\n9\r\n$TEXTSTYLE\r\n7\r\nSTANDARD\r\n9\r\n$CLAYER\r\n8\r\n0\r\n9\r\n$CELTYPE\r\n6\r\nCONTINUOUS\r\n9\r\n$CECOLOR\r\n62\r\n256\r\n0\r\nENDSEC\r\n0\r\nSECTION\r\n2\r\nTABLES\r\n0\r\nTABLE\r\n2\r\nSTYLE\r\n70\r\n2\r\n0\r\nSTYLE\r\n2\r\nSTANDAND\r\n70\r\n0\r\n40\r\n0.000000\r\n41\r\n1.000000\r\n50\r\n0.000000\r\n71\r\n0\r\n42\r\n0.200000\r\n3\r\ntxt\r\n4\r\n\r\n0\r\nSTYLE\r\n2\r\n宋体\r\n70\r\n0\r\n40\r\n0.000000\r\n41\r\n1.000000\r\n50\r\n0.000000\r\n71\r\n0\r\n42\r\n2.500000\r\n3\r\nSimSun.ttf\r\n4\r\n\r\n0\r\nENDTAB\r\n0\r\nENDSEC\r\n");
        }
        /// <summary>
        /// Writes only the header section with the four points; DXF.Save calls Save, not this
        /// method.
        /// </summary>
        public void Save_(StreamWriter sw)
        {
            sw.WriteLine("0");
            sw.WriteLine("SECTION");
            sw.WriteLine("2");
            sw.WriteLine("HEADER");
            // A point is written only when it is set, which after Read means its variable was
            // found.
            if (LIMMIN != null)
            {
                sw.WriteLine("9");
                sw.WriteLine("$LIMMIN");
                sw.WriteLine("10");
                // Group 10 gets y and group 20 gets x, and a current-culture comma becomes a dot:
                // 1,5 is written as 1.5.
                sw.WriteLine(LIMMIN.y.ToString().Replace(',', '.'));
                sw.WriteLine("20");
                sw.WriteLine(LIMMIN.x.ToString().Replace(',', '.'));
            }
            if (LIMMAX != null)
            {
                sw.WriteLine("9");
                sw.WriteLine("$LIMMAX");
                sw.WriteLine("10");
                sw.WriteLine(LIMMAX.y.ToString().Replace(',', '.'));
                sw.WriteLine("20");
                sw.WriteLine(LIMMAX.x.ToString().Replace(',', '.'));
            }
            if (EXTMIN != null)
            {
                sw.WriteLine("9");
                sw.WriteLine("$EXTMIN");
                sw.WriteLine("10");
                sw.WriteLine(EXTMIN.y.ToString().Replace(',', '.'));
                sw.WriteLine("20");
                sw.WriteLine(EXTMIN.x.ToString().Replace(',', '.'));
            }
            if (EXTMAX != null)
            {
                sw.WriteLine("9");
                sw.WriteLine("$EXTMAX");
                sw.WriteLine("10");
                sw.WriteLine(EXTMAX.y.ToString().Replace(',', '.'));
                sw.WriteLine("20");
                sw.WriteLine(EXTMAX.x.ToString().Replace(',', '.'));
            }
            sw.WriteLine("0");
            sw.WriteLine("ENDSEC");
        }


        public void Draw(System.Drawing.Graphics g, System.Drawing.Pen pen, System.Drawing.Brush brush, System.Drawing.Font font, Graphic.Convertor convertor)
        {
        }
    }
}
