namespace Valnelio.Vector
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// 定义了一个一维数轴。
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(SBox1dConverter))]
    public struct SBox1d : IComparable<SBox1d>, IEquatable<SBox1d>
    {
        /// <summary>
        /// A closed interval [min, max] on one axis. It is empty when max &lt; min.
        /// </summary>
        private double m_min;
        private double m_max;
        /// <summary>
        /// 创建一个空数轴。
        /// </summary>
        public static SBox1d Empty
        {
            get
            {
                SBox1d box = new SBox1d();
                box.MakeEmpty();
                return box;
            }
        }
        /// <summary>
        /// 数轴平移。
        /// </summary>
        /// <param name="translate"></param>
        public void Translate(double translate)
        {
            // Shifting an empty interval moves its sentinels too. Adding a finite value to
            // double.MaxValue leaves it unchanged, so such an interval stays empty.
            Min += translate;
            Max += translate;
        }
        /// <summary>
        /// Instantiates a new instance of the SBox1d struct using the given min and max values.
        /// </summary>
        /// <param name="min">New value of the Min property.</param>
        /// <param name="max">New value of the Max property.</param>
        public SBox1d(double min, double max)
        {
            this.m_min = min;
            this.m_max = max;
        }
        /// <summary>
        /// Instantiates a new instance of the SBox1d struct using the given box.
        /// </summary>
        /// <param name="box">New value of the values.</param>
        public SBox1d(SBox1d box)
        {
            this.m_min = box.Min;
            this.m_max = box.Max;
        }

        /// <summary>
        /// 表示数轴的最小值。
        /// </summary>
        [Browsable(false)]
        public double Min
        {
            get { return this.m_min; }
            set { this.m_min = value; }
        }
        /// <summary>
        /// 表示数轴的最大值。
        /// </summary>
        [Browsable(false)]
        public double Max
        {
            get { return this.m_max; }
            set { this.m_max = value; }
        }
        /// <summary>
        /// 表示数轴的中心。
        /// </summary>
        [Browsable(false)]
        public double Center
        {
            // For an interval of [2, 6] this returns 4. For an empty interval the value has no
            // meaning.
            get { return (this.m_max + this.m_min) * 0.5; }
        }
        /// <summary>
        /// 表示数轴尺寸。
        /// </summary>
        [Browsable(false)]
        public double Size
        {
            // For an empty interval this returns a negative number.
            get { return this.m_max - this.m_min; }
        }

        /// <summary>
        /// 扩展数轴，使之包含指定点。
        /// </summary>
        /// <param name="point"></param>
        public void ExtendBy(double point)
        {
            // NaN and infinite points are skipped. Either one would leave a bound that no later
            // point could correct.
            if (double.IsNaN(point) || double.IsInfinity(point))
            {
                return;
            }
            if (this.IsEmpty())
            {
                // Replaces the sentinels, so a single point makes an interval of zero size.
                this.SetBounds(point, point);
            }
            else
            {
                this.m_min = Math.Min(point, this.m_min);
                this.m_max = Math.Max(point, this.m_max);
            }
        }
        /// <summary>
        /// 扩展本数轴 使本数轴包含参数box
        /// </summary>
        /// <param name="box"></param>
        public void ExtendBy(SBox1d box)
        {
            // Merging an empty interval is a no-op. Without this, MinValue and MaxValue would be
            // folded in as real bounds.
            if (box.IsEmpty())
            {
                return;
            }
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
        /// <summary>
        /// 是否包含某点
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public bool Intersect(double point)
        {
            // The test is inclusive at both ends. On an empty interval it is always false.
            return (!(point > this.m_max) && !(point < this.m_min));
        }
        /// <summary>
        /// 判断两条数轴是否相交。
        /// </summary>
        /// <param name="box"></param>
        /// <returns></returns>
        public bool Intersect(SBox1d box)
        {
            // Intervals that touch count as intersecting. [0,1] and [1,2] give true.
            return !(box.m_max < this.m_min || box.m_min > this.m_max);
        }
        /// <summary>
        /// 判断是否相交，并计算相交数轴
        /// </summary>
        /// <param name="box"></param>
        /// <param name="intersectBox"></param>
        /// <returns></returns>
        public bool Intersect(SBox1d box, ref SBox1d intersectBox)
        {
            if (Intersect(box))
            {
                // The overlap runs from the larger min to the smaller max. [0,5] and [3,8] give
                // [3,5]. When the intervals only touch, the result has zero size.
                double min = Math.Max(this.m_min, box.m_min);
                double max = Math.Min(this.m_max, box.m_max);
                // intersectBox is written only when the intervals intersect. Otherwise it keeps
                // its previous value.
                intersectBox.Min = min;
                intersectBox.Max = max;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置数轴边界
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public void SetBounds(double min, double max)
        {
            this.m_min = min;
            this.m_max = max;
        }
        /// <summary>
        /// 清空此数轴。
        /// </summary>
        public void MakeEmpty()
        {
            // Uses the extreme doubles so that the first ExtendBy replaces both ends.
            this.m_min = double.MaxValue;
            this.m_max = double.MinValue;
        }

        /// <summary>
        /// 判断数轴是否为空。
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            return (this.m_max < this.m_min);
        }
        public override int GetHashCode()
        {
            // Hashes the sum of the bounds, which is consistent with the exact Equals. [0,2] and
            // [1,1] collide.
            return (this.m_min + this.m_max).GetHashCode();
        }
        public override string ToString()
        {
            return ("Min:" + this.m_min.ToString() + " Max:" + this.m_max.ToString());
        }

        #region IComparable<SBox1d> 成员

        public int CompareTo(SBox1d other)
        {
            // Orders intervals by min + max, which is twice the center. Intervals with the same
            // center compare as 0 even when their sizes differ.
            return (this.Min + this.Max).CompareTo((other.Min + other.Max));
        }

        #endregion

        #region IEquatable<SBox1d> 成员

        public bool Equals(SBox1d other)
        {
            // Equality is exact, with no tolerance, unlike SVec3d.
            return (this.m_min == other.m_min && this.m_max == other.m_max);
        }

        #endregion

        public override bool Equals(object obj)
        {
            if (obj is SBox1d)
            {
                SBox1d box = (SBox1d)obj;
                return this.Equals(box);
            }
            return false;
        }

        public static bool operator ==(SBox1d box1, SBox1d box2)
        {
            return box1.Equals(box2);
        }

        public static bool operator !=(SBox1d box1, SBox1d box2)
        {
            return !box1.Equals(box2);
        }
    }
}
