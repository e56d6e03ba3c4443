using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace TabControls
{
	/// <summary>
	/// Designer that lets the host hold child controls at design time, and selects a page when it
	/// is clicked.
	/// </summary>
	[DesignerAttribute(typeof(TabHost.TabHostDesigner))]
	public class TabHost : UserControl
	{
		#region Designer - Create Container
		//TabHostDesigner derives from the ParentControlDesigner class and inherits its behavior.
		//Adding code to override some of the behaviors that ParentControlDesigner provides.

		//This is the container Designer class
		public class TabHostDesigner : ParentControlDesigner
		{
			//Initialize : This is called immediately after the component is initialized.
			//usually occurs as a result of a component being added to a document.
			public override void Initialize(IComponent comp)
			{
				base.Initialize(comp);
				//Check the selected component to see what the designer designs.
				ISelectionService s = (ISelectionService)GetService(typeof(ISelectionService));

				if (s != null)
				{
					//The SelectionChanged Event of the ISelectionService object
					//Is being redirected to this class SelectionChanged
					s.SelectionChanged += new EventHandler(SelectionChanged);
				}
			}

			//Dispose : This is called when a component is disposed of.
			//usually occurs as a result of a component being removed from a document.
			protected override void Dispose(bool disposing)
			{
				if (disposing)
				{
					//Remove the selection handler.
					ISelectionService s =
						(ISelectionService)GetService(typeof(ISelectionService));

					if (s != null)
					{
						// A new delegate with the same target and method still removes the handler
						// that Initialize added.
						s.SelectionChanged -= new EventHandler(SelectionChanged);
					}

				}
				base.Dispose(disposing);
			}



			//Selects the tab page that was selected in the designer.
			private void SelectionChanged(object sender, EventArgs e)
			{

				ISelectionService s = (ISelectionService)sender;

				// A page selected in the designer is brought to the front, so its children can be
				// edited.
				if ((s.PrimarySelection) is TabItem)
				{
					TabItem ctrl = (TabItem)s.PrimarySelection;
					TabHost ctrlParent = (TabHost)ctrl.Parent;

					ctrlParent.SelectTabItem(ctrl);
				}
			}

			protected override bool DrawGrid
			{
				get { return true; }
			}

		} //End of TabHostDesigner
		#endregion Container - Create Container

		#region Properties Window Member Variables
		// Variables
		private IContainer components;
		private TabItemCollection Atab;
		/// <summary>
		/// These fields have confusing names. height is the first tab offset (TabHeight), post is
		/// the page top (TabGap), width is the header height and width_control is the tab spacing.
		/// </summary>
		private int height = 30;
		private int post = 10;
		private int x_control = 10;
		private int width = 20;
		private int width_control = 5;
		private TabSlopeStyle slope;
		private int x_currTabIndex = -1; //Index of the currently selected tab
		// Properties -> Property Window Variables
		private float angle = -90f;
		private Color borderColor = Color.Silver;
		private Color fillColor = Color.White;
		private Color textColor = Color.Black;
		private Color selectedColor = Color.MediumBlue;
		private float gradientPosition = 0.5f;
		private Color disabledColor = Color.Gray;
		private bool showBorder = true;
		// The variables associated with the Raise Tab event.
		private EventHandler tabSelected;
		#endregion Properties Window Member Variables

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "wdTabCtrl";
			this.ResumeLayout(false);
		}

		#region Construct
		//Constructor - Constructor
		public TabHost()
		{
			InitializeComponent();

			SetStyle(ControlStyles.UserPaint |
			ControlStyles.Selectable |
			ControlStyles.AllPaintingInWmPaint |
			ControlStyles.OptimizedDoubleBuffer, true);

			//Create the tab collection in the constructor.
			Atab = new TabItemCollection(this);//Tabpages
		}
		#endregion Construct

		#region Implementation - Create Domain Property
		//Collection of the tab pages.
		public TabItemCollection TabPages
		{
			get { return Atab; }
		}

		//Property Window - Position of the first tab
		public int TabHeight
		{
			get
			{
				return height;
			}
			set
			{
				height = value;
				Invalidate();
			}
		}

		//Property Window - Top position of the tab pages
		public int TabGap
		{
			get
			{
				return post;
			}
			set
			{
				post = value;
				Invalidate();
			}
		}

		//Property Window - Margin around the tab pages
		public new int Margin
		{
			get { return x_control; }
			set { x_control = value; Invalidate(); }
		}

		/// Property Window - tab header height
		public int HeaderHeight
		{
			get { return width; }
			set { width = value; LayoutTabs(); }
		}

		//Property Window - Space between the tabs
		public int TabOffset
		{
			get { return width_control; }
			set { width_control = value; LayoutTabs(); }
		}

		//Property Window - Direction of Slope
		public TabSlopeStyle SlopeStyle
		{
			get { return slope; }
			set { slope = value; Invalidate(); }
		}

		//Index of the currently selected tab.
		public int SelectedIndex
		{
			get { return x_currTabIndex; }
			set { x_currTabIndex = value; }
		}

		//Property Window - Angle of the gradient
		public float SlopeAngle
		{
			get { return angle; }
			set { angle = value; }
		}

		//Property Window - Gradient start color
		public Color BorderColor
		{
			get { return borderColor; }
			set { borderColor = value; }
		}

		//Property Window - Gradient end color
		public Color FillColor
		{
			get { return fillColor; }
			set { fillColor = value; }
		}

		//Property Window - Text color
		public Color TextColor
		{
			get { return textColor; }
			set { textColor = value; }
		}

		//Property Window - Text color of the tab under the mouse
		public Color SelectedColor
		{
			get { return selectedColor; }
			set { selectedColor = value; }
		}

		//Property Window - Position of the gradient blend
		public float GradientOffset
		{
			get { return gradientPosition; }
			set { gradientPosition = value; }
		}

		//Property Window - Outline color
		public Color DisabledColor
		{
			get { return disabledColor; }
			set { disabledColor = value; }
		}

		//Property Window - Show the tab outline
		public bool ShowBorder
		{
			get { return showBorder; }
			set { showBorder = value; }
		}
		#endregion Implementation - Create Domain Property

		//Method - override onResize event
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (TabPages != null && TabPages.Count > 0)
			{
				LayoutTabs();
				if (this.SelectedIndex != -1)
				{
					TabPages[this.SelectedIndex].Refresh();
				}
			}
		}

		//Override event using when loaded
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (TabPages.Count > 0)
			{
				SelectedIndex = 0;
				ActivateTab(SelectedIndex, false);
			}
		}

		//Draws a dashed border at design time and lays out the tabs.
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (DesignMode)
			{
				ControlPaint.DrawBorder(e.Graphics,
					ClientRectangle, Color.Gray, ButtonBorderStyle.Dashed);
			}
			// Layout runs on every paint. Each pass re-measures captions and rebuilds the page
			// regions.
			LayoutTabs();
		}

		//Positions and sizes all tab pages.
		internal void LayoutTabs()
		{
			int position;
			int width = 0;

			for (int i = 0; i < Atab.Count; i++)
			{
				TabItem p = Atab[i];

				// Tab X = first offset + spacing * index + sum of earlier widths. For example,
				// with offset 30, spacing 5 and two earlier tabs of 60 pixels each, the third tab
				// starts at 30 + 10 + 120 = 160.
				position = TabHeight + TabOffset * i + width;
				p.Location = new Point(Margin,
					TabGap);
				p.Size = new Size(Width - Margin * 2,
					Height - TabGap - Margin);

				// All pages share the same location and size, so only the one in front shows its
				// body. Other headers stay visible through their clipped regions.
				width += p.Initialize(position, HeaderHeight, SlopeStyle);
			}
		}

		//Execute the Tab Switching button
		internal void SelectTabItem(TabItem tab)
		{
			ActivateTab(Atab.IndexOfTab(tab), true);
		}

		//Switches to the tab at the index, optionally focusing it
		internal void ActivateTab(int index, bool focused)
		{
			// A disabled page is ignored: SelectedIndex, page order and the event stay unchanged.
			// An out-of-range index throws.
			if (TabPages[index].Enabled == true)
			{
				SelectedIndex = index;
				// The reverse pass brings lower indexes forward last, so page 0 ends on top. Then
				// the selected page is moved to the very front.
				for (int i = Atab.Count - 1; i >= 0; i--)
				{
					//Bring currently selected TabPage to the front of the display.
					TabPages[i].BringToFront();
					TabPages[i].RefreshHeader();
					if (i != SelectedIndex)
					{
						TabPages[i].SetControlsVisible = false;
						TabPages[i].TabStop = false;
					}
				}
				TabPages[SelectedIndex].BringToFront();
				if (focused)
				{
					TabPages[SelectedIndex].Focus();
				}
				// Only the selected page keeps visible children and a tab stop, so hidden pages
				// take no keyboard focus.
				TabPages[SelectedIndex].SetControlsVisible = true;
				TabPages[SelectedIndex].TabStop = true;
				TabPages[SelectedIndex].Refresh();
				// Raised on every successful activation, even when the same tab is selected again.
				OnTableChanged(EventArgs.Empty);
			}
		}

		//Defines a public method, which is used when referencing a TabControl
		public void SelectTab(int index)
		{
			ActivateTab(index, true);
		}

		//Define an event that sends a message to a component when the tab is selected.
		#region Event
		public event EventHandler TabSelected
		{
			add { tabSelected += value; }
			remove { tabSelected -= value; }
		}

		//Raise Tab event.
		private void OnTableChanged(EventArgs e)
		{
			if (this.tabSelected != null)
				tabSelected(this, e);
		}
		#endregion
	}

	public enum TabSlopeStyle
	{
		Square = 0, SlopeRight = 1, SlopeLeft = 2
	}
}
