/*
 * A details-view list with grid lines and single full-row selection, showing one row per
 * ELSAVIAReference in three columns. AddReference fills a row from the reference and keeps the
 * reference in the row's Tag, so handlers can get back to it from SelectedItem. The column headers
 * are built in InitializeControl, which subclasses may override.
 */
using System.Windows.Forms;

namespace LORDEZO.Core.Controls
{
    public class ELSAVIAReferencesListView : ListView
    {
        public ELSAVIAReferencesListView()
        {
            this.InitializeControl();
        }

        protected ColumnHeader _colLine;
        protected ColumnHeader _colFile;
        protected ColumnHeader _colText;

        /// <summary>
        /// Virtual and called from the constructor, so an override runs before a subclass's
        /// constructor body.
        /// </summary>
        protected virtual void InitializeControl()
        {
            this.View = View.Details;
            this.MultiSelect = false;
            this.FullRowSelect = true;
            this.GridLines = true;
            this.HideSelection = false;

            _colLine = new ColumnHeader();
            // Header texts are kept exactly as given, "@_" prefix included.
            _colLine.Text = "@_Linea";
            _colLine.Width = 80;

            _colFile = new ColumnHeader();
            _colFile.Text = "@_Documento";
            _colFile.Width = 200;

            _colText = new ColumnHeader();
            _colText.Text = "@_Testo";
            _colText.Width = 500;

            this.Columns.Add(_colLine);
            this.Columns.Add(_colFile);
            this.Columns.Add(_colText);
        }

        /// <summary>
        /// Null unless exactly one row is selected; with MultiSelect off that means no row is
        /// selected.
        /// </summary>
        public ListViewItem SelectedItem
        {
            get
            {
                ListView.SelectedListViewItemCollection items = this.SelectedItems;
                if (items == null)
                    return null;

                if (items.Count != 1)
                    return null;

                return items[0];
            }
        }

        public virtual void AddReference(ELSAVIAReference re)
        {
            // A null reference adds no row.
            if (re == null)
                return;

            // The first column gets re.DocReference.ToString(), then the file name and the text
            // fill the next two columns.
            ListViewItem item = this.Items.Add(re.DocReference.ToString());
            item.SubItems.Add(re.FileName);
            item.SubItems.Add(re.Text);
            // Tag keeps the reference itself, so a selected row leads back to it.
            item.Tag = re;
        }
    }
}
