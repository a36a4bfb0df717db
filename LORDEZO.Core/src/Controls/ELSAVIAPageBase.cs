/*
 * Base for pages that ELSAVIAPagesCollection places inside an ELSAVIAPager. The page reaches its
 * pager only through Parent, so Pager is null until the collection has added it to the pager's
 * Controls. The collection calls Init once when adding the page, OnDeactivate and OnActivate when
 * the current page changes, and OnApply from ApplyData. GotoPage lets a page switch to another
 * page by name.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace LORDEZO.Core.Controls
{
    /// <summary>
    /// A page shown by a ELSAVIAPager one at a time; subclasses override the empty hooks below.
    /// </summary>
    public class ELSAVIAPageBase : UserControl
    {
        public ELSAVIAPageBase()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        public ELSAVIAPager Pager
        {
            // Null when the page has no parent or its parent is not an ELSAVIAPager.
            get { return this.Parent as ELSAVIAPager; }
        }

        /// <summary>
        /// -1 means unassigned; ELSAVIAPagesCollection.Add gives pages with a negative id the first
        /// free id.
        /// </summary>
        protected int _id = -1;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        protected string _title = string.Empty;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Called once by ELSAVIAPagesCollection.Add after the page is docked in the pager, so
        /// Pager is already set.
        /// </summary>
        public virtual void Init()
        {            
        }

        /// <summary>
        /// Called before the page is made visible.
        /// </summary>
        public virtual void OnActivate()
        {
        }

        /// <summary>
        /// Called while the page is still visible, just before it is hidden.
        /// </summary>
        public virtual void OnDeactivate()
        {
        }

        /// <summary>
        /// Called for every added page by ApplyData, whether or not it is the current page.
        /// </summary>
        public virtual void OnApply()
        {
        }

        public virtual void GotoPage(string pageName)
        {
            // A page not hosted in a pager ignores the request.
            if (this.Pager == null)
                return;

            this.Pager.GotoPage(pageName);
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
            // ELSAVIAPageBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "ELSAVIAPageBase";
            this.ResumeLayout(false);

        }
    }
}
