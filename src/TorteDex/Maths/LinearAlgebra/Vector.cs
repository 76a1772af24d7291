/*
 * Read-only vectors kept over a double array. The base class gives the length, indexed reads and
 * comma-joined text, and Vector3 names components 0 to 2 as X, Y and Z.
 */
namespace TorteDex.Maths.LinearAlgebra
{
    /// <summary>
    /// A vector of any dimension.
    /// </summary>
    public class Vector
    {
        protected readonly double[] Components;

        public Vector(params double[] components)
        {
            // The array is kept, not copied, so an array passed to params stays shared and later
            // writes to it show through.
            Components = components;
        }

        public int Dimensions
        {
            get { return Components.Length; }
        }

        public double this[int index]
        {
            get { return Components[index]; }
        }

        public override string ToString()
        {
            return string.Join(", ", Components);
        }
    }

    public class Vector2 : Vector
    {
        public Vector2(double x, double y) : base(x, y)
        {
        }
    }

    public class Vector3 : Vector
    {
        public Vector3(double x, double y, double z) : base(x, y, z)
        {
        }

        public double X
        {
            get { return Components[0]; }
        }

        public double Y
        {
            get { return Components[1]; }
        }

        public double Z
        {
            get { return Components[2]; }
        }
    }
}
