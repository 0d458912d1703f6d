/*
 * Three-component integer vector whose lengths and dot products are computed in double, with an
 * int-rounding Normalize and scalar operators that truncate back to int. Equality is a distance
 * test against a tolerance, which for integer components amounts to exact equality, while hashing
 * and ordering use only the length. A type converter reads and writes the vector as
 * comma-separated integers in the supplied culture.
 */
using System;

namespace Valnelio.Vector
{
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(Valnelio.Vector.SVec3i32Converter))]
    public struct SVec3i32 : IComparable<SVec3i32>, IEquatable<SVec3i32>
    {
        /// <summary>
        /// Throws for null; the array must hold at least three elements, and any beyond the third
        /// are ignored.
        /// </summary>
        public SVec3i32(int[] vector)
        {
            if (vector == null)
            {
                throw new System.ArgumentNullException("vector");
            }
            vec0 = vector[0];
            vec1 = vector[1];
            vec2 = vector[2];
        }

        /// <summary>
        /// copy constructor
        /// </summary>
        /// <param name="vector"></param>
        public SVec3i32(SVec3i32 vector)
        {
            vec0 = vector.vec0;
            vec1 = vector.vec1;
            vec2 = vector.vec2;
        }
        public SVec3i32(int x, int y, int z)
        {
            vec0 = x;
            vec1 = y;
            vec2 = z;
        }

        /// <summary>
        /// dot product
        /// </summary>
        /// <param name="vector"></param>
        /// <returns></returns>
        public double Dot(SVec3i32 vector)
        {
            // Each product is taken in double so that large components do not overflow int; e.g.
            // 50000 × 50000 = 2.5e9 is above int.MaxValue.
            return (double)vec0 * vector.vec0 + (double)vec1 * vector.vec1 + (double)vec2 * vector.vec2;
        }

        /// <summary>
        /// cross product
        /// </summary>
        /// <param name="vector"></param>
        /// <returns></returns>
        public SVec3i32 Cross(SVec3i32 vector)
        {
            // Unlike Dot, these products use int arithmetic, so components of large magnitude can
            // overflow.
            return new SVec3i32(
                vec1 * vector.vec2 - vec2 * vector.vec1,
                vec2 * vector.vec0 - vec0 * vector.vec2,
                vec0 * vector.vec1 - vec1 * vector.vec0
                );
        }

        [System.ComponentModel.Browsable(false)]
        public double Length { get { return Math.Sqrt(LengthSquare); } }

        [System.ComponentModel.Browsable(false)]
        public double LengthSquare { get { return (double)vec0 * vec0 + (double)vec1 * vec1 + (double)vec2 * vec2; } }
        public void Negate()
        {
            vec0 = -vec0;
            vec1 = -vec1;
            vec2 = -vec2;
        }

        /// <summary>
        /// if the length of the vector is 0 then do not update anything
        /// </summary>
        /// <returns></returns>
        public double Normalize()
        {
            double norm = Length;

            if (norm > 0)
            {
                // Each quotient lies in [−1, 1] before rounding, so the result has components −1,
                // 0 or 1; e.g. (3,4,0) has norm 5, becomes (1,1,0), and 5 is returned.
                vec0 = (int)Math.Round(vec0 / norm, MidpointRounding.AwayFromZero);
                vec1 = (int)Math.Round(vec1 / norm, MidpointRounding.AwayFromZero);
                vec2 = (int)Math.Round(vec2 / norm, MidpointRounding.AwayFromZero);
            }

            return norm;
        }

        public void GetValue(out int x, out int y, out int z)
        {
            x = vec0;
            y = vec1;
            z = vec2;
        }
        public void SetValue(int[] vector)
        {
            if (vector == null)
            {
                throw new System.ArgumentNullException("vector");
            }
            vec0 = vector[0];
            vec1 = vector[1];
            vec2 = vector[2];
        }
        public void SetValue(int x, int y, int z)
        {
            vec0 = x;
            vec1 = y;
            vec2 = z;
        }
        public void SetValue(double x, double y, double z)
        {
            // Casting truncates toward zero, so 2.9 becomes 2 and −2.9 becomes −2.
            vec0 = (int)x;
            vec1 = (int)y;
            vec2 = (int)z;
        }
        public void SetValue(SVec3i32 vector)
        {
            vec0 = vector.vec0;
            vec1 = vector.vec1;
            vec2 = vector.vec2;
        }

        /// <summary>
        /// Indexes 0, 1 and 2 map to X, Y and Z; any other index throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int this[int index]
        {
            get
            {
                if (index == 0) return vec0;
                if (index == 1) return vec1;
                if (index == 2) return vec2;
                throw new ArgumentOutOfRangeException();
            }
            set
            {
                if (index == 0) vec0 = value;
                else if (index == 1) vec1 = value;
                else if (index == 2) vec2 = value;
                else throw new System.ArgumentOutOfRangeException();
            }
        }
        public int X { get { return vec0; } set { vec0 = value; } }
        public int Y { get { return vec1; } set { vec1 = value; } }
        public int Z { get { return vec2; } set { vec2 = value; } }
        public static SVec3i32 operator *(SVec3i32 vector, double scalar)
        {
            // Each product truncates toward zero; e.g. (3,5,7) × 0.5 gives (1,2,3).
            return new SVec3i32(
            (int)(vector.vec0 * scalar),
            (int)(vector.vec1 * scalar),
            (int)(vector.vec2 * scalar));
        }

        public static SVec3i32 operator /(SVec3i32 vector, double scalar)
        {
            return new SVec3i32(
                (int)(vector.vec0 / scalar),
                (int)(vector.vec1 / scalar),
                (int)(vector.vec2 / scalar));
        }

        public static SVec3i32 operator +(SVec3i32 vector1, SVec3i32 vector2)
        {
            return new SVec3i32(
            vector1.vec0 + vector2.vec0,
            vector1.vec1 + vector2.vec1,
            vector1.vec2 + vector2.vec2);
        }

        public static SVec3i32 operator -(SVec3i32 vector1, SVec3i32 vector2)
        {
            return new SVec3i32(
            vector1.vec0 - vector2.vec0,
            vector1.vec1 - vector2.vec1,
            vector1.vec2 - vector2.vec2);
        }
        public static bool operator ==(SVec3i32 vector1, SVec3i32 vector2)
        {
            return vector1.Equals(vector2);
        }
        public static bool operator !=(SVec3i32 vector1, SVec3i32 vector2)
        {
            return !vector1.Equals(vector2);
        }
        const double m_tolerance = 1e-9;
        public bool Equals(SVec3i32 vector, double tolerance)
        {
            // Any nonzero integer difference has length at least 1, so with the default tolerance
            // of 1e-9 this holds only for identical vectors, while a tolerance of 1 would also
            // accept neighbours one step apart.
            return (this - vector).Length <= tolerance;
        }
        public override bool Equals(object obj)
        {
            if (obj is SVec3i32)
            {
                var v = (SVec3i32)obj;
                return Equals(v, m_tolerance);
            }
            return false;
        }
        public override int GetHashCode()
        {
            // Hashing by length gives equal vectors equal hashes, but all vectors of one length,
            // such as (1,0,0) and (0,1,0), collide.
            return Length.GetHashCode();
        }
        public override string ToString()
        {
            return " X:" + vec0 + " Y:" + vec1 + " Z:" + vec2;
        }

        public int CompareTo(SVec3i32 value)
        {
            // Ordering by length alone makes distinct vectors of equal length compare as 0, even
            // though Equals is false for them.
            return Length.CompareTo(value.Length);
        }

        public bool Equals(SVec3i32 obj)
        {
            return Equals(obj, m_tolerance);
        }
        int vec0, vec1, vec2;
    }
    public class SVec3i32Converter : System.ComponentModel.ExpandableObjectConverter
    {
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Only strings are parsed here; other inputs go to the base converter.
            var parse_data = value as string;
            if (parse_data != null)
            {
                try
                {
                    var ret = parse_data.Split(',');
                    // At least three fields are needed; any beyond the third are ignored, and
                    // fewer fields fall through to the base converter.
                    if (ret.Length >= 3)
                    {
                        var q = new SVec3i32();

                        int x1 = 0;
                        // Parsing uses the supplied culture, the same one ConvertTo formats with;
                        // a field that fails to parse becomes 0 because TryParse writes 0 on
                        // failure.
                        int.TryParse(ret[0].Trim(), System.Globalization.NumberStyles.Integer, culture, out x1);
                        int y1 = 0;
                        int.TryParse(ret[1].Trim(), System.Globalization.NumberStyles.Integer, culture, out y1);
                        int z1 = 0;
                        int.TryParse(ret[2].Trim(), System.Globalization.NumberStyles.Integer, culture, out z1);

                        q.X = x1;
                        q.Y = y1;
                        q.Z = z1;
                        return q;
                    }
                }
                catch
                {
                    // Exceptions raised during parsing are rethrown as an ArgumentException that
                    // quotes the input.
                    throw new System.ArgumentException(string.Format(culture, "Can not convert '{0}' type Person", parse_data));
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if ((destinationType == typeof(string)) && (value != null) &&
            value is SVec3i32)
            {
                var vec = (SVec3i32)value;
                // Output is "X,Y,Z" with no spaces, which ConvertFrom reads back after trimming
                // each field.
                return vec.X.ToString(culture) + "," + vec.Y.ToString(culture) + "," + vec.Z.ToString(culture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

}
