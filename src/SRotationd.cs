/*
 * Represents a 3D rotation as a quaternion, with the vector part in components 0–2 and the scalar
 * in component 3, so (0,0,0,1) is the identity. A rotation can be set from components, an array,
 * an axis and angle, a pair of directions or a 4×4 matrix, and read back in most of these forms;
 * the component and array setters normalize. Rotations combine with operator *, invert by
 * conjugation, interpolate with Slerp and rotate vectors through Matrix4x4d. Equality compares
 * quaternion components within a tolerance.
 */
using System;

namespace Valnelio.Vector
{
    public struct SRotationd : IComparable<SRotationd>, IEquatable<SRotationd>
    {
        static public SRotationd identity() { return new SRotationd(0, 0, 0, 1); }
        /// <summary>
        /// A struct constructor must assign every field before calling an instance method, so quat
        /// is zeroed first and then filled by SetValue.
        /// </summary>
        public SRotationd(SVec3d axis, double radians) { quat = new SVec4d(); SetValue(axis, radians); }
        public SRotationd(double[] quat) { this.quat = new SVec4d(); SetValue(quat); }
        public SRotationd(double q0, double q1, double q2, double q3) { quat = new SVec4d(); SetValue(q0, q1, q2, q3); }
        public SRotationd(Matrix4x4d m) { quat = new SVec4d(); SetValue(m); }
        public SRotationd(SVec3d rotateFrom, SVec3d rotateTo) { quat = new SVec4d(); SetValue(rotateFrom, rotateTo); }
        public SRotationd(SRotationd rotate) { quat = rotate.quat; }

        /// <summary>
        /// Returns the conjugate divided by the length, which for a unit quaternion equals its
        /// inverse; Inverse does the same, and Invert does it in place.
        /// </summary>
        public SRotationd inverse()
        {
            double n, i;
            n = quat.Length;
            i = 1.0 / n;
            var res = new SRotationd();
            res.quat[0] = -quat[0] * i;
            res.quat[1] = -quat[1] * i;
            res.quat[2] = -quat[2] * i;
            res.quat[3] = +quat[3] * i;
            return res;
        }

        public SVec4d GetValue()
        {
            return quat;

        }
        public void GetValue(out double q0, out double q1, out double q2, out double q3)
        {
            q0 = quat[0];
            q1 = quat[1];
            q2 = quat[2];
            q3 = quat[3];
        }
        public void SetValue(double q0, double q1, double q2, double q3)
        {

            quat[0] = q0;
            quat[1] = q1;
            quat[2] = q2;
            quat[3] = q3;
            // Normalizing here turns any nonzero four values into a unit quaternion; e.g.
            // (0,0,0,2) becomes the identity.
            quat.Normalize();
        }
        public void GetValue(out SVec3d axis, out double radians)
        {
            axis = new SVec3d();
            if (quat[3] >= -1 && quat[3] <= 1)
            {
                // With w = cos(θ/2), the angle is 2·acos(w) and the axis is the vector part
                // divided by sin(θ/2); e.g. (0,0,0.7071,0.7071) gives π/2 about +Z.
                radians = Math.Acos(quat[3]) * 2.0;
                double scale = Math.Sin(radians / 2.0);
                // A zero sine means no rotation, whose axis is arbitrary, so +Z with angle 0 is
                // reported; the same fallback covers w outside [−1, 1].
                if (scale != 0.0)
                {
                    axis[0] = quat[0] / scale;
                    axis[1] = quat[1] / scale;
                    axis[2] = quat[2] / scale;
                }
                else
                {
                    axis[0] = axis[1] = 0.0;
                    axis[2] = 1.0;
                    radians = 0.0;
                }
            }
            else
            {
                axis[0] = axis[1] = 0.0;
                axis[2] = 1.0;
                radians = 0.0;

            }
        }
        /// <summary>
        /// Writes the quaternion's rotation matrix into the given matrix, with 2(xy + zw) at [0,1]
        /// and 2(xy − zw) at [1,0]; [3,3] receives the squared norm, which is 1 for a unit
        /// quaternion and which SetValue(Matrix4x4d) uses to rescale.
        /// </summary>
        public void GetValue(Matrix4x4d matrix)
        {
            double q00 = quat[0] * quat[0];
            double q11 = quat[1] * quat[1];
            double q22 = quat[2] * quat[2];
            double q33 = quat[3] * quat[3];

            double q01 = quat[0] * quat[1];
            double q23 = quat[2] * quat[3];
            double q03 = quat[0] * quat[3];
            double q12 = quat[1] * quat[2];
            double q13 = quat[1] * quat[3];
            double q02 = quat[0] * quat[2];

            matrix[0, 0] = q33 + q00 - q11 - q22;
            matrix[0, 1] = 2 * q01 + 2 * q23;
            matrix[0, 2] = 2 * q02 - 2 * q13;
            matrix[0, 3] = 0;

            matrix[1, 0] = 2 * q01 - 2 * q23;
            matrix[1, 1] = q33 - q00 + q11 - q22;
            matrix[1, 2] = 2 * q12 + 2 * q03;
            matrix[1, 3] = 0;


            matrix[2, 0] = 2 * q02 + 2 * q13;
            matrix[2, 1] = 2 * q12 - 2 * q03;
            matrix[2, 2] = q33 - q00 - q11 + q22;
            matrix[2, 3] = 0;

            matrix[3, 0] = 0.0;
            matrix[3, 1] = 0.0;
            matrix[3, 2] = 0.0;
            matrix[3, 3] = q33 + q00 + q11 + q22;
        }
        public void Invert()
        {
            double n;
            double i;
            n = quat.Length;
            i = 1.0 / n;
            quat[0] = -quat[0] * i;
            quat[1] = -quat[1] * i;
            quat[2] = -quat[2] * i;
            quat[3] = +quat[3] * i;
        }

