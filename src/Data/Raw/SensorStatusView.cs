using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.Maths.LinearAlgebra;
using TorteDex.Maths.Navigation;
using TorteDex.SensorExplorer.Model;

namespace TorteDex.SensorExplorer.Views.Data.Raw
{
    /// <summary>
    /// A status page: titled vector views, one row per component, that show the newest values.
    /// </summary>
    public class SensorStatusView : UserControl
    {
        private const string ValueFormat = "0.######";
        private const int RowHeadersWidth = 160;

        private readonly FlowLayoutPanel _flow = new FlowLayoutPanel();
        private readonly List<Action> _unsubscribe = new List<Action>();

        public SensorStatusView()
        {
            _flow.AutoScroll = true;
            _flow.BackColor = Color.White;
            _flow.Dock = DockStyle.Fill;
            _flow.FlowDirection = FlowDirection.TopDown;
            _flow.WrapContents = false;
            Controls.Add(_flow);
        }

        /// <summary>
        /// Adds a vector view under the title; the caller sets its values.
        /// </summary>
        public IVectorView AddVector(string title, params string[] componentNames)
        {
            var label = new KryptonLabel { LabelStyle = LabelStyle.BoldControl, Margin = new Padding(6, 12, 6, 3) };
            label.Values.Text = title;
            var view = new VectorViewOld { DoubleToStringConversion = ValueFormat, Margin = new Padding(6, 0, 6, 0) };
            // The view sizes its grid from the row header width, which must fit the names.
            var grid = (DataGridView)view.Controls.Find("_dgvVector", true)[0];
            grid.RowHeadersWidth = RowHeadersWidth;
            grid.DefaultCellStyle.SelectionBackColor = grid.DefaultCellStyle.BackColor;
            grid.DefaultCellStyle.SelectionForeColor = grid.DefaultCellStyle.ForeColor;
            view.InitializeView(componentNames.Length, componentNames);
            _flow.Controls.Add(label);
            _flow.Controls.Add(view);
            return view;
        }

        /// <summary>
        /// Adds a vector view that follows the stream's values (a number, a Location or a Vector).
        /// </summary>
        public void AddStream(DataStream dataStream, string title, params string[] componentNames)
        {
            var view = AddVector(title, componentNames);
            EventHandler<TimedDataAppendedEventArgs> appended = (s, e) => view.Values = ToVector(e.YValues.Last());
            dataStream.TimedDataAppended += appended;
            _unsubscribe.Add(() => dataStream.TimedDataAppended -= appended);
            if (dataStream.LastValue != null)
            {
                view.Values = ToVector(dataStream.LastValue);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _unsubscribe.ForEach(a => a());
            }
            base.Dispose(disposing);
        }

        private static Vector ToVector(object value)
        {
            var location = value as Location;
            if (location != null)
            {
                return location.Lla;
            }
            return value as Vector ?? new Vector((double)value);
        }
    }
}
