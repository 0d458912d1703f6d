/*
 * Checks the vector, box, line, sphere and cylinder types against results worked by hand. It
 * covers lengths, dot and cross products, and the bounding, overlap and clipping of boxes. It also
 * covers closest points on lines, entry and exit points on spheres and cylinders, and integer
 * inputs whose squares pass the 32-bit range.
 */
using System;
using System.Linq;
using Valnelio.Vector;
using Xunit;

public class ShapeTests
{
    [Fact]
    public void Vectors2DMeasureAndCombine()
    {
        var a = new SVec2d(3, 4);
        Assert.Equal(5, a.Length);
        Assert.Equal(11, a.Dot(new SVec2d(1, 2)));
        Assert.Equal(new SVec2d(4, 2), a + new SVec2d(1, -2));
        Assert.Equal(new SVec2d(1.5, 2), a / 2);
        // Normalize returns the old length, 5, and scales the vector in place to (3/5, 4/5).
        Assert.Equal(5, a.Normalize());
        Assert.Equal(new SVec2d(0.6, 0.8), a);
        Assert.Equal(25, new SVec2i32(3, 4).LengthSquare);
        var grid = new SVec2i32(3, 4);
        // The integer Normalize also returns 5, yet the stored components come out as (1, 1), not
        // zeros.
        Assert.Equal(5, grid.Normalize());
        Assert.Equal(new SVec2i32(1, 1), grid);
    }

    [Fact]
    public void Vectors3DMeasureCombineAndCross()
    {
        // The cross products follow the right-hand rule: x cross y is z, and y cross x is -z.
        Assert.Equal(new SVec3d(0, 0, 1), new SVec3d(1, 0, 0).Cross(new SVec3d(0, 1, 0)));
        Assert.Equal(new SVec3f(0, 0, -1), new SVec3f(0, 1, 0).Cross(new SVec3f(1, 0, 0)));
        Assert.Equal(new SVec3i32(0, 0, 1), new SVec3i32(1, 0, 0).Cross(new SVec3i32(0, 1, 0)));
        var v = new SVec3d(2, 3, 6);
        // (2,3,6) has length sqrt(4+9+36) = 7, and its dot product with (1,0,3) is 2 + 18 = 20.
        Assert.Equal(7, v.Length);
        Assert.Equal(new SVec3d(3, 3, 3), v + new SVec3d(1, 0, -3));
        Assert.Equal(20, v.Dot(new SVec3d(1, 0, 3)));
    }

    [Fact]
    public void Vectors4DMeasureAndCombine()
    {
        var v = new SVec4d(1, 2, 2, 4);
        Assert.Equal(5, v.Length);
        Assert.Equal(new SVec4d(2, 4, 4, 8), v * 2);
        Assert.Equal(0, new SVec4f(1, 0, 0, 0).Dot(new SVec4f(0, 1, 0, 0)));
        Assert.Equal(30, new SVec4i32(1, 2, 3, 4).Dot(new SVec4i32(1, 2, 3, 4)));
        var grid = new SVec4i32(1, 1, 1, 1);
        // Normalizing (1,1,1,1) returns its length 2, while the integer components stay 1.
        Assert.Equal(2, grid.Normalize());
        Assert.Equal(new SVec4i32(1, 1, 1, 1), grid);
    }

    [Fact]
    public void ComparersSortPointsByOneAxisThenTheOther()
    {
        var points = new[] { new SVec2d(2, 1), new SVec2d(1, 5), new SVec2d(1, 3), new SVec2d(0, 9) };
        // OrderBy is stable, so the X tie between (1,5) and (1,3) can only come out as (1,3),
        // (1,5) because the X comparer then orders by Y.
        Assert.Equal(new[] { new SVec2d(0, 9), new SVec2d(1, 3), new SVec2d(1, 5), new SVec2d(2, 1) }, points.OrderBy(p => p, new SVec2dComparerByX()));
        Assert.Equal(new[] { new SVec2d(2, 1), new SVec2d(1, 3), new SVec2d(1, 5), new SVec2d(0, 9) }, points.OrderBy(p => p, new SVec2dComparerByY()));
    }

