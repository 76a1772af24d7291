// Stand-in for TorteDex.SensorExplorer.Public.WSensorAlignmentView (the 3D sensor alignment
// renderer): draws one wire body with its axis lines and angles per sensor, side by side, turned by
// the sensor's yaw, pitch and roll, in a small perspective projection with GDI+, into the back
// buffer of the GraphicsWindow made current last.
using System;
using System.Collections.Generic;
using System.Drawing;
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

        // The axes: x forward (red), y right (green), z down (blue), from the body's surface outwards.
        private static readonly Color[] AxisColors = { Color.Red, Color.LimeGreen, Color.DeepSkyBlue };
        private static readonly double[][] AxisEnds =
        {
            new[] { 1.6, 0, 0 }, new[] { 2.3, 0, 0 },
            new[] { 0, 0.55, 0 }, new[] { 0, 1.3, 0 },
            new[] { 0, 0, 0.18 }, new[] { 0, 0, 1.0 },
        };

        private double[][] _vertices;
        private int[] _edges;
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
            // Pairs of vertex indices: the box's twelve edges, then the nose's four.
            _edges = new[]
            {
                0, 1, 2, 3, 4, 5, 6, 7, 0, 2, 1, 3, 4, 6, 5, 7, 0, 4, 1, 5, 2, 6, 3, 7,
                4, 8, 5, 8, 6, 8, 7, 8,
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
            if (_vertices == null || window == null)
                throw new InvalidOperationException("Initialize the view and make a graphics window current first.");

            var buffer = window.BackBuffer;
            var width = _width > 0 ? Math.Min(_width, buffer.Width) : buffer.Width;
            var height = _height > 0 ? Math.Min(_height, buffer.Height) : buffer.Height;
            using (var g = Graphics.FromImage(buffer))
            {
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
            Func<double[], PointF> project = body => Project(NedToView(Multiply(dcm, body)), centre, scale);

            for (var i = 0; i < _edges.Length; i += 2)
                g.DrawLine(Pens.White, project(_vertices[_edges[i]]), project(_vertices[_edges[i + 1]]));
            for (var i = 0; i < AxisColors.Length; i++)
                using (var pen = new Pen(AxisColors[i], 2f))
                    g.DrawLine(pen, project(AxisEnds[2 * i]), project(AxisEnds[2 * i + 1]));

            var text = string.Format(CultureInfo.InvariantCulture, "Sensor {0}\nYaw {1:0.0}  Pitch {2:0.0}  Roll {3:0.0}",
                index + 1, yaw, pitch, roll);
            using (var font = new Font(FontFamily.GenericSansSerif, 8.5f))
                g.DrawString(text, font, Brushes.White, cell.X + 6, cell.Y + 6);
            if (index > 0)
                g.DrawLine(Pens.Gray, cell.X, cell.Y, cell.X, cell.Bottom);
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

        private static double[] Multiply(double[,] m, double[] v)
        {
            return new[]
            {
                m[0, 0] * v[0] + m[0, 1] * v[1] + m[0, 2] * v[2],
                m[1, 0] * v[0] + m[1, 1] * v[1] + m[1, 2] * v[2],
                m[2, 0] * v[0] + m[2, 1] * v[1] + m[2, 2] * v[2],
            };
        }
    }
}
