/*
 * Holds a DXF LINE entity with two 3D end points, a color number and a layer. Read parses
 * code/value pairs up to the next "0" code and looks the layer up in the shared Tables. It builds
 * the Line with each point's x and y exchanged, and Save exchanges them back when it writes codes
 * 10/20 and 11/21. Draw projects only x and y through the Convertor, and Save writes no z codes.
 */
using System;
using System.IO;
using System.Drawing;
using System.Globalization;

using System.Windows.Forms;

using Graphic;

namespace AutoDXF
{
/// <summary>
/// Line
/// </summary>
public class Line: AutoDXF.Geometry
{
    /// <summary>
    /// Holds the code-20 value of the first point, while y1 holds its code-10 value (see Read); x2
    /// and y2 follow the same pattern.
    /// </summary>
    private double x1;
    private double y1;
    private double z1;
    private double x2;
    private double y2;
    private double z2;
	
    public Line(double x1, double y1, double z1, double x2, double y2, double z2, int color, Layer layer)
    {        
        this.x1 = x1;
        this.y1 = y1;
        this.z1 = z1;
        this.x2 = x2;
        this.y2 = y2;
        this.z2 = z2;
        this.layer = layer;
        this.color = color;
    }

    public override  Envelope GetBoundingBox()
    {
        Envelope env = new Envelope(x1, x2, y1, y2);

        return env;
    }
    public static Line Read(StreamReader sr)
    {

        string line;
        int color = 0;
        // double.MaxValue marks an x or y not yet read; z values default to 0 and are not
        // required.
        double x1 = double.MaxValue;
        double y1 = double.MaxValue;
        double z1 = 0.0;
        double x2 = double.MaxValue;
        double y2 = double.MaxValue;
        double z2 = 0.0;
        Layer layer = null;

        // Each pass reads a group code line and then its value line, both trimmed; the loop ends
        // on a code of "0", which is consumed here.
        while ((line = sr.ReadLine().Trim()) != "0")
        {
            string code = line;
            line = sr.ReadLine().Trim();
			
            switch (code.ToUpper())
            {
                case "8":
                    // The layer name is resolved through the shared static tables, so Tables.Read
                    // must have run first; an unknown name leaves layer null.
                    layer = Tables.GetLayerbyName(line);
                    break;
			
                case "10":
                    x1 = double.Parse(line, CultureInfo.InvariantCulture);
                    break;

                case "20":
                    y1 = double.Parse(line, CultureInfo.InvariantCulture);
                    break;

                case "30":
                    z1 = double.Parse(line, CultureInfo.InvariantCulture);
                    break;

                case "11":
                    x2 = double.Parse(line, CultureInfo.InvariantCulture);
                    break;

                case "21":
                    y2 = double.Parse(line, CultureInfo.InvariantCulture);
                    break;
                case "31":
                    z2 = double.Parse(line, CultureInfo.InvariantCulture);
                    break;

                case "62":
                    // Parsed with the current culture, unlike the coordinates, which use the
                    // invariant culture.
                    color = int.Parse(line);

                    break;
			
            }
        }

        // A missing x or y on either end point makes the whole entity null, which Entities.Read
        // drops.
        if (x1 == double.MaxValue || y1 == double.MaxValue || x2 == double.MaxValue || y2 == double.MaxValue)
            return null;

        Point point1 = new Point(y1,x1,1.0,0,null);
        Point point2 = new Point(y2,x2,1.0,0,null);

        // Exchanges x and y. For 10=3 and 20=5, the new Line gets x1=5 and y1=3. Save then writes
        // 3 under code 10 and 5 under code 20 again.
        return new Line(y1, x1, z1, y2, x2, z2, color, layer);
    }

    public double GetDistance(double x, double y)
    {
        return ABC.Point2LineDistance(x1, y1, x2, y2, x, y);
    }

    public override void Draw(Graphics g, Pen pen, Brush brush, Font font, Convertor convertor)
    {
        int X1 = 0, Y1 = 0, X2 = 0, Y2 = 0;
        // Grid2Screen fills the integer screen coordinates through its ref parameters; the line is
        // drawn with the supplied pen, not its own color.
        convertor.Grid2Screen(x1, y1, ref X1, ref Y1);
        convertor.Grid2Screen(x2, y2, ref X2, ref Y2);
        g.DrawLine(pen, X1, Y1, X2, Y2);
    }

    public override void Save(StreamWriter sw)
    {
        // Writes the entity as code/value pairs: layer code 8 only when a layer was found, no z
        // codes, and color 62 always (0 if the file had none).
        sw.WriteLine("0");
        sw.WriteLine("LINE");

        if (layer != null)
        {
            sw.WriteLine("8");
            sw.WriteLine(layer.name);
        }
        // X
        sw.WriteLine("10");
        sw.WriteLine(y1.ToString(CultureInfo.InvariantCulture));


        // Y
        sw.WriteLine("20");
        sw.WriteLine(x1.ToString(CultureInfo.InvariantCulture));

        // X
        sw.WriteLine("11");
        sw.WriteLine(y2.ToString(CultureInfo.InvariantCulture));


        // Y
        sw.WriteLine("21");
        sw.WriteLine(x2.ToString(CultureInfo.InvariantCulture));

        sw.WriteLine("62");
        sw.WriteLine(color.ToString());



    }
}

}
