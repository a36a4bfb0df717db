#region

using Velrazo.Parsing.Lexer;

#endregion

namespace Velrazo.Parsing.AST
{
    public class PxAstNode
    {
        public PxAstNode() : this("")
        {

        }

        /// <summary>
        /// Constructors leave Childs null; it exists only after Initialize runs.
        /// </summary>
        public PxAstNode(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Gets or sets name node
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets or sets parent node
        /// </summary>
        public PxAstNode Parent { get; set; }

        /// <summary>
        /// Gets list of childs nodes
        /// </summary>
        public PxAstNodesCollection Childs { get; protected set; }

        /// <summary>
        /// Gets or sets token and value.
        /// </summary>
        public PxToken Token { get; set; }

        public virtual void Initialize()
        {
            // Returning early keeps an existing child list, so calling Initialize again never
            // replaces or drops children.
            if (Childs != null)
            {
                return;
            }
            Childs = new PxAstNodesCollection(this);
        }
    }
}
