/*
 * Holds the child nodes of one parent: assigning Parent also sets it on every node already in the
 * list, but the collection does not touch nodes added afterwards.
 */
using System;
using System.Collections.Generic;

namespace Velrazo.Parsing.AST
{
	public class PxAstNodesCollection : List<PxAstNode>
	{
		protected PxAstNode _parent;

		public PxAstNodesCollection() : this(null)
		{}

		public PxAstNodesCollection(PxAstNode parent)
		{
			Parent = parent;
		}

		public PxAstNode Parent
		{
			get
			{
			return _parent;
			}
			set
			{
				_parent = value;
				//
				//	Action over nodes
				//
				foreach (PxAstNode node in this)
				{
					node.Parent = _parent;
				}
			}
		}
	}
}
