using System;
using System.Linq;

namespace AutoDXF
{
    /// <summary>
    /// Envelope the deffinition of the box
    /// stores the min and max of x and y
    /// </summary>
    public class Envelope
    {
        /// <summary>
        /// A box counts as null whenever maxx &lt; minx; only the x bounds decide this, and
        /// SetToNull stores the usual null values 0 and -1.
        /// </summary>
        private double minx;
        private double maxx;
        private double miny;
        private double maxy;

        public double MinX
        {
            get { return minx; }
            set { minx = value; }
        }

        public double MaxX
        {
            get { return maxx; }
            set { maxx = value; }
        }

        public double MinY
        {
            get { return miny; }
            set { miny = value; }
        }

        public double MaxY
        {
            get { return maxy; }
            set { maxy = value; }
        }

        /// <summary>
        /// the center of the box
        /// </summary>
        public XYZ Centre { get => new XYZ((minx + maxx) / 2, (miny + maxy) / 2); }

        /// <summary>
        /// the width of the box
        /// </summary>
        public double Width { get => (MaxX - MinX); }

        /// <summary>
        /// the height of the box
        /// </summary>
        public double Height { get => (MaxY - MinY); }

        /// <summary>
        /// the surface of the box
        /// </summary>
        public double Area { get => (Width * Height); }

        /// <summary>
        /// Constructors
        /// </summary>
        public Envelope() => Init();

        /// <summary>
        /// 4 - params constructor
        /// </summary>
        /// <param name="x1"></param>
        /// <param name="x2"></param>
        /// <param name="y1"></param>
        /// <param name="y2"></param>
        public Envelope(double x1, double x2, double y1, double y2) => Init(x1, x2, y1, y2);
        
        /// <summary>
        /// 2 - params constructor
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        public Envelope(XYZ p1, XYZ p2) => Init(p1, p2);

        /// <summary>
        /// 1 - params constructor
        /// a box reduced to the point p
        /// </summary>
        /// <param name="p"></param>
        public Envelope(XYZ p) => Init(p);

        public Envelope(Envelope env) => Init(env);

        /// <summary>
        /// Initialize the box to null
        /// </summary>
        public void Init() => SetToNull();

        /// <summary>
        /// Initialize the box to given values : x1, x2, y1, y2
        /// </summary>
        /// <param name="x1"></param>
        /// <param name="x2"></param>
        /// <param name="y1"></param>
        /// <param name="y2"></param>
        public void Init(double x1, double x2, double y1, double y2)
        {
            // Each axis is sorted, so the argument order never matters: Init(5, 2, 1, 7) gives
            // minx 2, maxx 5, miny 1, maxy 7.
            if (x1 <= x2)
            {
                minx = x1;
                maxx = x2;
            }
            else
            {
                minx = x2;
                maxx = x1;
            }
            if (y1 <= y2)
            {
                miny = y1;
                maxy = y2;
            }
            else
            {
                miny = y2;
                maxy = y1;
            }
        }

        /// <summary>
        /// Initialize the box to given values from the two points
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        public void Init(XYZ p1, XYZ p2) => Init(p1.x, p2.x, p1.y, p2.y);
        
        /// <summary>
        /// Initialize the box to a given point
        /// </summary>
        /// <param name="p"></param>
        public void Init(XYZ p) => Init(p.x, p.x, p.y, p.y);

        /// <summary>
        /// A null source is copied as the usual null box, not field by field.
        /// </summary>
        public void Init(Envelope env)
        {
            if (env.IsNull)
            {
                SetToNull();
                return;
            }
            minx = env.minx;
            maxx = env.maxx;
            miny = env.miny;
            maxy = env.maxy;
        }

        /// <summary>
        /// The null marker is maxx &lt; minx. 0 and -1 are just one pair that meets it, so test
        /// IsNull rather than comparing to these numbers.
        /// </summary>
        public void SetToNull()
        {
            minx = miny = 0;
            maxx = maxy = -1;
        }
            
