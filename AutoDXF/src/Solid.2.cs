/*
 * Holds a DXF SOLID, also used for TRACE: a four-corner 3D shape with a color and a layer. Read
 * parses code/value pairs up to a "0" code and rewrites dots as commas before parsing numbers. It
 * returns null unless all four corners have both x and y. Save writes the corners back as two-code
 * pairs under codes 10 to 13 and 20 to 23, along with the layer and color.
 */
using System;
using System.IO;
using System.Drawing;
using System.Globalization;

using Graphic;

namespace AutoDXF
{
/// <summary>
/// Solid
/// </summary>
public class Solid: AutoDXF.Geometry
{
    /// <summary>
    /// Corner n (1 to 4) is held in xn, yn and zn, read from codes 1(n−1), 2(n−1) and 3(n−1).
    /// </summary>
    private double x1;
    private double x2;
    private double x3;
    private double x4;
    private double y1;
    private double y2;
    private double y3;
    private double y4;
    private double z1;
    private double z2;
    private double z3;
    private double z4;
	
    public Solid(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, double x4, double y4, double z4, int color, Layer layer)
    {
        this.layer = layer;
        this.x1 = x1;
        this.y1 = y1;
        this.z1 = z1;
        this.x2 = x2;
        this.y2 = y2;
        this.z2 = z2;
        this.x3 = x3;
        this.y3 = y3;
        this.z3 = z3;
        this.x4 = x4;
        this.y4 = y4;
        this.z4 = z4;
        this.color = color;
    }

    public override  Envelope GetBoundingBox()
    {
        Envelope env = new Envelope(x1, x2, y1, y2);
        return env;
    }
    public new static Solid Read(StreamReader sr)
    {

        string line;
        // Color defaults to 0 and z values to 0 when their codes are absent; double.MaxValue marks
        // an x or y not yet read.
        int color = 0;
        double x1 = double.MaxValue;
        double y1 = double.MaxValue;
        double z1 = 0.0;
        double x2 = double.MaxValue;
        double y2 = double.MaxValue;
        double z2 = 0.0;
        double x3 = double.MaxValue;
        double y3 = double.MaxValue;
        double z3 = 0.0;
        double x4 = double.MaxValue;
        double y4 = double.MaxValue;
        double z4 = 0.0;
        Layer layer = null;

        // Dots become commas before parsing, and values are parsed with a comma decimal
        // separator.
        while ((line = sr.ReadLine().Trim().Replace('.',',')) != "0")
        {
            // Group codes contain no dots, so the rewrite leaves them unchanged and "0" still ends
            // the loop.
            string code = line;
            // The number is read from the value with comma decimals; the layer name as written.
            string value = sr.ReadLine().Trim();
            // For example, the value 12.5 is passed on as 12,5, while the layer name keeps its
            // dots because code 8 uses value.
            line = value.Replace('.',',');
			
            switch (code.ToUpper())
            {
                case "8":
                    layer = Tables.GetLayerbyName(value);
                    break;
			
                case "10":
                    x1 = double.Parse(line, NumberStyles.Float, commaFormat);
                    break;

                case "20":
                    y1 = double.Parse(line, NumberStyles.Float, commaFormat);
                    break;

                case "30":
                    z1 = double.Parse(line, NumberStyles.Float, commaFormat);
                    break;

                case "11":
                    x2 = double.Parse(line, NumberStyles.Float, commaFormat);
                    break;

                case "21":
                    y2 = double.Parse(line, NumberStyles.Float, commaFormat);
                    break;
                case "31":
                    z2 = double.Parse(line, NumberStyles.Float, commaFormat);
                    break;
                case "12":
                    x3 = double.Parse(line, NumberStyles.Float, commaFormat);
                    break;

                case "22":
                    y3 = double.Parse(line, NumberStyles.Float, commaFormat);
                    break;
                case "32":
                    z3 = double.Parse(line, NumberStyles.Float, commaFormat);
                    break;
                case "13":
                    x4 = double.Parse(line, NumberStyles.Float, commaFormat);
                    break;

                case "23":
                    y4 = double.Parse(line, NumberStyles.Float, commaFormat);
                    break;
                case "33":
                    z4 = double.Parse(line, NumberStyles.Float, commaFormat);
                    break;
			
                case "62":
                    // Parsed from the rewritten line; a color number contains no dot, so the
                    // rewrite does not change it.
                    color = int.Parse(line);

                    break;
			
            }
        }

        // All eight x and y coordinates are required; a missing one returns null, and
        // Entities.Read drops the entity.
        if (x1 == double.MaxValue || y1 == double.MaxValue || x2 == double.MaxValue || y2 == double.MaxValue || x3 == double.MaxValue || y3 == double.MaxValue|| x4 == double.MaxValue || y4 == double.MaxValue)
            return null;

        Point point1 = new Point(x1, y1, 1.0, 0, null);
        Point point2 = new Point(x2, y2, 1.0, 0, null);
        Point point3 = new Point(x3, y3, 1.0, 0, null);
        Point point4 = new Point(x4, y4, 1.0, 0, null);

        // Corners are stored in the order they were read.
        return new Solid(x1, y1, z1, x2, y2, z2, x3, y3, z3, x4, y4, z4, color, layer);

    }

    public override void Draw(Graphics g, Pen pen, Brush brush, Font font, Convertor convertor)
    {
    }


    public override void Save(StreamWriter sw)
    {
        // The layer is written only when one was found, no z codes are written, and color 62 is
        // always written.
        sw.WriteLine("0");
        sw.WriteLine("SOLID");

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

        // X
        sw.WriteLine("12");
        sw.WriteLine(y3.ToString(CultureInfo.InvariantCulture));

        // Y
        sw.WriteLine("22");
        sw.WriteLine(x3.ToString(CultureInfo.InvariantCulture));
        // X
        sw.WriteLine("13");
        sw.WriteLine(y4.ToString(CultureInfo.InvariantCulture));

        // Y
        sw.WriteLine("23");
        sw.WriteLine(x4.ToString(CultureInfo.InvariantCulture));

        sw.WriteLine("62");
        sw.WriteLine(color.ToString());



    }
}

}
