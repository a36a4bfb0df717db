/*
 * Keeps the pages of one ELSAVIAPager in a dictionary keyed by name and tracks which one is shown.
 * Add rejects invalid or duplicate input silently, gives unnumbered pages the lowest free id,
 * docks the page hidden inside the pager and then calls its Init. GotoPage finds a page by name,
 * instance or id and assigns CurrentPage, whose setter deactivates and hides the old page before
 * activating and showing the new one. Unknown names and ids raise NullReferenceException from the
 * indexers and GotoPage. Pager must be set before Add, which ELSAVIAPager.Init does.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LORDEZO.Core.Controls
{
    public class ELSAVIAPagesCollection
    {
        protected Dictionary<string, ELSAVIAPageBase> _pages = new Dictionary<string, ELSAVIAPageBase>();

        protected ELSAVIAPager _pager;
        public ELSAVIAPager Pager
        {
            get { return _pager; }
            set { _pager = value; }
        }

        public ELSAVIAPageBase this[string name]
        {
            get 
            {
                // An unknown name throws NullReferenceException instead of the dictionary's
                // KeyNotFoundException.
                if (_pages.ContainsKey(name))
                    return _pages[name];

                throw new NullReferenceException(string.Format("Pagina '{0}' non presente",name));
            }
        }

        public ELSAVIAPageBase this[int id]
        {
            get
            {
                // Linear search; if two pages share an id, the first one in dictionary order is
                // returned.
                foreach (ELSAVIAPageBase page in _pages.Values)                
                    if (page.Id == id)
                        return page;
                    
                throw new NullReferenceException(string.Format("Pagina con ID:{0} non presente", id));
            }
        }

        protected ELSAVIAPageBase _currentPage;
        public virtual ELSAVIAPageBase CurrentPage
        {
            get { return _currentPage; }
            set
            {
                // Assigning the current page again does nothing, so its hooks do not run twice.
                if (_currentPage == value)
                    return;

                // The old page is notified before it is hidden; assigning null just hides it and
                // leaves no current page.
                if (_currentPage != null)
                {
                    _currentPage.OnDeactivate();
                    _currentPage.Visible = false;
                    _currentPage = null;
                }

                _currentPage = value;
                if (_currentPage != null)
                {
                    // OnActivate runs before the page is shown.
                    _currentPage.OnActivate();
                    _currentPage.Visible = true;
                }
            }
        }

        /// <summary>
        /// Returns the smallest non-negative id not used by any page, rescanning all pages per
        /// candidate; with ids 0, 1 and 3 it returns 2.
        /// </summary>
        private int GetFirstFreeId()
        {
            int id = 0;
            while (true)
            {
                bool found = false;
                foreach (ELSAVIAPageBase page in _pages.Values)                
                    if (page.Id == id)
                    {
                        found = true;
                        break;
                    }

                if (found)
                    id++;
                else
                    break;
            }

            return id;
        }

        public virtual void Add(ELSAVIAPageBase page)
        {
            // Unlike the two-argument overload, a null page throws here.
            if (page == null)
                throw new NullReferenceException("Oggetto pagina non valido");

            this.Add(page.Name,page);
        }

        public virtual void Add(string name, ELSAVIAPageBase page)
        {
            // Each rejected case returns without error, so callers cannot tell a page was skipped.
            if (Pager == null)
                return;            

            if (page == null)
                return;

            if (string.IsNullOrEmpty(name))
                return;

            if (_pages.ContainsKey(name))
                return;

            if (_pages.ContainsValue(page))
                return;

            // New pages stay hidden until chosen by GotoPage or CurrentPage.
            page.Visible = false;

            if (page.Id < 0)
                page.Id = GetFirstFreeId();
                               
            // Adding the page to the pager's Controls sets its Parent, which makes page.Pager work
            // inside Init.
            Pager.Controls.Add(page);
            page.Location = new System.Drawing.Point(0, 0);
            page.Size = Pager.Size;
            page.Dock = DockStyle.Fill;
            // The entry is stored under page.Name.
            _pages.Add(page.Name,page);
            
            page.Init();
        }

        public virtual void GotoPage(string name)
        {
            if (!_pages.ContainsKey(name))
                throw new NullReferenceException(string.Format("Pagina '{0}' non presente", name));

            ELSAVIAPageBase page = _pages[name];
            if (page == null)
                throw new NullReferenceException(string.Format("Oggetto pagina '{0}' non valido", name));

            CurrentPage = page;
        }

        public virtual void GotoPage(ELSAVIAPageBase page)
        {
            // Membership is checked by instance; a page not added through Add throws.
            if (!_pages.ContainsValue(page))
                throw new NullReferenceException("Pagina non presente");

            CurrentPage = page;
        }

        public virtual void GotoPage(int id)
        {
            // Picks the first page with that id in dictionary order.
            foreach (ELSAVIAPageBase page in _pages.Values)            
                if (page.Id == id)
                {
                    CurrentPage = page;
                    return;
                }

            throw new NullReferenceException(string.Format("Pagina con ID:{0} non presente", id));
        }

        public void ApplyData()
        {
            // Runs OnApply on every page in dictionary order.
            foreach (ELSAVIAPageBase page in _pages.Values)
                page.OnApply();
        }
    }
}
