/*
 * Contract exposing a completion image list, a hosting Form and a settable project manager.
 */
using System.Windows.Forms;
using LORDEZO.Core.Project;

namespace LORDEZO.Core.CodeCompletion
{
    public interface ICodeCompletionParent
    {
        ImageList CodeCompletionImageList { get; }
        Form DocumentForm { get; }
        ELSAVIAProjectManager Project { get; set; }
    }
}
