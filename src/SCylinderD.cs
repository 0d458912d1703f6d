/*
 * Intersects an infinite cylinder, given by an axis line and a radius, with a line, and reports
 * where the line enters and leaves it. In the general case it measures the distance between the
 * two lines along their common normal, finds the closest-approach parameter on the line, and
 * widens that parameter by the half-chord. Nearly parallel lines take a separate branch.
 */
using System;

namespace Valnelio.Vector
{
    public struct SCylinderD
    {
        public SCylinderD(SLineD axis, double radius)
        {
            _Axis = axis;
            _Radius = radius;
        }
        public SLineD Axis { get { return _Axis; } set { _Axis = value; } }
        public double Radius { get { return _Radius; } set { _Radius = value; } }

        /// <summary>
        /// Computes both points and discards the exit.
        /// </summary>
        public bool Intersect(SLineD l, ref SVec3d intersection)
        {
            SVec3d exit = new SVec3d();
            return Intersect(l, ref intersection, ref exit);
        }

        public bool Intersect(SLineD l, ref SVec3d enter, ref SVec3d exit)
        {
            SVec3d diff = l.Position - _Axis.Position;

            SVec3d crossLine = l.Direction.Cross(_Axis.Direction);
            // length is the value Normalize returns; it serves both as the parallel test and as
            // the divisor for t below.
            double length = crossLine.Normalize();
            if (length < 0.00000001) // l, Axis are almost parallel
            {
                var dist_vec = _Axis.GetClosestPoint(l.Position) - l.Position;
                if (dist_vec.Length <= _Radius) //line located into the cylinder
                {
                    //any far enough points
                    double far = 1.453e7;
                    // When the line lies within the radius, the intersection has no ends, so two
                    // points far out on either side are returned instead.
                    enter = l.Position + l.Direction * -far;
                    exit = l.Position + l.Direction * far;
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // With crossLine of unit length, this projection is the shortest distance between the
            // two lines; beyond the radius they cannot meet.
            double dist = Math.Abs(diff.Dot(crossLine));
            if (dist > _Radius)
                return false;

            SVec3d crossView = diff.Cross(_Axis.Direction);

            double t = -(crossView.Dot(crossLine)) / length;

            crossView = crossLine.Cross(_Axis.Direction);
            crossView.Normalize();

            // sqrt(r² − dist²) is the half-chord measured across the cylinder, and dividing by
            // l.Direction · crossView stretches it to a distance along the line; e.g. r = 2, dist
            // = 0 and a dot of 0.5 give 4.
            double s_abs = Math.Abs(Math.Sqrt(_Radius * _Radius - dist * dist) / l.Direction.Dot(crossView));
            double t_enter = t - s_abs;
            double t_exit = t + s_abs;
            if (t_enter > t_exit)
            {
                var buf = t_enter;
                t_enter = t_exit;
                t_exit = buf;
            }

            enter = l.Position + l.Direction * t_enter;
            exit = l.Position + l.Direction * t_exit;

            return true;
        }
        private SLineD _Axis;
        private double _Radius;
    }
}
