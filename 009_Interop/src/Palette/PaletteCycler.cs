/*
 * Supplies colors from a fixed 28-entry palette, either by index with wrap-around or in rotation
 * through a cursor. The cursor is per-instance state: every NextIndex or ActiveColor read advances
 * it, and the NextIndex setter, SeekTo and Reset set it. SharedColor rotates through the lazily
 * created shared instance.
 */
using System.Drawing;

namespace Palette
{
    public class PaletteCycler
    {


        #region Singleton实现

        /// <summary>
        /// Created on the first Instance read and reused on every later one.
        /// </summary>
        static PaletteCycler instance = null;

        public static PaletteCycler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PaletteCycler();
                }

                return instance;
            }
        }
        #endregion

        /// <summary>
        /// 用来产生Color普通方案。
        /// </summary>
        public readonly static Color[] palette =
        {
            Color.LightSalmon,
            Color.LightSteelBlue,
            Color.Gold,
            Color.DarkSeaGreen,
            Color.Plum,
            Color.LemonChiffon,
            Color.SteelBlue,
            Color.Yellow,
            Color.MistyRose,
            Color.MediumSeaGreen,

            Color.PowderBlue,
            Color.Red,
            Color.Goldenrod,
            Color.ForestGreen,
            Color.Indigo,

            Color.PapayaWhip,
            Color.Coral,
            Color.LightSlateGray,
            Color.Goldenrod,
            Color.Teal,

            Color.PowderBlue,
            Color.Orange,
            Color.PaleGreen,
            Color.LavenderBlush,
            Color.LightGray,

            Color.Tomato,
            Color.Linen,
            Color.Honeydew,
        };

        /// <summary>
        /// 返回指定编号的颜色。
        /// </summary>
        /// <param name="i">颜色编号。</param>
        /// <returns>总是从调色板返回一种Color。
        /// <para>若编号大于palette的成员个数则使颜色首尾相接，轮询返回。</para></returns>
        public Color ColorAt(int i)
        {
            // 如果大于了，则变成循环的方式前进
            if (i >= palette.Length)
            {
                // Example: i of 30 becomes 30 % 28 = 2, which is Gold; negative indexes are not
                // wrapped.
                i %= palette.Length;
            }

            return palette[i];
        }

        /// <summary>
        /// 从颜色中轮询出一种。
        /// </summary>
        public Color ActiveColor
        {
            get
            {
                // Each read moves the rotation forward by one, so successive reads return
                // successive palette entries.
                return palette[this.NextIndex];
            }
        }

        protected int cursor = 0;

        /// <summary>
        /// 指向下一种将要使用的Color的指针(索引)。
        /// <para>当超过调色板的颜色个数时，它会自动还原。
        /// </para>
        /// </summary>
        public int NextIndex
        {
            get
            {
                // The reset happens before returning, so after index 27 is returned the cursor
                // holds 28 and the next read returns 0. A stored value at or past the end is reset
                // to 0 rather than wrapped by modulo, and a negative one is returned as is.
                if (cursor >= palette.Length)
                {
                    cursor = 0;
                }

                return cursor++;
            }
            set
            {
                // Neither this setter nor SeekTo checks the range; values at or past the end are
                // dealt with only on the next get.
                cursor = value;
            }
        }

        /// <summary>
        /// 将颜色索引复位到初始值。
        /// </summary>
        public void Reset()
        {
            cursor = 0;
        }

        /// <summary>
        /// 将指定的颜色索引代入。
        /// <para>应该与ColorAt(int i)的颜色一致。
        /// </para>
        /// </summary>
        /// <param name="i">颜色索引。</param>
        public void SeekTo(int i)
        {
            cursor = i;
        }

        public static Color SharedColor
        {
            get
            {
                // Each read advances the shared instance's cursor.
                return Instance.ActiveColor;
            }
        }
    }
}
