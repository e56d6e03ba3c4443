namespace BarCharts
{
    #region namespace using

    using System.Windows.Forms;

    #endregion ;

    /// <summary>
    /// The legend panel that floats over a chart. The chart creates it, colours it and lets the
    /// user drag it about.
    /// </summary>
    public class Floater: Panel
    {
    }
}
