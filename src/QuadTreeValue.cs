/*
 * Holds the data of one tile: an integer box, a level and a file id. The level is -1, the file id
 * is -1 and the box is all zeros until they are set. Equality compares file id, then level, then
 * box, and stops at the first difference.
 */
namespace Valnelio.Vector
{
    public class QuadTreeValue :System.IEquatable<QuadTreeValue> 
    {
        private SBox2i32 m_tilePos =  new SBox2i32(0,0,0,0);
        /// <summary>
        /// QuadTreeNode.CreateChild stops splitting only when this reaches 0, and it gives each
        /// child this value minus one.
        /// </summary>
        private int m_quadCurrLevel = -1;
        private int m_fileID = -1;

        public QuadTreeValue()
        {
        }

        public QuadTreeValue(SBox2i32 box, int level, int fileID)
        {
            this.m_tilePos = box;
            this.m_quadCurrLevel = level;
            this.m_fileID = fileID;
        }

        /// <summary>
        /// Unlike the box overload, this changes the existing box in place, passing s's two
        /// components and then e's to SetBounds.
        /// </summary>
        public void SetValue(SVec2i32 s, SVec2i32 e, int level, int fileID)
        {
            m_tilePos.SetBounds(s[0], s[1], e[0], e[1]);
            m_quadCurrLevel = level;
            m_fileID = fileID;
        }
        public void SetValue(SBox2i32 box, int level, int fileID)
        {
            m_tilePos = box;
            m_quadCurrLevel = level;
            m_fileID = fileID;
        }

        public SBox2i32 TilePos
        {
            set { m_tilePos = value; }
            get { return m_tilePos; }
        }

        public int QuadTreeCurrLevel
        {
            set { m_quadCurrLevel = value; }
            get { return m_quadCurrLevel; }
        }
        public int FileId
        {
            set { m_fileID = value; }
            get { return m_fileID; }
        }

        /// <summary>
        /// The box comparison relies on SBox2i32's != operator. Two values built with the same box,
        /// level and file id compare equal, even when they are different objects.
        /// </summary>
        public bool Equals(QuadTreeValue other)
        {
            if (this.m_fileID != other.m_fileID)
            {
                return false;
            }
            else if (this.m_quadCurrLevel != other.m_quadCurrLevel)
            {
                return false;
            }
            else if (this.m_tilePos != other.m_tilePos)
            {
                return false;
            }
            return true;

        }
    }
}
