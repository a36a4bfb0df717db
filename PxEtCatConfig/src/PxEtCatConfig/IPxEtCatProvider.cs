namespace PxEtCatConfig
{
    using System;

    /// <summary>
    /// What the configurator asks of the program that embeds it (the IDE).
    /// </summary>
    public interface IPxEtCatProvider
    {
        /// <summary>
        /// True when the variable lists are written last variable first.
        /// </summary>
        bool InvertVariableList { get; }

        string ProjectName { get; }

        void ShowErrorMessage(string message, Exception ex);
    }
}
