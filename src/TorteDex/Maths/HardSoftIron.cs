using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TorteDex.Maths.LinearAlgebra;

namespace TorteDex.Maths
{
    /// <summary>
    /// A magnetometer's hard/soft iron compensation: compensated = SoftIron * (measured - HardIron).
    /// Measurements taken while the sensor turns lie on an ellipsoid (turned level only: on an
    /// ellipse in the x-y plane); the fitted compensation maps it onto a sphere (circle) of the
    /// same mean size.
    /// </summary>
    public class HardSoftIron
    {
        private const int MinimumSamples = 30;

        // The samples' smallest spread (standard deviation along a principal axis) must be at
        // least this share of their largest.
        private const double MinimumSpread = 0.2;

        public HardSoftIron(double[,] softIron, Vector3 hardIron)
        {
            SoftIron = softIron;
            HardIron = hardIron;
        }

        /// <summary>
        /// The 3x3 soft iron matrix.
        /// </summary>
        public double[,] SoftIron { get; private set; }

        /// <summary>
        /// The hard iron offset, in the measurements' units.
        /// </summary>
        public Vector3 HardIron { get; private set; }

        /// <summary>
        /// Fits an ellipsoid to the samples. Throws ArgumentException when there are too few
        /// samples, when they spread too little in some direction, or when they do not lie on an
        /// ellipsoid.
        /// </summary>
        public static HardSoftIron Fit3d(IList<Vector3> samples)
        {
            return Fit(samples, 3);
        }

        /// <summary>
        /// Fits an ellipse to the samples' x and y; z is left as it is. Throws ArgumentException
        /// as <see cref="Fit3d"/> does.
        /// </summary>
        public static HardSoftIron Fit2d(IList<Vector3> samples)
        {
            return Fit(samples, 2);
        }

        /// <summary>
        /// The measurements that this compensation turned into the given values.
        /// </summary>
        public List<Vector3> Undo(IEnumerable<Vector3> compensated)
        {
            return compensated.Select(v =>
            {
                var x = Solve((double[,])SoftIron.Clone(), new[] { v.X, v.Y, v.Z });
                return new Vector3(x[0] + HardIron.X, x[1] + HardIron.Y, x[2] + HardIron.Z);
            }).ToList();
        }

        public override string ToString()
        {
            var c = SoftIron;
            return string.Format(CultureInfo.InvariantCulture,
                                 "hard iron offset ({0:F4}, {1:F4}, {2:F4}), soft iron matrix [{3:F4} {4:F4} {5:F4}; {6:F4} {7:F4} {8:F4}; {9:F4} {10:F4} {11:F4}]",
                                 HardIron.X, HardIron.Y, HardIron.Z, c[0, 0], c[0, 1], c[0, 2], c[1, 0], c[1, 1], c[1, 2], c[2, 0], c[2, 1], c[2, 2]);
        }

