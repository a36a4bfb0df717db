namespace EldeTro.CANOpen
{
    /// <summary>
    /// Direction of a PDO: TX is sent by the node, RX is received by it.
    /// </summary>
    public enum PDOType
    {
        TX,
        RX
    }
}
