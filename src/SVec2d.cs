using System;
using System.ComponentModel;

namespace Valnelio.Vector
{
	/// <summary>
	/// double Vector
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(SVec2dConverter))]
	public struct SVec2d : IComparable<SVec2d>, IEquatable<SVec2d>
	{
		/// <summary>
		/// This is the largest Euclidean distance at which two vectors still compare equal.
		/// </summary>
		private const double m_tolerance = 1e-9;

		private double vec0, vec1;


		/// <summary>
		/// Cloneのconstructor
		/// </summary>
		/// <param name="vector">Vector</param>
		public SVec2d(double[] vector)
		{
			// The array needs at least two elements, or the indexing throws.
			if (vector == null) throw new ArgumentNullException("vector");
			this.vec0 = vector[0];
			this.vec1 = vector[1];
		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		/// <param name="vector"></param>
		public SVec2d(SVec2d vector)
		{
			this.vec0 = vector.vec0;
			this.vec1 = vector.vec1;
		}


		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="x">X coordinate</param>
		/// <param name="y">Y coordinate</param>
		public SVec2d(double x, double y)
		{
			this.vec0 = x;
			this.vec1 = y;
		}

		public double Dot(SVec2d vector)
		{
			return ((this.vec0 * vector.vec0) + (this.vec1 * vector.vec1));
		}

		/// <summary>
		/// The length magnitude of SVec2d.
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
		/// The squared magnitude of the SVec2d.
		/// </summary>
		[Browsable(false)]
		public double LengthSquare
		{
			get
			{
				return ((this.vec0 * this.vec0) + (this.vec1 * this.vec1));
			}
		}

		/// <summary>
		/// Negate the vector.
		/// </summary>
		public void Negate()
		{
			this.vec0 = -this.vec0;
			this.vec1 = -this.vec1;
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
				this.vec0 = this.vec0 / length;
				this.vec1 = this.vec1 / length;
			}
			return length;
		}

		/// <summary>
		/// Gets the value of the vector.
		/// </summary>
		/// <param name="x">X value.</param>
		/// <param name="y">Y value.</param>
		public void GetValue(out double x, out double y)
		{
			// 出力引数
			x = this.vec0;
			y = this.vec1;
		}

		/// <summary>
		/// Sets the value of the vector, using an array of two doubles.
		/// </summary>
		/// <param name="vector">Sets the value of the vector.</param>
		public void SetValue(double[] vector)
		{
			if (vector == null) throw new ArgumentNullException("vector");
			this.vec0 = vector[0];
			this.vec1 = vector[1];
		}

		/// <summary>
		/// Sets the value of the vector, using two doubles.
		/// </summary>
		/// <param name="x">New X value.</param>
		/// <param name="y">New Y value.</param>
		public void SetValue(double x, double y)
		{
			this.vec0 = x;
			this.vec1 = y;
		}

		/// <summary>
		/// Sets the value of the vector, using an SVec2d.
		/// </summary>
		/// <param name="vector">Value to use to set the SVec2d.</param>
		public void SetValue(SVec2d vector)
		{
			this.vec0 = vector.vec0;
			this.vec1 = vector.vec1;
		}

		/// <summary>
		/// Access to individual components of the vector.
		/// </summary>
		/// <param name="index">Vector index. Valid values are 0 for X, 1 for Y</param>
		/// <returns>The value of the vector at the given index.</returns>
		public double this[int index]
		{
			get
			{
				// Only 0 and 1 are valid. Any other index throws on both get and set.
				if (index == 0) return this.vec0;
				if (index == 1) return this.vec1;
				throw new ArgumentOutOfRangeException();
			}
			set
			{
				if (index == 0) { this.vec0 = value; return; }
				if (index == 1) { this.vec1 = value; return; }
				throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Vector X value.
		/// </summary>
		public double X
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
		public double Y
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
		/// Multiplies a SVec2d by a scalar value and returns the result.
		/// </summary>
		/// <param name="vector">SVec2d</param>
		/// <param name="scalar">Scalar value.</param>
		/// <returns>SVec2d</returns>
		public static SVec2d operator *(SVec2d vector, double scalar)
		{
			return new SVec2d(vector.vec0 * scalar, vector.vec1 * scalar);
		}

		/// <summary>
		/// Divides a SVec2d by a scalar value and returns the result.
		/// </summary>
		/// <param name="vector">SVec2d</param>
		/// <param name="scalar">Scalar Value.</param>
		/// <returns>SVec2d</returns>
		public static SVec2d operator /(SVec2d vector, double scalar)
		{
			// Dividing by zero gives infinities or NaN, not an exception.
			return new SVec2d(vector.vec0 / scalar, vector.vec1 / scalar);
		}

		public static SVec2d operator +(SVec2d vector1, SVec2d vector2)
		{
			return new SVec2d(vector1.vec0 + vector2.vec0, vector1.vec1 + vector2.vec1);
		}

		public static SVec2d operator -(SVec2d vector1, SVec2d vector2)
		{
			return new SVec2d(vector1.vec0 - vector2.vec0, vector1.vec1 - vector2.vec1);
		}


		/// <summary>
		/// Tests two SVec2ds for approximate equality.
		/// </summary>
		/// <param name="vector1"></param>
		/// <param name="vector2"></param>
		/// <returns></returns>
		public static bool operator ==(SVec2d vector1, SVec2d vector2)
		{
			return vector1.Equals(vector2);
		}

		/// <summary>
		/// Tests if two SVec2ds are not approximately equal.
		/// </summary>
		/// <param name="vector1"></param>
		/// <param name="vector2"></param>
		/// <returns></returns>
		public static bool operator !=(SVec2d vector1, SVec2d vector2)
		{
			return !vector1.Equals(vector2);
		}


		/// <summary>
		/// Tests two SVec2d for approximate equality.
		/// </summary>
		/// <param name="vector">SVec2d</param>
		/// <param name="tolerance">Tolerance</param>
		/// <returns>Returns true if the distance between two SVec2ds is less than
		/// or equal to the tolerance value.</returns>
		public bool Equals(SVec2d vector, double tolerance)
		{
			// True when the distance is at most the tolerance. For example, (0,0) and (0,1e-10)
			// are equal.
			return ((this - vector).Length <= tolerance);
		}

		/// <summary>
		/// Returns true if the object is an approximately equal SVec2d.
		/// </summary>
		/// <param name="obj">to object</param>
		/// <returns>true: Success, false: Fail</returns>
		public override bool Equals(object obj)
		{
			if (obj is SVec2d)
			{
				SVec2d vector = (SVec2d)obj;
				// Equals(object) uses the fixed tolerance. Chains of near-equal vectors need not
				// be equal end to end.
				return this.Equals(vector, SVec2d.m_tolerance);
			}

			return false;
		}

		/// <summary>
		/// Gets the hash code for the vector.
		/// </summary>
		/// <returns>Hash code.</returns>
		public override int GetHashCode()
		{
			// Tolerantly equal vectors can have slightly different lengths, so their hashes may
			// differ.
			return Length.GetHashCode();
		}

		/// <summary>
		/// Converts the vector values to a string.
		/// </summary>
		/// <returns>String in the format " X:x Y:y"</returns>
		public override string ToString()
		{
			return " X:" + this.vec0 +
						 " Y:" + this.vec1;
		}

		public int CompareTo(SVec2d value)
		{
			// Ordering is by length only. For example, (1,0) and (0,1) compare as 0 but are not
			// equal.
			return this.Length.CompareTo(value.Length);
		}

		public bool Equals(SVec2d obj)
		{
			return this.Equals(obj, SVec2d.m_tolerance);
		}



	}
}
