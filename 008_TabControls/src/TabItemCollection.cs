using System;
using System.Collections;
namespace TabControls
{
	/// <summary>
	/// Adding a tab also adds it to the host Controls and lays out all tabs. Removing a tab also
	/// takes it out of Controls and keeps the selection on a tab that is left; no layout is done.
	/// </summary>
	public class TabItemCollection : CollectionBase
	{
		TabHost parent;
		public TabItemCollection(TabHost parent)
		{
			this.parent = parent;
		}
		// Gets or sets the tab page at the specified index.
		public TabItem this[int index]
		{
			get { return (TabItem)List[index]; }
			set { List[index] = value; }
		}

		// Adds a tab page to the collection.
		public int AddTab(TabItem value)
		{
			int retval = List.Add(value);
			return retval;
		}

		public void AddRange(TabItem[] values)
		{
			foreach (TabItem tabPage in values)
			{
				AddTab(tabPage);
			}
		}
		// Returns the index corresponding to the TabPage. It returns -1 if the
		// TabPage cannot be found.
		public int IndexOfTab(TabItem value)
		{
			return List.IndexOf(value);
		}

		// Inserts a TabPage to the specified indexed location.
		public void InsertTab(int index, TabItem value)
		{
			List.Insert(index, value);
		}
		// Delete TabPage
		public void RemoveTab(TabItem value)
		{
			List.Remove(value);
		}
		// Returns true / false indicating whether or contain the designated TabPage.
		public bool ContainsTab(TabItem value)
		{
			return List.Contains(value);
		}

		//Add to Controles of the TabControl Tab page.
		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			if (value is TabItem)
			{
				// An empty caption falls back to the control Name, so designer-added pages get a
				// visible label.
				if (((TabItem)value).Caption == "")
				{
					((TabItem)value).Caption = ((TabItem)value).Name;
				}
				parent.Controls.Add((TabItem)value);
				parent.LayoutTabs();
			}
		}
		//TabControl delete.
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);

			// The cast throws if a non-TabItem value was stored by bypassing the typed methods.
			if (parent.Controls.Contains((TabItem)value))
			{
				parent.Controls.Remove((TabItem)value);
			}
			// The selected tab keeps its selection; when it goes, the tab now in its place (or the
			// last one) is selected.
			if (index < parent.SelectedIndex)
				parent.SelectedIndex--;
			else if (index == parent.SelectedIndex)
			{
				parent.SelectedIndex = Math.Min(index, Count - 1);
				if (Count > 0)
					parent.ActivateTab(parent.SelectedIndex, false);
			}
		}
	}
}
