namespace BarCharts
{
    #region namespace using

    using System;

    #endregion ;

    public delegate void ItemClickHandler(object sender, ItemClickEventArgs e);

    /// <summary>
    /// Raised for the bar under the mouse. A handler may set the text the chart shows as its
    /// tooltip.
    /// </summary>
    public class ItemClickEventArgs: EventArgs
    {
        private int m_Index;
        private string m_ToolText;

        public ItemClickEventArgs(int index)
        {
            m_Index = index;
        }

        /// <summary>
        /// Position of the bar in the series the chart was loaded with.
        /// </summary>
        public int Index
        {
            get { return m_Index; }
        }

        public string ToolText
        {
            get { return m_ToolText; }
        }

        public void SetText(string text)
        {
            m_ToolText = text;
        }
    }
}
