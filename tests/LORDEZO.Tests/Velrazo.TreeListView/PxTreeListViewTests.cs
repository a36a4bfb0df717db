/*
 * Tests PxTreeListView through ClickableView, which sends clicks through the view's protected
 * OnMouseDown and supplies editor data {10, 20}. CreateView gives a 300 by 200 view with two
 * 100-wide columns. The first test shows that a cell is edited only when the click lands on an
 * already selected row, that SubItemBeginEdit can cancel the edit, and that committing reports old
 * and new text. The others cover a registered combo editor and the expand glyph that shows and
 * hides child rows.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Velrazo.TreeListView;
using Velrazo.TreeListView.Editors;
using Xunit;

namespace LORDEZO.Tests.TreeListView
{
    public class PxTreeListViewTests
    {
        /// <summary>
        /// Clicks reach the view through its own mouse handler.
        /// </summary>
        private class ClickableView : PxTreeListView, IPxTreeListViewSubitemEditorProvider
        {
            public void ClickAt(Point pt)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
            }

            public void ClickOn(PxTreeListViewSubitem si)
            {
                Rectangle rc = GetSubitemRect(si);
                // The click lands 2 pixels inside the cell's left edge, at its vertical middle.
                ClickAt(new Point(rc.X + 2, rc.Y + rc.Height / 2));
            }

            public object[] GetData(object sender, PxTreeListViewSubitem si)
            {
                // Every cell that asks gets the same two values, whatever sender and subitem are.
                return new object[] { 10, 20 };
            }
        }

        private static ClickableView CreateView()
        {
            ClickableView view = new ClickableView();
            view.Size = new Size(300, 200);
            view.Columns.Add(new PxTreeListViewColumn("Nome", 100));
            view.Columns.Add(new PxTreeListViewColumn("Valore", 100));
            return view;
        }

        [Fact]
        public void ClickOnTheSelectedRowEditsTheCellAndEndEditCarriesTheNewText()
        {
            ClickableView view = CreateView();
            view.Items.Add("a").SubItems.Add("1");
            PxTreeListViewItem item = view.Items.Add("b");
            PxTreeListViewSubitem cell = item.SubItems.Add("2");
            PxTreeListViewEventArgs begin = null, end = null;
            // Column 0 edits are cancelled; begin is kept to check which cell the event named.
            view.SubItemBeginEdit += (s, e) => { begin = e; e.Cancel = e.IdSubItem == 0; };
            view.SubItemEndEdit += (s, e) => end = e;

            // The first click only selects row "b", so no edit begins.
            view.ClickOn(item.SubItems[0]);
            Assert.Null(begin);
            // The row is now selected, so the begin event fires for column 0, but the handler
            // cancels it and no editor is made.
            view.ClickOn(item.SubItems[0]);
            Assert.Null(view.CurrEditor);

            // IdItem 1 is the second row and IdSubItem 1 the second column.
            view.ClickOn(cell);
            Assert.Equal(1, begin.IdItem);
            Assert.Equal(1, begin.IdSubItem);
            TextBox box = view.Controls.OfType<TextBox>().Single();
            Assert.Equal("2", box.Text);
            box.Text = "42";
            // Committing with true raises SubItemEndEdit with old and new text, copies the text
            // into the cell and removes the TextBox.
            view.CurrEditor.StopEdit(true);

            Assert.Equal(1, end.IdItem);
            Assert.Equal(1, end.IdSubItem);
            Assert.Equal("2", end.OldText);
            Assert.Equal("42", end.NewText);
            Assert.Equal("42", cell.Text);
            Assert.Null(view.CurrEditor);
            Assert.Empty(view.Controls);
        }

        [Fact]
        public void RegisteredEditorTypeGetsTheProviderDataAndHandsTheChosenObjectOn()
        {
            ClickableView view = CreateView();
            view.RegisterEditor(new PxTreeListViewComboEditor());
            view.EditorProvider = view;
            PxTreeListViewItem item = view.Items.Add("a");
            PxTreeListViewSubitem cell = item.SubItems.Add("10");
            cell.Editor = typeof(PxTreeListViewComboEditor);
            PxTreeListViewEventArgs end = null;
            view.SubItemEndEdit += (s, e) => end = e;

            // The row is selected in code, so a single click opens the editor.
            view.SelectItem(item);
            view.ClickOn(cell);
            ComboBox combo = view.Controls.OfType<ComboBox>().Single();
            // The combo holds the two values GetData returns.
            Assert.Equal(2, combo.Items.Count);
            combo.SelectedIndex = 1;
            view.CurrEditor.StopEdit(true);

            // NewText is the chosen value as text, and Tag is the chosen object itself.
            Assert.Equal("20", end.NewText);
            Assert.Equal(20, end.Tag);
        }

        [Fact]
        public void GlyphClickShowsAndHidesTheChildItems()
        {
            ClickableView view = CreateView();
            PxTreeListViewItem parent = view.Items.Add("S");
            PxTreeListViewItem child = view.Items.Add("x");
            // Children are made with Items.Add, then moved under the parent.
            parent.ChildItems.Add(child);
            parent.ChildItems.Add(view.Items.Add("y"));
            PxTreeListViewItem next = view.Items.Add("T");
            int expanded = 0, collapsed = 0;
            view.ItemExpanded += (s, e) => expanded++;
            view.ItemCollepsed += (s, e) => collapsed++;

            Rectangle parentRc = view.GetSubitemRect(parent.SubItems[0]);
            Rectangle secondRow = view.GetSubitemRect(next.SubItems[0]);
            // A collapsed parent's child has an empty rectangle.
            Assert.True(view.GetSubitemRect(child.SubItems[0]).IsEmpty);
            // x = 5 on the parent's row is the glyph area, which IsHit confirms.
            Point glyph = new Point(5, parentRc.Y + parentRc.Height / 2);
            Assert.True(view.IsHit(glyph, HitTest.htExpandGlyph));

            view.ClickAt(glyph);
            Assert.True(parent.Expanded);
            Assert.Equal(1, expanded);
            // Expanded, the first child takes the row that "T" held before.
            Assert.Equal(secondRow.Y, view.GetSubitemRect(child.SubItems[0]).Y);
            // That row now selects the child, not "T".
            view.ClickAt(new Point(secondRow.X + 2, secondRow.Y + 2));
            Assert.Same(child, view.SelectedItems.Single());

            view.ClickAt(glyph);
            Assert.False(parent.Expanded);
            Assert.Equal(1, collapsed);
            Assert.True(view.GetSubitemRect(child.SubItems[0]).IsEmpty);

            view.Items.Remove(parent);
            // After the parent is removed only "T" is left at top level, so x and y are not there
            // as separate rows.
            Assert.Equal(new[] { next }, view.Items);
        }
    }
}