    [Fact]
    public void BoxesExtendIntersectContainAndClip()
    {
        // Extending Empty by 2 and then -1 yields exactly (-1, 2), so Empty adds no bounds of its
        // own.
        var range = SBox1d.Empty;
        range.ExtendBy(2);
        range.ExtendBy(-1);
        Assert.Equal(new SBox1d(-1, 2), range);
        var overlap = new SBox1d();
        Assert.True(range.Intersect(new SBox1d(1, 5), ref overlap));
        Assert.Equal(new SBox1d(1, 2), overlap);
        Assert.False(range.Intersect(3));

        var box = SBox2d.Empty;
        box.ExtendBy(new SVec2d(10, 0));
        box.ExtendBy(new SVec2d(0, 10));
        // The 2D constructor takes minX, minY, maxX, maxY, as the result of the two extended
        // points shows.
        Assert.Equal(new SBox2d(0, 0, 10, 10), box);
        Assert.True(box.Intersect(new SVec2d(5, 5)));
        Assert.False(box.Intersect(new SBox2d(11, 0, 12, 1)));
        SVec2d a = new SVec2d(), b = new SVec2d();
        // A segment crossing the whole box is clipped to its entry and exit points; their order is
        // not checked here, so they are sorted by X.
        Assert.True(box.Intersect(new SVec2d(-5, 5), new SVec2d(15, 5), ref a, ref b));
        Assert.Equal(new[] { new SVec2d(0, 5), new SVec2d(10, 5) }, new[] { a, b }.OrderBy(p => p.X));
        // A segment starting inside keeps its start point as a and stops at the box edge y = 10.
        Assert.True(box.Intersect(new SVec2d(5, 5), new SVec2d(5, 15), ref a, ref b));
        Assert.Equal(new SVec2d(5, 5), a);
        Assert.Equal(new SVec2d(5, 10), b);
        Assert.False(box.Intersect(new SVec2d(-5, -5), new SVec2d(-5, 15), ref a, ref b));

        var cube = new SBox3d(0, 0, 0, 4, 4, 4);
        cube.ExtendBy(new SBox3d(2, 2, 2, 6, 5, 4));
        // The 3D constructor takes the three minima, then the three maxima; extending by the
        // second box raises only maxX and maxY.
        Assert.Equal(new SBox3d(0, 0, 0, 6, 5, 4), cube);
        Assert.True(new SBox3d(1, 1, 1, 2, 2, 2).IsInside(cube));
        Assert.False(new SBox3d(1, 1, 1, 7, 2, 2).IsInside(cube));
        var common = new SBox3d();
        // The overlap takes the larger minimum and the smaller maximum per axis: x 5 to 6, y 4 to
        // 5, z 0 to 1.
        Assert.True(cube.Intersect(new SBox3d(5, 4, -1, 9, 9, 1), ref common));
        Assert.Equal(new SBox3d(5, 4, 0, 6, 5, 1), common);
    }

    [Fact]
    public void LinesFindClosestPoints()
    {
        var line = new SLineD(new SVec3d(1, 2, 3), new SVec3d(2, 2, 3));
        // The line runs through (1,2,3) and (2,2,3), along X, so the closest point to (5,7,9)
        // keeps only its x; the distance is sqrt(5 squared + 6 squared) = sqrt(61).
        Assert.Equal(new SVec3d(5, 2, 3), line.GetClosestPoint(new SVec3d(5, 7, 9)));
        Assert.Equal(Math.Sqrt(25 + 36), line.MinDistance(new SVec3d(5, 7, 9)), 9);
        SVec3d onThis = new SVec3d(), onOther = new SVec3d();
        Assert.True(line.GetClosestPoints(new SLineD(new SVec3d(5, 0, 3), new SVec3d(5, 1, 3)), ref onThis, ref onOther));
        Assert.Equal(new SVec3d(5, 2, 3), onThis);
        Assert.Equal(new SVec3d(5, 2, 3), onOther);

        var lineF = new SLineF(new SVec3f(1, 2, 3), new SVec3f(2, 2, 3));
        SVec3f onThisF = new SVec3f(), onOtherF = new SVec3f();
        // For skew lines, the other line runs along Y at z = 7, so the two closest points differ
        // only in z; the parallel lines in the last call give false.
        Assert.True(lineF.GetClosestPoints(new SLineF(new SVec3f(5, 0, 7), new SVec3f(5, 1, 7)), ref onThisF, ref onOtherF));
        Assert.Equal(new SVec3f(5, 2, 3), onThisF);
        Assert.Equal(new SVec3f(5, 2, 7), onOtherF);
        Assert.False(lineF.GetClosestPoints(new SLineF(new SVec3f(0, 0, 0), new SVec3f(-1, 0, 0)), ref onThisF, ref onOtherF));
    }

