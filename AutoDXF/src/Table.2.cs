/*
 * Holds one table from the DXF tables section, together with the layers read from it. Read
 * collects each LAYER record through Layer.Read until ENDTAB, and getLayerByName searches those
 * layers by name without regard to case. Save writes a fixed VPORT table whose only varying values
 * are x0 and y0.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;

namespace AutoDXF
{
public class Table
{
    /// <summary>
    /// None of these are set by Read; x0 and y0 stay 0 unless a caller sets them, and they are the
    /// only ones Save writes.
    /// </summary>
    public double x1;
    public double y1;
    public double x2;
    public double y2;

    public double x0;
    public double y0;
    List<Layer> layers = new List<Layer>();
    public Table(List<Layer> layers)
    {
        this.layers = layers;
    }
    public List<Layer> getLayers()
    {
        return layers;
    }
    public void Add(Layer layer)
    {
        if (layer != null)
            layers.Add(layer);
    }
    public Layer getLayerByName(string name)
    {
        foreach(Layer layer in layers)
        {
            // Case-insensitive through ToUpper on both sides; the first match wins, and null comes
            // back when none matches.
            if (layer.name.ToUpper() == name.ToUpper())
                return layer;
        }
        return null;

    }
    public static Table Read(StreamReader sr)
    {
        string line;
        List<Layer> layers = new List<Layer>();
        // ENDTAB must match exactly after trimming; any line other than LAYER is skipped.
        while ((line = sr.ReadLine().Trim()) != "ENDTAB")
        {
            if (line.ToUpper() == "LAYER")
            {
                Layer layer = Layer.Read(sr);
                if (layer != null)
                    layers.Add(layer);
            }
        }
        return new Table(layers);
    }

    public void Save(StreamWriter sw)
    {

       // Output is code/value pairs: the table header, handle (5), owner (330) and subclass
       // markers (100), then one *Active viewport record. The output depends only on x0 and y0.
       sw.WriteLine("0");
       sw.WriteLine("TABLE");
       sw.WriteLine("2");
       sw.WriteLine("VPORT");        
       sw.WriteLine("  5");
       sw.WriteLine("8");
       sw.WriteLine("330");
       sw.WriteLine("0");
       sw.WriteLine("100");
       sw.WriteLine("AcDbSymbolTable");
       sw.WriteLine("70");
       sw.WriteLine("    2");
       sw.WriteLine(" 0");
       sw.WriteLine("VPORT");
       sw.WriteLine("5");
       sw.WriteLine("58");
       sw.WriteLine("330");
       sw.WriteLine("8");
       sw.WriteLine("100");
       sw.WriteLine("AcDbSymbolTableRecord");
       sw.WriteLine("100");
       sw.WriteLine("AcDbViewportTableRecord");
       sw.WriteLine("2");
       sw.WriteLine("*Active");
       sw.WriteLine("70");
       sw.WriteLine("    0");
		// Codes 10/20 and 11/21 hold the fixed corners 0,0 and 1,1; codes 12/22 carry x0 and y0.
		sw.WriteLine("10");
       sw.WriteLine("0.0");
       sw.WriteLine("20");
       sw.WriteLine("0.0");
       sw.WriteLine("11");
       sw.WriteLine("1.0");
       sw.WriteLine("21");
       sw.WriteLine("1.0");
       sw.WriteLine("12");
       // ToString uses the invariant culture, so the decimal separator in the file is always a point.
       sw.WriteLine(x0.ToString(CultureInfo.InvariantCulture));
       sw.WriteLine("22");
       sw.WriteLine(y0.ToString(CultureInfo.InvariantCulture));
       sw.WriteLine("0");
       sw.WriteLine("ENDTAB");
    }

}

}
