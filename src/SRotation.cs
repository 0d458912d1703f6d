/*
 * A rotation is stored as a quaternion in an SVec4f, with the vector part at indices 0 to 2 and
 * the scalar part at index 3, so identity is (0,0,0,1). It can be built from four components, an
 * array, an axis and angle, a rotation matrix, or a pair of directions. It converts back to an
 * axis and angle or a matrix, and supports composition, inversion, angle scaling and spherical
 * interpolation. The four-component and array setters renormalize, while the axis-angle and
 * direction paths build a unit quaternion directly. Equals uses a 1E-9 tolerance but == compares
 * exactly, and ordering uses only the quaternion length.
 */
using System;

namespace Valnelio.Vector
{
    public struct SRotation:IComparable<SRotation>,IEquatable<SRotation>
    {
        const double m_tolerance = 1E-9;
        private SVec4f quat;
        /// <summary>
        /// 默认
        /// </summary>
        /// <returns></returns>
        public static SRotation identity() { return new SRotation(0, 0, 0, 1); }
        /// <summary>
        /// axis 需要单位化
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="radians"></param>
        public SRotation(SVec3f axis,float radians)
        {
            // A struct constructor must assign every field before it may call an instance method,
            // so quat is set before SetValue runs.
            quat = new SVec4f();
            this.SetValue(axis, radians);
        }
        /// <summary>
        /// Only the first four elements are read, and the result is normalized.
        /// </summary>
        public SRotation(float[] quat)
        {
            this.quat = new SVec4f();
            this.SetValue(quat);
        }
        public SRotation(float q0,float q1,float q2,float q3)
        {
            quat = new SVec4f();
            this.SetValue(q0, q1, q2, q3);
        }
        public SRotation(Matrix4x4f m)
        {
            quat = new SVec4f();
            this.SetValue(m);
        }
        /// <summary>
        /// 从一个Forward到另一个Forward的旋转，都要单位化
        /// </summary>
        /// <param name="rotateFrom"></param>
        /// <param name="rotateTo"></param>
        public SRotation(SVec3f rotateFrom,SVec3f rotateTo)
        {
            quat = new SVec4f();
            SetValue(rotateFrom, rotateTo);
        }
        public SRotation(SRotation rotate)
        {
            quat = rotate.quat;
        }
        /// <summary>
        /// The vector part is negated and all four components are divided by the length, so a unit
        /// quaternion gives its conjugate, which is the opposite rotation. Invert does the same in
        /// place, and Inverse is identical.
        /// </summary>
        public SRotation inverse()
        {
            float norm = (float)quat.Length;
            float invnorm = 1.0f / norm;
            SRotation ret = new SRotation();
            ret.quat[0] = -quat[0] * invnorm;
            ret.quat[1] = -quat[1] * invnorm;
            ret.quat[2] = -quat[2] * invnorm;
            ret.quat[3] = quat[3] * invnorm;
            return ret;
        }
        public SVec4f GetValue() { return quat; }
        public void GetValue(out float q0,out float q1,out float q2,out float q3)
        {
            q0 = quat[0];q1 = quat[1];q2 = quat[2];q3 = quat[3];
        }
        public void SetValue(float q0, float q1, float q2, float q3)
        {
            quat[0] = q0;
            quat[1] = q1;
            quat[2] = q2;
            quat[3] = q3;
            quat.Normalize();
        }
        public void GetValue(out SVec3f axis,out float radians)
        {
            axis = new SVec3f();
            // For a unit quaternion (0,0,0.7071,0.7071), acos(0.7071) is π/4, giving π/2 radians;
            // sin(π/4) is 0.7071, so the axis becomes (0,0,1). Identity (sine 0) or a scalar
            // outside [-1,1] falls back to axis Z with 0 radians.
            if (quat[3] >= -1 && quat[3] <= 1)
            {
                radians = (float)Math.Acos(quat[3]) * 2;
                float scale = (float)Math.Sin(radians / 2);
                if (scale != 0)
                {
                    axis[0] = quat[0] / scale;
                    axis[1] = quat[1] / scale;
                    axis[2] = quat[2] / scale;
                    return;
                }
            }
            axis.SetValue(0, 0, 1);
            radians = 0;
        }
        public void GetValue(Matrix4x4f matrix)
        {
            // The layout matches what SetValue(Matrix4x4f) reads back: for example m[1,2]-m[2,1]
            // equals 4·q3·q0. The translation row and column are zeroed, and m[3,3] becomes the
            // squared norm, which is 1 for a unit quaternion.
            float q0 = quat[0], q1 = quat[1], q2 = quat[2], q3 = quat[3];

            matrix[0, 0] = q3 * q3 + q0 * q0 - q1 * q1 - q2 * q2;
            matrix[0, 1] = 2 * q0 * q1 + 2 * q3 * q2;
            matrix[0, 2] = 2 * q0 * q2 - 2 * q3 * q1;
            matrix[0, 3] = 0;
            matrix[1, 0] = 2 * q0 * q1 - 2 * q3 * q2;
            matrix[1, 1] = q3 * q3 - q0 * q0 + q1 * q1 - q2 * q2;
            matrix[1, 2] = 2 * q1 * q2 + 2 * q3 * q0;
            matrix[1, 3] = 0;
            matrix[2, 0] = 2 * q0 * q2 + 2 * q3 * q1;
            matrix[2, 1] = 2 * q1 * q2 - 2 * q3 * q0;
            matrix[2, 2] = q3 * q3 - q0 * q0 - q1 * q1 + q2 * q2;
            matrix[2, 3] = 0;
            matrix[3, 0] = 0;
            matrix[3, 1] = 0;
            matrix[3, 2] = 0;
            matrix[3, 3] = q3 * q3 + q0 * q0 + q1 * q1 + q2 * q2;
        }
        public void Invert()
        {
            float norm = (float)this.quat.Length;
            float invnorm = 1.0f / norm;
            quat[0] = -quat[0] * invnorm;
            quat[1] = -quat[1] * invnorm;
            quat[2] = -quat[2] * invnorm;
            quat[3] = quat[3] * invnorm;
        }
        public SRotation Inverse()
        {
            float norm = (float)this.quat.Length;
            float invnorm = 1.0f / norm;
            SRotation ret = new SRotation();
            ret.quat[0] = -quat[0] * invnorm;
            ret.quat[1] = -quat[1] * invnorm;
            ret.quat[2] = -quat[2] * invnorm;
            ret.quat[3] = quat[3] * invnorm;
            return ret;
        }
        public void SetValue(float[] q)
        {
            quat[0] = q[0];
            quat[1] = q[1];
            quat[2] = q[2];
            quat[3] = q[3];
            quat.Normalize();
        }
        public void SetValue(Matrix4x4f m)
        {
            // With a positive trace, the unit case gives trace + m[3,3] = 4·q3², so s is 2·|q3|
            // and each vector component is recovered by dividing a difference of opposite entries
            // by 4·q3.
            float trace = m[0, 0] + m[1, 1] + m[2, 2];
            if (trace > 0)
            {
                float s = (float)Math.Sqrt(trace + m[3, 3]);
                quat[3] = s * 0.5f;
                s = 0.5f / s;
                quat[0] = (m[1, 2] - m[2, 1]) * s;
                quat[1] = (m[2, 0] - m[0, 2]) * s;
                quat[2] = (m[0, 1] - m[1, 0]) * s;
            }
            else
            {
                // The else branch solves first for the component with the largest diagonal entry,
                // so s is never a tiny divisor. next cycles the indices 0→1→2→0. For a 180° turn
                // about X (diagonal 1,-1,-1), s = sqrt(1+1+1+1) = 2, giving (1,0,0,0).
                int[] next = { 1, 2, 0 };
                int maxrow = 0;
                if (m[1, 1] > m[0, 0]) maxrow = 1;
                if (m[2, 2] > m[maxrow, maxrow]) maxrow = 2;
                // compute s
                float s = (float)Math.Sqrt(m[maxrow, maxrow] - (m[next[maxrow], next[maxrow]] + m[next[next[maxrow]], next[next[maxrow]]]) + m[3, 3]);
                quat[maxrow] = s * 0.5f;
                s = 0.5f / s;
                quat[3] = (m[next[maxrow], next[next[maxrow]]] - m[next[next[maxrow]], next[maxrow]]) * s;
                quat[next[maxrow]] = (m[maxrow, next[maxrow]] + m[next[maxrow], maxrow]) * s;
                quat[next[next[maxrow]]] = (m[maxrow, next[next[maxrow]]] + m[next[next[maxrow]], maxrow]) * s;
            }
            // faster (x,y,z,s) normalization due to the se(3)-algebra
            if (m[3, 3] != 1.0) 
                this *= 1 / (float)Math.Sqrt(m[3, 3]);
        }
        /// <summary>
        /// axis 要单位化！
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="radians"></param>
        public void SetValue(SVec3f axis,float radians)
        {
            // The axis is normalized on a copy, so (0,0,2) with π/2 gives the same
            // (0,0,0.7071,0.7071) as (0,0,1).
            quat[3] = (float)Math.Cos(radians / 2);
            float scale = (float)Math.Sin(radians / 2);
            SVec3f unitAxis = axis;
            unitAxis.Normalize();
            quat[0] = unitAxis[0] * scale;
            quat[1] = unitAxis[1] * scale;
            quat[2] = unitAxis[2] * scale;
        }
        public void SetValue(SVec3f rotateFrom,SVec3f rotateTo)
        {
            SVec3f from = new SVec3f(rotateFrom);
            from.Normalize();
            SVec3f to = new SVec3f(rotateTo);
            to.Normalize();
            // After normalization, the dot product is cos θ and the cross product has length sin
            // θ, with its direction serving as the rotation axis.
            float cosAngle = (float)(from.Dot(to));
            SVec3f axis = from.Cross(to);
            float sinAngle = (float)axis.Length;

            if (sinAngle == 0.0f)
            {
                // there is no rotation!
                if (cosAngle > 0.0f)
                {
                    // both pointing the same way
                    SetValue(0, 0, 0, 1);
                }
                else
                {
                    // pointing opposite directions...
                    // find an orthogonal vector for rotation axis.
                    SVec3f vec = from.Cross(new SVec3f(1f, 0, 0));
                    if (vec.Length == 0.0)
                    {
                        vec = from.Cross(new SVec3f(0, 1f, 0));
                    }
                    vec.Normalize();
                    SetValue(vec[0],vec[1],vec[2],0);
                }
                return;
            }
            else// rotation from from to to
            {
                axis.Normalize();
                // The half-angle identities sin(θ/2) = sqrt((1−cos θ)/2) and cos(θ/2) =
                // sqrt((1+cos θ)/2) avoid acos. For example, from (1,0,0) to (0,1,0) gives
                // (0,0,0.7071,0.7071), which is 90° about Z.
                axis = axis * (float)Math.Sqrt(0.5f * Math.Abs(1f - cosAngle));
                // use this version to avoid loosing precision
                SetValue(axis[0], axis[1], axis[2], (float)Math.Sqrt(0.5 * Math.Abs(1.0 + cosAngle)));
            }   
        }
        /// <summary>
        /// The point is rotated through a fresh matrix filled by Matrix4x4f.SetRotate, so the
        /// vector convention follows that class.
        /// </summary>
        public void MultVec(SVec3f src, out SVec3f dst)
        {
            Matrix4x4f matrix = new Matrix4x4f();
            matrix.SetRotate(this);
            matrix.MultVecMatrix(src, out dst);
        }
        /// <summary>
        /// scaleFactor > 1 增大角度
        /// scaleFactor < 1 减少角度
        /// </summary>
        /// <param name="scaleFactor"></param>
        public void ScaleAngle(float scaleFactor)
        {
            SVec3f axis = new SVec3f();
            float radians = 0;
            GetValue(out axis, out radians);
            SetValue(axis, radians * scaleFactor);
        }
        /// <summary>
        /// The receiver is not used; only rot0 and rot1 matter. q and −q are the same rotation, so
        /// negating to when the dot product is negative makes the interpolation take the shorter
        /// arc.
        /// </summary>
        public SRotation Slerp(SRotation rot0,SRotation rot1,float t)
        {
            SRotation from = rot0;
            SRotation to = rot1;
            //dot products如果大于0，则这两个单位四元数彼此之间小于90°（从第一个到第二个小于90° 
            //如果是近似于180°。那么没有明确的方式去旋转，有无穷的方式可以旋转
            float cosom = (float)from.quat.Dot(to.quat);
            if (cosom < 0.0f)
            {
                cosom = -cosom;
                to.quat.Negate();
            }
            // calc coeffs
            float scale0 = 1.0f - t;
            float scale1 = t;

            // float.Epsilon is the smallest positive float, so the linear weights 1−t and t remain
            // only when cosom is essentially exactly 1 or sin(omega) underflows.
            const double eps = float.Epsilon;

            if ((1.0f - cosom) > eps)
            {
                // standard case (slerp)
                float omega = (float)Math.Acos(cosom);
                float sinom = (float)Math.Sin(omega);
                if (sinom > eps)
                {
                    // For identity to 90° about Z at t = 0.5: omega = π/4 and both weights are
                    // sin(π/8)/0.7071 ≈ 0.5412, giving (0,0,0.3827,0.9239), which is 45° about Z.
                    // The constructor renormalizes the sum.
                    scale0 = (float)Math.Sin((1.0 - t) * omega) / sinom;
                    scale1 = (float)Math.Sin((t * omega)) / sinom;
                }
            }
            SVec4f q = from.quat * scale0 + to.quat * scale1 ;
            return new SRotation(q[0], q[1], q[2], q[3]);
        }
        public SRotation Identity() { return new SRotation(0, 0, 0, 1); }
        public static SRotation operator *(SRotation rotation1, SRotation rotation2)
        {  
            float q00, q01, q02, q03;
            // The vector cross term is rotation2's vector crossed with rotation1's, so the result
            // is the Hamilton product rotation2·rotation1; the operand order therefore matters.
            // SetValue normalizes the product.
            rotation1.GetValue(out q00, out q01, out q02, out q03);  
            float q10, q11, q12, q13;
            rotation2.GetValue(out q10, out q11, out q12, out q13);

            SRotation quat = new SRotation();
            quat.SetValue(
                q13 * q00 + q10 * q03 + q11 * q02 - q12 * q01,
                q13 * q01 - q10 * q02 + q11 * q03 + q12 * q00,
                q13 * q02 + q10 * q01 - q11 * q00 + q12 * q03,
                q13 * q03 - q10 * q00 - q11 * q01 - q12 * q02
                );
            return quat;  
        }
        /// <summary>
        /// All four components are scaled without renormalizing, which SetValue(Matrix4x4f) relies
        /// on to divide by sqrt(m[3,3]).
        /// </summary>
        public static SRotation operator *(SRotation rotation, float s)
        {
            rotation.quat = rotation.quat * s;
            return rotation;
        }
        /// <summary>
        /// 运算符重载
        /// </summary>
        public static bool operator ==(SRotation q1, SRotation q2) { return q1.quat == q2.quat;}
        public static bool operator !=(SRotation q1, SRotation q2) { return !(q1 == q2); }

        /// <summary>
        /// Equals accepts a component-wise tolerance, while == compares exactly through SVec4f, so
        /// the two can disagree. Neither treats q and −q as equal, although they describe the same
        /// rotation.
        /// </summary>
        public bool Equals(SRotation r, double tolerance) { return quat.Equals(r.quat, tolerance); }
        public bool Equals(SRotation r) { return quat.Equals(r.quat,m_tolerance); }
        public override bool Equals(object obj)
        {
            if (obj is SRotation)
            {
                SRotation vec = (SRotation)obj;
                return this.Equals(vec);
            }
            return false;
        }
        /// <summary>
        /// Ordering uses only the quaternion length, which the normalizing setters bring to about
        /// 1, so such rotations compare as roughly equal whatever their angle.
        /// </summary>
        public int CompareTo(SRotation value) { return quat.Length.CompareTo(value.quat.Length); }
        public override int GetHashCode() { return quat.GetHashCode(); }
        public override string ToString() { return quat.ToString(); }
    }
}
