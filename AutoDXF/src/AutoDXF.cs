/*
 * Models drawing entities through a Geometry base class that holds a selection flag, a Layer, an
 * integer color and an Envelope. Point and LwPolyline derive from it and override Save and
 * GetBoundingBox, and LwPolyline also overrides Draw. Rendering goes through Draw with a Graphics,
 * pen, brush, font and Convertor, writing goes through Save on a StreamWriter, and loading goes
 * through the static Read methods on a StreamReader. Shared state lives in static fields: the
 * ACADcol table on Geometry and the coordinate extremes on Point, each filled by its type's static
 * constructor before first use. Apart from Color, which reads Lookups.fieldimpl1, the method
 * bodies either do nothing or return a fixed null, 0 or true.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using System.Drawing;
using System.IO;
using Graphic;
using System.Windows.Forms;

namespace AutoDXF
{
	/// <summary>
	/// Description of Geometry.
	/// </summary>
	public class Geometry
	{
		#region Champs
		/// <summary>
		/// Plain public field with no accessor logic; it is false for each new instance.
		/// </summary>
		public bool IsSelected;
		public Layer layer;
		/// <summary>
		/// Integer color value, 0 after construction; the Color(int) method does not read it.
		/// </summary>
		public int color;
		/// <summary>
		/// Starts null; GetBoundingBox computes its own result and does not read or write this
		/// field.
		/// </summary>
		public Envelope envelope;
		/// <summary>
		/// Shared by every Geometry and subclass instance; filled once by the static constructor
		/// before any Geometry member is first used.
		/// </summary>
		public static int[,] ACADcol;
		#endregion

		#region Accesseurs
/// <summary>
/// Returns true for every instance, whatever layer holds.
/// </summary>
public bool IsLayerVisible
		{
			
			[MethodImpl(MethodImplOptions.NoInlining)]
get{
				return true;
			}
		}
		#endregion

		#region Methodes
		/// <summary>
		/// Only LwPolyline overrides this; the base draws nothing, so calling Draw on a Point
		/// paints nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public virtual void Draw(Graphics g, Pen pen, Brush brush, Font font, Convertor convertor)
		{
		}

		/// <summary>
		/// Point and LwPolyline override this; the base writes nothing to the stream.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public virtual void Save(StreamWriter sw)
		{
		}

		/// <summary>
		/// The base and both overrides return null, so callers must handle a null Envelope.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public virtual Envelope GetBoundingBox()
		{
			return null;
		}

		/// <summary>
		/// Non-virtual with an empty body, so it changes neither envelope nor any other field.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public void InitBoundingBox()
		{
		}

		/// <summary>
		/// Ignores coul and returns whatever Lookups.fieldimpl1 holds, so every argument, including
		/// negative or out-of-range ones, yields the same Color.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public System.Drawing.Color Color(int coul)
		{
			return Lookups.fieldimpl1;
		}
		#endregion

		#region Constructeurs
		/// <summary>
		/// Leaves all instance fields at their defaults: IsSelected false, layer and envelope null,
		/// color 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public Geometry()
		{
		}
		#endregion

		#region Static
		/// <summary>
		/// Runs once before the first access to Geometry, so ACADcol is populated before any member
		/// reads it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
static Geometry()
		{
			// 256 rows of three integers, addressed as ACADcol[row, column] with row 0 to 255 and
			// column 0 to 2; for example ACADcol[1, 0] is 255.
			int[,] array = new int[,]
			{
				{ 0, 0, 0 },
				{ 255, 0, 0 },
				{ 255, 255, 0 },
				{ 0, 255, 0 },
				{ 0, 255, 255 },
				{ 0, 0, 255 },
				{ 255, 0, 255 },
				{ 0, 0, 0 },
				{ 0, 0, 0 },
				{ 0, 0, 0 },
				{ 255, 0, 0 },
				{ 255, 127, 127 },
				{ 165, 0, 0 },
				{ 165, 82, 82 },
				{ 127, 0, 0 },
				{ 127, 63, 63 },
				{ 76, 0, 0 },
				{ 76, 38, 38 },
				{ 38, 0, 0 },
				{ 38, 19, 19 },
				{ 255, 63, 0 },
				{ 255, 159, 127 },
				{ 165, 41, 0 },
				{ 165, 103, 82 },
				{ 127, 31, 0 },
				{ 127, 79, 63 },
				{ 76, 19, 0 },
				{ 76, 47, 38 },
				{ 38, 9, 0 },
				{ 38, 23, 19 },
				{ 255, 127, 0 },
				{ 255, 191, 127 },
				{ 165, 82, 0 },
				{ 165, 124, 82 },
				{ 127, 63, 0 },
				{ 127, 95, 63 },
				{ 76, 38, 0 },
				{ 76, 57, 38 },
				{ 38, 19, 0 },
				{ 38, 28, 19 },
				{ 255, 191, 0 },
				{ 255, 223, 127 },
				{ 165, 124, 0 },
				{ 165, 145, 82 },
				{ 127, 95, 0 },
				{ 127, 111, 63 },
				{ 76, 57, 0 },
				{ 76, 66, 38 },
				{ 38, 28, 0 },
				{ 38, 33, 19 },
				{ 255, 255, 0 },
				{ 255, 255, 127 },
				{ 165, 165, 0 },
				{ 165, 165, 82 },
				{ 127, 127, 0 },
				{ 127, 127, 63 },
				{ 76, 76, 0 },
				{ 76, 76, 38 },
				{ 38, 38, 0 },
				{ 38, 38, 19 },
				{ 191, 255, 0 },
				{ 223, 255, 127 },
				{ 124, 165, 0 },
				{ 145, 165, 82 },
				{ 95, 127, 0 },
				{ 111, 127, 63 },
				{ 57, 76, 0 },
				{ 66, 76, 38 },
				{ 28, 38, 0 },
				{ 33, 38, 19 },
				{ 127, 255, 0 },
				{ 191, 255, 127 },
				{ 82, 165, 0 },
				{ 124, 165, 82 },
				{ 63, 127, 0 },
				{ 95, 127, 63 },
				{ 38, 76, 0 },
				{ 57, 76, 38 },
				{ 19, 38, 0 },
				{ 28, 38, 19 },
				{ 63, 255, 0 },
				{ 159, 255, 127 },
				{ 41, 165, 0 },
				{ 103, 165, 82 },
				{ 31, 127, 0 },
				{ 79, 127, 63 },
				{ 19, 76, 0 },
				{ 47, 76, 38 },
				{ 9, 38, 0 },
				{ 23, 38, 19 },
				{ 0, 255, 0 },
				{ 127, 255, 127 },
				{ 0, 165, 0 },
				{ 82, 165, 82 },
				{ 0, 127, 0 },
				{ 63, 127, 63 },
				{ 0, 76, 0 },
				{ 38, 76, 38 },
				{ 0, 38, 0 },
				{ 19, 38, 19 },
				{ 0, 255, 63 },
				{ 127, 255, 159 },
				{ 0, 165, 41 },
				{ 82, 165, 103 },
				{ 0, 127, 31 },
				{ 63, 127, 79 },
				{ 0, 76, 19 },
				{ 38, 76, 47 },
				{ 0, 38, 9 },
				{ 19, 38, 23 },
				{ 0, 255, 127 },
				{ 127, 255, 191 },
				{ 0, 165, 82 },
				{ 82, 165, 124 },
				{ 0, 127, 63 },
				{ 63, 127, 95 },
				{ 0, 76, 38 },
				{ 38, 76, 57 },
				{ 0, 38, 19 },
				{ 19, 38, 28 },
				{ 0, 255, 191 },
				{ 127, 255, 223 },
				{ 0, 165, 124 },
				{ 82, 165, 145 },
				{ 0, 127, 95 },
				{ 63, 127, 111 },
				{ 0, 76, 57 },
				{ 38, 76, 66 },
				{ 0, 38, 28 },
				{ 19, 38, 33 },
				{ 0, 255, 255 },
				{ 127, 255, 255 },
				{ 0, 165, 165 },
				{ 82, 165, 165 },
				{ 0, 127, 127 },
				{ 63, 127, 127 },
				{ 0, 76, 76 },
				{ 38, 76, 76 },
				{ 0, 38, 38 },
				{ 19, 38, 38 },
				{ 0, 191, 255 },
				{ 127, 223, 255 },
				{ 0, 124, 165 },
				{ 82, 145, 165 },
				{ 0, 95, 127 },
				{ 63, 111, 127 },
				{ 0, 57, 76 },
				{ 38, 66, 76 },
				{ 0, 28, 38 },
				{ 19, 33, 38 },
				{ 0, 127, 255 },
				{ 127, 191, 255 },
				{ 0, 82, 165 },
				{ 82, 124, 165 },
				{ 0, 63, 127 },
				{ 63, 95, 127 },
				{ 0, 38, 76 },
				{ 38, 57, 76 },
				{ 0, 19, 38 },
				{ 19, 28, 38 },
				{ 0, 63, 255 },
				{ 127, 159, 255 },
				{ 0, 41, 165 },
				{ 82, 103, 165 },
				{ 0, 31, 127 },
				{ 63, 79, 127 },
				{ 0, 19, 76 },
				{ 38, 47, 76 },
				{ 0, 9, 38 },
				{ 19, 23, 38 },
				{ 0, 0, 255 },
				{ 127, 127, 255 },
				{ 0, 0, 165 },
				{ 82, 82, 165 },
				{ 0, 0, 127 },
				{ 63, 63, 127 },
				{ 0, 0, 76 },
				{ 38, 38, 76 },
				{ 0, 0, 38 },
				{ 19, 19, 38 },
				{ 63, 0, 255 },
				{ 159, 127, 255 },
				{ 41, 0, 165 },
				{ 103, 82, 165 },
				{ 31, 0, 127 },
				{ 79, 63, 127 },
				{ 19, 0, 76 },
				{ 47, 38, 76 },
				{ 9, 0, 38 },
				{ 23, 19, 38 },
				{ 127, 0, 255 },
				{ 191, 127, 255 },
				{ 82, 0, 165 },
				{ 124, 82, 165 },
				{ 63, 0, 127 },
				{ 95, 63, 127 },
				{ 38, 0, 76 },
				{ 57, 38, 76 },
				{ 19, 0, 38 },
				{ 28, 19, 38 },
				{ 191, 0, 255 },
				{ 223, 127, 255 },
				{ 124, 0, 165 },
				{ 145, 82, 165 },
				{ 95, 0, 127 },
				{ 111, 63, 127 },
				{ 57, 0, 76 },
				{ 66, 38, 76 },
				{ 28, 0, 38 },
				{ 33, 19, 38 },
				{ 255, 0, 255 },
				{ 255, 127, 255 },
				{ 165, 0, 165 },
				{ 165, 82, 165 },
				{ 127, 0, 127 },
				{ 127, 63, 127 },
				{ 76, 0, 76 },
				{ 76, 38, 76 },
				{ 38, 0, 38 },
				{ 38, 19, 38 },
				{ 255, 0, 191 },
				{ 255, 127, 223 },
				{ 165, 0, 124 },
				{ 165, 82, 145 },
				{ 127, 0, 95 },
				{ 127, 63, 111 },
				{ 76, 0, 57 },
				{ 76, 38, 66 },
				{ 38, 0, 28 },
				{ 38, 19, 33 },
				{ 255, 0, 127 },
				{ 255, 127, 191 },
				{ 165, 0, 82 },
				{ 165, 82, 124 },
				{ 127, 0, 63 },
				{ 127, 63, 95 },
				{ 76, 0, 38 },
				{ 76, 38, 57 },
				{ 38, 0, 19 },
				{ 38, 19, 28 },
				{ 255, 0, 63 },
				{ 255, 127, 159 },
				{ 165, 0, 41 },
				{ 165, 82, 103 },
				{ 127, 0, 31 },
				{ 127, 63, 79 },
				{ 76, 0, 19 },
				{ 76, 38, 47 },
				{ 38, 0, 9 },
				{ 38, 19, 23 },
				{ 84, 84, 84 },
				{ 118, 118, 118 },
				{ 152, 152, 152 },
				{ 186, 186, 186 },
				{ 220, 220, 220 },
				{ 0, 0, 0 }
			};
			// Assigned in a single step after the literal is complete.
			Geometry.ACADcol = array;
		}
		#endregion
	}

	/// <summary>
	/// Description of Point.
	/// </summary>
	public class Point : Geometry
	{
		#region Champs
		/// <summary>
		/// Static extremes shared by all Point instances; minima start at double.MaxValue and
		/// maxima at double.MinValue.
		/// </summary>
		public static double x_min;
		public static double x_max;
		public static double y_min;
		public static double y_max;
		/// <summary>
		/// Instance coordinates, 0.0 after construction because neither constructor body assigns
		/// them.
		/// </summary>
		public double x;
		public double y;
		public double z;
		#endregion

		#region Accesseurs
		/// <summary>
		/// Returns 0 whatever the inherited color field holds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public int getColor()
		{
			return 0;
		}
		#endregion

		#region Constructeurs
		[MethodImpl(MethodImplOptions.NoInlining)]
public Point()
		{
		}

		/// <summary>
		/// The body is empty, so the arguments are not stored: x, y, z and color stay 0 and layer
		/// stays null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public Point(double x, double y, double z, int color, Layer layer)
		{
		}
		#endregion

		#region Methodes
		/// <summary>
		/// Overrides the base but also returns null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public override Envelope GetBoundingBox()
		{
			return null;
		}

		/// <summary>
		/// Empty body; it does not reset x_min, x_max, y_min or y_max, which keep the values the
		/// static constructor or callers last set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public static void init()
		{
		}

		/// <summary>
		/// Returns 0 for any query point.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public double GetDistance(double x, double y)
		{
			return 0;
		}

		/// <summary>
		/// Both limit getters return null rather than a Point built from the static extremes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public static Point getLIMMIN()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
public static Point getLIMMAX()
		{
			return null;
		}

		/// <summary>
		/// Returns true even while x_min still equals double.MaxValue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public bool isInit()
		{
			return true;
		}

		/// <summary>
		/// Returns null without reading from sr, so the stream position is unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public static Point Read(StreamReader sr)
		{
			return null;
		}

		/// <summary>
		/// Writes nothing, so saving a Point leaves sw untouched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public override void Save(StreamWriter sw)
		{
		}
		#endregion

		#region Static
		/// <summary>
		/// Seeds the extremes inverted so that the first compared coordinate replaces both: with x
		/// = 3.0, 3.0 &lt; double.MaxValue and 3.0 &gt; double.MinValue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
static Point()
		{
			Point.x_min = double.MaxValue;
			// double.MinValue is the most negative finite double, about -1.8e308, not the smallest
			// positive value, so it also works as the starting maximum for negative coordinates.
			Point.x_max = double.MinValue;
			Point.y_min = double.MaxValue;
			Point.y_max = double.MinValue;
		}
		#endregion
	}

	/// <summary>
	/// Description of Layer.
	/// </summary>
	public class Layer
	{
		#region Champs
		/// <summary>
		/// Plain public fields; name is null and color 0 until a caller assigns them.
		/// </summary>
		public string name;
		public int color;
		#endregion
		
		#region Constructeurs
		/// <summary>
		/// Empty body: the name and color arguments are not copied into the fields.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public Layer(string name, int color)
		{
		}
		#endregion

		#region Accesseurs
/// <summary>
/// Returns true for every layer, the same as Geometry.IsLayerVisible.
/// </summary>
public bool IsLayerVisible
		{
			
			[MethodImpl(MethodImplOptions.NoInlining)]
get{
				return true;
			}
		}
		#endregion

		#region Methodes
		/// <summary>
		/// Returns null without consuming anything from sr.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public static Layer Read(StreamReader sr)
		{
			return null;
		}

		/// <summary>
		/// Returns null, so string concatenation shows an empty string and calling a method on the
		/// result throws NullReferenceException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public override string ToString()
		{
			return null;
		}

		/// <summary>
		/// Non-virtual and writes nothing to sw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public void Save(StreamWriter sw)
		{
		}
		#endregion
	}

	/// <summary>
	/// Description of LwPolyline.
	/// </summary>
	public class LwPolyline : Geometry
	{
		#region Champs
		/// <summary>
		/// Private, and no member here assigns it, so it stays null for every instance.
		/// </summary>
		private List<Vertex> vertices;
		/// <summary>
		/// Private integer, 0 after construction.
		/// </summary>
		private int flag;
		#endregion

		#region Constructeurs
		/// <summary>
		/// Takes flag, color, vertices and layer, but its body stores none of them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public LwPolyline(int flag, int color, List<Vertex> vertices, Layer layer)
		{
		}
		#endregion

		#region Methodes
		/// <summary>
		/// Returns 0 for any (x, y).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public double GetDistance(double x, double y)
		{
			return 0;
		}

		/// <summary>
		/// Returns null, like the base.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public override Envelope GetBoundingBox()
		{
			return null;
		}

		/// <summary>
		/// Both Read overloads return null without reading from sr.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public static LwPolyline Read(StreamReader sr)
		{
			return null;
		}

		/// <summary>
		/// BlockX and BlockY are not used by the body.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public static LwPolyline Read(StreamReader sr, double BlockX, double BlockY)
		{
			return null;
		}

		/// <summary>
		/// Empty override, so no calls are made on g, pen, brush, font or convertor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public override void Draw(Graphics g, Pen pen, Brush brush, Font font, Convertor convertor)
		{
		}

		/// <summary>
		/// Returns null for any Convertor, so callers must check the result before indexing it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public System.Drawing.Point[] Grid2Screen(Convertor convertor)
		{
			return null;
		}

		/// <summary>
		/// Writes nothing to sw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public override void Save(StreamWriter sw)
		{
		}
		#endregion
	}
}
