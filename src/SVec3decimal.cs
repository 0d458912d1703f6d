/*
 * Stores a three-component vector as decimal and provides dot and cross products, length,
 * normalization, arithmetic with double scalars, and a converter for string editing. Length and
 * LengthSquare are computed in double, so Normalize, equality and ordering all work through a
 * double value. Equality is approximate: ==, != and the one-argument Equals overloads treat two
 * vectors as equal when their difference is no longer than 1e-9. Ordering compares lengths only.
 * SVec3decimalConverter reads and writes the text form X,Y,Z in the invariant culture.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Valnelio.Vector
{
    [Serializable()]
    [TypeConverter(typeof(SVec3decimalConverter))]
    public struct SVec3decimal : IComparable<SVec3decimal>, IEquatable<SVec3decimal>
    {
        /// <summary>
        /// Compared with the double length of a difference, so (1,0,0) and (1,0,1e-10) count as
        /// equal.
        /// </summary>
        private const double m_tolerance = 1e-9;
        private decimal vec0;
        private decimal vec1;
        private decimal vec2;

        /// <summary>
        /// Null throws ArgumentNullException. Only the first three elements are read: a shorter
        /// array throws IndexOutOfRangeException, and a longer one has its extra entries ignored.
        /// </summary>
        public SVec3decimal(decimal[] vector)
        {
            if (vector == null)
            {
                throw new ArgumentNullException("vector");
            }

            this.vec0 = vector[0];
            this.vec1 = vector[1];
            this.vec2 = vector[2];
        }

        public SVec3decimal(SVec3decimal vector)
        {
            this.vec0 = vector.vec0;
            this.vec1 = vector.vec1;
            this.vec2 = vector.vec2;
        }

        public SVec3decimal(decimal x, decimal y, decimal z)
        {
            this.vec0 = x;
            this.vec1 = y;
            this.vec2 = z;
        }


        public decimal Dot(SVec3decimal vector)
        {
            return this.vec0 * vector.vec0 +
                   this.vec1 * vector.vec1 +
                   this.vec2 * vector.vec2;
        }


        /// <summary>
        /// Right-handed cross product; for example, (1,0,0) x (0,1,0) gives (0,0,1). Decimal
        /// multiplication throws OverflowException when a product exceeds the decimal range.
        /// </summary>
        public SVec3decimal Cross(SVec3decimal vector)
        {
            return new SVec3decimal(this.vec1 * vector.vec2 - this.vec2 * vector.vec1,
                                    this.vec2 * vector.vec0 - this.vec0 * vector.vec2,
                                    this.vec0 * vector.vec1 - this.vec1 * vector.vec0);
        }

        [Browsable(false)]
        public double Length
        {
            get
            {
                return Math.Sqrt(this.LengthSquare);
            }
        }

        [Browsable(false)]
        public double LengthSquare
        {
            get
            {
                // The sum is formed in decimal and converted to double once. A component above
                // roughly 2.8e14 in magnitude makes its square exceed the decimal range and throws
                // OverflowException.
                return decimal.ToDouble(vec0 * vec0 +
                   vec1 * vec1 +
                   vec2 * vec2);
            }
        }

        public void Negate()
        {
            vec0 = -vec0;
            vec1 = -vec1;
            vec2 = -vec2;
        }

        /// <summary>
        /// Returns the length before scaling. A zero vector is left unchanged and returns 0. For
        /// example, (3,4,0) returns 5 and becomes (0.6,0.8,0). Because the length passes through
        /// double, the result is unit length only to double precision.
        /// </summary>
        public double Normalize()
        {
            double length = this.Length;
            if (length > 0)
            {
                vec0 /= (decimal)length;
                vec1 /= (decimal)length;
                vec2 /= (decimal)length;
            }
            return length;
        }


        public void GetValue(out decimal x, out decimal y, out decimal z)
        {
            x = this.vec0;
            y = this.vec1;
            z = this.vec2;
        }

        public void SetValue(decimal[] vector)
        {
            if (vector == null)
            {
                throw new ArgumentNullException("vector");
            }

            this.vec0 = vector[0];
            this.vec1 = vector[1];
            this.vec2 = vector[2];
        }

        public void SetValue(decimal x, decimal y, decimal z)
        {
            this.vec0 = x;
            this.vec1 = y;
            this.vec2 = z;
        }

        public void SetValue(double x, double y, double z)
        {
            this.vec0 = (decimal)x;
            this.vec1 = (decimal)y;
            this.vec2 = (decimal)z;
        }

        public void SetValue(SVec3decimal vector)
        {
            this.vec0 = vector.vec0;
            this.vec1 = vector.vec1;
            this.vec2 = vector.vec2;
        }


        /// <summary>
        /// Index 0, 1 and 2 map to X, Y and Z; any other index throws ArgumentOutOfRangeException
        /// on both get and set.
        /// </summary>
        public decimal this[int index]
        {
            get
            {
                if (index == 0)
                    return vec0;
                else if (index == 1)
                    return vec1;
                else if (index == 2)
                    return vec2;
                else
                    throw new ArgumentOutOfRangeException();
            }
            set
            {
                if (index == 0)
                    vec0 = value;
                else if (index == 1)
                    vec1 = value;
                else if (index == 2)
                    vec2 = value;
                else
                    throw new ArgumentOutOfRangeException();
            }
        }

        public decimal X { get { return vec0; } set { vec0 = value; } }
        public decimal Y { get { return vec1; } set { vec1 = value; } }
        public decimal Z { get { return vec2; } set { vec2 = value; } }

        /// <summary>
        /// The double scalar is cast to decimal, and that cast throws OverflowException for NaN,
        /// infinity or values outside the decimal range.
        /// </summary>
        public static SVec3decimal operator *(SVec3decimal vector, double scalar)
        {
            return new SVec3decimal(vector.vec0 * (decimal)scalar,
                                    vector.vec1 * (decimal)scalar,
                                    vector.vec2 * (decimal)scalar);
        }


        /// <summary>
        /// A scalar of zero throws DivideByZeroException from decimal division.
        /// </summary>
        public static SVec3decimal operator /(SVec3decimal vector, double scalar)
        {
            return new SVec3decimal(vector.vec0 / (decimal)scalar,
                                    vector.vec1 / (decimal)scalar,
                                    vector.vec2 / (decimal)scalar);
        }

        public static SVec3decimal operator +(SVec3decimal vector1, SVec3decimal vector2)
        {
            return new SVec3decimal(
                vector1.vec0 + vector2.vec0,
                vector1.vec1 + vector2.vec1,
                vector1.vec2 + vector2.vec2);
        }

        public static SVec3decimal operator -(SVec3decimal vector1, SVec3decimal vector2)
        {
            return new SVec3decimal(
                vector1.vec0 - vector2.vec0,
                vector1.vec1 - vector2.vec1,
                vector1.vec2 - vector2.vec2);
        }

        public static bool operator ==(SVec3decimal vector1, SVec3decimal vector2)
        {
            return vector1.Equals(vector2);
        }

        public static bool operator !=(SVec3decimal vector1, SVec3decimal vector2)
        {
            return !vector1.Equals(vector2);
        }

        /// <summary>
        /// Measures the distance between the vectors rather than each component. For example,
        /// (0,0,0) and (1e-10,1e-10,0) are about 1.4e-10 apart and count as equal at the default
        /// tolerance.
        /// </summary>
        public bool Equals(SVec3decimal vector, double tolerance)
        {
            return (this - vector).Length <= tolerance;
        }

        public override bool Equals(object obj)
        {
            if (obj is SVec3decimal)
            {
                SVec3decimal v = (SVec3decimal)obj;
                return Equals(v, m_tolerance);
            }
            return false;
        }

        /// <summary>
        /// Hashes the length alone, so vectors of the same length, such as (1,0,0) and (0,1,0),
        /// share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return (this.Length).GetHashCode();
        }

        public override string ToString()
        {
            return " X:" + vec0 +
                        " Y:" + vec1 +
                        " Z:" + vec2;
        }

        #region IComparable<SVec3decimal> Members

        /// <summary>
        /// (1,0,0).CompareTo((0,1,0)) returns 0 even though Equals returns false for that pair.
        /// </summary>
        public int CompareTo(SVec3decimal value)
        {
            return this.Length.CompareTo(value.Length);
        }

        #endregion

        #region IEquatable<SVec3decimal> Members

        public bool Equals(SVec3decimal obj)
        {
            return Equals(obj, m_tolerance);
        }

        #endregion
    }

    /// <summary>
    /// Lets a property grid expand the vector into X, Y and Z and edit it as text.
    /// </summary>
    public class SVec3decimalConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// String is the only source type added on top of what the base converter accepts.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }


        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (!(value is string))
                return base.ConvertFrom(context, culture, value);
            string text = value as string;
            try
            {
                string[] strArray = text.Split(',');
                // With fewer than three comma-separated parts, the text falls through to
                // base.ConvertFrom. Parts after the third are ignored.
                if (strArray.Length >= 3)
                {
                    SVec3decimal vec = new SVec3decimal();
                    decimal num;
                    // TryParse results are not checked, so a part that fails to parse leaves its
                    // component at 0; for example, "1,x,3" gives (1,0,3).
                    decimal.TryParse(strArray[0].Trim(), System.Globalization.NumberStyles.Number, CultureInfo.InvariantCulture, out num);
                    decimal num2;
                    decimal.TryParse(strArray[1].Trim(), System.Globalization.NumberStyles.Number, CultureInfo.InvariantCulture, out num2);
                    decimal num3;
                    decimal.TryParse(strArray[2].Trim(), System.Globalization.NumberStyles.Number, CultureInfo.InvariantCulture, out num3);
                    vec.X = num;
                    vec.Y = num2;
                    vec.Z = num3;
                    return vec;
                }
            }
            catch
            {
                // Any exception raised while splitting or parsing is rethrown as
                // ArgumentException, with the input text placed in the message.
                throw new ArgumentException(string.Format(culture, "Can not convert '{0}' type Person", value));
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {
            if (((destinationType == typeof(string)) && (value != null)) && (value is SVec3decimal))
            {
                SVec3decimal point = (SVec3decimal)value;
                // Uses the same separator and invariant culture as ConvertFrom, so the text
                // round-trips.
                return (point.X.ToString(CultureInfo.InvariantCulture) + "," + point.Y.ToString(CultureInfo.InvariantCulture) + "," + point.Z.ToString(CultureInfo.InvariantCulture));
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
