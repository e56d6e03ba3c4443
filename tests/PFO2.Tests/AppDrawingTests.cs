/*
 * Exercises the ListingControl grid, its VirtualListBox rows, its ColumnHeaderButton headers and
 * the TreeListView built on them, each inside a shown form. Show gives every grid two columns, 120
 * and 80 px wide, and the requested number of rows. Raise and Click call the protected mouse and
 * key handlers directly, so no real input is needed. HoldCtrl is the exception: it sends a real
 * Ctrl key through the X server so that Control.ModifierKeys sees it. The tests then check layout,
 * selection, scrolling, column resizing, cell controls and tree editing through the grid's
 * members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using App.Drawing;
using Xunit;
using TreeNode = App.Drawing.TreeNode;

namespace PFO2.Tests
{
    public class AppDrawingTests : UiTest
    {
        /// <summary>Shows the control in a form, 300x200, with a Name (120) and an Amount (80) column.</summary>
        static T Show<T>(T grid, int rows) where T : ListingControl
        {
            // At 300 px wide, the grid leaves 100 px to the right of its 200 px of columns, where
            // a click hits no row.
            grid.Size = new Size(300, 200);
            grid.Columns.Add(new ColumnHeaderButton("Name", "Name", true, true, true, 120, StringAlignment.Near));
            grid.Columns.Add(new ColumnHeaderButton("Amount", "Amount", true, true, true, 80, StringAlignment.Far));
            for (int i = 0; i < rows; i++)
                grid.Items.Add(new ItemBase("Row " + i));
            Form form = new Form();
            form.Controls.Add(grid);
            // The form is shown so that the controls get handles and can paint.
            form.Show();
            return grid;
        }

        /// <summary>Calls a protected handler, such as OnMouseDown or OnKeyDown, as the window would.</summary>
        static void Raise(Control c, string handler, EventArgs e)
        {
            // The method is looked up on Control, so a derived control's override is the one that
            // runs; each handler takes the event args as its only argument.
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
        }

        static void Click(ListingControl grid, int x, int row)
        {
            // The y value, row * ListItemHeight + 5, puts the pointer 5 px into the given row; a
            // row number past the last item lands below the rows.
            Raise(grid.List, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, row * grid.ListItemHeight + 5, 0));
            Raise(grid.List, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, row * grid.ListItemHeight + 5, 0));
        }

        [Fact]
        public void ListingPacksItsColumnsAndPaintsEachVisibleRow()
        {
            ListingControl grid = Show(new ListingControl(), 3);
            List<int> painted = new List<int>();
            grid.ColumnItemPaint += delegate(object s, DrawItemEventArgs e) { painted.Add(e.Index); };
            // Refresh paints at once, so the handler has been called for each visible row before
            // the asserts run.
            grid.List.Refresh();

            // Columns pack from left to right with no gap: the second starts 120 px after the
            // first, and ColumnsWidth is 120 + 80 = 200.
            Assert.Equal(120, grid.Columns[1].Left - grid.Columns[0].Left);
            Assert.Equal(200, grid.ColumnsWidth);
            Assert.Equal(new[] { 0, 1, 2 }, painted.ToArray());
            // CalculateColumnRect maps a row's rectangle onto one column: x is 0 + 120, y and
            // height come from the row, and the width is the column's 80 px.
            Assert.Equal(new Rectangle(120, 0, 80, 18), grid.CalculateColumnRect(1, new Rectangle(0, 0, 300, 18)));
        }

        [Fact]
        public void ClickSelectsTheRowAndRaisesTheListEvents()
        {
            ListingControl grid = Show(new ListingControl(), 5);
            int changes = 0, clicked = -1;
            grid.SelectionChanged += delegate { changes++; };
            // ListBoxClick reports the clicked row index in Delta.
            grid.ListBoxClick += delegate(object s, TreeMouseEventArgs e) { clicked = e.Delta; };

            Click(grid, 10, 2);
            Assert.Equal(2, grid.SelectedIndex);
            Assert.Equal(2, clicked);
            Assert.True(changes > 0);

            // Past the visible columns no row is hit and the selection is cleared.
            Click(grid, 250, 3);
            // x 250 lies past the 200 px of columns, so the click clears the selection instead of
            // choosing row 3.
            Assert.Equal(-1, grid.SelectedIndex);
        }

        [Fact]
        public void SkipRowsAreNeitherClickedNorReachedByKeys()
        {
            ListingControl grid = Show(new ListingControl(), 4);
            // Row 1 is marked as a skip row.
            grid.Items[1].Kind = RowFlags.SkipItem;
            Click(grid, 10, 0);
            // Clicking row 1 leaves row 0 selected, and the Down key from row 0 steps over row 1
            // to row 2.
            Click(grid, 10, 1);
            Assert.Equal(0, grid.SelectedIndex);
            Raise(grid.List, "OnKeyDown", new KeyEventArgs(Keys.Down));
            Assert.Equal(2, grid.SelectedIndex);
        }

        [Fact]
        public void ScrollsToARowPastTheFirstPageAndKeysScrollBack()
        {
            ListingControl grid = Show(new ListingControl(), 40);
            // The grid scrolls to row 30 of 40 and selects it. The asserts check that the row lies
            // wholly inside the client area and is hit at its own y.
            grid.ScrollToItem(30, true);
            Rectangle row = grid.List.GetItemBounds(30);
            Assert.Equal(30, grid.SelectedIndex);
            Assert.InRange(row.Y, 0, grid.List.ClientSize.Height - row.Height);
            Assert.Equal(30, grid.GetItemIndexAt(10, row.Y + 1));

            // Up above the top row scrolls back one row at a time, from the position the bar keeps.
            int top = grid.GetItemIndexAt(10, 1);
            // With the top visible row selected, the next Up key has to move past the top edge.
            grid.SelectedIndex = top;
            Raise(grid.List, "OnKeyDown", new KeyEventArgs(Keys.Up));
            Assert.Equal(top - 1, grid.GetItemIndexAt(10, 1));
            Raise(grid.List, "OnKeyDown", new KeyEventArgs(Keys.Home));
            Assert.Equal(0, grid.GetItemIndexAt(10, 1));
            // Home brings both the first visible row and the scroll position back to 0.
            Assert.Equal(0, grid.List.ScrollPosition());
        }

        [Fact]
        public void TheRowsFollowTheScrollBarToTheLastRowAndTheHeaderFollowsThemSideways()
        {
            ListingControl grid = Show(new ListingControl(), 30);
            grid.Width = 150; // narrower than its columns: both bars show
            VirtualListBox list = grid.List;
            grid.Height += 8 * grid.ListItemHeight - list.ClientSize.Height; // 8 rows high, the horizontal bar over the last
            list.Refresh();
            // As Mono's bar ends a thumb drag: it stands at its value, raises Scroll, then sends WM_VSCROLL (no position).
            Action<int> drag = value =>
            {
                // The drag sets the bar's value first, then raises Scroll, then sends the message,
                // in the same order as the comment above.
                list.VerticalScroll.Value = value;
                Ui.Call(list, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbTrack, value));
                typeof(VirtualListBox).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(list, new object[] { Message.Create(list.Handle, 0x0115, (IntPtr)5, IntPtr.Zero) });
            };
            // A drag of 5 rows down the bar shows row 5 at the top.
            drag(5 * grid.ListItemHeight);
            Assert.Equal(5, grid.GetItemIndexAt(10, 1));
            // At the bar's end the last row shows whole above the horizontal bar, and a row further is refused.
            int rows = (list.ClientSize.Height - SystemInformation.HorizontalScrollBarHeight) / grid.ListItemHeight;
            for (int i = 0; i < 2; i++)
            {
                // Maximum - LargeChange + 1 is the furthest value the thumb can reach. The second
                // pass comes after a Down key and checks that the top row stays at 30 - rows.
                drag(list.VerticalScroll.Maximum - list.VerticalScroll.LargeChange + 1);
                Assert.Equal(30 - rows, grid.GetItemIndexAt(10, 1));
                Raise(list, "OnKeyDown", new KeyEventArgs(Keys.Down));
            }
            grid.Height += 2 * grid.ListItemHeight; // taller, it shows two more of the last rows, none left blank
            // The grid is now two rows taller, so the top row moves up by two, to 28 - rows, and
            // the last row still ends the list.
            Assert.Equal(28 - rows, grid.GetItemIndexAt(10, 1));

            // The rows are scrolled 30 px sideways, so AutoScrollPosition.X becomes -30. The
            // Amount header is then checked to sit on screen exactly over its column's cells.
            list.HorizontalScroll.Value = 30;
            Ui.Call(list, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbTrack, 30));
            list.Refresh();
            Assert.Equal(-30, list.AutoScrollPosition.X);
            Rectangle amount = grid.CalculateColumnRect(1, new Rectangle(list.AutoScrollPosition.X, 0, 0, 0));
            Assert.Equal(list.PointToScreen(amount.Location).X, grid.Columns[1].PointToScreen(Point.Empty).X);
            Raise(list, "OnKeyDown", new KeyEventArgs(Keys.Home)); // scrolled to the top, they stay where they are sideways
            Assert.Equal(-30, list.AutoScrollPosition.X);
        }

        [Fact]
        public void PagesAndArrowClicksKeepTheBarWithTheRows()
        {
            ListingControl grid = Show(new ListingControl(), 40);
            VirtualListBox list = grid.List;
            int height = grid.ListItemHeight;
            list.Refresh(); // painted, the list gives the bar its range
            // As Mono's bar takes an arrow click: it raises Scroll, stands at the value the handler leaves, ends.
            Action<ScrollEventType, int> bar = (type, value) =>
            {
                ScrollEventArgs e = new ScrollEventArgs(type, value);
                Ui.Call(list, "OnScroll", e);
                // The bar takes NewValue only after the handler has run, so a handler that changes
                // NewValue decides where the bar ends.
                list.VerticalScroll.Value = e.NewValue;
            };
            Action<int> arrow = step =>
            {
                // An arrow click proposes 5 px per step. The asserts that follow expect one whole
                // row and a bar value of ListItemHeight.
                bar(step > 0 ? ScrollEventType.SmallIncrement : ScrollEventType.SmallDecrement, list.VerticalScroll.Value + 5 * step);
                bar(ScrollEventType.EndScroll, list.VerticalScroll.Value);
            };
            grid.SelectedIndex = 0;
            arrow(1);
            Assert.Equal(1, grid.GetItemIndexAt(10, 1));
            Assert.Equal(height, list.VerticalScroll.Value);

            // Page Down to the end, then Up past the top row: the bar moves with the rows.
            for (int i = 0; i < 10; i++)
                Raise(list, "OnKeyDown", new KeyEventArgs(Keys.PageDown));
            // After ten Page Down keys the rows are at their end; Up is then pressed until the top
            // row changes.
            int top = grid.GetItemIndexAt(10, 1);
            while (grid.GetItemIndexAt(10, 1) == top)
                Raise(list, "OnKeyDown", new KeyEventArgs(Keys.Up));
            // The scroll position, in pixels, is one row above the previous top row.
            Assert.Equal((top - 1) * height, list.ScrollPosition());
            arrow(-1);
            // The arrow click steps one row further up from there, so the bar and the rows still
            // agree.
            Assert.Equal(top - 2, grid.GetItemIndexAt(10, 1));

            // Page Up moves the bar as far as the rows, so the next arrow click steps one row from there.
            Raise(list, "OnKeyDown", new KeyEventArgs(Keys.PageUp));
            Raise(list, "OnKeyDown", new KeyEventArgs(Keys.PageUp));
            top = grid.GetItemIndexAt(10, 1);
            // After the two Page Up keys, the bar's position equals the top row times the row
            // height.
            Assert.Equal(top * height, list.ScrollPosition());
            arrow(1);
            Assert.Equal(top + 1, grid.GetItemIndexAt(10, 1));
        }

        /// <summary>
        /// These calls go to the system's X11 and XTest libraries, so this test needs an X display.
        /// </summary>
        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")] static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [DllImport("libXtst.so.6")] static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, IntPtr delay);
        [DllImport("libXtst.so.6")] static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool press, IntPtr delay);

        /// <summary>Presses or releases Ctrl on the display, with the pointer over the list, as the user's keyboard does.</summary>
        static void HoldCtrl(ListingControl grid, bool press)
        {
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            Point over = grid.List.PointToScreen(new Point(10, 5));
            // The pointer is moved over the list before the key is sent.
            XTestFakeMotionEvent(display, -1, over.X, over.Y, IntPtr.Zero);
            XTestFakeKeyEvent(display, XKeysymToKeycode(display, (IntPtr)0xffe3), press, IntPtr.Zero);
            XCloseDisplay(display);
            // Messages are pumped for up to 10 s until ModifierKeys shows the press or the
            // release, and the assert then checks that it did.
            for (var wait = System.Diagnostics.Stopwatch.StartNew(); ((Control.ModifierKeys & Keys.Control) != 0) != press && wait.ElapsedMilliseconds < 10000; )
                Application.DoEvents();
            Assert.Equal(press, (Control.ModifierKeys & Keys.Control) != 0);
        }

        [Fact]
        public void ShiftEndSelectsEachRowOnceAndAClickBelowTheRowsFocusesNone()
        {
            ListingControl grid = Show(new ListingControl(), 5);
            // Multiple selection mode is what lets Shift extend a range and Space toggle a row.
            grid.ListSelectionMode = App.Drawing.SelectionMode.Multiple;
            Click(grid, 10, 2);
            // Shift+End from the clicked row 2 selects rows 2, 3 and 4, each of them once.
            Raise(grid.List, "OnKeyDown", new KeyEventArgs(Keys.End | Keys.Shift));
            Assert.Equal(new object[] { 2, 3, 4 }, grid.SelectedIndices.ToArray());

            // Row 8 lies below the 5 rows. After that click, Space toggles nothing, and Shift+Home
            // selects row 0 alone.
            Click(grid, 10, 8);
            Raise(grid.List, "OnKeyDown", new KeyEventArgs(Keys.Space));
            Assert.Empty(grid.SelectedIndices);
            Raise(grid.List, "OnKeyDown", new KeyEventArgs(Keys.Home | Keys.Shift));
            Assert.Equal(new object[] { 0 }, grid.SelectedIndices.ToArray());

            // Ctrl-click below the rows toggles no row.
            HoldCtrl(grid, true);
            // The finally releases Ctrl even if the click throws, so the key is not left held for
            // later tests.
            try { Click(grid, 10, 8); }
            finally { HoldCtrl(grid, false); }
            Assert.Equal(new object[] { 0 }, grid.SelectedIndices.ToArray());
        }

        [Fact]
        public void HidingAColumnPacksTheNextOneIntoItsPlace()
        {
            ListingControl grid = Show(new ListingControl(), 1);
            int first = grid.Columns[0].Left;
            // Hiding Name moves Amount to the left edge Name had; showing Name again puts Amount
            // back 120 px after it.
            grid.Columns[0].Visible = false;
            Assert.Equal(first, grid.Columns[1].Left);
            grid.Columns[0].Visible = true;
            Assert.Equal(120, grid.Columns[1].Left - grid.Columns[0].Left);
        }

        [Fact]
        public void HeaderClickRaisesColumnClickAndMarksTheColumn()
        {
            ListingControl grid = Show(new ListingControl(), 1);
            int clicked = -1;
            grid.ColumnClick += delegate(object s, IndexEventArgs e) { clicked = e.Index; };
            // Pressing on a header raises ColumnClick with that column's index and sets
            // ColMouseOver to the same index.
            Raise(grid.Columns[1], "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 5, 0));
            Assert.Equal(1, clicked);
            Assert.Equal(1, grid.ColMouseOver);
        }

        [Fact]
        public void DraggingAColumnEdgeResizesItAndMovesTheColumnsAfterIt()
        {
            ListingControl grid = Show(new ListingControl(), 1);
            ColumnHeaderButton name = grid.Columns[0];
            // The press is at x 119, the last pixel of the 120 px Name column. A move there comes
            // first, and then the press starts the resize.
            Raise(name, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 119, 5, 0));
            Raise(name, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 119, 5, 0));
            // The drag runs 40 px to the right, from 119 to 159, and the screen cursor is moved to
            // the same point as the event.
            Cursor.Position = name.PointToScreen(new Point(159, 5));
            Raise(name, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 159, 5, 0));
            Raise(name, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 159, 5, 0));

            // The Name column grows from 120 to 160 px, and Amount now starts at 160.
            Assert.Equal(160, name.Width);
            Assert.Equal(160, grid.Columns[1].Left);
            Assert.Equal(new Rectangle(160, 0, 80, 18), grid.CalculateColumnRect(1, new Rectangle(0, 0, 300, 18)));
        }

        [Fact]
        public void CellControlSitsInItsCellAndAClickOnItSelectsItsRow()
        {
            ListingControl grid = Show(new ListingControl(), 4);
            TextBox editor = new TextBox();
            // The editor goes into column 1, row 2, aligned to the left of the cell.
            grid.AddControl(editor, 1, 2, CellAlignment.Left);
            grid.List.Refresh();

            Assert.Same(editor, grid.GetControl(1, 2));
            // The editor sits at the cell's top left: x 120, where column 1 starts, and y two row
            // heights down.
            Assert.Equal(new Point(120, 2 * grid.ListItemHeight), editor.Location);
            // A press on the editor selects its row, row 2.
            Raise(editor, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
            Assert.Equal(2, grid.SelectedIndex);
            // With only two columns there is no column 2, so AddControl throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => grid.AddControl(new TextBox(), 2, 0));
        }

        static TreeListView Tree(out TreeNode income, out TreeNode salary)
        {
            TreeListView tree = Show(new TreeListView(), 0);
            // Income is added and stays selected. Clearing the selection before Salary is added
            // keeps the two nodes side by side, as the two-row count in the next test shows.
            income = tree.AddNodeCore("Income", 1, true);
            tree.SelectedIndex = -1;
            salary = tree.AddNodeCore("Salary", 2, true);
            return tree;
        }

        [Fact]
        public void TreeIndentsAndOutdentsTheSelectedNode()
        {
            TreeNode income, salary;
            TreeListView tree = Tree(out income, out salary);
            Assert.Equal(2, tree.Items.Count);
            TreeNode selected = null;
            tree.SelectionChanged += delegate(object s, NodeEventArgs e) { selected = e.Node; };

            // Indent moves the selected Salary under the node above it, Income, returns it, and
            // raises SelectionChanged with it.
            Assert.Same(salary, tree.Indent());
            Assert.Same(income, salary.Parent);
            Assert.Equal("Income/Salary", tree.GetNodePath("/"));
            Assert.Same(salary, selected);

            // Outdent moves Salary back to the root; a further Outdent on a node already at the
            // root returns null.
            Assert.Same(salary, tree.Outdent());
            Assert.Same(tree.Root, salary.Parent);
            Assert.Equal("Salary", tree.GetNodePath("/"));
            Assert.Null(tree.Outdent());
        }

        [Fact]
        public void TreeFindsANodeByItsValueUnderACollapsedParent()
        {
            TreeNode income, salary;
            TreeListView tree = Tree(out income, out salary);
            tree.Indent();
            Click(tree, 9, 0); // the +/- box of Income collapses it
            Assert.False(income.IsExpanded);
            // While Income is collapsed, only its own row is listed.
            Assert.Single(tree.Items);

            // SelectByValue expands Income to reach Salary and returns Salary's row index, 1. An
            // unknown value returns -1 and leaves no node selected, so GetNodePath returns null.
            Assert.Equal(1, tree.SelectByValue(2));
            Assert.True(income.IsExpanded);
            Assert.Equal("Income/Salary", tree.GetNodePath("/"));
            Assert.Equal(-1, tree.SelectByValue(3));
            Assert.Null(tree.GetNodePath("/"));

            // A node made with no value is searched into as well.
            tree.AddNodeByText("Other");
            // Gifts ends up under Other at row 3, after Income, Salary and Other, as its path
            // shows.
            tree.AddNodeCore("Gifts", 3, true);
            Assert.Equal(3, tree.SelectByValue(3));
            Assert.Equal("Other/Gifts", tree.GetNodePath("/"));
            // SelectByText finds Gifts from the text "Gif".
            Assert.Equal(3, tree.SelectByText("Gif"));
        }

        [Fact]
        public void TreeRenameMovesTheNodeWithItsRowsToItsSortedPlace()
        {
            TreeNode income, salary;
            TreeListView tree = Tree(out income, out salary);
            tree.Indent();
            tree.AddNodeCore("Bonus", 3, true);
            tree.SelectByValue(1);
            tree.AddNodeCore("Wages", 4, true);
            tree.SelectedIndex = -1;
            TreeNode other = tree.AddNodeCore("Other", 5, true);
            tree.SelectByValue(3);
            // Income, Salary, Bonus, Wages, Other
            tree.RenameNode(income, 0, "Pay", true);
            string[] rows = { "Other", "Pay", "Salary", "Bonus", "Wages" };
            Assert.Equal(rows, tree.Items.Cast<NodeItem>().Select(i => i.Node.Name).ToArray());
            // Placed after Pay and all the rows shown below it.
            tree.RenameNode(other, 0, "Tips", true);
            Assert.Equal("Tips", ((NodeItem)tree.Items[4]).Node.Name);
        }

        [Fact]
        public void DroppingADraggedNodeOnAnotherMovesItUnderThatNode()
        {
            TreeNode income, salary;
            TreeListView tree = Tree(out income, out salary);
            tree.ListDragAllowed = true;
            // Before the drag starts the list ends the column drag, which takes the selected node.
            typeof(ListingControl).GetMethod("FireColumnDragEnd", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, null);
            Func<int, DragEventArgs> over = row =>
            {
                Point screen = tree.List.PointToScreen(new Point(30, row * tree.ListItemHeight + 9)); // below the edge that scrolls
                Cursor.Position = screen;
                // The data is a plain object, and Move is both the allowed and the proposed
                // effect.
                return new DragEventArgs(new DataObject(7), 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move);
            };

            // Row 1 is the dragged Salary's own row, so the drop is refused there with None.
            DragEventArgs onItself = over(1);
            Raise(tree.List, "OnDragOver", onItself);
            Assert.Equal(DragDropEffects.None, onItself.Effect);
            DragEventArgs onIncome = over(0);
            Raise(tree.List, "OnDragOver", onIncome);
            Assert.Equal(DragDropEffects.Move, onIncome.Effect);
            // Dropping on Income makes Salary its child, after which only one row is listed.
            Raise(tree.List, "OnDragDrop", onIncome);

            Assert.Same(income, salary.Parent);
            Assert.Single(tree.Items);
        }
    }
}
