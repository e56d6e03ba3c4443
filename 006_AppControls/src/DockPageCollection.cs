/*
 * Holds the TabPages of one TabStrip and wires each inserted page into it. The page's Strip is
 * set, and its Header gets a dock side from the strip's type. The page then joins POut and its
 * Header joins Bar.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace App.Controls
{
	public class DockPageCollection : CollectionBase
	{
		private TabStrip TargetPO;

		public DockPageCollection(TabStrip PO)
		{
			TargetPO = PO;
		}

		public TabPage this[int index]
		{
			get { return (TabPage)this.List[index]; }
			set { this.List[index] = value; }
		}

		public int Add(TabPage value)
		{
			int i = this.List.Add(value);
			return i;
		}

		public void AddRange(TabPage[] value)
		{
			foreach (TabPage i in value)
			{
				this.Add(i);
			}
		}

		public int IndexOf(TabPage value)
		{
			return this.List.IndexOf(value);
		}

		public void Insert(int index, TabPage value)
		{
			this.List.Insert(index, value);
		}

		public void Remove(TabPage value)
		{
			this.List.Remove(value);
		}

		public bool Contains(TabPage value)
		{
			return this.List.Contains(value);
		}

		protected override void OnInsertComplete(int index, Object value)
		{
			base.OnInsertComplete(index, value);
			// Strip types are tested in order Left, Bottom, then SlideTabStrip (Right); any other
			// type leaves the header's side unchanged. LayoutTabs runs after both controls are
			// added.
			if (value is TabPage)
			{
				TabPage ComboPO = value as TabPage;
				ComboPO.Strip = TargetPO;
				if (TargetPO is LeftDockPanel)
				{
					ComboPO.Header.SetDockSide(DockSide.Left);
				}
				else if (TargetPO is BottomDockPanel)
				{
					ComboPO.Header.SetDockSide(DockSide.Bottom);
				}
				else if (TargetPO is SlideTabStrip)
				{
					ComboPO.Header.SetDockSide(DockSide.Right);
				}
				TargetPO.POut.Controls.Add(ComboPO);
				TargetPO.Bar.Controls.Add(ComboPO.Header);
				TargetPO.LayoutTabs();
			}
		}

		protected override void OnRemoveComplete(int index, Object value)
		{
			base.OnRemoveComplete(index, value);
			// Controls are removed only if the page is still among POut's children, so a page
			// already taken off POut is skipped.
			if (TargetPO.POut.Controls.Contains((TabPage)value))
			{
				TargetPO.Bar.Controls.Remove(((TabPage)value).Header);
				TargetPO.POut.Controls.Remove((TabPage)value);
			}
		}
	}
}
