/*
 * Holds the list of cyclic commands; the constructor creates the list so it starts empty rather
 * than null.
 */
namespace Velrazo.Ethercat.Cyclic
{
    public class PxEthercatCyclic
    {
        public PxEthercatCyclic()
        {
            Commands = new PxEthercatCyclicCmdsCollection();
        }

        public PxEthercatCyclicCmdsCollection Commands { get; set; }


    }
}
