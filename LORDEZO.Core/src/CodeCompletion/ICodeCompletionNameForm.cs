/*
 * Contract exposing a settable TemplateName and a Show method that returns bool.
 */
namespace LORDEZO.Core.CodeCompletion
{
    public interface ICodeCompletionNameForm
    {
        string TemplateName { get; set; }
        
        bool Show();
    }
}
