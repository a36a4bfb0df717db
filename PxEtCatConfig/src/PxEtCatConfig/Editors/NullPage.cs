namespace PxEtCatConfig.Editors
{
    /// <summary>
    /// The page shown when the selected node has no data to edit.
    /// </summary>
    public class NullPage : PxPage
    {
        public NullPage()
        {
            this.Name = "NullPage";
        }
    }
}
