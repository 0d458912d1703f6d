/*
 * An integer axis-aligned 3D box is kept as a min corner and a max corner. An "empty" state is
 * marked by min lying above max, which MakeEmpty creates and ExtendBy replaces on the first point
 * or box added. The struct offers overlap and containment tests and a clipped intersection box.
 * Equality compares corners exactly, while ordering and hashing use only the sum of the two corner
 * lengths. A companion TypeConverter maps the box to and from a six-number comma-separated string
 * in the order minX,minY,minZ,maxX,maxY,maxZ.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Globalization;

namespace Valnelio.Vector
{
    [Serializable]
    [TypeConverter(typeof(SBox3i32Converter))]
    public struct SBox3i32 : IComparable<SBox3i32>,IEquatable<SBox3i32>
    {
         #region 成员
        /// <summary>
        /// Setters and SetBounds store corners as given without reordering them, so only MakeEmpty
        /// and ExtendBy decide whether min lies above max.
        /// </summary>
        private SVec3i32 m_min;
        private SVec3i32 m_max;

        /// <summary>
        /// A default struct has both corners at (0,0,0), which IsEmpty reports as non-empty (0 &lt;
        /// 0 is false), so MakeEmpty is needed to get the inverted empty box.
        /// </summary>
        public static SBox3i32 Empty
        {
            get{SBox3i32 ret = new SBox3i32();ret.MakeEmpty();return ret;}
        }
        /// <summary>
        /// This is an unboxing cast, not string parsing: it succeeds only when obj is a boxed
        /// SBox3i32. A string, a null or any other type throws inside the try and yields Empty with
        /// false.
        /// </summary>
        public static Boolean TryParse(System.Object obj, out SBox3i32 rslt)
        {
            try
            {
            	rslt = (SBox3i32)obj;
                return true;
            }
            catch
            {
                rslt = Empty;
                return false;
            }
        }
        #endregion
        #region 构造函数
        public SBox3i32(Int32 minX, Int32 minY, Int32 minZ, Int32 maxX, Int32 maxY, Int32 maxZ) 
        { m_min = new SVec3i32(minX, minY, minZ); m_max = new SVec3i32(maxX, maxY, maxZ); }
        public SBox3i32(SBox3i32 box) { m_min = box.Min; m_max = box.Max; }
        public SBox3i32(SVec3i32 min, SVec3i32 max)
        {
            m_min = min;
            m_max = max;
        }
        #endregion
        #region 属性
        [Browsable(false)]
        public SVec3i32 Min { get { return m_min; } set { m_min = value; } }
        [Browsable(false)]
        public SVec3i32 Max { get { return m_max; } set { m_max = value; } }
        public Int32 MinX { get { return m_min.X; } set { m_min.X = value; } }
        public Int32 MinY { get { return m_min.Y; } set { m_min.Y = value; } }
        public Int32 MinZ { get { return m_min.Z; } set { m_min.Z = value; } }

        public Int32 MaxX { get { return m_max.X; } set { m_max.X = value; } }
        public Int32 MaxY { get { return m_max.Y; } set { m_max.Y = value; } }
        public Int32 MaxZ { get { return m_max.Z; } set { m_max.Z = value; } }
        [Browsable(false)]
        public SVec3i32 Center { get { return (m_max + m_min) * 0.5; } }
        [Browsable(false)]
        public SVec3i32 Size { get { return m_max - m_min; } }
        #endregion
        #region Extend
        /// <summary>
        /// An empty box collapses onto the point. Otherwise each axis widens independently, e.g.
        /// (0,0,0)-(2,2,2) extended by (5,-1,1) becomes (0,-1,0)-(5,2,2).
        /// </summary>
        public void ExtendBy(SVec3i32 point)
        {
            if (this.IsEmpty())
                this.SetBounds(point, point);
            else
            {
                m_min.SetValue(Math.Min(point[0], m_min[0]), Math.Min(point[1], m_min[1]), Math.Min(point[2], m_min[2]));
                m_max.SetValue(Math.Max(point[0], m_max[0]), Math.Max(point[1], m_max[1]), Math.Max(point[2], m_max[2]));
            }
        }
        /// <summary>
        /// An empty argument leaves this box unchanged. An empty receiver copies the argument.
        /// Otherwise adding the two opposite corners is enough to reach the union, because they are
        /// the extreme values on every axis.
        /// </summary>
        public void ExtendBy(SBox3i32 box)
        {
            if (!box.IsEmpty())
            {
                if (this.IsEmpty())
                {
                    m_min = box.m_min;
                    m_max = box.m_max;
                }
                else
                {
                    this.ExtendBy(box.m_min);
                    this.ExtendBy(box.m_max);
                }
            }
        }
        #endregion
        #region Intersect
        /// <summary>
        /// The test is inclusive on all six faces, so points on the boundary count as inside.
        /// </summary>
        public bool Intersect(SVec3i32 point)
        {
	        return (point[0] <= m_max[0] && point[1] <= m_max[1] && point[2] <= m_max[2] &&
		            point[0] >= m_min[0] && point[1] >= m_min[1] && point[2] >= m_min[2]);
        }
        /// <summary>
        /// 仅判断相交
        /// </summary>
        /// <param name="box"></param>
        /// <returns></returns>
        public bool Intersect(SBox3i32 box)
        {
            // The boxes are disjoint only if one lies wholly beyond the other on some axis. The
            // comparisons are strict, so boxes that merely share a face or an edge still count as
            // intersecting.
            if(box.m_max[0] < m_min[0] || 
               box.m_max[1] < m_min[1] || 
               box.m_max[2] < m_min[2] || 
               box.m_min[0] > m_max[0] || 
               box.m_min[1] > m_max[1] || 
               box.m_min[2] > m_max[2] )
                return false;
            return true;
        }
        /// <summary>
        /// The overlap takes the larger min and the smaller max on each axis. For example,
        /// (0,0,0)-(4,4,4) with (2,1,3)-(6,5,9) gives (2,1,3)-(4,4,4). intersectBox is written only
        /// when true is returned, and touching boxes produce a zero-thickness result.
        /// </summary>
        public bool Intersect(SBox3i32 box, ref SBox3i32 intersectBox)
        {
            if (this.Intersect(box))
            {
                Int32 xMin = Math.Max(this.MinX, box.MinX);
                Int32 yMin = Math.Max(this.MinY, box.MinY);
                Int32 zMin = Math.Max(this.MinZ, box.MinZ);

                Int32 xMax = Math.Min(this.MaxX, box.MaxX);
                Int32 yMax = Math.Min(this.MaxY, box.MaxY);
                Int32 zMax = Math.Min(this.MaxZ, box.MaxZ);

                intersectBox.Min = new SVec3i32(xMin, yMin, zMin);
                intersectBox.Max = new SVec3i32(xMax, yMax, zMax);

                return true;
            }
            return false;
        }
        #endregion
        #region IsInside
        public bool IsInside(SBox3i32 box)
        {
            // Because both boxes are axis-aligned, having both corners of this box inside the
            // other (inclusive) means every point of this box is inside it.
            if (box.Intersect(m_min) && box.Intersect(m_max))
                return true;
            return false;
        }
        #endregion
        #region SetBounds
        public void SetBounds(Int32 minX, Int32 minY, Int32 minZ, Int32 maxX, Int32 maxY, Int32 maxZ)
        {
            m_min.SetValue(minX, minY, minZ);
            m_max.SetValue(maxX, maxY, maxZ);
        }
        /// <summary>
        /// The double casts truncate toward zero, so -1.7 becomes -1 and 2.9 becomes 2.
        /// </summary>
        public void SetBounds( double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
        {
            m_min.SetValue((int)minX, (int)minY, (int)minZ);
            m_max.SetValue((int)maxX, (int)maxY, (int)maxZ);
        }
        public void SetBounds(SVec3i32 min, SVec3i32 max)
        {
            m_min.SetValue(min);
            m_max.SetValue(max);
        }
        #endregion
        #region others
        /// <summary>
        /// min is set to Int32.MaxValue and max to -Int32.MaxValue, so min exceeds max on every
        /// axis and any real point is smaller and larger respectively.
        /// </summary>
        public void MakeEmpty()
        {
            m_min.SetValue(Int32.MaxValue, Int32.MaxValue, Int32.MaxValue);
            m_max.SetValue(-Int32.MaxValue, -Int32.MaxValue, -Int32.MaxValue);
        }
        public bool IsEmpty()
        {
            // Only the X axis is checked, so a box inverted only in Y or Z is reported as
            // non-empty.
            if (m_max[0] < m_min[0]) return true;
            return false;
        }
        #endregion
        #region object member
        public override int GetHashCode()
        {
            return (m_min.Length + m_max.Length).GetHashCode();
        }
        public override string ToString()
        {
            return "Min:" + m_min.ToString() + " Max:" + m_max.ToString();
        }
        /// <summary>
        /// Ordering uses only the summed corner lengths. (0,0,0)-(1,0,0) and (-1,0,0)-(0,0,0) both
        /// sum to 1, so they compare as 0 even though Equals returns false for them.
        /// </summary>
        public int CompareTo(SBox3i32 other) 
        {
            return (this.Min.Length + this.Max.Length).CompareTo(other.Min.Length + other.Max.Length); 
        }
        public bool Equals(SBox3i32 other) 
        { 
            return ((m_min == other.m_min) && (m_max == other.m_max)); 
        }
        public override bool Equals(object obj)
        {
            if (obj is SBox3i32)
            {
                SBox3i32 vec = (SBox3i32)obj;
                return this.Equals(vec);
            }
            return false;
        }
        public static bool operator ==(SBox3i32 box1, SBox3i32 box2) { return box1.Equals(box2); }
        public static bool operator !=(SBox3i32 box1, SBox3i32 box2) { return !box1.Equals(box2); }
        #endregion
    }
    /// <summary>
    /// Deriving from ExpandableObjectConverter lets a property grid expand MinX through MaxZ, while
    /// Min, Max, Center and Size stay hidden by Browsable(false).
    /// </summary>
    public class SBox3i32Converter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                try
                {
                    string s = (string)value;
                    // Fields beyond the sixth are ignored, and fewer than six fields fall through
                    // to the base converter.
                    string[] v = s.Split(',');
                    if (v.Length >= 6)
                    {
                        SBox3i32 box = new SBox3i32();

                        // A field that fails to parse becomes 0 because TryParse writes 0 on
                        // failure. For example, "1, 2, x,4,5,6" gives min (1,2,0) and max (4,5,6).
                        Int32 minX = 0;  Int32.TryParse(v[0].Trim(), NumberStyles.Integer, culture, out minX);
                        Int32 minY = 0;  Int32.TryParse(v[1].Trim(), NumberStyles.Integer, culture, out minY);
                        Int32 minZ = 0;  Int32.TryParse(v[2].Trim(), NumberStyles.Integer, culture, out minZ);
                        Int32 maxX = 0;  Int32.TryParse(v[3].Trim(), NumberStyles.Integer, culture, out maxX);
                        Int32 maxY = 0;  Int32.TryParse(v[4].Trim(), NumberStyles.Integer, culture, out maxY);
                        Int32 maxZ = 0;  Int32.TryParse(v[5].Trim(), NumberStyles.Integer, culture, out maxZ);
                        box.MinX = minX; box.MinY = minY;box.MinZ = minZ;
                        box.MaxX = maxX; box.MaxY = maxY;box.MaxZ = maxZ;
                        return box;
                    }
                }
                catch
                {
                    throw new ArgumentException(string.Format(culture, "Can not convert '{0}' type Person", value));
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // 如果可以把输入的“value”类型转换成“String类型”
            if (destinationType == typeof(string) && value != null && value is SBox3i32) 
            {
                SBox3i32 box = (SBox3i32)value;
                StringBuilder sb = new StringBuilder();

                 //按照固定格式转换为“32、65”形式字符串  
                 sb.Append(box.MinX.ToString(culture));
                 sb.Append(",");
                 sb.Append(box.MinY.ToString(culture));
                 sb.Append(",");
                 sb.Append(box.MinZ.ToString(culture));
                 sb.Append(",");
                 sb.Append(box.MaxX.ToString(culture));
                 sb.Append(",");
                 sb.Append(box.MaxY.ToString(culture));
                 sb.Append(",");
                 sb.Append(box.MaxZ.ToString(culture));  
                 return sb.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
