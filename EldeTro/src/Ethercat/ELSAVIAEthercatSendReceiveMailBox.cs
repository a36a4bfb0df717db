/*
 * Stores a mailbox's start, length and polling time exactly as the strings passed to the
 * constructor, with no parsing or validation.
 */
using System;

namespace EldeTro.Ethercat
{
    /// <summary>
    /// Necessaria definizione particolare del mailbox
    /// </summary>
    public class ELSAVIAEthercatSendReceiveMailBox
    {
        public ELSAVIAEthercatSendReceiveMailBox(string Starts, string Lengths, string PollingTime)
        {
            Start = Starts;
            Length = Lengths;
            PollTime = PollingTime;
        }

        public String PollTime { get; set; }
        public String Start { get; set; }
        public String Length { get; set; }
    }
}
