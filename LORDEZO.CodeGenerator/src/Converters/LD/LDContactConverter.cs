/*
 * Turns a contact into code text in one of two forms chosen by the settings. With fast LD
 * instructions, the shared first flag decides whether the contact loads a new operand or combines
 * with the running result, and the parent block's type picks the OR or AND form. Without them, the
 * contact becomes a parenthesised comparison of its name against 0, the form LDAndBlockConverter
 * joins with &&.
 */
using ValmeTix;
using Velrazo.Core.Logging;
using ValmeTix.Data.Graphic.LD;
using LORDEZO.Core.Services.Settings;

namespace LORDEZO.CodeGenerator.Converters.LD
{
    /// <summary>
    /// Classe responsável pela conversão da representação gráfica de um contato em código AWL.
    /// </summary>
    public class LDContactConverter : LDConverterBase
    {
        public LDContactConverter(object obj) : base(obj)
        {

        }

        public override string Parse(ELSAVIACodeGeneratorSettings cs, ref bool first)
        {
            var contact = _ldObject as ValmeTixLDContact;

            if (contact == null)
            {
                throw new ValmeTixException("Invalid argument object, aspected CONTACT");
            }

            var code = string.Empty;

            if (cs.UseFastLDInstruction)
            {
                //-------------------------
                // Usando Escritura rápida do RSLogix
                //-------------------------
                if (first)
                {
                    // Edge contacts load through PLC_UP or PLC_DOWN, closed contacts through
                    // PLC_LDN and all others through PLC_LD.
                    switch (contact.ContactType)
                    {
                        //  Se for um contato N.Fechado, gera primeiro a isntrução LDN
                        case ContactType.NormalyClosed:
                            code = "PLC_LDN " + contact.Name + LDReferenceCreator.CreateReference(contact);
                            break;
                        case ContactType.RaisingEdge:
                            code = "PLC_UP " + contact.Name + LDReferenceCreator.CreateReference(contact);
                            break;
                        case ContactType.FallingEdge:
                            code = "PLC_DOWN " + contact.Name + LDReferenceCreator.CreateReference(contact);
                            break;
                        default:
                            code = "PLC_LD " + contact.Name + LDReferenceCreator.CreateReference(contact);
                            break;
                    }
                    // Clearing the flag through the reference tells the caller and later siblings
                    // that an operand is already loaded, so every later contact in the same chain
                    // combines instead of loading.
                    first = false;
                    return code;
                }

                // Past the first contact, edge types are not distinguished: anything but a
                // normally closed contact yields the plain OR or AND form.
                if (contact.Parent is ValmeTix.Data.Graphic.LD.ValmeTixLDOrBlock)
                {
                    // Se o Pai é uma porta OR, gera instruções OR ou ORN
                    if (contact.ContactType == ContactType.NormalyClosed)
                    {
                        code = "PLC_ORN " + contact.Name + LDReferenceCreator.CreateReference(contact);
                    }
                    else
                    {
                        code = "PLC_OR " + contact.Name + LDReferenceCreator.CreateReference(contact);
                    }
                    return code;
                }

                if (contact.Parent is ValmeTix.Data.Graphic.LD.ValmeTixLDAndBlock)
                {
                    // Se o Pai é uma porta AND, gera instruções ANDª ou ANDN
                    if (contact.ContactType == ContactType.NormalyClosed)
                    {
                        code = "PLC_ANDN " + contact.Name + LDReferenceCreator.CreateReference(contact);
                    }
                    else
                    {
                        code = "PLC_AND " + contact.Name + LDReferenceCreator.CreateReference(contact);
                    }
                    return code;
                }
            }
            else
            {
                //-------------------------
                // Usando AWL sem atalhos
                //-------------------------
                if (contact.ContactType == ContactType.NormalyClosed)
                {
                    // Edge contacts also take the <> 0 form here; a closed contact S gives (S =
                    // 0), and neither a reference nor a change to first is produced.
                    code = "("+contact.Name + " = 0)";
                }
                else
                {
                    code = "(" + contact.Name + " <> 0)";
                }
            }
            // A non-first fast contact whose parent is neither an OR nor an AND block falls
            // through to here with the empty string.
            return code;
        }

        #region [ ILDOperationsBase member ]

        public override void Accept(ILDVisitorConverter visitor)
        {
            if (visitor == null)
            {
                throw new System.Exception("Visitor object is not valid");
            }

            visitor.Visit(this);
        }

        #endregion
    }
}
