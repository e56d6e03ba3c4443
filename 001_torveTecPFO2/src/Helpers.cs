/*
 * SortItem pairs a text with an order number, and SortItemComparer orders such items by text for
 * non-generic sorting.
 */
using System; 
using System.Collections; 

namespace torveTec.PFO2 {

    internal class SortItem {
        internal string Text;
        internal int Order;

        internal SortItem(string t, int i) {
            this.Text = t;
            this.Order = i;
        }
    }

    public class SortItemComparer : IComparer {
        int IComparer.Compare(Object x, Object y) {
            SortItem ix = x as SortItem;
            SortItem iy = y as SortItem;
            // Uses culture-sensitive string comparison; Order plays no part.
            return ix.Text.CompareTo(iy.Text);
        }
    }

}
