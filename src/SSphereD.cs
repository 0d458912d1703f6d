using System;
using System.ComponentModel;

namespace Valnelio.Vector
{
	[TypeConverter(typeof(SSphereDConverter))]
	public struct SSphereD
	{
		private SVec3d _Center;
		private double _Radius;

		public SSphereD(SVec3d centerarg, double radiusarg)
		{
			// A negative radius throws here. The Radius setter does not check.
			if (radiusarg < 0) throw new Exception("SSphere");
			this._Center = centerarg;
			this._Radius = radiusarg;
		}

		#region プロパティ
		public SVec3d Center
		{
			get { return _Center; }
			set { _Center = value; }
		}
		/// <summary>
		/// 
		/// </summary>
		/// <value>The radius.</value>
		public double Radius
		{
			get { return _Radius; }
			set { _Radius = value; }
		}
		#endregion
		#region メソッド
		/// <summary>
		/// Circumscribes the specified box.
		/// </summary>
		/// <param name="box">The box.</param>
		public void Circumscribe(SBox3d box)
		{
			// An empty box has no bounds to circumscribe, so it throws.
			if (box.IsEmpty()) throw new Exception("box IsEmpty");

			Center = box.Center;

			SVec3d size = box.Size;
			// The radius is half the box diagonal. Size (2,2,1) gives sqrt(9) * 0.5 = 1.5.
			Radius = Math.Sqrt(size.X * size.X + size.Y * size.Y + size.Z * size.Z) * 0.5;
		}
		/// <summary>
		/// Intersects the specified l.
		/// </summary>
		/// <param name="l">The l.</param>
		/// <param name="intersection">The intersection.</param>
		/// <returns></returns>
		public bool Intersect(SLineD l, ref SVec3d intersection)
		{
			SVec3d exit = new SVec3d();
			// Only the entry point goes to the caller. The exit point is written to a local and
			// discarded.
			return Intersect(l, ref intersection, ref exit);
		}
		/// <summary>
		/// Intersects the specified l.
		/// </summary>
		/// <param name="l">The l.</param>
		/// <param name="enter">The enter.</param>
		/// <param name="exit">The exit.</param>
		/// <returns></returns>
		public bool Intersect(SLineD l, ref SVec3d enter, ref SVec3d exit)
		{
			SVec3d pos = l.Position;
			SVec3d dir = l.Direction;
			// After normalizing, the quadratic's leading coefficient is 1, and t is a distance
			// along the line. A zero direction stays zero.
			dir.Normalize();
			SVec3d center = Center;
			double radius = Radius;

			// b = 2(pos - center)·dir, and c = |pos - center|^2 - r^2. Example: pos (0,0,-5), dir
			// (0,0,1), center at the origin, r 1 give b -10, c 24, D 4, t 4 and 6.
			double b = 2 * (pos.Dot(dir) - center.Dot(dir));
			double c = pos[0] * pos[0] + pos[1] * pos[1] + pos[2] * pos[2] + (center[0] * center[0] + center[1] * center[1] + center[2] * center[2]) - 2 * pos.Dot(center) - radius * radius;
			double D = b * b - 4 * c;
			// D of 0 is a tangent, so enter and exit are the same point. The t values can be
			// negative, which places the points behind the position.
			if (D >= 0)
			{
				double t1 = (-b + Math.Sqrt(D)) / 2;
				double t2 = (-b - Math.Sqrt(D)) / 2;

				// The smaller t is the entry point.
				if (t1 > t2)
				{
					double temp = t2;
					t2 = t1;
					t1 = temp;
				}

				enter = pos + dir * t1;
				exit = pos + dir * t2;

				return true;
			}
			return false;

		}
		/// <summary>
		/// Determines whether [is contain] [the specified p].
		/// </summary>
		/// <param name="p">The p.</param>
		/// <returns>
		/// 	<c>true</c> if [is contain] [the specified p]; otherwise, <c>false</c>.
		/// </returns>
		public bool PointInside(SVec3d p)
		{
			// The surface does not count as inside.
			return ((p - this._Center).Length < this._Radius);
		}


		#endregion
	}
}
