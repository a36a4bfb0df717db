/*
 * Keeps a project's page documents in order and numbers them from 2, as Page2, Page3 and so on.
 * Adding a page or removing one fixes the numbering. The change is then reported through the
 * owning project, which is also marked modified.
 */
using System;
using System.Collections.Generic;

namespace LORDEZO.Core.Project
{
    public class ELSAVIAPagesManager : List<ELSAVIAPageSourceDocument>
    {
        public ELSAVIAPagesManager()
        {
        }

        private ELSAVIAProjectManager _project;

        public ELSAVIAProjectManager Project
        {
            get => _project;
            set => _project = value;
        }

        /// <summary>
        /// The name must match exactly, case included. Returns null when no page has it.
        /// </summary>
        public ELSAVIADocument FindPage(string name)
        {
            foreach (ELSAVIADocument doc in this)
            {
                if (doc.Name == name) { return doc; }
            }
            return null;
        }

        public ELSAVIADocument AddNewPage()
        {
            // Numbering starts at 2, so with no pages the new one gets Id 2 and the name Page2.
            // Project must be set, because its CurrentTarget is read below.
            string name = "Page" + (Count + 2).ToString();
            ELSAVIAPageSourceDocument doc = new ELSAVIAPageSourceDocument();
            doc.Id = Count + 2;
            doc.Name = name;
            doc.Project = Project;
            doc.Target = Project.CurrentTarget;
            doc.InsertInitCode(string.Empty);
            doc.InsertMainCode(string.Empty);
            Add(doc);

            PagesManagerEventArgs e = new PagesManagerEventArgs();
            e.Operation = PageOperation.poADDED;
            e.Page = doc;
            RaisePagesManagerChanged(e);
            return doc;
        }

        public void RemovePage(ELSAVIADocument page)
        {
            if (!(page is ELSAVIAPageSourceDocument))
                return;

            ELSAVIAPageSourceDocument doc = page as ELSAVIAPageSourceDocument;
            if (!Contains(doc)) return;
            Remove(doc);

            // After a removal the remaining pages are numbered again from 2 in list order.
            // Removing Page3 from Page2, Page3 and Page4 turns the old Page4 into Page3.
            int i = 2;
            foreach (ELSAVIAPageSourceDocument pg in this)
            {
                pg.Id = i;
                pg.Name = "Page" + i.ToString();
                i++;
            }

            PagesManagerEventArgs e = new PagesManagerEventArgs();
            e.Operation = PageOperation.poREMOVED;
            e.Page = doc;
            RaisePagesManagerChanged(e);
        }

        protected void RaisePagesManagerChanged(PagesManagerEventArgs e)
        {
            // Without an owning project, changes are neither reported nor marked.
            if (Project == null) return;
            Project.Modified = true;
            Project.RaisePagesManagerChanged(e);
        }
    }

    public class PagesManagerEventArgs : EventArgs
    {
        /// <summary>
        /// Hides the EventArgs.Empty member and returns a new instance on each read.
        /// </summary>
        public static new PagesManagerEventArgs Empty
        {
            get
            {
                return new PagesManagerEventArgs();
            }
        }

        public PagesManagerEventArgs()
        { }

        public PageOperation Operation { set; get; }

        public ELSAVIAPageSourceDocument Page { set; get; }
    }
}
