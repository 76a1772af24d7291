using System.Drawing;
using System.Drawing.Drawing2D;
using NationalInstruments.UI;

namespace TorteDex.SensorExplorer.Views.Graphing
{
	/// <summary>
	/// A border that draws a flat colored border.
	/// </summary>
	/// <seealso cref="NationalInstruments.UI.Border" />
	internal class FlatBorder : Border
	{
		/// <summary>
		/// 	Gets or sets the line color.
		/// </summary>
		/// <value>
		/// 	The line color.
		/// </value>
		public Color LineColor { get; set; }

		/// <summary>
		/// 	Initializes a new instance of the <see cref="FlatBorder" /> class.
		/// </summary>
		public FlatBorder()
		{
			// Black is the default until a caller sets another color.
			LineColor = Color.Black;
		}

		/// <summary>
		/// When overridden in a derived class, calculates the inner bounds of the
		/// border.
		/// </summary>
		/// <param name="outerRectangle"></param>
		/// <returns>
		/// The inner bounds of the border.
		/// </returns>
		/// <remarks>
		/// This method is useful when implementing methods such as
		/// <see cref="M:NationalInstruments.UI.Axis.GetPlotArea(System.Drawing.Rectangle)" />.
		/// </remarks>
		public override Rectangle GetInnerRectangle(Rectangle outerRectangle)
		{
			// Shrinking by one pixel on every side keeps the plot area clear of the one-pixel line
			// drawn in Draw, so a 100x50 outer area yields a 98x48 inner area at offset (1,1).
			return Rectangle.Inflate(outerRectangle, -1, -1);
		}

		/// <summary>
		/// When overridden in a derived class, draws the border.
		/// </summary>
		/// <param name="context">
		/// A reference to the context of this method call. The context passed to
		/// this method is either the context that was passed to
		/// <see cref="M:NationalInstruments.UI.IBorderAppearance.Draw(System.Object,NationalInstruments.UI.BorderDrawArgs)" />
		/// or the context that was passed to <see cref="M:NationalInstruments.UI.IGraphReferenceCanvas.Draw(System.Object,NationalInstruments.UI.PlotCanvasDrawArgs)" />.
		/// Typically, implementations of <see cref="M:NationalInstruments.UI.Border.Draw(System.Object,NationalInstruments.UI.BorderDrawArgs)" />
		/// pass this argument to their superclass's Draw method, and superclass'
		/// draw methods use this argument to set the priority of the border in the
		/// draw sequence and to cache the border.
		/// </param>
		/// <param name="args">Arguments that can be used to draw.</param>
		public override void Draw(object context, BorderDrawArgs args)
		{
			var gImageForDraw = args.Graphics;
			Rectangle outerRectangle = args.Bounds;

			// This will be used to create the pen. Pens are used to draw lines.
			var pen = new Pen(LineColor, 1.0f);
			// The pen wraps a GDI handle, so it is disposed after every draw rather than kept.
			using (pen)
			{
				pen.DashStyle = DashStyle.Solid;

				// DrawRectangle with a one-pixel pen covers Width+1 by Height+1 pixels, so
				// subtracting one keeps the right and bottom edges inside the bounds, matching the
				// inset from GetInnerRectangle.
				gImageForDraw.DrawRectangle(pen, outerRectangle.X, outerRectangle.Y, outerRectangle.Width - 1,
											outerRectangle.Height - 1);
			}
		}
	}
}
