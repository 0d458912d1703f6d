/*
 * Checks the float and double rotation types the same way. Single 90 degree turns about Z and X
 * must follow the right-hand rule, and a product must apply its left operand first. A rotation
 * read back from the matrix it writes must equal the original within tolerance.
 */
using System;
using Valnelio.Vector;
using Xunit;

public class RotationTests
{
    /// <summary>
    /// Vectors are compared by the length of their difference, within 1e-5 for float and 1e-12 for
    /// double, and the actual vector is printed on failure.
    /// </summary>
    static void Near(SVec3f expected, SVec3f actual) { Assert.True((expected - actual).Length < 1e-5, actual.ToString()); }
    static void Near(SVec3d expected, SVec3d actual) { Assert.True((expected - actual).Length < 1e-12, actual.ToString()); }

    [Fact]
    public void FloatRotationTurnsVectorsAndRoundTripsThroughMatrix()
    {
        SVec3f v;
        var aboutZ = new SRotation(new SVec3f(0, 0, 1), (float)(Math.PI / 2));
        aboutZ.MultVec(new SVec3f(1, 0, 0), out v);
        Near(new SVec3f(0, 1, 0), v);
        var aboutX = new SRotation(new SVec3f(1, 0, 0), (float)(Math.PI / 2));
        aboutX.MultVec(new SVec3f(0, 1, 0), out v);
        Near(new SVec3f(0, 0, 1), v);
        // rotation1 acts first: Z then X takes (1,0,0) to (0,1,0) and then to (0,0,1)
        (aboutZ * aboutX).MultVec(new SVec3f(1, 0, 0), out v);
        Near(new SVec3f(0, 0, 1), v);

        // A new Matrix4x4f is the identity, so it must give back the identity rotation.
        Assert.Equal(SRotation.identity(), new SRotation(new Matrix4x4f()));
        // The angle pi is included because a half-turn matrix has trace -1, where a rotation
        // cannot be recovered from the trace alone.
        foreach (var angle in new[] { 0.3f, (float)Math.PI })
        {
            var r = new SRotation(new SVec3f(1, 2, 3), angle);
            var m = new Matrix4x4f();
            r.GetValue(m);
            Assert.True(new SRotation(m).Equals(r, 1e-6), angle.ToString());
        }
    }

    [Fact]
    public void DoubleRotationTurnsVectorsAndRoundTripsThroughMatrix()
    {
        SVec3d v;
        var aboutZ = new SRotationd(new SVec3d(0, 0, 1), Math.PI / 2);
        aboutZ.MultVec(new SVec3d(1, 0, 0), out v);
        Near(new SVec3d(0, 1, 0), v);
        var aboutX = new SRotationd(new SVec3d(1, 0, 0), Math.PI / 2);
        aboutX.MultVec(new SVec3d(0, 1, 0), out v);
        Near(new SVec3d(0, 0, 1), v);
        (aboutZ * aboutX).MultVec(new SVec3d(1, 0, 0), out v);
        Near(new SVec3d(0, 0, 1), v);

        Assert.Equal(SRotationd.identity(), new SRotationd(new Matrix4x4d()));
        foreach (var angle in new[] { 0.3, Math.PI })
        {
            var r = new SRotationd(new SVec3d(1, 2, 3), angle);
            var m = new Matrix4x4d();
            r.GetValue(m);
            Assert.True(new SRotationd(m).Equals(r, 1e-12), angle.ToString());
        }
    }
}
