/*
 * Represents an axis-aligned integer rectangle by its lower and upper corners, with operations to
 * grow it, test overlap and containment, and a type converter that turns it to and from
 * comma-separated text. The empty state is an inverted box with the minimum above the maximum.
 * ExtendBy checks for it, so the first point or box added replaces the bounds instead of merging
 * with them. Intersection tests include the edges. Hashing and ordering both use the sum of the
 * corner vectors' Length values, while equality compares both corners exactly.
 */
using System;
using System.Text;
using System.ComponentModel;
namespace Valnelio.Vector
{
    [Serializable]
    [TypeConverter(typeof(SBox2i32Converter))]
    public struct SBox2i32 : IComparable<SBox2i32>, IEquatable<SBox2i32>
    {
        /// <summary>
        /// Holds the smallest X and Y; MakeEmpty pushes it above m_max to mark the box empty.
        /// </summary>
        SVec2i32 m_min;
        SVec2i32 m_max;

        public static SBox2i32 Empty
        {
            // MakeEmpty replaces the new struct's default corners so that IsEmpty is true and the
            // first ExtendBy call sets the bounds outright.
            get { var box = new SBox2i32(); box.MakeEmpty(); return box; }
        }

        public SBox2i32(int minX, int minY, int maxX, int maxY)
        {
            m_min = new SVec2i32(minX, minY);
            m_max = new SVec2i32(maxX, maxY);
        }
        public SBox2i32(SBox2i32 box)
        {
            m_min = box.Min;
            m_max = box.Max;
        }
        public SBox2i32(SVec2i32 min, SVec2i32 max)
        {
            m_min = min;
            m_max = max;
        }


        [Browsable(false)]
        public SVec2i32 Min
        {
            get { return m_min; }
            set { m_min = value; }
        }
        [Browsable(false)]
        public SVec2i32 Max
        {
            get { return m_max; }
            set { m_max = value; }
        }

        public int MinX
        {
            get { return m_min.X; }
            set { m_min.X = value; }
        }

        public int MinY
        {
            get { return m_min.Y; }
            set { m_min.Y = value; }
        }


        public int MaxX
        {
            get { return m_max.X; }
            set { m_max.X = value; }
        }

        public int MaxY
        {
            get { return m_max.Y; }
            set { m_max.Y = value; }
        }


        [Browsable(false)]
        public SVec2i32 Center
        {
            // Midpoint of the corners, e.g. min (2,4) and max (6,10) sum to (8,14), which halves
            // to (4,7).
            get { return (m_max + m_min) * 0.5; }
        }

        [Browsable(false)]
        public SVec2i32 Size
        {
            // Width and height as max minus min, e.g. (2,4)-(6,10) gives (4,6); since edges are
            // inclusive, a box covering one point has size zero.
            get { return m_max - m_min; }
        }


        /// <summary>
        /// Extend the bounds of this box object by the given point.
        /// </summary>
        public void ExtendBy(SVec2i32 point)
        {
            // Any box reported empty is reset to the single point rather than merged, so stale
            // inverted corners cannot leak into the result.
            if (IsEmpty())
            {
                SetBounds(point, point);
                return;

            }
            // Each axis keeps the smaller of point and current min, e.g. box (0,0)-(4,4) extended
            // by (6,-2) becomes (0,-2)-(6,4).
            m_min.SetValue(Math.Min(point[0], m_min[0]),
                           Math.Min(point[1], m_min[1]));

            m_max.SetValue(Math.Max(point[0], m_max[0]),
                           Math.Max(point[1], m_max[1]));
        }
        /// <summary>
        /// Extend the bounds of this box object by the given bounds.
        /// </summary>
        public void ExtendBy(SBox2i32 box)
        {
            // Merging an empty box would pull in its sentinel corners and stretch this box to the
            // int limits, so it is ignored.
            if (box.IsEmpty())
            {
                return;
            }
            if (IsEmpty())
            {
                m_min = box.m_min;
                m_max = box.m_max;
                return;
            }
            // Extending by the other box's two corners is enough, because every point of that box
            // lies between them.
            ExtendBy(box.m_min);
            ExtendBy(box.m_max);
        }

