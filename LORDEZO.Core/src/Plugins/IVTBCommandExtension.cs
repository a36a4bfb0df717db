/*
 * Extension with id, text and parent menu item strings, executed through Run.
 */
namespace LORDEZO.Core.Plugins
{
    public interface IVTBCommandExtension : IVTBExtension
    {
        string Id { get; set; }
        string Text { get; set; }
        
        string ParentMenuItem { get; set; }
        
        void Run();
    }
}
