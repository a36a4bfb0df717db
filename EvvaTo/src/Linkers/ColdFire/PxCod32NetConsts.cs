/*
 * String constants for the section names Modulo, Errori, Codice, Dati, Init and Task, gathered in
 * one class.
 */
namespace EvvaTo.Linkers.ColdFire
{
    public class PxCod32NetConsts
    {
        public const string Modulo = "Modulo";
        public const string Errori = "Errori";
        public const string Codice = "Codice";
        public const string Dati = "Dati";
        public const string Init = "Init";
        public const string Task = "Task";
    }
}
