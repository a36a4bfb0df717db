/*
 * Produces the code text of a network's input block by parsing its children in two passes: first
 * those that have children of their own, then the leaves, each through a converter from
 * LDConverterFactory. The first flag is shared by reference with every child parse, so whichever
 * child emits the first operand clears it for the rest.
 */
using ValmeTix;
using System.Text;
using ValmeTix.Data.Graphic.LD;
using Velrazo.Core.Logging;
using LORDEZO.Core.Services.Settings;

namespace LORDEZO.CodeGenerator.Converters.LD
{
    /// <summary>
    /// Classe responsável pela conversão da representação gráfica de um bloco de entrada em código AWL.
    /// </summary>
    public class LDInputBlockConverter : LDConverterBase
    {
        public LDInputBlockConverter(object obj) : base(obj)
        {

        }

        public override string Parse(ELSAVIACodeGeneratorSettings cs, ref bool first)
        {
            var inputBlock = _ldObject as ValmeTixLDInputBlock;

            if (inputBlock == null)
            {
                throw new ValmeTixException("Invalid argument object, aspected INPUT_BLOCK");
            }

            var str = new StringBuilder();

            // Gera o código AWL dos objetos filhos
            foreach (var child in inputBlock.Childs)
            {
                // Se o objeto tem conexão com outros objetos
                if (child.Childs.Count > 0)
                {
                    var converter = LDConverterFactory.CreateConverter(child);
                    if (converter != null)
                    {
                        var ret2 = converter.Parse(cs, ref first);
                        // Empty results, such as a label parsed while first is false, are skipped,
                        // and the others are concatenated with no separator between them.
                        if (!string.IsNullOrEmpty(ret2))
                        {
                            str.Append(ret2);
                        }
                    }
                }
            }
            // The second pass takes the leaves, so they follow any nested block in the output.
            foreach (var child in inputBlock.Childs)
            {
                // Se for o último mostra apenas o nome
                if (child.Childs.Count <= 0)
                {
                    var converter = LDConverterFactory.CreateConverter(child);
                    if (converter != null)
                    {
                        var ret2 = converter.Parse(cs, ref first);
                        if (!string.IsNullOrEmpty(ret2))
                        {
                            str.Append(ret2);
                        }
                    }
                }
            }

            return str.ToString().TrimEnd();
        }

        #region [ ILDOperationsBase member ]

        public override void Accept(ILDVisitorConverter visitor)
        {
            if (visitor == null)
            {
                throw new System.Exception("Visitor object is not valid");
            }

            // Dispatches to the visitor's LDInputBlockConverter overload, which LDNetworkConverter
            // uses to create the root AST node.
            visitor.Visit(this);
        }

        #endregion
    }
}
