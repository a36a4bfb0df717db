using EvvaTo.Linkers.Arm;

namespace EvvaTo.Linkers.ColdFire
{
    /// <summary>
    /// The ColdFire link front end: the ARM one (errors, stages and events) with ColdFire's
    /// scanner.
    /// </summary>
    public class ColdFireLinker : ArmLinker
    {
        protected override string TargetName { get { return "COLDFIRE"; } }

        protected override int Scan(PxBuildFileManager cfg)
        {
            PxCod32Net cod = new PxCod32Net();
            cod.Verbose = this;
            return cod.Scanner(cfg);
        }
    }
}
