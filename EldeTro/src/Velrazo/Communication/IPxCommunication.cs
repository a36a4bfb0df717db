namespace EldeTro.Velrazo.Communication
{
    /// <summary>
    /// A link to a device, opened from a connection string.
    /// </summary>
    public interface IPxCommunication
    {
        bool Connected { set; }
        string ConnectionString { get; set; }
        bool Connect();
        bool Disconnect();
        int ReadData(byte[] buff, int len);
        int WriteData(byte[] buff, int len);
    }
}
