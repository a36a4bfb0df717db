/*
 * Two enums, one for reference kinds and one for referenced object kinds; each begins with a NULL
 * member of value 0, so a field left at its default holds rtNULL or rotNULL.
 */
namespace LORDEZO.Core
{
    public enum ReferenceType
    {
        rtNULL,
        rtCODE,
        rtERROR,
        rtWARNING
    }

    public enum ReferenceObjectType
    {
        rotNULL,
        rotMANAGER,
        rotPAGE,
        rotTASKPLC,
        rotTASKTIME,
        rotMAIN,
        rotPOU,
        rotVARIABLE,
        rotVARIABLE_BIT,
        rotVARIABLE_STATIC,
        rotVARIABLE_DEFINE,
        rotVARIABLE_FIXED,
        rotEXT_FILE,
        rotADD_POU,
        rotOBJECT,
        rotSTRUCTURE,
        rotCANOPEN_VARS,
    }
}
