/*
 * Reads, draws and writes the entities section of a DXF file. Read walks lines until the end tag
 * or the end of the stream. On each known entity type name it calls that type's Read, which
 * consumes the entity's own code/value lines. The geometries that come back, with nulls dropped,
 * go into a new Entities. Draw and Save then walk that list in order, and Draw skips geometries on
 * hidden layers.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using Graphic;
using System.Drawing;
namespace AutoDXF
{
public class Entities
{
    /// <summary>
    /// Per-instance list, unlike the static list in Blocks; the list constructor replaces it with
    /// the caller's list.
    /// </summary>
    public List<Geometry> geometrys = new List<Geometry>();


    public Entities(List<Geometry> geometrys)
    {
        this.geometrys = geometrys;
    }
    public Entities()
    {
    }
    public void Add(Geometry geometry)
    {
        if (geometry != null)
            geometrys.Add(geometry);
    }

    public static Entities Read(StreamReader sr, string tagEnd)
    {

        string line;
        List<Geometry> geometrys = new List<Geometry>();
        // The end tag is compared untrimmed and case-sensitively. Type names are matched after
        // ToUpper but also untrimmed, so a name with surrounding spaces falls to default and is
        // ignored.
        while ((line = sr.ReadLine()) != null && line != tagEnd)
        {
               switch (line.ToUpper())
            {
                case "TEXT":
                    Geometry text = Text.Read(sr);
                    if (text != null)
                        geometrys.Add(text);
                    break;
                
                case "POLYLINE":
                    Geometry pline = AutoDXF.Polyline.Read(sr);
                    if (pline != null)
                        geometrys.Add(pline);
                    break;
                case "LWPOLYLINE":
                    Geometry lwpline = LwPolyline.Read(sr);
                    if (lwpline != null)
                        geometrys.Add(lwpline);
                    break;
                
                case "POINT":
                    Geometry point = AutoDXF.Point.Read(sr);
                    if (point != null)
                        geometrys.Add(point);
                    break;
                // Line.Read stops after consuming the "0" line that ends the entity, so the next
                // line read here is the following entity's type name.
                case "LINE":
                    Geometry line1 = AutoDXF.Line.Read(sr);
                    if (line1 != null)
                        geometrys.Add(line1);
                    break;
                case "CIRCLE":
                    Geometry circle = AutoDXF.Circle.Read(sr);
                    if (circle != null)
                        geometrys.Add(circle);
                    break;
                case "ARC":
                    Geometry arc = AutoDXF.Arc.Read(sr);
                    if (arc != null)
                        geometrys.Add(arc);
                    break;
                // INSERT has no reader, so its code/value lines pass through this loop one line at
                // a time.
                case "INSERT":
                    break;
                // SOLID and TRACE share Solid.Read, so both become Solid objects.
                case "SOLID":
                case "TRACE":
                    Geometry solid = AutoDXF.Solid.Read(sr);
                    if (solid != null)
                        geometrys.Add(solid);
                    break;

                default:

                    break;

            }


        }

        return new Entities(geometrys);

    }

    public void Draw(Graphics g, Pen pen, Brush brush, Font font, Convertor convertor)
    {
        foreach (Geometry geometry in geometrys)
        {
            // Hidden-layer geometries are skipped; the same drawing tools are passed to each
            // geometry.
            if (geometry.IsLayerVisible)
            {
                geometry.Draw(g, pen, brush, font, convertor);
            }
        }
    }

    public void Save(StreamWriter sw)
    {

        // Writes 0 SECTION and 2 ENTITIES, then each geometry in list order, then 0 ENDSEC.
        sw.WriteLine("0");
        sw.WriteLine("SECTION");

        sw.WriteLine("2");
        sw.WriteLine("ENTITIES");

        for (int i = 0; i < geometrys.Count; i++)
        {
            geometrys[i].Save(sw);

        }

        sw.WriteLine("0");
        sw.WriteLine("ENDSEC");
    }
}

}
