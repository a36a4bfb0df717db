using System;

namespace EvvaTo
{
    /// <summary>
    /// Event data for a message raised while output is linked. The parameterless constructor gives
    /// an empty message, not null.
    /// </summary>
    public class LinkEventArgs : EventArgs
    {
        /// <summary>
        ///     Constructor.
        /// </summary>
        public LinkEventArgs() : this("")
        {
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="msg">Message.</param>
        public LinkEventArgs(string msg)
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
