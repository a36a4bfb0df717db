/*
 * Hosts a set of pages, one visible at a time, and forwards adding, switching and applying to its
 * ELSAVIAPagesCollection. The constructor runs Init, which links the collection back to this
 * pager; the collection needs that link to place pages in the pager's Controls and silently
 * ignores adds without it. CurrentPage reads and sets the collection's current page.
 */
using System.Windows.Forms;

namespace LORDEZO.Core.Controls
{
    public class ELSAVIAPager : UserControl
    {
        public ELSAVIAPager()
        {
            InitializeComponent();
            // Init is virtual, so an override runs here before a subclass's constructor body.
            this.Init();
        }

        protected ELSAVIAPagesCollection _pages = new ELSAVIAPagesCollection();
        public virtual ELSAVIAPageBase CurrentPage
        {
            get { return _pages.CurrentPage; }
            set { _pages.CurrentPage = value; }
        }

        public ELSAVIAPagesCollection Pages
        {
            get { return _pages; }
        }

        /// <summary>
        /// Overrides should keep setting _pages.Pager, or every later AddPage is dropped without
        /// error.
        /// </summary>
        public virtual void Init()
        {
            _pages.Pager = this;
        }

        public virtual void AddPage(ELSAVIAPageBase page)
        {
            // Pages are keyed by their control Name; a page with an empty Name is ignored.
            _pages.Add(page.Name, page);
        }

        public virtual void GotoPage(string name)
        {
            _pages.GotoPage(name);
        }

        public virtual void GotoPage(ELSAVIAPageBase page)
        {
            _pages.GotoPage(page);
        }

        public virtual void GotoPage(int id)
        {
            _pages.GotoPage(id);
        }

        /// <summary>
        /// Lets each page write back its data through OnApply.
        /// </summary>
        public virtual void ApplyData()
        {
            this.Pages.ApplyData();
        }

        private System.ComponentModel.IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ELSAVIAPager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "ELSAVIAPager";
            this.ResumeLayout(false);
        }
    }
}
