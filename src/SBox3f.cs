/*
 * Holds an axis-aligned 3D bounding box with float corners. It grows to take in points or boxes,
 * tests points and boxes against it, and checks whether it lies within another box. As with the 2D
 * box, the empty state is min above max on X, set by MakeEmpty, and ExtendBy relies on it to take
 * its first input whole. Corner order is not checked on construction or assignment.
 */
namespace Valnelio.Vector
{
    using System;
    using System.ComponentModel;

    [Serializable, TypeConverter(typeof(SBox3fConverter))]
    public struct SBox3f : IComparable<SBox3f>, IEquatable<SBox3f>
    {
        /// <summary>
        /// Lower and upper corners, stored as given; nothing keeps min at or below max.
        /// </summary>
        private SVec3f m_min;
        private SVec3f m_max;
        /// <summary>
        /// A default SBox3f has both corners at the origin and is not empty, so MakeEmpty is called
        /// here.
        /// </summary>
        public static SBox3f Empty
        {
            get
            {
                SBox3f f = new SBox3f();
                f.MakeEmpty();
                return f;
            }
        }
        /// <summary>
        /// The corners are kept as passed; swapped values give a box that reports empty or has a
        /// negative Size.
        /// </summary>
        public SBox3f(float minX, float minY, float minZ, float maxX, float maxY, float maxZ)
        {
            this.m_min = new SVec3f(minX, minY, minZ);
            this.m_max = new SVec3f(maxX, maxY, maxZ);
        }
        public SBox3f(SBox3f box)
        {
            this.m_min = box.Min;
            this.m_max = box.Max;
        }
        public SBox3f(SVec3f min, SVec3f max)
        {
            this.m_min = min;
            this.m_max = max;
        }

        [Browsable(false)]
        public SVec3f Min
        {
            get
            {
                return this.m_min;
            }
            set
            {
                this.m_min = value;
            }
        }

        [Browsable(false)]
        public SVec3f Max
        {
            get
            {
                return this.m_max;
            }
            set
            {
                this.m_max = value;
            }
        }

        public float MinX
        {
            get
            {
                return this.m_min.X;
            }
            set
            {
                // This writes the field's Z in place; through the Min property it would change
                // only a copy.
                this.m_min.X = value;
            }
        }

        public float MinY
        {
            get
            {
                return this.m_min.Y;
            }
            set
            {
                this.m_min.Y = value;
            }
        }

        public float MinZ
        {
            get
            {
                return this.m_min.Z;
            }
            set
            {
                this.m_min.Z = value;
            }
        }

        public float MaxX
        {
            get
            {
                return this.m_max.X;
            }
            set
            {
                this.m_max.X = value;
            }
        }

        public float MaxY
        {
            get
            {
                return this.m_max.Y;
            }
            set
            {
                this.m_max.Y = value;
            }
        }

        public float MaxZ
        {
            get
            {
                return this.m_max.Z;
            }
            set
            {
                this.m_max.Z = value;
            }
        }

        [Browsable(false)]
        public SVec3f Center
        {
            get
            {
                // This is the midpoint of the two corners: (0,0,0)-(2,4,6) gives (1,2,3).
                return (this.m_max + this.m_min) * 0.5;
            }
        }

