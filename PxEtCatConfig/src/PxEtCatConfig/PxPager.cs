/*
 * Container that holds pages filled to its size and shows one at a time. Switching CurrentPage can
 * first apply the outgoing page's edits to its data, then hides that page and shows the new one.
 * ShowPage chooses a page by its control name.
 */
namespace PxEtCatConfig
{
    using System;
    using System.Windows.Forms;

    public partial class PxPager : System.Windows.Forms.UserControl
    {
        protected PxPage _currentPage;

        public PxPager()
        {
            this.InitializeComponent();
            // Pages write their edits back on every switch unless a caller turns this off.
            this.ApplyDataOnChange = true;
        }

        public bool ApplyDataOnChange { get; set; }

        public PxPage CurrentPage
        {
            get { return this._currentPage; }
            set
            {
                if (this._currentPage != null)
                {
                    // The result of ApplyChanges is not checked, so the switch goes ahead even
                    // when it returns false.
                    if (this.ApplyDataOnChange)
                        this._currentPage.ApplyChanges();
                    this._currentPage.Visible = false;
                }
                this._currentPage = value;
                if (this._currentPage != null)
                {
                    this._currentPage.Visible = true;
                }

            }
        }

        public void AddPage(PxPage ctrl)
        {
            if (ctrl == null)
                return;
            this.Controls.Add(ctrl);
            ctrl.Dock = DockStyle.Fill;
            // Added pages stay hidden until CurrentPage selects one.
            ctrl.Visible = false;
        }

        public void ShowPage(string name)
        {
            foreach (PxPage x in this.Controls)
            {
                // Names match without regard to case and the first match wins; if nothing matches,
                // the current page stays.
                if (String.Compare(x.Name, name, true) == 0)
                {
                    this.CurrentPage = x;
                    return;
                }
            }
        }

    }
}
