using System;

namespace Valnelio.Vector {
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(SVec2i32Converter))]
    public struct SVec2i32 : IComparable<SVec2i32>, IEquatable<SVec2i32> {
        /// <summary>
        /// Equality is decided by whether the distance between the two vectors is within this
        /// tolerance. For integer components that means exact equality.
        /// </summary>
        private const double m_tolerance = 1e-9;//the minimal tolerance when compare two vectors    
        private Int32 vec0;//the 0 element of vector    
        private Int32 vec1;//the 1 element of vector
        /// <summary> 
        /// Creates an instance of the vector 
        /// </summary> 
        /// <param name="vector">a two-element array</param> 
        /// <exception cref="ArgumentNullException">if the argument is null</exception> 
        public SVec2i32(Int32[] vector) {
            // Only null is rejected. An array shorter than two elements throws
            // IndexOutOfRangeException when it is read.
            if (vector == null) { throw new ArgumentNullException("vector"); }
            //dimension checking is omitted for performance consideration,//so ensure the vector is not null will inproving performance greatly
            //we assume the passed in vector has reference no. 0 and 1 elements.
            vec0 = vector[0];
            vec1 = vector[1];
        }
        /// <summary> 
        /// Copy constructor 
        /// </summary> 
        /// <param name="vector">A Vector2 instance</param> 
        public SVec2i32(SVec2i32 vector) {
            vec0 = vector.vec0;
            vec1 = vector.vec1;
        }
        /// <summary> 
        /// Creates an instance of the vector 
        /// </summary> 
        /// <param name="x">x coordinate of the vector</param> 
        /// <param name="y">y corrdinate of the vector</param> 
        public SVec2i32(Int32 x, Int32 y) {
            vec0 = x;
            vec1 = y;
        }
        /// <summary> 
        /// Returns the dot product of this and specified vectors. 
        /// </summary> 
        /// <param name="vector"> A vector to compute the dot product with this vector</param> 
        /// <returns>The dot product of the specified vectors</returns> 
        public double Dot(SVec2i32 vector) {
            return (double)vec0 * vector.vec0 + (double)vec1 * vector.vec1;
        }
        /// <summary> 
        /// Length of the vector. 
        /// </summary> 
        [System.ComponentModel.Browsable(false)]
        public double Length {
            get {
                return Math.Sqrt(LengthSquare);
            }
        }
        /// <summary> 
        /// Squared length of the vector. 
        /// </summary> 

        [System.ComponentModel.Browsable(false)]
        public double LengthSquare {
            get {
                return (double)vec0 * vec0 + (double)vec1 * vec1;
            }
        }
        /// <summary> 
        /// Make this vector to be negate. This vector will be modified after the operation. 
        /// </summary> 
        public void Negate() {
            vec0 = -vec0;
            vec1 = -vec1;
        }
        /// <summary> 
        /// Normalize this vector, and thereby modifies it. The calling vector is normalized. 
        /// Two steps: 
        /// step1. Calculate the lenth of the calling vector 
        /// step2. Using step1's length to divide the two elements of this vector 
        /// </summary> 
        /// <returns> the length of this vector</returns> 
        public double Normalize() {
            double length = Length;

            if (length > 0.0) {
                // Each component is rounded to the nearest integer, so (3,4) becomes (1,1) while 5
                // is returned.
                vec0 = (Int32)Math.Round(vec0 / length, MidpointRounding.AwayFromZero);
                vec1 = (Int32)Math.Round(vec1 / length, MidpointRounding.AwayFromZero);
                // for performance consideration,//we omit the checking of dimension 
            }
            return length;
        }
        /// <summary> 
        /// Gets the vector represented as separate X,Y coordinates. 
        /// </summary> 
        /// <param name="x">x coordinate of this vector</param> 
        /// <param name="y">y coordinate of this vector</param> 
        public void GetValue(out Int32 x, out Int32 y) {
            x = vec0;
            y = vec1;
        }
        /// <summary> 
        /// Sets the vector values. 
        /// </summary> 
        /// <param name="vector">Array of 2 elements.</param> 
        /// <exception cref="ArgumentNullException">if the argument is null</exception> 
        /// <example> 
        ///<code> 
        /// SVec2i32 V = new SVec2i32(); 
        /// V.SetValue(new int[]{1, 3}), 
        ///</code> 
        /// now, V contains{1,  3} 
        /// </example> 
        public void SetValue(Int32[] vector) {
            if (vector == null) { throw new ArgumentNullException("vector"); }
            //dimension checking is omitted for performance consideration,
            vec0 = vector[0];
            vec1 = vector[1];
        }
        /// <summary> 
        /// Sets the vector values. 
        /// </summary> 
        /// <param name="x">X coordinate of a vector.</param> 
        /// <param name="y">Y coordinate of a vector.</param> 
        public void SetValue(Int32 x, Int32 y) {
            vec0 = x;
            vec1 = y;
        }
        /// <summary> 
        /// Sets the vector values. 
        /// </summary> 
        /// <param name="x">X coordinate.</param> 
        /// <param name="y">Y coordinate.</param> 
        public void SetValue(double x, double y) {
            // The cast truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
            vec0 = (int)x;
            vec1 = (int)y;
        }
        /// <summary> 
        /// Sets the vector values. 
        /// </summary> 
        /// <param name="vector">A SVec2i32 value.</param> 
        public void SetValue(SVec2i32 vector) {
            vec0 = vector.vec0;
            vec1 = vector.vec1;
        }
        /// <summary> 
        /// Gets or sets the element at the given index of the vector. 
        /// </summary> 
        /// <param name="index">the index of an element</param> 
        /// <returns>the value of the specified index of the vector</returns> 
        public Int32 this[Int32 index] {
            get {
                if (index == 0) {
                    return vec0;
                }
                else if (index == 1) {
                    return vec1;
                }
                else {
                    throw new ArgumentOutOfRangeException();
                }
            }
            set {
                if (index == 0) {
                    vec0 = value;
                }
                else if (index == 1) {
                    vec1 = value;
                }
                else {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        /// <summary> 
        /// Gets or sets the X component of the vector. 
        /// </summary> 
        public Int32 X {
            get { return vec0; }
            set { vec0 = value; }
        }
        /// <summary> 
        /// Gets or sets the Y component of the vector. 
        /// </summary> 
        public Int32 Y {
            get { return vec1; }
            set { vec1 = value; }
        }
        /// <summary> 
        /// Multiplies a vector with a scalar.
        /// </summary> 
        /// <param name="vector">The vector to scale</param> 
        /// <param name="scalar">The scale</param> 
        /// <returns>The result of the calculation</returns> 
        public static SVec2i32 operator *(SVec2i32 vector, double scalar) {
            // The result is truncated toward zero after scaling. For example, (3,3) * 0.5 gives
            // (1,1).
            return new SVec2i32((int)(vector.vec0 * scalar), (int)(vector.vec1 * scalar));
        }
        /// <summary> 
        /// Divides a vector with a scalar.
        /// </summary> 
        /// <param name="vector">The vector to divide</param> 
        /// <param name="scalar">The divider</param> 
        /// <returns>The result of the calculation</returns> 
        public static SVec2i32 operator /(SVec2i32 vector, double scalar) {
            return new SVec2i32((int)(vector.vec0 / scalar), (int)(vector.vec1 / scalar));
        }
        /// <summary> 
        /// Adds two vectors.
        /// </summary> 
        /// <param name="vector1">The first vector to add</param> 
        /// <param name="vector2">The second vector to add</param> 
        /// <returns>The result of the calculation</returns> 
        public static SVec2i32 operator +(SVec2i32 vector1, SVec2i32 vector2) {
            return new SVec2i32(vector1.vec0 + vector2.vec0, vector1.vec1 + vector2.vec1);
        }
        /// <summary> 
        /// Subtracts two vectors.
        /// </summary> 
        /// <param name="vector1">The vector to subtract from</param> 
        /// <param name="vector2">The vector to subtract</param> 
        /// <returns>The result of the calculation</returns> 
        public static SVec2i32 operator -(SVec2i32 vector1, SVec2i32 vector2) {
            return new SVec2i32(vector1.vec0 - vector2.vec0, vector1.vec1 - vector2.vec1);
        }
        /// <summary> 
        /// Equality operation.
        /// </summary> 
        /// <param name="vector1">The first vector to compare with</param> 
        /// <param name="vector2">The second vector to compare with</param> 
        /// <returns>true if two vectors are equal, otherwise false</returns> 
        public static bool operator ==(SVec2i32 vector1, SVec2i32 vector2) {
            return vector1.Equals(vector2);
        }
        /// <summary> 
        /// Inequality operation.
        /// </summary> 
        /// <param name="vector1">The first vector to compare with</param> 
        /// <param name="vector2">The second vector to compare with</param> 
        /// <returns>true if two vectors are different, otherwise false</returns> 
        public static bool operator !=(SVec2i32 vector1, SVec2i32 vector2) {
            return !vector1.Equals(vector2);
        }
        /// <summary>
        /// Determines whether the specified Object is equal to the current Object. 
        /// </summary> 
        /// <param name="vector">Another SVec2i32</param> 
        /// <param name="tolerance">The tolerance of deciding two Ponts are same in spatial</param> 
        /// <returns>true, if the two points are equal,false otherwise</returns> 
        public bool Equals(SVec2i32 vector, double tolerance) {
            SVec2i32 diffence = this - vector;
            // Length is the Euclidean distance of the difference, converted to double.
            return (diffence).Length <= tolerance;

        }
        /// <summary> 
        /// Determines whether the specified Object is equal to the current Object. 
        /// </summary> 
        /// <param name="obj">The Object to compare with the current Object.</param> 
        /// <returns>true, if obj is SVec2i32 and equals the current object,false otherwise</returns> 
        public override bool Equals(object obj) {
            if (obj is SVec2i32) {
                SVec2i32 vector = (SVec2i32)obj;
                return this.Equals(vector, m_tolerance);

            }
            return false;
        }
        /// <summary> 
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>A hash code for the current Object.</returns> 
        public override int GetHashCode() {
            // Hashes by length, so equal vectors share a hash, but every vector of the same length
            // collides, for example (3,4) and (4,3).
            return Length.GetHashCode();
        }
        /// <summary>
        /// Returns a String that represents the current Object. 
        /// </summary> 
        /// <returns>A String that represents the current Object</returns> 
        public override string ToString() {
            return " X:" + vec0 + " Y:" + vec1;
        }
        #region IComparable Members
        /// <summary> 
        /// Compares this instance to a specified object and returns an integer that indicates 
        /// whether this instance is less than, equal to, or greater than the object. 
        /// </summary> 
        /// <param name="value">Another SVec2i32</param> 
        /// <returns>A signed integer that indicates the relationship between the lengths of the two vectors.</returns>
        public int CompareTo(SVec2i32 value) {
            // Orders vectors by length only. Different vectors with equal length compare as 0 even
            // though Equals returns false.
            return Length.CompareTo(value.Length);
        }
        #endregion
        #region IEquatable Members
        /// <summary> 
        /// Indicates whether the current object is equal to another object of the same type with a default tolorance. 
        /// </summary> 
        /// <param name="obj">An object to compare with this object.</param>
        /// <returns>true, if the current object is equal to the obj parameter; otherwise, false.</returns> 
        public bool Equals(SVec2i32 obj) {
            return Equals(obj, m_tolerance);
        }
        #endregion
    }
}
