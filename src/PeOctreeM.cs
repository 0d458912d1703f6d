/*
 * Splits a 3D sample grid into overlapping tiles arranged as an octree, gives every node in that
 * tree a file ID, and answers lookups by ID, by exact box, by level, and by parent, children and
 * neighbours. The settings come from a constructor or the setters, and InitOctreeM must then run.
 * It has the nested CPeOctreeMP work out the level count, build the tree from the root, count
 * tiles per level and fill a node array indexed by file ID. Every query reads that shared state.
 * The static helpers hold the tile arithmetic that the sizing and counting rely on.
 */
using System;

namespace Valnelio.Vector
{
    public class PeOctreeM
    {
        /// <summary>
        /// Holds all tree state and settings. Only the constructors replace it, so the setters
        /// change its fields in place.
        /// </summary>
        private CPeOctreeMP _Pimpl;
        /// <summary>
        /// Number of level-0 tiles along X, Y and Z. Only InitOctreeM fills it, and it stays
        /// default until then.
        /// </summary>
        private SVec3i32 _TitleNumPerDimensionZeroLevel;

        /// <summary>
        /// Null until InitOctreeM has run InitClass.
        /// </summary>
        public OctreeNode Root
        {
            get { return _Pimpl._OctreeRoot; }
        }
        //构造函数
        public PeOctreeM()
        {
            _Pimpl = new CPeOctreeMP();
        }

        /// <summary>
        /// Only stores the grid size, tile size and border width; nothing is built until
        /// InitOctreeM.
        /// </summary>
        public PeOctreeM(SVec3i32 dim, SVec3i32 tileSize, int boderM)
        {
            _Pimpl = new CPeOctreeMP(dim, tileSize, boderM);
        }

        private OctreeNode GetNodeByFileID(int fileID)
        {
            // An ID outside 0..m_octreeNodeNum-1 gives null, which the public queries turn into an
            // empty value or an empty list.
            return fileID >= 0 && fileID < _Pimpl.m_octreeNodeNum ? _Pimpl._NodeArray[fileID] : null;
        }

