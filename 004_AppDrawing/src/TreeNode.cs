/*
 * A tree node holding a name, a tag object, an expanded flag and a parent link, with a child list
 * created on first use.
 */
namespace App.Drawing
{
	public class TreeNode
	{
		private object tag = null;
		private TreeNode parent = null;
		private string name;
		private bool expanded = false;
		private NodeCollection nodes = null;

		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		public TreeNode Parent
		{
			get { return this.parent; }
			// The setter only stores the link; it touches no child list.
			set { this.parent = value; }
		}
		
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}
		
		public bool IsExpanded
		{
			get { return this.expanded; }
			set { this.expanded = value; }
		}
		
		public NodeCollection Childs
		{
			get
			{
				if( this.nodes==null )
					this.nodes = new NodeCollection(this,4);
				return this.nodes;
			}
		}

		public TreeNode()
		{
		}
		public TreeNode(string name_)
			:this()
		{
			this.name = name_;
		}
		
		public TreeNode(string name_, object tag_)
			: this()
		{
			this.name = name_;
			this.tag = tag_;
		}
		
		public bool HasChildren()
		{
			// Reading Childs creates the list, so even this check allocates one.
			return Childs.Count>0;
		}
	}
}
