/*
 * Builds the outline of a rectangle as a GraphicsPath, with rounded corners when the radius is
 * positive, and exposes that path, the bounds and the radius. The path is built only once, in the
 * sized constructor, so setting Radius later changes the stored value but not Path.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BeltaFen.Desktop.Components
{
    class CustomRectangle
    {
        private Point location;
        private float radius;
        private GraphicsPath grPath;

        private float x;
        private float y;
        private float width;
        private float height;
        /// <summary>
        /// Leaves grPath null, so Path returns null for an instance made this way.
        /// </summary>
        public CustomRectangle()
        { }
        public CustomRectangle(float width, float height, float radius, float x = 0, float y = 0)
        {
            location = new Point(0, 0);
            this.radius = radius;
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;

            grPath = new GraphicsPath();
            // A radius of zero or below gives a plain rectangle with square corners and no arcs.
            if (radius <= 0) {
                grPath.AddRectangle(new RectangleF(x, y, width, height));
            }
            else
            {
                // Each corner box is a square of side 2 * radius, and each arc is a quarter circle
                // inside it. The right and bottom boxes are placed from width and height, minus
                // the diameter and one pixel. For example, width 100 and radius 10 put TR at x 79.
                RectangleF TL = new RectangleF(x, y, 2 * radius, 2 * radius);
                RectangleF TR = new RectangleF((width) - 2 * radius - 1, y, 2 * radius, 2 * radius);
                RectangleF BL = new RectangleF(x, (height) - 2 * radius - 1, 2 * radius, 2 * radius);
                RectangleF BR = new RectangleF((width) - 2 * radius - 1, (height) - 2 * radius - 1, 2 * radius, 2 * radius);

                // The arcs run clockwise from the top left. CloseAllFigures then closes the
                // outline, so the straight edges join the arc ends.
                grPath.AddArc(TL, 180, 90);
                grPath.AddArc(TR, 270, 90);
                grPath.AddArc(BR, 0, 90);
                grPath.AddArc(BL, 90, 90);
                grPath.CloseAllFigures();
            }
        }
        

        public GraphicsPath Path
        {
            get { return grPath; }
        }

        public RectangleF Rect
        {
            get
            {
                return new RectangleF(x, y, width, height);
            }
        }

        public float Radius
        {
            get { return radius; }
            set { this.radius = value; }
        }
    }
}
