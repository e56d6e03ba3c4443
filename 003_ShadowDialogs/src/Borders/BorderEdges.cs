/*
 * Flags with four corner bits; sides, diagonals and All are unions of them.
 */
using System;

namespace Borders
{
    [Flags]
    public enum BorderEdges
    {
        None = 0,
        TopLeft = 1,
        TopRight = 2,
        Top = 3,
        BottomLeft = 4,
        BottomRight = 8,
        Bottom = 12,
        Right = 10,
        Left = 5,

        All = 15,
        /// <summary>
        /// TopLeft plus BottomRight (1 | 8).
        /// </summary>
        TLDiagonal = 9,
        BLDiagonal = 6
    }
}
