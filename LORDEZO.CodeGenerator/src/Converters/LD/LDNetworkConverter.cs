/*
 * Converts one ladder network into text through the visitor pattern. Parse wraps the network root
 * in an input block converter and each output object in a factory converter, and their Accept
 * calls route back to the Visit overloads. Those build an AST rooted at an input block node with
 * gate, contact and coil nodes beneath it, while labels are written straight to a separate buffer.
 * The _currentNode field is the insertion cursor shared by every visit: blocks move it down and
 * restore it, and leaves attach to it. The header, the AST's GetCode output and the label code are
 * joined in that order.
 */
using System.Text;
using Velrazo.Core.Logging;
using ValmeTix;
using ValmeTix.Data.Graphic;
using ValmeTix.Data.Graphic.LD;
using LORDEZO.CodeGenerator.CodeData;
using LORDEZO.CodeGenerator.Converters.LD.Ast;
using LORDEZO.Core.Services.Settings;

namespace LORDEZO.CodeGenerator.Converters.LD
{
    /// <summary>
    /// Classe responsável pela conversão da representação gráfica de um network em código AWL.
    /// A implementação desta classe segue o Patter Visitor
    /// </summary>
    public class LDNetworkConverter : ILDVisitorConverter
    {
        /// <summary>
        /// Accumulates the final text: header, AST code, then label code.
        /// </summary>
        private StringBuilder _visitResult;
        private BlockType _lastBlock;
        /// <summary>
        /// The insertion cursor for the AST; null means no input block has been visited yet for
        /// this network.
        /// </summary>
        private LDAstNode _currentNode;
        private bool _firstObject = true;
        /// <summary>
        /// Label code is kept apart so it always lands after the AST code.
        /// </summary>
        private StringBuilder _labelCode;

        private StackData _stack = new StackData();

        public LDNetworkConverter()
        {
        }

        public string Parse(ValmeTixLDNetwork net, ELSAVIACodeGeneratorSettings cs)
        {
            // Every per-network buffer and the cursor are reset here, so one converter can parse
            // several networks; without resetting _currentNode, the second input block would
            // throw.
            _visitResult = new StringBuilder();
            _labelCode = new StringBuilder();
            _lastBlock = BlockType.Null;
            _currentNode = null;

            if (net.Root != null)
            {
                //-------------------
                // Gerar código AWL
                //-------------------

                // Código inicial de comentário do Network
                _visitResult.AppendLine("'-------- Network" + net.Id.ToString() + " -------");

                if (!string.IsNullOrEmpty(net.Label))
                {
                    _visitResult.AppendLine("label " + net.Label);
                }

                // Gera código dos elementos de entrada
                var inputBlock = new LDInputBlockConverter(net.Root);

                if (inputBlock != null)
                {
                    // The input block is visited before the outputs, so the root node exists by
                    // the time coils attach to _currentNode.
                    inputBlock.Accept(this);
                }

                // Gera código dos elementos de saída
                foreach (var child in net.OutputsObjects)
                {
                    // After the input visit the cursor is back at the root, so coils become its
                    // children after all input nodes.
                    var converter = LDConverterFactory.CreateConverter(child);

                    if (converter != null)
                    {
                        converter.Accept(this);
                    }
                }
            }      

            // All AST code is written at the end, and label code collected during the visit
            // follows the input and coil code in the output.
            GenerateCode();              

            _visitResult.Append(_labelCode.ToString());

            return _visitResult.ToString();
        }

        protected void GenerateCode()
        {
            // Null when the network had no root; the label buffer is then empty too, so such a
            // network yields an empty string.
            if (_currentNode == null)
            {
                return;
            }

            _visitResult.AppendLine(_currentNode.GetCode());
        }

        #region [ ILDVisitorConverter member ]

        public void Visit(LDInputBlockConverter cv)
        {
            var inputBlock = cv.LDObject as ValmeTixLDInputBlock;

            if (inputBlock == null)
            {
                throw new ValmeTixException("Invalid argument object, aspected INPUT_BLOCK");
            }

            if (_currentNode != null)
            {
                // A second input block within one Parse call is rejected.
                throw new ValmeTixException("To many INPUT_BLOCK");
            }

            // Cria um bloco de entrada
            _currentNode = new LDAstInputBlock();

            // Gera o código AWL dos objetos filhos, primeiro os lógicos (AND, OR, NAND, NOR, XOR ...).
            foreach (var child in inputBlock.Childs)
            {
                // Logical children such as gates are visited first, so their nodes come before
                // plain contacts in the root's child list.
                if (child.IsLogical)
                {
                    var converter = LDConverterFactory.CreateConverter(child);
                    if (converter != null)
                    {
                        converter.Accept(this);
                    }
                }
            }
            // depois os demais
            foreach (var child in inputBlock.Childs)
            {
                if(child.IsLogical == false)
                {
                    var converter = LDConverterFactory.CreateConverter(child);
                    if (converter != null)
                    {
                        converter.Accept(this);
                    }
                }
            }                     
        }

        public void Visit(LDAndBlockConverter cv)
        {
            VisitBlock(cv.LDObject as ValmeTixLDAndBlock, "AND_BLOCK", new LDAstAndBlock());
        }

