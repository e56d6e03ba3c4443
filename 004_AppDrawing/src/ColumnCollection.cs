/*
 * Keeps the column header buttons of a ListingControl and mirrors each insert and removal into the
 * listing's header controls. Insertions through Add, AddRange or Insert and removals through
 * Remove or RemoveAt reach the CollectionBase hooks below, which add or drop the button in
 * listing.Header and then repack the header. Add and Remove also raise Added and Removed after the
 * list has changed, with the column as sender; Insert raises Added with the collection itself as
 * sender.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace App.Drawing
{
	public class ColumnCollection : System.Collections.CollectionBase
	{
		private EventHandler added;
		private EventHandler removed;
		public event EventHandler Added
		{
			// Synchronized accessors lock the collection instance while a handler is combined into
			// or removed from the delegate.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				added+=value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				added-=value;
			}
		}
		public event EventHandler Removed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				removed+=value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				removed-=value;
			}
		}
		
		
		private ListingControl listing;
		
		public ColumnCollection(ListingControl listing_)
		{
			listing=listing_;
		}
		public ColumnHeaderButton Add(ColumnHeaderButton column)
		{
			List.Add (column);
			if( added!=null )
				added(column,new System.EventArgs());
			return column;
		}
		public void AddRange(ColumnHeaderButton[] columns)
		{
			foreach (ColumnHeaderButton item in columns)
				Add(item);
		}
		
		public void Remove(ColumnHeaderButton column)
		{
			List.Remove(column);
			if( removed!=null )
				removed(column,new System.EventArgs());
		}
		
		public void Insert(int index, ColumnHeaderButton column)
		{
			List.Insert (index, column);
			if( added!=null )
				added(this,new System.EventArgs());
		}
		
		public bool Contains(ColumnHeaderButton column)
		{
			return List.Contains(column);
		}
		
		public ColumnHeaderButton this[int index]
		{
			get { return List[index] as ColumnHeaderButton; }
		}
		
		public int IndexOf(ColumnHeaderButton column)
		{
			return List.IndexOf (column);
		}
		
		/// <summary>
		/// Compares button text without regard to case and returns the first matching index, or -1
		/// when no column matches.
		/// </summary>
		public int FindIndexByText(string text_)
		{
			for( int ii=0;ii<Count;ii++ )
			{
				ColumnHeaderButton col	= List[ii] as ColumnHeaderButton;
				if( CaseInsensitiveComparer.Default.Compare(col.Text,text_)==0)
					return ii;
			}
			return -1;
		}
		public int FindIndexByTitle(string field_)
		{
			for( int ii=0;ii<Count;ii++ )
			{
				ColumnHeaderButton col	= List[ii] as ColumnHeaderButton;
				if( CaseInsensitiveComparer.Default.Compare(col.Title,field_)==0)
					return ii;
			}
			return -1;
		}

		/// <summary>
		/// Summed width of the visible columns, as the list sums them.
		/// </summary>
		public int TotalWidth
		{
			get { return listing.List.TotalWidth(); }
		}

		protected override void OnInsertComplete(int index_,	object value_)
		{
			base.OnInsertComplete (index_, value_);
			listing.Header.Controls.Add((ColumnHeaderButton)value_);
			listing.PackHeaderControls();
		}

		protected override void OnRemoveComplete(int index_,object value_)
		{
			base.OnRemoveComplete (index_, value_);
			listing.Header.Controls.Remove((ColumnHeaderButton)value_);
			listing.PackHeaderControls();
		}

		/// <summary>
		/// Removing from the last index down runs OnRemoveComplete for each button, so each one
		/// leaves the header before the list is cleared; the Removed event is raised only by
		/// Remove.
		/// </summary>
		protected override void OnClear()
		{
			for( int ii=Count-1;ii>=0;ii-- )
				RemoveAt(ii);
			base.OnClear ();
		}
	}
}
