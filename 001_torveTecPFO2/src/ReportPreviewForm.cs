using System.Windows.Forms;

namespace torveTec.PFO2
{
    /// <summary>
    /// Print preview of the current report; its toolbar prints it.
    /// </summary>
    public class ReportPreviewForm : PrintPreviewDialog
    {
    }
}
