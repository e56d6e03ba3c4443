/*
 * Shifts a color's RGB channels toward black or white by a fraction while keeping its alpha.
 */
using System.Drawing;

namespace MapiMail
{
    public class ColorHelper
    {
        public static readonly float DarkenAmount =.3f;

        public static readonly float LightenAmount =.5f;

        public static Color AdjustBrightness(Color c, float d)
        {
            if (d == 0.0f)
            {
                return c;
            }
            else
            {
                float r = (float)c.R;
                float g = (float)c.G;
                float b = (float)c.B;
                // Negative d scales each channel by 1 + d: d = -0.3 turns 200 into 140.
                if (d < 0.0f)
                {
                    d = 1f + d;
                    r *= d;
                    g *= d;
                    b *= d;
                }
                else
                {
                    // Positive d moves each channel that fraction of the way to 255: d = 0.5 turns
                    // 100 into 177.5, truncated to 177; d outside -1..1 yields channels beyond
                    // 0..255, which FromArgb rejects with an ArgumentException.
                    r = (255 - r) * d + r;
                    g = (255 - g) * d + g;
                    b = (255 - b) * d + b;
                }
                return Color.FromArgb((int)c.A, (int)r, (int)g, (int)b);
            }
        }

    }
}
