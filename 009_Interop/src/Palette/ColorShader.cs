/*
 * Lightens or darkens a color by scaling its RGB channels while keeping alpha.
 */
using System.Drawing;

namespace Palette
{
    public class ColorShader
    {
        public static readonly float LightenFactor = 0.3f;
        public static readonly float DarkenFactor = 0.5f;

        /// <summary>
        /// 通过指定颜色和指定明暗值生成一个新颜色。
        /// </summary>
        /// <param name="baseColor">基础颜色。</param>
        /// <param name="percent">明暗正负比率，范围-1F - 1F。负数则是暗色。</param>
        /// <returns>生成的新颜色。</returns>
        public static Color Shade(Color baseColor, float percent)
        {
            if (percent == 0f)
            {
                return baseColor;
            }

            float red = (float)baseColor.R;
            float green = (float)baseColor.G;
            float blue = (float)baseColor.B;

            // A negative percent scales each channel toward black, and a positive one moves it
            // that fraction of the way to 255. For R 100, -0.5 gives 50 and 0.5 gives 177 after
            // truncation.
            if (percent < 0f)
            {
                percent = 1f + percent;
                red *= percent;
                green *= percent;
                blue *= percent;
            }
            else
            {
                red = (255f - red) * percent + red;
                green = (255f - green) * percent + green;
                blue = (255f - blue) * percent + blue;
            }

            // A percent outside -1 to 1 yields channels outside 0 to 255, which Color.FromArgb
            // rejects with an ArgumentException.
            return Color.FromArgb((int)baseColor.A, (int)red, (int)green, (int)blue);
        }

    }
}
