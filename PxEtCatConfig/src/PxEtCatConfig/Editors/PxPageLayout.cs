/*
 * Builds the editor pages. Create puts a two-column table with a bold caption into the page, and
 * each Add method appends one row of label and field and returns the field for the page to keep.
 * Number reads a number field back as an int.
 */
namespace PxEtCatConfig.Editors
{
    using System.Windows.Forms;

    /// <summary>
    /// Lays a page out as a title and rows of label and field.
    /// </summary>
    public static class PxPageLayout
    {
        public static TableLayoutPanel Create(PxPage page, string title)
        {
            var table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 2;
            table.AutoScroll = true;
            // Labels get a fixed 140 px column; the field column takes the rest of the width.
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            var caption = new Label();
            caption.Text = title;
            caption.AutoSize = true;
            caption.Font = new System.Drawing.Font(caption.Font, System.Drawing.FontStyle.Bold);
            table.Controls.Add(caption, 0, 0);
            table.SetColumnSpan(caption, 2);
            // RowCount is 1 after the caption, which AddRow then uses as the index of its first
            // row.
            table.RowCount = 1;
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            page.Controls.Add(table);
            return table;
        }

        public static T AddRow<T>(TableLayoutPanel table, string label, T field) where T : Control
        {
            var lbl = new Label();
            lbl.Text = label;
            lbl.AutoSize = true;
            lbl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            field.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // The current count is the new row's index and is then raised by one: right after
            // Create the first row is row 1 and RowCount becomes 2.
            int row = table.RowCount++;
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.Controls.Add(lbl, 0, row);
            table.Controls.Add(field, 1, row);
            return field;
        }

        public static TextBox AddText(TableLayoutPanel table, string label, bool readOnly)
        {
            var txt = new TextBox();
            txt.ReadOnly = readOnly;
            return AddRow(table, label, txt);
        }

        public static CheckBox AddCheck(TableLayoutPanel table, string label)
        {
            var chk = new CheckBox();
            return AddRow(table, label, chk);
        }

        public static NumericUpDown AddNumber(TableLayoutPanel table, string label)
        {
            var num = new NumericUpDown();
            // Minimum keeps its default of 0, and the Maximum of int.MaxValue keeps the cast in
            // Number within int.
            num.Maximum = int.MaxValue;
            return AddRow(table, label, num);
        }

        /// <summary>
        /// The number shown in the field. Under Mono a typed number reaches Value only on Return or
        /// the arrows, so the text is read; text that is no number leaves Value.
        /// </summary>
        public static int Number(NumericUpDown num)
        {
            decimal typed;
            if (decimal.TryParse(num.Text, out typed))
                num.Value = System.Math.Max(num.Minimum, System.Math.Min(num.Maximum, typed));
            // The cast drops any fraction, so a typed 2.7 gives 2.
            return (int)num.Value;
        }
    }
}
