using System;


namespace Valnelio.Vector
{
    /// <summary>
    /// Infinite cylinder around an axis line with a radius; the axis has no end caps.
    /// </summary>
    public struct SCylinderF
    {
        private SLineF _Axis;                  //中心轴
        private float _Radius;

        public SCylinderF(SLineF axis, float radius)
        {
            _Axis = axis;
            _Radius = radius;
        }

        public SLineF Axis
        {
            set { _Axis = value; }
            get { return _Axis; }
        }
        public float Radius
        {
            set { _Radius = value; }
            get { return _Radius; }
        }

        /// <summary>
        /// Only the entry point is returned through intersection; the exit point is discarded.
        /// </summary>
        public bool Intersect(SLineF l, ref SVec3f intersection)
        {
            SVec3f exit = new SVec3f();
            return Intersect(l, ref intersection, ref exit);
        }

        public bool Intersect(SLineF l, ref SVec3f enter, ref SVec3f exit)
        {
            //a dirty solution
            SVec3f dirClosest = l.Position - _Axis.Position;
            SVec3f normal = l.Direction.Cross(_Axis.Direction);

            // A zero cross product means the line is parallel to the axis.
            float n = (float)normal.Normalize();
            if (n == 0)
            {
                // Distance from the line to the axis; when it is within the radius the line runs
                // inside the cylinder its whole length.
                SVec3f toAxis = _Axis.GetClosestPoint(l.Position) - l.Position;
                if (toAxis.Length > _Radius)
                    return false;

                // Line is parallel to cylinder axis.
                // We do not have a real intersection point, 
                // so we return two outside points

                float t = (float)1.453e7;//very big Length
                enter = l.Position + l.Direction * -t;
                exit = l.Position + l.Direction * t;

                return true;
            }
            // Shortest distance between the line and the axis, measured along their common normal.
            float dist = (float)Math.Abs(dirClosest.Dot(normal));
            if (dist > _Radius)
            {
                // no intersection
                return false;
            }

            // ---
            // d1 and d2 are distances from plane P0P1P2 to p0 and p1.
            // D = (B-A) x (C-A), P = A + ts(B-A) x tl(C-A) => d = (a-p).D = (a-p).((B-A) x (C-A)) 
            // ---
            SVec3f t1 = dirClosest.Cross(_Axis.Direction);
            // Parameter along the line of its closest approach to the axis.
            float d1 = (float)(-t1.Dot(normal) / n);

            t1 = normal.Cross(_Axis.Direction);
            t1.Normalize();
            // Half chord in line parameter units: the radial half width over the slope of the line
            // across the cylinder.
            float dist2 = (float)Math.Abs(Math.Sqrt(_Radius * _Radius - dist * dist) / l.Direction.Dot(t1));

            float l1 = d1 - dist2;
            float l2 = d1 + dist2;

            // enter < exit
            if (l1 > l2)
            {
                float h = l1;
                l1 = l2;
                l2 = h;
            }

            // Points are found from the line parameter, so the result scales with the length of
            // l.Direction.
            enter = l.Position + l.Direction * l1;
            exit = l.Position + l.Direction * l2;

            return true;
        }
    }

}
