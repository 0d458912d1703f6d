/*
 * Four-component integer vector built on the same pattern as SVec3i32, with an added W component.
 * It computes the dot product and length in double, rounds to int in Normalize and truncates in
 * its scalar operators. Equality is a tolerance-based distance test, and hashing and ordering rely
 * on length only.
 */
using System;

namespace Valnelio.Vector
{
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(Valnelio.Vector.SVec4i32Converter))]
    public struct SVec4i32 : IComparable<SVec4i32>, IEquatable<SVec4i32>
    {
        /// <summary>
        /// Throws for null; the array needs at least four elements, and the rest are ignored.
        /// </summary>
        public SVec4i32(int[] vector)
        {
            if (vector == null)
            {
                throw new System.ArgumentNullException("vector");
            }
            vec0 = vector[0];
            vec1 = vector[1];
            vec2 = vector[2];
            vec3 = vector[3];
        }
        /// <summary>
        /// copy constructor
        /// </summary>
        /// <param name="vector"></param>
        public SVec4i32(SVec4i32 vector)
        {
            vec0 = vector.vec0;
            vec1 = vector.vec1;
            vec2 = vector.vec2;
            vec3 = vector.vec3;
        }
        public SVec4i32(int x, int y, int z, int w)
        {
            vec0 = x;
            vec1 = y;
            vec2 = z;
            vec3 = w;
        }

        /// <summary>
        /// dot product
        /// </summary>
        /// <param name="vector"></param>
        /// <returns></returns>
        public double Dot(SVec4i32 vector)
        {
            // Products are formed in double, so e.g. four components of 60000 sum to 1.44e10
            // without int overflow.
            return (double)vec0 * vector.vec0 + (double)vec1 * vector.vec1 + (double)vec2 * vector.vec2 + (double)vec3 * vector.vec3;
        }
        [System.ComponentModel.Browsable(false)]
        public double Length { get { return Math.Sqrt(LengthSquare); } }
        [System.ComponentModel.Browsable(false)]
        public double LengthSquare { get { return (double)vec0 * vec0 + (double)vec1 * vec1 + (double)vec2 * vec2 + (double)vec3 * vec3; } }

        public void Negate()
        {
            vec0 = -vec0;
            vec1 = -vec1;
            vec2 = -vec2;
            vec3 = -vec3;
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
                // Each component divided by the norm lies in [−1, 1] before rounding; e.g.
                // (1,1,1,1) has norm 2, every quotient is 0.5 and rounds away from zero to 1, so
                // the vector stays (1,1,1,1) and 2 is returned.
                vec0 = (int)Math.Round(vec0 / norm, MidpointRounding.AwayFromZero);
                vec1 = (int)Math.Round(vec1 / norm, MidpointRounding.AwayFromZero);
                vec2 = (int)Math.Round(vec2 / norm, MidpointRounding.AwayFromZero);
                vec3 = (int)Math.Round(vec3 / norm, MidpointRounding.AwayFromZero);
            }
            return norm;
        }

        public void GetValue(out int x, out int y, out int z, out int w)
        {
            x = vec0;
            y = vec1;
            z = vec2;
            w = vec3;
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
            vec3 = vector[3];
        }
        public void SetValue(int x, int y, int z, int w)
        {
            vec0 = x;
            vec1 = y;
            vec2 = z;
            vec3 = w;
        }
        public void SetValue(double x, double y, double z, double w)
        {
            // Truncates toward zero, so 1.7 becomes 1 and −1.7 becomes −1.
            vec0 = (int)x;
            vec1 = (int)y;
            vec2 = (int)z;
            vec3 = (int)w;
        }
        public void SetValue(SVec4i32 vector)
        {
            vec0 = vector.vec0;
            vec1 = vector.vec1;
            vec2 = vector.vec2;
            vec3 = vector.vec3;
        }

        /// <summary>
        /// Indexes 0 to 3 map to X, Y, Z and W; any other index throws ArgumentOutOfRangeException.
        /// </summary>
        public int this[int index]
        {
            get
            {
                if (index == 0) return vec0;
                if (index == 1) return vec1;
                if (index == 2) return vec2;
                if (index == 3) return vec3;
                throw new ArgumentOutOfRangeException();
            }
            set
            {
                if (index == 0) vec0 = value;
                else if (index == 1) vec1 = value;
                else if (index == 2) vec2 = value;
                else if (index == 3) vec3 = value;
                else throw new System.ArgumentOutOfRangeException();
            }
        }
        public int X { get { return vec0; } set { vec0 = value; } }
        public int Y { get { return vec1; } set { vec1 = value; } }
        public int Z { get { return vec2; } set { vec2 = value; } }
        public int W { get { return vec3; } set { vec3 = value; } }

        public static SVec4i32 operator *(SVec4i32 vector, double scalar)
        {
            // Results truncate toward zero; e.g. (1,2,3,4) × 1.5 gives (1,3,4,6).
            return new SVec4i32(
            (int)(vector.vec0 * scalar),
            (int)(vector.vec1 * scalar),
            (int)(vector.vec2 * scalar),
            (int)(vector.vec3 * scalar));
        }

        public static SVec4i32 operator /(SVec4i32 vector, double scalar)
        {
            // Division also truncates; e.g. (7,−7,1,0) / 2 gives (3,−3,0,0).
            return new SVec4i32(
                (int)(vector.vec0 / scalar),
                (int)(vector.vec1 / scalar),
                (int)(vector.vec2 / scalar),
                (int)(vector.vec3 / scalar));
        }

        /// <summary>
        /// Sums use int arithmetic, so components of large magnitude can overflow.
        /// </summary>
        public static SVec4i32 operator +(SVec4i32 vector1, SVec4i32 vector2)
        {
            return new SVec4i32(
            vector1.vec0 + vector2.vec0,
            vector1.vec1 + vector2.vec1,
            vector1.vec2 + vector2.vec2,
            vector1.vec3 + vector2.vec3);
        }

        public static SVec4i32 operator -(SVec4i32 vector1, SVec4i32 vector2)
        {
            return new SVec4i32(
            vector1.vec0 - vector2.vec0,
            vector1.vec1 - vector2.vec1,
            vector1.vec2 - vector2.vec2,
            vector1.vec3 - vector2.vec3);
        }
        public static bool operator ==(SVec4i32 vector1, SVec4i32 vector2)
        {
            return vector1.Equals(vector2);
        }
        public static bool operator !=(SVec4i32 vector1, SVec4i32 vector2)
        {
            return !vector1.Equals(vector2);
        }
        const double m_tolerance = 1e-9;
        public bool Equals(SVec4i32 vector, double tolerance)
        {
            // Integer differences have length 0 or at least 1, so the default tolerance of 1e-9
            // accepts only identical vectors.
            return (this - vector).Length <= tolerance;
        }

        public override bool Equals(object obj)
        {
            if (obj is SVec4i32)
            {
                var v = (SVec4i32)obj;
                return Equals(v, m_tolerance);
            }
            return false;
        }
        public override int GetHashCode()
        {
            // Equal vectors share a hash because it depends only on length; vectors of the same
            // length, e.g. (2,0,0,0) and (0,0,0,2), collide.
            return Length.GetHashCode();
        }
        public override string ToString()
        {
            return " X:" + vec0 + " Y:" + vec1 + " Z:" + vec2 + " W:" + vec3;
        }
        int vec0, vec1, vec2, vec3;
        public int CompareTo(SVec4i32 value)
        {
            // Compares lengths only, so distinct vectors of equal length compare as 0.
            return Length.CompareTo(value.Length);
        }

        public bool Equals(SVec4i32 obj)
        {
            return Equals(obj, m_tolerance);
        }
    }

}