        /// <summary>
        /// Searches depth-first from treePtr for a node whose box equals tilePos exactly. It
        /// descends only into the first child that contains tilePos, so a box covered by two
        /// overlapping children is sought only in the lower-numbered one.
        /// </summary>
        private void GetNodeByDimPos(OctreeNode treePtr, SBox3i32 tilePos, out OctreeNode node)
        {
            // Reset first so that a miss anywhere down the branch reports null.
            node = null;
            if (treePtr == null)
                return;
            if (treePtr.OctreeValue.TilePos == tilePos)
                node = treePtr;
            else if (treePtr[0] != null)
            {
                foreach (OctreeNode octreeNode in treePtr.OctreeChildren)
                {
                    if (octreeNode != null && tilePos.IsInside(octreeNode.OctreeValue.TilePos))
                    {
                        GetNodeByDimPos(octreeNode, tilePos, out node);
                        // The search stops after the first matching child even when the recursive
                        // call found nothing there; node then stays null.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Span (max minus min) of one tile box at a level. With tile 64 and border 1, level 0
        /// gives 63*1+0=63, level 1 gives 126 and level 2 gives 252, because each level doubles the
        /// non-border part.
        /// </summary>
        public static int GetTileStepOfLevel(int tile, int level, int border)
        {
            return (tile - border) * (int)Math.Pow(2, level) + border - 1;
        }

        public static int GetPosEnd(int tile, int level, int border, int idx)
        {
            return GetPosStart(tile, level, border, idx) + GetTileStepOfLevel(tile, level, border);
        }

        /// <summary>
        /// Start of the idx-th tile, with a pitch of (tile-border)*2^level. With border 1, tile 1
        /// starts at 63, where tile 0 ends, so neighbours share one sample. With border 0 the pitch
        /// is tile*2^level and the end is start+tile*2^level-1, so tiles abut.
        /// </summary>
        public static int GetPosStart(int tile, int level, int border, int idx)
        {
            return idx * (tile - border) * (int)Math.Pow(2, level);
        }

        /// <summary>
        /// Finds the smallest level at which one tile spans up to the last index dimL-1. With dimL
        /// 200, tile 64 and border 1, spans 63 and 126 fall short of 199 and 252 reaches it, so the
        /// level is 2. A tile no larger than the border returns 0, because its span would never
        /// grow and the loop would not end.
        /// </summary>
        public static int GetLevel(int dimL, int tileL, int borderWidth)
        {
            if (tileL <= 0)
                return 0;
            if (tileL <= borderWidth)
                return 0;
            int level = 0;
            while (GetTileStepOfLevel(tileL, level, borderWidth) < dimL - 1)
                ++level;
            return level;
        }

        /// <summary>
        /// Takes the deepest level needed on any axis, each axis using its own tile size, while the
        /// tile counts elsewhere use the largest tile size.
        /// </summary>
        public static int CalculateOctreeLevel(SVec3i32 dim, SVec3i32 tileSize, int borderWidth)
        {
            int levelX = GetLevel(dim[0], tileSize[0], borderWidth);
            int levelY = GetLevel(dim[1], tileSize[1], borderWidth);
            int levelZ = GetLevel(dim[2], tileSize[2], borderWidth);
            return Math.Max(levelX, Math.Max(levelY, levelZ));
        }

        /// <summary>
        /// Adds tiles at this level until the last one's end reaches dim-1. With dim 200, tile 64
        /// and border 1, level 0 has ends 63, 126, 189 and 252, so 4 tiles; level 1 has ends 126
        /// and 252, so 2 tiles.
        /// </summary>
        public static int GetTileNumPerLevel(int dim, int tile, int border, int level)
        {
            int count = 1;
            while (GetPosEnd(tile, level, border, count - 1) < dim - 1)
                ++count;
            return count;
        }

        /// <summary>
        /// A second tile count that uses tileL*2^level as the step and tiles sharing one sample
        /// when a border exists. The tree itself counts its tiles with GetTileNumPerLevel.
        /// </summary>
        public static int getTitleNumPerLevel(int dimL, int tileL, int borderWidth, int level)
        {
            int scale = (int)Math.Pow(2.0, level);
            int scaledBorder = borderWidth * scale;
            bool hasBorder = false;
            if (borderWidth > 0)
                hasBorder = true;
            int step = tileL * scale;
            int start = 0;
            // With a border the end is start+(tileL-1)*scale; for tile 64 at level 1 that is 126,
            // the same span GetTileStepOfLevel gives for border 1.
            int end = start + step - (hasBorder ? scale : 1);
            int count;
            for (count = 1; end < dimL - 1; ++count)
            {
                // Without a border the next tile starts one past the previous end; with one it
                // starts on that end, so neighbours share the sample.
                if (scaledBorder == 0)
                    start = end + 1;
                else
                    start = end;
                end = start + step - (hasBorder ? scale : 1);
            }
            return count;
        }

        /// <summary>
        /// Sums the tiles of all levels using the same formulas InitClass uses, so for the same
        /// inputs it matches OctreeNodeNum without building a tree. A 200-cube grid with tile 64
        /// and border 1 gives 1+8+64=73.
        /// </summary>
        public static int CalTileNumber(SVec3i32 dim, SVec3i32 tileSize, int border)
        {
            int octreeLevel = CalculateOctreeLevel(dim, tileSize, border);
            int count = 0;
            int tileL = Math.Max(tileSize.X, Math.Max(tileSize.Y, tileSize.Z));
            for (int level = octreeLevel; level >= 0; --level)
            {
                int tilesX = GetTileNumPerLevel(dim.X, tileL, border, level);
                int tilesY = GetTileNumPerLevel(dim.Y, tileL, border, level);
                int tilesZ = GetTileNumPerLevel(dim.Z, tileL, border, level);
                count += tilesX * tilesY * tilesZ;
            }
            return count;
        }

        /// <summary>
        /// The setters only store values; the tree reflects them after the next InitOctreeM.
        /// </summary>
        public void SetOctreeDimension(SVec3i32 dim)
        {
            _Pimpl.m_dimension.SetValue(dim);
        }

        public void SetOctreeTileSize(SVec3i32 tileSize)
        {
            _Pimpl.m_tileSize.SetValue(tileSize);
        }

        public void SetBorderWidth(int boderW)
        {
            _Pimpl.m_borderWidth = boderW;
        }

        public void InitOctreeM()
        {
            _Pimpl.InitClass();
            this._TitleNumPerDimensionZeroLevel = new SVec3i32();
            // Uses the largest tile size on every axis, as InitClass does, so X*Y*Z equals the
            // level-0 count it records.
            this._TitleNumPerDimensionZeroLevel.X = GetTileNumPerLevel(_Pimpl.m_dimension[0], _Pimpl.MaxTileSize, _Pimpl.m_borderWidth, 0);
            this._TitleNumPerDimensionZeroLevel.Y = GetTileNumPerLevel(_Pimpl.m_dimension[1], _Pimpl.MaxTileSize, _Pimpl.m_borderWidth, 0);
            this._TitleNumPerDimensionZeroLevel.Z = GetTileNumPerLevel(_Pimpl.m_dimension[2], _Pimpl.MaxTileSize, _Pimpl.m_borderWidth, 0);
        }

        public SVec3i32 TitleNumPerDimensionZeroLevel
        {
            get { return this._TitleNumPerDimensionZeroLevel; }
        }

        public int OctreeNodeNum
        {
            get { return _Pimpl.m_octreeNodeNum; }
        }

        public int OctreeLevel
        {
            get { return _Pimpl.m_octreeLevel; }
        }

        public OctreeValue GetItemByFileID(int fileID)
        {
            // Builds a fresh OctreeValue from the node's box, level and ID; an out-of-range ID
            // gives an empty value.
            if (fileID >= 0 && fileID < _Pimpl.m_octreeNodeNum)
                return new OctreeValue(_Pimpl._NodeArray[fileID].OctreeValue.TilePos, _Pimpl._NodeArray[fileID].OctreeValue.OctreeCurrLevel, _Pimpl._NodeArray[fileID].OctreeValue.FileId);
            return new OctreeValue();
        }

        public OctreeValue GetItemByDimPos(SBox3i32 dimPos)
        {
            OctreeNode node;
            // Only a box exactly equal to a tile's box is found; any other box yields an empty
            // value.
            GetNodeByDimPos(_Pimpl._OctreeRoot, dimPos, out node);
            if (node != null)
                return node.OctreeValue;
            return new OctreeValue();
        }

        public System.Collections.Generic.List<OctreeValue> GetItemByLevel(int level)
        {
            System.Collections.Generic.List<OctreeValue> octreeValueList = new System.Collections.Generic.List<OctreeValue>();
            // A level outside 0..OctreeLevel gives an empty list.
            if (level >= 0 && level <= _Pimpl.m_octreeLevel)
            {
                int fileID = 0;
                // IDs are grouped by level, top level first, so a level's first ID is the sum of
                // the counts above it. With counts 1, 8 and 64 for levels 2, 1 and 0, level 1
                // covers IDs 1..8 and level 0 covers 9..72.
                for (int octreeLevel = _Pimpl.m_octreeLevel; octreeLevel > level; --octreeLevel)
                    fileID += _Pimpl.m_nodeNumPerLevel[octreeLevel];
                for (int index = 0; index < _Pimpl.m_nodeNumPerLevel[level]; ++index)
                    octreeValueList.Add(_Pimpl._NodeArray[fileID++].OctreeValue);
            }
            return octreeValueList;
        }

        public OctreeValue GetParentNodeItemByFileID(int fileID)
        {
            OctreeNode nodeByFileId = GetNodeByFileID(fileID);
            // The root has no parent, so it gives an empty value, as an invalid ID does.
            if (nodeByFileId != null && nodeByFileId.Parent != null)
                return nodeByFileId.Parent.OctreeValue;
            return new OctreeValue();
        }

        public System.Collections.Generic.List<OctreeValue> GetChildrenFileIDSByFileID(int fileID)
        {
            OctreeNode nodeByFileId = GetNodeByFileID(fileID);
            System.Collections.Generic.List<OctreeValue> octreeValueList = new System.Collections.Generic.List<OctreeValue>();
            // An invalid ID gives an empty list; null child slots are skipped below.
            if (nodeByFileId == null)
                return octreeValueList;
            foreach (OctreeNode octreeNode in nodeByFileId.OctreeChildren)
            {
                if (octreeNode != null)
                    octreeValueList.Add(octreeNode.OctreeValue);
            }
            return octreeValueList;
        }

        /// <summary>
        /// Collects the tiles reached from fileID by repeated neighbour steps along the face's
        /// axis, ordered from the low side (left, bottom, back) through this tile to the high side
        /// (right, top, front). Both faces of a pair give the same list. rslt is cleared first and
        /// stays empty for an invalid ID.
        /// </summary>
        public void getColumeByFileId(int fileID, FACE faceT, System.Collections.Generic.List<OctreeValue> rslt)
        {
            rslt.Clear();
            OctreeNode nodeByFileId = GetNodeByFileID(fileID);
            if (nodeByFileId == null)
                return;
            rslt.Add(nodeByFileId.OctreeValue);
            if (faceT == FACE.LEFT_FACE || faceT == FACE.RIGHT_FACE)
            {
                OctreeValue left = getNeighborhoodFileID(fileID, FACE.LEFT_FACE);
                // Each walk stops at the first lookup whose FileId is -1.
                while (left.FileId != -1)
                {
                    rslt.Insert(0, left);
                    left = getNeighborhoodFileID(left.FileId, FACE.LEFT_FACE);
                }
                OctreeValue right = getNeighborhoodFileID(fileID, FACE.RIGHT_FACE);
                while (right.FileId != -1)
                {
                    rslt.Add(right);
                    right = getNeighborhoodFileID(right.FileId, FACE.RIGHT_FACE);
                }
            }
            if (faceT == FACE.TOP_FACE || faceT == FACE.BOTTOM_FACE)
            {
                OctreeValue bottom = getNeighborhoodFileID(fileID, FACE.BOTTOM_FACE);
                while (bottom.FileId != -1)
                {
                    rslt.Insert(0, bottom);
                    bottom = getNeighborhoodFileID(bottom.FileId, FACE.BOTTOM_FACE);
                }
                OctreeValue top = getNeighborhoodFileID(fileID, FACE.TOP_FACE);
                while (top.FileId != -1)
                {
                    rslt.Add(top);
                    top = getNeighborhoodFileID(top.FileId, FACE.TOP_FACE);
                }
            }
            // Left, right, top and bottom return here, so only front and back go on to walk along
            // Z.
            if (faceT != FACE.FRONT_FACE && faceT != FACE.BACK_FACE)
                return;
            OctreeValue back = getNeighborhoodFileID(fileID, FACE.BACK_FACE);
            while (back.FileId != -1)
            {
                rslt.Insert(0, back);
                back = getNeighborhoodFileID(back.FileId, FACE.BACK_FACE);
            }
            OctreeValue front = getNeighborhoodFileID(fileID, FACE.FRONT_FACE);
            while (front.FileId != -1)
            {
                rslt.Add(front);
                front = getNeighborhoodFileID(front.FileId, FACE.FRONT_FACE);
            }
        }

        /// <summary>
        /// Returns the same-level tile one pitch away along the face's axis. It gives an empty
        /// value for an invalid ID, for the root, or when no tile has the shifted box.
        /// </summary>
        public OctreeValue getNeighborhoodFileID(int fileID, FACE faceT)
        {
            OctreeValue octreeValue = new OctreeValue();
            OctreeNode nodeByFileId = GetNodeByFileID(fileID);
            if (nodeByFileId == null || nodeByFileId.Parent == null)
                return octreeValue;
            SBox3i32 tilePos = nodeByFileId.OctreeValue.TilePos;
            SBox3i32 neighbourPos = nodeByFileId.OctreeValue.TilePos;
            int octreeCurrLevel = nodeByFileId.OctreeValue.OctreeCurrLevel;
            int minX = tilePos.MinX;
            int minY = tilePos.MinY;
            int minZ = tilePos.MinZ;
            int maxX = tilePos.MaxX;
            int maxY = tilePos.MaxY;
            int maxZ = tilePos.MaxZ;
            // The shift is stepLength-borderWidth = (MaxTileSize-border)*2^level, the same pitch
            // GetPosStart uses. With tile 64 and border 1 at level 0 the shift is 63, so an X
            // range [63,126] moves right to [126,189].
            int scale = (int)Math.Pow(2.0, octreeCurrLevel);
            int borderWidth = _Pimpl.m_borderWidth * scale;
            SVec3i32 stepLength = new SVec3i32();
            stepLength[0] = _Pimpl.MaxTileSize * scale;
            stepLength[1] = _Pimpl.MaxTileSize * scale;
            stepLength[2] = _Pimpl.MaxTileSize * scale;
            // A faceT outside the listed cases leaves the box as this node's own, so the search
            // looks for this node itself.
            switch (faceT)
            {
                case FACE.LEFT_FACE:
                    neighbourPos.SetBounds(minX - (stepLength[0] - borderWidth), minY, minZ, maxX - (stepLength[0] - borderWidth), maxY, maxZ);
                    break;
                case FACE.RIGHT_FACE:
                    neighbourPos.SetBounds(minX + (stepLength[0] - borderWidth), minY, minZ, maxX + (stepLength[0] - borderWidth), maxY, maxZ);
                    break;
                case FACE.FRONT_FACE:
                    neighbourPos.SetBounds(minX, minY, minZ + (stepLength[2] - borderWidth), maxX, maxY, maxZ + (stepLength[2] - borderWidth));
                    break;
                case FACE.BACK_FACE:
                    neighbourPos.SetBounds(minX, minY, minZ - (stepLength[2] - borderWidth), maxX, maxY, maxZ - (stepLength[2] - borderWidth));
                    break;
                case FACE.TOP_FACE:
                    neighbourPos.SetBounds(minX, minY + (stepLength[1] - borderWidth), minZ, maxX, maxY + (stepLength[1] - borderWidth), maxZ);
                    break;
                case FACE.BOTTOM_FACE:
                    neighbourPos.SetBounds(minX, minY - (stepLength[1] - borderWidth), minZ, maxX, maxY - (stepLength[1] - borderWidth), maxZ);
                    break;
            }
            // The shifted box keeps this node's size, and when tile exceeds border the box size
            // differs between levels, so only a same-level tile can match.
            GetNodeByDimPos(_Pimpl._OctreeRoot, neighbourPos, out nodeByFileId);
            if (nodeByFileId != null)
                return nodeByFileId.OctreeValue;
            return octreeValue;
        }

        #region Enums

        /// <summary>
        /// LEFT and RIGHT move along X, TOP and BOTTOM along Y, and FRONT and BACK along Z in
        /// getNeighborhoodFileID; RIGHT, TOP and FRONT increase the coordinate.
        /// </summary>
        public enum FACE
        {
            LEFT_FACE = 0,
            RIGHT_FACE = 1,
            FRONT_FACE = 2,
            BACK_FACE = 3,
            TOP_FACE = 4,
            BOTTOM_FACE = 5
        }

        #endregion

        #region Nested type: CPeOctreeMP

        internal class CPeOctreeMP
        {
            /// <summary>
            /// Tile count per level, where index 0 is the finest level and index m_octreeLevel the
            /// root's.
            /// </summary>
            internal int[] m_nodeNumPerLevel;
            internal int m_octreeLevel;
            internal int m_octreeNodeNum;
            /// <summary>
            /// Indexed by FileId and sized to the sum of the per-level counts.
            /// </summary>
            internal OctreeNode[] _NodeArray;
            internal OctreeNode _OctreeRoot;
            /// <summary>
            /// Used by the parameterless constructor. These defaults make a single-level tree with
            /// one tile, since the level-0 span of 63 already reaches index 63.
            /// </summary>
            internal SVec3i32 m_tileSize = new SVec3i32(64, 64, 64);
            internal SVec3i32 m_dimension = new SVec3i32(64, 64, 64);
            internal int m_borderWidth = 1;

            #region 构造函数 internal CPeOctreeMP()

            internal CPeOctreeMP()
            {
            }

            internal CPeOctreeMP(SVec3i32 dim, SVec3i32 tileSize, int borderWidth)
            {
                this.m_dimension = dim;
                this.m_tileSize = tileSize;
                this.m_borderWidth = borderWidth;
            }

            #endregion

            #region internal void InitClass()

            internal void InitClass()
            {
                this.m_octreeLevel = CalculateOctreeLevel(this.m_dimension, this.m_tileSize, this.m_borderWidth);
                this.m_nodeNumPerLevel = new int[this.m_octreeLevel + 1];
                this._OctreeRoot = new OctreeNode();
                SVec3i32 origin = new SVec3i32(0, 0, 0);
                SVec3i32 rootMax = new SVec3i32();
                // The root is a cube as wide as one top-level tile on every axis and can run past
                // the grid: for a 200-sample grid it ends at 252.
                rootMax.X = GetTileStepOfLevel(this.MaxTileSize, this.m_octreeLevel, this.m_borderWidth);
                rootMax.Y = rootMax.X;
                rootMax.Z = rootMax.X;
                this._OctreeRoot.OctreeValue.SetValue(origin, rootMax, this.m_octreeLevel, 0);
                // Builds the subtree below the root from the largest tile size, the border and the
                // grid size.
                this._OctreeRoot.CreateChild(this.MaxTileSize, this.m_borderWidth, this.m_dimension);
                for (int level = this.m_octreeLevel; level >= 0; --level)
                {
                    int tilesX = GetTileNumPerLevel(this.m_dimension.X, this.MaxTileSize, this.m_borderWidth, level);
                    int tilesY = GetTileNumPerLevel(this.m_dimension.Y, this.MaxTileSize, this.m_borderWidth, level);
                    int tilesZ = GetTileNumPerLevel(this.m_dimension.Z, this.MaxTileSize, this.m_borderWidth, level);
                    // These counts come from the tile formulas, and they set both the ID ranges
                    // and the array size.
                    this.m_nodeNumPerLevel[level] = tilesX * tilesY * tilesZ;
                }
                int[] fileID = new int[this.m_octreeLevel + 1];
                fileID[this.m_octreeLevel] = 0;
                this.m_octreeNodeNum = 0;
                for (int level = this.m_octreeLevel - 1; level >= 0; --level)
                {
                    // fileID[level] becomes the first ID of that level, starting at 0 for the top
                    // level.
                    fileID[level] = fileID[level + 1] + this.m_nodeNumPerLevel[level + 1];
                    this.m_octreeNodeNum += this.m_nodeNumPerLevel[level + 1];
                }
                // Level 0 is added here because the loop only adds levels above it; with a single
                // level the loop does not run and the total is the level-0 count.
                this.m_octreeNodeNum += this.m_nodeNumPerLevel[0];
                this._NodeArray = new OctreeNode[this.m_octreeNodeNum];
                this.SetOctreeNodeFileID(this._OctreeRoot, fileID, this._NodeArray);
            }

            #endregion

            #region private void CreateOctreeNode(...)

            /// <summary>
            /// Places up to two children per axis at this level. The second child starts one pitch
            /// (step minus scaled border) past dimPos and is skipped when it would start at or past
            /// dimension minus borderW. Each child fills slot x+2y+4z, bumps its level's counter
            /// and, above level 0, recurses with its own start.
            /// </summary>
            private void CreateOctreeNode(int level, SVec3i32 dimPos, OctreeNode parentPtr, int[] nodeNumPerLevel, int borderW, SVec3i32 tileSize, SVec3i32 dimension)
            {
                int scale = (int)Math.Pow(2.0, level);
                int scaledBorder = borderW * scale;
                bool hasBorder = false;
                if (borderW > 0)
                    hasBorder = true;
                SVec3i32 stepLength = new SVec3i32();
                stepLength[0] = tileSize[0] * scale;
                stepLength[1] = tileSize[1] * scale;
                stepLength[2] = tileSize[2] * scale;
                SVec3i32 endPos = new SVec3i32();
                SVec3i32 startPos = new SVec3i32();
                for (int z = 0; z < 2; ++z)
                {
                    startPos.Z = dimPos.Z + stepLength.Z * z - scaledBorder * z;
                    if (startPos.Z >= dimension.Z - borderW && z != 0)
                        break;
                    for (int y = 0; y < 2; ++y)
                    {
                        startPos.Y = dimPos.Y + stepLength.Y * y - scaledBorder * y;
                        if (startPos.Y >= dimension.Y - borderW && y != 0)
                            break;
                        for (int x = 0; x < 2; ++x)
                        {
                            startPos.X = dimPos.X + stepLength.X * x - scaledBorder * x;
                            if (startPos.X >= dimension.X - borderW && x != 0)
                            {
                                break;
                            }
                            else
                            {
                                if (level == 0)
                                {
                                    OctreeNode octreeNode = new OctreeNode();
                                    octreeNode.Parent = parentPtr;
                                    endPos.X = startPos.X + stepLength.X - (hasBorder ? scale : 1);
                                    endPos.Y = startPos.Y + stepLength.Y - (hasBorder ? scale : 1);
                                    endPos.Z = startPos.Z + stepLength.Z - (hasBorder ? scale : 1);
                                    octreeNode.OctreeValue.SetValue(startPos, endPos, level, 0);
                                    ++nodeNumPerLevel[level];
                                    parentPtr[x + y * 2 + z * 4] = octreeNode;
                                }
                                else
                                {
                                    OctreeNode octreeNode = new OctreeNode();
                                    octreeNode.Parent = parentPtr;
                                    endPos.X = startPos.X + stepLength.X - (hasBorder ? scale : 1);
                                    endPos.Y = startPos.Y + stepLength.Y - (hasBorder ? scale : 1);
                                    endPos.Z = startPos.Z + stepLength.Z - (hasBorder ? scale : 1);
                                    octreeNode.OctreeValue.SetValue(startPos, endPos, level, 0);
                                    parentPtr[x + y * 2 + z * 4] = octreeNode;
                                    ++nodeNumPerLevel[level];
                                    this.CreateOctreeNode(level - 1, startPos, octreeNode, nodeNumPerLevel, borderW, tileSize, dimension);
                                }
                            }
                        }
                    }
                }
            }

            #endregion

            /// <summary>
            /// Walks the tree in post-order, so children get IDs before their parent. Each ID comes
            /// from its level's counter, so within a level IDs follow this visit order, and
            /// nodeArray is filled at each ID.
            /// </summary>
            private void SetOctreeNodeFileID(OctreeNode parentPtr, int[] fileID, OctreeNode[] nodeArray)
            {
                if (parentPtr == null)
                    return;
                for (int index = 0; index < 8; ++index)
                {
                    if (parentPtr[index] != null)
                        this.SetOctreeNodeFileID(parentPtr[index], fileID, nodeArray);
                }
                // The post-increment moves that level's counter on to its next free ID.
                parentPtr.OctreeValue.FileId = fileID[parentPtr.OctreeValue.OctreeCurrLevel]++;
                nodeArray[parentPtr.OctreeValue.FileId] = parentPtr;
            }

            /// <summary>
            /// Largest of the three tile sizes, used as the tile edge on every axis when building,
            /// counting and finding neighbours.
            /// </summary>
            internal int MaxTileSize
            {
                get { return Math.Max(this.m_tileSize.X, Math.Max(this.m_tileSize.Y, this.m_tileSize.Z)); }
            }
        }

        #endregion
    }
}