        /// <summary>
        /// Fits the quadric x'Ax + 2v'x = 1 to the first n coordinates of the samples (less their
        /// mean) by least squares; its centre is the offset, and the square root of A, scaled to
        /// determinant 1, the matrix.
        /// </summary>
        private static HardSoftIron Fit(IList<Vector3> samples, int n)
        {
            if (samples.Count < MinimumSamples)
            {
                throw new ArgumentException("Too few magnetic samples (" + samples.Count + ") were collected; at least " + MinimumSamples + " are needed.");
            }
            var mean = new double[n];
            for (int i = 0; i < n; i++)
            {
                mean[i] = samples.Average(s => s[i]);
            }
            var points = samples.Select(s => Enumerable.Range(0, n).Select(i => s[i] - mean[i]).ToArray()).ToList();

            var covariance = new double[n, n];
            foreach (var p in points)
            {
                for (int i = 0; i < n; i++)
                {
                    for (int j = 0; j < n; j++)
                    {
                        covariance[i, j] += p[i] * p[j] / points.Count;
                    }
                }
            }
            double[,] axes;
            var spread = Eigen(covariance, out axes);
            if (spread.Min() < MinimumSpread * MinimumSpread * spread.Max())
            {
                throw new ArgumentException("The magnetic samples spread too little in one direction; turn the sensor through more directions.");
            }

            // Terms: the products x_i x_j (i <= j), then x_i.
            int quadratic = n * (n + 1) / 2;
            int terms = quadratic + n;
            var normal = new double[terms, terms];
            var right = new double[terms];
            foreach (var p in points)
            {
                var row = new double[terms];
                int t = 0;
                for (int i = 0; i < n; i++)
                {
                    for (int j = i; j < n; j++)
                    {
                        row[t++] = p[i] * p[j];
                    }
                }
                for (int i = 0; i < n; i++)
                {
                    row[t++] = p[i];
                }
                for (int i = 0; i < terms; i++)
                {
                    right[i] += row[i];
                    for (int j = 0; j < terms; j++)
                    {
                        normal[i, j] += row[i] * row[j];
                    }
                }
            }
            var q = Solve(normal, right);

            var a = new double[n, n];
            int k = 0;
            for (int i = 0; i < n; i++)
            {
                for (int j = i; j < n; j++)
                {
                    a[i, j] = a[j, i] = i == j ? q[k] : q[k] / 2;
                    k++;
                }
            }
            var v = Enumerable.Range(0, n).Select(i => q[quadratic + i] / 2).ToArray();

            // Centre c = -inverse(A) v; then (x - c)'A(x - c) = 1 - c'v.
            double[,] vectors;
            var values = Eigen(a, out vectors);
            var centre = new double[n];
            for (int i = 0; i < n; i++)
            {
                for (int e = 0; e < n; e++)
                {
                    double projection = 0;
                    for (int j = 0; j < n; j++)
                    {
                        projection += vectors[j, e] * v[j];
                    }
                    centre[i] -= vectors[i, e] * projection / values[e];
                }
            }
            double scale = 1 - Enumerable.Range(0, n).Sum(i => centre[i] * v[i]);
            if (values.Any(value => value / scale <= 0 || double.IsNaN(value / scale)))
            {
                throw new ArgumentException("The magnetic samples do not lie on an " + (n == 3 ? "ellipsoid." : "ellipse."));
            }

            // The square root of A / scale, with determinant 1.
            var roots = values.Select(value => Math.Sqrt(value / scale)).ToArray();
            double meanRoot = Math.Pow(roots.Aggregate(1.0, (x, y) => x * y), 1.0 / n);
            var softIron = new double[3, 3];
            softIron[2, 2] = 1;
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    softIron[i, j] = Enumerable.Range(0, n).Sum(e => vectors[i, e] * roots[e] / meanRoot * vectors[j, e]);
                }
            }
            var offset = new double[3];
            for (int i = 0; i < n; i++)
            {
                offset[i] = mean[i] + centre[i];
            }
            return new HardSoftIron(softIron, new Vector3(offset[0], offset[1], offset[2]));
        }

        /// <summary>
        /// Solves m x = b by Gaussian elimination with partial pivoting; m and b are overwritten.
        /// </summary>
        private static double[] Solve(double[,] m, double[] b)
        {
            int n = b.Length;
            for (int c = 0; c < n; c++)
            {
                int pivot = c;
                for (int r = c + 1; r < n; r++)
                {
                    if (Math.Abs(m[r, c]) > Math.Abs(m[pivot, c])) pivot = r;
                }
                if (m[pivot, c] == 0)
                {
                    throw new ArgumentException("The magnetic samples do not determine a calibration.");
                }
                for (int j = 0; j < n; j++)
                {
                    double swap = m[c, j];
                    m[c, j] = m[pivot, j];
                    m[pivot, j] = swap;
                }
                double swapB = b[c];
                b[c] = b[pivot];
                b[pivot] = swapB;
                for (int r = c + 1; r < n; r++)
                {
                    double f = m[r, c] / m[c, c];
                    for (int j = c; j < n; j++)
                    {
                        m[r, j] -= f * m[c, j];
                    }
                    b[r] -= f * b[c];
                }
            }
            var x = new double[n];
            for (int r = n - 1; r >= 0; r--)
            {
                double sum = b[r];
                for (int j = r + 1; j < n; j++)
                {
                    sum -= m[r, j] * x[j];
                }
                x[r] = sum / m[r, r];
            }
            return x;
        }

        /// <summary>
        /// The eigenvalues of the symmetric matrix s (Jacobi rotations); the eigenvectors are the
        /// columns of <paramref name="vectors"/>.
        /// </summary>
        private static double[] Eigen(double[,] s, out double[,] vectors)
        {
            int n = s.GetLength(0);
            var a = (double[,])s.Clone();
            vectors = new double[n, n];
            for (int i = 0; i < n; i++)
            {
                vectors[i, i] = 1;
            }
            for (int sweep = 0; sweep < 20; sweep++)
            {
                for (int p = 0; p < n; p++)
                {
                    for (int q = p + 1; q < n; q++)
                    {
                        if (a[p, q] == 0) continue;
                        double theta = (a[q, q] - a[p, p]) / (2 * a[p, q]);
                        double t = Math.Sign(theta == 0 ? 1 : theta) / (Math.Abs(theta) + Math.Sqrt(theta * theta + 1));
                        double c = 1 / Math.Sqrt(t * t + 1);
                        double sn = t * c;
                        for (int k = 0; k < n; k++)
                        {
                            double akp = a[k, p], akq = a[k, q];
                            a[k, p] = c * akp - sn * akq;
                            a[k, q] = sn * akp + c * akq;
                        }
                        for (int k = 0; k < n; k++)
                        {
                            double apk = a[p, k], aqk = a[q, k];
                            a[p, k] = c * apk - sn * aqk;
                            a[q, k] = sn * apk + c * aqk;
                        }
                        for (int k = 0; k < n; k++)
                        {
                            double vkp = vectors[k, p], vkq = vectors[k, q];
                            vectors[k, p] = c * vkp - sn * vkq;
                            vectors[k, q] = sn * vkp + c * vkq;
                        }
                    }
                }
            }
            return Enumerable.Range(0, n).Select(i => a[i, i]).ToArray();
        }
    }
}
