using System;
using System.ComponentModel;
using System.Runtime;

namespace Valnelio.Vector
{
	/// <summary>
	/// 2 dimensional vector.
	/// </summary>
	[TypeConverter(typeof(SVec2sConverter))]
	[Serializable]
	public struct SVec2s : IComparable<SVec2s>, IEquatable<SVec2s>
	{
		/// <summary>
		/// The components are integers, so any nonzero difference has length at least 1, and
		/// equality within this tolerance is exact equality.
		/// </summary>
		private const double m_tolerance = 1.0e-9;
		/// <summary>
		///Value constructor.
		/// </summary>
		/// <param name="vector">The parameter must be an array of length at least 2.</param>
		public SVec2s(short[] vector)
		{
            // Null throws. An array shorter than two elements makes the indexing below throw, and
            // extra elements are ignored.
            if (vector == null)
            {
                throw new ArgumentNullException("vector");
            }
            this.vec0 = vector[0];
            this.vec1 = vector[1];
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="vector">Vector for copy.</param>
		public SVec2s(SVec2s vector)
		{
			this.vec0 = vector.vec0;
			this.vec1 = vector.vec1;
		}

		/// <summary>
		/// Value constructor.
		/// </summary>
		/// <param name="x">x value of constructed vector.</param>
		/// <param name="y">y value of constructed vector.</param>
		public SVec2s(short x, short y)
		{
			this.vec0 = x;
			this.vec1 = y;
		}
		public double Dot(SVec2s vector)
		{
			// The products are computed in int and then widened to double, e.g. (3,4)·(3,4) = 25.
			return this.vec0 * vector.vec0 + this.vec1 * vector.vec1;
		}

		/// <summary>
		/// Length returns length of the vector: 
		/// | X^2 + Y^2 |^1/2
		/// </summary>
		[Browsable(false)]
		public double Length
		{
			get { return Math.Sqrt(LengthSquare); }
		}

		/// <summary>
		/// Length returns length of the vector: 
		/// | X^2 + Y^2 |
		/// </summary>
		///<seealso cref="Length"/>
		[Browsable(false)]
		public double LengthSquare
		{
			// Computed in int and then widened, so (300,400) gives 250000 with no short overflow.
			get { return vec0 * vec0 + vec1 * vec1; }
		}

		/// <summary>
		/// Normalizes the vector and returns length of input vector
		/// </summary>
		/// <returns>returns Length</returns>
		public double Normalize()
		{
			// A zero vector is left unchanged, and the return value is the length before scaling.
			double length = Length;
			if (length > 0.0)
			{
                vec0 = (short)Math.Round(vec0 / length, MidpointRounding.AwayFromZero);
                vec1 = (short)Math.Round(vec1 / length, MidpointRounding.AwayFromZero);
			}
			return length;
		}

		/// <summary>
		/// Gets the real value (x,y)
		/// </summary>
		/// <param name="x">x parameter.</param>
		/// <param name="y">y parameter.</param>
		public void GetValue(out short x, out short y)
        {
            x = vec0;
            y = vec1;
        }

		/// <summary>
		/// Sets object value.
		/// </summary>
		/// <param name="vector">Value for setting. Array min length is 2 </param>
		public void SetValue(short[] vector)
		{
            if (vector == null)
            {
                throw new ArgumentNullException("vector");
            }
            vec0 = vector[0];
            vec1 = vector[1];

		}

		/// <summary>
		/// Sets object value.
		/// </summary>
		/// <param name="x">x value.</param>
		/// <param name="y">y value.</param>
		public void SetValue(short x, short y)
        {
            vec0 = x;
            vec1 = y;
        }
		public void SetValue(double x, double y)
		{
			// Casting double to short truncates toward zero: 2.9 becomes 2 and -2.9 becomes -2.
			vec0 = (short)x;
			vec1 = (short)y;
		}

		/// <summary>
		/// Sets object value.
		/// </summary>
		/// <param name="vector">Value for setting.</param>
		public void SetValue(SVec2s vector)
		{
			vec0 = vector.vec0;
			vec1 = vector.vec1;
		}

		/// <summary>
		/// Direct subscription to object elements
		/// </summary>
		/// <param name="index">An integer of the subscript</param>
		/// <returns>Value of index</returns>
		public short this[int index]
		{
			get
			{
				// Only index 0 (X) and index 1 (Y) are valid; any other index throws.
				if (index == 0)
				{
					return this.vec0;
				}
				if (index == 1)
				{
					return this.vec1;
				}
				throw new ArgumentOutOfRangeException();
			}

			set
			{
				if (index == 0)
				{
					this.vec0 = value;
					return;
				}
				if (index == 1)
				{
					this.vec1 = value;
					return;
				}
				throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Gets or sets X real value.
		/// </summary>
		/// <value>The X real value.</value>
		public short X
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
		public short Y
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
		/// Multiplies the vector with a factor.
		/// </summary>
		/// <param name="vector">Original Vector</param>
		/// <param name="scalar">Vector factor</param>
		/// <returns>Vectors multiplied with factor.</returns>
		public static SVec2s operator *(SVec2s vector, double scalar)
		{
			// The product is taken in double and then truncated to short, e.g. (5,7)*0.5 gives
			// (2,3).
			return new SVec2s((short)(vector.vec0 * scalar), (short)(vector.vec1 * scalar));
		}

		/// <summary>
		/// Division function that can divided the object and double.
		/// </summary>
		/// <param name="vector">Original Vector</param>
		/// <param name="scalar">Vector factor</param>
		/// <returns>Vectors divided with factor.</returns>
		public static SVec2s operator /(SVec2s vector, double scalar)
		{
			return new SVec2s((short)(vector.vec0 / scalar), (short)(vector.vec1 / scalar));
		}

		/// <summary>
		/// Get two vectors and return their sum.
		/// </summary>
		/// <param name="vector1">Vector 1</param>
		/// <param name="vector2">Vector 2</param>
		/// <returns>Vector sum</returns>
		public static SVec2s operator +(SVec2s vector1, SVec2s vector2)
		{
			// The sum is computed in int and cast to short, which wraps in an unchecked context:
			// 30000 + 30000 gives -5536.
			return new SVec2s((short)(vector1.vec0 + vector2.vec0), (short)(vector1.vec1 + vector2.vec1));
		}

		/// <summary>
		/// Get two vectors and return their difference.
		/// </summary>
		/// <param name="vector1">Vector 1</param>
		/// <param name="vector2">Vector 2</param>
		/// <returns>Vector difference.</returns>
		public static SVec2s operator -(SVec2s vector1, SVec2s vector2)
		{
			return new SVec2s((short)(vector1.vec0 - vector2.vec0), (short)(vector1.vec1 - vector2.vec1));
		}

        public static bool operator ==(SVec2s vector1, SVec2s vector2)
        {
            return vector1.Equals(vector2);
        }

        public static bool operator !=(SVec2s vector1, SVec2s vector2)
        {
            return !vector1.Equals(vector2);
        }

		/// <summary>
		/// The Vectors whether within the tolerance value equal.
		/// </summary>
		/// <param name="vector">Original Vector</param>
		/// <param name="tolerance">Tolerance double value</param>
		/// <returns>True if the distance is within the tolerance.</returns>
		public bool Equals(SVec2s vector, double tolerance)
		{
			bool ret = (this - vector).Length <= tolerance;
			return ret;
		}

		/// <summary>
		/// Compares with an object of type ::SVec2s within the default tolerance.
		/// </summary>
		/// <param name="obj">Object to compare</param>
		/// <returns>True if the object is an equal SVec2s</returns>
		public override bool Equals(object obj)
		{
			if (obj is SVec2s)
			{
				SVec2s other = (SVec2s)obj;
				return this.Equals(other, m_tolerance);
			}
			return false;
		}

		/// <summary>
		/// Gets hash value of ::SVec2s
		/// </summary>
		/// <returns>Returns hash value of ::SVec2s</returns>
		public override int GetHashCode()
		{
			// The hash uses only the length, so (3,4) and (5,0) share a hash.
			return this.Length.GetHashCode();
		}

		/// <summary>
		/// Gets the ::SVec2s x, y real value.
		/// </summary>
		/// <returns>Returns x, y real of ::SVec2s</returns>
		public override string ToString()
		{
			return " X:" + this.vec0 + " Y:" + this.vec1 ;
		}

		/// <summary>
		/// The lengths of the vectors are calculated and compared
		/// </summary>
		/// <param name="value">Target value</param>
		/// <returns>Returns vector length compare of ::SVec2s</returns>
		public int CompareTo(SVec2s value)
		{
			// Ordering is by length alone, and direction is ignored.
			return this.Length.CompareTo(value.Length);
		}

		/// <summary>
		/// The ::SVec2s and the input data whether return equal
		/// </summary>
		/// <param name="obj">Vector to compare</param>
		/// <returns>True if equal within the default tolerance</returns>
		public bool Equals(SVec2s obj)
		{
			return Equals(obj,m_tolerance);
		}

       #region "Private"
		private short vec0;
		private short vec1;

        #endregion
	}
}
