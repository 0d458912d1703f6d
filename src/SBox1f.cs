/*
 * A float interval [min, max] with an explicit empty state, growth by points or intervals, and
 * overlap tests that include the ends. Empty means max < min; MakeEmpty sets min to
 * Single.MaxValue and max to Single.MinValue so that the first ExtendBy replaces both ends. A
 * default-constructed value is [0, 0], a single point, not empty. SBox1fConverter turns the pair
 * into and out of "min,max" text in the invariant culture for property editing.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Globalization;

namespace Valnelio.Vector
{
    [Serializable]
    [TypeConverter(typeof(SBox1fConverter))]
    public struct SBox1f : IComparable<SBox1f>, IEquatable<SBox1f>
    {
        float m_min;
        float m_max;

        /// <summary>
        /// Start an ExtendBy loop from this rather than new SBox1f(), since the default value would
        /// keep 0 inside the result.
        /// </summary>
        public static SBox1f Empty
        {
            get
            {
                SBox1f result = new SBox1f();
                result.MakeEmpty();
                return result;
            }
        }

        public void Translate(float translate)
        {
            m_min += translate;
            m_max += translate;
        }

        public SBox1f(float min, float max)
        {
            m_min = min;
            m_max = max;
        }
        public SBox1f(SBox1f box)
        {
            m_min = box.Min;
            m_max = box.Max;
        }

        [Browsable(false)]
        public float Min
        {
            get { return m_min; }
            set { m_min = value; }
        }

        [Browsable(false)]
        public float Max
        {
            get { return m_max; }
            set { m_max = value; }
        }

        /// <summary>
        /// On an empty box Center is (MaxValue + MinValue) * 0.5 = 0 and Size is negative, so
        /// callers should test IsEmpty first.
        /// </summary>
        [Browsable(false)]
        public float Center
        {
            get
            {
                return (m_max + m_min) * 0.5f;
            }
        }

        [Browsable(false)]
        public float Size
        {
            get
            {
                return m_max - m_min;
            }
        }

        /// <summary>
        /// NaN and infinite points are skipped so one such value cannot spread into the bounds.
        /// Example: Empty, then ExtendBy(3) gives [3, 3], then ExtendBy(-1) gives [-1, 3].
        /// </summary>
        public void ExtendBy(float point)
        {
            if (float.IsNaN(point) || float.IsInfinity(point))
                return;

            if (IsEmpty())
            {
                SetBounds(point, point);
            }
            else
            {
                m_min = Math.Min(point, m_min);
                m_max = Math.Max(point, m_max);
            }
        }

        /// <summary>
        /// Extending by an empty box changes nothing; otherwise the other box's two ends are added
        /// as points, which for a non-empty box amounts to taking the outer min and max.
        /// </summary>
        public void ExtendBy(SBox1f box)
        {
            if (box.IsEmpty())
                return;

            if (IsEmpty())
            {
                m_min = box.m_min;
                m_max = box.m_max;
            }
            else
            {
                ExtendBy(box.m_min);
                ExtendBy(box.m_max);
            }
        }

        // Intersection Tests

        /// <summary>
        /// 相交测试
        /// </summary>
        public bool Intersect(float point)
        {
            // Written as two negations so both ends count as inside: for [0, 2], points 0 and 2
            // both return true.
            return (!(point > m_max) && !(point < m_min));
        }

        /// <summary>
        /// 相交测试
        /// </summary>
        public bool Intersect(SBox1f box)
        {
            // Touching ends count as overlap: [0, 2] and [2, 5] intersect.
            if (box.m_max < m_min || box.m_min > m_max)
                return false;
            return true;
        }

        /// <summary>
        /// 返回相交的范围盒
        /// </summary>
        /// <param name="box">待相交测试的范围盒.</param>
        /// <param name="intersectBox">相交测试结果范围盒.</param>
        /// <returns>测试是否相交.</returns>
        public bool Intersect(SBox1f box, ref SBox1f intersectBox)
        {
            // The overlap is the larger min and the smaller max: [0, 2] with [1, 5] gives [1, 2],
            // and touching boxes give a single point. intersectBox is left unchanged when false is
            // returned.
            if (Intersect(box))
            {
                float tempMin = Math.Max(m_min, box.m_min);
                float tempMax = Math.Min(m_max, box.m_max);

                intersectBox.Min = tempMin;
                intersectBox.Max = tempMax;

                return true;
            }
            return false;
        }


        public void SetBounds(float min, float max)
        {
            m_min = min;
            m_max = max;
        }

        public void MakeEmpty()
        {
            // empty boxes are represented by max<min
            m_min = Single.MaxValue;
            m_max = Single.MinValue;
        }

        public bool IsEmpty()
        {
            return m_max < m_min;
        }

        /// <summary>
        /// Hashing and ordering both use Min + Max, so equal boxes hash alike; CompareTo orders by
        /// center and returns 0 for different boxes with the same center, such as [0, 4] and [1,
        /// 3].
        /// </summary>
        public override int GetHashCode()
        {
            return (m_min + m_max).GetHashCode();
        }

        public override string ToString()
        {
            return "Min:" + m_min + " Max:" + m_max;
        }

        #region IComparable<SBox1f> Members
        public int CompareTo(SBox1f other)
        {
            return (Min + Max).CompareTo(other.Min + other.Max);
        }
        #endregion

        #region IEquatable<SBox1f> Members
        /// <summary>
        /// Exact float comparison with no tolerance, unlike SVec2f.
        /// </summary>
        public bool Equals(SBox1f other)
        {
            return (m_min == other.m_min && m_max == other.m_max);
        }
        #endregion

        public override bool Equals(object obj)
        {
            if (obj is SBox1f)
            {
                SBox1f ibox = (SBox1f)obj;
                return Equals(ibox);
            }
            return false;
        }

        public static bool operator ==(SBox1f box1, SBox1f box2)
        {
            return box1.Equals(box2);
        }

        public static bool operator !=(SBox1f box1, SBox1f box2)
        {
            return !box1.Equals(box2);
        }
    }

    public class SBox1fConverter : ExpandableObjectConverter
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
            string text = value as string;
            if (text != null)
            {
                try
                {
                    // Only the first two comma segments are read and any extras ignored; a segment
                    // that fails to parse yields 0, since TryParse sets its output to 0 on
                    // failure. Text with fewer than two segments goes on to the base converter.
                    string[] segments = text.Split(',');

                    // IMPORTANT: VisualStudio.NET design-time sometimes calls code
                    // when it really shouldn't, and in this case it calls the TypeConverter
                    // when the dialog is still being pieced together, so the strings are either
                    // empty or don't quite contains what should be in the string when the
                    // dialog (and its widgets) are completely built.
                    if ((segments.Length >= 2))
                    {
                        SBox1f box = new SBox1f();

                        // Min value.
                        float min = 0f;
                        float.TryParse(segments[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out min);

                        // Max value.
                        float max = 0;
                        float.TryParse(segments[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out max);

                        box.Min = min;
                        box.Max = max;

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
            // Writes the same "min,max" form, in the invariant culture, that ConvertFrom reads, so
            // values round-trip.
            if ((destinationType == typeof(string)) && value != null && (value is SBox1f))
            {
                SBox1f val = (SBox1f)value;

                StringBuilder sb = new StringBuilder();
                sb.Append(val.Min.ToString(CultureInfo.InvariantCulture));
                sb.Append(",");
                sb.Append(val.Max.ToString(CultureInfo.InvariantCulture));

                return sb.ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