        public SRotationd Inverse()
        {
            double n;
            double i;
            n = quat.Length;
            i = 1.0 / n;
            var res=new SRotationd();
            res.quat[0] = -quat[0] * i;
            res.quat[1] = -quat[1] * i;
            res.quat[2] = -quat[2] * i;
            res.quat[3] = +quat[3] * i;
            return res;
        }
        public void SetValue(double[] q)
        {
            quat[0] =q[0];
            quat[1] = q[1];
            quat[2] = q[2];
            quat[3] = q[3];
            quat.Normalize();

        }
        public void SetValue(Matrix4x4d m)
        {
            double tr = m[0, 0] + m[1, 1] + m[2, 2];
            // For the layout GetValue writes, tr + m[3,3] equals 4w², so s = 2|w|; e.g. x comes
            // back as (m[1,2] − m[2,1])/(4w) = 4xw/(4w).
            if (tr > 0.0)
            {
                double s = Math.Sqrt(tr + m[3, 3]);

                quat[3] = s * 0.5;
                s = 0.5 / s;

                quat[0] = (m[1, 2] - m[2, 1]) * s;
                quat[1] = (m[2, 0] - m[0, 2]) * s;
                quat[2] = (m[0, 1] - m[1, 0]) * s;
            }
            else
            {
                // Otherwise the largest diagonal entry picks the component found by square root,
                // which keeps s away from zero; j and k are the next two indices in cyclic order,
                // so e.g. i = 2 gives j = 0 and k = 1.
                int i = 0;
                if (m[1, 1] > m[0, 0])
                    i = 1;
                if (m[2, 2] > m[i, i])
                    i = 2;
                int j = (i + 1) % 3;
                int k = (j + 1) % 3;

                double s = Math.Sqrt(m[i, i] - (m[j, j] + m[k, k]) + m[3, 3]);
                quat[i] = s * 0.5;
                s = 0.5 / s;

                quat[3] = (m[j, k] - m[k, j]) * s;

                quat[j] = (m[i, j] + m[j, i]) * s;
                quat[k] = (m[i, k] + m[k, i]) * s;
            }
            // Neither branch normalizes, so a [3,3] entry holding the squared norm is divided out
            // here to leave a unit quaternion.
            if (m[3, 3] != 1.0)
                this = this * (1.0 / Math.Sqrt(m[3, 3]));

        }
        public void SetValue(SVec3d axis, double radians)
        {
            // Half-angle form: w = cos(θ/2) and the vector part is the normalized axis times
            // sin(θ/2); e.g. +Z with π gives (0,0,1,0).
            quat[3] = Math.Cos(radians / 2.0);

            double scale = Math.Sin(radians / 2.0);
            SVec3d tmp_axis = axis;
            tmp_axis.Normalize();
            quat[0] = tmp_axis[0] * scale;
            quat[1] = tmp_axis[1] * scale;
            quat[2] = tmp_axis[2] * scale;
        }
        public void SetValue(SVec3d rotateFrom, SVec3d rotateTo)
        {
            SVec3d from = new SVec3d(rotateFrom);
            from.Normalize();
            SVec3d to = new SVec3d(rotateTo);
            to.Normalize();
            var cos_angle = from.Dot(to);
            var crossProd = from.Cross(to);
            double length = crossProd.Length;
            // A near-zero cross product means the directions are parallel or opposite, and it then
            // gives no usable axis.
            if (Math.Abs(length - 0.0) < m_tolerance)
            {
                if (cos_angle > 0)
                    SetValue(0, 0, 0, 1);
                else
                {
                    // Opposite directions need a half turn about any axis perpendicular to from;
                    // crossing with +X gives one unless from lies along X, in which case +Y is
                    // used, and (axis, 0) is that 180° rotation.
                    SVec3d tmpVec = from.Cross(new SVec3d(1, 0, 0));
                    if (Math.Abs(tmpVec.Length - 0.0) < m_tolerance)
                        tmpVec = from.Cross(new SVec3d(0, 1, 0));
                    tmpVec.Normalize();
                    SetValue(tmpVec[0], tmpVec[1], tmpVec[2], 0);
                }
            }
            else
            {
                crossProd.Normalize();
                // Half-angle identities: sin(θ/2) = sqrt((1 − cos θ)/2) and cos(θ/2) = sqrt((1 +
                // cos θ)/2), with Math.Abs keeping rounding from making the radicand negative;
                // e.g. +X to +Y has cos θ = 0 and gives (0,0,0.7071,0.7071), which is 90° about
                // +Z.
                crossProd *= Math.Sqrt(0.5 * Math.Abs(1 - cos_angle));
                SetValue(crossProd[0], crossProd[1], crossProd[2], Math.Sqrt(0.5 * Math.Abs(1 + cos_angle)));
            }

        }
        public void MultVec(SVec3d src, out SVec3d dst)
        {
            // A vector is rotated through a matrix built by Matrix4x4d.SetRotate and applied by
            // MultVecMatrix.
            var m = new Matrix4x4d();
            m.SetRotate(this);
            m.MultVecMatrix(src, out dst);
        }
        public void ScaleAngle(double scaleFactor)
        {
            SVec3d axis = new SVec3d();
            double radians;
            // Goes through axis and angle, so 90° about +Z with factor 0.5 becomes 45° about +Z;
            // the identity stays the identity because its axis is reported as +Z with angle 0.
            GetValue(out axis, out radians);
            SetValue(axis, radians * scaleFactor);

        }
        public SRotationd Slerp(SRotationd rot0, SRotationd rot1, double t)
        {
            // Reads only rot0 and rot1, not this instance.
            SRotationd from = rot0;
            SRotationd to = rot1;
            double cosom = from.quat.Dot(to.quat);
            // q and −q describe the same rotation, so flipping to when the dot product is negative
            // makes the blend take the shorter arc.
            if (cosom < 0)
            {
                cosom = -cosom;
                to.quat.Negate();
            }
            double to1 = 1.0 - t;
            double omega, sinom;
            double to0 = t;
            // double.Epsilon is the smallest positive double, so the linear weights 1 − t and t
            // are kept only when cosom is at least 1 or the sine is zero.
            if ((1.0 - cosom) > double.Epsilon)
            {
                omega = Math.Acos(cosom);
                sinom = Math.Sin(omega);
                if (sinom > double.Epsilon)
                {
                    to1 = Math.Sin((1.0 - t) * omega) / sinom;
                    to0 = Math.Sin(t * omega) / sinom;
                }
            }
            var mixedValue = from.quat * to1 + to.quat * to0;
            // The constructor normalizes the blend, so t = 0 returns rot0 and t = 1 returns rot1,
            // possibly negated.
            return new SRotationd(mixedValue[0], mixedValue[1], mixedValue[2], mixedValue[3]);

        }
        public SRotationd Identity() { return new SRotationd(0, 0, 0, 1); }

