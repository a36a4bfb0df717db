/*
 * Turns a graphical AND block into code text in one of two shapes chosen by the settings. Without
 * fast LD instructions it builds a parenthesised expression whose operands are joined by &&. With
 * them it emits one instruction per line, giving children that have children of their own first
 * and plain leaves after. Each child is converted through LDConverterFactory and parsed
 * recursively, and all of them share the caller's first flag by reference, so the position of the
 * first emitted operand carries through the whole tree.
 */
using ValmeTix;
using Velrazo.Core.Logging;
using ValmeTix.Data.Graphic.LD;
using LORDEZO.CodeGenerator.CodeData;
using LORDEZO.CodeGenerator.Converters.LD.Ast;
using System.Text;
using LORDEZO.Core.Services.Settings;

namespace LORDEZO.CodeGenerator.Converters.LD
{
    /// <summary>
    /// Classe responsável pela conversão da representação gráfica de uma porta AND em código AWL.
    /// </summary>
    public class LDAndBlockConverter : LDConverterBase
    {
        public LDAndBlockConverter(object obj) : base(obj)
        {

        }

        #region [ LDConverterBase override members ]

        public override string Parse(ELSAVIACodeGeneratorSettings cs, ref bool first)
        {
            var andBlock = _ldObject as ValmeTixLDAndBlock;

            if (andBlock == null)
            {
                throw new ValmeTixException("Invalid argument object, aspected AND_BLOCK");
            }

            var str = new StringBuilder();

            if (!cs.UseFastLDInstruction)
            {
                // The flag is forced true so only the first child skips the && separator; an open
                // contact A and a closed contact B give ((A <> 0)&&(B = 0)), and an empty block
                // gives ().
                first = true;
                str.Append("(");

                // Gera o código AWL dos objetos filhos
                foreach (var child in andBlock.Childs)
                {
                    if (!first)
                    {
                        str.Append("&&");
                    }
                    first = false;
                    
                    var converter = LDConverterFactory.CreateConverter(child);

                    if (converter != null)
                    {
                        // Adiciona o código AWL
                        var ret = converter.Parse(cs, ref first);
                        str.Append(ret);
                    }
                }

                str.Append(")");
            }
            else
            {
                //-------------------------
                // Usando aceleração RSLogix
                //-------------------------

                // Gera o código AWL dos objetos filhos, primeiro os que possuem filhos.
                for (int i = 0; i < andBlock.Childs.Count; i++)
                {
                    // Children that have children of their own are converted in this first pass,
                    // before any leaf.
                    var child = andBlock.Childs[i];
                    // Se o objeto tem conexão com outros objetos
                    if (child.Childs.Count > 0)
                    {
                        var converter = LDConverterFactory.CreateConverter(child);
                        if (converter != null)
                        {
                            var ret2 = converter.Parse(cs, ref first);
                            str.AppendLine(ret2);
                        }
                    }
                }

                // Gera o resto dos filhos

                for (int i = 0; i < andBlock.Childs.Count; i++)
                {
                    var child = andBlock.Childs[i];

                    // Se for o último mostra apenas o nome
                    if (child.Childs.Count <= 0)
                    {
                        // Leaves come second, and because first is shared, a leaf contact loads
                        // only if nothing earlier cleared the flag.
                        var converter = LDConverterFactory.CreateConverter(child);
                        if (converter != null)
                        {
                            var ret2 = converter.Parse(cs, ref first);
                            str.AppendLine(ret2);
                        }
                    }
                }
            }

            // TrimEnd drops the newline left by the last AppendLine.
            return str.ToString().TrimEnd();
        }

        public override void Accept(ILDVisitorConverter visitor)
        {
            if (visitor == null)
            {
                throw new System.Exception("Visitor object is not valid");
            }

            // The call resolves at compile time to the visitor's LDAndBlockConverter overload, so
            // the visitor, not Parse, builds the AST node.
            visitor.Visit(this);
        }

        #endregion
    }
}
