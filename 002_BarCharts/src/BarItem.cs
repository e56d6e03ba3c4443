namespace BarCharts
{
    #region namespace using

    using System.Drawing;

    #endregion ;

    /// <summary>
    /// One group of the TripleBarChart: a label and two values, drawn as a left (Value1) and a
    /// right (Value2) bar. The chart stores where it drew each bar, for mouse hit testing.
    /// </summary>
    public class BarItem
    {
        private string m_Label;
        private double m_Value1;
        private double m_Value2;
        private RectangleF m_TopRect;
        private RectangleF m_BottomRect;

        public BarItem(string label, double value1, double value2)
        {
            m_Label = label;
            m_Value1 = value1;
            m_Value2 = value2;
        }

        public string Label
        {
            get { return m_Label; }
        }

        public double Value1
        {
            get { return m_Value1; }
        }

        public double Value2
        {
            get { return m_Value2; }
        }

        /// <summary>
        /// Bounds of the left (Value1) bar, relative to the zero line.
        /// </summary>
        public RectangleF TopRect
        {
            get { return m_TopRect; }
            set { m_TopRect = value; }
        }

        /// <summary>
        /// Bounds of the right (Value2) bar, relative to the zero line.
        /// </summary>
        public RectangleF BottomRect
        {
            get { return m_BottomRect; }
            set { m_BottomRect = value; }
        }
    }
}
