namespace ValmeTix.Forms.Editors.Text
{
    /// <summary>
    /// A document that the find form searches: it selects the next match and takes the focus back.
    /// </summary>
    public interface IVTBFindDocumentProvider
    {
        bool FindNext(string pattern, bool matchCase, bool regex, bool wholeWord);

        void Activate();
    }
}
