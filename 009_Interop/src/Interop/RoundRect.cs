/*
 * Builds a closed GraphicsPath for a rectangle inset by a margin. Each corner selected in
 * CornerFlags gets a quarter-circle arc, and the others stay square. The corners are visited
 * clockwise from top-left, and the shorter overloads fill in all corners and a margin of 1.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Corners;

namespace Interop
{
    /// <summary>
    /// 生成圆角矩形路径。
    /// </summary>
    public abstract class RoundRect
    {
        protected RoundRect()
        {
        }

        /// <summary>
        /// 按指定圆角半径、边距和圆角方式生成路径。
        /// </summary>
        /// <param name="rect">矩形区域。</param>
        /// <param name="radius">圆角半径。</param>
        /// <param name="margin">向内收缩的边距。</param>
        /// <param name="corners">圆角方式。</param>
        /// <returns>闭合的路径。</returns>
        public static GraphicsPath CreatePath(RectangleF rect, int radius, int margin, CornerFlags corners)
        {
            // Within one figure, GraphicsPath joins each new arc or line to the previous end
            // point, so the straight sides between corners appear without being added explicitly.
            GraphicsPath path = new GraphicsPath();
            float left = rect.X + margin;
            float top = rect.Y + margin;
            float right = rect.X + rect.Width - margin;
            float bottom = rect.Y + rect.Height - margin;
            // Example: rect (0, 0, 100, 50), radius 10 and margin 1 give left 1, top 1, right 99,
            // bottom 49 and diameter 20, so the top-left arc sits in box (1, 1, 20, 20) and the
            // top-right arc in (79, 1, 20, 20).
            int diameter = radius * 2;

            if ((corners & CornerFlags.TopLeft) != 0)
            {
                // Angles run clockwise from the positive x axis, so the sweep from 180 to 270 goes
                // from the left side up to the top.
                path.AddArc(new RectangleF(left, top, diameter, diameter), 180f, 90f);
            }
            else
            {
                // A square corner is a zero-length line at the corner point, which forces the
                // outline through that exact point.
                path.AddLine(new PointF(left, top), new PointF(left, top));
            }

            if (rect.Width / 2f > left + radius)
            {
                path.AddLine(new PointF(left + radius, top), new PointF(right - radius, top));
            }

            if ((corners & CornerFlags.TopRight) != 0)
            {
                path.AddArc(new RectangleF(right - diameter, top, diameter, diameter), 270f, 90f);
            }
            else
            {
                path.AddLine(new PointF(right, top), new PointF(right, top));
            }

            if ((corners & CornerFlags.BottomRight) != 0)
            {
                path.AddArc(new RectangleF(right - diameter, bottom - diameter, diameter, diameter), 0f, 90f);
            }
            else
            {
                path.AddLine(new PointF(right, bottom), new PointF(right, bottom));
            }

            if ((corners & CornerFlags.BottomLeft) != 0)
            {
                path.AddArc(new RectangleF(left, bottom - diameter, diameter, diameter), 90f, 90f);
            }
            else
            {
                path.AddLine(new PointF(left, bottom), new PointF(left, bottom));
            }

            // Closing the figure draws the left side back to the start; the caller owns the
            // returned path and disposes it.
            path.CloseFigure();
            return path;
        }

        public static GraphicsPath CreatePath(RectangleF rect, int radius, int margin)
        {
            return CreatePath(rect, radius, margin, CornerFlags.All);
        }

        public static GraphicsPath CreatePath(RectangleF rect, int radius)
        {
            return CreatePath(rect, radius, 1, CornerFlags.All);
        }

        public static GraphicsPath CreatePath(Rectangle rect, int radius)
        {
            return CreatePath(new RectangleF(rect.X, rect.Y, rect.Width, rect.Height), radius, 1, CornerFlags.All);
        }
    }
}
