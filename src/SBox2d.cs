/*
 * Holds an axis-aligned 2D bounding box as a lower and an upper corner. It grows the box to take
 * in points or other boxes, tests points, boxes and segments against it, and crops a segment to
 * the box. The empty state is min above max on X, set by MakeEmpty and checked by IsEmpty, and
 * ExtendBy uses it to know when to take its first input whole. Nothing checks corner order on
 * construction or assignment.
 */
namespace Valnelio.Vector
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// 包围盒2d
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(SBox2dConverter))]
    public struct SBox2d : IComparable<SBox2d>, IEquatable<SBox2d>
    {
        /// <summary>
        /// Lower and upper corners. Constructors and setters store them as given, so min can end up
        /// above max.
        /// </summary>
        private SVec2d m_min;
        private SVec2d m_max;
        /// <summary>
        /// 创建一个空包围盒。
        /// </summary>
        public static SBox2d Empty
        {
            // A default SBox2d has both corners at the origin, and IsEmpty reads that as a box of
            // one point. MakeEmpty is needed to get the empty state.
            get
            {
                SBox2d box = new SBox2d();
                box.MakeEmpty();
                return box;
            }
        }

        /// <summary>
        /// 包围盒平移。
        /// </summary>
        /// <param name="translate"></param>
        public void Translate(SVec2d translate)
        {
            // Both corners move by the same amount, so on an empty box min stays above max and the
            // box stays empty, barring rounding at large values.
            Min += translate;
            Max += translate;
        }
        /// <summary>
        /// 构造一个二维包围盒
        /// </summary>
        /// <param name="minX"></param>
        /// <param name="minY"></param>
        /// <param name="maxX"></param>
        /// <param name="maxY"></param>
        public SBox2d(double minX, double minY, double maxX, double maxY)
        {
            // Values are stored as given and never swapped, so passing maxX below minX gives a box
            // that IsEmpty reports as empty.
            this.m_min = new SVec2d(minX, minY);
            this.m_max = new SVec2d(maxX, maxY);
        }
        /// <summary>
        /// 复制构造函数。
        /// </summary>
        /// <param name="box"></param>
        public SBox2d(SBox2d box)
        {
            this.m_min = box.Min;
            this.m_max = box.Max;
        }
        /// <summary>
        /// 构建一个包围盒
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public SBox2d(SVec2d min, SVec2d max)
        {
            this.m_min = min;
            this.m_max = max;
        }

        /// <summary>
        /// 获取包围盒最小点
        /// </summary>
        [Browsable(false)]
        public SVec2d Min
        {
            get { return this.m_min; }
            set { this.m_min = value; }
        }
        /// <summary>
        /// 获取包围盒最大点。
        /// </summary>
        [Browsable(false)]
        public SVec2d Max
        {
            get { return this.m_max; }
            set { this.m_max = value; }
        }
        /// <summary>
        /// 包围盒最小X坐标
        /// </summary>
        public double MinX
        {
            // This writes into the field's X in place; going through the Min property would change
            // only a copy of the struct.
            get { return this.m_min.X; }
            set { this.m_min.X = value; }
        }
        /// <summary>
        /// 包围盒最小Y坐标。
        /// </summary>
        public double MinY
        {
            get { return this.m_min.Y; }
            set { this.m_min.Y = value; }
        }
        /// <summary>
        /// 包围盒最大X坐标。
        /// </summary>
        public double MaxX
        {
            get { return this.m_max.X; }
            set { this.m_max.X = value; }
        }
        /// <summary>
        /// 包围盒最大Y坐标。
        /// </summary>
        public double MaxY
        {
            get { return this.m_max.Y; }
            set { this.m_max.Y = value; }
        }
        /// <summary>
        /// 包围盒中心。
        /// </summary>
        [Browsable(false)]
        public SVec2d Center
        {
            // This is the midpoint of the corners: (0,0)-(4,2) gives (2,1).
            get { return (this.m_max + this.m_min) * 0.5; }
        }
        /// <summary>
        /// 包围盒尺寸
        /// </summary>
        [Browsable(false)]
        public SVec2d Size
        {
            // This is the extent on each axis, which is negative on both axes for a box from
            // Empty.
            get { return this.m_max - this.m_min; }
        }
        /// <summary>
        /// 扩展包围盒，使之包含点point
        /// </summary>
        /// <param name="point"></param>
        public void ExtendBy(SVec2d point)
        {
            // On an empty box the first point becomes both corners. Extending (0,0)-(2,2) by
            // (3,-1) then gives (0,-1)-(3,2).
            if (this.IsEmpty())
            {
                this.SetBounds(point, point);
            }
            else
            {
                this.m_min.SetValue(Math.Min(point[0], this.m_min[0]), Math.Min(point[1], this.m_min[1]));
                this.m_max.SetValue(Math.Max(point[0], this.m_max[0]), Math.Max(point[1], this.m_max[1]));
            }
        }
        /// <summary>
        /// 扩展包围盒使之包含参数包围盒box
        /// </summary>
        /// <param name="box"></param>
        public void ExtendBy(SBox2d box)
        {
            // An empty argument adds nothing, and it must not be taken apart as corners, because
            // its min lies above its max.
            if (box.IsEmpty())
            {
                return;
            }
            if (this.IsEmpty())
            {
                // Copying both corners makes the empty box equal to the argument exactly.
                this.m_min = box.m_min;
                this.m_max = box.m_max;
            }
            else
            {
                // Because both boxes are axis-aligned, taking in the two opposite corners also
                // takes in the whole argument box.
                this.ExtendBy(box.m_min);
                this.ExtendBy(box.m_max);
            }
        }
        /// <summary>
        /// 判断点point是否在包围盒中
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public bool Intersect(SVec2d point)
        {
            // Boundaries are inclusive: for (0,0)-(2,2), the points (2,2) and (0,1) are both
            // inside.
            return (!(point[0] > this.m_max[0]) && !(point[1] > this.m_max[1]) && !(point[0] < this.m_min[0]) && !(point[1] < this.m_min[1]));
        }
        /// <summary>
        /// 判断包围盒中是否包含某点。
        /// </summary>
        /// <param name="point"></param>
        /// <param name="precision"></param>
        /// <returns></returns>
        public bool Intersect(SVec2d point, double precision)
        {
            // precision widens each side before the test: for (0,0)-(1,1) with precision 0.1, the
            // point (1.05,0.5) is inside. A negative precision shrinks the box instead.
            if (point.X > m_max.X + precision)
            {
                return false;
            }
            if (point.X < m_min.X - precision)
            {
                return false;
            }
            if (point.Y > m_max.Y + precision)
            {
                return false;
            }
            if (point.Y < m_min.Y - precision)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// 判断两个包围盒相交
        /// </summary>
        /// <param name="box"></param>
        /// <returns></returns>
        public bool Intersect(SBox2d box)
        {
            // Two boxes are apart only if one lies wholly beyond the other on some axis. Edges
            // that just touch still count, so (0,0)-(1,1) and (1,0)-(2,1) intersect.
            return !((box.m_max[0] < this.m_min[0]) || (box.m_max[1] < this.m_min[1]) || (box.m_min[0] > this.m_max[0]) || (box.m_min[1] > this.m_max[1]));
        }
        /// <summary>
        /// 是否相交，并带相交的包围盒输出。
        /// </summary>
        /// <param name="box"></param>
        /// <param name="intersectBox"></param>
        /// <returns></returns>
        public bool Intersect(SBox2d box, ref SBox2d intersectBox)
        {
            if (Intersect(box))
            {
                // The overlap takes the larger min and the smaller max on each axis: (0,0)-(2,2)
                // with (1,1)-(3,3) gives (1,1)-(2,2). Boxes that only touch give a box of zero
                // width. When the result is false, intersectBox is left as it was.
                double minX = Math.Max(MinX, box.MinX);
                double minY = Math.Max(MinY, box.MinY);
                double maxX = Math.Min(MaxX, box.MaxX);
                double maxY = Math.Min(MaxY, box.MaxY);
                intersectBox.Min = new SVec2d(minX, minY);
                intersectBox.Max = new SVec2d(maxX, maxY);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 计算线段和包围盒相交
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="intersectP1"></param>
        /// <param name="intersectP2"></param>
        /// <returns></returns>
        public bool Intersect(SVec2d p1, SVec2d p2, ref SVec2d intersectP1, ref SVec2d intersectP2)
        {
            // A segment of zero length returns false before any edge test and leaves both outputs
            // as they were.
            if (p1 == p2)
            {
                return false;
            }

            // When both ends are inside, the segment is already within the box and is returned
            // whole.
            if (Intersect(p1) && Intersect(p2))
            {
                intersectP1 = p1;
                intersectP2 = p2;
                return true;
            }
            // iNum counts the distinct edge hits, and interPnt has room for two.
            int iNum = 0;
            SVec3d ptTemp = new SVec3d();
            SVec3d[] interPnt = new SVec3d[2];
            // The edges are walked in this order: x = minX, y = maxY, x = maxX, then y = minY.
            SVec3d p00 = new SVec3d(m_min.X, m_min.Y, 0);// 4顶点
            SVec3d p01 = new SVec3d(m_min.X, m_max.Y, 0);
            SVec3d p11 = new SVec3d(m_max.X, m_min.Y, 0);
            SVec3d p10 = new SVec3d(m_max.X, m_max.Y, 0);

            SVec3d lp0 = new SVec3d(p1.X, p1.Y, 0); // 线段
            SVec3d lp1 = new SVec3d(p2.X, p2.Y, 0);
            // Each edge is tested as a segment against the segment in the plane z = 0. ptTemp is
            // reused, so each hit is copied into interPnt. A corner is reported by both of its
            // edges and is kept once.
            if (SLineD.Intersect(p00, p01, lp0, lp1, ref ptTemp))
            {
                interPnt[iNum++] = ptTemp;
            }
            // Array.IndexOf compares with SVec3d equality, which counts points within 1e-9 of each
            // other as the same, so a corner hit by two edges is stored once.
            if (SLineD.Intersect(p01, p10, lp0, lp1, ref ptTemp) && Array.IndexOf(interPnt, ptTemp, 0, iNum) < 0)
            {
                interPnt[iNum++] = ptTemp;
            }
            if (SLineD.Intersect(p10, p11, lp0, lp1, ref ptTemp) && Array.IndexOf(interPnt, ptTemp, 0, iNum) < 0)
            {
                interPnt[iNum++] = ptTemp;
            }
            if (SLineD.Intersect(p11, p00, lp0, lp1, ref ptTemp) && Array.IndexOf(interPnt, ptTemp, 0, iNum) < 0)
            {
                interPnt[iNum++] = ptTemp;
            }

            // One hit means one end is inside. For box (0,0)-(2,2) and segment (-1,1)-(1,1), the
            // hit (0,1) and the inside end (1,1) are returned.
            if (iNum == 1)
            {
                if (Intersect(p1))
                {
                    intersectP1 = p1;
                    intersectP2 = new SVec2d(interPnt[0].X, interPnt[0].Y);
                    return true;
                }
                if (Intersect(p2))
                {
                    intersectP1 = new SVec2d(interPnt[0].X, interPnt[0].Y);
                    intersectP2 = p2;
                    return true;
                }
                // One hit with neither end inside, such as a segment meeting only a corner from
                // outside, returns false.
                return false;
            }
            else if (iNum == 2)
            {
                // The two points come out in edge-walk order, not in order from p1 to p2. For
                // (3,1)-(-1,1), intersectP1 is (0,1), which is the end nearer p2.
                intersectP1 = new SVec2d(interPnt[0].X, interPnt[0].Y);
                intersectP2 = new SVec2d(interPnt[1].X, interPnt[1].Y);
                return true;
            }
            // No hits means the segment misses the box, and the outputs are left as they were.
            return false;
        }
        /// <summary>
        /// 设置包围盒。
        /// </summary>
        /// <param name="minX"></param>
        /// <param name="minY"></param>
        /// <param name="maxX"></param>
        /// <param name="maxY"></param>
        public void SetBounds(double minX, double minY, double maxX, double maxY)
        {
            // The corners are written in place, and min and max are not reordered.
            this.m_min.SetValue(minX, minY);
            this.m_max.SetValue(maxX, maxY);
        }
        /// <summary>
        /// 设置包围盒。
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public void SetBounds(SVec2d min, SVec2d max)
        {
            this.m_min.SetValue(min);
            this.m_max.SetValue(max);
        }
        /// <summary>
        /// 清空包围盒。
        /// </summary>
        public void MakeEmpty()
        {
            // Min is set far above max, so IsEmpty is true and the next ExtendBy replaces both
            // corners with its input.
            this.m_min.SetValue(2.147483647E+09, 2.147483647E+09);
            this.m_max.SetValue(-2.147483647E+09, -2.147483647E+09);
        }

        /// <summary>
        /// 判断包围盒是否为空。
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            // Only X is checked, so a box with MinY above MaxY but MinX no greater than MaxX
            // reports as not empty.
            return (this.m_max[0] < this.m_min[0]);
        }
        public override int GetHashCode()
        {
            // The hash comes from the corners' distances from the origin, so different boxes can
            // share one.
            return (this.m_min.Length + this.m_max.Length).GetHashCode();
        }
        public override string ToString()
        {
            return ("Min:" + this.m_min.ToString() + " Max:" + this.m_max.ToString());
        }

        #region IComparable<Box2d> 成员

        public int CompareTo(SBox2d other)
        {
            // Boxes are ordered by the sum of their corner distances from the origin: (0,0)-(3,4)
            // scores 0+5=5. A result of 0 does not mean Equals is true.
            return (this.Min.Length + this.Max.Length).CompareTo(other.Min.Length + other.Max.Length);
        }

        #endregion

        #region IEquatable<Box2d> 成员

        public bool Equals(SBox2d other)
        {
            // Box equality depends on the == of SVec2d on each corner.
            return ((this.m_min == other.m_min) && (this.m_max == other.m_max));
        }

        #endregion

        public override bool Equals(object obj)
        {
            if (obj is SBox2d)
            {
                SBox2d box = (SBox2d)obj;
                return this.Equals(box);
            }
            return false;
        }

        public static bool operator ==(SBox2d box1, SBox2d box2)
        {
            return box1.Equals(box2);
        }

        public static bool operator !=(SBox2d box1, SBox2d box2)
        {
            return !box1.Equals(box2);
        }
    }
}
