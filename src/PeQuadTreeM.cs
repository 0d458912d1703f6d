/*
 * Lays out a raster of m_dimension pixels as a quadtree of square tiles whose side is the larger
 * tile-size component. Each level up doubles a tile's span, and neighbouring tiles overlap by the
 * border width scaled to that level. Parameters come in through the constructors or setters, then
 * InitQuadTreeM builds the tree, counts nodes per level with the static layout helpers and numbers
 * every node with a linear file id, grouped by level with the coarsest level first. The private
 * state object holds the root, the per-level counts and an array indexed by file id, and every
 * query reads that state, so queries mean nothing before InitQuadTreeM.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valnelio.Vector
{
    public class PeQuadTreeM
    {
        /// <summary>
        /// Directions as getNeighborhoodFileID applies them: RIGHT_FACE moves toward larger X,
        /// LEFT_FACE toward smaller X, TOP_FACE toward larger Y and BOTTOM_FACE toward smaller Y.
        /// </summary>
        public enum FACE
        {
            LEFT_FACE = 0,
            RIGHT_FACE = 1,
            TOP_FACE = 2,
            BOTTOM_FACE = 3,
        }
        #region member
        /// <summary>
        /// Holds all tree state for the public class; the constructors only store parameters, and
        /// nothing is built until InitClass runs.
        /// </summary>
        internal class CPeQuadTreeMP
        {
            //data
            internal int[] m_nodeNumPerLevel;
            internal int m_quadTreeLevel = 0;           // 四叉树的层数
            internal int m_quadTreeNodeNum = 0;         // 四叉树结点的总个数
            /// <summary>
            /// Indexed by file id and filled by SetQuadTreeNodeFileID, so all nodes of the top
            /// level come first, then each lower level in turn.
            /// </summary>
            internal QuadTreeNode[] _NodeArray;
            internal QuadTreeNode _QuadTreeRoot;
            /// <summary>
            /// Defaults kept by the parameterless constructor: 64 by 64 tiles, a 64 by 64 raster
            /// and a one-pixel border.
            /// </summary>
            internal SVec2i32 m_tileSize = new SVec2i32(64, 64);
            internal SVec2i32 m_dimension = new SVec2i32(64, 64);
            internal int m_borderWidth = 1;
            internal CPeQuadTreeMP() { }
            // node data
            internal CPeQuadTreeMP(SVec2i32 dim,SVec2i32 tileSize,int borderWidth)
            {
                m_dimension = dim;
                m_tileSize = tileSize;
                m_borderWidth = borderWidth;
            }
            // real process 
            internal void InitClass()
            {
                // level
                m_quadTreeLevel = CalculateQuadTreeLevel(m_dimension,m_tileSize,m_borderWidth);
                // Indexed by level from 0 to m_quadTreeLevel, so it needs level + 1 slots.
                m_nodeNumPerLevel = new int[m_quadTreeLevel + 1];
                // root node 
                _QuadTreeRoot = new QuadTreeNode();

                SVec2i32 originPos = new SVec2i32(0, 0);
                SVec2i32 rootMax = new SVec2i32();

                // The root is a square whose far corner is the inclusive end of one top-level
                // tile, using MaxTileSize on both axes; for a 200 by 200 raster with 64-pixel
                // tiles and border 1 the level is 2 and the corner is 63 * 4 + 1 - 1 = 252, so the
                // root box can reach past the raster edge.
                rootMax.X = GetTileStepOfLevel(MaxTileSize,m_quadTreeLevel,m_borderWidth);
                rootMax.Y = rootMax.X;
                _QuadTreeRoot.QuadTreeValue.SetValue(originPos, rootMax,m_quadTreeLevel,0);
                // The tree below the root comes from CreateChild with the square tile side, border
                // and raster size, while the counts below are computed separately from the layout
                // formulas, and numbering relies on the two agreeing.
                _QuadTreeRoot.CreateChild(MaxTileSize,m_borderWidth,m_dimension);
                // caculate origin node count
                for (int currLevel = m_quadTreeLevel; currLevel >= 0; currLevel--)
                {
                    // Counts come from the layout formulas, not from walking the tree; in the 200
                    // by 200 example, level 2 has 1 tile per axis, level 1 has 2 and level 0 has
                    // 4, giving 1, 4 and 16 nodes.
                    int tileNumX = GetTileNumPerLevel(m_dimension.X, MaxTileSize, m_borderWidth, currLevel);
                    int tileNumY = GetTileNumPerLevel(m_dimension.Y, MaxTileSize, m_borderWidth, currLevel);

                    m_nodeNumPerLevel[currLevel] = tileNumX * tileNumY;
                }
                // caculate total node count , totally node of sum curr and previous level
                int[] fileId = new int[m_quadTreeLevel + 1];
                // fileId[level] becomes the first file id of that level: the top level starts at 0
                // and each lower level starts after all nodes above it, so the example gives 0, 1
                // and 5 for levels 2, 1 and 0.
                fileId[m_quadTreeLevel] = 0;
                m_quadTreeNodeNum = 0;
                // Runs from the level below the top down to 0; when the top level is 0 the body is
                // skipped and only the level-0 count is added afterwards.
                for (int currLevel = m_quadTreeLevel - 1; currLevel >= 0; currLevel--)
                {
                    fileId[currLevel] = fileId[currLevel + 1] + m_nodeNumPerLevel[currLevel + 1];
                    m_quadTreeNodeNum += m_nodeNumPerLevel[currLevel + 1];
                }
                // The loop only added levels above 0, so level 0 is added here; the example totals
                // 1 + 4 + 16 = 21.
                m_quadTreeNodeNum += m_nodeNumPerLevel[0];
                // create total node array
                _NodeArray = new QuadTreeNode[m_quadTreeNodeNum];
                // from quadtree to node array
                SetQuadTreeNodeFileID(_QuadTreeRoot,fileId,_NodeArray);
            }
            private void CreateQuadTreeNode(int level, SVec2i32 dimPos, QuadTreeNode parentPtr, int[] nodeNumPerLevel, int borderW, SVec2i32 tileSize, SVec2i32 dimension)
            {
                int levelPow = (int)Math.Pow(2, level);
                int borderM_Pow = borderW * levelPow;
                bool includedBorder = false;
                if (borderW > 0)
                {
                    includedBorder = true;
                }
                SVec2i32 tileDim;
                tileDim = new SVec2i32();
                tileDim[0] = tileSize[0] * levelPow;
                tileDim[1] = tileSize[1] * levelPow;
                SVec2i32 dimEnd;
                dimEnd = new SVec2i32();
                SVec2i32 dimStart;
                dimStart = new SVec2i32();
                for (int i = 0; i < 2; i++)
                {
                    dimStart[1] = dimPos[1] + tileDim[1] * i - borderM_Pow * i;
                    if (dimStart[1] >= dimension[1] - borderW && i != 0)
                    {
                        return;
                    }
                    for (int j = 0; j < 2; j++)
                    {
                        dimStart[0] = dimPos[0] + tileDim[0] * j - borderM_Pow * j;
                        if (dimStart[0] >= dimension[0] - borderW && j != 0)
                        {
                            break;
                        }

                        if (level == 0)
                        {
                            QuadTreeNode newChild = new QuadTreeNode();
                            newChild.Parent = parentPtr;
                            dimEnd[0] = dimStart[0] + tileDim[0] - (includedBorder ? levelPow : 1);
                            dimEnd[1] = dimStart[1] + tileDim[1] - (includedBorder ? levelPow : 1);
                            newChild.QuadTreeValue.SetValue(dimStart, dimEnd, level, 0);
                            nodeNumPerLevel[level]++;
                            parentPtr[i * 2 + j] = newChild;
                        }
                        else
                        {
                            QuadTreeNode newChild = new QuadTreeNode();
                            newChild.Parent = parentPtr;
                            dimEnd[0] = dimStart[0] + tileDim[0] - (includedBorder ? levelPow : 1);
                            dimEnd[1] = dimStart[1] + tileDim[1] - (includedBorder ? levelPow : 1);
                            newChild.QuadTreeValue.SetValue(dimStart, dimEnd, level, 0);
                            parentPtr[i * 2 + j] = newChild;
                            nodeNumPerLevel[level]++;
                            CreateQuadTreeNode(level - 1, dimStart, newChild, nodeNumPerLevel, borderW, tileSize, dimension);
                        }
                    }
                }
            }
            // file id is linear index
            private void SetQuadTreeNodeFileID(QuadTreeNode parentPtr,int[] fileID,QuadTreeNode[] nodeArray)
            {
                // Post-order walk: children are numbered before their parent, and each node takes
                // the next free id of its own level, so ids within a level follow the order in
                // which the walk reaches those nodes and never collide with another level.
                if (parentPtr != null)
                {
                    // The four child slots are scanned. Null slots are skipped, so a node with fewer
                    // children is handled the same way.
                    for (int i = 0; i < 4; ++i)
                    {
                        if (parentPtr[i] != null)
                        {
                            SetQuadTreeNodeFileID(parentPtr[i],fileID,nodeArray);
                        }
                    }
                    // Advances the per-level counter that InitClass seeded; the array is sized
                    // from the computed counts, so the tree must hold exactly
                    // m_nodeNumPerLevel[level] nodes at each level for every id to stay in range
                    // and every slot to be filled.
                    parentPtr.QuadTreeValue.FileId = fileID[parentPtr.QuadTreeValue.QuadTreeCurrLevel]++; 
                    nodeArray[parentPtr.QuadTreeValue.FileId] = parentPtr;
                }
            }
            /// <summary>
            /// Tiles are treated as square with this side on both axes, so a non-square tile size
            /// is laid out by its larger component in the layout and neighbour code.
            /// </summary>
            internal int MaxTileSize { get { return Math.Max(m_tileSize.X, m_tileSize.Y); } }
        }
        #endregion

        #region function
        /// <summary>
        /// from zero level minitle to current level minitile,the step
        /// </summary>
        /// <param name="tile">minitile of zero level</param>
        /// <param name="level"></param>
        /// <param name="border"></param>
        /// <returns></returns>
        public static int GetTileStepOfLevel(int tile,int level,int border)
        {
            // The result is the inclusive end offset of a tile starting at 0: the part not shared
            // with the next tile doubles per level and the border is added once. With tile 64 and
            // border 1, levels 0, 1 and 2 give 63, 126 and 252.
            return (tile - border) * (int)Math.Pow(2, level) + border - 1;
        }
        /// <summary>
        /// dimensino end for a minitile
        /// </summary>
        /// <param name="tile">minitile of zero level</param>
        /// <param name="level"></param>
        /// <param name="border"></param>
        /// <param name="idx">the previous border number of this idx</param>
        /// <returns></returns>
        public static int GetPosEnd(int tile, int level,int border,int idx)
        {
            // Tile idx covers GetPosStart through this end inclusive; with tile 64, border 1 and
            // level 0, idx 1 spans 63..126 and shares pixel 63 with idx 0.
            return GetPosStart(tile, level, border, idx) + GetTileStepOfLevel(tile, level, border);
        }
        /// <summary>
        /// dimensino start for a minitile
        /// </summary>
        /// <param name="tile">minitile of zero level</param>
        /// <param name="level"></param>
        /// <param name="border"></param>
        /// <param name="idx">the previous border number of this idx</param>
        /// <returns></returns>
        public static int GetPosStart(int tile,int level,int border,int idx)
        {
            //makesure the tile is size of zerolevel tile size
            return idx * (tile - border) * (int)Math.Pow(2, level);
        }
        /// <summary>
        /// Finds the smallest level at which one tile starting at 0 reaches the last pixel dimL -
        /// 1. A tile length of zero or less, or one not larger than the border, returns 0 at once,
        /// because the step would not grow with the level and the loop could not end. Example: dimL
        /// 200, tile 64, border 1 gives steps 63, 126, 252, so the result is 2.
        /// </summary>
        public static int GetLevel(int dimL,int tileL,int borderWidth)
        {
            int ret = 0;
            if (tileL <= 0) return ret;
            if (tileL <= borderWidth) return ret;
            while(true)           
            {
                if (GetTileStepOfLevel(tileL,ret, borderWidth) >= dimL - 1)
                {
                    break;
                }
                ret++;
            }
            return ret;
        }
        /// <summary>
        /// One root tile must cover both axes, so the deeper of the two axis levels is used.
        /// </summary>
        public static int CalculateQuadTreeLevel(SVec2i32 dim,SVec2i32 tileSize,int borderWidth)
        {
            int levelX = GetLevel(dim[0],tileSize[0],borderWidth);
            int levelY = GetLevel(dim[1],tileSize[1],borderWidth);
            int levelMax = levelX > levelY ? levelX : levelY;
            return levelMax;
        }
        /// <summary>
        /// colume number of tiles
        /// </summary>
        /// <param name="dim">global dimension</param>
        /// <param name="tile">tile size of level zero</param>
        /// <param name="border"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public static int GetTileNumPerLevel(int dim,int tile,int border,int level)
        {

            //assume level i equal dim demension, compute number of tile for level i

            int rslt = 1;
            // Starts with one tile and adds tiles until the last tile's inclusive end reaches dim
            // - 1, so at least 1 is returned; for dim 200, tile 64, border 1 at level 0 the ends
            // are 63, 126, 189 and 252, giving 4.
            while(true)
            {
                //compute start and end position of level (the rslt)'s titile, has min and max point
                if (GetPosEnd(tile, level, border, rslt - 1) >= dim - 1)
                {
                    break;
                }
                rslt++;
            }
            return rslt;
        }

        public static int getTitleNumPerLevel(int dimL,int tileL,int borderWidth,int level)
        {
            int levelPow = (int)Math.Pow(2, level);
            int borderM_Pow = borderWidth * levelPow;
            bool includedBorder = false;
            if (borderWidth > 0)
            {
                includedBorder = true;
            }
            //计算每一层影像编号最大值
            int tileWidth = tileL * levelPow;

            int minPixel_x = 0;
            int maxPixel_x = minPixel_x + tileWidth - (includedBorder ? levelPow : 1);
            int value = 1;
            // Each new tile starts on the previous tile's end when there is a border, or one past
            // it when there is none; with dim 200, tile 64, border 1 at level 0 the ends are 63,
            // 126, 189 and 252, so 4 is returned.
            while (maxPixel_x < (dimL - 1))
            {
                if (borderM_Pow == 0)
                {
                    minPixel_x = maxPixel_x + 1;
                }
                else
                {
                    minPixel_x = maxPixel_x;
                }
                maxPixel_x = minPixel_x + tileWidth - (includedBorder ? levelPow : 1);
                value++;
            }
            return value;
        }
        #endregion

        CPeQuadTreeMP _Pimpl;
        public PeQuadTreeM()
        {
            // Keeps the 64 by 64 raster, 64 by 64 tiles and border 1 unless the setters change
            // them.
            _Pimpl = new CPeQuadTreeMP();
        }
        // 构造函数
        public PeQuadTreeM(SVec2i32 dim,SVec2i32 tileSize,int boderM)
        {
            _Pimpl = new CPeQuadTreeMP(dim, tileSize, boderM);
        }

        /// <summary>
        /// Null until InitQuadTreeM has run.
        /// </summary>
        public QuadTreeNode Root { get { return _Pimpl._QuadTreeRoot; } }
        //1 parameter setting function
        public void SetQuadTreeDimension(SVec2i32 dim)
        {
            // The setters only overwrite stored parameters; the tree, counts and ids keep the old
            // layout until InitQuadTreeM runs again.
            _Pimpl.m_dimension.SetValue(dim);
        }
        public void SetQuadTreeTileSize(SVec2i32 tileSize)
        {
            _Pimpl.m_tileSize.SetValue(tileSize);
        }
        public void SetBorderWidth(int boderW)
        {
            _Pimpl.m_borderWidth = boderW;
        }
        // 2. init process, build the structure
        public void InitQuadTreeM()
        {
            // init this function
            _Pimpl.InitClass();

            //计算每一层的瓦片的tile数目
            _TitleNumPerDimensionZeroLevel = new SVec2i32();
            // Level-0 tile counts per axis with the same square tile side as the tree; the 200 by
            // 200 example gives 4 by 4.
            _TitleNumPerDimensionZeroLevel.X = GetTileNumPerLevel(_Pimpl.m_dimension[0], _Pimpl.MaxTileSize, _Pimpl.m_borderWidth, 0);
            _TitleNumPerDimensionZeroLevel.Y = GetTileNumPerLevel(_Pimpl.m_dimension[1], _Pimpl.MaxTileSize, _Pimpl.m_borderWidth, 0);
        }
        // three accessors
        private SVec2i32 _TitleNumPerDimensionZeroLevel;
        public SVec2i32 TitleNumPerDimensionZeroLevel { get { return _TitleNumPerDimensionZeroLevel; } }
        public int QuadTreeNodeNum { get { return _Pimpl.m_quadTreeNodeNum; } }
        public int QuadTreeLevel { get { return _Pimpl.m_quadTreeLevel; } }
        /// <summary>
        /// Ids outside 0..QuadTreeNodeNum-1 give a QuadTreeValue from the parameterless
        /// constructor; otherwise a new value is built from the node's box, level and id.
        /// </summary>
        public QuadTreeValue GetItemByFileID(int fileID)
        {
            if (fileID >= 0 && fileID < _Pimpl.m_quadTreeNodeNum)
            {
                return new QuadTreeValue(_Pimpl._NodeArray[fileID].QuadTreeValue.TilePos, _Pimpl._NodeArray[fileID].QuadTreeValue.QuadTreeCurrLevel, _Pimpl._NodeArray[fileID].QuadTreeValue.FileId);
            }
            return new QuadTreeValue();
        }
        private QuadTreeNode GetNodeByFileID(int fileID)
        {
            if (fileID >= 0 && fileID < _Pimpl.m_quadTreeNodeNum)
            {
                return _Pimpl._NodeArray[fileID];
            }
            return null;
        }
        /// <summary>
        /// Descends from treePtr to the node whose box equals tilePos exactly. A node whose first
        /// child slot is empty counts as a leaf. At each step only the first non-null child for
        /// which tilePos.IsInside(child box) holds is followed, and its result is returned as is,
        /// so no sibling is tried afterwards; node stays null when nothing matches.
        /// </summary>
        private  void GetNodeByDimPos(QuadTreeNode treePtr, SBox2i32 tilePos, out QuadTreeNode node)
        {
            node = null;
            if (treePtr != null)
            {
                if (treePtr.QuadTreeValue.TilePos == tilePos)
                {
                    node = treePtr;
                    return;
                }
                if (treePtr[0] == null)
                {
                    return;
                }
                foreach (var child in treePtr.QuadTreeChildren)
                {
                    if (child != null)
                    {
                        if (tilePos.IsInside(child.QuadTreeValue.TilePos))
                        {
                            GetNodeByDimPos(child, tilePos,out node);
                            return;
                        }
                    }
                }
            }
            return;
        }
        /// <summary>
        /// Returns false with a null nodeV when no node has exactly this box.
        /// </summary>
        public bool GetItemByDimPos(SBox2i32 dimPos, out QuadTreeValue nodeV)
        {
            QuadTreeNode pNode;
            GetNodeByDimPos(_Pimpl._QuadTreeRoot, dimPos, out pNode);
            if (pNode != null)
            {
                nodeV = pNode.QuadTreeValue;
                return true;
            }
            nodeV = null;
            return false;
        }
        public List<QuadTreeValue> GetItemByLevel(int level)
        {
            System.Collections.Generic.List<QuadTreeValue> itemList = new List<QuadTreeValue>();
            if (level >= 0 && level <= _Pimpl.m_quadTreeLevel)
            {
                // Nodes are stored coarsest level first, so a level's first index is the sum of
                // the counts of all higher levels; in the example level 0 starts at 1 + 4 = 5 and
                // yields 16 values. A level outside 0..QuadTreeLevel gives an empty list.
                int i = 0;
                for (int j = _Pimpl.m_quadTreeLevel; j > level; j--)
                {
                    i += _Pimpl.m_nodeNumPerLevel[j];
                }
                for (int k = 0; k < _Pimpl.m_nodeNumPerLevel[level]; k++)
                {
                    itemList.Add(_Pimpl._NodeArray[i++].QuadTreeValue);
                }
            }
            return itemList;
        }
        /// <summary>
        /// The root, whose Parent is null, and an invalid id both give a value from the
        /// parameterless constructor.
        /// </summary>
        public QuadTreeValue GetParentNodeItemByFileID(int fileID)
        {
            QuadTreeNode nodePtr = GetNodeByFileID(fileID);
            if (nodePtr != null && nodePtr.Parent != null)
            {
                return nodePtr.Parent.QuadTreeValue;
            }
            return new QuadTreeValue();
        }
        /// <summary>
        /// Returns the values of the non-null children in slot order; a leaf or an invalid id gives
        /// an empty list.
        /// </summary>
        public List<QuadTreeValue> GetChildrenFileIDSByFileID(int fileID)
        {
            QuadTreeNode nodePtr = GetNodeByFileID(fileID);
            List<QuadTreeValue> retvector = new List<QuadTreeValue>();
            if (nodePtr == null)
            {
                return retvector;
            }
            foreach (var item in nodePtr.QuadTreeChildren)
            {
                if (item != null)
                {
                    retvector.Add(item.QuadTreeValue);
                }
            }
            return retvector;
        }
        /// <summary>
        /// Builds the whole row or column through fileID at its level by stepping to neighbours
        /// outward in both directions until a step finds no node. For LEFT_FACE and RIGHT_FACE the
        /// list is ordered by increasing X, for TOP_FACE and BOTTOM_FACE by increasing Y, so both
        /// faces of a pair give the same list. An invalid id leaves it empty.
        /// </summary>
        public void getColumeByFileId(int fileID,FACE faceT, List<QuadTreeValue> rslt)
        {
            rslt.Clear();
            QuadTreeNode nodePtr = GetNodeByFileID(fileID);
            if (nodePtr == null)
            {
                return;
            }
            rslt.Add(nodePtr.QuadTreeValue);
            if (faceT == FACE.LEFT_FACE || faceT == FACE.RIGHT_FACE)
            {
                // Each left neighbour goes to the front, so the farthest one ends up first and the
                // start tile sits between the left and right runs; a returned FileId of -1 is
                // taken as no neighbour and ends the walk.
                for (QuadTreeValue v = getNeighborhoodFileID(fileID, FACE.LEFT_FACE); v.FileId != -1; v = getNeighborhoodFileID(v.FileId, FACE.LEFT_FACE))
                {
                    rslt.Insert(0, v);
                }
                for (QuadTreeValue v = getNeighborhoodFileID(fileID, FACE.RIGHT_FACE); v.FileId != -1; v = getNeighborhoodFileID(v.FileId, FACE.RIGHT_FACE))
                {
                    rslt.Add(v);
                }
            }
            if (faceT == FACE.TOP_FACE || faceT == FACE.BOTTOM_FACE)
            {
                for (QuadTreeValue v = getNeighborhoodFileID(fileID, FACE.BOTTOM_FACE); v.FileId != -1; v = getNeighborhoodFileID(v.FileId, FACE.BOTTOM_FACE))
                {
                    rslt.Insert(0, v);

                }
                for (QuadTreeValue v = getNeighborhoodFileID(fileID, FACE.TOP_FACE); v.FileId != -1; v = getNeighborhoodFileID(v.FileId, FACE.TOP_FACE))
                {
                    rslt.Add(v);
                }
            }
        }
        /// <summary>
        /// Finds the same-level tile on the given side by shifting this box one tile step and
        /// searching the whole tree for that exact box. The root, an invalid id, or a shifted box
        /// that matches no node give a value from the parameterless constructor.
        /// </summary>
        public QuadTreeValue getNeighborhoodFileID(int fileID,FACE faceT)
        {
            QuadTreeValue retItem = new QuadTreeValue();
            QuadTreeNode thisNode = this.GetNodeByFileID(fileID);
            if (thisNode == null || thisNode.Parent == null)
            {
                return retItem;
            }
            QuadTreeNode neighbourNode;
            SBox2i32 thisTilePos = thisNode.QuadTreeValue.TilePos;
            SBox2i32 targetTilePos = thisNode.QuadTreeValue.TilePos;
            int currLevel = thisNode.QuadTreeValue.QuadTreeCurrLevel;
            //1 thisnode中包括的这些值
            int x0 = thisTilePos.MinX;
            int y0 = thisTilePos.MinY;
            int x1 = thisTilePos.MaxX;
            int y1 = thisTilePos.MaxY;
            int scale = (int)Math.Pow(2, currLevel);
            int scaledBorder = _Pimpl.m_borderWidth * scale;
            // Only the first two components are used, one per axis, and both hold the same value
            // because tiles are square.
            SVec3i32 stepLength = new SVec3i32();
            stepLength[0] = _Pimpl.MaxTileSize * scale;
            stepLength[1] = _Pimpl.MaxTileSize * scale;

            switch (faceT)
            {
                //right
                case FACE.RIGHT_FACE:
                    // The step is (MaxTileSize - border) * 2^level, the same spacing GetPosStart
                    // uses; with tile 64 and border 1 at level 0, a box 0..63 moves right to
                    // 63..126.
                    x0 = x0 + stepLength[0] - scaledBorder;
                    x1 = x1 + stepLength[0] - scaledBorder;
                    targetTilePos.SetBounds(x0, y0, x1, y1);
                    break;
                //left
                case FACE.LEFT_FACE:
                    x0 = x0 - stepLength[0] + scaledBorder;
                    x1 = x1 - stepLength[0] + scaledBorder;
                    targetTilePos.SetBounds(x0, y0, x1, y1);
                    break;
                //top
                case FACE.TOP_FACE:
                    y0 = y0 + stepLength[1] - scaledBorder;
                    y1 = y1 + stepLength[1] - scaledBorder;
                    targetTilePos.SetBounds(x0, y0, x1, y1);
                    break;
                //bottom
                case FACE.BOTTOM_FACE:
                    y0 = y0 - stepLength[1] + scaledBorder;
                    y1 = y1 - stepLength[1] + scaledBorder;
                    targetTilePos.SetBounds(x0, y0, x1, y1);
                    break;
            }
            GetNodeByDimPos(_Pimpl._QuadTreeRoot, targetTilePos, out neighbourNode);
            if (neighbourNode != null)
            {
                return neighbourNode.QuadTreeValue;
            }
            return retItem;
        }
        // 行col
        public bool GetItemByXSliceId(int level,int sliceIdX,List<QuadTreeValue> itemList)
        {
            if (level < 0 || level > _Pimpl.m_quadTreeNodeNum)
            {
                return false;
            }
            // sliceIdX is a pixel X coordinate and must lie inside the raster width.
            if (sliceIdX < 0 || sliceIdX >= _Pimpl.m_dimension.X)
            {
                return false;
            }

            List<QuadTreeValue> itemAll = GetItemByLevel(level);
            // The column holds at most one tile for each tile row along Y at this level.
            int tileNums = GetTileNumPerLevel(_Pimpl.m_dimension.Y,_Pimpl.MaxTileSize,_Pimpl.m_borderWidth,level);
            // get colume
            itemList.Clear();
            QuadTreeValue template = null;
            // Takes the first tile at this level whose X range contains the pixel; a pixel on a
            // shared border column lies in two tiles, and the one earlier in file-id order wins.
            foreach(var item in itemAll)
            {
                if(sliceIdX >= item.TilePos.MinX)
                {
                    if(sliceIdX <= item.TilePos.MaxX)
                    {
                        template = item;
                        break;
                    }
                }
            }
            if(template == null)
            {
                return false;
            }
            SBox2i32 tilePos = template.TilePos;
            // Keeps the template's X bounds and puts in each row's Y bounds in turn, then looks
            // for a tile with exactly that box, so the result is ordered by increasing Y and rows
            // with no such tile are left out. Example: dim 200, tile 64, border 1, level 0,
            // sliceIdX 100 picks X 63..126, then Y 0..63, 63..126, 126..189 and 189..252.
            for (int i = 0; i < tileNums; i ++)
            {
                tilePos.MinY = GetPosStart(_Pimpl.MaxTileSize, level, _Pimpl.m_borderWidth, i);
                tilePos.MaxY = GetPosEnd(_Pimpl.MaxTileSize, level, _Pimpl.m_borderWidth, i);
                foreach (var item in itemAll)
                {
                    if (item.TilePos == tilePos)
                    {
                        itemList.Add(item);
                        break;
                    }
                }
            }
            return true;
        }
        // 列 row
        public bool GetItemByYSliceId(int level, int sliceIdY, List<QuadTreeValue> itemList)
        {
            if (level < 0 || level > _Pimpl.m_quadTreeNodeNum)
            {
                return false;
            }
            if (sliceIdY < 0 || sliceIdY >= _Pimpl.m_dimension.Y)
            {
                return false;
            }
            List<QuadTreeValue> itemAll = GetItemByLevel(level);
            // Mirrors the X slice: the row holds at most one tile for each tile column along X.
            int tileNums = GetTileNumPerLevel(_Pimpl.m_dimension.X, _Pimpl.MaxTileSize, _Pimpl.m_borderWidth, level);
            // get colume
            itemList.Clear();
            QuadTreeValue template = null;
            // The first tile whose Y range contains the pixel fixes the row's Y bounds; on a
            // shared border row the earlier file id wins.
            foreach (var item in itemAll)
            {
                if (sliceIdY >= item.TilePos.MinY)
                {
                    if (sliceIdY <= item.TilePos.MaxY)
                    {
                        template = item;
                        break;
                    }
                }
            }
            if (template == null)
            {
                return false;
            }
            SBox2i32 tilePos = template.TilePos;
            // X bounds are put in column by column, so the result is ordered by increasing X and
            // columns with no exact match are left out.
            for (int i = 0; i < tileNums; i++)
            {
                tilePos.MinX = GetPosStart(_Pimpl.MaxTileSize, level, _Pimpl.m_borderWidth, i);
                tilePos.MaxX = GetPosEnd(_Pimpl.MaxTileSize, level, _Pimpl.m_borderWidth, i);
                foreach (var item in itemAll)
                {
                    if (item.TilePos == tilePos)
                    {
                        itemList.Add(item);
                        break;
                    }
                }
            }
            return true;
        }
    }
}