        [Browsable(false)]
        public SVec3f Size
        {
            get
            {
                // This is the extent on each axis, which is negative for a box from Empty.
                return (this.m_max - this.m_min);
            }
        }
        public void ExtendBy(SVec3f point)
        {
            // The first point on an empty box becomes both corners. Extending (0,0,0)-(1,1,1) by
            // (2,-1,0) then gives (0,-1,0)-(2,1,1).
            if (this.IsEmpty())
            {
                this.SetBounds(point, point);
            }
            else
            {
                this.m_min.SetValue(Math.Min(point[0], this.m_min[0]), Math.Min(point[1], this.m_min[1]), Math.Min(point[2], this.m_min[2]));
                this.m_max.SetValue(Math.Max(point[0], this.m_max[0]), Math.Max(point[1], this.m_max[1]), Math.Max(point[2], this.m_max[2]));
            }
        }
        public void ExtendBy(SBox3f box)
        {
            // An empty argument is skipped, because its min lies above its max and would stretch
            // this box.
            if (!box.IsEmpty())
            {
                if (this.IsEmpty())
                {
                    this.m_min = box.m_min;
                    this.m_max = box.m_max;
                }
                else
                {
                    this.ExtendBy(box.m_min);
                    this.ExtendBy(box.m_max);
                }
            }
        }
        public bool Intersect(SVec3f point)
        {
            // All six boundaries are inclusive, so a point on a face, edge or corner counts as
            // inside.
            return (!(point[0] > this.m_max[0]) && !(point[1] > this.m_max[1]) && !(point[2] > this.m_max[2]) && !(point[0] < this.m_min[0]) && !(point[1] < this.m_min[1]) && !(point[2] < this.m_min[2]));
        }
        public bool Intersect(SBox3f box)
        {
            // Boxes are apart only when separated on some axis; boxes with touching faces count as
            // intersecting.
            return !((box.m_max[0] < this.m_min[0]) || (box.m_max[1] < this.m_min[1]) || (box.m_max[2] < this.m_min[2]) || (box.m_min[0] > this.m_max[0]) || (box.m_min[1] > this.m_max[1]) || (box.m_min[2] > this.m_max[2]));
        }
        public bool IsInside(SBox3f box)
        {
            // Both corners of this box lying inside box means all of it does, since both are
            // axis-aligned. For example, (1,1,1)-(2,2,2) is inside (0,0,0)-(3,3,3).
            if (box.Intersect(this.m_min) && box.Intersect(this.m_max))
            {
                return true;
            }
            return false;
        }
        public void SetBounds(float minX, float minY, float minZ, float maxX, float maxY, float maxZ)
        {
            this.m_min.SetValue(minX, minY, minZ);
            this.m_max.SetValue(maxX, maxY, maxZ);
        }
        public void SetBounds(double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
        {
            // Casting to float rounds each value, and doubles beyond the float range become
            // infinity.
            this.m_min.SetValue((float)minX, (float)minY, (float)minZ);
            this.m_max.SetValue((float)maxX, (float)maxY, (float)maxZ);
        }
        public void SetBounds(SVec3f min, SVec3f max)
        {
            this.m_min.SetValue(min);
            this.m_max.SetValue(max);
        }
        public void MakeEmpty()
        {
            // Min is set far above max so IsEmpty is true, and the next ExtendBy replaces the
            // corners.
            this.m_min.SetValue(2.147483647E+09f, 2.147483647E+09f, 2.147483647E+09f);
            this.m_max.SetValue(-2.147483647E+09f, -2.147483647E+09f, -2.147483647E+09f);
        }
        public bool IsEmpty()
        {
            // Only X decides emptiness; a box with MinY above MaxY but MinX no greater than MaxX
            // is not empty.
            return (this.m_max[0] < this.m_min[0]);
        }
        public override int GetHashCode()
        {
            return (this.m_min.Length + this.m_max.Length).GetHashCode();
        }
        public override string ToString()
        {
            return ("Min:" + this.m_min.ToString() + " Max:" + this.m_max.ToString());
        }
        public int CompareTo(SBox3f other)
        {
            // Boxes are ordered by the sum of their corner distances from the origin, so a result
            // of 0 does not mean Equals is true.
            return (this.Min.Length + this.Max.Length).CompareTo(other.Min.Length + other.Max.Length);
        }
        public bool Equals(SBox3f other)
        {
            return ((this.m_min == other.m_min) && (this.m_max == other.m_max));
        }
        public override bool Equals(object obj)
        {
            if (obj is SBox3f)
            {
                SBox3f f = (SBox3f)obj;
                return this.Equals(f);
            }
            return false;
        }
        public static bool operator ==(SBox3f box1, SBox3f box2)
        {
            return box1.Equals(box2);
        }
        public static bool operator !=(SBox3f box1, SBox3f box2)
        {
            return !box1.Equals(box2);
        }
    }
}
