/*
 * Base type for DXF entities that can be drawn, saved and bounded. Each subclass overrides Draw,
 * Save and GetBoundingBox, and the base keeps the layer, colour number, cached envelope and
 * selection flag they share. InitBoundingBox copies the result of GetBoundingBox into envelope, so
 * the cache is only as fresh as the last call to it. It stays null for a subclass that does not
 * override GetBoundingBox. Color turns a stored colour number into a System.Drawing colour through
 * the static ACADcol table, with int.MaxValue and 0 both giving black.
 */
using System.Drawing;
using System.Globalization;
using Graphic;

namespace AutoDXF
{
    public class Geometry
    {
        /// <summary>
        /// Reads the numbers that Insert and Solid turn to comma decimals before parsing.
        /// </summary>
        protected static readonly NumberFormatInfo commaFormat = new NumberFormatInfo { NumberDecimalSeparator = "," };
        /// <summary>
        /// Layer the entity was read on. It can be null, because LwPolyline.Read and Point.Read
        /// start with no layer and keep none when no code 8 appears.
        /// </summary>
        public Layer layer;
        /// <summary>
        /// Colour number passed to Color when drawing. LwPolyline.Read leaves it at int.MaxValue
        /// when no code 62 was found, and Point.Read defaults it to 0.
        /// </summary>
        public int color;
        /// <summary>
        /// Cache filled by InitBoundingBox. It is null until then, and null again whenever
        /// GetBoundingBox has nothing to bound.
        /// </summary>
        public Envelope envelope;

        public bool IsLayerVisible
        {
            // Both branches of the conditional give true, so every entity reports itself visible,
            // including one with a null layer or a negative layer colour; Layer.IsLayerVisible is
            // where a negative colour yields false.
            get { return layer == null || layer.color < 0 ? true : true; }
        }

		/// <summary>
		/// Subclasses draw with their own pens; LwPolyline ignores pen, brush and font and builds a
		/// pen from its colour number.
		/// </summary>
		public virtual void Draw( Graphics g , Pen pen , Brush brush , Font font  , Convertor convertor ) { }
		/// <summary>
		/// Does nothing here, so an entity without an override writes nothing.
		/// </summary>
		public virtual void Save( System.IO.StreamWriter sw ) { }
        /// <summary>
        /// The base answer is null, so code reading envelope must handle null.
        /// </summary>
        public virtual Envelope GetBoundingBox() { return null; }

        public void InitBoundingBox()
        {
            envelope = GetBoundingBox();
        }
        /// <summary>
        /// Set from outside the entity; LwPolyline.Draw reads it to paint the outline a second time
        /// in red.
        /// </summary>
        public bool IsSelected = false;

        public Color Color(int coul)
        {
            // int.MaxValue and 0 both map to black without touching the table, which also keeps
            // int.MaxValue from being used as a row index.
            if (coul == int.MaxValue || coul == 0)
            {
                return System.Drawing.Color.Black;
            }
            else
            {
                // Any other value is used directly as the row index, and the row's three entries
                // are passed as red, green and blue to FromArgb; for example, coul = 5 reads
                // ACADcol[5,0], ACADcol[5,1] and ACADcol[5,2]. A negative value, or one beyond the
                // table's last row, throws IndexOutOfRangeException.
                Color c = System.Drawing.Color.FromArgb( ACADcol[coul,0], ACADcol[coul,1], ACADcol[coul,2] );
                return c;
            }
         }

