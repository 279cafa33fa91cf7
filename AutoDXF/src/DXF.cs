/*
 * Holds a whole DXF drawing as header, tables, blocks and entities, loads it from a file and
 * writes part of it back. Read dispatches each section name to its section reader, which consumes
 * lines up to the section end, then computes per-geometry and overall bounding boxes. The block
 * list those box steps walk is the static Blocks.blocs, not the blocks field. Save writes only the
 * header, whose output carries its own fixed tables, then the entities and EOF.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Graphic;

namespace AutoDXF
{
    public class DXF
    {
        public bool IsDrawBuffer = false;
        private System.Drawing.Bitmap bufferBmp;
        public double FlagOldK = 0;
        public double FlagOldDX = 0;
        public double FlagOldDY = 0;
        public double FlagOldR = 0;
        public string fPath;
        public int PickWindowLen = 5;

        public Header header = new Header();
        public Tables tables = new Tables();
        public Blocks blocks = new Blocks();
        public Entities entities = new Entities();
        /// <summary>
        /// 包围框
        /// </summary>
        public Envelope envelope;
        public bool IsEnableIndexing = true;
        public bool IsDrawBoundingbox = false;
        public DXF()
        {
        }

        /// <summary>
        /// Flattens the layers of every table into one list in table order; a layer appearing in
        /// two tables is added twice.
        /// </summary>
        public List<Layer> ListLayer()
        {
            List<Layer> groups = new List<Layer>();
            List<Table> tabs = tables.getTables();
            foreach (Table tab in tabs)
            {
                List<Layer> layers = tab.getLayers();
                foreach (Layer layer in layers)
                {
                    groups.Add(layer);
                }
            }
            return groups;
        }
        /// <summary>
        /// 初始化dxf地图对象属性
        /// </summary>
        public void Read(string fPath)
        {
            this.fPath = fPath;
            // The block list is static: a file without a BLOCKS section has none of the last file's.
            this.blocks = new Blocks(new List<Bloc>());
            StreamReader sr = null;
            // A missing path throws nothing: the header, tables and entities from the last read
            // stay in place.
            if (File.Exists(fPath))
            {
                 sr = new StreamReader(fPath, Encoding.Default);
                string text;
                // Lines are scanned until the end of the stream or a line reading exactly EOF;
                // section names must match after upper-casing but are not trimmed.
                while ((text= sr.ReadLine())!=null && text!="EOF")
                {
                    switch (text.ToUpper())
                    {
                        case "HEADER":
                            // A null result from a section reader closes the stream before the
                            // exception is thrown.
                            if ((this.header = Header.Read(sr)) == null)
                            {
                                sr.Close();
                                throw new Exception("Error read Header");
                            }
                            break;
                        case "TABLES":
                            if ((this.tables = Tables.Read(sr)) == null)
                            {
                                sr.Close();
                                throw new Exception("Error read Table");
                            }
                            break;
                        case "BLOCKS":
                            if ((this.blocks = Blocks.Read(sr)) == null)
                            {
                                sr.Close();
                                throw new Exception("Error read Blocks");
                            }
                            break;
                        case "ENTITIES":
                            // Entities reads up to ENDSEC, the end of the entities section.
                            if ((this.entities = Entities.Read(sr,"ENDSEC")) == null)
                            {
                                sr.Close();
                                throw new Exception("Error read Entities");
                            }
                            break;
                        default:
                            break;
                    }
                }
                sr.Close();
            }
            // Runs even when the file does not exist, so bounds come from empty blocks and the
            // previously loaded entities.
            InitBoundingBoxes();
            CreateSpatialIndex();
        }
        /// <summary>
        /// 创建空间索引
        /// </summary>
        public void CreateSpatialIndex()
        {

        }

        /// <summary>
        /// 初始化Geometry对象,
        /// </summary>
        public void InitBoundingBoxes()
        {
            // Every geometry's own box must be set before GetDXFBoundingBox reads geo.envelope,
            // which is why that call comes last.
            foreach (Geometry geo in this.entities.geometrys)
            {
                geo.InitBoundingBox();
            }
            // Blocks.blocs is static; Read empties it before each file.
            foreach (Bloc bloc in Blocks.blocs)
            {
                foreach (Geometry geo in bloc.geometrys)
                {
                    geo.InitBoundingBox();
                }
            }
            GetDXFBoundingBox();
        }
        /// <summary>
        /// 获取DXF对象的包围体
        /// </summary>
        public void GetDXFBoundingBox()
        {
            // Starts from a default envelope and grows it over entity and block geometries; with
            // no geometries, the default envelope is kept.
            Envelope env = new Envelope();
            foreach (Geometry geo in this.entities.geometrys)
            {
                env.ExpandToInclude(geo.envelope);
            }
            foreach (Bloc bloc in Blocks.blocs)
            {
                foreach (Geometry geo in bloc.geometrys)
                {
                    env.ExpandToInclude(geo.envelope);
                }
            }
            this.envelope = env;
        }
        public void Save(string fPath)
        {
            StreamWriter sw = null;
            try
            {
                // An existing file is overwritten; a new one is created and closed first, then
                // opened for writing.
                if (File.Exists(fPath))
                    sw = new StreamWriter(fPath, false, Encoding.Default);
                else
                {
                    FileStream fs = File.Create(fPath);
                    fs.Close();
                    sw = new StreamWriter(fPath, false, Encoding.Default);
                }
                // Header.Save also writes a fixed TABLES section, so the tables and blocks fields
                // are not written.
                this.header.Save(sw);
                this.entities.Save(sw);
                sw.WriteLine("0");
                sw.WriteLine("EOF");
                sw.Close();
            }
            catch (Exception ee)
            {
                // Errors from opening or writing are shown in a message box and not rethrown.
                MessageBox.Show(ee.Message);
            }
        }
        public void Draw(System.Drawing.Graphics e, System.Drawing.Pen pen, System.Drawing.Brush brush, System.Drawing.Font font, Convertor convertor)
        {
        }
    }
}
