using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using Borders;

namespace ColorCycling
{
    /// <summary>
    ///     Builds rounded-rectangle graphics paths.
    /// </summary>
    public abstract class RoundedPathBuilder
    {
        protected RoundedPathBuilder()
        {
        }

        #region [ Methods ]
        /// <summary>
        ///     Generates and returns a path that forms a rounded rectangle based on the passed parameters.
        /// </summary>
        /// <param name="rectangle">Represents a new rounded rectangle for this Graphics.</param>
        /// <param name="radius">Corner radius of the rounded rectangle.</param>
        /// <param name="border">Width of the border.</param>
        /// <returns>Returns a graphics path that represents the rounded rectangle.</returns>
        public static GraphicsPath CreateRoundedPath(RectangleF rectangle, int radius, int border)
        {
            return CreateRoundedPathWithCorners(rectangle, radius, border, BorderEdges.All);
        } // CreateRoundedPath

        /// <summary>
        ///     Generates and returns a path that forms a rounded rectangle based on the passed parameters.
        /// </summary>
        /// <param name="rectangle">Represents a new rounded rectangle for this Graphics.</param>
        /// <param name="radius">Corner radius of the rounded rectangle.</param>
        /// <returns>Returns a graphics path that represents the rounded rectangle.</returns>
        public static GraphicsPath CreateSimpleRoundedPath(RectangleF rectangle, int radius)
        {
            return CreateRoundedPathWithCorners(rectangle, radius, 1, BorderEdges.All);
        } // CreateSimpleRoundedPath

        /// <summary>
        ///     Generates and returns a rounded rectangle based on the passed parameters.
        /// </summary>
        /// <param name="rectangle">Represents a new rounded rectangle for this Graphics.</param>
        /// <param name="radius">Corner radius of the rounded rectangle.</param>
        /// <returns>Returns a graphics path that represents the rounded rectangle.</returns>
        public static GraphicsPath CreateRoundedPathFromRectangle(Rectangle rectangle, int radius)
        {
            return CreateRoundedPathWithCorners(new RectangleF(rectangle.X, rectangle.Y, 
                rectangle.Width, rectangle.Height), radius, 1, BorderEdges.All);
        } // CreateRoundedPathFromRectangle

        /// <summary>
        ///     Generates and returns a path that forms a rounded rectangle based on the passed parameters.
        /// </summary>
        /// <param name="rectangle">Represents a new rounded rectangle for this Graphics.</param>
        /// <param name="radius">Corner radius of the rounded rectangle.</param>
        /// <param name="border">Width of the border.</param>
        /// <param name="roundingStyle">Corners of the rectangle to round.</param>
        /// <returns>Returns a graphics path that represents the rounded rectangle.</returns>
        public static GraphicsPath CreateRoundedPathWithCorners(RectangleF rectangle, int radius, int border, BorderEdges roundingStyle)
        {
            GraphicsPath path = new GraphicsPath();
            
            float _left = rectangle.X + border;
            float _top = rectangle.Y + border;
            
            float _right = (rectangle.X + rectangle.Width) - border;
            float _bottom = (rectangle.Y + rectangle.Height) - border;

            // Shifting left by one doubles the radius, so a radius of 6 gives a diameter of 12,
            // the size of the arc's bounding square.
            int _diameter = radius << 1;

            // A corner that is not rounded gets a zero-length line. This adds its exact point to
            // the path, so the outline still turns a square corner there.
            if ((roundingStyle & BorderEdges.TopLeft) != 0)
                path.AddArc(new RectangleF(_left, _top, _diameter, _diameter), 180, 90);
            else
                path.AddLine(new PointF(_left, _top), new PointF(_left, _top));
            
            // The top edge is added only when half the width is greater than the left position
            // plus the radius, so this test depends on the rectangle's X offset. When it is
            // skipped, the path joins the arcs directly.
            if (rectangle.Width / 2f > _left + radius)
                path.AddLine(new PointF(_left + radius, _top), new PointF(_right - radius, _top));
            
            if ((roundingStyle & BorderEdges.TopRight) != 0)
                path.AddArc(new RectangleF(_right - _diameter, _top, _diameter, _diameter), 270, 90);
            else
                path.AddLine(new PointF(_right, _top), new PointF(_right, _top));
            
            if ((roundingStyle & BorderEdges.BottomRight) != 0)
                path.AddArc(new RectangleF(_right - _diameter, _bottom - _diameter, _diameter, _diameter), 0, 90);
            else
                path.AddLine(new PointF(_right, _bottom), new PointF(_right, _bottom));
            
            if ((roundingStyle & BorderEdges.BottomLeft) != 0)
                path.AddArc(new RectangleF(_left, _bottom - _diameter, _diameter, _diameter), 90, 90);
            else
                path.AddLine(new PointF(_left, _bottom), new PointF(_left, _bottom));

            // Closing the figure adds the left edge, from the bottom-left corner back to the
            // start.
            path.CloseFigure();

            return path;
        } // CreateRoundedPathWithCorners
        #endregion
    } // RoundedPathBuilder
} // ColorCycling
