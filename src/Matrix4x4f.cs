using System;

namespace Valnelio.Vector
{
    /// <summary>
    /// 4x4 float matrix in the row-vector layout: a vector multiplies from the left, [x y z 1]·M.
    /// A class, so that SRotation.GetValue(Matrix4x4f) fills the matrix it is handed.
    /// </summary>
    public class Matrix4x4f
    {
        private float[,] m = new float[4, 4];

        /// <summary>
        /// constructor: the identity matrix
        /// </summary>
        public Matrix4x4f()
        {
            for (int i = 0; i < 4; i++)
            {
                m[i, i] = 1;
            }
        }

        /// <summary>
        /// indexer
        /// </summary>
        public float this[int row, int col]
        {
            get { return m[row, col]; }
            set { m[row, col] = value; }
        }

        /// <summary>
        /// Fills the matrix with the rotation, as SRotation.GetValue(Matrix4x4f) writes it.
        /// </summary>
        public void SetRotate(SRotation rotation)
        {
            rotation.GetValue(this);
        }

        /// <summary>
        /// dst = [x y z 1]·M, divided by the w that comes out.
        /// </summary>
        public void MultVecMatrix(SVec3f src, out SVec3f dst)
        {
            float[] r = new float[4];
            for (int col = 0; col < 4; col++)
            {
                r[col] = src[0] * m[0, col] + src[1] * m[1, col] + src[2] * m[2, col] + m[3, col];
            }
            dst = new SVec3f(r[0] / r[3], r[1] / r[3], r[2] / r[3]);
        }
    }
}