        /// <summary>
        /// Returns true if the box intersects with the given point.
        /// Intersecting is defined as being inclusive of the bounds.
        /// </summary>
        public bool Intersect(SVec2i32 point)
        {
            // Edges count, e.g. point (4,4) intersects box (0,0)-(4,4).
            return point[0] <= m_max[0] && point[1] <= m_max[1] &&
                point[0] >= m_min[0] && point[1] >= m_min[1];
        }
        /// <summary>
        /// Returns true if the box intersects with the given box.
        /// Intersecting is defined as being inclusive of the bounds.
        /// </summary>
        public bool Intersect(SBox2i32 box)
        {
            // The boxes miss only if one lies wholly left, below, right or above the other;
            // touching edges count, e.g. (0,0)-(2,2) and (2,0)-(5,1) meet along x=2.
            if (box.m_max[0] < m_min[0] || box.m_max[1] < m_min[1] ||
                  box.m_min[0] > m_max[0] || box.m_min[1] > m_max[1])
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true if the box intersects with the given box, adjusting the intersectBox to have the bounds to the intersect volume.
        /// Intersecting is defined as being inclusive of the bounds.
        /// </summary>
        public bool Intersect(SBox2i32 box, ref SBox2i32 intersectBox)
        {
            if (Intersect(box))
            {
                // The overlap is the larger of the mins and the smaller of the maxes; the example
                // above yields (2,0)-(2,1). On a miss intersectBox is left untouched.
                int minx = Math.Max(MinX, box.MinX);
                int miny = Math.Max(MinY, box.MinY);
                int maxx = Math.Min(MaxX, box.MaxX);
                int maxy = Math.Min(MaxY, box.MaxY);
                intersectBox.Min = new SVec2i32(minx, miny);
                intersectBox.Max = new SVec2i32(maxx, maxy);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if the box is completely inside the given box.
        /// </summary>
        public bool IsInside(SBox2i32 box)
        {
            // Checking both corners suffices because the given box is axis-aligned, so containing
            // the corners means containing everything between them.
            if (box.Intersect(m_min) && box.Intersect(m_max))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Set the bounds of this box object to given bounds..
        /// </summary>
        public void SetBounds(int minX, int minY, int maxX, int maxY)
        {
            m_min.SetValue(minX, minY);
            m_max.SetValue(maxX, maxY);
        }
        public void SetBounds(double minX, double minY, double maxX, double maxY)
        {
            // Casting truncates toward zero, e.g. 2.9 becomes 2 and -1.7 becomes -1.
            m_min.SetValue((int)minX, (int)minY);
            m_max.SetValue((int)maxX, (int)maxY);
        }
        public void SetBounds(SVec2i32 min, SVec2i32 max)
        {
            m_min.SetValue(min);
            m_max.SetValue(max);
        }

        /// <summary>
        /// Make this box empty.
        /// </summary>
        public void MakeEmpty()
        {
            // These sentinels leave max below min on both axes, which IsEmpty detects and ExtendBy
            // overwrites on first use.
            m_min.SetValue(int.MaxValue, int.MaxValue);
            m_max.SetValue(-int.MaxValue, -int.MaxValue);
        }

        /// <summary>
        /// Returns true if box is empty, i.e. has no bounds.
        /// </summary>
        public bool IsEmpty()
        {
            // Only X is compared; MakeEmpty inverts both axes together, so one axis identifies the
            // boxes it produces.
            return Max[0] < Min[0];
        }

        public override int GetHashCode()
        {
            // Equal corners give equal lengths, so equal boxes hash alike; different boxes with
            // the same length sum collide.
            return (m_min.Length + m_max.Length).GetHashCode();
        }

        public override string ToString()
        {
            return "Min:" + m_min.ToString() + " Max:" + m_max.ToString();
        }

        public int CompareTo(SBox2i32 other)
        {
            // Orders by the same length sum as the hash, so a zero result does not mean the boxes
            // are Equal.
            return (Min.Length + Max.Length).CompareTo(other.Min.Length + other.Max.Length);
        }

        public bool Equals(SBox2i32 other)
        {
            return m_min == other.m_min && m_max == other.m_max;
        }

        public override bool Equals(object obj)
        {
            if (obj is SBox2i32)
            {
                SBox2i32 other = (SBox2i32)obj;
                return Equals(other);
            }
            return false;
        }

        public static bool operator ==(SBox2i32 box1, SBox2i32 box2)
        {
            return box1.Equals(box2);
        }
        public static bool operator !=(SBox2i32 box1, SBox2i32 box2)
        {
            return !box1.Equals(box2);
        }
    }

    /// <summary>
    /// Lets property editors edit the box as text and expand its MinX, MinY, MaxX and MaxY
    /// properties; Min, Max, Center and Size are hidden by Browsable(false).
    /// </summary>
    public class SBox2i32Converter : System.ComponentModel.ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string s = value as string;

            if (s != null)
            {
                try
                {
                    // Expects "minX,minY,maxX,maxY" as ConvertTo writes it; fields beyond the
                    // fourth are ignored, and fewer than four fall through to the base converter.
                    string[] param = s.Split(new char[] { ',' });
                    if (param.Length >= 4)
                    {
                        SBox2i32 box = new SBox2i32();

                        int minX = 0;
                        // A field that fails to parse leaves 0 rather than throwing, so "a,2,3,4"
                        // becomes (0,2)-(3,4).
                        int.TryParse(param[0].Trim(), System.Globalization.NumberStyles.Integer, culture, out minX);

                        int minY = 0;
                        int.TryParse(param[1].Trim(), System.Globalization.NumberStyles.Integer, culture, out minY);

                        int maxX = 0;
                        int.TryParse(param[2].Trim(), System.Globalization.NumberStyles.Integer, culture, out maxX);

                        int maxY = 0;
                        int.TryParse(param[3].Trim(), System.Globalization.NumberStyles.Integer, culture, out maxY);

                        box.MinX = minX;
                        box.MinY = minY;
                        box.MaxX = maxX;
                        box.MaxY = maxY;

                        return box;
                    }
                }
                catch
                {
                    // Any failure while splitting or trimming is reported as an ArgumentException
                    // that carries the input text.
                    throw new ArgumentException(string.Format(culture, "Can not convert '{0}' type Person", s));
                }
            }

            // Non-string values and strings with fewer than four fields are handed to the base
            // converter.
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value is SBox2i32)
            {

                SBox2i32 box = (SBox2i32)value;
                StringBuilder sb = new StringBuilder();

                // Writes culture-formatted integers in the order ConvertFrom reads them, e.g. box
                // (1,2)-(3,4) becomes "1,2,3,4".
                sb.Append(box.MinX.ToString(culture));
                sb.Append(",");
                sb.Append(box.MinY.ToString(culture));
                sb.Append(",");
                sb.Append(box.MaxX.ToString(culture));
                sb.Append(",");
                sb.Append(box.MaxY.ToString(culture));

                return sb.ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
