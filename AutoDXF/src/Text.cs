using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Graphic;

namespace AutoDXF
{
    public class Text : Geometry
    {
        /// <summary>
        /// These are static extents shared by all texts. MaxValue and MinValue mean "not set yet".
        /// </summary>
        public static double x_min = double.MaxValue, x_max = double.MinValue, y_min = double.MaxValue, y_max = double.MinValue;

        public double x, y, z, TextHeight;
        public string strLine;



        /// <summary>
        /// pour recuperer le color
        /// </summary>
        /// <returns></returns>
        public int getColor()
        {
            return color;
        }


        /// <summary>
        /// constructeur de la classe
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <param name="h"></param>
        /// <param name="color"></param>
        /// <param name="layer"></param>
        /// <param name="str"></param>
        public Text(double x, double y, double z, double h, int color, Layer layer, string str) : base(color, layer)
        {
            this.x = x;
			this.y = y;
			this.z = z;
			this.TextHeight = h;
			strLine = str;

			base.UpdateBoundingBox();
		}

		public override Envelope GetBoundingBox()
        {
            if (IsLayerVisible)
            {
                // A text with no string gives a null reference rather than a null Envelope, and
                // callers must check for both. A hidden layer gives a null Envelope instead.
                if (strLine != null)
                {
                    // The size is estimated from the height and the character count: height 2 and
                    // "abc" give x - 100 to x + 480 and y - 80 to y + 20.
                    double x_max_ = x + TextHeight * 80 * strLine.Length;
                    double x_min_ = x - TextHeight * 50;
                    double y_max_ = y + TextHeight * 10;
                    double y_min_ = y - TextHeight * 40;
                    return new Envelope(x_min_, x_max_, y_min_, y_max_);
                }
                return null;
            }
            return new Envelope();
        }


        /// <summary>
        /// methode init statique sert a recuperer les donnees 
        /// de bounding box des texts
        /// </summary>
        public static void init()
        {
            // Only Text entities of the loaded drawing are scanned. Texts whose box is null are
            // skipped.
            foreach (Geometry geo in Program.dxf.entities.geometrys)
            {
                if (geo is Text)
                {
                    Text texte = (Text)geo;
                    if (texte.GetBoundingBox() != null)
                    {
                        // The first text replaces the sentinels and later texts widen them. All
                        // four choices test x_max. The y extents are stored negated.
                        x_min = (x_max != double.MinValue) ? Math.Min(texte.GetBoundingBox().MinX, x_min) : texte.GetBoundingBox().MinX;
                        x_max = (x_max != double.MinValue) ? Math.Max(texte.GetBoundingBox().MaxX, x_max) : texte.GetBoundingBox().MaxX;
                        y_min = (x_max != double.MinValue) ? Math.Min(-texte.GetBoundingBox().MaxY, y_min) : -texte.GetBoundingBox().MaxY;
                        y_max = (x_max != double.MinValue) ? Math.Max(-texte.GetBoundingBox().MinY, y_max) : -texte.GetBoundingBox().MinY;
                    }
                }
            } 
        }


        /// <summary>
        /// Fonction qui recupere les coordonees minimums des textes
        /// </summary>
        /// <returns></returns>
        public static Point getLIMMIN()
        {
            return new Point(Text.x_min, Text.y_min);
        }


        /// <summary>
        /// Fonction qui recupere les coordonees MAXIMUMS des textes
        /// </summary>
        /// <returns></returns>
        public static Point getLIMMAX()
        {
            return new Point(Text.x_max, Text.y_max);
        }


        /// <summary>
        /// Fonction qui verifie si les textes ont deja etaient initialises, c'est a dire qu'ils ont au moins 1 text dans la liste
        /// </summary>
        /// <returns></returns>
        public bool isInit()
        {
            // This tests the shared static extents, not this text.
            return (x_min != double.MaxValue && x_max != double.MinValue && y_min != double.MaxValue && y_max != double.MinValue);
        }

        


        //_________________________________________________________________________________________________________Read_&_Write



        /// <summary>
        /// Fonction qui lit le bloc de text ecrit sur le fichier de sauvegarde
        /// </summary>
        /// <param name="sr"></param>
        /// <returns></returns>
        public static Text Read(StreamReader sr)
        {
            double x1, y1, z1, h;
            string layerName, strLine;
            int color;
            // Expected layout (the caller has read the type line): layer, one ignored, x, y, z, one
            // ignored, height, text, color. Each value is the second word of its line, except the
            // text, which is everything after the first space.
            layerName = sr.ReadLine().Split(' ')[1];
            sr.ReadLine();
            x1 = Double.Parse(sr.ReadLine().Split(' ')[1]);
            y1 = Double.Parse(sr.ReadLine().Split(' ')[1]);
            z1 = Double.Parse(sr.ReadLine().Split(' ')[1]);
            sr.ReadLine();
            h = Double.Parse(sr.ReadLine().Split(' ')[1]);
            string textLine = sr.ReadLine();
            strLine = textLine.Substring(textLine.IndexOf(' ') + 1);
            color = int.Parse(sr.ReadLine().Split(' ')[1]);
            return new Text(x1, y1, z1, h, color, Tables.GetLayerbyName(layerName), strLine);
        }


        /// <summary>
        /// fonction qui dessine le texte
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="brush"></param>
        /// <param name="font"></param>
        /// <param name="convertor"></param>
        public override void Draw(Graphics g, Pen pen, Brush brush, Font font, Convertor convertor)
        {
            if (IsLayerVisible)
            {
                // Text is always drawn in black at the raw x and y. The color, the brush passed in
                // and the convertor are not used.
                brush = new SolidBrush(Color.Black);
                g.DrawString(strLine, font, brush, (float)x, (float)y); 
            }
        }


        /// <summary>
        /// methode qui ecrit le text dans le fichier
        /// </summary>
        /// <param name="sw"></param>
        public override void Save(StreamWriter sw)
        {
            // Written order: type, layer, FIRST, x, y, z, SECOND, height, text, then color.
            sw.WriteLine("TEXT");
            sw.WriteLine("Layer " + (layer == null ? "" : layer.getNom()));
            sw.WriteLine("FIRST");
            sw.WriteLine("x " + x);
            sw.WriteLine("y " + y);
            sw.WriteLine("z " + z);
            sw.WriteLine("SECOND");
            sw.WriteLine("height " + TextHeight);
            sw.WriteLine("Str " + strLine);
            sw.WriteLine("Color " + color);
        }
    }
}
