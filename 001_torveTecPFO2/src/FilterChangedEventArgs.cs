using System;

namespace torveTec.PFO2
{
    /// <summary>
    /// Asks the report for the filter clause of the filter panel's rows.
    /// </summary>
    public class FilterChangedEventArgs : EventArgs
    {
        private string filterText;

        public string FilterText
        {
            get { return filterText; }
            set { filterText = value; }
        }
    }
}