        /// <summary>
        /// Check if the box is null
        /// </summary>
        public bool IsNull { get => (maxx < minx); }

        /// <summary>
        /// The join is the same width and same height of the birggest box as the result
        /// of previous two boxes joined
        /// </summary>
        /// <param name="box"></param>
        /// <returns></returns>
        public Envelope Join(Envelope box)
        {
            // When one side is null the other instance itself is returned, not a copy. If both are
            // null, box is returned.
            if (this.IsNull) return box;
            if (box.IsNull) return this;
            Envelope ret = new Envelope();
            ret.minx = (minx < box.minx) ? minx : box.minx;
            ret.maxx = (maxx < box.maxx) ? box.maxx : maxx;
            ret.miny = (miny < box.miny) ? miny : box.miny;
            ret.maxy = (maxy < box.maxy) ? box.maxy : maxy;
            return ret;
        }

        public void ExpandBy(double distance) => ExpandBy(distance, distance);

        public void ExpandBy(double deltaX, double deltaY)
        {
            // A null box stays null. A negative delta shrinks the box, and shrinking past zero
            // size makes it null: 0..2 with ExpandBy(-1.5) would give 1.5..0.5, so it becomes
            // null.
            if (IsNull) return;
            minx -= deltaX;
            maxx += deltaX;
            miny -= deltaY;
            maxy += deltaY;
            if (minx > maxx || miny > maxy) SetToNull();
        }

        public void ExpandToInclude(XYZ p) => ExpandToInclude(p.x, p.y);
        
        public void ExpandToInclude(double x, double y)
        {
            // The first point added to a null box gives a zero-size box at that point.
            if (IsNull)
            {
                minx = x;
                maxx = x;
                miny = y;
                maxy = y;
            }
            else
            {
                if (x < minx) minx = x;
                if (x > maxx) maxx = x;
                if (y < miny) miny = y;
                if (y > maxy) maxy = y;
            }
        }

        /// <summary>
        /// Expand the box to include another box
        /// </summary>
        /// <param name="other"></param>
        public void ExpandToInclude(Envelope other)
        {
            // Two opposite corners are enough to cover the other box.
            if (other.IsNull) return;
            ExpandToInclude(other.minx, other.miny);
            ExpandToInclude(other.maxx, other.maxy);
        }
        
        /// <summary>
        /// Translate the box to another place
        /// </summary>
        /// <param name="transX"></param>
        /// <param name="transY"></param>
        public void Translate(double transX, double transY)
        {
            if (IsNull) return;
            minx += transX; maxx += transX;
            miny += transY; maxy += transY;
        }

        public void SetCentre(XYZ centre) => SetCentre(centre, Width, Height);

        public void SetCentre(double width, double height) => SetCentre(Centre, width, height);
        
        /// <summary>
        /// Nothing checks for null or negative sizes. A negative width or height leaves min above
        /// max, so the result is null. SetCentre(centre) on a null box uses Width -1 and stays
        /// null.
        /// </summary>
        public void SetCentre(XYZ centre, double width, double height)
        {
            minx = centre.x - width / 2;
            maxx = centre.x + width / 2;
            miny = centre.y - height / 2;
            maxy = centre.y + height / 2;
        }

        /// <summary>
        /// True when q lies in the box spanned by p1 and p2, edges included.
        /// </summary>
        public static bool Intersects(XYZ p1, XYZ p2, XYZ q) => new Envelope(p1, p2).Contains(q);

        public static bool Intersects(XYZ p1, XYZ p2, XYZ q1, XYZ q2)
        {
            return new Envelope(p1, p2).Intersects(new Envelope(q1, q2));
        }

        public Envelope Intersection(Envelope env)
        {
            // Returns a null reference, not a null Envelope, when there is no overlap. Boxes that
            // only touch give a zero-width or zero-height box.
            if (IsNull || env.IsNull || !Intersects(env)) return null;
            return new Envelope(Math.Max(minx, env.minx), Math.Min(maxx, env.maxx), Math.Max(miny, env.miny), Math.Min(maxy, env.maxy));
        }

