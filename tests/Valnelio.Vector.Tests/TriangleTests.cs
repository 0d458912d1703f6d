/*
 * Checks a right triangle's normal, its distance to points above and beside it, the static
 * point-to-segment distance, and triangle-triangle intersection.
 */
using Valnelio.Vector;
using Xunit;

public class TriangleTests
{
    static SVec3f V(float x, float y, float z) { return new SVec3f(x, y, z); }

    [Fact]
    public void MeasuresDistancesAndIntersectsTriangles()
    {
        var t = new STriangleF(V(0, 0, 0), V(1, 0, 0), V(0, 1, 0));
        Assert.Equal(V(0, 0, 1), t.Normal);
        Assert.Equal(1f, t.GetDistance(V(0.2f, 0.3f, 1)), 5);
        // (-1,-1,0) is nearest the corner (0,0,0), sqrt(2) away; in the next line, (3,1,0) is
        // nearest the segment end (2,0,0), also sqrt(2) away.
        Assert.Equal(1.41421f, t.GetDistance(V(-1, -1, 0)), 5);
        Assert.Equal(1.41421f, STriangleF.GetDistance(V(3, 1, 0), V(0, 0, 0), V(2, 0, 0)), 5);
        Assert.Equal(1f, STriangleF.GetDistance(V(1, 1, 0), V(0, 0, 0), V(2, 0, 0)), 5);

        var t4 = new STriangleF(V(0, 0, 0), V(4, 0, 0), V(0, 4, 0));
        // This triangle crosses z = 0 at (1,1,0), inside t4, while the copy lifted to z = 1 is
        // parallel to t4 and misses it.
        Assert.True(t4.Intersect(new STriangleF(V(1, 1, -1), V(1, 1, 1), V(2, 1, 0))));
        Assert.False(t4.Intersect(new STriangleF(V(0, 0, 1), V(4, 0, 1), V(0, 4, 1))));
    }
}
