using System;

namespace Valnelio.Vector
{
    /// <summary>
    /// A 3d image partitioning structure
    /// so that fast search conditioned by spacial information can be performed
    /// Each node in this tree is a 3D bounding box, and the union of all 3d bounding box of children nodes equals to 
    /// that of their parent node.
    /// </summary>
    public class OctreeNode
    {
        private OctreeNode _Parent;

        /// <summary>
        /// 封装了和当前八叉树有关的信息
        /// </summary>
        OctreeValue _OctreeValue = new OctreeValue();

        /// <summary>
        /// True, 说明当前没有子节点
        /// </summary>
        bool _IsBaseNode = true;

        /// <summary>
        ///     The tree node's children
        /// </summary>
        private OctreeNode[] _OctreeChildren = new OctreeNode[8];

        public OctreeNode()
        { }

        public OctreeNode(OctreeValue data)
        {
            _OctreeValue = data;
        }

        /// <summary>
        ///     (Default Properties) indexer to convert from 3 axis a,b,c into a single index
        ///     idx=[0..7]
        ///     a|b|c|idx
        ///     0 0 0 0
        ///     0 0 1 1
        ///     0 1 0 2
        ///     0 1 1 3
        ///     1 0 0 4
        ///     1 0 1 5
        ///     1 1 0 6
        ///     1 1 1 7
        /// </summary>
        public OctreeNode this[int idx]
        {
            get
            {
                if (idx < 0 || idx > 7)
                    throw new ArgumentOutOfRangeException();

                return _OctreeChildren[idx];

            }
            set
            {
                if (idx < 0 || idx > 7)
                    throw new ArgumentOutOfRangeException();
                else
                    _OctreeChildren[idx] = value;
            }
        }

        /// <summary>
        /// Builds the whole subtree below this node, stopping at level 0 or where a half would
        /// start past dim minus border. A node that gets a child is no longer a base node.
        /// </summary>
        internal void CreateChild(int tile, int border, SVec3i32 dim)
        {
            // Level 0 nodes are leaves and never split.
            if (_OctreeValue.OctreeCurrLevel == 0) return;

            int currentLevel = _OctreeValue.OctreeCurrLevel;
            int newLevel = currentLevel - 1;
            SVec3i32 min = _OctreeValue.TilePos.Min;

            SVec3i32 start = new SVec3i32();
            SVec3i32 end = new SVec3i32();
            for (int z = 0; z < 2; ++z)
            {
                start.Z = PeOctreeM.GetPosStart(tile, newLevel, border, z);
                // A z half that starts inside the trailing border strip is skipped, and because z
                // runs upward so is every later half; this returns before any y or x work.
                if (start.Z + min.Z >= dim.Z - border)
                    return;

                end.Z = PeOctreeM.GetPosEnd(tile, newLevel, border, z);
                for (int y = 0; y < 2; ++y)
                {
                    start.Y = PeOctreeM.GetPosStart(tile, newLevel, border, y);
                    // Skipping on y and x leaves those child slots null, so readers of the
                    // children array must expect null entries.
                    if (start.Y + min.Y >= dim.Y - border) break;
                    end.Y = PeOctreeM.GetPosEnd(tile, newLevel, border, y);
                    for (int x = 0; x < 2; ++x)
                    {
                        start.X = PeOctreeM.GetPosStart(tile, newLevel, border, x);
                        if (start.X + min.X >= dim.X - border) break;
                        end.X = PeOctreeM.GetPosEnd(tile, newLevel, border, x);
                        // Child bounds from PeOctreeM are relative to this tile and are shifted by
                        // this node's minimum corner to become absolute.
                        OctreeNode oNode = new OctreeNode(new OctreeValue(new SBox3i32(start + min, end + min), newLevel, 0));
                        oNode.Parent = this;
                        // The slot index follows the z,y,x bit table on the indexer: z*4 + y*2 +
                        // x.
                        this[z * 4 + y * 2 + x] = oNode;
                        _IsBaseNode = false;
                        
                        //recursive create
                        oNode.CreateChild(tile, border, dim);
                    }
                }
            }
        }

        #region attribute
        public OctreeValue OctreeValue
        {
            get
            { return _OctreeValue; }

            set
            { _OctreeValue = value; }
        }

        /// <summary>
        /// True, if this node is a base node, no children under it 
        /// </summary>
        public bool IsBaseNode
        {
            get
            { return _IsBaseNode; }

            set
            { _IsBaseNode = value; }
        }

        /// <summary>
        /// A array to records all children node of current node
        /// </summary>
        public OctreeNode[] OctreeChildren
        {
            get
            { return _OctreeChildren; }

            set
            { _OctreeChildren = value; }
        }

        public OctreeNode Parent
        {
            get
            {
                return _Parent;
            }

            set
            {
                _Parent = value;
            }
        }
        #endregion
    }
}
