/*
 * Defines six public string constants, each holding the same text as its own name.
 */
using System.Threading.Tasks;

namespace EvvaTo.Linkers.Arm
{
    public  class PxArmCod32NetConsts
    {
        public const string Modulo = "Modulo";
        public const string Errori = "Errori";
        public const string Codice = "Codice";
        public const string Dati = "Dati";
        public const string Init = "Init";
        public const string Task = "Task";
    }
}
