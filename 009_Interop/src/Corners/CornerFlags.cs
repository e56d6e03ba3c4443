/*
 * Bit flags choosing which rectangle corners are rounded: single corners are bits 1, 2, 4 and 8,
 * and the named sides, diagonals and All combine them.
 */
using System;
using Palette;

namespace Corners
{
    /// <summary>
    /// 圆角方式。
    /// </summary>
    [Flags]
    public enum CornerFlags
    {
        None = 0,
        TopLeft = 1,
        TopRight = 2,
        Top = TopLeft | TopRight,
        BottomLeft = 4,
        BottomRight = 8,
        Bottom = BottomLeft | BottomRight,
        Right = TopRight | BottomRight,
        Left = TopLeft | BottomLeft,
        All = Top | Bottom,
        TLDiagonal = TopLeft | BottomRight,
        BLDiagonal = TopRight | BottomLeft
    } 
}
