namespace NgProg.Core
{
    /// <summary>
    /// Services of the program that hosts NgProg
    /// </summary>
    public interface INgProgUIProvider
    {
        bool CanCloseApplication { get; set; }

        object FindImage(string name);
    }
}
