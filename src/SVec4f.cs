using System;
using System.ComponentModel;

namespace Valnelio.Vector
{
	/// <summary>
	/// float series Vector
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(SVec4fConverter))]
	public struct SVec4f : IComparable<SVec4f>, IEquatable<SVec4f>
	{
		/// <summary>
		/// This is the largest Euclidean distance at which two vectors still compare equal.
		/// </summary>
		private const double m_tolerance = 1e-9;

		private float vec0, vec1, vec2, vec3;

		/// <summary>
		/// Cloneのconstructor
		/// </summary>
		/// <param name="vector">Vector</param>
		public SVec4f(float[] vector)
		{
			// The array needs at least four elements, or the indexing throws.
			if (vector == null) throw new ArgumentNullException("vector");
			this.vec0 = vector[0];
			this.vec1 = vector[1];
			this.vec2 = vector[2];
			this.vec3 = vector[3];
		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		/// <param name="vector"></param>
		public SVec4f(SVec4f vector)
		{
			this.vec0 = vector.vec0;
			this.vec1 = vector.vec1;
			this.vec2 = vector.vec2;
			this.vec3 = vector.vec3;
		}

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="x">X coordinate</param>
		/// <param name="y">Y coordinate</param>
		/// <param name="z">Z coordinate</param>
		/// <param name="w">W component</param>
		public SVec4f(float x, float y, float z, float w)
		{
			this.vec0 = x;
			this.vec1 = y;
			this.vec2 = z;
			this.vec3 = w;
		}

		public double Dot(SVec4f vector)
		{
			// The products are float products, widened to double only for the sum.
			return (((this.vec0 * vector.vec0) + (this.vec1 * vector.vec1)) + (this.vec2 * vector.vec2) + (this.vec3 * vector.vec3));
		}

		/// <summary>
		/// The length magnitude of SVec4f.
		/// </summary>
		[Browsable(false)]
		public double Length
		{
			get
			{
				return Math.Sqrt(this.LengthSquare);
			}
		}

		/// <summary>
		/// The squared magnitude of the SVec4f.
		/// </summary>
		[Browsable(false)]
		public double LengthSquare
		{
			get
			{
				return (((this.vec0 * this.vec0) + (this.vec1 * this.vec1)) + (this.vec2 * this.vec2) + (this.vec3 * this.vec3));
			}
		}

		/// <summary>
		/// Negate the vector.
		/// </summary>
		public void Negate()
		{
			this.vec0 = -this.vec0;
			this.vec1 = -this.vec1;
			this.vec2 = -this.vec2;
			this.vec3 = -this.vec3;
		}

		/// <summary>
		/// Normalizes the vector.
		/// </summary>
		public double Normalize()
		{
			// Returns the length before normalizing. A zero vector is left unchanged and returns
			// 0.
			double length = this.Length;
			if (length > 0)
			{
				this.vec0 = (float)(this.vec0 / length);
				this.vec1 = (float)(this.vec1 / length);
				this.vec2 = (float)(this.vec2 / length);
				this.vec3 = (float)(this.vec3 / length);
			}
			return length;
		}

		/// <summary>
		/// Gets the value of the vector.
		/// </summary>
		/// <param name="x">X value.</param>
		/// <param name="y">Y value.</param>
		/// <param name="z">Z value.</param>
		/// <param name="w">W value.</param>
		public void GetValue(out float x, out float y, out float z, out float w)
		{
			// 出力引数
			x = this.vec0;
			y = this.vec1;
			z = this.vec2;
			w = this.vec3;
		}


		/// <summary>
		/// Sets the value of the vector, using an array of four floats.
		/// </summary>
		/// <param name="vector">Sets the value of the vector.</param>
		public void SetValue(float[] vector)
		{
			if (vector == null) throw new ArgumentNullException("vector");
			this.vec0 = vector[0];
			this.vec1 = vector[1];
			this.vec2 = vector[2];
			this.vec3 = vector[3];
		}

		/// <summary>
		/// Sets the value of the vector, using four floats.
		/// </summary>
		/// <param name="x">New X value.</param>
		/// <param name="y">New Y value.</param>
		/// <param name="z">New Z value.</param>
		/// <param name="w">New W value.</param>
		public void SetValue(float x, float y, float z, float w)
		{
			this.vec0 = x;
			this.vec1 = y;
			this.vec2 = z;
			this.vec3 = w;
		}

		/// <summary>
		/// Sets the value of the vector, using four doubles.
		/// </summary>
		/// <param name="x">New X value.</param>
		/// <param name="y">New Y value.</param>
		/// <param name="z">New Z value.</param>
		/// <param name="w">New W value.</param>
		public void SetValue(double x, double y, double z, double w)
		{
			this.vec0 = (float)x;
			this.vec1 = (float)y;
			this.vec2 = (float)z;
			this.vec3 = (float)w;
		}

		/// <summary>
		/// Sets the value of the vector, using an SVec4f.
		/// </summary>
		/// <param name="vector">Value to use to set the SVec4f.</param>
		public void SetValue(SVec4f vector)
		{
			this.vec0 = vector.vec0;
			this.vec1 = vector.vec1;
			this.vec2 = vector.vec2;
			this.vec3 = vector.vec3;
		}

		/// <summary>
		/// Access to individual components of the vector.
		/// </summary>
		/// <param name="index">Vector index. Valid values are 0 for X, 1 for Y, 2 for Z, and 3 for W. </param>
		/// <returns>The value of the vector at the given index.</returns>
		public float this[int index]
		{
			get
			{
				// Only indices 0 to 3 are valid. Any other index throws on both get and set.
				if (index == 0) return this.vec0;
				if (index == 1) return this.vec1;
				if (index == 2) return this.vec2;
				if (index == 3) return this.vec3;
				throw new ArgumentOutOfRangeException();
			}
			set
			{
				if (index == 0) { this.vec0 = value; return; }
				if (index == 1) { this.vec1 = value; return; }
				if (index == 2) { this.vec2 = value; return; }
				if (index == 3) { this.vec3 = value; return; }
				throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Vector X value.
		/// </summary>
		public float X
		{
			set
			{
				this.vec0 = value;
			}
			get
			{
				return this.vec0;
			}
		}

		/// <summary>
		/// Vector Y value.
		/// </summary>
		public float Y
		{
			set
			{
				this.vec1 = value;
			}
			get
			{
				return this.vec1;
			}
		}

		/// <summary>
		/// Vector Z value.
		/// </summary>
		public float Z
		{
			set
			{
				this.vec2 = value;
			}
			get
			{
				return this.vec2;
			}
		}


		/// <summary>
		/// Vector W value.
		/// </summary>
		public float W
		{
			set
			{
				this.vec3 = value;
			}
			get
			{
				return this.vec3;
			}
		}

		/// <summary>
		/// Multiplies a SVec4f by a scalar value and returns the result.
		/// </summary>
		/// <param name="vector">SVec4f</param>
		/// <param name="scalar">Scalar value.</param>
		/// <returns>SVec4f</returns>
		public static SVec4f operator *(SVec4f vector, double scalar)
		{
			// Each scaled component is cast back to float, so precision is lost.
			return new SVec4f((float)(vector.vec0 * scalar), (float)(vector.vec1 * scalar), (float)(vector.vec2 * scalar), (float)(vector.vec3 * scalar));
		}

		/// <summary>
		/// Divides a SVec4f by a scalar value and returns the result.
		/// </summary>
		/// <param name="vector">SVec4f</param>
		/// <param name="scalar">Scalar Value.</param>
		/// <returns>SVec4f</returns>
		public static SVec4f operator /(SVec4f vector, double scalar)
		{
			// Dividing by zero gives infinities or NaN, not an exception.
			return new SVec4f((float)(vector.vec0 / scalar), (float)(vector.vec1 / scalar), (float)(vector.vec2 / scalar), (float)(vector.vec3 / scalar));
		}

		public static SVec4f operator +(SVec4f vector1, SVec4f vector2)
		{
			return new SVec4f(vector1.vec0 + vector2.vec0, vector1.vec1 + vector2.vec1, vector1.vec2 + vector2.vec2, vector1.vec3 + vector2.vec3);
		}

		public static SVec4f operator -(SVec4f vector1, SVec4f vector2)
		{
			return new SVec4f(vector1.vec0 - vector2.vec0, vector1.vec1 - vector2.vec1, vector1.vec2 - vector2.vec2, vector1.vec3 - vector2.vec3);
		}


		/// <summary>
		/// Tests two SVec4fs for approximate equality.
		/// </summary>
		/// <param name="vector1"></param>
		/// <param name="vector2"></param>
		/// <returns></returns>
		public static bool operator ==(SVec4f vector1, SVec4f vector2)
		{
			return vector1.Equals(vector2);
		}

		/// <summary>
		/// Tests if two SVec4fs are not approximately equal.
		/// </summary>
		/// <param name="vector1"></param>
		/// <param name="vector2"></param>
		/// <returns></returns>
		public static bool operator !=(SVec4f vector1, SVec4f vector2)
		{
			return !vector1.Equals(vector2);
		}

		/// <summary>
		/// Tests two SVec4f for approximate equality.
		/// </summary>
		/// <param name="vector">SVec4f</param>
		/// <param name="tolerance">Tolerance</param>
		/// <returns>Returns true if the distance between two SVec4fs is less than
		/// or equal to the tolerance value.</returns>
		public bool Equals(SVec4f vector, double tolerance)
		{
			// Equality means the distance between the vectors is at most the tolerance. For
			// example, (1,0,0,0) and (1,0,0,1e-10) are equal.
			return ((this - vector).Length <= tolerance);
		}

		/// <summary>
		/// Returns true if the object is an approximately equal SVec4f.
		/// </summary>
		/// <param name="obj">to object</param>
		/// <returns>true: Success, false: Fail</returns>
		public override bool Equals(object obj)
		{
			if (obj is SVec4f)
			{
				SVec4f vector = (SVec4f)obj;
				// Equals(object) uses the fixed tolerance, so == and Equals are not transitive.
				return this.Equals(vector, SVec4f.m_tolerance);
			}

			return false;
		}

		/// <summary>
		/// Gets the hash code for the vector.
		/// </summary>
		/// <returns>Hash code.</returns>
		public override int GetHashCode()
		{
			// Tolerantly equal vectors can differ slightly in length, so their hashes can differ.
			return Length.GetHashCode();
		}

		/// <summary>
		/// Converts the vector values to a string.
		/// </summary>
		/// <returns>String in the format " X:x Y:y Z:z W:w"</returns>
		public override string ToString()
		{
			return " X:" + this.vec0 +
						 " Y:" + this.vec1 +
						 " Z:" + this.vec2 +
						 " W:" + this.vec3;
		}

		public int CompareTo(SVec4f value)
		{
			// Ordering is by length only. Vectors of the same length compare as 0 even when not
			// equal.
			return this.Length.CompareTo(value.Length);
		}

		public bool Equals(SVec4f obj)
		{
			return this.Equals(obj, SVec4f.m_tolerance);
		}

	}
}
