using System;
using System.ComponentModel;

namespace Valnelio.Vector
{
	/// <summary>
	/// float Box
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(SBox2fConverter))]
	public struct SBox2f : IComparable<SBox2f>, IEquatable<SBox2f>
	{
		/// <summary>
		/// An empty box has min greater than max. It is made by MakeEmpty, not by the default
		/// value, whose corners are both zero and count as a box at the origin.
		/// </summary>
		private SVec2f m_min;
		private SVec2f m_max;

		/// <summary>
		/// 空のインスタンス
		/// </summary>
		public static SBox2f Empty
		{
			get
			{
				// A default box is a non-empty point at (0,0), so MakeEmpty is needed here.
				SBox2f box = new SBox2f();
				box.MakeEmpty();
				return box;
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="minX">矩形の左端</param>
		/// <param name="minY">矩形の上端</param>
		/// <param name="maxX">矩形の右端</param>
		/// <param name="maxY">矩形の下端</param>
		public SBox2f(float minX, float minY, float maxX, float maxY)
		{
			this.m_min = new SVec2f(minX, minY);
			this.m_max = new SVec2f(maxX, maxY);
		}

		/// <summary>
		/// コピーコンストラクタ
		/// </summary>
		/// <param name="box">コピー元</param>
		public SBox2f(SBox2f box)
		{
			this.m_min = box.Min;
			this.m_max = box.Max;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="min">左上</param>
		/// <param name="max">右下</param>
		public SBox2f(SVec2f min, SVec2f max)
		{
			this.m_min = min;
			this.m_max = max;
		}

		/// <summary>
		/// 左上の頂点
		/// </summary>
		[Browsable(false)]
		public SVec2f Min
		{
			set
			{
				m_min = value;
			}
			get
			{
				return m_min;
			}
		}

		/// <summary>
		/// 右下の頂点
		/// </summary>
		[Browsable(false)]
		public SVec2f Max
		{
			set
			{
				m_max = value;
			}
			get
			{
				return m_max;
			}
		}

		/// <summary>
		/// 左端にあるX座標
		/// </summary>
		public float MinX
		{
			set
			{
				m_min.X = value;
			}
			get
			{
				return m_min.X;
			}
		}

		/// <summary>
		/// 上端にあるY座標
		/// </summary>
		public float MinY
		{
			set
			{
				m_min.Y = value;
			}
			get
			{
				return m_min.Y;
			}
		}

		/// <summary>
		/// 右端にあるX座標
		/// </summary>
		public float MaxX
		{
			set
			{
				m_max.X = value;
			}
			get
			{
				return m_max.X;
			}
		}

		/// <summary>
		/// 下端にあるY座標
		/// </summary>
		public float MaxY
		{
			set
			{
				m_max.Y = value;
			}
			get
			{
				return m_max.Y;
			}
		}

		/// <summary>
		/// 中心位置
		/// </summary>
		[Browsable(false)]
		public SVec2f Center
		{
			get
			{
				// Example: min (0,0) and max (4,2) give a centre of (2,1).
				return (m_max + m_min) * 0.5;
			}
		}

		/// <summary>
		/// サイズ
		/// </summary>
		[Browsable(false)]
		public SVec2f Size
		{
			get
			{
				// Size is negative on an empty box.
				return m_max - m_min;
			}
		}

		/// <summary>
		/// 位置を含む最小の矩形を生成
		/// </summary>
		/// <param name="point">位置</param>
		public void ExtendBy(SVec2f point)
		{
			// An empty box takes the point as both corners, so the first point gives a zero-size
			// box instead of merging with the sentinel values.
			if (IsEmpty())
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
		/// この矩形と矩形を含む最小の矩形を生成
		/// </summary>
		/// <param name="box">矩形</param>
		public void ExtendBy(SBox2f box)
		{
			// Merging an empty box changes nothing.
			if (box.IsEmpty())
			{
				return;
			}

			if (IsEmpty())
			{
				this.m_min = box.m_min;
				this.m_max = box.m_max;
			}
			else
			{
				// Merging the two corners is enough, because together they hold the other box's
				// extremes on each axis.
				this.ExtendBy(box.m_min);
				this.ExtendBy(box.m_max);
			}
		}

		/// <summary>
		/// 位置の判定
		/// </summary>
		/// <param name="point">位置</param>
		/// <returns>true: 矩形の中にある、false: 矩形の外</returns>
		public bool Intersect(SVec2f point)
		{
			// The edges count as inside. On an empty box every point fails one of these tests.
			if (point[0] > m_max[0]) return false;
			if (point[1] > m_max[1]) return false;
			if (point[0] < m_min[0]) return false;
			if (point[1] < m_min[1]) return false;

			return true;
		}

		/// <summary>
		/// 矩形の交差判定
		/// </summary>
		/// <param name="box">矩形</param>
		/// <returns>true: 接触している、false: 接触していない</returns>
		public bool Intersect(SBox2f box)
		{
			// Touching edges count as an intersection. The boxes are disjoint only when one lies
			// wholly beyond the other on some axis.
			if (box.m_max[0] < this.m_min[0] ||
				box.m_max[1] < this.m_min[1] ||
				box.m_min[0] > this.m_max[0] ||
				box.m_min[1] > this.m_max[1])
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 矩形がこの矩形に含まれるかどうか
		/// </summary>
		/// <param name="box">矩形</param>
		/// <returns>true: 含まれている、false: 含まれていない</returns>
		public bool IsInside(SBox2f box)
		{
			// This tests whether this box lies inside the argument, by checking that both of its
			// corners are within the argument.
			if (box.Intersect(this.m_min) && box.Intersect(this.m_max))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 左上と右下の位置を指定
		/// </summary>
		/// <param name="minX">左上のX座標</param>
		/// <param name="minY">左上のY座標</param>
		/// <param name="maxX">右下のX座標</param>
		/// <param name="maxY">右下のY座標</param>
		public void SetBounds(float minX, float minY, float maxX, float maxY)
		{
			this.m_min.SetValue(minX, minY);
			this.m_max.SetValue(maxX, maxY);
		}

		/// <summary>
		/// 左上と右下の位置を指定
		/// </summary>
		/// <param name="minX">左上のX座標</param>
		/// <param name="minY">左上のY座標</param>
		/// <param name="maxX">右下のX座標</param>
		/// <param name="maxY">右下のY座標</param>
		public void SetBounds(double minX, double minY, double maxX, double maxY)
		{
			this.m_min.SetValue((float)minX, (float)minY);
			this.m_max.SetValue((float)maxX, (float)maxY);
		}

		/// <summary>
		/// 左上と右下の位置を指定
		/// </summary>
		/// <param name="min">左上のSVec2f</param>
		/// <param name="max">右下のSVec2f</param>
		public void SetBounds(SVec2f min, SVec2f max)
		{
			this.m_min.SetValue(min);
			this.m_max.SetValue(max);
		}

		/// <summary>
		/// 空に設定
		/// </summary>
		public void MakeEmpty()
		{
			// Int32 limits serve as sentinels: any real point replaces them in ExtendBy through
			// Math.Min and Math.Max.
			m_min.SetValue(Int32.MaxValue, Int32.MaxValue);
			m_max.SetValue(Int32.MinValue, Int32.MinValue);
		}

		/// <summary>
		/// 空かどうか
		/// </summary>
		/// <returns>true: 空の矩形、false: 空でない矩形</returns>
		public bool IsEmpty()
		{
			// Only X is checked. A box inverted in Y alone is not reported as empty.
			return m_max[0] < m_min[0];
		}

		/// <summary>
		/// Hash値の取得
		/// </summary>
		/// <returns>Hash値</returns>
		public override int GetHashCode()
		{
			// The hash uses only the corner lengths, so boxes equal within the vector tolerance
			// hash alike, as do many unequal boxes.
			return (m_min.Length + m_max.Length).GetHashCode();
		}

		/// <summary>
		/// 文字列に変換
		/// </summary>
		/// <returns>文字列</returns>
		public override string ToString()
		{
			return "Min:" + m_min.ToString() + " Max:" + m_max.ToString();
		}

		/// <summary>
		/// 比較
		/// </summary>
		/// <param name="other"></param>
		/// <returns>大きい場合は1、小さい場合は-1、同じなら0</returns>
		public int CompareTo(SBox2f other)
		{
			// The order is by the sum of the corner distances from the origin. Different boxes can
			// compare as 0.
			double v1 = this.Min.Length + this.Max.Length;
			double v2 = other.Min.Length + other.Max.Length;
			return v1.CompareTo(v2);
		}

		/// <summary>
		/// 等しいかどうか
		/// </summary>
		/// <param name="other">矩形</param>
		/// <returns>true: 等しい、false: 等しくない</returns>
		public bool Equals(SBox2f other)
		{
			// Corners are compared with the vector's tolerant equality, not exactly.
			return ((this.m_min == other.m_min) && (this.m_max == other.m_max));
		}

		/// <summary>
		/// 等しいかどうか
		/// </summary>
		/// <param name="obj">比較対象</param>
		/// <returns>true: 等しい、false: 等しくない</returns>
		public override bool Equals(object obj)
		{
			if (obj is SBox2f)
			{
				SBox2f box = (SBox2f)obj;
				return this.Equals(box);
			}

			return false;
		}

		/// <summary>
		/// 等しいかどうかのオペレータ
		/// </summary>
		/// <param name="box1">比較対象の矩形</param>
		/// <param name="box2">比較対象の矩形</param>
		/// <returns>true: 等しい、false: 等しくない</returns>
		public static bool operator ==(SBox2f box1, SBox2f box2)
		{
            return box1.Equals(box2);
		}

		/// <summary>
		/// 等しくないかどうかのオペレータ
		/// </summary>
		/// <param name="box1">比較対象の矩形</param>
		/// <param name="box2">比較対象の矩形</param>
		/// <returns>true: 等しくない、false: 等しい</returns>
		public static bool operator !=(SBox2f box1, SBox2f box2)
		{
			return !box1.Equals(box2);
		}

	}
}
