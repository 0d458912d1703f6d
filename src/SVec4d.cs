using System;
using System.Runtime;
using System.ComponentModel;

namespace Valnelio.Vector
{
	/// <summary>
	/// Implements habitual the 4 dimensional vector
	/// </summary>
	[TypeConverter(typeof(SVec4dConverter))]
	[Serializable]
	public struct SVec4d : IComparable<SVec4d>, IEquatable<SVec4d>
	{
		#region "Public"

		/// <summary>
		/// Default tolerance for Equals and ==. Two vectors are equal when the length of their
		/// difference is at most 1e-9.
		/// </summary>
		private const double m_tolerance = 1.0e-9;

		/// <summary>
		/// Value constructor
		/// </summary>
		/// <param name="vector">The double array of vector value</param>
		public SVec4d(double[] vector)
		{
			// Null throws. An array shorter than four elements makes the indexing below throw, and
			// extra elements are ignored.
			if (vector == null)
			{
				throw new ArgumentNullException("vector");
			}
			this.vec0 = vector[0];
			this.vec1 = vector[1];
			this.vec2 = vector[2];
			this.vec3 = vector[3];
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="vector">Vector for copy.</param>
		public SVec4d(SVec4d vector)
		{
			this.vec0 = vector.vec0;
			this.vec1 = vector.vec1;
			this.vec2 = vector.vec2;
			this.vec3 = vector.vec3;
		}

		/// <summary>
		/// Value constructor 
		/// </summary>
		/// <param name="x">X real</param>
		/// <param name="y">Y real</param>
		/// <param name="z">Z real</param>
		/// <param name="w">W real</param>
		public SVec4d(double x, double y, double z, double w)
		{
			this.vec0 = x;
			this.vec1 = y;
			this.vec2 = z;
			this.vec3 = w;
		}

		/// <summary>
		/// Scalar product of vectors
		/// </summary>
		/// <param name="vector">Second vector</param>
		/// <returns>Vector scalar result</returns>
		public double Dot(SVec4d vector)
		{
			// Example: (1,2,3,4)·(1,0,0,1) = 1 + 4 = 5.
			return this.vec0 * vector.vec0 + this.vec1 * vector.vec1 + this.vec2 * vector.vec2 + this.vec3 * vector.vec3;
		}

		/// <summary>
		/// Calculation of vector length
		/// </summary>
		/// <returns>Returns vector length</returns>
		[Browsable(false)]
		public double Length
		{
			get
			{
				return Math.Sqrt(this.LengthSquare);
			}
		}

		/// <summary>
		/// Calculation of squared vector length 
		/// </summary>
		/// <returns>Returns squared vector length</returns>
		[Browsable(false)]
		public double LengthSquare
		{
			get
			{
				return this.vec0 * this.vec0 + this.vec1 * this.vec1 + this.vec2 * this.vec2 + this.vec3 * this.vec3;
			}
		}

		/// <summary>
		/// Negates vector (changes its sign)
		/// </summary>
		public void Negate()
		{
			// Changes this instance in place; a struct returned from a property is a copy, so
			// negating it there leaves the original unchanged.
			this.vec0 = -this.vec0;
			this.vec1 = -this.vec1;
			this.vec2 = -this.vec2;
			this.vec3 = -this.vec3;
		}

		/// <summary>
		/// Normalizes the vector and returns length of input vector
		/// </summary>
		/// <returns>Returns vector length before normalization</returns>
		public double Normalize()
		{
			// A zero vector has length 0 and is left unchanged. The return value is the length
			// before scaling, e.g. (3,0,4,0) returns 5 and becomes (0.6,0,0.8,0).
			double length = this.Length;
			if (length > 0.0)
			{
				this.vec0 = this.vec0 / length;
				this.vec1 = this.vec1 / length;
				this.vec2 = this.vec2 / length;
				this.vec3 = this.vec3 / length;
			}
			return length;
		}

		/// <summary>
		/// Gets the real value (x,y,z,w)
		/// </summary>
		/// <param name="x">Represents the X real</param>
		/// <param name="y">Represents the Y real</param>
		/// <param name="z">Represents the Z real</param>
		/// <param name="w">Represents the W real</param>
		public void GetValue(out double x, out double y, out double z, out double w)
		{
			x = vec0;
			y = vec1;
			z = vec2;
			w = vec3;
		}

		/// <summary>
		/// Sets object value.
		/// </summary>
		/// <param name="vector">Double array of values</param>
		public void SetValue(double[] vector)
		{
			// Same array rules as the array constructor: null throws, fewer than four elements
			// fail on indexing.
			if (vector == null)
			{
				throw new ArgumentNullException("vector");
			}

			vec0 = vector[0];
			vec1 = vector[1];
			vec2 = vector[2];
			vec3 = vector[3];
		}

		/// <summary>
		/// Sets object value.
		/// </summary>
		/// <param name="x">Represents the X real</param>
		/// <param name="y">Represents the Y real</param>
		/// <param name="z">Represents the Z real</param>
		/// <param name="w">Represents the W real</param>
		public void SetValue(double x, double y, double z, double w)
		{
			vec0 = x;
			vec1 = y;
			vec2 = z;
			vec3 = w;
		}

		/// <summary>
		/// Sets object value.
		/// </summary>
		/// <param name="vector">Vector of values</param>
		public void SetValue(SVec4d vector)
		{
			vec0 = vector.vec0;
			vec1 = vector.vec1;
			vec2 = vector.vec2;
			vec3 = vector.vec3;
		}

		/// <summary>
		/// Direct subscription to object elements
		/// </summary>
		/// <param name="index">An integer of the subscript</param>
		/// <returns>Value of index</returns>
		public double this[int index]
		{
			get
			{
				// Index 0 to 3 maps to X, Y, Z, W, and any other index throws
				// ArgumentOutOfRangeException.
				if (index == 0)
				{
					return vec0;
				}

				if (index == 1)
				{
					return vec1;
				}

				if (index == 2)
				{
					return vec2;
				}

				if (index == 3)
				{
					return vec3;
				}

				throw new ArgumentOutOfRangeException();
			}
			set
			{
				if (index == 0)
				{
					vec0 = value;
					return;
				}

				if (index == 1)
				{
					vec1 = value;
					return;
				}

				if (index == 2)
				{
					vec2 = value;
					return;
				}

				if (index == 3)
				{
					vec3 = value;
					return;
				}

				throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Gets or sets X real value.
		/// </summary>
		/// <value>The X real value.</value>
		public double X
		{
			get
			{
				return this.vec0;
			}
			set
			{
				this.vec0 = value;
			}
		}

		/// <summary>
		/// Gets or sets the Y real value.
		/// </summary>
		/// <value> The Y real value.</value>
		public double Y
		{
			get
			{
				return this.vec1;
			}
			set
			{
				this.vec1 = value;
			}
		}

		/// <summary>
		/// Gets or sets the z value. Z real value.
		/// </summary>
		/// <value>The z real value.</value>
		public double Z
		{
			get
			{
				return this.vec2;
			}
			set
			{
				this.vec2 = value;
			}
		}

		/// <summary>
		/// Gets or sets the w value. W real value.
		/// </summary>
		/// <value>The w real value.</value>
		public double W
		{
			get
			{
				return this.vec3;
			}
			set
			{
				this.vec3 = value;
			}
		}

		/// <summary>
		/// Multiplies the vector with a factor.
		/// </summary>
		/// <param name="vector">Original Vector</param>
		/// <param name="scalar">Vector factor</param>
		/// <returns>Vectors multiplied with factor.</returns>
		public static SVec4d operator *(SVec4d vector, double scalar)
		{
			return new SVec4d(vector.vec0 * scalar, vector.vec1 * scalar, vector.vec2 * scalar, vector.vec3 * scalar);
		}

		/// <summary>
		/// Division function that can divided the object and double.
		/// </summary>
		/// <param name="vector">Original Vector</param>
		/// <param name="scalar">Vector factor</param>
		/// <returns>Vectors divided with factor.</returns>
		public static SVec4d operator /(SVec4d vector, double scalar)
		{
			// Dividing by zero follows IEEE rules and gives infinities or NaN, not an exception.
			return new SVec4d(vector.vec0 / scalar, vector.vec1 / scalar, vector.vec2 / scalar, vector.vec3 / scalar);
		}

		/// <summary>
		/// Get two vectors and return their sum.
		/// </summary>
		/// <param name="vector1">Vector 1</param>
		/// <param name="vector2">Vector 2</param>
		/// <returns>Vector sum</returns>
		public static SVec4d operator +(SVec4d vector1, SVec4d vector2)
		{
			return new SVec4d(vector1.vec0 + vector2.vec0, vector1.vec1 + vector2.vec1, vector1.vec2 + vector2.vec2, vector1.vec3 + vector2.vec3);
		}

		/// <summary>
		/// Get two vectors and return their difference.
		/// </summary>
		/// <param name="vector1">Vector 1</param>
		/// <param name="vector2">Vector 2</param>
		/// <returns> Vector difference.</returns>
		public static SVec4d operator -(SVec4d vector1, SVec4d vector2)
		{
			return new SVec4d(vector1.vec0 - vector2.vec0, vector1.vec1 - vector2.vec1, vector1.vec2 - vector2.vec2, vector1.vec3 - vector2.vec3);
		}
		/// <summary>
		/// Uses the tolerance-based Equals, not exact field comparison.
		/// </summary>
		public static bool operator ==(SVec4d vector1, SVec4d vector2)
		{
			return vector1.Equals(vector2);
		}

		public static bool operator !=(SVec4d vector1, SVec4d vector2)
		{
			return !vector1.Equals(vector2);
		}

		/// <summary>
		/// The Vectors whether within the tolerance value equal.
		/// </summary>
		/// <param name="vector">Original Vector</param>
		/// <param name="tolerance">Tolerance double value</param>
		/// <returns>True if the distance is within the tolerance.</returns>
		public bool Equals(SVec4d vector, double tolerance)
		{
			// Equality is by distance. (1,0,0,0) and (1,1e-10,0,0) differ by length 1e-10, which
			// is within 1e-9, so they are equal. A tolerance of 0 needs an exact match, a negative
			// one never matches, and a NaN component makes the length NaN, so the result is false.
			bool ret = (this - vector).Length <= tolerance;
			return ret;
		}

		/// <summary>
		/// Compares with an object of type ::SVec4d within the default tolerance.
		/// </summary>
		/// <param name="obj">Object to compare</param>
		/// <returns>True if the object is an equal SVec4d</returns>
		public override bool Equals(object obj)
		{
			if (obj is SVec4d)
			{
				SVec4d other = (SVec4d)obj;
				return this.Equals(other, m_tolerance);
			}
			return false;
		}

		/// <summary>
		/// Gets hash value of ::SVec4d
		/// </summary>
		/// <returns>Returns hash value of ::SVec4d</returns>
		public override int GetHashCode()
		{
			// The hash uses only the length, so vectors of equal length share a hash, e.g.
			// (1,0,0,0) and (0,1,0,0).
			return this.Length.GetHashCode();
		}

		/// <summary>
		/// Gets the ::SVec4d x, y, z, w real value.
		/// </summary>
		/// <returns>Returns x, y, z, w real of ::SVec4d</returns>
		public override string ToString()
		{
			// This display text differs from the comma-separated form the converter reads and
			// writes.
			return " X:" + this.vec0 + " Y:" + this.vec1 + " Z:" + this.vec2 + " W:" + this.vec3;
		}

		/// <summary>
		/// The lengths of the vectors are calculated and compared
		/// </summary>
		/// <param name="value">Target value</param>
		/// <returns>Returns vector length compare of ::SVec4d</returns>
		public int CompareTo(SVec4d value)
		{
			// Ordering is by length alone, so direction and sign are ignored and different vectors
			// of equal length compare as 0.
			return this.Length.CompareTo(value.Length);
		}

		/// <summary>
		/// The ::SVec4d and the input data whether return equal
		/// </summary>
		/// <param name="obj">Vector to compare</param>
		/// <returns>True if equal within the default tolerance</returns>
		public bool Equals(SVec4d obj)
		{
			return Equals(obj, m_tolerance);
		}
		#endregion

		#region "Private"
		private double vec0;
		private double vec1;
		private double vec2;
		private double vec3;

		#endregion
	}
}