        /// <summary>
        /// Static table shared by all entities, with one row of three components per colour number.
        /// Color relies on each row's position matching its colour number, so rows must not be
        /// inserted, removed or reordered.
        /// </summary>
        public static int[,] ACADcol = new int[,]{
                            {0 , 0 , 0 },     {255 , 0 , 0} ,    {255 , 255 , 0} ,  {0 , 255 , 0} ,
                            {0 , 255 , 255},  {0 , 0 , 255} ,    {255 , 0 , 255} ,  {0 , 0 , 0},  {0 , 0 , 0},  {0 , 0 , 0},
                            {255 , 0 , 0},    {255 , 127 , 127}, {165 , 0 , 0} ,    {165 , 82 , 82} ,  {127 , 0 , 0},
                            {127 , 63 , 63},  {76 , 0 , 0},      {76 , 38 , 38}  ,  {38 , 0 , 0},      {38 , 19 , 19},
                            {255 , 63 , 0},   {255 , 159 , 127}, {165 , 41 , 0}  ,  {165 , 103 , 82},  {127 , 31 , 0},
                            {127 , 79 , 63},  {76 , 19 , 0},     {76 , 47 , 38}  ,  {38 , 9 , 0}  ,     {38 , 23 , 19},
                            {255 , 127 , 0},  {255 , 191 , 127}, {165 , 82 , 0}  ,  {165 , 124 , 82},  {127 , 63 , 0},
                            {127 , 95 , 63},  {76 , 38 , 0},     {76 , 57 , 38}  ,  {38 , 19 , 0}  ,    {38 , 28 , 19},
                            {255 , 191 , 0},  {255 , 223 , 127}, {165 , 124 , 0} ,  {165 , 145 , 82},  {127 , 95 , 0},
                            {127 , 111 , 63}, {76 , 57 , 0},     {76 , 66 , 38}  ,  {38 , 28 , 0}  ,    {38 , 33 , 19},
                            {255 , 255 , 0},  {255 , 255 , 127}, {165 , 165 , 0} ,  {165 , 165 , 82},  {127 , 127 , 0},
                            {127 , 127 , 63}, {76 , 76 , 0},     {76 , 76 , 38}  ,  {38 , 38 , 0} ,     {38 , 38 , 19},
                            {191 , 255 , 0},  {223 , 255 , 127}, {124 , 165 , 0},   {145 , 165 , 82},  {95 , 127 , 0},
                            {111 , 127 , 63}, {57 , 76 , 0},     {66 , 76 , 38}  ,  {28 , 38 , 0}  ,    {33 , 38 , 19},
                            {127 , 255 , 0},  {191 , 255 , 127}, {82 , 165 , 0}  ,  {124 , 165 , 82},  {63 , 127 , 0} ,
                            {95 , 127 , 63},  {38 , 76 , 0},     {57 , 76 , 38}  ,  {19 , 38 , 0} ,     {28 , 38 , 19},
                            {63 , 255 , 0} ,  {159 , 255 , 127}, {41 , 165 , 0}  ,  {103 , 165 , 82},  {31 , 127 , 0} ,
                            {79 , 127 , 63},  {19 , 76 , 0} ,    {47 , 76 , 38}  ,  {9 , 38 , 0}  ,     {23 , 38 , 19},
                            {0 , 255 , 0} ,   {127 , 255 , 127}, {0 , 165 , 0}  ,   {82 , 165 , 82},   {0 , 127 , 0} ,
                            {63 , 127 , 63},  {0 , 76 , 0},      {38 , 76 , 38}  ,  {0 , 38 , 0}     ,  {19 , 38 , 19},
                            {0 , 255 , 63},   {127 , 255 , 159}, {0 , 165 , 41}  ,  {82 , 165 , 103},  {0 , 127 , 31},
                            {63 , 127 , 79},  {0 , 76 , 19},     {38 , 76 , 47}  ,  {0 , 38 , 9}  ,     {19 , 38 , 23},
                            {0 , 255 , 127},  {127 , 255 , 191}, {0 , 165 , 82}  ,  {82 , 165 , 124},  {0 , 127 , 63},
                            {63 , 127 , 95},  {0 , 76 , 38} ,    {38 , 76 , 57}  ,  {0 , 38 , 19}  ,    {19 , 38 , 28},
                            {0 , 255 , 191},  {127 , 255 , 223}, {0 , 165 , 124},   {82 , 165 , 145},  {0 , 127 , 95},
                            {63 , 127 , 111}, {0 , 76 , 57}  ,   {38 , 76 , 66}  ,  {0 , 38 , 28} ,     {19 , 38 , 33},
                            {0 , 255 , 255 },  {127 , 255 , 255}, {0 , 165 , 165}, {82 , 165 , 165},    {0 , 127 , 127} ,
                            {63 , 127 , 127},  {0 , 76 , 76}  ,   {38 , 76 , 76}  ,   {0 , 38 , 38}     ,  {19 , 38 , 38},
                            {0 , 191 , 255},   {127 , 223 , 255}, {0 , 124 , 165}  ,  {82 , 145 , 165},   {0 , 95 , 127},
                            {63 , 111 , 127},  {0 , 57 , 76},      {38 , 66 , 76}  ,  {0 , 28 , 38} ,     {19 , 33 , 38},
                            {0 , 127 , 255},  {127 , 191 , 255} ,  {0 , 82 , 165}  ,  {82 , 124 , 165},   {0 , 63 , 127},
                            {63 , 95 , 127},  {0 , 38 , 76}  ,    {38 , 57 , 76}  ,  {0 , 19 , 38} ,     {19 , 28 , 38},
                            {0 , 63 , 255} ,  {127 , 159 , 255},  {0 , 41 , 165}  ,  {82 , 103 , 165},   {0 , 31 , 127},
                            {63 , 79 , 127},  {0 , 19 , 76},     {38 , 47 , 76}  ,  {0 , 9 , 38}  ,      {19 , 23 , 38},
                            {0 , 0 , 255} ,   {127 , 127 , 255}, {0 , 0 , 165}  ,   {82 , 82 , 165},    {0 , 0 , 127} ,
                            {63 , 63 , 127},  {0 , 0 , 76}  ,     {38 , 38 , 76}  ,  {0 , 0 , 38}     ,   {19 , 19 , 38},
                            {63 , 0 , 255},   {159 , 127 , 255}, {41 , 0 , 165}  ,  {103 , 82 , 165},  {31 , 0 , 127},
                            {79 , 63 , 127},  {19 , 0 , 76}  ,    {47 , 38 , 76}  ,  {9 , 0 , 38} ,      {23 , 19 , 38},
                            {127 , 0 , 255},  {191 , 127 , 255}, {82 , 0 , 165}  ,  {124 , 82 , 165},  {63 , 0 , 127},
                            {95 , 63 , 127},  {38 , 0 , 76} ,     {57 , 38 , 76}  ,  {19 , 0 , 38} ,     {28 , 19 , 38},
                            {191 , 0 , 255},  {223 , 127 , 255}, {124 , 0 , 165} ,  {145 , 82 , 165},  {95 , 0 , 127},
                            {111 , 63 , 127}, {57 , 0 , 76} ,     {66 , 38 , 76}  ,  {28 , 0 , 38} ,     {33 , 19 , 38},
                            {255 , 0 , 255},  {255 , 127 , 255}, {165 , 0 , 165} ,  {165 , 82 , 165},   {127 , 0 , 127},
                            {127 , 63 , 127}, {76 , 0 , 76}   ,   {76 , 38 , 76} ,    {38 , 0 , 38},      {38 , 19 , 38},
                            {255 , 0 , 191} ,  {255 , 127 , 223},{165 , 0 , 124}  ,  {165 , 82 , 145},   {127 , 0 , 95},
                            {127 , 63 , 111},  {76 , 0 , 57} ,    {76 , 38 , 66}  ,  {38 , 0 , 28},      {38 , 19 , 33},
                            {255 , 0 , 127},  {255 , 127 , 191}, {165 , 0 , 82}  ,  {165 , 82 , 124},   {127 , 0 , 63},
                            {127 , 63 , 95},  {76 , 0 , 38}  ,   {76 , 38 , 57}   , {38 , 0 , 19} ,      {38 , 19 , 28},
                            {255 , 0 , 63} ,  {255 , 127 , 159}, {165 , 0 , 41}  ,  {165 , 82 , 103},   {127 , 0 , 31},
                            {127 , 63 , 79},  {76 , 0 , 19}  ,   {76 , 38 , 47 }  ,  {38 , 0 , 9 },      {38 , 19 , 23},
                            {84 , 84 , 84}  , {118 ,118 ,118}  , {152 , 152 , 152}, {186 , 186 , 186},   {220 , 220 , 220} ,
                            {0 , 0 , 0}};
}
}
