using System.Text;

namespace LORDEZO.CodeGenerator.Converters.LD.Ast
{
    public class LDAstAndBlock : LDAstNode
    {
        public LDAstAndBlock()
        {
            BlockType = BlockType.And;
        }

        public bool IsFirst { get; set; }

        public override string GetCode()
        {
            var str = new StringBuilder();

            // IsFirst is reset on every GetCode call. Contact children read and clear it to choose
            // between LD and AND forms.
            IsFirst = true;
            foreach (LDAstNode node in Childs)
            {
                // Se não é a primeira entrada da porta
                // e o filhos é uma porta OR, preserva o primeiro resultado
                // para usar com a instrução PLC_ORS
                if (!IsFirst && node is LDAstOrBlock)
                {
                    // Before a non-first OR branch, PUSH saves the current result, and ANDS
                    // afterwards combines it with the OR result.
                    str.AppendLine("PLC_PUSH");
                }
                
                // Adiciona o código do nó
                str.AppendLine(node.GetCode());

                // Se for a primeira entrada, troca a flag
                if (IsFirst)
                {
                    // If the first child is a contact, the contact has already cleared IsFirst
                    // itself, and this only covers other node types.
                    IsFirst = false;
                }
                
                // Se o nó encontrado é a entrada da porta OR
                // faz a lógica ANDS com os resultados
                else if(node is LDAstOrBlock)
                {
                    str.AppendLine("PLC_ANDS");
                }
            }

            return str.ToString().Trim();
        }
    }
}
