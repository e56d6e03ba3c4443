/*
 * A typed CollectionBase list of ItemBase objects; each method forwards to the inner list with no
 * events or checks.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace App.Drawing
{
	public class ItemCollection: System.Collections.CollectionBase
	{
		public ItemBase Add(ItemBase item)
		{
			List.Add (item);
			return item;
		}
		public void AddRange(ItemBase[] items)
		{
			foreach (ItemBase item in items)
				Add(item);
		}
		
		public void Remove(ItemBase item)
		{
			List.Remove(item);
		}
		
		public void Insert(int index, ItemBase item)
		{
			List.Insert (index, item);
		}
		
		public bool Contains(ItemBase item)
		{
			return List.Contains(item);
		}
		
		public ItemBase this[int index]
		{
			// Returns null if the slot holds something other than an ItemBase; an index out of
			// range throws.
			get { return List[index] as ItemBase; }
		}
		
		public int IndexOf(ItemBase item)
		{
			return List.IndexOf (item);
		}
	}
}
