namespace ValmeTix.Forms.Editors.Text
{
    /// <summary>
    /// Supplies the help text of a function for the editor's function help tooltip.
    /// </summary>
    public interface IHelpTooltipProvider
    {
        /// <summary>
        /// Off, the tooltip asks for nothing.
        /// </summary>
        bool HelpEnabled { get; set; }

        /// <summary>
        /// Help text for the function name; empty or null shows no tooltip.
        /// </summary>
        string GetFunctionHelpText(string txt);
    }
}
