namespace LORDEZO.Debugger.Communication
{
    /// <summary>
    /// ELSAVIA debugger communication interface implementation
    /// </summary>
    public interface IVTBDebugCommunication
    {
        string ExceptionError { get; }

        /// <summary>
        /// Open the communication channel
        /// </summary>
        /// <param name="commConfig">Communication configuration</param>
        /// <returns>True on success</returns>
        bool Open(ELSAVIADebugRunSettings commConfig);
        void Close();

        /// <summary>
        /// Gets data from the channel
        /// </summary>
        int Read(int numByte, ref byte[] buff);

        /// <summary>
        /// Writes data to the channel
        /// </summary>
        void Write(int numByte, byte[] buff);
    }
}
