using ShadowDialogs;

namespace torveTec.PFO2
{
    public partial class ReportPickerBase
    {
        /// <summary>
        /// Titled frame around the picker's button and text; subclasses set its caption.
        /// </summary>
        protected TitledGroupBox mainHeaderBar1;
    }
}
