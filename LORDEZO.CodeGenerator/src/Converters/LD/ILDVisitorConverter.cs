/*
 * A visitor interface with one Visit overload per converter type, so an implementation handles
 * each converter kind separately; the overload is chosen by the argument's static type.
 */
namespace LORDEZO.CodeGenerator.Converters.LD
{
    /// <summary>
    /// Interfaccia funzioni di un converter
    /// </summary>
    public interface ILDVisitorConverter
    {
        void Visit(LDConverterBase cv);
        void Visit(LDInputBlockConverter cv);
        void Visit(LDOrBlockConverter cv);
        void Visit(LDAndBlockConverter cv);
        void Visit(LDContactConverter cv);
        void Visit(LDCoilConverter cv);
        void Visit(LDLabelConverter cv);

    }
}
