using System;
using System.ComponentModel;
using System.Globalization;


namespace Valnelio.Vector
{
    /// <summary>
    /// 2D (For OpenGL Vertex).
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(SVec2fConverter))]
    public struct SVec2f : IComparable<SVec2f>, IEquatable<SVec2f>
    {
        /// <summary>
        /// Absolute tolerance on the length of the difference, used by every equality path of this
        /// struct.
        /// </summary>
        const double m_tolerance = 1e-9;
        float vec0;
        float vec1;
        /// <summary>  
        /// Constructor.  
        /// </summary>  
        /// <param name="vector">float[vec0, vec1]</param>  
        public SVec2f(float[] vector)
        {
            if (vector == null)
            {
                throw new ArgumentNullException("vector");
            }

            // The array must hold at least two elements; a shorter one throws
            // IndexOutOfRangeException.
            vec0 = vector[0];
            vec1 = vector[1];
        }
        public SVec2f(SVec2f vector)
        {
            vec0 = (vector).vec0;
            vec1 = (vector).vec1;
        }
        public SVec2f(float x, float y)
        {
            vec0 = x;
            vec1 = y;
        }

        /// <summary>  
        /// Returns the dot product of the vector with the vector argument.  
        /// </summary>  
        /// <param name="vector">The vector.</param>  
        /// <returns>The dot product.</returns>  
        public double Dot(SVec2f vector)
        {
            // Products are taken in float and only the sum is widened to double, so float rounding
            // stays in the result.
            return ((vec0) * (vector.vec0) + (vec1) * (vector.vec1));
        }

        /// <summary>  
        /// Returns the length of the vector.  
        /// </summary>  
        /// <value>The length.</value>  
        [Browsable(false)]
        public double Length
        {
            get
            {
                return Math.Sqrt(LengthSquare);
            }
        }

        /// <summary>  
        /// Returns the length squared of the vector.  
        /// </summary>  
        /// <value>The length squared value.</value>  
        [Browsable(false)]
        public double LengthSquare
        {
            get
            {
                return ((vec0) * (vec0) + (vec1) * (vec1));
            }
        }

        /// <summary>  
        /// Negate the vector.  
        /// </summary>  
        public void Negate()
        {
            vec0 = -(vec0);
            vec1 = -(vec1);
        }

        /// <summary>  
        ///  Normalize this vector.  
        /// </summary>  
        /// <returns>Returns the length of this vector before normalization.</returns>  
        public double Normalize()
        {
            double length = Length;
            // A zero-length vector is left unchanged and 0 is returned, so no NaN results from
            // dividing by zero.
            if ((length) > 0.0)
            {
                (vec0) = (float)((vec0) / (length));
                (vec1) = (float)((vec1) / (length));
            }

            return length;
        }

        /// <summary>  
        /// Retrieves the values of the vector's components.  
        /// </summary>  
        /// <param name="x">The vector's x coordinate.</param>  
        /// <param name="y">The vector's y coordinate.</param>  
        public void GetValue(out float x, out float y)
        {
            x = vec0;
            y = vec1;

        }

        /// <summary>  
        /// Sets the value of vector's components.  
        /// </summary>  
        /// <param name="vector">float[vec0, vec1]</param>  
        public void SetValue(float[] vector)
        {
            if (vector == null)
            {
                throw new ArgumentNullException("vector");
            }

            vec0 = vector[0];
            vec1 = vector[1];
        }


        /// <summary>  
        /// Sets the value of vector's components.  
        /// </summary>  
        /// <param name="x">The x component.</param>  
        /// <param name="y">The y component.</param>  
        public void SetValue(float x, float y)
        {
            vec0 = x;
            vec1 = y;
        }

        /// <summary>  
        /// Sets the value of vector's components.  
        /// </summary>  
        /// <param name="x">The x component.</param>  
        /// <param name="y">The y component.</param>  
        public void SetValue(double x, double y)
        {
            vec0 = (float)x;
            vec1 = (float)y;
        }

        /// <summary>  
        /// Sets the value of vector's.  
        /// </summary>  
        /// <param name="vector">The vector value.</param>  
        public void SetValue(SVec2f vector)
        {
            vec0 = vector.vec0;
            vec1 = vector.vec1;
        }

        /// <summary>  
        /// The value of vector's components of the specified index.  
        /// <remarks>index 0 for vector's x coordinate, index 1 for y.</remarks>  
        /// </summary>  
        /// <value>vec0, vec1, or the value.</value>  
        public float this[int index]
        {
            get
            {
                if (index == 0)
                {
                    return vec0;
                }

                if (index == 1)
                {
                    return vec1;
                }
                // Only indices 0 and 1 are valid.
                throw new ArgumentOutOfRangeException();
            }
            set
            {
                if (index == 0)
                {
                    vec0 = value;
                }
                else if (index == 1)
                {
                    vec1 = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

        }

        /// <summary>  
        /// x coordinate.  
        /// </summary>  
        /// <value>vec0.</value>  
        public float X
        {
            get { return vec0; }
            set { vec0 = value; }
        }

        /// <summary>  
        /// y coordinate.  
        /// </summary>  
        /// <value>vec1.</value>  
        public float Y
        {
            get { return vec1; }
            set { vec1 = value; }
        }

        #region Operators
        /// <summary>  
        /// Scalar multiplication.  
        /// </summary>  
        /// <param name="vector">The vector.</param>  
        /// <param name="scalar">The scalar.</param>  
        /// <returns>New Vector2(vec0 * scalar, vec1 * scalar)</returns>  
        public static SVec2f operator *(SVec2f vector, double scalar)
        {
            return new SVec2f((float)(vector.vec0 * scalar), (float)(vector.vec1 * scalar));
        }

        /// <summary>  
        /// Scalar division.  
        /// </summary>  
        /// <param name="vector">The vector.</param>  
        /// <param name="scalar">The scalar.</param>  
        /// <returns>New Vector2(vec0 / scalar, vec1 / scalar)</returns>  
        public static SVec2f operator /(SVec2f vector, double scalar)
        {
            return new SVec2f((float)(vector.vec0 / scalar), (float)(vector.vec1 / scalar));
        }

        /// <summary>  
        ///  Vector's addition.  
        /// </summary>  
        /// <param name="vector1">The vector1.</param>  
        /// <param name="vector2">The vector2.</param>  
        /// <returns>New Vector2(vector1.vec0 + vector2.vec0, vector1.vec1 + vector2.vec1)</returns>  
        public static SVec2f operator +(SVec2f vector1, SVec2f vector2)
        {
            return new SVec2f((vector1.vec0 + vector2.vec0), (vector1.vec1 + vector2.vec1));
        }

        /// <summary>  
        ///  Vector's subtraction.  
        /// </summary>  
        /// <param name="vector1">The vector1.</param>  
        /// <param name="vector2">The vector2.</param>  
        /// <returns>New Vector2(vector1.vec0 - vector2.vec0, vector1.vec1 - vector2.vec1)</returns>  
        public static SVec2f operator -(SVec2f vector1, SVec2f vector2)
        {
            return new SVec2f((vector1.vec0 - vector2.vec0), (vector1.vec1 - vector2.vec1));
        }

        /// <summary>  
        ///Vector's equality.  
        /// </summary>  
        /// <param name="vector1">The vector1.</param>  
        /// <param name="vector2">The vector2.</param>  
        /// <returns>true or false</returns>  
        public static bool operator ==(SVec2f vector1, SVec2f vector2)
        {
            return vector1.Equals(vector2);
        }

        /// <summary>  
        /// Vector's non-equality.  
        /// </summary>  
        /// <param name="vector1">The vector1.</param>  
        /// <param name="vector2">The vector2.</param>  
        /// <returns>true or false</returns>  
        public static bool operator !=(SVec2f vector1, SVec2f vector2)
        {
            return (vector1.Equals(vector2) == false);
        }
        #endregion
        public bool Equals(SVec2f vector, double tolerance)
        {
            // True when the two points lie within tolerance of each other, e.g. (1,0) and
            // (1,1e-10) are equal under 1e-9.
            return (this - vector).Length <= tolerance;
        }

        public override bool Equals(object obj)
        {
            if (obj is SVec2f)
            {
                var a = (SVec2f)obj;
                return Equals(a, m_tolerance);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Equal vectors have lengths within 1e-9 of each other, yet those lengths can still
            // hash differently, so these hashes are not stable across near-equal values.
            return (Length).GetHashCode();
        }

        public override string ToString()
        {
            return " X:" + vec0 + " Y:" + vec1;
        }
        #region IComparable<Vector2> Members

        /// <summary>
        /// Orders by length only, so (1,0) and (0,1) compare as 0 even though Equals says they
        /// differ.
        /// </summary>
        public int CompareTo(SVec2f value)
        {
            return Length.CompareTo(value.Length);
        }

        #endregion

        #region IEquatable<Vector2> Members

        public bool Equals(SVec2f obj)
        {
            return Equals(obj, m_tolerance);
        }

        #endregion
    }


    public class SVec2fConverter : ExpandableObjectConverter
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
                    string[] segments = text.Split(',');

                    // IMPORTANT: VisualStudio.NET design-time sometimes calls code
                    // when it really shouldn't, and in this case it calls the TypeConverter
                    // when the dialog is still being pieced together, so the strings are either
                    // empty or don't quite contains what should be in the string when the
                    // dialog (and its widgets) are completely built.
                    if( (segments.Length >= 2) )
                    {
                        SVec2f val = new SVec2f();

                        // X value.
                        float n1 = 0f;
                        // An unparsable segment leaves its component at 0 instead of raising.
                        float.TryParse(segments[ 0 ].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out n1);

                        // Y value.
                        float n2 = 0;
                        float.TryParse(segments[ 1 ].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out n2);

                        val.X = n1;
                        val.Y = n2;

                        return val;
                    }
                }
                catch
                {
                    throw new ArgumentException(string.Format(culture, "Can not convert '{0}' type Person", value));
                }
            }


            // Strings with fewer than two segments go to the base converter.
            return base.ConvertFrom(context, culture, value);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ((destinationType == typeof(string)) && (value != null) && (value is SVec2f))
            {
                SVec2f val = (SVec2f)value;
                return val.X.ToString(CultureInfo.InvariantCulture) + "," + val.Y.ToString(CultureInfo.InvariantCulture);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