        public static SRotationd operator *(SRotationd rotation1, SRotationd rotation2)
        {
            double q1, q2, q3, q4;
            rotation1.GetValue(out q1, out q2, out q3, out q4);
            double r_q1, r_q2, r_q3, r_q4;
            rotation2.GetValue(out r_q1, out r_q2, out r_q3, out r_q4);
            SRotationd res = new SRotationd();
            // This is the Hamilton product rotation2·rotation1, since the cross term is
            // rotation2's vector part crossed with rotation1's, and SetValue renormalizes the
            // result.
            res.SetValue(
                   r_q4 * q1 + r_q1 * q4 + r_q2 * q3 - r_q3 * q2,
                   r_q4 * q2 - r_q1 * q3 + r_q2 * q4 + r_q3 * q1,
                   r_q4 * q3 + r_q1 * q2 - r_q2 * q1 + r_q3 * q4,
                   r_q4 * q4 - r_q1 * q1 - r_q2 * q2 - r_q3 * q3);
            return res;
        }
        /// <summary>
        /// Scales all four components without normalizing; SetValue(Matrix4x4d) relies on this to
        /// divide out the norm.
        /// </summary>
        public static SRotationd operator *(SRotationd rotation, double s)
        {
            var res = rotation;
            res.quat = res.quat * s;
            return res;
        }
        public static bool operator ==(SRotationd q1, SRotationd q2)
        {
            return q1.quat == q2.quat;
        }
        public static bool operator !=(SRotationd q1, SRotationd q2)
        {
            return !(q1 == q2);
        }

        const double m_tolerance = 1e-9;

        /// <summary>
        /// Compares components, so q and −q are unequal even though they are the same rotation.
        /// </summary>
        public bool Equals(SRotationd r, double tolerance)
        {
            return quat.Equals(r.quat, tolerance);
        }

        public bool Equals(SRotationd r)
        {
            return quat.Equals(r.quat, m_tolerance);
        }

        public override bool Equals(object obj)
        {
            if (obj is SRotationd)
            {
                var f = (SRotationd)obj;
                return Equals(f);
            }
            return false;
        }

        /// <summary>
        /// Orders by quaternion length only, so any two unit quaternions compare as 0.
        /// </summary>
        public int CompareTo(SRotationd value)
        {
            return quat.Length.CompareTo(value.quat.Length);
        }

        public override int GetHashCode()
        {

            return quat.GetHashCode();
        }
        public override string ToString()
        {
            return quat.ToString();
        }
        SVec4d quat;
    }
}
