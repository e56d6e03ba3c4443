namespace BarCharts
{
    #region namespace using

    using System;

    #endregion ;

    public delegate void SelectionChangedHandler(object sender, SelectionEventArgs e);

    /// <summary>
    /// Raised when a bar of a TripleBarChart is clicked.
    /// </summary>
    public class SelectionEventArgs: EventArgs
    {
        private BarItem m_Item;
        private bool m_bolIncome;

        public SelectionEventArgs(BarItem item, bool isIncome)
        {
            m_Item = item;
            m_bolIncome = isIncome;
        }

        public BarItem Item
        {
            get { return m_Item; }
        }

        /// <summary>
        /// True when the left (Value1) bar of the group was clicked, false for the right one.
        /// </summary>
        public bool IsIncome
        {
            get { return m_bolIncome; }
        }
    }
}
