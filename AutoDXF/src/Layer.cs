/*
 * Holds a named layer with its colour number, reads one from DXF code and value line pairs, and
 * writes it back out. A negative colour marks the layer as not visible.
 */
using System;
 
using System.IO;

namespace AutoDXF
{
    public class Layer
    {
        public string name;
        public int color;

        public Layer(string name, int color)
        {
            this.name = name;
            this.color = color;
        }

        public bool IsLayerVisible
        {
            get
            {
                if (color < 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public static Layer Read(StreamReader sr)
        {
            // Reads pairs of a code line and a value line until a code of 0 or 9, which is
            // consumed. Code 2 sets the name and code 62 the colour, and any other pair is
            // skipped. A missing 2 or 62 leaves the name empty or the colour 0, and reaching the
            // end of the stream makes Trim throw on a null line.
            string result = sr.ReadLine().Trim();
            string i = "";
            string name = "";
            int color = 0;

            while (result != "0" && result != "9")
            {
                i = result;
                result = sr.ReadLine().Trim();
                switch (i.ToUpper())
                {
                    case "2":
                        name = result;
                        break;
                    case "62":
                        color = int.Parse(result);
                        break;
                }
                result = sr.ReadLine().Trim();
            }

            return new Layer(name, color);
        }

        public override string ToString()
        {
            return "Layer :  name=" + name + ", color=" + color;
        }
        
        /// <summary>
        /// Writes LAYER, then writes the 2 and 62 pairs only when the name is non-empty, so a
        /// nameless layer is saved without its colour as well.
        /// </summary>
        public void Save(StreamWriter sw) // Sauvegarde d'un layer sous forme dxf
		{
			sw.WriteLine("LAYER");          
			if (name != "")
			{
				sw.WriteLine("2");          
				sw.WriteLine(name);
				sw.WriteLine("62");
				sw.WriteLine(color.ToString());
			}

		}
    }
}
