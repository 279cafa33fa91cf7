using System;
using System.Collections.Generic;
using System.IO;

namespace AutoDXF
{
    public class Table
    {
        public double x1, y1;
        public double x2, y2;//les limites du tableau
        public double x0, y0;//le coin en bas a gauche

        private List<Layer> layers = new List<Layer>();


        /// <summary>
        /// The list is stored by reference, so later changes by the caller show up here.
        /// </summary>
        public Table(List<Layer> layers)
        {
            this.layers = layers;
        }



        /// <summary>
        /// Fonction pour recuperer les layers
        /// </summary>
        /// <returns></returns>
        public List<Layer> getLayers()
        {
            return layers;
        }


        /// <summary>
        /// Fonction pour ajouter des layers dans la liste
        /// </summary>
        /// <param name="layer"> Le layer recu</param>
        public void Add(Layer layer)
        {
            layers.Add(layer);
        }

        public Layer getLayerByName(string name)
        {
            foreach (Layer layer in layers)
            {
                if (name == layer.getNom()) return layer;
            }
            return null;
        }



        //_________________________________________________________________________________________________________Read_&_Write



        /// <summary>
        /// Lire le table
        /// </summary>
        /// <param name="sr"></param>
        /// <returns></returns>
        public static Table Read(StreamReader sr)
        {
            string tagEnd;
            List<Layer> layers = new List<Layer>();
            // One line after the table header is skipped before the layer entries start.
            sr.ReadLine();

            while (true)
            {
                // Layers are read while the line is "LAYER". The first other line is consumed, and
                // the line after it must be "ENDTAB" or Read throws.
                if (sr.ReadLine() == "LAYER")
                {
                    layers.Add(Layer.Read(sr));
                }
                else break;
            }
            if ((tagEnd = sr.ReadLine()) != "ENDTAB") throw new Exception("probleme dans Table.read!");

            return new Table(layers);
        }


        public void Save(StreamWriter sw)
        {
            sw.WriteLine("TABLE");
            // "LAYER" is written once, before all the layers, not once per layer.
            sw.WriteLine("LAYER");
            foreach (Layer layer in layers)
                layer.Save(sw);
            sw.WriteLine("ENDTAB");
        }
    }
}
