/*
 * Keeps three memory addresses, derived from the session's current target, in step with that
 * target. They are computed in the constructor and computed again whenever the session raises
 * PropertyChanged for Target.
 */
using System.ComponentModel;



namespace NgProg.Core
{
    public class MemoryDataManager
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MemoryDataManager(SessionSettings session)
        {
            // A null session leaves all three values at 0, since SetTarget is never called.
            _session = session;
            if (_session != null)
            {
                SetTarget(_session.Target);
                _session.PropertyChanged += Session_PropertyChanged;
            }
        }
        SessionSettings _session;

        private void Session_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Target")
            {
                SetTarget(_session.Target);
            }
        }

        public int AddressApplicationDataSize { get; private set;}
        public int AddressCodeDataSize { get; private set; }
        public int AddressCodeData{ get; private set; }

        /// <summary>
        /// Each value is -1 when there is no target or code upload is disabled. Otherwise the
        /// values are spaced 4 bytes apart starting at CodeUploadAddress; for example 0x1000 gives
        /// 0x1000, 0x1004 and 0x1008.
        /// </summary>
        private void SetTarget(TargetData trg)
        {
            if (trg == null)
            {
                AddressApplicationDataSize = -1;
                AddressCodeDataSize = -1;
                AddressCodeData = -1;
                return;
            }

            if (trg.CodeUploadEnable == false)
            {
                AddressApplicationDataSize = -1;
                AddressCodeDataSize = -1;
                AddressCodeData = -1;
                return;
            }
            AddressApplicationDataSize = trg.CodeUploadAddress;
            AddressCodeDataSize = (trg.CodeUploadAddress + 4);
            AddressCodeData = (trg.CodeUploadAddress + 8);
        }
    }
}
