/*
 * Declares a handler signature reporting a modification along with a save flag.
 */
namespace LORDEZO.DocumentViews.ObjectsEditor
{
    internal delegate void Modifing(object sender, bool save);
}
