/*
 * Prints three library results: the x axis turned 90 degrees about Z, a point's distance to a
 * right triangle, and the level and node counts of a tiled octree.
 */
using System;
using Valnelio.Vector;

// A caller of Valnelio.Vector: a rotation, a point-to-triangle distance and a small octree.
class Program
{
    static void Main()
    {
        SVec3f v;
        new SRotation(new SVec3f(0, 0, 1), (float)(Math.PI / 2)).MultVec(new SVec3f(1, 0, 0), out v);
        Console.WriteLine("(1,0,0) rotated 90 degrees about Z: " + v);

        var triangle = new STriangleF(new SVec3f(0, 0, 0), new SVec3f(1, 0, 0), new SVec3f(0, 1, 0));
        Console.WriteLine("distance of (0.2,0.3,1) to the triangle: " + triangle.GetDistance(new SVec3f(0.2f, 0.3f, 1)));

        // A 200-voxel cube in 64-voxel tiles with border 1; the tree tests report 2 levels and 73
        // nodes for these arguments.
        var octree = new PeOctreeM(new SVec3i32(200, 200, 200), new SVec3i32(64, 64, 64), 1);
        octree.InitOctreeM();
        Console.WriteLine("octree of 200^3 in 64^3 tiles: " + octree.OctreeLevel + " levels, " + octree.OctreeNodeNum + " nodes");
    }
}