        public void Visit(LDOrBlockConverter cv)
        {
            VisitBlock(cv.LDObject as ValmeTixLDOrBlock, "OR_BLOCK", new LDAstOrBlock());
        }

        /// <summary>
        /// An AND or OR block: its node goes under the current one, its children under its node.
        /// </summary>
        private void VisitBlock(ValmeTixLDObject block, string blockName, LDAstNode blockAstNode)
        {
            if (block == null)
            {
                throw new ValmeTixException("Invalid argument object, aspected " + blockName);
            }

            if (_currentNode == null)
            {
                throw new ValmeTixException("There is not parent node");
            }            

            _currentNode.Childs.Add(blockAstNode);            
            // Restoring the cursor afterwards relies on Parent pointing at the node this block was
            // added to; for AND(A, OR(B, C)), the OR node ends up under the AND node and the
            // cursor returns to AND after C.
            _currentNode = blockAstNode;
                                
            foreach (var child in block.Childs)
            {
                var converter = LDConverterFactory.CreateConverter(child);
                if (converter != null)
                {
                    converter.Accept(this);
                }
            }

            // The cursor is restored after the children, so nested blocks return to the level
            // where they started.
            _currentNode = _currentNode.Parent;
        }
        
        public void Visit(LDContactConverter cv)
        {
            var contact = cv.LDObject as ValmeTixLDContact;

            if (contact == null)
            {
                throw new ValmeTixException("Invalid argument object, aspected CONTACT");
            }

            if (_currentNode == null)
            {
                throw new ValmeTixException("There is not parent node");
            }

            LDAstNode newAstNode = null;

            // Only normally closed contacts become negated nodes; edge contacts are treated as
            // plain contacts in the AST.
            if (contact.ContactType == ContactType.NormalyClosed)
            {               
                newAstNode = new LDAstNegateContact();
            }
            else
            {
                newAstNode = new LDAstContact();                
            }

            if (newAstNode != null)
            {
                newAstNode.Name = contact.Name;
                // GetCode puts a space between name and reference, and the reference is empty when
                // references are disabled or no POU is set.
                newAstNode.Reference = LDReferenceCreator.CreateReference(contact);
                _currentNode.Childs.Add(newAstNode);
            }
        }

        public void Visit(LDLabelConverter cv)
        {
            var label = cv.LDObject as ValmeTixLDLabel;

            if (label == null)
            {
                throw new ValmeTixException("Invalid argument object, aspected LABEL");
            }

            // The flag name prefixes LB_ to the network label; for label L1, the buffer gets
            // PLC_OUT LB_L1, then if (LB_L1 <> 1), a tab-indented goto L1, and endif.
            var name = "LB_" + label.Network.Label;



            var code = "PLC_OUT " + name + LDReferenceCreator.CreateReference(label);
            code += "\n";
            code += "if (" + name + " <> 1)\n";
            code += "\tgoto " + label.Network.Label + "\n";
            code += "endif";

            // Nothing is added to the AST, so labels do not depend on the cursor.
            _labelCode.AppendLine(code);
        }

        public void Visit(LDCoilConverter cv)
        {
            var coil = cv.LDObject as ValmeTixLDCoil;

            if (coil == null)
            {
                throw new ValmeTixException("Invalid argument object, aspected COIL");
            }

            if (_currentNode == null)
            {
                throw new ValmeTixException("There is not parent node");
            }

            LDAstNode newAstNode = null;

            // Only negated coils get their own node; any other CoilType becomes a plain PLC_OUT
            // coil here.
            if (coil.CoilType == CoilType.Negate)
            {
                newAstNode = new LDAstNegateCoil();
            }
            else
            {
                newAstNode = new LDAstCoil();
            }

            if (newAstNode != null)
            {
                newAstNode.Name = coil.Name;
                newAstNode.Reference = LDReferenceCreator.CreateReference(coil);
                // Coils attach at the cursor, which for outputs is the input block root.
                _currentNode.Childs.Add(newAstNode);
            }
           
        }

        /// <summary>
        /// Types with no dedicated overload end up here and throw, so a network that contains one
        /// fails to convert.
        /// </summary>
        public void Visit(LDConverterBase cv)
        {
            throw new ValmeTixException("Invalid argument object for Visitor pattern");
        }

        #endregion
    }

    /// <summary>
    /// A stack of block types whose accessors return BlockType.Null instead of throwing when no
    /// entry exists.
    /// </summary>
    public class StackData : System.Collections.Generic.Stack<BlockType>
    {
        public BlockType Current
        {
            get
            {
                if (Count <= 0)
                {
                    return BlockType.Null;
                }
                return this.Peek();
            }
        }

        public BlockType Previous
        {
            get
            {
                // Só tem 1 item, não tem nada anterior
                if (Count <= 1)
                {
                    return BlockType.Null;
                }

                // Mais de um item, pega o anterior
                var item = Pop();
                // Previous pops the top, peeks at the entry below and pushes the top back, leaving
                // the stack unchanged; with And pushed and then Or, Current is Or and Previous is
                // And.
                var prev = Peek();
                Push(item);
                return prev;
            }
        }
    }

    /// <summary>
    /// An empty Stack&lt;BlockType&gt; subclass with no added members.
    /// </summary>
    public class CurrentType : System.Collections.Generic.Stack<BlockType>
    {
        public CurrentType()
        {

        }
    }
}
