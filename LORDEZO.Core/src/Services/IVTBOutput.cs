/*
 * Output contract with five message types, numbered Normal 0 to Info 4. PrintText and PrintLine
 * each have four overloads that combine the text with an optional append flag and an optional
 * OutputType. The output panel can be shown or hidden.
 */
namespace LORDEZO.Core.Services
{
    public enum OutputType
    {
        Normal,
        Error,
        Warning,
        Header,
        Info
    }

    public interface IVTBOutput
    {
        void Clear();
        
        void PrintText(string text);
        void PrintText(string text, OutputType typ);
        void PrintText(string text, bool append);
        void PrintText(string text, bool append, OutputType typ);
        
        void PrintLine(string text);
        void PrintLine(string text, OutputType typ);
        void PrintLine(string text, bool append);
        void PrintLine(string text, bool append, OutputType typ);
        
        void ShowPanel();
        void HidePanel();
    }
}
