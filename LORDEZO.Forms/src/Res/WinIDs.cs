namespace LORDEZO.Forms.Res
{
    /// <summary>
    /// Identificativi delle finestre. The printing files alias this class as ID; none of its
    /// members is read yet, so it holds none.
    /// </summary>
    public static class WinIDs
    {
    }
}
