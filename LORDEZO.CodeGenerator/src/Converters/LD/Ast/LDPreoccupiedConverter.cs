/*
 * Turns a tree of ladder-diagram nodes into PLC instruction text. Input and Or blocks walk their
 * Childs in order and join each child's GetCode output line by line, while contacts pick an
 * instruction from their parent's BlockType and its IsFirst flag. The Or block sets IsFirst to
 * true before walking its children, and the first contact that sees the flag clears it, so the
 * order of calls matters. Parent links come only from LDConvertedNodesList.Add, so nodes must be
 * attached through Childs before GetCode runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LORDEZO.CodeGenerator.Converters.LD.Ast
{
    public class LDAstPositiveContact : LDAstNode
    {
        public LDAstPositiveContact()
        {
            BlockType = BlockType.Contact_set;
        }
        public override string GetCode()
        {
            // The first contact under an And or Or block falls through to PLC_SET and clears
            // IsFirst, and later siblings get PLC_AND or PLC_OR. Any other parent type always
            // yields PLC_SET.
            if (Parent.BlockType == BlockType.And)
            {
                var p = Parent as LDAstAndBlock;

                if (!p.IsFirst)
                    return "PLC_AND " + Name + " " + Reference;
                else
                    p.IsFirst = false;

            }
            else if (Parent.BlockType == BlockType.Or)
            {
                var p = Parent as LDAstOrBlock;

                if (!p.IsFirst)
                    return "PLC_OR " + Name + " " + Reference;
                else
                    p.IsFirst = false;
            }


            return "PLC_SET " + Name + " " + Reference;

        }

    }

    public class LDAstNegativeContact : LDAstNode
    {
        public LDAstNegativeContact()
        {
            BlockType = BlockType.Contact_res;
        }
        public override string GetCode()
        {
            // Same scheme with the negated forms: PLC_ANDN and PLC_ORN for later siblings, and
            // PLC_RES for the first contact.
            if (Parent.BlockType == BlockType.And)
            {
                var p = Parent as LDAstAndBlock;

                if (!p.IsFirst)
                    return "PLC_ANDN " + Name + " " + Reference;
                else
                    p.IsFirst = false;

            }
            else if (Parent.BlockType == BlockType.Or)
            {
                var p = Parent as LDAstOrBlock;

                if (!p.IsFirst)
                    return "PLC_ORN " + Name + " " + Reference;
                else
                    p.IsFirst = false;
            }
            return "PLC_RES " + Name + " " + Reference;
        }

    }
    public class LDAstInputBlock : LDAstNode
    {
        public LDAstInputBlock()
        {
            BlockType = BlockType.Input;
        }
        public override string GetCode()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in Childs)
            {
                sb.AppendLine(item.GetCode());
            }
            return sb.ToString();
        }
    }
    public class LDAstOrBlock : LDAstNode
    {
        public LDAstOrBlock()
        {
            BlockType = BlockType.Or;
        }

        public bool IsFirst { get; set; }

        public override string GetCode()
        {
            StringBuilder sb = new StringBuilder();
            // Example: children [A, B] as positive contacts give PLC_SET A and then PLC_OR B,
            // because A clears this flag itself.
            IsFirst = true;


            foreach (var item in Childs)
            {
                // An And block after the first child gets PLC_PUSH before its lines and PLC_ORS
                // after them.
                if (!IsFirst && (item is LDAstAndBlock))
                {
                    sb.AppendLine("PLC_PUSH");

                }

                sb.AppendLine(item.GetCode());

                if (IsFirst)
                    IsFirst = false;
                else
                {
                    if (item is LDAstAndBlock)
                        sb.AppendLine("PLC_ORS");
                    
                }
            }
            // Trim removes the final line break left by AppendLine.
            return sb.ToString().Trim();
        }
    }
    public class LDAstNode
    {
        public LDAstNode()
        {
            Childs = new LDConvertedNodesList(this);

            BlockType = BlockType.Null;
        }

        public BlockType BlockType { get; protected set; }
        public string Name { get; set; }
        public string Reference { get; set; }
        public LDAstNode Parent { get; set; }
        public LDConvertedNodesList Childs { get; private set; }

        /// <summary>
        /// Base nodes yield empty text, which an Input block still emits as a blank line.
        /// </summary>
        public virtual string GetCode()
        {
            return String.Empty;
        }

        public override string ToString()
        {
            return BlockType.ToString();
        }

        public string ToString(string Indent)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}Node :{1} - Name :{2}\n", Indent, BlockType.ToString(), Name);
            foreach (var item in Childs)
            {
                sb.Append(item.ToString(Indent + "\t"));
            }


            return sb.ToString();
        }

    }

    public class LDConvertedNodesList : List<LDAstNode>
    {
        public LDConvertedNodesList(LDAstNode parent)
        {
            Parent = parent;
        }

        public LDAstNode Parent { get; private set; }

        /// <summary>
        /// Hides List.Add rather than overriding it, so adds made through a List&lt;LDAstNode&gt;
        /// reference skip setting Parent; null nodes are dropped.
        /// </summary>
        public new void Add(LDAstNode node)
        {
            if (node == null) return;
            node.Parent = this.Parent;

            base.Add(node);
        }

    }

}
