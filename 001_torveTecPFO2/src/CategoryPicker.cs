/*
 * A report picker that keeps a list of chosen category ids and lets the user tick categories in a
 * pop-up checked list opened under the pick button. From that list it builds the display text, a
 * row filter on CAT, and a comma-separated saved value. The id -2 stands for the uncategorised
 * entry and maps to "CAT IS NULL". ParseAccountId rebuilds the list from the saved value.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    /// <summary>
    /// Chooses any number of categories for a report; -2 stands for transactions without a category.
    /// The filter is "(CAT IN (...) OR CAT IS NULL)", or null when nothing is chosen.
    /// </summary>
    public class CategoryPicker : ReportPickerBase
    {
        /// <summary>
        /// Boxed ints, in the order they were checked; -2 may appear next to real category ids.
        /// </summary>
        private ArrayList categories = new ArrayList();

        public CategoryPicker()
        {
            mainHeaderBar1.SetCaption("&Categories");
            Name = "RptPickerCategory";
        }

        /// <summary>
        /// Ids of the chosen categories
        /// </summary>
        internal ArrayList Categories
        {
            get { return categories; }
            set { categories = value; }
        }

        protected override void OnPickClicked()
        {
            Form popup = new Form();
            CheckedListBox list = new CheckedListBox();
            Button ok = new Button();
            popup.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            popup.StartPosition = FormStartPosition.Manual;
            Point location = PointToScreen(pickButton.Location);
            popup.Location = new Point(location.X, location.Y + pickButton.Height);
            popup.ClientSize = new Size(220, 250);
            list.CheckOnClick = true;
            list.SetBounds(0, 0, 220, 220);
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(145, 224, 70, 23);
            popup.AcceptButton = ok;
            popup.Controls.Add(list);
            popup.Controls.Add(ok);

            // The same list fills the check boxes and is read back, so each CheckedIndices entry
            // indexes straight into items.
            ArrayList items = AllCategories();
            foreach (SortItem item in items)
            {
                // Ticks the categories that are already chosen, so reopening the pop-up shows the
                // current choice.
                list.Items.Add(item.Text, categories.Contains(item.Order));
            }
            if (popup.ShowDialog() == DialogResult.OK)
            {
                // The choice is replaced only on OK; closing the pop-up any other way keeps the
                // previous list and display text.
                categories = new ArrayList();
                foreach (int index in list.CheckedIndices)
                {
                    categories.Add(((SortItem)items[index]).Order);
                }
                UpdateDisplayText();
            }
            popup.Dispose();
            // The base handler runs whether or not the choice changed.
            base.OnPickClicked();
        }

        /// <summary>
        /// Categories as "Parent:Child" in name order, then the uncategorised entry
        /// </summary>
        private ArrayList AllCategories()
        {
            ArrayList items = new ArrayList();
            foreach (DataRowView view in new DataView(DataSource.Category, "", "NAME", DataViewRowState.CurrentRows))
            {
                items.Add(new SortItem(GetName((CategorySelection.AccountRow)view.Row), ((CategorySelection.AccountRow)view.Row).Id));
            }
            items.Sort(new SortItemComparer());
            // Added after sorting so the uncategorised entry is always last.
            items.Add(new SortItem(Localizer.UncategorisedLabel, -2));
            return items;
        }

        private string GetName(CategorySelection.AccountRow row)
        {
            // A ParentId of -1 marks a top-level category, and a parent that FindById doesn't
            // return also leaves the bare name; otherwise the result is "Parent:Child".
            CategorySelection.AccountRow parent = row.ParentId == -1 ? null : DataSource.Category.FindById(row.ParentId);
            return parent == null ? row.Name : string.Format("{0}:{1}", parent.Name, row.Name);
        }

        private void UpdateDisplayText()
        {
            ArrayList names = new ArrayList();
            foreach (int id in categories)
            {
                // Both -2 and an id no longer found in the table show the uncategorised label.
                CategorySelection.AccountRow row = id == -2 ? null : DataSource.Category.FindById(id);
                names.Add(row == null ? Localizer.UncategorisedLabel : GetName(row));
            }
            SetDisplayText(string.Join(", ", (string[])names.ToArray(typeof(string))));
        }

        protected override string FormatDisplayText()
        {
            if (categories.Count == 0)
                return null;

            ArrayList ids = new ArrayList();
            foreach (int id in categories)
            {
                if (id != -2)
                    ids.Add(id.ToString());
            }
            // Example: categories 3, -2, 7 give ids "3","7" and inList "CAT IN (3,7)"; because -2
            // is present the result is "(CAT IN (3,7) OR CAT IS NULL)". With only -2 chosen the
            // result is "CAT IS NULL".
            string inList = string.Format("CAT IN ({0})", string.Join(",", (string[])ids.ToArray(typeof(string))));
            if (!categories.Contains(-2))
                return inList;
            return ids.Count == 0 ? "CAT IS NULL" : string.Format("({0} OR CAT IS NULL)", inList);
        }

        protected override void ClearCategories()
        {
            categories = new ArrayList();
            SetDisplayText("");
        }

        protected override string FormatValueText()
        {
            ArrayList ids = new ArrayList();
            foreach (int id in categories)
                ids.Add(id.ToString());
            // Unlike the filter, this keeps -2, so the choice 3, -2, 7 saves as "3,-2,7" and
            // restores intact.
            return string.Join(",", (string[])ids.ToArray(typeof(string)));
        }

        protected override void ParseAccountId(string data)
        {
            categories = new ArrayList();
            // Null reads as empty; empty or non-numeric parts are skipped, so "" restores no
            // categories, and int.TryParse accepts "-2".
            foreach (string part in (data ?? "").Split(','))
            {
                int id;
                if (int.TryParse(part, out id))
                    categories.Add(id);
            }
            UpdateDisplayText();
        }
    }
}
