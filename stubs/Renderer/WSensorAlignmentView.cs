// Stand-in for TorteDex.SensorExplorer.Public.WSensorAlignmentView (the 3D sensor alignment
// renderer): draws one shaded body with axis lines per sensor, side by side, turned by the
// sensor's yaw, pitch and roll, in a small perspective projection with GDI+, into the back buffer
// of the GraphicsWindow made current last.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace TorteDex.SensorExplorer.Public
{
    public class WSensorAlignmentView
    {
        private const double DegToRad = Math.PI / 180.0;
        // Camera: looks from behind and above, turned off the body's forward axis.
        private const double ViewAzimuth = 35.0 * DegToRad;
        private const double ViewElevation = 25.0 * DegToRad;
        private const double CameraDistance = 7.0;
        // Radius (body units) that must fit into half a cell.
        private const double FitRadius = 2.4;

        private static readonly Color Background = Color.FromArgb(36, 44, 60);

        private double[][] _vertices;
        private Face[] _faces;
        private float[] _rotations = new float[0];
        private int _width;
        private int _height;

        /// <summary>
        /// Builds the body: a flat box (x forward, y right, z down) with a pointed nose.
        /// </summary>
        public void Initialize()
        {
            var v = new List<double[]>();
            foreach (var x in new[] { -1.0, 0.8 })
                foreach (var y in new[] { -0.55, 0.55 })
                    foreach (var z in new[] { -0.18, 0.18 })
                        v.Add(new[] { x, y, z });
            v.Add(new[] { 1.6, 0.0, 0.0 });
            _vertices = v.ToArray();

            // Vertex index = 4 * (x is front) + 2 * (y is right) + (z is bottom); 8 is the nose.
            var side = Color.FromArgb(150, 155, 165);
            _faces = new[]
            {
                new Face(Color.FromArgb(80, 150, 230), 0, 2, 6, 4),   // top
                new Face(Color.FromArgb(210, 120, 50), 1, 3, 7, 5),   // bottom
                new Face(side, 0, 1, 3, 2),                           // back
                new Face(side, 0, 1, 5, 4),                           // left
                new Face(side, 2, 3, 7, 6),                           // right
                new Face(Color.FromArgb(220, 60, 60), 4, 6, 8),      // nose top
                new Face(Color.FromArgb(170, 40, 40), 5, 7, 8),      // nose bottom
                new Face(Color.FromArgb(200, 50, 50), 4, 5, 8),      // nose left
                new Face(Color.FromArgb(200, 50, 50), 6, 7, 8),      // nose right
            };
        }

        /// <summary>
        /// Sets the size of the area drawn into.
        /// </summary>
        public void Resize(int width, int height)
        {
            _width = width;
            _height = height;
        }

        /// <summary>
        /// Sets the attitudes to draw: yaw, pitch, roll (degrees) per sensor.
        /// </summary>
        public void SetRotations(float[] yawPitchRollTriples)
        {
            _rotations = (float[])yawPitchRollTriples.Clone();
        }

        /// <summary>
        /// Draws the current rotations into the current graphics window's back buffer.
        /// </summary>
        public void Render()
        {
            var window = GraphicsWindow.Current;
            if (_faces == null || window == null)
                throw new InvalidOperationException("Initialize the view and make a graphics window current first.");

            var buffer = window.BackBuffer;
            var width = _width > 0 ? Math.Min(_width, buffer.Width) : buffer.Width;
            var height = _height > 0 ? Math.Min(_height, buffer.Height) : buffer.Height;
            using (var g = Graphics.FromImage(buffer))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(Background);
                var count = _rotations.Length / 3;
                for (var i = 0; i < count; i++)
                {
                    var cell = new RectangleF((float)width * i / count, 0, (float)width / count, height);
                    DrawSensor(g, cell, i, _rotations[3 * i], _rotations[3 * i + 1], _rotations[3 * i + 2]);
                }
            }
        }

        private void DrawSensor(Graphics g, RectangleF cell, int index, float yaw, float pitch, float roll)
        {
            var scale = Math.Min(cell.Width, cell.Height) / 2.0 / FitRadius;
            var centre = new PointF(cell.X + cell.Width / 2, cell.Y + cell.Height / 2 + 8);
            var dcm = BodyToNed(yaw * DegToRad, pitch * DegToRad, roll * DegToRad);

            var view = new double[_vertices.Length][];
            for (var i = 0; i < _vertices.Length; i++)
                view[i] = NedToView(Multiply(dcm, _vertices[i]));

            // Axes start at the body's surface; those pointing away from the camera go behind the body.
            var axes = new[]
            {
                new Axis(Color.Red, new[] { 1.6, 0, 0 }, new[] { 2.3, 0, 0 }),
                new Axis(Color.LimeGreen, new[] { 0, 0.55, 0 }, new[] { 0, 1.3, 0 }),
                new Axis(Color.DeepSkyBlue, new[] { 0, 0, 0.18 }, new[] { 0, 0, 1.0 }),
            };
            foreach (var axis in axes)
            {
                axis.From = NedToView(Multiply(dcm, axis.From));
                axis.To = NedToView(Multiply(dcm, axis.To));
            }
            DrawAxes(g, axes, true, centre, scale);

            // The body is convex and holds the origin: a face is seen when its outward normal points
            // towards the camera; seen faces of a convex body never overlap.
            var light = Normalize(new[] { -0.4, 0.7, -0.6 });
            foreach (var face in _faces)
            {
                var p = face.Indices;
                var normal = Normalize(Cross(Subtract(view[p[1]], view[p[0]]), Subtract(view[p[2]], view[p[0]])));
                var faceCentre = Centre(view, p);
                if (Dot(normal, faceCentre) < 0)
                    normal = Scale(normal, -1);
                var toCamera = Subtract(new[] { 0.0, 0.0, -CameraDistance }, faceCentre);
                if (Dot(normal, toCamera) <= 0)
                    continue;

                var shade = 0.45 + 0.55 * Math.Max(0, Dot(normal, light));
                var points = new PointF[p.Length];
                for (var i = 0; i < p.Length; i++)
                    points[i] = Project(view[p[i]], centre, scale);
                using (var brush = new SolidBrush(Shade(face.Color, shade)))
                    g.FillPolygon(brush, points);
                g.DrawPolygon(Pens.Black, points);
            }

            DrawAxes(g, axes, false, centre, scale);

            var text = string.Format(CultureInfo.InvariantCulture, "Sensor {0}\nYaw {1:0.0}  Pitch {2:0.0}  Roll {3:0.0}",
                index + 1, yaw, pitch, roll);
            using (var font = new Font(FontFamily.GenericSansSerif, 8.5f))
                g.DrawString(text, font, Brushes.White, cell.X + 6, cell.Y + 6);
            if (index > 0)
                g.DrawLine(Pens.Gray, cell.X, cell.Y, cell.X, cell.Bottom);
        }

        private static void DrawAxes(Graphics g, Axis[] axes, bool behind, PointF centre, double scale)
        {
            foreach (var axis in axes)
            {
                if (axis.To[2] > axis.From[2] != behind)
                    continue;
                using (var pen = new Pen(axis.Color, 2f))
                    g.DrawLine(pen, Project(axis.From, centre, scale), Project(axis.To, centre, scale));
            }
        }

        // Direction cosines from body to north-east-down for a yaw-pitch-roll (3-2-1) sequence.
        private static double[,] BodyToNed(double yaw, double pitch, double roll)
        {
            double cy = Math.Cos(yaw), sy = Math.Sin(yaw);
            double cp = Math.Cos(pitch), sp = Math.Sin(pitch);
            double cr = Math.Cos(roll), sr = Math.Sin(roll);
            return new[,]
            {
                { cy * cp, cy * sp * sr - sy * cr, cy * sp * cr + sy * sr },
                { sy * cp, sy * sp * sr + cy * cr, sy * sp * cr - cy * sr },
                { -sp, cp * sr, cp * cr },
            };
        }

        // North-east-down to camera coordinates: u right, v up, w away from the camera.
        private static double[] NedToView(double[] ned)
        {
            double ca = Math.Cos(ViewAzimuth), sa = Math.Sin(ViewAzimuth);
            double ce = Math.Cos(ViewElevation), se = Math.Sin(ViewElevation);
            var forward = ca * ned[0] + sa * ned[1];
            var right = -sa * ned[0] + ca * ned[1];
            var up = -ned[2];
            return new[] { right, forward * se + up * ce, forward * ce - up * se };
        }

        private static PointF Project(double[] view, PointF centre, double scale)
        {
            var k = scale * CameraDistance / (CameraDistance + view[2]);
            return new PointF((float)(centre.X + k * view[0]), (float)(centre.Y - k * view[1]));
        }

        private static Color Shade(Color c, double f)
        {
            return Color.FromArgb((int)(c.R * f), (int)(c.G * f), (int)(c.B * f));
        }

        private static double[] Multiply(double[,] m, double[] v)
        {
            return new[]
            {
                m[0, 0] * v[0] + m[0, 1] * v[1] + m[0, 2] * v[2],
                m[1, 0] * v[0] + m[1, 1] * v[1] + m[1, 2] * v[2],
                m[2, 0] * v[0] + m[2, 1] * v[1] + m[2, 2] * v[2],
            };
        }

        private static double[] Centre(double[][] points, int[] indices)
        {
            var c = new double[3];
            foreach (var i in indices)
                for (var k = 0; k < 3; k++)
                    c[k] += points[i][k] / indices.Length;
            return c;
        }

        private static double[] Subtract(double[] a, double[] b)
        {
            return new[] { a[0] - b[0], a[1] - b[1], a[2] - b[2] };
        }

        private static double[] Scale(double[] a, double f)
        {
            return new[] { a[0] * f, a[1] * f, a[2] * f };
        }

        private static double Dot(double[] a, double[] b)
        {
            return a[0] * b[0] + a[1] * b[1] + a[2] * b[2];
        }

        private static double[] Cross(double[] a, double[] b)
        {
            return new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
        }

        private static double[] Normalize(double[] a)
        {
            return Scale(a, 1.0 / Math.Sqrt(Dot(a, a)));
        }

        private class Axis
        {
            public Axis(Color color, double[] from, double[] to)
            {
                Color = color;
                From = from;
                To = to;
            }

            public Color Color { get; private set; }

            public double[] From { get; set; }

            public double[] To { get; set; }
        }

        private class Face
        {
            public Face(Color color, params int[] indices)
            {
                Color = color;
                Indices = indices;
            }

            public Color Color { get; private set; }

            public int[] Indices { get; private set; }
        }
    }
}
