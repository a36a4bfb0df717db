namespace NgProg.Core
{
    /// <summary>
    /// Object filled by ArgumentsParser that checks the arguments as a whole
    /// </summary>
    public interface IArgumentParserObject
    {
        int CheckArgumentsList();

        string GetErrorDescription(int code);
    }
}