    [Fact]
    public void SpheresCircumscribeBoxesAndMeetLines()
    {
        var sphere = new SSphereD();
        // The box diagonal is sqrt(4 + 4 + 1) = 3, so the sphere is centred at the box midpoint
        // with radius 1.5.
        sphere.Circumscribe(new SBox3d(0, 0, 0, 2, 2, 1));
        Assert.Equal(new SVec3d(1, 1, 0.5), sphere.Center);
        Assert.Equal(1.5, sphere.Radius, 12);
        Assert.True(sphere.PointInside(new SVec3d(1, 1, 1)));
        // (1,1,2) is exactly 1.5 from the centre, so a point on the surface is not counted inside.
        Assert.False(sphere.PointInside(new SVec3d(1, 1, 2)));
        SVec3d enter = new SVec3d(), exit = new SVec3d();
        // The line passes through the centre along X, entering at 1 - 1.5 = -0.5 and leaving at 1
        // + 1.5 = 2.5.
        Assert.True(sphere.Intersect(new SLineD(new SVec3d(-5, 1, 0.5), new SVec3d(0, 1, 0.5)), ref enter, ref exit));
        Assert.Equal(new SVec3d(-0.5, 1, 0.5), enter);
        Assert.Equal(new SVec3d(2.5, 1, 0.5), exit);
        Assert.False(sphere.Intersect(new SLineD(new SVec3d(-5, 5, 0), new SVec3d(0, 5, 0)), ref enter));

        var sphereF = new SSphereF(new SVec3f(0, 0, 0), 2);
        SVec3f enterF = new SVec3f(), exitF = new SVec3f();
        // Moving from z = 5 towards z = 4, the line first meets the sphere at z = 2, and that
        // point is returned as enter.
        Assert.True(sphereF.Intersect(new SLineF(new SVec3f(0, 0, 5), new SVec3f(0, 0, 4)), ref enterF, ref exitF));
        Assert.Equal(new SVec3f(0, 0, 2), enterF);
        Assert.Equal(new SVec3f(0, 0, -2), exitF);
    }

    [Fact]
    public void CylindersMeetLines()
    {
        var cylinder = new SCylinderD(new SLineD(new SVec3d(0, 0, 0), new SVec3d(0, 0, 1)), 2);
        SVec3d enter = new SVec3d(), exit = new SVec3d();
        // The test line at z = 3 lies beyond both axis points, yet it meets the cylinder at x = -2
        // and 2, so the cylinder does not end at those points.
        Assert.True(cylinder.Intersect(new SLineD(new SVec3d(-5, 0, 3), new SVec3d(5, 0, 3)), ref enter, ref exit));
        Assert.Equal(new SVec3d(-2, 0, 3), enter);
        Assert.Equal(new SVec3d(2, 0, 3), exit);
        Assert.False(cylinder.Intersect(new SLineD(new SVec3d(-5, 3, 0), new SVec3d(5, 3, 0)), ref enter));

        var cylinderF = new SCylinderF(new SLineF(new SVec3f(0, 0, 0), new SVec3f(0, 0, 1)), 2);
        SVec3f enterF = new SVec3f(), exitF = new SVec3f();
        Assert.True(cylinderF.Intersect(new SLineF(new SVec3f(0, -5, 1), new SVec3f(0, 5, 1)), ref enterF, ref exitF));
        Assert.Equal(new SVec3f(0, -2, 1), enterF);
        Assert.Equal(new SVec3f(0, 2, 1), exitF);
    }

    [Fact]
    public void CornersAndLargeIntegersAreHandled()
    {
        var box = new SBox2d(0, 0, 10, 10);
        SVec2d a = new SVec2d(), b = new SVec2d();
        // The diagonals pass exactly through corners; a is the point nearer the segment's start,
        // as the ordered comparison requires.
        Assert.True(box.Intersect(new SVec2d(-5, -5), new SVec2d(15, 15), ref a, ref b));
        Assert.Equal(new[] { new SVec2d(0, 0), new SVec2d(10, 10) }, new[] { a, b });
        Assert.True(box.Intersect(new SVec2d(-5, 15), new SVec2d(15, -5), ref a, ref b));
        Assert.Equal(new[] { new SVec2d(0, 10), new SVec2d(10, 0) }, new[] { a, b });
        // A segment starting or ending inside keeps that endpoint as one of its two results.
        Assert.True(box.Intersect(new SVec2d(5, 5), new SVec2d(15, 15), ref a, ref b));
        Assert.Equal(new[] { new SVec2d(5, 5), new SVec2d(10, 10) }, new[] { a, b });
        Assert.True(box.Intersect(new SVec2d(-5, -5), new SVec2d(5, 5), ref a, ref b));
        Assert.Equal(new[] { new SVec2d(0, 0), new SVec2d(5, 5) }, new[] { a, b });

        // 50000 squared and 100000 squared exceed int.MaxValue, so these exact results show no
        // 32-bit overflow in lengths or dot products.
        Assert.Equal(50000, new SVec2i32(50000, 0).Length);
        // Coordinates 65536 apart must still compare unequal, for vectors and for boxes.
        Assert.NotEqual(new SVec2i32(0, 0), new SVec2i32(65536, 0));
        Assert.True(new SBox2i32(0, 0, 64, 64) != new SBox2i32(65536, 0, 65600, 64));
        Assert.Equal(1e10, new SVec2i32(100000, 0).Dot(new SVec2i32(100000, 0)));
        Assert.Equal(50000, new SVec3i32(0, 50000, 0).Length);
        Assert.Equal(1e10, new SVec3i32(0, 0, 100000).Dot(new SVec3i32(0, 0, 100000)));
        Assert.Equal(50000, new SVec4i32(0, 0, 0, 50000).Length);
        Assert.Equal(1e10, new SVec4i32(100000, 0, 0, 0).Dot(new SVec4i32(100000, 0, 0, 0)));
    }
}
