using System;
using System.ComponentModel;

namespace Valnelio.Vector
{
    /// <summary>
    /// 3D double line struct
    /// </summary>
    [TypeConverter(typeof(SLineDConverter))]
    public struct SLineD : IComparable<SLineD>, IEquatable<SLineD>
    {
        private SVec3d pos;
        private SVec3d dir;

        #region methods
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="origin">start position of line</param>
        /// <param name="point">end position of line</param>
        public SLineD(SVec3d origin, SVec3d point)
        {
            this.pos = origin;
            this.dir = point - origin;
            this.dir.Normalize();
        }

        /// <summary>
        /// Set start position and end position
        /// </summary>
        /// <param name="origin">start position of line</param>
        /// <param name="point">end position of line</param>
        public void SetValue(SVec3d origin, SVec3d point)
        {
            this.pos = origin;
            this.dir = point - origin;
            this.dir.Normalize();
        }

        /// <summary>
        /// This method is calculate the intersection point of two line segment.
        /// The line segment p is defined by pFirst1 and pFirst2.
        /// The line segment q is defined by pSecond1 and pSecond2.
        /// </summary>
        /// <param name="pFirst1">1st point of line segment p</param>
        /// <param name="pFirst2">2nd point of line segment p</param>
        /// <param name="pSecond1">1st point of line segment q</param>
        /// <param name="pSecond2">2nd point of line segment q</param>
        /// <param name="intersect">the intersection point</param>
        /// <returns>true : intersect, false : not intersect</returns>
        public static bool Intersect(
          SVec3d pFirst1,
          SVec3d pFirst2,
          SVec3d pSecond1,
          SVec3d pSecond2,
          ref SVec3d intersect)
        {
            bool result = false;
            SLineD line1 = new SLineD(pFirst1, pFirst2);
            SLineD line2 = new SLineD(pSecond1, pSecond2);

            SVec3d oCrossPtOnline1 = new SVec3d();
            SVec3d oCrossPtOnline2 = new SVec3d();
            if (line1.GetClosestPoints(line2, ref oCrossPtOnline1, ref oCrossPtOnline2))
            {
                // 交点が線分に含まれるかチェック
                SBox3d tempLineBoxFirst = SBox3d.Empty;
                tempLineBoxFirst.ExtendBy(pFirst1);
                tempLineBoxFirst.ExtendBy(pFirst2);
                if (tempLineBoxFirst.Intersect(oCrossPtOnline1))
                {
                    SBox3d tempLineBoxSecond = SBox3d.Empty;
                    tempLineBoxSecond.ExtendBy(pSecond1);
                    tempLineBoxSecond.ExtendBy(pSecond2);
                    if (tempLineBoxSecond.Intersect(oCrossPtOnline2))
                    {
                        intersect = oCrossPtOnline1;
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// calculate the nearest two points
        /// </summary>
        /// <param name="line2">the other line</param>
        /// <param name="ptOnThis">PtOnThis: the closest point on the local line from local line</param>
        /// <param name="ptOnLine2">PtOnThis: the closest point on the local line from line2</param>
        /// <returns>return the calculate result</returns>
        public bool GetClosestPoints(SLineD line2, ref SVec3d ptOnThis, ref SVec3d ptOnLine2)
        {
            if (line2.dir == this.dir)
            {
                return false;
            }
            else if (line2.dir == this.dir * -1)
            {
                return false;
            }

            SVec3d oLine1Pt1, oLine1Pt2, oLine2Pt1, oLine2Pt2;
            oLine1Pt1 = this.pos;
            oLine1Pt2 = this.dir + this.pos;
            oLine2Pt1 = line2.pos;
            oLine2Pt2 = line2.dir + line2.pos;

            // 平行状態チェック
            SVec3d vec1 = oLine1Pt2 - oLine1Pt1;
            SVec3d vec2 = oLine2Pt2 - oLine2Pt1;
            SVec3d vec1_2 = oLine2Pt1 - oLine1Pt1;
            SVec3d vec2_1 = oLine1Pt1 - oLine2Pt1;

            SVec3d vNorm1 = vec1.Cross(vec1_2);
            SVec3d vNorm2 = vec2.Cross(vec2_1);
            vNorm1.Normalize();
            vNorm2.Normalize();
            // When either normal is zero, for example because the origins coincide, the
            // coplanarity test is skipped.
            if ((vNorm1.Length * vNorm2.Length) > 0)
            {
                double tempCos = System.Math.Abs(vNorm1.Dot(vNorm2));
                if (System.Math.Abs(tempCos - 1) > 0.0001)
                {
                    // 2直線の方向ベクトルに直行した方向のベクトルの逆方向C同一方向
                    return false;
                }
            }

            SVec3d posL = this.pos;
            SVec3d posM = line2.pos;
            SVec3d dirL = this.dir;
            SVec3d dirM = line2.dir;

            SVec3d dirLMid = dirL; // 線Lの方向ベクトル（中間）
            dirLMid.Normalize();
            double[] vecA = new double[] { 0, 0, 0 };
            double[] vecB = new double[] { 0, 0, 0 };
            for (int i = 0; i < 3; ++i)
            {
                vecB[i] = dirM[i] - dirLMid[i] * (dirL[0] * dirM[0] + dirL[1] * dirM[1] + dirL[2] * dirM[2]);
                vecA[i] = posM[i] - posL[i] + dirLMid[i] * (dirL[0] * posL[0] + dirL[1] * posL[1] + dirL[2] * posL[2]);
            }

            // The denominator is |vecB|^2. It is only zero for parallel directions, which were
            // rejected above.
            double t1 = -(vecA[0] * vecB[0] + vecA[1] * vecB[1] + vecA[2] * vecB[2]) / (vecB[0] * vecB[0] + vecB[1] * vecB[1] + vecB[2] * vecB[2]);
            ptOnLine2 = line2.pos + (line2.dir * t1);
            ptOnThis = this.GetClosestPoint(ptOnLine2);

            return true;
        }
        /// <summary>
        /// Getting the closes point from the point
        /// </summary>
        /// <param name="point">the point</param>
        /// <returns>returns the nearest point on the line</returns>
        public SVec3d GetClosestPoint(SVec3d point)
        {
            double dot = (point - this.pos).Dot(this.dir);
            double length = this.dir.Length;
            return this.pos + (this.dir * (dot / length));
        }

        /// <summary>
        /// Getting the minimum distance from the point
        /// </summary>
        /// <param name="point">the point</param>
        /// <returns>distnace of the nearest point</returns>
        public double MinDistance(SVec3d point)
        {
            SVec3d closestPoint = this.GetClosestPoint(point);
            return (closestPoint - point).Length;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The starting position of the line
        /// </summary>
        public SVec3d Position
        {
            get { return this.pos; }
        }

        /// <summary>
        /// The vector direction of the line
        /// </summary>
        public SVec3d Direction
        {
            get { return this.dir; }
        }

        #endregion

        #region Override

        /// <summary>
        /// Whether or not the objects are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is SLineD)
            {
                SLineD line = (SLineD)obj;
                return this.Equals(line);
            }
            return false;
        }

        /// <summary>
        /// Gets the hash code for the object.
        /// </summary>
        public override int GetHashCode()
        {
            return (this.dir * this.pos.Length).GetHashCode();
        }

        /// <summary>
        /// Return character string for Strring expression of this object.
        /// </summary>
        public override string ToString()
        {
            return " [dir]" + this.dir.ToString() + " [pos]" + this.pos.ToString();
        }

        public int CompareTo(SLineD value)
        {
            if (this.Equals(value))
            {
                return 0;
            }

            return (this.dir * this.pos.Length).CompareTo(value.dir * value.pos.Length);
        }

        /// <summary>
        /// Uses the toleranced vector equality of SVec3d on both direction and position.
        /// </summary>
        public bool Equals(SLineD line)
        {
            return (this.dir == line.dir && this.pos == line.pos);
        }
        #endregion
    }
}
