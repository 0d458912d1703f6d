/*
 * Builds a four-way tree of tile boxes. Each node holds a QuadTreeValue (box, level and file id)
 * and up to four children. CreateChild fills the children by recursing one level down until it
 * reaches level 0. Children sit row-major in a four-slot array behind a range-checked indexer, and
 * each child created there points back to its parent. A node counts as a base node until
 * CreateChild gives it a child.
 */
using System;


namespace Valnelio.Vector
{
    public class QuadTreeNode
    {
        private QuadTreeNode _Parent;
        /// <summary>
        /// A default node carries level -1 and file id -1 until a value is assigned, and
        /// CreateChild reads that level to decide whether to split.
        /// </summary>
        private QuadTreeValue _QuadTreeValue = new QuadTreeValue();

        private bool _IsBaseNode = true;
        /// <summary>
        /// Slots are indexed i * 2 + j, with i the Y half and j the X half. Slot 0 is the first
        /// half on both axes, 1 is the second X half of the first row, 2 is the first X half of the
        /// second row and 3 is the second half on both axes. Slots that are never filled stay null.
        /// </summary>
        private QuadTreeNode[] _QuadTreeChildren = new QuadTreeNode[4];


        public QuadTreeNode()
        {
        }

        public QuadTreeNode(QuadTreeValue data)
        {
            this._QuadTreeValue = data;
        }

        /// <summary>
        /// Only 0 to 3 are accepted; any other index throws ArgumentOutOfRangeException. Assigning
        /// a slot here sets neither the child's Parent nor IsBaseNode.
        /// </summary>
        public QuadTreeNode this[int idx]
        {
            get
            {
                if (idx < 0 || idx > 3)
                {
                    throw new ArgumentOutOfRangeException();
                }
                return _QuadTreeChildren[idx];
            }
            set
            {
                if (idx < 0 || idx > 3)
                {
                    throw new ArgumentOutOfRangeException();
                }
                _QuadTreeChildren[idx] = value;
            }
        }

        /// <summary>
        /// Recursively splits down to level 0. Children whose start lies at or beyond dim minus
        /// border are not created, so edge tiles can have fewer than four children and those slots
        /// stay null.
        /// </summary>
        internal void CreateChild(int tile, int border, SVec2i32 dim)
        {
            if (this._QuadTreeValue.QuadTreeCurrLevel == 0)
            {
                return;
            }

            // Each child sits one level below its parent. Recursing on it therefore ends once a
            // child at level 0 returns immediately.
            int childLod = this._QuadTreeValue.QuadTreeCurrLevel - 1;

            // GetPosStart and GetPosEnd give offsets that are added to this minimum corner to form
            // each child's absolute box.
            SVec2i32 basePos = this._QuadTreeValue.TilePos.Min;
            SVec2i32 start = new SVec2i32(0, 0);
            SVec2i32 end = new SVec2i32(0, 0);

            for (int i = 0; i < 2; i++)
            {
                start.Y = PeQuadTreeM.GetPosStart(tile, childLod, border, i);
                // This returns rather than breaks. If the first Y half already starts past the
                // limit, no row is built. If only the second does, the first row is kept.
                if (start.Y + basePos.Y >= dim.Y - border)
                {
                    return;
                }
                end.Y = PeQuadTreeM.GetPosEnd(tile, childLod, border, i);
                for (int j = 0; j < 2; j++)
                {
                    start.X = PeQuadTreeM.GetPosStart(tile, childLod, border, j);
                    // Break skips only the rest of this row, so the next row still gets its first
                    // column.
                    if (start.X + basePos.X >= dim.X - border)
                    {
                        break;
                    }
                    end.X = PeQuadTreeM.GetPosEnd(tile, childLod, border, j);


                    // Every child is created with file id 0, whatever the parent's file id is.
                    QuadTreeNode childNode = new QuadTreeNode(new QuadTreeValue(new SBox2i32(start+ basePos, end + basePos),
                                                                              childLod,
                                                                              0));
                    childNode.Parent = this;
                    this[i * 2 + j] = childNode;
                    _IsBaseNode = false;

                    // Parent link and slot are set before recursing, so the whole subtree is
                    // reachable from this node as soon as it is built.
                    childNode.CreateChild(tile, border, dim);
                }
            }
        }
        
         

        public QuadTreeValue QuadTreeValue
        {
            set { this._QuadTreeValue = value; }
            get { return _QuadTreeValue; }
        }

        public bool IsBaseNode
        {
            set { this._IsBaseNode = value; }
            get { return _IsBaseNode; }
        }
        public QuadTreeNode[] QuadTreeChildren
        {
            get { return _QuadTreeChildren; }
            set { _QuadTreeChildren = value; }
        }

        public QuadTreeNode Parent
        {
            get { return _Parent; }
            set { _Parent = value; }
        }
         

    }


}
