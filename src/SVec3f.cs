using System;
using System.ComponentModel;
using System.Globalization;

namespace Valnelio.Vector
{
    /// <summary>
    /// 3D float vector struct
    /// </summary>
    [TypeConverter(typeof(SVec3fConverter)), Serializable]
    public struct SVec3f : IComparable<SVec3f>, IEquatable<SVec3f>
    {
        /// <summary>
        /// Used by Equals and ==, which compare the length of the difference, not each component.
        /// </summary>
        private const double m_tolerance = 1E-09;

        // values
#pragma warning disable
        private float vec0;
        private float vec1;
        private float vec2;

        #region メソッド

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="vector">vector</param>
        public SVec3f(SVec3d vector)
        {
            this.vec0 = (float)vector[0];
            this.vec1 = (float)vector[1];
            this.vec2 = (float)vector[2];
        }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="vector">vector</param>
        public SVec3f(float[] vector)
        {
            if (vector == null)
            {
                throw new ArgumentNullException("vector");
            }

            this.vec0 = vector[0];
            this.vec1 = vector[1];
            this.vec2 = vector[2];
        }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="vector">vector</param>
        public SVec3f(SVec3f vector)
        {
            this.vec0 = vector.vec0;
            this.vec1 = vector.vec1;
            this.vec2 = vector.vec2;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="x">x value</param>
        /// <param name="y">y value</param>
        /// <param name="z">z value</param>
        public SVec3f(float x, float y, float z)
        {
            this.vec0 = x;
            this.vec1 = y;
            this.vec2 = z;
        }

        /// <summary>
        /// Dot product
        /// </summary>
        /// <param name="vector">vector</param>
        /// <returns>return the result</returns>
        public double Dot(SVec3f vector)
        {
            // The products are summed in float, and only the result becomes double.
            return (double)(this.vec0 * vector.vec0 + this.vec1 * vector.vec1 + this.vec2 * vector.vec2);
        }

        /// <summary>
        /// Cross product
        /// </summary>
        /// <param name="vector">vector</param>
        /// <returns>return the result</returns>
        public SVec3f Cross(SVec3f vector)
        {
            return new SVec3f(
              this.vec1 * vector.vec2 - this.vec2 * vector.vec1,
              this.vec2 * vector.vec0 - this.vec0 * vector.vec2,
              this.vec0 * vector.vec1 - this.vec1 * vector.vec0);
        }

        /// <summary>
        /// calculate the length of the vector
        /// </summary>
        [Browsable(false)]
        public double Length
        {
            get { return System.Math.Sqrt(this.LengthSquare); }
        }

        /// <summary>
        /// calculate the length^2 of the vector
        /// </summary>
        [Browsable(false)]
        public double LengthSquare
        {
            get
            {
                return (double)(this.vec0 * this.vec0 + this.vec1 * this.vec1 + this.vec2 * this.vec2);
            }
        }

        /// <summary>
        /// inverse the vector
        /// </summary>
        public void Negate()
        {
            this.vec0 = -this.vec0;
            this.vec1 = -this.vec1;
            this.vec2 = -this.vec2;
        }

        /// <summary>
        /// Normalization
        /// </summary>
        /// <returns>Current length</returns>
        public double Normalize()
        {
            double length = this.Length;
            if (length > 0)
            {
                this.vec0 = (float)(this.vec0 / length);
                this.vec1 = (float)(this.vec1 / length);
                this.vec2 = (float)(this.vec2 / length);
            }

            return length;
        }

        /// <summary>
        /// Get values of x, y and z.
        /// </summary>
        /// <param name="x">x value</param>
        /// <param name="y">y value</param>
        /// <param name="z">z value</param>
        public void GetValue(out float x, out float y, out float z)
        {
            x = this.vec0;
            y = this.vec1;
            z = this.vec2;
        }

        /// <summary>
        /// Set values of array
        /// </summary>
        /// <param name="vector">array</param>
        public void SetValue(float[] vector)
        {
            if (vector == null)
            {
                throw new ArgumentNullException("vector");
            }

            this.vec0 = vector[0];
            this.vec1 = vector[1];
            this.vec2 = vector[2];
        }

        /// <summary>
        /// Set values x,y and z
        /// </summary>
        /// <param name="x">x value</param>
        /// <param name="y">y value</param>
        /// <param name="z">z value</param>
        public void SetValue(float x, float y, float z)
        {
            this.vec0 = x;
            this.vec1 = y;
            this.vec2 = z;
        }

        /// <summary>
        /// Set values x,y and z
        /// </summary>
        /// <param name="x">x value</param>
        /// <param name="y">y value</param>
        /// <param name="z">z value</param>
        public void SetValue(double x, double y, double z)
        {
            this.vec0 = (float)x;
            this.vec1 = (float)y;
            this.vec2 = (float)z;
        }

        /// <summary>
        /// Set a vector
        /// </summary>
        /// <param name="vector">vector</param>
        public void SetValue(SVec3f vector)
        {
            this.vec0 = vector.vec0;
            this.vec1 = vector.vec1;
            this.vec2 = vector.vec2;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// indexer
        /// </summary>
        public float this[int index]
        {
            get
            {
                if (index == 0)
                {
                    return this.vec0;
                }
                else if (index == 1)
                {
                    return this.vec1;
                }
                else if (index == 2)
                {
                    return this.vec2;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                if (index == 0)
                {
                    this.vec0 = value;
                }
                else if (index == 1)
                {
                    this.vec1 = value;
                }
                else if (index == 2)
                {
                    this.vec2 = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// x value
        /// </summary>
        public float X
        {
            get { return this.vec0; }
            set { this.vec0 = value; }
        }

        /// <summary>
        /// y value
        /// </summary>
        public float Y
        {
            get { return this.vec1; }
            set { this.vec1 = value; }
        }

        /// <summary>
        /// z value
        /// </summary>
        public float Z
        {
            get { return this.vec2; }
            set { this.vec2 = value; }
        }
        #endregion

        #region oprators

        /// <summary>
        /// Multiply
        /// Calculate of vector * scalar = new vector
        /// </summary>
        /// <param name="vector">vector</param>
        /// <param name="scalar">scalar</param>
        /// <returns>Returns calculated results</returns>
        public static SVec3f operator *(SVec3f vector, double scalar)
        {
            return new SVec3f(
                (float)(vector.vec0 * scalar), (float)(vector.vec1 * scalar), (float)(vector.vec2 * scalar));
        }

        /// <summary>
        /// Divide
        /// Calculate of vector / scalar = new vector
        /// </summary>
        /// <param name="vector">vector</param>
        /// <param name="scalar">scalar</param>
        /// <returns>Returns calculated results</returns>
        public static SVec3f operator /(SVec3f vector, double scalar)
        {
            return new SVec3f(
                (float)(vector.vec0 / scalar), (float)(vector.vec1 / scalar), (float)(vector.vec2 / scalar));
        }

        /// <summary>
        /// Plus
        /// Calculate of vector1 + vector2 = new vector
        /// </summary>
        /// <param name="vector1">vector</param>
        /// <param name="vector2">scalar</param>
        /// <returns>Returns calculated results</returns>
        public static SVec3f operator +(SVec3f vector1, SVec3f vector2)
        {
            return new SVec3f(
                vector1.vec0 + vector2.vec0, vector1.vec1 + vector2.vec1, vector1.vec2 + vector2.vec2);
        }

        /// <summary>
        /// Minus
        /// Calculate of vector1 - vector2 = new vector
        /// </summary>
        /// <param name="vector1">vector</param>
        /// <param name="vector2">scalar</param>
        /// <returns>Returns calculated results</returns>
        public static SVec3f operator -(SVec3f vector1, SVec3f vector2)
        {
            return new SVec3f(
                vector1.vec0 - vector2.vec0, vector1.vec1 - vector2.vec1, vector1.vec2 - vector2.vec2);
        }

        /// <summary>
        /// equal operator
        /// </summary>
        /// <param name="vector1">vector1</param>
        /// <param name="vector2">vector2</param>
        /// <returns>return the compare result</returns>
        public static bool operator ==(SVec3f vector1, SVec3f vector2)
        {
            return vector1.Equals(vector2);
        }

        /// <summary>
        /// unequal operator
        /// </summary>
        /// <param name="vector1">vector1</param>
        /// <param name="vector2">vector2</param>
        /// <returns>return the compare result</returns>
        public static bool operator !=(SVec3f vector1, SVec3f vector2)
        {
            return (!vector1.Equals(vector2));
        }
        #endregion

        #region override

        /// <summary>
        /// equal method
        /// </summary>
        /// <param name="vector">target</param>
        /// <param name="tolerance">tolerance</param>
        /// <returns>return the compare result</returns>
        public bool Equals(SVec3f vector, double tolerance)
        {
            double value = (this - vector).Length;
            return value <= tolerance;
        }

        /// <summary>
        /// equal
        /// </summary>
        /// <param name="other">vector</param>
        /// <returns>return the compare result</returns>
        public override bool Equals(object other)
        {
            if (other is SVec3f)
            {
                SVec3f vec = (SVec3f)other;
                return this.Equals(vec, m_tolerance);
            }
            return false;
        }

        /// <summary>
        /// get hash code
        /// </summary>
        /// <returns>return hash code</returns>
        public override int GetHashCode()
        {
            // Hashes the length, so vectors that are equal within tolerance but differ in length
            // can hash differently.
            return this.Length.GetHashCode();
        }

        /// <summary>
        /// convert to text
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return " X:" + this.vec0 + " Y:" + this.vec1 + " Z:" + this.vec2;
        }

        /// <summary>
        /// comparison
        /// </summary>
        /// <param name="other">vector</param>
        /// <returns>return the comparison result</returns>
        public int CompareTo(SVec3f other)
        {
            return this.Length.CompareTo(other.Length);
        }

        public bool Equals(SVec3f other)
        {
            return this.Equals(other, m_tolerance);
        }

        #endregion
    }

    public class SVec3fConverter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        //从字符串转换类型
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string strVal = value as string;
            if (strVal != null)
            {
                try
                {
                    /// 将 "0.1,0.1,0.1" 解释为 new SVec3f(0.1f, 0.1f, 0.1f)
                    string[] sVals = strVal.Split(new char[] { ',' });
                    // A string with fewer than three parts falls through to the base converter.
                    if (sVals.Length >= 3)
                    {
                        SVec3f pVal = new SVec3f();
                        float val1 = 0, val2 = 0, val3 = 0;
                        float.TryParse(sVals[0].Trim(), System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out val1);
                        float.TryParse(sVals[1].Trim(), System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out val2);
                        float.TryParse(sVals[2].Trim(), System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out val3);

                        pVal.X = val1;
                        pVal.Y = val2;
                        pVal.Z = val3;
                        return pVal;
                    }
                }
                catch
                {
                    throw new ArgumentException(string.Format(culture, "Can not convert '{0}' type Person", strVal));
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Joins X,Y,Z with commas in the invariant culture, the same format ConvertFrom reads.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value is SVec3f)
            {
                SVec3f pVal = (SVec3f)value;
                return pVal.X.ToString(CultureInfo.InvariantCulture) + "," + pVal.Y.ToString(CultureInfo.InvariantCulture) + "," + pVal.Z.ToString(CultureInfo.InvariantCulture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
