using System;

namespace Valnelio.Vector
{
    /// <summary>
    /// 3D float plane struct: the points x with Normal·x = Distance.
    /// </summary>
    public struct SPlaneF
    {
        private SVec3f normal;
        private float distance;

        /// <summary>
        /// The plane through three points. Its normal is (p1-p0)×(p2-p0) made unit length, so it
        /// follows the vertex order.
        /// </summary>
        public SPlaneF(SVec3f p0, SVec3f p1, SVec3f p2)
            : this((p1 - p0).Cross(p2 - p0), p0)
        {
        }

        /// <summary>
        /// The plane with the given normal (normalized here) through point.
        /// </summary>
        public SPlaneF(SVec3f normal, SVec3f point)
        {
            this.normal = normal;
            this.normal.Normalize();
            this.distance = (float)this.normal.Dot(point);
        }

        /// <summary>
        /// unit normal; a zero vector for a degenerate plane
        /// </summary>
        public SVec3f Normal
        {
            get { return normal; }
        }

        /// <summary>
        /// the d with Normal·x = d for x on the plane
        /// </summary>
        public float Distance
        {
            get { return distance; }
        }

        /// <summary>
        /// True on the side the normal points to, the plane itself included.
        /// </summary>
        public bool IsInHalfSpace(SVec3f point)
        {
            return GetDistance(point) >= 0;
        }

        /// <summary>
        /// signed distance, positive on the side the normal points to
        /// </summary>
        public float GetDistance(SVec3f point)
        {
            return (float)(normal.Dot(point) - distance);
        }

        /// <summary>
        /// Where the infinite line meets the plane, behind line.Position as well as ahead of it.
        /// Returns false when the line is parallel to the plane.
        /// </summary>
        public bool Intersect(SLineF line, ref SVec3f point)
        {
            double denominator = normal.Dot(line.Direction);
            if (denominator == 0)
            {
                return false;
            }
            point = line.Position + line.Direction * (-GetDistance(line.Position) / denominator);
            return true;
        }
    }
}
