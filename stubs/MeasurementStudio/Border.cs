// Stand-in for NationalInstruments.UI.Border and its draw arguments: the frame drawn around a graph,
// its plot area or a legend, and the arguments for drawing a whole graph elsewhere (printing). Own
// code written from its callers.
using System.Drawing;

namespace NationalInstruments.UI
{
    /// <summary>
    /// Base of the borders. A border draws itself into given bounds and tells how much room it takes.
    /// </summary>
    public class Border
    {
        private static readonly Border NoBorder = new Border();

        protected Border()
        {
        }

        /// <summary>A border that draws nothing and takes no room.</summary>
        public static Border None
        {
            get { return NoBorder; }
        }

        public virtual Rectangle GetInnerRectangle(Rectangle outerRectangle)
        {
            return outerRectangle;
        }

        public virtual void Draw(object context, BorderDrawArgs args)
        {
        }
    }

    public class BorderDrawArgs
    {
        public BorderDrawArgs(Graphics graphics, Rectangle bounds)
        {
            Graphics = graphics;
            Bounds = bounds;
        }

        public Graphics Graphics { get; private set; }

        public Rectangle Bounds { get; private set; }
    }

    public class ComponentDrawArgs
    {
        public ComponentDrawArgs(Graphics graphics, Rectangle bounds)
        {
            Graphics = graphics;
            Bounds = bounds;
        }

        public Graphics Graphics { get; private set; }

        public Rectangle Bounds { get; private set; }
    }
}
