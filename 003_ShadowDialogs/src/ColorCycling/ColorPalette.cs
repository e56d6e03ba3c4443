using System;
using System.Drawing;

namespace ColorCycling
{
    /// <summary>
    ///     The class ColorPalette encapsulates a pool of colours.
    ///     Single instance of the class is cached.
    /// </summary>
    public class ColorPalette
    {
        /// <summary>
        ///     A pool of colours.
        /// </summary>
        public static readonly Color[] Palette = new Color[]{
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
        /// This static holds the shared instance. It is created lazily and without locking, so it
        /// is meant for use from a single thread.
        /// </summary>
        private static ColorPalette _this;
        private int _nextColour = 0;

        /// <summary>
        ///     Creates new instance of ColorPalette class.
        /// </summary>
        public ColorPalette()
        {
        }

        /// <summary>
        ///     Gets a reference to an instance of ColorPalette class. The reference remains cached
        ///     during all the subsequent calls.
        /// </summary>
        public static ColorPalette Instance
        {
            get
            {
                // The instance is created on first access. The constructor is public, so separate
                // instances with their own cursors can also exist.
                if (_this == null)
                    _this = new ColorPalette();
                return _this;
            } // get
        } // Instance

        /// <summary>
        ///     Allows to get colour by its index.
        /// </summary>
        /// <param name="index">Index of the colour.</param>
        /// <returns>Colour instance addressed by the passed index.</returns>
        public Color ColorAt(int index)
        {
            // Wraps round the pool: with 28 colours, index 30 and index 58 both give colour 2. A
            // negative index still falls outside the array.
            if (index >= Palette.Length)
                index = index % Palette.Length;
            return Palette[index]; 
        } // ColorAt

        /// <summary>
        ///     Gets the next colour index and advances it.
        /// </summary>
        public int NextIndex
        {
            get
            {
                // The cursor is reset lazily, at read time. After SetIndex or JumpTo with a value
                // past the end, the next read returns colour 0.
                if (_nextColour >= Palette.Length)
                    _nextColour = 0;
                // Returns the current index and then advances it, so consecutive calls give 0, 1,
                // 2 and so on.
                return _nextColour++;
            } // get
        } // NextIndex

        /// <summary>
        ///     Sets the next colour index.
        /// </summary>
        /// <param name="index">New index value.</param>
        public void SetIndex(int index)
        {
            _nextColour = index;
        } // SetIndex

        /// <summary>
        ///     Gets the next colour from the palette.
        /// </summary>
        public Color NextColour
        {
            get
            {
                // Advances the cursor as a side effect. Reading this property twice gives two
                // different colours.
                return Palette[NextIndex];
            }
        }

       /// <summary>
        ///     Allows to set next colour index.
        /// </summary>
        /// <param name="next">New index value.</param>
        public void JumpTo(int next)
        {
            _nextColour = next; 
        } // JumpTo

        /// <summary>
        ///     Gets the next colour from the shared palette.
        /// </summary>
        public static Color SharedColor
        {
            // Every caller shares one cursor, so reads from anywhere in the application interleave
            // through the palette.
            get { return ColorPalette.Instance.NextColour; }
        }


        /// <summary>
        ///     Resets next colour value to zero.
        /// </summary>
        public void Reset()
        {
            _nextColour = 0; 
        } // Reset
    } // ColorPalette
} // ColorCycling
