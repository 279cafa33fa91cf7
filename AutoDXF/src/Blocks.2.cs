/*
 * Reads, holds, draws and writes the blocks section of a DXF drawing as group-code/value line
 * pairs. Read scans lines up to ENDSEC, passes each BLOCK to Bloc.Read together with the last
 * base-point values, and wraps the collected blocks in a new Blocks. All instances share one
 * static list of blocks. So the constructor that takes a list replaces what GetByName, Draw, Save
 * and geometrycount see for every instance.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using Graphic;

namespace AutoDXF
{
public class Blocks
{
    public Blocks(List<Bloc> blocs)
    {
        // Assigns the shared static list, not an instance field; the parameterless constructor
        // leaves the current list in place.
        Blocks.blocs = blocs;
    }
    public Blocks()
    {
    }
    public int geometrycount
    {

        get
        {
            // Sums the geometry counts of all blocks; with no blocks the result is 0.
            int count = 0;
            foreach (Bloc bloc in blocs)
            {
                count += bloc.geometrys.Count;
            }
            return count;
        }
    }

    public static List<Bloc> blocs = new List<Bloc>();

    public void Add(Bloc bloc)
    {
        // Null blocks are dropped; the block goes into the shared static list.
        if (bloc != null)
            blocs.Add(bloc);
    }
    public static Bloc GetByName(string name)
    {
        foreach (Bloc bloc in blocs)
        {
            // Exact, case-sensitive match on getNom; the first block with that name wins, and null
            // comes back when none matches.
            if (bloc.getNom() == name)
                return bloc;
        }
        return null;
    }


    public static Blocks Read(StreamReader sr)
    {
        double x0 = 0.0;
        double y0 = 0.0;
        string line;
        List<Bloc> blocs = new List<Bloc>();
        // Each line is trimmed and compared exactly to ENDSEC, so the stream must contain that
        // line: at end of stream ReadLine returns null and Trim throws.
        while ((line = sr.ReadLine().Trim()) != "ENDSEC")
        {
            switch (line.ToUpper())
            {
                // Code 10's value is stored in y0 and code 20's in x0, and the next BLOCK receives
                // them as x0, y0 in that order.
                case "10":
                    line = sr.ReadLine().Trim();
                    y0 = Double.Parse(line, CultureInfo.InvariantCulture);
                    break;
                case "20":
                    line = sr.ReadLine().Trim();
                    x0 = Double.Parse(line, CultureInfo.InvariantCulture);
                    break;
                case "BLOCK":


                    Bloc bloc = Bloc.Read(sr, "ENDBLK", x0, y0);

                    if (bloc != null)
                        blocs.Add(bloc);

                    // The next block starts again from 0,0 unless new 10/20 codes come before it.
                    x0 = 0.0;
                    y0 = 0.0;

                    break;
            }


        }

        return new Blocks(blocs);

    }

    public void Draw(Graphics g, Pen pen, Brush brush, Font font, Convertor convertor)
    {
        foreach (Bloc bloc in blocs)
        {
            foreach (Geometry geometry in bloc.geometrys)
            {
                // Geometries on hidden layers are skipped; all the others are drawn with the same
                // pen, brush, font and convertor.
                if (geometry.IsLayerVisible)
                {
                    geometry.Draw(g, pen, brush, font, convertor);
                }
            }
        }
    }


    public void Save(StreamWriter sw)
    {

        // Section header as code/value pairs: 0 SECTION, then 2 BLOCKS; each block then writes
        // itself, and 0 ENDSEC closes the section.
        sw.WriteLine("0");
        sw.WriteLine("SECTION");

        sw.WriteLine("2");
        sw.WriteLine("BLOCKS");

        for (int i = 0; i < blocs.Count; i++)
        {
            blocs[i].Save(sw);

        }

        sw.WriteLine("0");
        sw.WriteLine("ENDSEC");



    }




}

}
