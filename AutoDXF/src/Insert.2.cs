/*
 * Represents a DXF block insertion by block name, insertion point and layer. Read parses group
 * pairs until the next 0, and Save writes them back with the group 10 value in field y and the
 * group 20 value in field x.
 */
using System;
using System.Globalization;
using Graphic;

namespace AutoDXF
{
    public class Insert : Geometry
    {
        double x;
        double y;
        string name;
        public Insert(double x, double y, string name, Layer layer)
        {
            this.x = x;
            this.y = y;
            this.name = name;
            this.layer = layer;
        }
        public override Envelope GetBoundingBox()
        {
            // The box is the single insertion point; the block's own extent is not included.
            Envelope envelope = new Envelope(this.x,this.x, this.y, this.y);
            return envelope;
        }

        public static new Insert Read(System.IO.StreamReader sr)
        {

            string text;
            string name="";
            // MaxValue marks a coordinate not yet read.
            double x = double.MaxValue;
            double y = double.MaxValue;
            Layer ly=null;
            // Dots become commas before parsing, and numbers are parsed with a comma decimal
            // separator.
            while ((text = sr.ReadLine().Trim().Replace('.',',')) != "0")
            {
                string lastText = text;
                // The numbers are read from the value with comma decimals; the names as written.
                string value = sr.ReadLine().Trim();
                text = value.Replace('.', ',');
                switch (lastText.ToUpper())
                {
                    case "8":
                        ly = Tables.GetLayerbyName(value);
                        break;
                    case "10":
                        // A value such as 12.5 becomes 12,5 before commaFormat parses it.
                        y = double.Parse(text, NumberStyles.Float, commaFormat);
                        break;
                    case "20":
                        x = double.Parse(text, NumberStyles.Float, commaFormat);
                        break;
                    case "2":
                        name = value;
                        break;
                    default:
                        break;
                }
            }
            // Without both coordinates and a block name, null is returned and the caller skips the
            // entity.
            if (x == double.MaxValue || y == double.MaxValue || name=="")
                return null;
            return new Insert(x, y,name,ly);
		}

        public override void Save(System.IO.StreamWriter sw)
        {
            sw.WriteLine("0");
            sw.WriteLine("INSERT");
            if (layer != null)
            {
                sw.WriteLine("8");
                sw.WriteLine(this.layer.name);
            }
            sw.WriteLine("2");
            sw.WriteLine(this.name);
            sw.WriteLine("10");
            // The values are written y under 10 and x under 20, matching the read.
            sw.WriteLine(this.y.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine("20");
            sw.WriteLine(this.x.ToString(CultureInfo.InvariantCulture));
        }
	}

}
