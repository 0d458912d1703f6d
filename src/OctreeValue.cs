/*
 * Holds the data of one octree node: an integer box, a level and a file id, which the
 * three-argument constructor and both SetValue overloads always set together.
 * OctreeNode.CreateChild reads OctreeCurrLevel to stop at level 0 and TilePos.Min to offset each
 * child box.
 */
using System;

namespace Valnelio.Vector
{
    /// <summary>
    /// 八叉树，数据
    /// </summary>
    public class OctreeValue : IEquatable<OctreeValue>
    {
        /// <summary>
        /// 块三维范围（在八叉数的当前层而言）
        /// </summary>
        SBox3i32 m_tilePos = new SBox3i32(0, 0, 0, 0, 0, 0);

        /// <summary>
        /// 八叉树当前的层,-1表示未初始化
        /// </summary>
        int m_octCurrLevel = -1;

        /// <summary>
        /// Stays -1 until set; CreateChild gives every child it builds a 0 here.
        /// </summary>
        int m_fileID = -1;


        public OctreeValue() { }
        public OctreeValue(SBox3i32 box, int level, int fileID)
        {
            m_tilePos = box;
            m_octCurrLevel = level;
            m_fileID = fileID;
        }

        /// <summary>
        /// s and e are indexed 0..2 as x, y, z, and the existing box is updated in place through
        /// SetBounds rather than replaced.
        /// </summary>
        public void SetValue(SVec3i32 s, SVec3i32 e, int level, int fileID)
        {
            m_tilePos.SetBounds(s[0], s[1], s[2], e[0], e[1], e[2]);
            m_octCurrLevel = level;
            m_fileID = fileID;
        }
        public void SetValue(SBox3i32 box, int level, int fileID)
        {
            m_tilePos = box;
            m_octCurrLevel = level;
            m_fileID = fileID;
        }

        public SBox3i32 TilePos
        {
            get { return m_tilePos; }
            set { m_tilePos = value; }
        }

        public int OctreeCurrLevel
        {
            get { return m_octCurrLevel; }
            set { m_octCurrLevel = value; }
        }

        public int FileId
        {
            get { return m_fileID; }
            set { m_fileID = value; }
        }

        /// <summary>
        /// Compares the id and level first and reaches the box comparison only when both match.
        /// </summary>
        public bool Equals(OctreeValue other)
        {
            if (m_fileID != other.m_fileID)
                return false;

            if (m_octCurrLevel != other.m_octCurrLevel)
                return false;

            if (m_tilePos != other.m_tilePos)
                return false;
            return true;
        }
    }
}
