namespace Valnelio.Vector
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// 三维向量
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(SVec3dConverter))]
    public struct SVec3d : IComparable<SVec3d>, IEquatable<SVec3d>
    {
        /// <summary>
        /// Double-precision 3D vector. Its equality uses a distance tolerance rather than exact
        /// comparison.
        /// </summary>
        private double vec0;
        private double vec1;
        private double vec2;

        /// <summary>
        /// Absolute distance under which two vectors count as equal in Equals and ==.
        /// </summary>
        private const double m_tolerance = 1e-09;
        /// <summary>
        /// Instantiates a new instance of the Vec3 class using the given x,y,z values.
        /// </summary>
        /// <param name="vector">Contains the x,y,z values to initialize the vector.</param>
        public SVec3d(double[] vector)
        {
            // Only null is rejected. An array with fewer than three elements throws
            // IndexOutOfRangeException, and elements past index 2 are ignored.
            if (vector == null)
            {
                throw new ArgumentNullException("vector");
            }
            this.vec0 = vector[0];
            this.vec1 = vector[1];
            this.vec2 = vector[2];
        }
        /// <summary>
        /// Instantiates a new instance of the Vec3 class using the given Vec2 x,y and z .
        /// </summary>
        /// <param name="vec">Contains the x,y,z values to initialize the vector.</param>
        public SVec3d(SVec2d vec,double z)
        {
            // Takes X and Y from the 2D vector through its indexer, and Z from the argument.
            this.vec0 = vec[0];
            this.vec1 = vec[1];
            this.vec2 = z;
        }
        /// <summary>
        /// Instantiates a new instance of the Vec3d class using the given vector.
        /// </summary>
        /// <param name="vector">An SVec3d to get the values from.</param>
        public SVec3d(SVec3d vector)
        {
            this.vec0 = vector.vec0;
            this.vec1 = vector.vec1;
            this.vec2 = vector.vec2;
        }
        /// <summary>
        /// Instantiates a new instance of the Vec3 class using the given x, y, z values.
        /// </summary>
        /// <param name="x">The X value of the vector.</param>
        /// <param name="y">The Y value of the vector.</param>
        /// <param name="z">The Z value of the vector.</param>
        public SVec3d(double x, double y, double z)
        {
            this.vec0 = x;
            this.vec1 = y;
            this.vec2 = z;
        }


        /// <summary>
        /// 点积
        /// 返回向量与另一向量的点积。
        /// </summary>
        /// <param name="vector">The other vector to find the dot product with.</param>
        /// <returns>The dot product of the two vectors.</returns>
        public double Dot(SVec3d vector)
        {
            return (this.vec0 * vector.vec0 + this.vec1 * vector.vec1 + this.vec2 * vector.vec2);
        }
        /// <summary>
        /// 叉乘
        /// 返回向量与另一向量的叉积。
        /// </summary>
        /// <param name="vector">The other vector to find the cross product with.</param>
        /// <returns>The cross product of the two vectors.</returns>
        public SVec3d Cross(SVec3d vector)
        {
            // Right-handed cross product. (1,0,0) x (0,1,0) gives (0,0,1).
            return new SVec3d(this.vec1 * vector.vec2 - this.vec2 * vector.vec1, this.vec2 * vector.vec0 - this.vec0 * vector.vec2, this.vec0 * vector.vec1 - this.vec1 * vector.vec0);
        }
        /// <summary>
        /// 返回向量的长度。
        /// </summary>
        [Browsable(false)]
        public double Length
        {
            // For (3,4,0) this is 5.
            get { return Math.Sqrt(this.LengthSquare); }
        }
        /// <summary>
        /// 返回长度的平方
        /// </summary>
        [Browsable(false)]
        public double LengthSquare
        {
            get { return this.vec0 * this.vec0 + this.vec1 * this.vec1 + this.vec2 * this.vec2; }
        }

        /// <summary>
        /// 向量求反方向，相当于向量*-1
        /// </summary>
        public void Negate()
        {
            this.vec0 = -this.vec0;
            this.vec1 = -this.vec1;
            this.vec2 = -this.vec2;
        }

        /// <summary>
        /// 规范化向量
        /// 使之成为单位向量，并返回原长度
        /// </summary>
        /// <returns>The length of the original vector.</returns>
        public double Normalize()
        {
            double length = this.Length;
            // A zero vector is left unchanged, with no division by zero, and 0 is returned.
            // Callers should check the return value before relying on unit length.
            if (length > 0.0)
            {
                this.vec0 = this.vec0 / length;
                this.vec1 = this.vec1 / length;
                this.vec2 = this.vec2 / length;
            }
            return length;
        }

        /// <summary>
        /// Sets the x,y,z values from the vector to the three parameters.
        /// </summary>
        /// <param name="x">The X value to set to.</param>
        /// <param name="y">The Y value to set to.</param>
        /// <param name="z">The Z value to set to.</param>
        public void GetValue(out double x, out double y, out double z)
        {
            x = this.vec0;
            y = this.vec1;
            z = this.vec2;
        }

        /// <summary>
        /// 赋值
        /// Sets the x,y,z values using the given x,y,z values.
        /// </summary>
        /// <param name="vector">Contains the x,y,z values to initialize the vector.</param>
        public void SetValue(double[] vector)
        {
            // Same rule as the array constructor: null throws, and short arrays throw on the
            // missing index.
            if (vector == null)
            {
                throw new ArgumentNullException("vector");
            }
            this.vec0 = vector[0];
            this.vec1 = vector[1];
            this.vec2 = vector[2];
        }
        /// <summary>
        /// Sets the x,y,z values using the given x,y and z values.
        /// </summary>
        /// <param name="x">Sets the X value.</param>
        /// <param name="y">Sets the Y value.</param>
        /// <param name="z">Sets the Z value.</param>
        public void SetValue(double x, double y, double z)
        {
            this.vec0 = x;
            this.vec1 = y;
            this.vec2 = z;
        }
        /// <summary>
        /// Sets the x,y,z values using the given Vec3d.
        /// </summary>
        /// <param name="vector">The vector to set the x,y and z values with.</param>
        public void SetValue(SVec3d vector)
        {
            this.vec0 = vector.vec0;
            this.vec1 = vector.vec1;
            this.vec2 = vector.vec2;
        }

        /// <summary>
        /// 用数组访问属性
        /// Indexer for the x,y,z values. 0 = x, 1 = y, 2 = z, 
        /// all other values throw an exception.
        /// </summary>
        public double this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        {
                            return this.vec0;
                        }
                    case 1:
                        {
                            return this.vec1;
                        }
                    case 2:
                        {
                            return this.vec2;
                        }
                }
                // Any index other than 0, 1 or 2 throws. Both get and set follow this rule.
                throw new ArgumentOutOfRangeException();
            }
            set
            {
                switch (index)
                {
                    case 0:
                        {
                            this.vec0 = value;
                            return;
                        }
                    case 1:
                        {
                            this.vec1 = value;
                            return;
                        }
                    case 2:
                        {
                            this.vec2 = value;
                            return;
                        }
                }
                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Gets or sets the x value of the vector.
        /// </summary>
        public double X
        {
            get { return this.vec0; }
            set { this.vec0 = value; }
        }

        /// <summary>
        /// Gets or sets the y value of the vector.
        /// </summary>
        public double Y
        {
            get { return this.vec1; }
            set { this.vec1 = value; }
        }

        /// <summary>
        /// Gets or sets the z value of the vector.
        /// </summary>
        public double Z
        {
            get { return this.vec2; }
            set { this.vec2 = value; }
        }

        /// <summary>
        /// 向量乘以标量
        /// Multiplies a vector by a scalar value.
        /// </summary>
        /// <param name="vector">The vector to multiply.</param>
        /// <param name="scalar">The scalar value to multiply with.</param>
        /// <returns>The resulting vector.</returns>
        public static SVec3d operator *(SVec3d vector, double scalar)
        {
            return new SVec3d(vector.vec0 * scalar, vector.vec1 * scalar, vector.vec2 * scalar);
        }
        /// <summary>
        /// 向量除以标量
        /// Divides a vector by a scalar value.
        /// </summary>
        /// <param name="vector">The vector to divide.</param>
        /// <param name="scalar">The scalar value to divide with.</param>
        /// <returns>The resulting vector.</returns>
        public static SVec3d operator /(SVec3d vector, double scalar)
        {
            // Division by zero is not guarded. It yields infinities or NaN in line with IEEE
            // rules.
            return new SVec3d(vector.vec0 / scalar, vector.vec1 / scalar, vector.vec2 / scalar);
        }
        /// <summary>
        /// Adds two vector together.
        /// </summary>
        /// <param name="vector1">The first vector to add.</param>
        /// <param name="vector2">The second vector to add.</param>
        /// <returns>The resulting vector.</returns>
        public static SVec3d operator +(SVec3d vector1, SVec3d vector2)
        {
            return new SVec3d(vector1.vec0 + vector2.vec0, vector1.vec1 + vector2.vec1, vector1.vec2 + vector2.vec2);
        }
        /// <summary>
        /// 向量相减
        /// Subtracts two vector together.
        /// </summary>
        /// <param name="vector1">The first vector to subtract.</param>
        /// <param name="vector2">The second vector to subtract.</param>
        /// <returns>The resulting vector.</returns>
        public static SVec3d operator -(SVec3d vector1, SVec3d vector2)
        {
            return new SVec3d(vector1.vec0 - vector2.vec0, vector1.vec1 - vector2.vec1, vector1.vec2 - vector2.vec2);
        }


        public static bool operator ==(SVec3d vector1, SVec3d vector2)
        {
            return vector1.Equals(vector2);
        }

        public static bool operator !=(SVec3d vector1, SVec3d vector2)
        {
            return !vector1.Equals(vector2);
        }

        public bool Equals(SVec3d vector, double tolerance)
        {
            // The vectors count as equal when the distance between them is at most the tolerance.
            // This is not transitive: a may equal b and b equal c while a does not equal c.
            return (this - vector).Length <= tolerance;
        }
        public override bool Equals(object obj)
        {
            if (obj is SVec3d)
            {
                SVec3d vec = (SVec3d)obj;
                // == and both Equals overloads share this 1e-9 tolerance.
                return this.Equals(vec, m_tolerance);
            }
            return false;
        }
        public override int GetHashCode()
        {
            // Hashes by length, so vectors with the same length share a hash. Vectors that Equals
            // treats as equal can still differ in length by up to 1e-9 and hash differently, so
            // hashed collections may not find them.
            return this.Length.GetHashCode();
        }
        public override string ToString()
        {
            return " X:" + this.vec0 + " Y:" + this.vec1 + " Z:" + this.vec2;
        }

        #region IComparable<SVec3d> 成员

        public int CompareTo(SVec3d value)
        {
            // Orders by magnitude only. Opposite vectors such as (1,0,0) and (-1,0,0) compare as
            // 0, but Equals says they differ.
            return this.Length.CompareTo(value.Length);
        }
        #endregion

        #region IEquatable<SVec3d> 成员

        public bool Equals(SVec3d obj)
        {
            return this.Equals(obj, m_tolerance);
        }

        #endregion
    }
}
