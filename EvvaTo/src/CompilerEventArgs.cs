using System;

namespace EvvaTo
{
    /// <summary>
    /// Event data for a message raised while sources are compiled. The parameterless constructor
    /// gives an empty message, not null.
    /// </summary>
    public class CompilerEventArgs : EventArgs
    {
        /// <summary>
        ///     Constructor.
        /// </summary>
        public CompilerEventArgs() : this("")
        {
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="msg">Message.</param>
        public CompilerEventArgs(string msg)
        {
            // Stored as given; a null passed here stays null.
            Message = msg;
        }

        /// <summary>
        ///     メッセージを設定、または取得します。
        /// </summary>
        public string Message { set; get; }
    }
}
