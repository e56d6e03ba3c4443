using System.Drawing.Drawing2D;

namespace torveTec.PFO2 {
public partial class DropDownPanel {
        /// <summary>
        /// The header outline, rounded by TextPadding at the corners ArrowPlacement names. Built
        /// from the header bounds of the current paint and kept until ResetPathCache drops it.
        /// </summary>
        protected GraphicsPath BackgroundPath
        {
            get {
                if (backgroundPath == null) {
                    backgroundPath = ColorCycling.RoundedPathBuilder.CreateRoundedPathWithCorners(headerBounds, TextPadding, 0, ArrowPlacement);
                }
                return backgroundPath;
            }
        }
    }
}
