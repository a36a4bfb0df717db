namespace Velrazo.Parsing.AST
{
	/// <summary>
	/// Class that defines the tree, with a root node and its children.
	/// </summary>
	public class PxAstTree
	{
		// root node
		public PxAstNode Root
		{
			get;
			set;
		}
	    
	    /// <summary>
	    /// Root starts null until something assigns it.
	    /// </summary>
	    public PxAstTree()
	    {
		}
	}
}
