/*
 * Checks the tiled octree and quadtree after InitOctreeM and InitQuadTreeM. It tests how many
 * tiles each level holds, where they lie, and how a tile is found by id, box, level, parent,
 * children, neighbour, row or slice. It also checks that building twice gives the same tree. With
 * 64-voxel tiles and border 1, base tiles start every 63 voxels, so a 200-voxel side has tiles at
 * 0, 63, 126 and 189.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valnelio.Vector;
using Xunit;

public class TreeTests
{
    static PeOctreeM Octree(int x, int y, int z, int tx, int ty, int tz, int border)
    {
        var tree = new PeOctreeM(new SVec3i32(x, y, z), new SVec3i32(tx, ty, tz), border);
        tree.InitOctreeM();
        return tree;
    }

    static PeQuadTreeM QuadTree(int x, int y, int tx, int ty, int border)
    {
        var tree = new PeQuadTreeM(new SVec2i32(x, y), new SVec2i32(tx, ty), border);
        tree.InitQuadTreeM();
        return tree;
    }

    [Fact]
    public void OctreeTilesAVolumeAndLooksTilesUp()
    {
        var tree = Octree(200, 200, 200, 64, 64, 64, 1);
        // Ids run level by level from the root: 0 is the root, 1 to 8 are the level-1 nodes and 9
        // to 72 are the 64 base tiles, 73 in all; OctreeLevel is the root's level, 2.
        Assert.Equal(2, tree.OctreeLevel);
        Assert.Equal(73, tree.OctreeNodeNum);
        // The root spans 4 times 63 = 252 voxels per axis, past the 200-voxel volume.
        Assert.Equal(new SBox3i32(0, 0, 0, 252, 252, 252), tree.GetItemByFileID(0).TilePos);
        var tile = tree.GetItemByFileID(10);
        Assert.Equal(new SBox3i32(63, 0, 0, 126, 63, 63), tile.TilePos);
        Assert.Equal(10, tree.GetItemByDimPos(tile.TilePos).FileId);
        Assert.Equal(new[] { 1, 8, 64 }, new[] { 2, 1, 0 }.Select(l => tree.GetItemByLevel(l).Count));
        Assert.Equal(1, tree.GetParentNodeItemByFileID(10).FileId);
        Assert.Equal(Enumerable.Range(1, 8), tree.GetChildrenFileIDSByFileID(0).Select(v => v.FileId));
        // A missing neighbour, here to the left of tile 9 at x = 0, comes back as a value with
        // FileId -1.
        Assert.Equal(10, tree.getNeighborhoodFileID(9, PeOctreeM.FACE.RIGHT_FACE).FileId);
        Assert.Equal(-1, tree.getNeighborhoodFileID(9, PeOctreeM.FACE.LEFT_FACE).FileId);
        var row = new List<OctreeValue>();
        tree.getColumeByFileId(10, PeOctreeM.FACE.LEFT_FACE, row);
        // The row holds every tile along X through tile 10, itself included, in ascending x.
        Assert.Equal(new[] { 0, 63, 126, 189 }, row.Select(v => v.TilePos.MinX));
        Assert.Equal(4, tree.TitleNumPerDimensionZeroLevel.X);
        Assert.False(tree.Root.IsBaseNode);
        Assert.True(tree.Root.OctreeChildren[0].OctreeChildren[0].IsBaseNode);
    }

    [Fact]
    public void QuadTreeTilesAnAreaAndLooksTilesUp()
    {
        var tree = QuadTree(200, 200, 64, 64, 1);
        Assert.Equal(2, tree.QuadTreeLevel);
        // 1 root, 4 level-1 nodes and 16 base tiles give 21 nodes.
        Assert.Equal(21, tree.QuadTreeNodeNum);
        Assert.Equal(new SBox2i32(0, 0, 252, 252), tree.GetItemByFileID(0).TilePos);
        Assert.Equal(new[] { 0, 126 }, tree.GetItemByLevel(1).Select(v => v.TilePos.MinX).Distinct());
        Assert.Equal(new[] { 0, 63, 126, 189 }, tree.GetItemByLevel(0).Select(v => v.TilePos.MinX).Distinct().OrderBy(x => x));
        var tile = tree.GetItemByFileID(6);
        Assert.Equal(new SBox2i32(63, 0, 126, 63), tile.TilePos);
        QuadTreeValue found;
        Assert.True(tree.GetItemByDimPos(tile.TilePos, out found));
        Assert.Equal(6, found.FileId);
        Assert.Equal(1, tree.GetParentNodeItemByFileID(6).FileId);
        Assert.Equal(new[] { 5, 6, 7, 8 }, tree.GetChildrenFileIDSByFileID(1).Select(v => v.FileId));
        // TOP_FACE steps along +Y: tile 6, with MinY 0, has tile 8 above it.
        Assert.Equal(8, tree.getNeighborhoodFileID(6, PeQuadTreeM.FACE.TOP_FACE).FileId);
        var row = new List<QuadTreeValue>();
        tree.getColumeByFileId(6, PeQuadTreeM.FACE.TOP_FACE, row);
        Assert.Equal(new[] { 0, 63, 126, 189 }, row.Select(v => v.TilePos.MinY));
        var slice = new List<QuadTreeValue>();
        // The first argument selects the level and the second a coordinate: level 0 at x = 10
        // gives the column of tiles with MinX 0.
        Assert.True(tree.GetItemByXSliceId(0, 10, slice));
        Assert.Equal(new[] { 0, 63, 126, 189 }, slice.Select(v => v.TilePos.MinY));
        Assert.All(slice, v => Assert.Equal(0, v.TilePos.MinX));
        // At y = 200, the volume's size, the call gives false even though level-1 tiles reach 252;
        // the reused list then ends with only the two level-1 tiles.
        Assert.True(tree.GetItemByYSliceId(1, 200, slice) == false);
        Assert.True(tree.GetItemByYSliceId(1, 130, slice));
        Assert.Equal(new[] { 0, 126 }, slice.Select(v => v.TilePos.MinX));
        Assert.False(tree.Root.IsBaseNode);
        Assert.True(tree.Root.QuadTreeChildren[0].QuadTreeChildren[0].IsBaseNode);
    }

    [Fact]
    public void TreesCountTheTilesTheyBuildAndRebuildOnInit()
    {
        // a tile starting in the trailing border strip is not built: the id table holds the tree
        Assert.Equal(14, QuadTree(190, 190, 64, 64, 1).QuadTreeNodeNum);
        // 190 voxels start tiles at 0, 63 and 126 only, giving 27 base tiles, 8 level-1 nodes and
        // the root; with border 2, 188 by 100 gives 3 by 2 base tiles.
        Assert.Equal(1 + 8 + 27, Octree(190, 190, 190, 64, 64, 64, 1).OctreeNodeNum);
        Assert.Equal(1 + 2 + 6, QuadTree(188, 100, 64, 64, 2).QuadTreeNodeNum);

        var octree = Octree(200, 200, 200, 64, 64, 64, 1);
        // A second InitOctreeM rebuilds rather than adds: the count stays 73, and id 73 is absent.
        octree.InitOctreeM();
        Assert.Equal(73, octree.OctreeNodeNum);
        Assert.Equal(-1, octree.GetItemByFileID(73).FileId);
        var quadTree = QuadTree(200, 200, 64, 64, 1);
        quadTree.InitQuadTreeM();
        Assert.Equal(21, quadTree.QuadTreeNodeNum);

        // These counts agree with (side - border) / (tile - border) rounded up, e.g. (64 - 2) / 62
        // = 1 in z and (1000 - 3) / 61 rounds up to 17.
        Assert.Equal(new SVec3i32(4, 2, 1), Octree(190, 100, 64, 64, 64, 64, 2).TitleNumPerDimensionZeroLevel);
        Assert.Equal(new SVec3i32(17, 9, 4), Octree(1000, 500, 200, 64, 64, 64, 3).TitleNumPerDimensionZeroLevel);
        Assert.Equal(new SVec2i32(17, 9), QuadTree(1000, 500, 64, 64, 3).TitleNumPerDimensionZeroLevel);
    }

    [Fact]
    public void TreesWithNonCubicTilesStepByTheTileTheyAreBuiltWith()
    {
        // The z tile is 32, yet the z count is 2 and the front neighbour of tile 5 spans z 63 to
        // 126, so this tree steps 63 voxels in z as in x and y.
        var octree = Octree(200, 200, 100, 64, 64, 32, 1);
        Assert.Equal(new SVec3i32(4, 4, 2), octree.TitleNumPerDimensionZeroLevel);
        var front = octree.getNeighborhoodFileID(5, PeOctreeM.FACE.FRONT_FACE);
        Assert.Equal(9, front.FileId);
        Assert.Equal(new SBox3i32(0, 0, 63, 63, 63, 126), front.TilePos);
        var row = new List<OctreeValue>();
        octree.getColumeByFileId(5, PeOctreeM.FACE.FRONT_FACE, row);
        Assert.Equal(new[] { 5, 9 }, row.Select(v => v.FileId));

        var quadTree = QuadTree(200, 200, 64, 32, 1);
        Assert.Equal(new SVec2i32(4, 4), quadTree.TitleNumPerDimensionZeroLevel);
        Assert.Equal(8, quadTree.getNeighborhoodFileID(6, PeQuadTreeM.FACE.TOP_FACE).FileId);
        var slice = new List<QuadTreeValue>();
        quadTree.GetItemByXSliceId(0, 10, slice);
        // The x slice holds tiles 6, 8, 14 and 16, and the y slice shows X still stepping by 63.
        Assert.Equal(new[] { 6, 8, 14, 16 }, slice.Select(v => v.FileId));
        quadTree.GetItemByYSliceId(0, 10, slice);
        Assert.Equal(new[] { 0, 63, 126, 189 }, slice.Select(v => v.TilePos.MinX));
    }
}
