using System;
using System.ComponentModel;

namespace Valnelio.Vector
{
	/// <summary>
	/// SBox3d class. Impliment function define line ,plane.Define a 3D region.
	/// </summary>
	[TypeConverter(typeof(SBox3dConverter))]
	[Serializable]
	public struct SBox3d : IComparable<SBox3d>, IEquatable<SBox3d>
	{
		/// <summary>
		///Gets the empty ::SBox3d.
		/// </summary>
		/// <returns>A box whose minimum is greater than its maximum.</returns>
		public static SBox3d Empty
		{
			get
			{
				SBox3d box;
				box = new SBox3d();
				box.MakeEmpty();
				return box;
			}
		}

		/// <summary>
		/// Initializes a new instance of the ::SBox3d 
		/// </summary>
		/// <param name="minX">Box smallest X value.</param>
		/// <param name="minY">Box smallest Y value.</param>
		/// <param name="minZ">Box smallest Z value.</param>
		/// <param name="maxX">Box biggest X value.</param>
		/// <param name="maxY">Box biggest Y value.</param>
		/// <param name="maxZ">Box biggest Z value.</param>
		public SBox3d(double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
		{
			this.m_min = new SVec3d(minX, minY, minZ);
			this.m_max = new SVec3d(maxX, maxY, maxZ);
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="box">Box is copied.</param>
		public SBox3d(SBox3d box)
		{
            m_min = box.Min;
            m_max = box.Max;
		}

		/// <summary>
		/// Value constructor.
		/// </summary>
		/// <param name="min">3D point:least　coordinate.</param>
		/// <param name="max">3D point:biggest　coordinate.</param>
		public SBox3d(SVec3d min , SVec3d max )
		{
			m_min = min;
			m_max = max;
		}

		/// <summary>
		/// Gets or sets the boundaries of the bounding box
		/// </summary>
		[Browsable(false)]
		public SVec3d Min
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
		public SVec3d Max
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

		/// <summary>
		/// Gets or sets the boundaries of the bounding box
		/// </summary>
		public double MinX
		{
			get
			{
				return this.m_min.X;
			}
			set
			{
				this.m_min.X = value;
			}
		}
		
		public double MinY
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
		
		public double MinZ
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
		
		public double MaxX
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
		
		public double MaxY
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
		
		public double MaxZ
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

		/// <summary>
		/// Gets the center of the bounding box
		/// </summary>
		[Browsable(false)]
		public SVec3d Center
		{
			get
			{
				// The point halfway between the corners, e.g. min (0,0,0) and max (2,4,6) give
				// (1,2,3).
				return (this.m_max + this.m_min)*0.5f;
			}
		}


		/// <summary>
		/// Get the size of the bounding box
		/// </summary>
		[Browsable(false)]
		public SVec3d Size
		{
			get
			{
				// The extent per axis, e.g. min (1,1,1) and max (3,4,5) give (2,3,4).
				return this.m_max-this.m_min;
			}
		}

		/// <summary>
		/// Extend bounding box to contain a new point
		/// </summary>
		/// <param name="point">Extend point for the 3D object.</param>
		public void ExtendBy(SVec3d point)
		{
			// Growing an empty box by one point gives a box of zero size at that point.
			if (IsEmpty())
			{
			    SetBounds(point, point);
			}
			else
			{
				m_min.SetValue(Math.Min(point[0], m_min[0]), Math.Min(point[1], m_min[1]), Math.Min(point[2], m_min[2]));
				m_max.SetValue(Math.Max(point[0], m_max[0]), Math.Max(point[1], m_max[1]), Math.Max(point[2], m_max[2]));
			}
		}

		/// <summary>
		/// Extend bounding box to contain another box
		/// </summary>
		/// <param name="box"> Get old box extend to contain the new box </param>
		public void ExtendBy(SBox3d box)
		{
			// An empty argument leaves this box unchanged, and an empty receiver takes the
			// argument's corners as they are.
			if (box.IsEmpty())
			{
				return;
			}
			if (IsEmpty())
            {
                m_min = box.m_min;
                m_max = box.m_max;
                return;
            }
			// The two corners of an axis-aligned box bound it, so extending by both covers the
			// whole box.
			ExtendBy(box.m_min);
			ExtendBy(box.m_max);
		}

		/// <summary>
		/// See if a point lies within the bounding box
		/// </summary>
		/// <param name="point">3D point to test within 3D</param>
		/// <returns>If the point is in the box returns true, otherwise returns false.</returns>
		public bool Intersect(SVec3d point)
		{
			// The bounds are inclusive, so a point on a face or corner counts as inside.
			if (point[0] > m_max[0])
				return false;

			if (point[1] > m_max[1])
				return false;

			if (point[2] > m_max[2])
				return false;

			if (point[0] < m_min[0])
				return false;
			
			if (point[1] < m_min[1])
				return false;
			
			if (point[2] < m_min[2])
				return false;

			return true;
		}

		/// <summary>
		/// See if two bounding boxes intersect
		/// </summary>
		/// <param name="box">3D box to test </param>
		/// <returns>If two bounding boxes intersect returns true,otherwise returns false.</returns>
		public bool Intersect(SBox3d box)
		{
			// Boxes are disjoint only if they are separated on some axis. Boxes that merely touch,
			// e.g. x ranges 0..1 and 1..2, count as intersecting.
			if (box.m_max[0] < m_min[0] || box.m_max[1] < m_min[1] || box.m_max[2] < m_min[2] ||
				box.m_min[0] > m_max[0] || box.m_min[1] > m_max[1] || box.m_min[2] > m_max[2])
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// intersectBox is written only when true is returned. Example: x ranges 0..2 and 1..3
		/// overlap as 1..2.
		/// </summary>
		public bool Intersect(SBox3d box, ref SBox3d intersectBox)
		{
			if (Intersect(box))
			{
				double minx = Math.Max(MinX, box.MinX);
				double miny = Math.Max(MinY, box.MinY);
				double minz = Math.Max(MinZ, box.MinZ);
				double maxx = Math.Min(MaxX, box.MaxX);
				double maxy = Math.Min(MaxY, box.MaxY);
				double maxz = Math.Min(MaxZ, box.MaxZ);

				intersectBox.Min = new SVec3d(minx, miny, minz);
				intersectBox.Max = new SVec3d(maxx, maxy, maxz);
				return true;
			}
			return false;
		}

		/// <summary>
		/// See if this bounding box is inside a bounding box
		/// </summary>
		/// <param name="box">3D box to test</param>
		/// <returns>If this bounding box is inside the given bounding box returns true,otherwise returns false.</returns>
		public bool IsInside(SBox3d box)
		{
            // Both corners inside the axis-aligned box means every point of this box is inside it.
            if (box.Intersect(m_min) && box.Intersect(m_max))
            {
                return true;
            }
            return false;
		}
		/// <summary>
		/// Sets the bounds of the bounding box.
		/// </summary>
		/// <param name="minX">Box smallest X value.</param>
		/// <param name="minY">Box smallest Y value.</param>
		/// <param name="minZ">Box smallest Z value.</param>
		/// <param name="maxX">Box biggest X value.</param>
		/// <param name="maxY">Box biggest Y value.</param>
		/// <param name="maxZ">Box biggest Z value.</param>
		public void SetBounds(double minX,double minY,double minZ,double maxX,double maxY,double maxZ )
		{
			m_min.SetValue(minX, minY, minZ);
			m_max.SetValue(maxX, maxY, maxZ);
		}

		/// <summary>
		/// Sets the bounds of the bounding box.
		/// </summary>
		/// <param name="min">3D point:least　coordinate.</param>
		/// <param name="max">3D point:biggest　coordinate.</param>
		public void SetBounds(SVec3d min, SVec3d max)
		{
			m_min.SetValue(min);
			m_max.SetValue(max );
		}

		/// <summary>
		/// Make an empty 3D bounding box.
		/// </summary>
		public void MakeEmpty()
		{
			// The empty state has min above max on every axis, so the first point added by
			// ExtendBy replaces both corners.
			m_min.SetValue(int.MaxValue, int.MaxValue, int.MaxValue);
			m_max.SetValue(-int.MaxValue, -int.MaxValue, -int.MaxValue);
		}

		
		/// <summary>
		/// IsEmpty returns whether a bounding box empty.
		/// </summary>
		/// <returns>If bounding box is empty, return true.</returns>
		public bool IsEmpty()
		{
			// Only the X axis is checked, so any box whose max X is below its min X counts as
			// empty.
			return Max[0] < Min[0];
		}
		
		/// <summary>
		/// Moves the ::SBox3d.
		/// </summary>
		/// <param name="translate">Offset to move the box by.</param>
		public void Translate(SVec3d translate)
		{
			m_min += translate;
			m_max += translate;
		}
		public override int GetHashCode ()
		{
			// The hash uses only the sum of the corner lengths, so different boxes can share it.
			return (this.m_min.Length + this.m_max.Length).GetHashCode();
		}
		public override string ToString ()
		{
			return "Min:" + this.m_min.ToString() + " Max:"+ this.m_max.ToString();
		}
		public int CompareTo (SBox3d other)
		{
			// Boxes are ordered by the sum of their corner lengths, not by volume.
			return (this.Min.Length + this.Max.Length).CompareTo(other.Min.Length + other.Max.Length);
		}
		public bool Equals (SBox3d other)
		{
			return m_min == other.m_min && m_max == other.m_max;
		}
		public override bool Equals (object obj)
		{
			if (obj is SBox3d)
			{
				SBox3d v = (SBox3d)obj;
				return this.Equals(v);
			}
			return false;
		}

        public static bool operator ==(SBox3d box1, SBox3d box2)
        {
            return box1.Equals(box2);
        }

        public static bool operator !=(SBox3d box1, SBox3d box2)
        {
            return !box1.Equals(box2);
        }

		private SVec3d m_min;
		private SVec3d m_max;
	}
}