        public bool Intersects(Envelope other)
        {
            if (IsNull || other.IsNull) return false;
            // Touching edges count as intersecting.
            return !(other.minx > maxx || other.maxx < minx || other.miny > maxy || other.maxy < miny);
        }

        public bool Intersects(XYZ p) => Intersects(p.x, p.y);

        public bool Intersects(double x, double y) => !(IsNull || x > maxx || x < minx || y > maxy || y < miny);

        /// <summary>
        /// bool Contains from class Envelope
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public bool Contains(XYZ p) => Contains(p.x, p.y);

        /// <summary>
        /// Points on the edge are contained. A null box contains no point.
        /// </summary>
        public bool Contains(double x, double y) => !IsNull && x >= minx && x <= maxx && y >= miny && y <= maxy;

        public bool Contains(Envelope other) => !IsNull && other.minx >= minx && other.maxx <= maxx && other.miny >= miny && other.maxy <= maxy;
        
        public override bool Equals(object other) => Equals(other as Envelope);
        
        /// <summary>
        /// Equality is decided only by comparing the GetHashCode values of the two boxes.
        /// </summary>
        public bool Equals(Envelope other) => !ReferenceEquals(other, null) && GetHashCode() == other.GetHashCode();

        /// <summary>
        /// Compare the box with another box
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(object other) => CompareTo((Envelope)other);
        
        /// <summary>
        /// Null boxes sort first. Others are ordered by minx, then miny, then maxx, then maxy. The
        /// object overload throws InvalidCastException for anything that is not an Envelope.
        /// </summary>
        public int CompareTo(Envelope other)
        {
            if (IsNull && other.IsNull) return 0;
            if (IsNull) return -1;
            if (other.IsNull) return 1;
            int compare = minx.CompareTo(other.minx);
            if (compare != 0) return compare;
            compare = miny.CompareTo(other.miny);
            if (compare != 0) return compare;
            compare = maxx.CompareTo(other.maxx);
            if (compare != 0) return compare;
            return maxy.CompareTo(other.maxy);
        }


        /// <summary>
        /// HashCode getter
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The four hashes are combined with multiplier 29. The int arithmetic wraps on
            // overflow in the default unchecked context.
            int hash = HashDouble(maxx);
            hash = hash * 29 + HashDouble(maxy);
            hash = hash * 29 + HashDouble(minx);
            return hash * 29 + HashDouble(miny);
        }

        /// <summary>
        /// return the hash of a double
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static int HashDouble(double c)
        {
            // Folds the 64 bits of the double into 32 by xoring the high half into the low half.
            var l = BitConverter.DoubleToInt64Bits(c);
            return (int)(l ^ (long)(((ulong)l) >> 32));
        }

        public static bool operator ==(Envelope obj1, Envelope obj2) => ReferenceEquals(obj1, obj2) || (!ReferenceEquals(obj1, null) && obj1.Equals(obj2));
        
        public static bool operator !=(Envelope obj1, Envelope obj2) => !(obj1 == obj2);
        
        public override string ToString() => "Env [" + minx + " : " + maxx + ", " + miny + " : " + maxy + "]";

        public double Distance(Envelope env)
        {
            return 0;
        }

        /// <summary>
        /// All fields are doubles, so the member-wise copy shares nothing with the original.
        /// </summary>
        public Envelope Clone() => (Envelope)MemberwiseClone();

        public Envelope Union(XYZ coord)
        {
            // Works on a copy, so this box is left unchanged.
            Envelope env = new Envelope(this);
            env.ExpandToInclude(coord);
            return env;
        }
        
        public Envelope Union(Envelope box)
        {
            Envelope env = new Envelope(this);
            env.ExpandToInclude(box);
            return env;
        }
        
        public void Zoom(double perCent)
        {

        }

    }
}
