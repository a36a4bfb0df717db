using System.Dynamic;

namespace NgProg.Core
{
    /// <summary>
    /// Class to send current state and data between threads
    /// </summary>
    public class CurrentDataArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CurrentDataArgs()
        {
        }
        
        /// <summary>
        /// Sets only the byte counts. CurrentState stays 0 and Description stays null. For example,
        /// (512, 2048) means a quarter has been transferred.
        /// </summary>
        public CurrentDataArgs(int numBytes, int totalBytes)
        {
            CurrentBytesNum = numBytes;
            TotalBytesNum = totalBytes;
        }
        
        /// <summary>
        /// Get or Set the Current State
        /// </summary>
        public int CurrentState { get; set; }

        /// <summary>
        /// Desc
        /// </summary>
        public string Description { get; set; }


        /// <summary>
        /// Get or Set the number of Bytes to transfer
        /// </summary>
        public int TotalBytesNum { get; set; }

        /// <summary>
        /// Get or Set the current number of Bytes transfered
        /// </summary>
        public int CurrentBytesNum { get; set; }
    }
}
